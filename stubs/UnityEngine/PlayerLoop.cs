// Stand-in for Unity's player: the frame loop that runs the game's scripts as Unity would
// (Awake, Start, OnMouseOver, Update, coroutines, destroys, scene loads). Unity itself is not
// rebuilt. The host (example/) registers each scene's builder, starts play on a scene, feeds the
// pointer and mouse button, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float frameTime = 1 / 60f;

        internal static double now;
        internal static long frame;
        internal static string pendingScene, activeScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();

        static readonly List<Component> behaviours = new List<Component>();
        static readonly List<Component> starting = new List<Component>();
        static readonly List<Component> deferredAwake = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroying = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> hooks = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        /// <summary>
        /// Where the pointer rests in world units; null before the first tap.
        /// </summary>
        public static Vector3? pointer;

        /// <summary>
        /// Registers what the editor's scene file would hold: a builder that makes the scene's
        /// objects when SceneManager loads that name.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>
        /// Enters play mode on a scene: every object, coroutine and script static of the last play
        /// is gone, as after Unity's domain reload, and the clock starts at zero.
        /// </summary>
        public static void Play(string scene)
        {
            foreach (GameObject go in objects.Where(go => go.transform.parent == null).ToList())
                DestroyNow(go);
            behaviours.Clear();
            starting.Clear();
            deferredAwake.Clear();
            coroutines.Clear();
            destroying.Clear();
            now = 0;
            frame = 0;
            pointer = null;
            Input.down = Input.up = false;
            pendingScene = null;
            Application.openedURL = null;
            PlayerPrefs.Unload();
            ReloadDomain();
            LoadScene(scene);
        }

        static void ReloadDomain()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!assembly.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine"))
                    continue;
                Type[] types = assembly.GetTypes();
                if (!types.Any(t => typeof(MonoBehaviour).IsAssignableFrom(t)))
                    continue;
                var reset = new HashSet<Type>();
                foreach (Type type in types)
                    for (Type t = type; t != null && t.Assembly == assembly; t = t.BaseType)
                        if (!t.ContainsGenericParameters && !t.Name.Contains('<'))
                            reset.Add(t);
                foreach (Type type in reset)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsInitOnly && !field.IsLiteral)
                            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }

        /// <summary>
        /// One frame: a pending scene load, Start of new components, OnMouseOver, Update,
        /// coroutines, due destroys; then the clock moves on by frameTime.
        /// </summary>
        public static void Frame()
        {
            frame++;
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            foreach (Component component in starting.ToList())
            {
                if (!Object.Alive(component) || Marked(component.gameObject))
                    starting.Remove(component);
                else if (component.gameObject.activeInHierarchy)
                {
                    starting.Remove(component);
                    component.started = true;
                    if (Call(component, "Start") is IEnumerator routine)
                        StartCoroutine((MonoBehaviour)component, routine);
                }
            }
            if (pointer != null)
            {
                Vector3 at = pointer.Value;
                Component over = behaviours.FirstOrDefault(c => Runs(c) && Hook(c.GetType(), "OnMouseOver") != null
                    && Math.Abs(c.transform.position.x - at.x) <= 0.5f && Math.Abs(c.transform.position.y - at.y) <= 0.5f);
                if (over != null)
                    Call(over, "OnMouseOver");
            }
            foreach (Component component in behaviours.ToList())
                if (Runs(component))
                    Call(component, "Update");
            foreach (Coroutine routine in coroutines.ToList())
            {
                if (!Object.Alive(routine.owner))
                    routine.done = true;
                else if (routine.steppedFrame != frame && Ready(routine))
                    Step(routine);
            }
            coroutines.RemoveAll(routine => routine.done);
            foreach (var entry in destroying.ToList())
                if (entry.Value <= now + 1e-9)
                {
                    destroying.Remove(entry);
                    DestroyNow(entry.Key);
                }
            Input.down = Input.up = false;
            now += frameTime;
        }

        /// <summary>
        /// Runs frames for the given seconds of game time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / frameTime); i > 0; i--)
                Frame();
        }

        /// <summary>
        /// The mouse button goes down with the pointer at a world point.
        /// </summary>
        public static void Press(Vector3 at)
        {
            pointer = at;
            Input.down = true;
        }

        public static void Release()
        {
            Input.up = true;
        }

        /// <summary>
        /// The player quits: OnApplicationQuit on every live script.
        /// </summary>
        public static void Quit()
        {
            foreach (Component component in behaviours.ToList())
                if (Object.Alive(component))
                    Call(component, "OnApplicationQuit");
        }

        static bool Runs(Component component)
        {
            return component is MonoBehaviour && component.started && Object.Alive(component)
                && component.gameObject.activeInHierarchy && !Marked(component.gameObject);
        }

        static bool Marked(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.pendingDestroy)
                    return true;
            return false;
        }

        static MethodInfo Hook(Type type, string name)
        {
            if (!hooks.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                hooks[(type, name)] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls a lifecycle method if the script has one; as in Unity, an exception is logged and
        /// play goes on.
        /// </summary>
        static object Call(Component component, string name)
        {
            if (!(component is MonoBehaviour))
                return null;
            MethodInfo method = Hook(component.GetType(), name);
            try
            {
                return method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static void Awake(Component component)
        {
            if (component.awoken)
                return;
            component.awoken = true;
            Call(component, "Awake");
        }

        /// <summary>
        /// A new object tree joins the scene: Awake at once on its active components (at the end of
        /// a scene load while one runs), Start before their first Update.
        /// </summary>
        internal static void Enter(GameObject go)
        {
            go.live = true;
            objects.Add(go);
            foreach (Component component in go.components)
                Added(component);
            foreach (Transform child in go.transform.children.ToList())
                Enter(child.gameObject);
        }

        internal static void Added(Component component)
        {
            if (!component.gameObject.live)
                return;
            behaviours.Add(component);
            if (!(component is MonoBehaviour))
                return;
            if (loading)
                deferredAwake.Add(component);
            else if (component.gameObject.activeInHierarchy)
                Awake(component);
            starting.Add(component);
        }

        internal static void Activated(GameObject go)
        {
            if (loading || !go.live || !go.activeInHierarchy)
                return;
            foreach (Component component in go.components.ToList())
                if (component is MonoBehaviour)
                    Awake(component);
            foreach (Transform child in go.transform.children.ToList())
                Activated(child.gameObject);
        }

        /// <summary>
        /// A registered prefab leaves the scene and becomes an asset: it never runs, and only its
        /// clones join the scene.
        /// </summary>
        internal static void MakeAsset(GameObject go)
        {
            go.live = false;
            objects.Remove(go);
            behaviours.RemoveAll(c => c.gameObject == go);
            starting.RemoveAll(c => c.gameObject == go);
            foreach (Transform child in go.transform.children)
                MakeAsset(child.gameObject);
        }

        internal static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
                DestroyNow(go);
            activeScene = name;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (Component component in deferredAwake.ToList())
                if (Object.Alive(component) && component.gameObject.activeInHierarchy)
                    Awake(component);
            deferredAwake.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static bool Ready(Coroutine routine)
        {
            if (routine.waiting is WaitForSeconds)
                return now >= routine.resumeAt - 1e-9;
            if (routine.waiting is Coroutine other)
                return other.done;
            return true;
        }

        static void Step(Coroutine routine)
        {
            routine.steppedFrame = frame;
            try
            {
                if (!routine.routine.MoveNext())
                {
                    routine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                routine.done = true;
                return;
            }
            routine.waiting = routine.routine.Current;
            if (routine.waiting is WaitForSeconds wait)
                routine.resumeAt = now + wait.seconds;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!Object.Alive(obj))
                return;
            if (t <= 0 && obj is GameObject go)
                go.pendingDestroy = true;
            destroying.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        /// <summary>
        /// A destroyed GameObject takes its children and components with it; their coroutines end.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj))
                return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                behaviours.Remove(component);
                return;
            }
            if (!(obj is GameObject go))
                return;
            foreach (Transform child in go.transform.children.ToList())
                DestroyNow(child.gameObject);
            foreach (Component part in go.components)
                part.destroyed = true;
            behaviours.RemoveAll(c => c.gameObject == go);
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
        }
    }
}
