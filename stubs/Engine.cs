// Stand-in for the Unity engine's player loop (it has no API of its own in the engine): the host
// (example/) loads a scene and runs frames; this sends the scripts' messages in the engine's
// order, runs coroutines, tweens and a plain 2D physics step, clones prefabs and carries out
// Destroy at the end of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 1f / 60;
        public const float fixedTime = 0.02f;
        private const float gravity = -9.81f;

        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static float fixedAccumulator;
        private static int frameCount;

        /// <summary>
        /// Awake and OnEnable for every active component of the scene, before any Start.
        /// </summary>
        public static void Load(params GameObject[] roots)
        {
            List<GameObject> all = roots.SelectMany(r => Tree(r, false)).ToList();
            foreach (GameObject g in all)
            {
                g.inScene = true;
                objects.Add(g);
            }
            foreach (GameObject g in all.Where(g => g.activeInHierarchy))
            {
                foreach (Component c in g.components.ToArray())
                {
                    Wake(c);
                }
            }
        }

        /// <summary>
        /// One frame of frameTime real seconds: Start, fixed steps with physics, Update,
        /// coroutines, tweens, end-of-frame coroutines, then the frame's Destroy calls.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance(frameTime);
            foreach (MonoBehaviour m in Live(false))
            {
                m.started = true;
                Send(m, "Start");
            }
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= fixedTime)
            {
                fixedAccumulator -= fixedTime;
                foreach (MonoBehaviour m in Live(true))
                {
                    Send(m, "FixedUpdate");
                }
                StepPhysics();
            }
            foreach (MonoBehaviour m in Live(true))
            {
                Send(m, "Update");
            }
            Resume(c => !(c.wait is WaitForEndOfFrame) && frameCount >= c.resumeFrame && Time.time >= c.resumeTime);
            Tweener.UpdateAll(Time.deltaTime, Time.unscaledDeltaTime);
            Resume(c => c.wait is WaitForEndOfFrame);
            FlushDestroys();
        }

        /// <summary>
        /// The root and its descendants; with activeOnly, children whose own flag is off are left
        /// out with their subtrees.
        /// </summary>
        internal static IEnumerable<GameObject> Tree(GameObject root, bool activeOnly)
        {
            return new[] { root }.Concat(root.transform.children.ToArray().Where(c => !activeOnly || c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject, activeOnly)));
        }

        private static List<MonoBehaviour> Live(bool started)
        {
            return objects.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(m => m.enabled && m.awoken && m.started == started).ToList();
        }

        private static void Send(MonoBehaviour m, string message)
        {
            MethodInfo method;
            if (!messages.TryGetValue((m.GetType(), message), out method))
            {
                for (Type t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(m.GetType(), message)] = method;
            }
            if (method != null)
            {
                Run(() => method.Invoke(m, null));
            }
        }

        /// <summary>
        /// Runs a script's code; an exception is logged and the frame goes on, as in the engine.
        /// </summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Console.WriteLine("Exception: " + inner);
            }
        }

        internal static void Wake(Component component)
        {
            MonoBehaviour m = component as MonoBehaviour;
            if (m == null)
            {
                return;
            }
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.enabled)
            {
                Send(m, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject root, bool active)
        {
            foreach (GameObject g in Tree(root, true))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (active)
                    {
                        Wake(c);
                    }
                    else if (c is MonoBehaviour m && m.awoken && m.enabled)
                    {
                        Send(m, "OnDisable");
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c))
            {
                coroutines.Add(c);
            }
            return c;
        }

        private static bool Step(Coroutine c)
        {
            bool more = false;
            Run(() => more = c.routine.MoveNext());
            if (more)
            {
                c.wait = c.routine.Current;
                c.resumeFrame = frameCount + 1;
                // Any yielded value other than WaitForSeconds and WaitForEndOfFrame resumes the
                // next frame. So yielding a nested Coroutine or IEnumerator does not wait for it
                // to finish, as Unity does.
                c.resumeTime = c.wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            }
            return more;
        }

        private static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                // Only a destroyed owner stops a coroutine here. In Unity, deactivating the
                // owner's GameObject also stops its coroutines, while this loop keeps resuming
                // them.
                if (c.owner != null && ready(c) && !Step(c))
                {
                    coroutines.Remove(c);
                }
            }
        }

        /// <summary>
        /// A dynamic body falls under gravity; where it would pass the top of another collider
        /// whose horizontal span overlaps its own, it is set on that top with velocity zero.
        /// </summary>
        private static void StepPhysics()
        {
            List<GameObject> live = objects.Where(g => g.activeInHierarchy && !g.destroyed).ToList();
            List<BoxCollider2D> colliders = live.SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();
            // Only Dynamic bodies move here. Unlike Unity, a Kinematic body with a velocity stays
            // where it is.
            foreach (Rigidbody2D body in live.SelectMany(g => g.components.OfType<Rigidbody2D>()).Where(b => b.bodyType == RigidbodyType2D.Dynamic))
            {
                body.velocity = new Vector2(body.velocity.x, body.velocity.y + gravity * body.gravityScale * fixedTime);
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                Vector2 size = own != null ? own.size : new Vector2(0, 0);
                Vector3 p = body.transform.position;
                float bottom = p.y - size.y / 2;
                float next = bottom + body.velocity.y * fixedTime;
                float? top = null;
                foreach (BoxCollider2D c in colliders.Where(c => c.gameObject != body.gameObject))
                {
                    Vector3 cp = c.transform.position;
                    float cTop = cp.y + c.size.y / 2;
                    // A collider stops a body only from above. Unlike Unity's Physics2D, sides and
                    // undersides never block, so a body moving sideways passes through other
                    // colliders.
                    if (Math.Abs(cp.x - p.x) < (c.size.x + size.x) / 2 && bottom >= cTop - 0.0001f && next < cTop && (top == null || cTop > top))
                    {
                        top = cTop;
                    }
                }
                p.x += body.velocity.x * fixedTime;
                p.y = top == null ? next + size.y / 2 : top.Value + size.y / 2;
                if (top != null)
                {
                    body.velocity = new Vector2(0, 0);
                }
                body.transform.position = p;
            }
        }

        /// <summary>
        /// A live copy of the object and its children: each component a new instance with the
        /// original's public fields, references inside the copied tree pointed at the copies.
        /// </summary>
        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.Where(p => p.Key is Component))
            {
                // Only public instance fields are copied, and a list or array field ends up shared
                // by original and clone. Unity's Instantiate also copies private serialized fields
                // and gives the clone its own lists and arrays.
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = field.GetValue(pair.Key);
                    object mapped;
                    field.SetValue(pair.Value, value != null && map.TryGetValue(value, out mapped) ? mapped : value);
                }
            }
            if (position != null)
            {
                copy.transform.position = position.Value;
            }
            Load(copy);
            return original is Component ? (T)map[original] : copy as T;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(n);
                map[c] = n;
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        /// <summary>
        /// OnDisable and OnDestroy for the scripts that woke, then the objects compare equal to
        /// null and leave the scene; their coroutines stop.
        /// </summary>
        private static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed)
                {
                    continue;
                }
                GameObject root = obj as GameObject;
                IEnumerable<Component> components = root != null ? Tree(root, false).SelectMany(g => g.components).ToList() : obj is Component c ? new[] { c } : new Component[0];
                foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().Where(m => m.awoken))
                {
                    if (m.enabled && m.gameObject.activeInHierarchy)
                    {
                        Send(m, "OnDisable");
                    }
                    Send(m, "OnDestroy");
                }
                foreach (Component component in components)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
                if (root != null)
                {
                    foreach (GameObject g in Tree(root, false).ToList())
                    {
                        g.destroyed = true;
                        objects.Remove(g);
                    }
                    root.transform.SetParent(null, true);
                }
                obj.destroyed = true;
            }
            coroutines.RemoveAll(c => c.owner == null);
        }
    }
}
