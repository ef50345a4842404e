// Stand-in for the Unity engine's scripting API (UnityEngine): objects, components, transforms,
// cameras, 2D bodies, renderers, audio, input, maths and logging, with only the members that src/
// and example/ call. Nothing is drawn: components hold what the scripts set. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            // Equals compares references only, so a destroyed object's Equals(null) is false here,
            // while in Unity it is true, like ==.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored, so the clone keeps the original's rotation field;
            // Unity sets the given rotation.
            return Engine.Clone(original, position);
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        private bool active = true;

        /// <summary>
        /// A RectTransform among the types replaces the plain Transform, as for UI objects.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            // A new GameObject is outside the scene until Engine.Load takes it, so AddComponent
            // sends its scripts no Awake or OnEnable and tag searches miss it. In Unity a new
            // GameObject joins the active scene at once.
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } internal set { active = value; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal void Attach(Component component)
        {
            component.go = this;
            components.Add(component);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (inScene && was != activeInHierarchy)
            {
                Engine.ActiveChanged(this, activeInHierarchy);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (inScene && activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object's and its descendants' components, skipping inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return activeInHierarchy ? Engine.Tree(this, true).SelectMany(g => g.components.OfType<T>()).ToArray() : new T[0];
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// Active objects of the scene only; a template outside it is not found.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any tag string is accepted, and one no object carries gives an empty array here
            // (null from FindGameObjectWithTag). Unity throws for a tag not defined in the
            // project.
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy && !g.destroyed).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so setting it sends no OnEnable or OnDisable, unlike
        /// Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Starts the method of that name, private ones included.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float resumeTime;
        internal int resumeFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// eulerAngles and rotation are separate fields that never update each other, unlike Unity,
        /// where both show the same rotation.
        /// </summary>
        public Vector3 eulerAngles;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// World position: the parent's world position plus the local one (no scale or rotation).
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        /// <summary>
        /// Finds a descendant by a slash path of names, inactive ones included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.go.name == part);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// The first enabled camera on an active object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        // Orthographic projection: the view spans 2 * orthographicSize in height around the camera.
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            // The camera is always treated as orthographic and unrotated; in Unity a perspective
            // or rotated camera maps points differently.
            return new Vector3(c.x + (point.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (point.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(((point.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((point.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, point.z - c.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size that code can assign, whereas Unity's Screen.width and
        /// Screen.height are read-only and follow the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        internal static void Advance(float realSeconds)
        {
            unscaledDeltaTime = realSeconds;
            deltaTime = realSeconds * timeScale;
            unscaledTime += realSeconds;
            time += deltaTime;
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// A plain field, so reading it gives the shared material, where Unity's Renderer.material
        /// makes and returns a copy for this renderer.
        /// </summary>
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth;
        public float endWidth;
        public int positionCount;
        public Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] points)
        {
            positions = (Vector3[])points.Clone();
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>
    /// Keeps what it plays, on real time: a clip plays for its length, or for ever when it loops.
    /// A disabled source plays nothing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        private bool playing;
        private float startTime;

        public void Play()
        {
            if (!enabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = true;
            startTime = Time.unscaledTime;
        }

        public bool isPlaying
        {
            get { return enabled && playing && clip != null && (loop || Time.unscaledTime - startTime < clip.length); }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public int fingerId;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    /// <summary>
    /// What the player does in the current frame, as the host sets it with SetFrame.
    /// </summary>
    public static class Input
    {
        private static bool buttonDown;
        private static bool button;
        private static bool escape;
        private static TouchPhase? touch;

        public static Vector3 mousePosition { get; private set; }

        public static void SetFrame(bool buttonDown, bool button, Vector3 position, TouchPhase? touch, bool escape)
        {
            Input.buttonDown = buttonDown;
            Input.button = button;
            Input.escape = escape;
            Input.touch = touch;
            mousePosition = position;
        }

        public static bool GetMouseButtonDown(int index)
        {
            // Only button 0 can ever be pressed here; any other index always gives false.
            return index == 0 && buttonDown;
        }

        public static bool GetMouseButton(int index)
        {
            return index == 0 && button;
        }

        public static int touchCount { get { return touch == null ? 0 : 1; } }

        public static Touch GetTouch(int index)
        {
            // The index is not checked, so any index gives the one touch, and with no touch
            // touch.Value throws InvalidOperationException. Unity instead throws for an index out
            // of range.
            return new Touch { phase = touch.Value, fingerId = index };
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && escape;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Atan(float f) { return (float)Math.Atan(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }

        // Halves round to even, as in the engine.
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // The result never reaches max, since NextDouble stays below 1, while Unity's float
            // Range can return max.
            return min + (float)random.NextDouble() * (max - min);
        }

        // The upper bound is excluded for ints.
        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}
