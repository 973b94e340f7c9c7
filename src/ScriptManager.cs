/*
 * Caches scene lookups behind one scene instance: single objects by type, and components found on
 * a transform or its children, keyed by the transform's instance ID and the requested type. Every
 * static method goes through Current, which uses the instance set in Start or else searches the
 * scene, and locks on it while reading or adding entries. Only successful lookups are stored and
 * entries are only appended, so a miss is searched again on each call while a hit keeps returning
 * what the first call found.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScriptManager : MonoBehaviour
{
    private static ScriptManager _current;

    /// <summary>
    /// Each list keys entries by owner transform and requested component type.
    /// </summary>
    private readonly List<ComponentCacheEntry> _componentsOwnesCacheSelf = new List<ComponentCacheEntry>();
    private readonly List<ComponentCacheEntry> _componentsOwnesCacheSelfChild = new List<ComponentCacheEntry>();
    private readonly List<ComponentCacheEntryMultiple> _componentsOwnesCacheSelfMulti = new List<ComponentCacheEntryMultiple>();
    private readonly List<ComponentCacheEntryMultiple> _componentsOwnesCacheSelfChildMulti = new List<ComponentCacheEntryMultiple>();

    /// <summary>
    /// Holds singleton results of mixed types; GetSingletonScript takes the first entry of the
    /// requested type, so one object per type is expected.
    /// </summary>
    private readonly List<Object> _cache = new List<Object>();

    private static ScriptManager Current
    {
        // Falls back to a scene search when no instance has registered yet or the registered one
        // was destroyed and cleared.
        get { return _current ?? (_current = FindObjectOfType<ScriptManager>()); }
    }

    private void Start()
    {
        _current = this;
    }

    private void OnDestroy()
    {
        // Only the registered instance clears the static, so destroying a second ScriptManager
        // leaves the first one in place.
        if (_current == this)
        {
            _current = null;
        }
    }


    public static T GetSingletonScript<T>() where T : Object
    {
        if (Current == null)
        {
            Debug.LogWarning("No ScriptManager on scene !");
            return null;
        }

        T componentCache;

        lock (Current)
        {
            // OfType also matches subclasses, so a cached derived object satisfies a request for
            // its base type.
            componentCache = Current._cache.OfType<T>().FirstOrDefault();
        }

        if (componentCache != null)
        {
            return componentCache;
        }

        var component = FindObjectOfType<T>();
        if (component == null)
        {
            return null;
        }

        lock (Current)
        {
            Current._cache.Add(component);
        }

        return component;
    }


    /// <summary>
    /// Get first compotnent of type T on component
    /// Cached
    /// </summary>
    public static T GetComponentSelf<T>(Transform transform) where T : Component
    {
        // Unlike GetSingletonScript, these lookups do not check Current for null, so a
        // ScriptManager must exist in the scene before they are called.
        lock (Current)
        {
            // This is a linear search over all entries that compares instance IDs and the exact
            // requested type, so asking for a base type and a derived type creates separate
            // entries.
            var componentCache = Current._componentsOwnesCacheSelf.FirstOrDefault(x => x.Owner.GetInstanceID() == transform.GetInstanceID() && x.ComponentType == typeof(T));
            if (componentCache == null)
            {
                // Get component
                var component = transform.GetComponent<T>();
                if (component == null)
                {
                    return null;
                }

                // Cache it
                Current._componentsOwnesCacheSelf.Add(new ComponentCacheEntry(transform, typeof(T), component));
                return component;
            }

            return (T)componentCache.CachedComponent;
        }
    }

    /// <summary>
    /// Get first compotnent of type T on component + children
    /// </summary>
    public static T GetComponentSelfChildren<T>(Transform transform) where T : Component
    {
        lock (Current)
        {
            var componentCache = Current._componentsOwnesCacheSelfChild.FirstOrDefault(x => x.Owner.GetInstanceID() == transform.GetInstanceID() && x.ComponentType == typeof(T));
            if (componentCache == null)
            {
                // Get self compoent
                var component = transform.GetComponent<T>();
                // The object's own component wins; children are searched only when the object
                // itself has none.
                if (component == null)
                {
                    // Or get it from children
                    component = transform.GetComponentInChildren<T>();
                }

                if (component == null)
                {
                    return null;
                }

                // Cache it
                Current._componentsOwnesCacheSelfChild.Add(new ComponentCacheEntry(transform, typeof(T), component));
                return component;
            }

            return (T)componentCache.CachedComponent;
        }
    }

    /// <summary>
    /// Get components of type T on component
    /// </summary>      
    public static List<T> GetComponentsSelf<T>(Transform transform) where T : Component
    {
        lock (Current)
        {
            // An empty result is not cached and returns a fresh list.
            var componentsCache = Current._componentsOwnesCacheSelfMulti.FirstOrDefault(x => x.Owner.GetInstanceID() == transform.GetInstanceID() && x.ComponentType == typeof(T));
            if (componentsCache == null)
            {
                // Get components
                var components = transform.GetComponents<T>().ToList();
                if (components.Count == 0)
                {
                    return new List<T>();
                }

                // Cache them
                Current._componentsOwnesCacheSelfMulti.Add(new ComponentCacheEntryMultiple(transform, typeof(T), components.Select(x => (Component)x).ToList()));
                return components;
            }

            // Each cached hit returns a new list that callers may change without touching the
            // cache; the first call returns the list it built, which is separate from the stored
            // copy.
            return componentsCache.CachedComponent.Select(x => (T)x).ToList();
        }
    }

    /// <summary>
    /// Get components of type T on component + children
    /// </summary>      
    public static List<T> GetComponentsSelfChildren<T>(Transform transform) where T : Component
    {
        lock (Current)
        {
            var componentsCache = Current._componentsOwnesCacheSelfChildMulti.FirstOrDefault(x => x.Owner.GetInstanceID() == transform.GetInstanceID() && x.ComponentType == typeof(T));
            if (componentsCache == null)
            {
                // Get components
                var components = transform.GetComponents<T>().ToList();
                // And from children; that lookup includes the object itself, so own ones are skipped
                components.AddRange(transform.GetComponentsInChildren<T>().Except(components));

                if (components.Count == 0)
                {
                    return new List<T>();
                }

                // Cache them
                Current._componentsOwnesCacheSelfChildMulti.Add(new ComponentCacheEntryMultiple(transform, typeof(T), components.Select(x => (Component)x).ToList()));
                return components;
            }

            return componentsCache.CachedComponent.Select(x => (T)x).ToList();
        }
    }
}
