/*
 * Holds one lookup result for several components: the owner transform, the component type and the
 * list found; the constructor keeps the given list reference, not a copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ComponentCacheEntryMultiple
{
    public Transform Owner { get; private set; }
    public Type ComponentType { get; private set; }
    public List<Component> CachedComponent { get; private set; }

    public ComponentCacheEntryMultiple(Transform owner, Type componentType, List<Component> cachedComponent)
    {
        Owner = owner;
        ComponentType = componentType;
        CachedComponent = cachedComponent;
    }
}
