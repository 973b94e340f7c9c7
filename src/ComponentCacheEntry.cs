/*
 * Holds one lookup result: the owner transform, the component type asked for and the component
 * found; only the constructor sets them.
 */
using System;
using UnityEngine;

public class ComponentCacheEntry
{
    public Transform Owner { get; private set; }
    public Type ComponentType { get; private set; }
    public Component CachedComponent { get; private set; }

    public ComponentCacheEntry(Transform owner, Type componentType, Component cachedComponent)
    {
        Owner = owner;
        ComponentType = componentType;
        CachedComponent = cachedComponent;
    }
}
