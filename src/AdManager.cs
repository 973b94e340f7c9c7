/*
 * Shows a Unity ad once at startup, only if one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
