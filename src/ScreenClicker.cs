using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Calls Click on IClickable components that are hit. If nothing clickable is hit, raises
/// OnClickNothing with the pointer's offset from the screen centre.
/// </summary>
public class ScreenClicker : MonoBehaviour
{
    public static event Action<ScreenClicker, Vector2> OnClickNothing;
    public bool IsEnabled { get; private set; }

    /// <summary>
    /// Last instance to start. Disable and Enable act on it and fail before any ScreenClicker has
    /// started.
    /// </summary>
    private static ScreenClicker _clicker;
    private System.Collections.Generic.List<Camera> _cameras;
    private GameStartControl _gameStartControl;

    public System.Collections.Generic.List<Camera> Cameras
    {
        get
        {
            // Cached on first use, so cameras created later are never cast from.
            return _cameras ?? (_cameras = FindObjectsOfType<Camera>().ToList());
        }
    }

    void Start()
    {
        _gameStartControl = FindObjectOfType<GameStartControl>();
        _clicker = this;
        IsEnabled = true;
        EventSystem = GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!_gameStartControl.IsPlaying)
            return;

        if(!IsEnabled)
            return;

        // GetButton stays true while held, so clicks repeat every frame without a throttle.
        if (!Input.GetButton("Fire1")) return;

        if(Camera.main==null)
            return;

        // A press over the UI clicks nothing, neither a clickable nor OnClickNothing.
        if (CheckGuiClicked())
            return;



        bool anyClick = false;
        Vector3 pos = new Vector3();

        // Every cached camera casts from the same mouse position. pos is taken from the main
        // camera's ray.
        Cameras.ForEach(cam =>
        {
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);

            if (cam == Camera.main)
            {
                pos = ray.origin;
            }

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 10000))
            {
                Transform objectHit = hit.transform;

                // Children, self and parents overlap (both the child and parent lookups include
                // the object itself), so Distinct keeps one Click per component for each camera.
                var childClickables = objectHit.GetComponentsInChildren<IClickable>();
                var ownClickables = objectHit.GetComponents<IClickable>();
                var parentClickables = objectHit.GetComponentsInParent<IClickable>();

                var clickables = childClickables.ToList();
                clickables.AddRange(ownClickables);
                clickables.AddRange(parentClickables);
                clickables = clickables.Distinct().ToList();

                clickables.ForEach(x =>
                 {
                     anyClick = true;
                     x.Click();
                 });

                // This ends only this camera's cast; the other cameras still run.
                if(clickables.Any())
                    return;
            }
        });

        // pos stays zero when the main camera isn't in the cached list, and then no OnClickNothing
        // is raised.
        if (anyClick == false)
            if (pos != new Vector3())
            {
                ClickNothing(CalcOffSet());

            }
    }

    private UnityEngine.EventSystems.EventSystem EventSystem;
    public static void Disable()
    {
        _clicker.IsEnabled = false;
    }

    public static void Enable()
    {
        _clicker.IsEnabled = true;
    }

    private Vector2 CalcOffSet()
    {
        // Offsets are measured in half-widths, so the right edge gives x = 1. y is also divided by
        // width: on 1920x1080 the top edge gives 540/1920*2 = 0.5625.
        var xOff = Input.mousePosition.x - (Screen.width / 2.0f);
        xOff = xOff / Screen.width * 2;

        var yOff = Input.mousePosition.y - (Screen.height / 2.0f);
        yOff = yOff / Screen.width * 2;

        return new Vector2(xOff, yOff);
    }

    private bool CheckGuiClicked()
    {
        bool overUiItem = EventSystem.current.IsPointerOverGameObject();


        // Only the first touch is checked.
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            overUiItem = overUiItem || EventSystem.current.IsPointerOverGameObject(touch.fingerId);
        }
        
        return overUiItem;
        
    }

    private void ClickNothing(Vector2 vector2)
    {
        if (OnClickNothing != null)
            OnClickNothing(this, vector2);
    }
}
