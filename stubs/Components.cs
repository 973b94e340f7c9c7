// Stand-in for the Unity engine, not Unity's code: the built-in components that the scripts use,
// physics (SphereColliders only), the orthographic camera, and the UI pieces. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        private float HalfWidth => orthographicSize * Screen.width / Screen.height;
        private Vector3 Up => transform.rotation * Vector3.up;

        /// <summary>From the point of the view plane under the pixel, along the camera's forward.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // The projection here is always orthographic and pos.z is unused, unlike Unity, where
            // a camera is perspective by default and its rays then fan out from the camera's
            // position.
            var across = (pos.x / Screen.width * 2 - 1) * HalfWidth;
            var upward = (pos.y / Screen.height * 2 - 1) * orthographicSize;
            return new Ray(transform.position + transform.right * across + Up * upward, transform.forward);
        }

        internal bool Sees(Vector3 point)
        {
            var offset = point - transform.position;
            return Vector3.Dot(offset, transform.forward) >= 0
                && Mathf.Abs(Vector3.Dot(offset, transform.right)) <= HalfWidth
                && Mathf.Abs(Vector3.Dot(offset, Up)) <= orthographicSize;
        }
    }

    public class Renderer : Behaviour
    {
        public Material material { get; set; } = new Material();
        public int lightmapIndex { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }

        /// <summary>Enabled, active, and its position inside some enabled camera's view.</summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy && FindObjectsOfType<Camera>().Any(c => c.enabled && c.Sees(transform.position));
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material
    {
        public Color color { get; set; }
    }

    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];

        public Bounds bounds { get; private set; }

        /// <summary>Setting the vertices recalculates the bounds, as in Unity.</summary>
        public Vector3[] vertices
        {
            // Hands out the stored array itself, while Unity's getter returns a copy; writing into
            // the returned array here changes the mesh without updating bounds.
            get => _vertices;
            set
            {
                _vertices = value;
                if (value.Length == 0)
                {
                    bounds = default;
                    return;
                }
                Vector3 min = value[0], max = value[0];
                foreach (var vertex in value)
                {
                    for (var i = 0; i < 3; i++)
                    {
                        min[i] = Mathf.Min(min[i], vertex[i]);
                        max[i] = Mathf.Max(max[i], vertex[i]);
                    }
                }
                bounds = new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) => SetPlaying(withChildren, true);
        public void Stop(bool withChildren = true) => SetPlaying(withChildren, false);

        private void SetPlaying(bool withChildren, bool playing)
        {
            foreach (var system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                system.isPlaying = playing;
        }
    }

    public class Animator : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }

    /// <summary>The ground is the plane y = 0.</summary>
    public class CharacterController : Component
    {
        public bool isGrounded => transform.position.y <= 0;

        /// <summary>
        /// Only keeps y at or above 0 and passes through every collider, unlike Unity's
        /// CharacterController, which is stopped by colliders in its way.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            if (position.y < 0) position.y = 0;
            transform.position = position;
        }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Transform transform;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// layerMask defaults to every layer here; Unity's default, Physics.DefaultRaycastLayers,
        /// leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) =>
            SphereCast(ray, 0f, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest active SphereCollider on a layer in layerMask that the moving sphere touches.</summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            foreach (var collider in Object.FindObjectsOfType<SphereCollider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                var center = collider.transform.position;
                var toCenter = center - ray.origin;
                var along = Vector3.Dot(toCenter, ray.direction);
                var reach = collider.radius + radius;
                var squared = reach * reach - (toCenter.sqrMagnitude - along * along);
                if (squared < 0) continue;
                var distance = along - Mathf.Sqrt(squared);
                if (distance < 0 || distance > maxDistance || (hitInfo.collider != null && distance >= hitInfo.distance)) continue;
                var touching = ray.origin + ray.direction * distance;
                hitInfo = new RaycastHit
                {
                    point = center + (touching - center).normalized * collider.radius,
                    distance = distance,
                    transform = collider.transform,
                    collider = collider
                };
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Scrollbar : Component
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>The enabled one.</summary>
        public static EventSystem current { get; set; }

        /// <summary>Set by the host: the ids of the pointers now over the UI (-1 is the mouse).</summary>
        public HashSet<int> PointersOverUI { get; } = new HashSet<int>();

        private void OnEnable() => current = this;

        public bool IsPointerOverGameObject(int pointerId = -1) => PointersOverUI.Contains(pointerId);
    }
}
