// Stand-in for Unity's scene objects and components (GameObject, Transform, MonoBehaviour, Rigidbody2D, Collider2D,
// Camera, Animator, ...); not the real engine. Engine.cs runs them.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = Clone(original, map);
            foreach (var component in map.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var cloned))
                        {
                            field.SetValue(component, cloned);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf)
            {
                Engine.Activate(copy);
            }
            return copy;
        }

        private static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var cloned = component.Copy();
                cloned.gameObject = copy;
                copy.components.Add(cloned);
                map[component] = cloned;
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (var parent = transform; parent != null; parent = parent.parent)
            {
                var component = parent.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Engine.Activate(this);
            }
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (var found in Engine.objects.Where(o => o.name == path[0]))
            {
                var transform = found.transform;
                for (int n = 1; transform != null && n < path.Length; n++)
                {
                    transform = transform.Find(path[n]);
                }
                if (transform != null && transform.gameObject.activeInHierarchy)
                {
                    return transform.gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        internal Component Copy() => (Component)MemberwiseClone();

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => Engine.Tree(gameObject).Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 right
        {
            get => new Vector3(MathF.Cos(rotation.angle), MathF.Sin(rotation.angle));
            set => rotation.angle = MathF.Atan2(value.y, value.x);
        }

        public Vector3 up => new Vector3(-MathF.Sin(rotation.angle), MathF.Cos(rotation.angle));

        public Transform GetChild(int index) => children[index];

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float drag;
        public Vector2 velocity;
        internal Vector2 force;

        public Vector2 position => transform.position;

        public void AddForce(Vector2 force) => this.force += force;
    }

    // A circle: offset and radius.
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public float radius = 0.5f;
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Orthographic, size 5, over a 1280x720 screen: 72 pixels a world unit, the screen's centre under the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            transform.position + new Vector3((position.x - 640) / 72, (position.y - 360) / 72, position.z);
    }

    public class Material
    {
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class SpriteRenderer : Component
    {
        private Material instance;

        public Material material => instance ??= new Material();
    }

    public class Animation : Behaviour
    {
    }

    // The clips are engine assets, so the scene gives their animation events: a method's name at a time in seconds,
    // of the clip that plays while a bool parameter is true, or (parameter null) of the clip that plays from activation.
    public class Animator : MonoBehaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public readonly List<(string parameter, float time, string method)> events = new List<(string, float, string)>();
        private string playing;
        private float clipTime;

        public void SetBool(string name, bool value) => parameters[name] = value;

        private void OnEnable() => clipTime = 0;

        private void Update()
        {
            string clip = events.Select(e => e.parameter).FirstOrDefault(p => p != null && parameters.GetValueOrDefault(p));
            if (clip != playing)
            {
                playing = clip;
                clipTime = 0;
            }
            float from = clipTime;
            clipTime += Time.deltaTime;
            foreach (var e in events.Where(e => e.parameter == clip && e.time > from && e.time <= clipTime).ToList())
            {
                Engine.Send(gameObject, e.method);
            }
        }
    }

    public enum KeyCode
    {
        A, D, S, W, Space
    }

    // The host sets what is held and where the mouse is.
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
