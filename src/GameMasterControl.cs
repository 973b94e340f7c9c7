using UnityEngine;

public class GameMasterControl : MonoBehaviour
{
    /// <summary>
    /// Static, so every GameMasterControl shares one state and it outlives this component across
    /// scene reloads.
    /// </summary>
    private static readonly GameState _gameState = new GameState();

    private PlayerHp _playerHp;

    public PlayerHp PlayerHp
    {
        get { return _playerHp ?? (_playerHp = FindObjectOfType<PlayerHp>()); }
    }

    public GameState GameState
    {
        get { return _gameState; }
    }


    private void Start()
    {
        PlayerHp.PlayerLost += PlayerHp_PlayerLost;
    }

    /// <summary>
    /// Once a game is lost, later loads skip the intro.
    /// </summary>
    private void PlayerHp_PlayerLost()
    {
        GameState.MarkFirstLoadDisabled();
    }
}
public class GameState
{
    private bool _isFirstLoad = true;

    public bool IsFirstLoad
    {
        get { return _isFirstLoad; }
        private set { _isFirstLoad = value; }
    }


    public void MarkFirstLoadDisabled()
    {
        IsFirstLoad = false;
    }
}
