using UnityEngine;

public class GameAnimationController : MonoBehaviour
{
    private GameMasterControl _gameMasterControl;
    private GameStartControl _gameStartControl;

    public GameMasterControl GameMasterControl
    {
        get
        {
            return _gameMasterControl ?? (_gameMasterControl = FindObjectOfType<GameMasterControl>());
        }
    }

    public GameStartControl GameStartControl
    {
        get
        {
            return _gameStartControl ?? (_gameStartControl= FindObjectOfType<GameStartControl>());
        }
    }

    public Camera AnimationCamera;
    public Camera GameCamera;
    public Light DirectionalLight;

    private void Start()
    {
        // IsFirstLoad lives in a static GameState, so after a loss a reloaded scene skips the
        // intro here.
        if (!GameMasterControl.GameState.IsFirstLoad)
        {
            SkipAnimation();
        }
    }

    private volatile bool _firstUpdateDone;
    /// <summary>
    /// The body runs only on the first frame. On a non-first load it fires both start events at
    /// once instead of waiting for the timed sequence in GameStartControl.
    /// </summary>
    private void Update()
    {
        if (_firstUpdateDone)
        {
            return;
        }

        _firstUpdateDone = true;

        if (GameMasterControl.GameState.IsFirstLoad)
        {
            return;
        }

        GameStartControl.GameAlmostBeginMethod();
        GameStartControl.OnGameBegin();
    }

    private void SkipAnimation()
    {
        AnimationCamera.gameObject.SetActive(false);

        var animator = DirectionalLight.GetComponent<Animator>();
        animator.enabled = false;

        // The light's Animator is disabled above, so its rotation and intensity are set directly.
        GameCamera.gameObject.SetActive(true);

        DirectionalLight.transform.eulerAngles = new Vector3(398, 326, 139);
        DirectionalLight.intensity = 1.5f;
    }
}
