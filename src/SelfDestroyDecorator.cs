/*
 * After a start delay handed to Helper.Wait, checks every three real-time seconds and destroys the
 * object once none of its renderers is visible.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SelfDestroyDecorator : MonoBehaviour
{
    private List<Renderer> _renderers;
    public float DestroyCheckOffSet;

    public List<Renderer> Renderers
    {
        get
        {
            if (_renderers == null)
            {
                _renderers = GetComponents<Renderer>().ToList();
                // The children lookup includes this object, so its own renderers appear twice;
                // that does not change the All check.
                _renderers.AddRange(GetComponentsInChildren<Renderer>());
            }
            return _renderers;
        }
    }

    void Start()
    {
        StartCoroutine(Helper.Wait(DestroyCheckOffSet, () => { StartCoroutine(CheckForDestroyCor()); }));
    }

    IEnumerator CheckForDestroyCor()
    {
        var destroyed = false;
        while (!destroyed)
        {
            // All is true for an empty list, so an object without renderers is destroyed at the
            // first check.
            if (Renderers.All(x => !x.isVisible))
            {
                destroyed = true;
                Destroy(gameObject);
            }
            yield return new WaitForSecondsRealtime(3);
        }
        yield return null;
    }
}
