using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// While Fire1 is held, runs at most one pair of casts per 100 ms and ignores presses over the UI.
/// </summary>
public class Clicker : MonoBehaviour
{
    public LayerMask IgnoreLayerMask;
    public event Action<CameraRayResult> ElementClicked;
    public event Action<CameraRayResult> ThickRaycastClicked;
    private DateTime _lastClickDt;
    private readonly TimeSpan _placeMinInterval = TimeSpan.FromMilliseconds(100);

    void Update()
    {
        if (!Input.GetButton("Fire1")) return;

        // Throttled by wall-clock time, so the interval ignores Time.timeScale.
        if (DateTime.Now - _lastClickDt <= _placeMinInterval) return;

        if (InputManager.IsTouchOverGui())
            return;

        // Stamped only after the UI check, so a press over the UI doesn't start the interval.
        _lastClickDt = DateTime.Now;

        CameraRayResult cameraRayResult = ObjectPlacer.GetPointOnMesh(Camera.main, IgnoreLayerMask);
        if (cameraRayResult != null && ElementClicked != null) ElementClicked(cameraRayResult);

        // A second, thicker query with 1.5; both events can fire from one press.
        CameraRayResult thickRaycastResult = ObjectPlacer.GetPointOnMeshThickRaycast(Camera.main, IgnoreLayerMask, 1.5f);

        if (thickRaycastResult != null && ThickRaycastClicked != null) ThickRaycastClicked(thickRaycastResult);
    }

}

public class InputManager : MonoBehaviour
{
    private DateTime _lastClickDt;
    public LayerMask IgnoreLayerMask;
    private readonly TimeSpan _placeMinInterval = TimeSpan.FromMilliseconds(300);
    // Update is called once per frame
    void Update()
    {
        if (!Input.GetButton("Fire1")) return;

        if (DateTime.Now - _lastClickDt <= _placeMinInterval) return;

        if (IsTouchOverGui())
            return;

        _lastClickDt = DateTime.Now;
    }

    /// <summary>
    /// True if the mouse pointer or any active touch is over a UI element. Needs
    /// EventSystem.current.
    /// </summary>
    public static bool IsTouchOverGui()
    {
        
        if (EventSystem.current.IsPointerOverGameObject())
            return true;

        bool isHit = false;

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
            {
                isHit = true;
            }
               
        }


        return isHit;
    }
}
