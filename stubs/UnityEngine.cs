// Stand-in for the Unity engine (UnityEngine): objects, components, messages sent by reflection in
// Unity's order, coroutines, scenes and prefabs built by the host, driven frame by frame by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return (object)a == (object)b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        /// <summary>
        /// This takes effect at once and only for a GameObject, because a Component argument fails
        /// the cast. Unity also destroys components and waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Component component = target as Component;
            (component != null ? component.gameObject : (GameObject)target).kept = true;
        }

        /// <summary>
        /// Only an object made by Engine.Prefab has a builder. Cloning anything else, which Unity
        /// allows, hands Build a null builder and throws.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Spawn((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject copy = Engine.Spawn((GameObject)(Object)original);
            // The parent setter keeps the clone's world position, whereas Unity's Instantiate with
            // a parent keeps the prefab's local position under that parent.
            copy.transform.parent = parent;
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Spawn((GameObject)(Object)original);
            // The rotation is ignored, because this stub's Transform has no rotation.
            copy.transform.position = position;
            return (T)(Object)copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.activeInHierarchy && go.GetComponent<T>() != null)
                {
                    return go.GetComponent<T>();
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;
        internal Func<GameObject> prefab;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        internal GameObject(string name, Func<GameObject> builder)
        {
            this.name = name;
            prefab = builder;
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            if (!value)
            {
                Engine.Disable(this);
            }
            active = value;
            if (value && activeInHierarchy)
            {
                Engine.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                found.AddRange(components.FindAll(c => c is T).ConvertAll(c => (T)(object)c));
                foreach (Transform child in transform.children)
                {
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The newest active object of that name wins.
        /// </summary>
        public static GameObject Find(string name)
        {
            for (int i = Engine.Objects.Count - 1; i >= 0; i--)
            {
                if (Engine.Objects[i].name == name && Engine.Objects[i].activeInHierarchy)
                {
                    return Engine.Objects[i];
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public Vector3 position
        {
            // World position is the sum of the local positions up the parent chain, with none of
            // the parent scale or rotation that Unity applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.name == name);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field: setting it to false stops Update here but sends no OnDisable,
        /// which Unity would send.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableSent;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Advance())
            {
                // The routine joins the list before this frame's coroutine pass, so one started
                // from Update resumes in the same frame, where Unity waits for the next frame.
                Engine.Routines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.Routines.Remove(routine);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        private IEnumerator routine;
        private float wait;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// Runs the routine to its next yield; false once it has ended.
        /// </summary>
        internal bool Advance()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            // Any yield other than WaitForSeconds gives no delay, and a yielded Coroutine or
            // IEnumerator is not run and waited on as Unity does.
            WaitForSeconds delay = routine.Current as WaitForSeconds;
            wait = delay != null ? delay.seconds : 0f;
            return true;
        }

        internal bool Step(float deltaTime)
        {
            wait -= deltaTime;
            return wait > 0.0001f || Advance();
        }
    }

    /// <summary>
    /// The host's side of the engine: scene and prefab builders, the frame step, taps and quit.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Routines = new List<Coroutine>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        private static List<Component> fresh = new List<Component>();
        private static int building;
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;

        public static string Scene;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            prefabs[path] = build;
        }

        internal static GameObject Prefab(string path)
        {
            return prefabs.ContainsKey(path) ? new GameObject(path, prefabs[path]) : null;
        }

        /// <summary>
        /// Runs a builder; every component it adds gets Awake and OnEnable once it has finished.
        /// </summary>
        private static T Build<T>(Func<T> builder)
        {
            building++;
            T result = builder();
            building--;
            if (building == 0)
            {
                List<Component> added = fresh;
                fresh = new List<Component>();
                added.ForEach(Wake);
            }
            return result;
        }

        internal static GameObject Spawn(GameObject original)
        {
            return Build(original.prefab);
        }

        internal static void Added(Component component)
        {
            if (building > 0)
            {
                fresh.Add(component);
            }
            else
            {
                Wake(component);
            }
        }

        private static void Wake(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (!behaviour.enableSent && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enableSent = true;
                Send(behaviour, "OnEnable");
            }
        }

        private static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject> { root };
            foreach (Transform child in root.transform.children.ToArray())
            {
                tree.AddRange(Tree(child.gameObject));
            }
            return tree;
        }

        internal static void Enable(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                Array.ForEach(go.components.ToArray(), Wake);
            }
        }

        internal static void Disable(GameObject root)
        {
            foreach (GameObject go in Tree(root))
            {
                foreach (Component component in go.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.enableSent)
                    {
                        behaviour.enableSent = false;
                        Send(behaviour, "OnDisable");
                    }
                }
            }
        }

        internal static void Destroy(GameObject root)
        {
            if (root.destroyed)
            {
                return;
            }
            Disable(root);
            foreach (GameObject go in Tree(root))
            {
                foreach (Component component in go.components)
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.awoken)
                    {
                        Send(behaviour, "OnDestroy");
                    }
                    component.destroyed = true;
                }
                go.destroyed = true;
                Objects.Remove(go);
            }
            if (root.transform.parent != null)
            {
                root.transform.parent.children.Remove(root.transform);
            }
        }

        /// <summary>
        /// Calls a message method declared on the behaviour's class or any base class, public or not.
        /// </summary>
        private static bool Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            Dictionary<string, MethodInfo> methods;
            if (!messages.TryGetValue(behaviour.GetType(), out methods))
            {
                methods = new Dictionary<string, MethodInfo>();
                for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!methods.ContainsKey(method.Name))
                        {
                            methods[method.Name] = method;
                        }
                    }
                }
                messages[behaviour.GetType()] = methods;
            }
            MethodInfo found;
            if (methods.TryGetValue(message, out found))
            {
                try
                {
                    found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return found != null;
        }

        private static void SendAll(string message, params object[] args)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.enableSent && !behaviour.destroyed)
                    {
                        Send(behaviour, message, args);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the scene: everything not kept by DontDestroyOnLoad goes, then the builder runs.
        /// </summary>
        private static void LoadScene(string name)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Destroy(go);
                }
            }
            Scene = name;
            Build(delegate
            {
                scenes[name]();
                return name;
            });
        }

        /// <summary>
        /// One frame: a pending scene load, Start, Update, then the coroutines.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                pendingScene = pendingLoad.scene;
                pendingLoad = null;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    // Start is sent even when enabled is false, while Unity holds Start back until
                    // the behaviour is enabled.
                    if (behaviour != null && behaviour.enableSent && !behaviour.started && !behaviour.destroyed)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }
            }
            // Only Start and Update are sent each frame. FixedUpdate and LateUpdate, which Unity
            // also calls, never reach a behaviour here.
            foreach (GameObject go in Objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.enableSent && behaviour.started && behaviour.enabled && !behaviour.destroyed)
                    {
                        Send(behaviour, "Update");
                    }
                }
            }
            foreach (Coroutine coroutine in Routines.ToArray())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy || !coroutine.Step(deltaTime))
                {
                    Routines.Remove(coroutine);
                }
            }
            Input.wasHeld = Input.mouseHeld;
        }

        /// <summary>
        /// A tap on the object: enter, down, up and exit; a UI Button that nothing else on the
        /// object answers gets onClick.
        /// </summary>
        public static void Tap(GameObject go)
        {
            bool answered = false;
            foreach (string message in new string[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" })
            {
                foreach (Component component in go.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour.enableSent && Send(behaviour, message))
                    {
                        answered = true;
                    }
                }
            }
            UI.Button button = go.GetComponent<UI.Button>();
            // Any OnMouse handler on the object suppresses onClick, and the OnMouse messages need
            // no collider. In Unity the two paths are separate, and OnMouse messages need a
            // collider.
            if (button != null && !answered)
            {
                button.onClick.Invoke();
            }
        }

        public static void Quit()
        {
            SendAll("OnApplicationPause", true);
            SendAll("OnApplicationQuit");
        }
    }
}
