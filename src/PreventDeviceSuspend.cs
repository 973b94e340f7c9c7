using UnityEngine;

/// <summary>
/// Prevent device from suspending on some scene
/// </summary>
public class PreventDeviceSuspend : MonoBehaviour
{
    void Start()
    {
        // Disables screen dimming for as long as the app runs, not only for this scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
