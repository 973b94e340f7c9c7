/*
 * Mirrors one transform's active-in-hierarchy state onto a list of other objects, polling every
 * frame and pushing the state only when it changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MutualActivator : MonoBehaviour
{
    public Transform DepeondOn;
    public List<Transform> MapActivatioonOn;
    private bool? lastState;

    void Update()
    {
        if (IsChangedState())
        {
            ApplyObjectState();
        }
    }

    private bool IsChangedState()
    {
        // The first poll always reports a change, so the targets are synced on the first Update
        // even if nothing toggles.
        if (lastState == null)
        {
            lastState = DepeondOn.gameObject.activeInHierarchy;
            return true;
        }
        else
        {
            var changed = lastState.Value != DepeondOn.gameObject.activeInHierarchy;
            if (changed)
            {
                lastState = DepeondOn.gameObject.activeInHierarchy;
                return true;
            }
        }
        return false;
    }

    private void ApplyObjectState()
    {
        var active = DepeondOn.gameObject.activeInHierarchy;
        MapActivatioonOn.ForEach(x => x.gameObject.SetActive(active));
    }
}
