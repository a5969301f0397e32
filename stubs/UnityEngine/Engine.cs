// Stand-in for the Unity player's frame loop, level loading and scene setup. Not a Unity API:
// the entry points that host/ and tests/ use to drive the game's scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances Time.time by exactly this amount, whereas Unity's frame time
        /// varies.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float at)> pendingDestroy = new List<(Object, float)>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static string pendingLevel;

        public static bool QuitRequested { get; internal set; }
        public static string LoadedLevel { get; private set; }
        public static KeyCode HeldKey { get; set; }

        /// <summary>Starts a fresh player: no objects, time zero, the given settings file and seed.</summary>
        public static void Reset(string prefsPath, int seed)
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            pendingLevel = null;
            LoadedLevel = null;
            QuitRequested = false;
            HeldKey = KeyCode.None;
            Time.time = 0;
            Random.InitState(seed);
            Resources.cache.Clear();
            PlayerPrefs.Open(prefsPath);
            AndroidJavaObject.calls.Clear();
            AudioSource.played.Clear();
        }

        public static void RegisterLevel(string name, Action build) { levels[name] = build; }

        internal static void RequestLevel(string name)
        {
            if (!levels.ContainsKey(name)) throw new ArgumentException("No level named " + name);
            pendingLevel = name;
        }

        /// <summary>Loads a level at once, as the player does with the first scene.</summary>
        public static void LoadLevel(string name)
        {
            RequestLevel(name);
            SwitchLevel();
        }

        static void SwitchLevel()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in objects.Where(o => !o.isAsset).ToList()) DestroyNow(go);
            Sweep();
            LoadedLevel = name;
            levels[name]();
        }

        /// <summary>Runs one frame of 1/30 s of game time.</summary>
        public static void Frame()
        {
            Time.time += FrameTime;
            RunStarts();
            // Update, FixedUpdate and OnGUI run once each per frame, in that order. Unity runs
            // FixedUpdate before Update on its own timestep, zero or more times a frame, and can
            // call OnGUI several times a frame.
            foreach (string message in new[] { "Update", "FixedUpdate", "OnGUI" })
                foreach (MonoBehaviour mb in Live())
                    if (mb.started) Call(mb, message);
            foreach (MonoBehaviour mb in Live())
                foreach (Coroutine co in mb.coroutines.ToList())
                    if (Time.time >= co.resumeAt && mb.coroutines.Contains(co)) Step(mb, co);
            foreach (var due in pendingDestroy.Where(d => Time.time >= d.at).ToList()) DestroyNow(due.obj);
            pendingDestroy.RemoveAll(d => Time.time >= d.at);
            Sweep();
            if (pendingLevel != null) SwitchLevel();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Live())
                {
                    if (mb.started) continue;
                    mb.started = true;
                    any = true;
                    Call(mb, "Start");
                }
            }
        }

        static List<MonoBehaviour> Live()
        {
            return behaviours.Where(mb => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy).ToList();
        }

        static void Sweep()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (GameObject part in go.Subtree().ToList())
                {
                    foreach (Component c in part.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb) mb.coroutines.Clear();
                    }
                    part.destroyed = true;
                }
                go.transform.parent = null;
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) mb.coroutines.Clear();
            }
            else o.destroyed = true;
        }

        internal static void Step(MonoBehaviour owner, Coroutine co)
        {
            try
            {
                if (co.routine.MoveNext())
                {
                    WaitForSeconds wait = co.routine.Current as WaitForSeconds;
                    // Any yielded value other than WaitForSeconds resumes on the next frame. Unity
                    // instead waits for a yielded nested coroutine to finish, or for the frame's
                    // end on WaitForEndOfFrame.
                    co.resumeAt = Time.time + (wait == null ? 0.0001f : wait.seconds);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            owner.coroutines.Remove(co);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            methods[(type, name)] = found;
            return found;
        }

        /// <summary>Runs a script's message the way Unity does: an exception is logged and play goes on.</summary>
        internal static void Call(MonoBehaviour target, string name, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Puts a script on an object as a scene does, its engine references filled in.</summary>
        public static T Attach<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T), true); }

        public static IEnumerable<T> FindAll<T>() where T : Component
        {
            return objects.Where(o => !o.destroyed && !o.isAsset).SelectMany(o => o.components).OfType<T>().Where(c => !c.destroyed).ToList();
        }

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => !o.destroyed && !o.isAsset && o.transform.parent == null); }
        }

        public static IEnumerable<GameObject> Children(GameObject go)
        {
            return go.transform.children.Select(t => t.gameObject).Where(o => !o.destroyed);
        }
    }

    /// <summary>What a scene file would hold: engine references filled, lists made.</summary>
    static class Scene
    {
        internal static IEnumerable<FieldInfo> PublicFields(Component c)
        {
            return c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
        }

        internal static void InitLists(Component c)
        {
            foreach (FieldInfo f in PublicFields(c))
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
        }

        internal static void FillFields(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in PublicFields(c))
            {
                Type t = f.FieldType;
                if (t.Assembly != typeof(Object).Assembly || !typeof(Object).IsAssignableFrom(t)) continue;
                if (f.GetValue(c) is Object current && current) continue;
                Object value;
                if (typeof(Component).IsAssignableFrom(t))
                {
                    value = c.gameObject.components.FirstOrDefault(x => t.IsInstanceOfType(x));
                    if (value == null) value = BlankChild(c.gameObject, f.Name).GetComponent(t);
                }
                else if (t == typeof(GameObject)) value = BlankChild(c.gameObject, f.Name);
                else if (!t.IsAbstract) value = Resources.Blank(f.Name, t);
                else continue;
                f.SetValue(c, value);
            }
        }

        static GameObject BlankChild(GameObject parent, string name)
        {
            bool wasBlank = parent.blank;
            parent.blank = true;
            GameObject child = parent.transform.FindChild(name).gameObject;
            parent.blank = wasBlank;
            child.blank = true;
            return child;
        }
    }
}
