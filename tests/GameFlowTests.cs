using UnityEngine;
using Xunit;

public class GameFlowTests : SceneTest
{
    [Fact]
    public void GameStartControl_RaisesAlmostBeginAt14sAndBeginAt15s_ThenIsPlaying()
    {
        var control = Add<GameStartControl>();
        float almostBeganAt = -1, beganAt = -1;
        var playingInHandler = true;
        control.GameAlmostBegin += () => almostBeganAt = Time.time;
        control.GameBegin += () =>
        {
            beganAt = Time.time;
            playingInHandler = control.IsPlaying;
        };

        Run(14);
        Assert.Equal(-1, almostBeganAt);
        Run(2);

        Assert.Equal(14f, almostBeganAt);
        Assert.Equal(15f, beganAt);
        Assert.False(playingInHandler);
        Assert.True(control.IsPlaying);
    }
}
