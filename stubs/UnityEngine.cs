// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, box-collider physics, input,
// resources and a frame runner, with only the members the game calls and what a host needs to run frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // Clones the object with its children and components; fields that point inside the original point inside the clone.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, null, map);
            foreach (var c in map.Values.OfType<MonoBehaviour>())
            {
                for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var inside)) f.SetValue(c, inside);
                    }
                }
            }
            return clone;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
            map[original] = clone;
            map[original.transform] = clone.transform;
            clone.transform.parent = parent;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Skip(1))
            {
                // Unlike Unity, which copies serialized fields through serialization, this copies
                // every field shallowly. Private fields keep their values, lists and arrays are
                // shared with the original, and no Awake runs on the clone.
                var copy = (Component) c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, clone.transform, map);
            return clone;
        }

        /// <summary>
        /// Unlike Unity, which delays destruction to the end of the frame and calls OnDestroy, this
        /// destroys at once with no callback, so the object equals null right away.
        /// </summary>
        public static void Destroy(GameObject o)
        {
            foreach (var child in o.transform.children.ToArray()) Destroy(child.gameObject);
            o.transform.parent = null;
            GameObject.all.Remove(o);
            foreach (var c in o.components) c.destroyed = true;
            o.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new();
        internal readonly List<Component> components = new();
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // Unity runs Awake only once the object is active; here it runs on adding, even on an
            // inactive object.
            if (c is MonoBehaviour b) b.Call("Awake");
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, which skips inactive objects by default, this also searches inactive ones.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new();
        private Transform _parent;

        public Transform parent
        {
            get => _parent;
            set
            {
                var (p, r) = (position, rotation);
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                (position, rotation) = (p, r);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    public class Collider : Component
    {
    }

    // Axis-aligned: the transform's rotation is not applied to the box.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~4)
        {
            hitInfo = Cast(ray, 0, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Unlike Unity, which returns a collider the sphere already overlaps at the start with
        /// distance zero, such a box is left out here. The grown box also has square corners where
        /// Unity's swept sphere is rounded.
        /// </summary>
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) =>
            Cast(new Ray(origin, direction), radius, maxDistance, layerMask).ToArray();

        // The ray against each box grown by the radius; a box the ray starts inside is not hit.
        private static IEnumerable<RaycastHit> Cast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            foreach (var go in GameObject.all.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).ToArray())
            {
                foreach (var box in go.components.OfType<BoxCollider>())
                {
                    var center = box.transform.position + box.center;
                    float near = float.NegativeInfinity, far = float.PositiveInfinity;
                    var normal = Vector3.zero;
                    for (var i = 0; i < 3; i++)
                    {
                        var half = box.size[i] / 2 + radius;
                        var (lo, hi) = ((center[i] - half - ray.origin[i]) / ray.direction[i], (center[i] + half - ray.origin[i]) / ray.direction[i]);
                        if (float.IsNaN(lo) || float.IsNaN(hi)) continue;
                        if (Math.Min(lo, hi) > near)
                        {
                            near = Math.Min(lo, hi);
                            normal = Vector3.zero;
                            normal[i] = -Math.Sign(ray.direction[i]);
                        }
                        far = Math.Min(far, Math.Max(lo, hi));
                    }
                    if (near >= 0 && near <= far && near <= maxDistance)
                    {
                        yield return new RaycastHit { point = ray.origin + ray.direction * near, normal = normal, distance = near, collider = box };
                    }
                }
            }
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum KeyCode { Tab, Q, E, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Mouse0, Mouse1 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new();
        public static Vector2 mouseScrollDelta;
        public static void Press(KeyCode key) => down.Add(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        internal static void Clear()
        {
            down.Clear();
            mouseScrollDelta = default;
        }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class MeshRenderer : Component { public Material material; }
    public class Camera : Behaviour { }
    public struct Color { }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Resources
    {
        // A PNG under the program's Resources/ folder.
        public static T Load<T>(string path) where T : Object, new() =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
    }

    // What the engine does each frame: Start once, then Update, on each enabled MonoBehaviour of an active
    // GameObject; then the tweens advance and the frame's input is cleared.
    public static class FrameRunner
    {
        public static void Run(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var b in GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()))
            {
                if (!b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) b.Call("Start");
                b.started = true;
                b.Call("Update");
            }
            DG.Tweening.DOTween.Advance(deltaTime);
            Input.Clear();
        }

        // Empties the scene, as loading a new one does.
        public static void Reset()
        {
            GameObject.all.Clear();
            DG.Tweening.DOTween.playing.Clear();
            Input.Clear();
        }
    }
}
