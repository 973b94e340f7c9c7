using System;
using UnityEngine;

/// <summary>
/// The ammo jar that the player clicks. Highlighting enlarges it from the scale it had at Awake;
/// Restore gives that scale back.
/// </summary>
public class SloikUI : MonoBehaviour, IClickable
{
    public float HighlightScale = 1.3f;
    private Vector3 _normalScale;

    public event Action<SloikUI> Clicked;

    void Awake()
    {
        _normalScale = transform.localScale;
    }

    public void Click()
    {
        if (Clicked != null)
        {
            Clicked(this);
        }
    }

    public void Hightlight()
    {
        transform.localScale = _normalScale * HighlightScale;
    }

    public void Restore()
    {
        transform.localScale = _normalScale;
    }
}
