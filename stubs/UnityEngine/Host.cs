// Stand-in for the Unity engine (not the engine): the player loop that Unity runs, driven by the
// example or a test through Host: frames of game time, taps, prefabs, levels and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Routine { public MonoBehaviour owner; public IEnumerator it; public double resumeAt; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly List<WWW> downloads = new List<WWW>();
        internal static List<string> levels = new List<string>();
        internal static bool loading;
        internal static string pendingLevel;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Builds the objects of the level that is loading, as its scene file would.</summary>
        public static Action<string> Builder = name => { };
        public static float Step = 0.02f;
        public static int frameCount { get; private set; }

        /// <summary>A fresh start: the old scene quit, time at zero, the given PlayerPrefs file, a fixed random seed.</summary>
        public static void Reset(string playerPrefsFile = null)
        {
            Quit();
            objects.Clear(); doomed.Clear(); prefabs.Clear(); routines.Clear(); downloads.Clear();
            levels = new List<string>(); pendingLevel = null; Builder = name => { };
            Time.now = 0; Time.deltaTime = 0; frameCount = 0;
            Screen.width = 1024; Screen.height = 768;
            Input.held = Input.down = Input.up = false; GUI.clicked = false;
            Random.rng = new System.Random(0);
            Application.loadedLevelName = "";
            PlayerPrefs.Open(playerPrefsFile);
        }

        /// <summary>The root objects of the scene, in the order they were made.</summary>
        public static GameObject[] Roots() { return objects.Where(g => (object)g.transform.parent == null).ToArray(); }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetLevels(params string[] names) { levels = names.ToList(); }

        /// <summary>Registers a prefab under a Resources path; it leaves the scene and is never awoken.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MakeAsset(prefab);
            prefabs[path] = prefab;
        }

        internal static void MakeAsset(GameObject root)
        {
            foreach (GameObject g in root.Tree()) { g.asset = true; objects.Remove(g); }
        }

        /// <summary>Mouse button 0 for the next frame: down and up hold only on the frame of the change.</summary>
        public static void SetMouse(bool pressed, float x, float y)
        {
            Input.down = pressed && !Input.held;
            Input.up = !pressed && Input.held;
            Input.held = pressed;
            Input.position = new Vector3(x, y, 0);
        }

        /// <summary>A click on a GUI point (origin top left), seen by GUI.Button in the next frame.</summary>
        public static void ClickGUI(float x, float y) { GUI.clicked = true; GUI.clickX = x; GUI.clickY = y; }

        public static void LoadLevelNow(string name)
        {
            pendingLevel = null;
            foreach (GameObject g in Roots().Where(o => !o.kept)) Remove(g, true);
            Application.loadedLevelName = name;
            loading = true;
            try { Builder(name); }
            finally { loading = false; }
            GameObject[] roots = Roots();
            foreach (GameObject g in roots.Where(o => !o.kept)) Wake(g);
            // OnLevelWasLoaded goes only to components of kept objects in this stub, unlike Unity,
            // which also sends it to the active objects of the newly loaded scene.
            foreach (GameObject g in roots.Where(o => o.kept))
                foreach (GameObject k in g.Tree()) foreach (Component c in k.components.ToList()) Call(c, "OnLevelWasLoaded", Application.loadedLevel);
        }

        public static void Run(float seconds)
        {
            for (double end = Time.now + seconds - Step / 2; Time.now < end;) Frame();
        }

        /// <summary>
        /// Time advances by the fixed Step each frame rather than by real time, and FixedUpdate is
        /// never called, unlike Unity; a WaitForFixedUpdate therefore resumes in the next frame
        /// like a null yield.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = Step;
            Time.now += Step;
            List<Component> live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c.awoken).ToList();
            foreach (Component c in live)
                if (!c.started && Runs(c)) { c.started = true; Call(c, "Start"); }
            Each(live, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frameCount > r.frame && Time.now >= r.resumeAt && !(r.it.Current is WWW && !((WWW)r.it.Current).isDone)) Advance(r);
            }
            Each(live, "LateUpdate");
            Each(live, "OnGUI");
            GUI.clicked = false;
            Input.down = Input.up = false;
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                if (o is GameObject) Remove((GameObject)o, true);
                else if (o is Component && !o.destroyed)
                {
                    Component c = (Component)o;
                    Disable(c);
                    if (c.awoken) Call(c, "OnDestroy");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            if (pendingLevel != null) LoadLevelNow(pendingLevel);
            // Each download is waited for here, for up to 30000 sleeps of one millisecond, so a
            // WWW finishes within the frame that started it, unlike Unity, where downloads run
            // across frames in real time.
            foreach (WWW w in downloads.ToList()) w.Wait();
            downloads.Clear();
        }

        /// <summary>Quits as Unity does: every object is destroyed, so OnDestroy runs.</summary>
        public static void Quit()
        {
            // No OnApplicationQuit is sent here, unlike Unity, which calls it before the objects
            // are destroyed.
            foreach (GameObject g in Roots()) Remove(g, true);
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.awoken && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
        }

        static void Each(List<Component> live, string method)
        {
            foreach (Component c in live) if (c.started && Runs(c)) Call(c, method);
        }

        static void Remove(GameObject root, bool notify)
        {
            if (root.destroyed) return;
            List<GameObject> tree = root.Tree().ToList();
            if (notify)
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToList()) { Disable(c); if (c.awoken) Call(c, "OnDestroy"); }
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
                objects.Remove(g);
            }
            root.transform.SetParent(null);
        }

        internal static void Disable(Component c)
        {
            if (c.awoken && c.gameObject.activeInHierarchy && !c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabled)) Call(c, "OnDisable");
        }

        /// <summary>Awake then OnEnable for each component of the active subtree that has not woken yet, OnEnable again for the others.</summary>
        internal static void Wake(GameObject root)
        {
            foreach (GameObject g in root.Tree().ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList())
                        if (!c.awoken) Awake(c);
                        else if (!(c is Behaviour) || ((Behaviour)c).enabled) Call(c, "OnEnable");
        }

        internal static void Awake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (!(c is Behaviour) || ((Behaviour)c).enabled) Call(c, "OnEnable");
        }

        /// <summary>Calls a method of the component by name, public or not; an exception is logged, as Unity does.</summary>
        internal static void Call(Component c, string name, params object[] args)
        {
            string key = c.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= args.Length);
                methods[key] = m;
            }
            if (m == null || c.destroyed) return;
            try { m.Invoke(c, args.Take(m.GetParameters().Length).ToArray()); }
            catch (TargetInvocationException e) { Debug.Log("Exception: " + e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            Routine r = new Routine { owner = owner, it = it };
            if (Advance(r)) routines.Add(r);
            // The returned Coroutine is empty, so a routine that yields it resumes in the next
            // frame instead of waiting for the started routine to finish, as Unity does.
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception: " + e); more = false; }
            if (!more) { routines.Remove(r); return false; }
            r.frame = frameCount;
            WaitForSeconds w = r.it.Current as WaitForSeconds;
            r.resumeAt = w == null ? 0 : Time.now + w.seconds - 1e-6;
            return true;
        }

        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(src, map);
            // As Unity serializes: the engine's own state, and a script's public and [SerializeField] fields.
            foreach (KeyValuePair<Object, Object> p in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (Type t = p.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Host).Assembly))
                    {
                        object v = f.GetValue(p.Key);
                        Object o = v as Object, mapped;
                        f.SetValue(p.Value, (object)o != null && map.TryGetValue(o, out mapped) ? mapped : v);
                    }
            copy.name = src.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (!loading) Wake(copy);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name) { activeSelf = src.activeSelf };
            map[src] = g;
            map[src.transform] = g.transform;
            // Rotation is not copied here, unlike Unity's Instantiate, which keeps the original's
            // rotation.
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) Copy(child.gameObject, map).transform.SetParent(g.transform);
            return g;
        }
    }
}
