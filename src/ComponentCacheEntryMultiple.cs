using System.Collections.Generic;
using UnityEngine;

public class ComponentCacheEntryMultiple
{
    public Transform Owner { get; private set; }
    public List<Component> CachedComponent { get; private set; }

    public ComponentCacheEntryMultiple(Transform owner, List<Component> cachedComponent)
    {
        Owner = owner;
        CachedComponent = cachedComponent;
    }
}
