// Stand-in for Unity (UnityEngine): the host's part of the engine. It holds the scene's objects,
// runs Unity's lifecycle (Awake, Start, Update, coroutines, Destroy and scene loads at the end of
// the frame) and the driving that the console player and the tests share: load a scene, run
// frames, press, hold and release at a world point, press a key, read the visible texts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Frames without a pending sound, coroutine or load before the game counts as settled (the tile tweens take 0.1 s).</summary>
        private const int SettleFrames = 12;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Object> Doomed = new List<Object>();
        private static List<MonoBehaviour> deferredAwake;

        /// <summary>Scene builders by scene name: what each Unity scene holds.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal static string PendingLevel;
        public static bool QuitRequested { get; internal set; }

        /// <summary>Back to an empty engine: no objects, no input, prefs read anew.</summary>
        public static void Reset()
        {
            Objects.Clear();
            Coroutines.Clear();
            Doomed.Clear();
            PendingLevel = null;
            QuitRequested = false;
            Application.loadedLevelName = null;
            Time.time = 0;
            Input.down = Input.held = Input.up = false;
            Input.key = KeyCode.None;
            PlayerPrefs.Forget();
        }

        /// <summary>Loads a scene at once, then runs frames until it settles.</summary>
        public static void LoadScene(string name)
        {
            Load(name);
            Settle();
        }

        private static void Load(string name)
        {
            foreach (GameObject root in Objects.Where(o => o.transform.parent == null && !o.kept).ToList()) { DestroyNow(root); }
            Application.loadedLevelName = name;
            // The scene's objects all exist before any of them wakes.
            deferredAwake = new List<MonoBehaviour>();
            Scenes[name]();
            List<MonoBehaviour> waking = deferredAwake;
            deferredAwake = null;
            foreach (MonoBehaviour b in waking) { Wake(b); }
        }

        internal static void Added(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null) { return; }
            if (deferredAwake != null) { deferredAwake.Add(behaviour); }
            else { Wake(behaviour); }
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken || behaviour.gameObject.destroyed || !behaviour.gameObject.activeInHierarchy) { return; }
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type t = behaviour.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) { continue; }
                try { m.Invoke(behaviour, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
        }

        private static List<MonoBehaviour> Running()
        {
            return Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.isActiveAndEnabled).ToList();
        }

        /// <summary>One frame: Start for new behaviours, Update, coroutines, then destroys and a scene load.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<MonoBehaviour> starting;
            while ((starting = Running().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting)
                {
                    Wake(b);
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Running().Where(b => b.started))
            {
                if (b.isActiveAndEnabled) { Call(b, "Update"); }
            }
            foreach (Coroutine c in Coroutines.ToList())
            {
                if (!c.owner.isActiveAndEnabled) { Coroutines.Remove(c); }
                else if (Time.time >= c.resumeAt) { Step(c); }
            }
            foreach (Object o in Doomed.ToList()) { DestroyNow(o); }
            Doomed.Clear();
            if (PendingLevel != null)
            {
                string level = PendingLevel;
                PendingLevel = null;
                Load(level);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { Coroutines.Remove(c); return; }
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
        }

        internal static void Destroy(Object obj) { Doomed.Add(obj); }

        private static void DestroyNow(Object obj)
        {
            Component component = obj as Component;
            if (component != null) { component.gameObject.components.Remove(component); return; }
            GameObject o = (GameObject)obj;
            foreach (Transform child in o.transform.children.ToList()) { DestroyNow(child.gameObject); }
            o.destroyed = true;
            o.transform.SetParent(null, false);
            Objects.Remove(o);
            Coroutines.RemoveAll(c => c.owner.gameObject == o);
        }

        /// <summary>Runs frames until no sound, coroutine or scene load is pending, or the game quits.</summary>
        public static void Settle()
        {
            int quiet = 0;
            for (int i = 0; i < 1000 && quiet < SettleFrames && !QuitRequested; i++)
            {
                Frame();
                quiet = Coroutines.Count == 0 && PendingLevel == null ? quiet + 1 : 0;
            }
        }

        private static void PointAt(Vector2 world) { Input.mousePosition = Camera.main.WorldToScreenPoint(world); }

        /// <summary>The frame in which the button goes down at a world point.</summary>
        public static void Press(Vector2 world)
        {
            PointAt(world);
            Input.down = Input.held = true;
            Frame();
            Input.down = false;
        }

        /// <summary>A frame with the button held at a world point.</summary>
        public static void Hold(Vector2 world)
        {
            PointAt(world);
            Frame();
        }

        /// <summary>The frame in which the button comes up.</summary>
        public static void Release()
        {
            Input.held = false;
            Input.up = true;
            Frame();
            Input.up = false;
        }

        /// <summary>Press at the first point, hold over each next one, release at the last, then settle.</summary>
        public static void Drag(params Vector2[] points)
        {
            Press(points[0]);
            foreach (Vector2 p in points.Skip(1)) { Hold(p); }
            Release();
            Settle();
        }

        public static void Click(Vector2 world) { Drag(world); }

        public static void PressKey(KeyCode key)
        {
            Input.key = key;
            Frame();
            Input.key = KeyCode.None;
            Settle();
        }

        /// <summary>Texts that show: active, their renderer on, not empty, outline copies (Border1..Border6) left out.</summary>
        public static List<TextMesh> VisibleTexts()
        {
            return Objects.Where(o => o.activeInHierarchy && !(o.name.StartsWith("Border") && o.transform.parent != null && o.transform.parent.gameObject.Get<TextMesh>(false) != null))
                .Select(o => o.Get<TextMesh>(false))
                .Where(t => t != null && t.text.Length > 0 && (t.gameObject.Get<MeshRenderer>(false)?.enabled ?? true))
                .ToList();
        }

        /// <summary>Clicks at a visible text; false if no such text shows.</summary>
        public static bool ClickText(string text)
        {
            TextMesh found = VisibleTexts().FirstOrDefault(t => t.text == text);
            if (found == null) { return false; }
            Click(found.transform.position);
            return true;
        }
    }
}
