// Stand-in for the Unity engine (not here): the player loop that the host program drives. It keeps the active
// scene's objects, sends Awake/Start/Update/LateUpdate by name, runs coroutines, clones and destroys objects
// and loads the scenes that the host registers. Internal: only the host (and its tests) call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float FrameTime = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneName, pendingScene;
        internal static TextWriter Out = Console.Out;
        internal static int frame;
        static bool loading;
        static List<Routine> routines = new List<Routine>();
        static Dictionary<Object, double> doomed = new Dictionary<Object, double>(ReferenceEqualityComparer.Instance);

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => !g.destroyed && g.activeInHierarchy);

        // Takes a hierarchy out of the scene: a prefab runs nothing and is not found.
        internal static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
            return go;
        }

        internal static void Call(MonoBehaviour m, string message)
        {
            MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null) return;
            try { method.Invoke(m, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e) => Out.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);

        // Awake, once, for each behaviour that is now active (not while a scene is being built, nor on a prefab).
        internal static void Awake(GameObject go)
        {
            if (loading || go.prefab || !go.activeInHierarchy) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            foreach (Transform child in go.transform.children.ToList()) Awake(child.gameObject);
        }

        static List<MonoBehaviour> Running() =>
            Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.awoken).ToList();

        internal static void Step()
        {
            frame++;
            // Every frame lasts exactly 1/60 s in this stub. In Unity, deltaTime is the measured
            // length of the last frame.
            Time.deltaTime = FrameTime;
            Time.now += FrameTime;
            // Bodies only move by velocity times the frame time. Unlike Unity's 2D physics, there
            // is no gravity, no collision and no fixed-step FixedUpdate.
            foreach (Rigidbody2D body in Active().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            List<MonoBehaviour> waiting;
            while ((waiting = Running().Where(m => !m.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour m in waiting)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            }
            List<MonoBehaviour> running = Running();
            foreach (MonoBehaviour m in running.Where(m => m.started && !m.destroyed && m.enabled)) Call(m, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && Time.now >= r.resumeAt - 1e-6) Resume(r);
            }
            foreach (MonoBehaviour m in running.Where(m => m.started && !m.destroyed && m.enabled)) Call(m, "LateUpdate");
            foreach (var pair in doomed.Where(p => p.Value <= Time.now + 1e-6).ToList())
            {
                doomed.Remove(pair.Key);
                Kill(pair.Key);
            }
            Input.EndFrame();
            if (pendingScene != null) Load(pendingScene);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Resume(new Routine { owner = owner, body = body });

        static void Resume(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                LogException(e);
                return;
            }
            r.frame = frame;
            // Any yield other than WaitForSeconds just waits one frame here. Unity would also run
            // a yielded IEnumerator as a nested coroutine and honour WaitForEndOfFrame.
            r.resumeAt = r.body.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
            routines.Add(r);
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            double at = Time.now + delay;
            if (!doomed.TryGetValue(obj, out double before) || at < before) doomed[obj] = at;
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            // No OnDisable or OnDestroy message is sent in this stub, unlike Unity, which calls
            // OnDestroy on a behaviour that is destroyed.
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
            foreach (Component c2 in go.components) c2.destroyed = true;
            foreach (Transform child in go.transform.children.ToList())
            {
                child.parentTransform = null;
                Kill(child.gameObject);
            }
        }

        internal static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject go in objects.ToList()) Kill(go);
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            sceneName = name;
            Out.WriteLine("Scene loaded: " + name);
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Awake(go);
        }

        // Instantiate: copies the hierarchy and every component's fields; references into the original point into the copy.
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.name = original.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Awake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            if (original.transform is RectTransform rect)
            {
                copy.transform.ToRect();
                ((RectTransform)copy.transform).size = rect.size;
            }
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Fields as Unity serializes them: the project's public fields, and the stand-in's own state.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of project types are skipped even when marked
                    // [SerializeField], while Unity copies them. Fields Unity cannot serialize,
                    // such as dictionaries, are shared by reference here, while Unity leaves them
                    // as the new instance initialises them.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && t.Assembly != typeof(Engine).Assembly)) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object inside) ? inside : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }

        internal static void Reset()
        {
            objects = new List<GameObject>();
            scenes = new Dictionary<string, Action>();
            routines = new List<Routine>();
            doomed = new Dictionary<Object, double>(ReferenceEqualityComparer.Instance);
            sceneName = pendingScene = null;
            frame = 0;
            Time.now = 0;
            Input.EndFrame();
            Input.held = false;
        }
    }
}
