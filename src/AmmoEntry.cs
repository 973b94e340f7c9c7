/*
 * Pairs an ammo type and count with a UI element, re-raising that element's clicks as its own
 * Click event.
 */
using UnityEngine;
using System;

public class AmmoEntry : MonoBehaviour {

    public Transform Prefab;


    public int Count;

    public WeaponEnum AmmoType;

    public SloikUI UIAmmo;

    public event Action<AmmoEntry> Click;

	// Use this for initialization
	void Start () {
	    UIAmmo.Clicked += UIAmmo_Clicked;
	}

    void UIAmmo_Clicked(SloikUI obj)
    {
        // Skips raising when nothing has subscribed.
        if (Click != null)
        {
            Click(this);
        }
    }

    public void HighLight()
    {
        UIAmmo.Hightlight();
    }

    public void Restore()
    {
        UIAmmo.Restore();
    }
}
