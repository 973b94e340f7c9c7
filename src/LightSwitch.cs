using UnityEngine;

public class LightSwitch : MonoBehaviour
{
    private GameStartControl _gameStartControl;
    private bool _turnOn;
    // Use this for initialization
    void Start()
    {
        _gameStartControl = FindObjectOfType<GameStartControl>();
        _gameStartControl.GameAlmostBegin += _gameStartControl_GameAlmostBegin;
    }

    private void _gameStartControl_GameAlmostBegin()
    {

    }

    private bool _onPosition;
    // Update is called once per frame
    void Update()
    {
        // Rotates every frame while _turnOn is set, until _onPosition becomes true.
        if (_turnOn && !_onPosition)
        {
            Rotate();
        }
    }

    private void Rotate()
    {

    }
}
