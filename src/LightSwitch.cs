using UnityEngine;

public class LightSwitch : MonoBehaviour
{
    private GameStartControl _gameStartControl;
    private bool _turnOn;
    public Vector3 OnRotation;
    public float RotateSpeed = 45f;
    // Use this for initialization
    void Start()
    {
        _gameStartControl = FindObjectOfType<GameStartControl>();
        _gameStartControl.GameAlmostBegin += _gameStartControl_GameAlmostBegin;
    }

    private void _gameStartControl_GameAlmostBegin()
    {
        _turnOn = true;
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
        // Turns at most RotateSpeed degrees a second and lands exactly on OnRotation.
        var onRotation = Quaternion.Euler(OnRotation);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, onRotation, RotateSpeed * Time.deltaTime);
        _onPosition = Quaternion.Angle(transform.rotation, onRotation) == 0;
    }
}
