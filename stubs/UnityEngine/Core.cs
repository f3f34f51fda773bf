// A stand-in for the Unity engine: the object model, messages, coroutines and the frame loop.
// Written from the game's calls; Engine is the host's own part (step a frame, mark a prefab, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name;
        internal bool destroyed;
        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object b ? this == b : o == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here: passing a Component fails on this cast,
            // whereas Unity clones the component's whole object and returns the copy of that
            // component.
            GameObject s = (GameObject)(Object)original;
            return (T)(Object)Engine.Clone(s, null, s.transform.localPosition, s.transform.localRotation, false);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, null, position, rotation, true);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Clone((GameObject)(Object)original, parent, position, rotation, true);
        }
        public static void Destroy(Object obj) { if (obj != null) Engine.doomed.Add(obj); }
        public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
            // The root of the given object is kept across loads, whereas Unity applies
            // DontDestroyOnLoad only to root objects and warns for others.
            g.Root.keep = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool prefab, keep;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Transform t = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.go = this;
            comps.Add(t);
            Engine.objects.Add(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }
        public GameObject() : this("New Game Object") { }

        public Transform transform { get { return (Transform)comps[0]; } }
        public GameObject gameObject { get { return this; } }
        internal GameObject Root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.go; } }
        internal bool Live { get { return !destroyed && !Root.prefab; } }
        public bool activeInHierarchy
        {
            get { for (Transform t = transform; t != null; t = t.parent) if (!t.go.activeSelf) return false; return true; }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!Live) return;
            if (value) Engine.Awaken(this);
            else foreach (Engine.Routine r in Engine.routines)
                    if (!r.owner.gameObject.activeInHierarchy) r.done = true;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Engine.comps.Add(c);
            if (!Engine.loading && Live && activeInHierarchy) Engine.Awaken(this);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default(T); }
        public T[] GetComponents<T>() { return comps.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(list);
            return list.ToArray();
        }
        void Collect<T>(List<T> list)
        {
            if (!activeSelf) return;
            list.AddRange(comps.OfType<T>());
            foreach (Transform c in transform.children) c.go.Collect(list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.Live && o.activeInHierarchy);
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.Live && o.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// A method that no component declares is passed over silently here, whereas Unity's
        /// default SendMessage logs an error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in comps.ToArray())
                if (value == null) Engine.Call(c, methodName); else Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component { }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }

    public enum Space { World, Self }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.Run(this, (IEnumerator)Engine.Invoke(this, methodName), methodName);
        }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            return Engine.Run(this, (IEnumerator)Engine.Invoke(this, methodName, value), methodName);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (Engine.Routine r in Engine.routines) if (r.owner == this && r.name == methodName) r.done = true;
        }
    }

    public class Transform : Component
    {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = new Vector3(1, 1, 1);
        Transform m_parent;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public void SetParent(Transform p)
        {
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
        }
        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 position
        {
            // World position here only adds the parents' local positions and ignores their
            // rotation and scale, which Unity's Transform applies.
            get { return m_parent == null ? lp : m_parent.position + lp; }
            set { lp = m_parent == null ? value : value - m_parent.position; }
        }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Quaternion rotation
        {
            get { return m_parent == null ? lr : m_parent.rotation * lr; }
            set { lr = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }
        public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    /// <summary>The host's part: steps frames, marks prefabs, starts afresh.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner; public string name; public IEnumerator e;
            public double until; public int frame; public bool done;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> comps = new List<Component>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Object> doomed = new List<Object>();
        internal static bool loading;
        internal static int frame, nextScene = -1;
        internal static double time, realTime;
        internal static float deltaTime;
        internal static AsyncOperation pending;
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        /// <summary>The scene loaded last.</summary>
        public static int scene = -1;
        /// <summary>Exceptions thrown by scripts, logged and passed over as the engine does.</summary>
        public static List<string> errors = new List<string>();

        public static void Prefab(GameObject go) { go.prefab = true; }

        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) if (o.transform.parent == null) Kill(o);
            objects.Clear(); comps.Clear(); routines.Clear(); doomed.Clear(); errors.Clear();
            nextScene = -1; pending = null; scene = -1; quit = false; frame = 0; time = realTime = 0;
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero; Input.mouseButtonDown = false; Input.keys.Clear(); Input.touches = new Touch[0];
            Application.platform = RuntimePlatform.LinuxPlayer;
            AudioListener.volume = 1;
            Advertisements.Advertisement.result = Advertisements.ShowResult.Skipped;
            PlayerPrefs.Clear();
            Random.rnd = new System.Random(1);
        }

        public static void Step(float dt = 1f / 60f)
        {
            frame++;
            deltaTime = dt * Time.timeScale;
            time += deltaTime;
            realTime += dt;
            foreach (MonoBehaviour m in Active().ToArray())
                if (m.awoken && !m.started && m.go.activeInHierarchy) { m.started = true; Call(m, "Start"); }
            Physics.Step();
            Each("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || !r.owner.go.activeInHierarchy || r.owner.destroyed) r.done = true;
                else if (frame > r.frame && time + 1e-6 >= r.until) Advance(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (AI.NavMeshAgent a in comps.OfType<AI.NavMeshAgent>().ToArray()) if (Alive(a)) a.Move();
            Each("LateUpdate");
            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
            comps.RemoveAll(c => c.destroyed);
            Input.mouseButtonDown = false;
            if (pending != null && pending.allowSceneActivation) { nextScene = pending.scene; pending.isDone = true; pending = null; }
            if (nextScene >= 0) Load();
        }

        static bool Alive(Component c) { return !c.destroyed && c.go.Live && c.go.activeInHierarchy; }
        static IEnumerable<MonoBehaviour> Active() { return comps.OfType<MonoBehaviour>().Where(m => !m.destroyed && m.go.Live); }
        static void Each(string message) { foreach (MonoBehaviour m in Active().ToArray()) if (m.started && Alive(m)) Call(m, message); }

        static void Load()
        {
            int s = nextScene;
            nextScene = -1;
            foreach (GameObject o in objects.ToArray()) if (!o.destroyed && o.transform.parent == null && !o.keep) Kill(o);
            objects.RemoveAll(o => o.destroyed);
            comps.RemoveAll(c => c.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            scene = s;
            loading = true;
            try { SceneManagement.SceneManager.Loaded(s); }
            finally { loading = false; }
            foreach (GameObject o in objects.ToArray()) if (o.transform.parent == null && o.Live) Awaken(o);
        }

        internal static void Awaken(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (Component c in g.comps.ToArray())
                if (!c.awoken && !c.destroyed) { c.awoken = true; Call(c, "Awake"); }
            if (!g.activeInHierarchy) return;
            foreach (Transform t in g.transform.children.ToArray()) Awaken(t.go);
        }

        internal static void Kill(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject g)
            {
                foreach (Transform t in g.transform.children.ToArray()) Kill(t.go);
                g.transform.SetParent(null);
                foreach (Component c in g.comps) c.destroyed = true;
                g.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else obj.destroyed = true;
            foreach (Routine r in routines) if (r.owner.destroyed) r.done = true;
        }

        internal static GameObject Clone(GameObject s, Transform parent, Vector3 position, Quaternion rotation, bool world)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject d = Copy(s, map);
            d.name = s.name + "(Clone)";
            d.transform.SetParent(parent);
            if (world) { d.transform.position = position; d.transform.rotation = rotation; }
            foreach (KeyValuePair<Object, Object> p in map)
            {
                if (!(p.Key is Component) || p.Key is Transform) continue;
                // Only public, writable fields are carried over, so private fields that Unity
                // would serialize start at their defaults. A reference that is neither an Object
                // nor an array is shared with the original rather than copied as Unity's
                // serializer would.
                foreach (FieldInfo f in p.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (!f.IsInitOnly) f.SetValue(p.Value, Remap(f.GetValue(p.Key), map));
            }
            if (!loading && d.Live) Awaken(d);
            return d;
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
        {
            GameObject d = s.transform is RectTransform ? new GameObject(s.name, typeof(RectTransform)) : new GameObject(s.name);
            d.tag = s.tag;
            d.activeSelf = s.activeSelf;
            map[s] = d;
            map[s.transform] = d.transform;
            d.transform.lp = s.transform.lp; d.transform.lr = s.transform.lr; d.transform.ls = s.transform.ls;
            if (s.transform is RectTransform sr) ((RectTransform)d.transform).sizeDelta = sr.sizeDelta;
            foreach (Component c in s.comps)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = d;
                d.comps.Add(n);
                comps.Add(n);
                map[c] = n;
            }
            foreach (Transform t in s.transform.children) Copy(t.go, map).transform.SetParent(d.transform);
            return d;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object r) ? r : o;
            if (v is Array a)
            {
                Array n = (Array)a.Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            return v;
        }

        static MethodInfo Method(Type type, string name, int count)
        {
            if (methods.TryGetValue((type, name, count), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
            return methods[(type, name, count)] = m;
        }

        internal static object Invoke(Component c, string name, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            // A string argument is converted to the parameter's type with the invariant culture,
            // so "3" sent to an int parameter arrives as 3, whereas Unity does no such conversion
            // and reports a failed call.
            for (int i = 0; i < args.Length; i++)
                if (args[i] is string str && ps[i].ParameterType != typeof(string))
                    args[i] = Convert.ChangeType(str, ps[i].ParameterType, CultureInfo.InvariantCulture);
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Error(e.InnerException); return null; }
        }

        /// <summary>Calls a message by name; a method that returns an IEnumerator runs as a coroutine.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            if (Invoke(c, name, args) is IEnumerator e && c is MonoBehaviour m) Run(m, e, name);
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Error(new InvalidOperationException("Coroutine " + name + " couldn't be started: " + owner.name + " is inactive"));
                return null;
            }
            Routine r = new Routine { owner = owner, name = name, e = e };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            try
            {
                if (!r.e.MoveNext()) { r.done = true; return; }
            }
            catch (Exception ex) { r.done = true; Error(ex); return; }
            r.frame = frame;
            r.until = r.e.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        internal static void Error(Exception e)
        {
            errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }
    }
}
