using UnityEngine;

public class ComponentCacheEntry
{
    public Transform Owner { get; private set; }
    public Component CachedComponent { get; private set; }

    public ComponentCacheEntry(Transform owner, Component cachedComponent)
    {
        Owner = owner;
        CachedComponent = cachedComponent;
    }
}
