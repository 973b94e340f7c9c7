// Stand-in for the Unity engine, not Unity's code: its object model as the game's scripts use it.
// Objects, GameObjects and components, the messages Unity sends them (called by reflection, private
// or public), prefabs and Instantiate, Destroy. Engine (Engine.cs) runs the frames that drive them.
// Transforms hold world values: a child keeps its own position when its parent moves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        internal bool Destroyed;

        public string name { get; set; }

        public int GetInstanceID() => _id;

        // A destroyed object compares equal to null, as in Unity.
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.Destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => _id;

        internal virtual void DestroyNow() => Destroyed = true;

        /// <summary>Clones the whole hierarchy of original (a prefab may be inactive), places and activates it.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clones = new Dictionary<Object, Object>();
            var clone = source.CloneInactive(null, clones);
            foreach (var pair in clones)
            {
                if (pair.Key is Component component && !(component is Transform))
                    component.CopyFieldsTo((Component)pair.Value, clones);
                if (pair.Value is Transform transform)
                    transform.position += position - source.transform.position;
            }
            // Only the root takes rotation here; each child keeps its world rotation and its
            // offset from the root is not turned, whereas in Unity the whole hierarchy turns with
            // the root.
            clone.transform.rotation = rotation;
            clone.name = source.name + "(Clone)";
            // The clone is activated even when original was inactive; in Unity a clone keeps
            // original's activeSelf, so an inactive prefab gives an inactive copy.
            clone.SetActive(true);
            return (T)clones[original];
        }

        /// <summary>Takes effect at the end of the frame, or of the first frame t seconds of game time later.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroys.Add((obj, Time.time + t));

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.Objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform => (Transform)Components[0];
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);
            if (activeInHierarchy) component.Activated();
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy) ActiveChanged(!wasActive);
        }

        private void ActiveChanged(bool active)
        {
            foreach (var component in Components.ToArray())
            {
                if (active) component.Activated();
                else component.Deactivated();
            }
            foreach (var child in transform.Children.ToArray())
                if (child.gameObject._activeSelf) child.gameObject.ActiveChanged(active);
        }

        internal GameObject CloneInactive(Transform parent, Dictionary<Object, Object> clones)
        {
            var clone = new GameObject(name) { _activeSelf = false, tag = tag, layer = layer };
            clones[this] = clone;
            clones[transform] = clone.transform;
            clone.transform.SetParent(parent);
            clone.transform.position = transform.position;
            clone.transform.rotation = transform.rotation;
            clone.transform.localScale = transform.localScale;
            foreach (var component in Components.Skip(1)) clones[component] = clone.AddComponent(component.GetType());
            foreach (var child in transform.Children) child.gameObject.CloneInactive(clone.transform, clones);
            if (parent != null) clone._activeSelf = _activeSelf;
            return clone;
        }

        internal override void DestroyNow()
        {
            if (!this) return;
            var own = transform;
            foreach (var child in own.Children.ToArray()) child.gameObject.DestroyNow();
            foreach (var component in Enumerable.Reverse(Components.ToArray())) component.DestroyNow();
            own.SetParent(null);
            Engine.Objects.Remove(this);
            Destroyed = true;
        }
    }

    public class Component : Object
    {
        internal bool Awoken, Started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.Components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>This object and its descendants, active ones only.</summary>
        public T[] GetComponentsInChildren<T>() =>
            Tree(gameObject).Where(g => g.activeInHierarchy).SelectMany(g => g.Components.OfType<T>()).ToArray();

        /// <summary>This object and its ancestors, active ones only.</summary>
        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (var t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy) found.AddRange(t.GetComponents<T>());
            return found.ToArray();
        }

        private static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.Children.SelectMany(child => Tree(child.gameObject)));

        // Only a Behaviour can be disabled.
        private bool Enabled => !(this is Behaviour behaviour) || behaviour.enabled;

        internal bool InPlay => this && gameObject.activeInHierarchy && Enabled;

        internal void Send(string message)
        {
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    // The return value is dropped, so an IEnumerator message such as Start never
                    // runs its body here; Unity runs an IEnumerator Start as a coroutine.
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal void Activated()
        {
            if (!Awoken)
            {
                Awoken = true;
                Send("Awake");
            }
            if (InPlay) Send("OnEnable");
        }

        internal void Deactivated()
        {
            if (Awoken && Enabled) Send("OnDisable");
        }

        internal override void DestroyNow()
        {
            if (!this) return;
            if (gameObject.activeInHierarchy) Deactivated();
            if (Awoken) Send("OnDestroy");
            gameObject.Components.Remove(this);
            Destroyed = true;
        }

        /// <summary>Copies every field but events, with references into the cloned hierarchy pointed at the clones.</summary>
        internal void CopyFieldsTo(Component clone, Dictionary<Object, Object> clones)
        {
            // Private and unserialized fields are copied as well; Unity's Instantiate carries over
            // only serialized fields, leaving the others at the values a new component gets.
            for (var type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
                    var value = field.GetValue(this);
                    if (value is Object obj && clones.TryGetValue(obj, out var cloned)) value = cloned;
                    field.SetValue(clone, value);
                }
            }
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (Awoken && gameObject.activeInHierarchy) Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// Never combined with a parent's scale here, unlike Unity, where an object's size in the
        /// world is also scaled by every ancestor's localScale.
        /// </summary>
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public int childCount => Children.Count;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public Transform GetChild(int index) => Children[index];

        public void SetParent(Transform newParent)
        {
            parent?.Children.Remove(this);
            parent = newParent;
            newParent?.Children.Add(this);
        }

        /// <summary>Moves in the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }
}
