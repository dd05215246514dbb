// Stand-in for Unity (UnityEngine): a plain replacement of the object model that the game's
// scripts use (objects, components, transforms, behaviours, coroutines). Unity itself is not on
// this machine and is not rebuilt; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's object graph for the host. Each new GameObject registers itself in
    /// Engine.Objects and keeps its components in a list. Transform works out world positions from
    /// its chain of parents. The awoken and started flags on MonoBehaviour track Awake and Start
    /// for Engine.cs as it runs frames.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Only prefabs from Resources.Load are instantiated: their factory builds a new copy.</summary>
        public static Object Instantiate(Object original)
        {
            // Any other Object fails this cast, whereas Unity's Instantiate clones any object.
            return ((Prefab)original).Create();
        }

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject target = obj as GameObject ?? ((Component)obj).gameObject;
            target.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.Get<T>(false)).FirstOrDefault(c => c != null);
        }
    }

    /// <summary>What Resources.Load gives for a prefab name: Instantiate runs its factory.</summary>
    internal sealed class Prefab : Object
    {
        private readonly Func<GameObject> factory;

        internal Prefab(string name, Func<GameObject> factory) { this.name = name; this.factory = factory; }

        internal GameObject Create() { return factory(); }
    }

    public sealed class GameObject : Object
    {
        // Engine components that a prefab or scene would hold; GetComponent creates them on first use.
        private static readonly Type[] Implicit = { typeof(SpriteRenderer), typeof(MeshRenderer), typeof(TextMesh), typeof(AudioSource) };

        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool destroyed;
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            components.Add(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// This only sets the flag: unlike Unity, no OnEnable or OnDisable is called.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>() { return Get<T>(true); }

        internal T Get<T>(bool create)
        {
            foreach (Component c in components)
            {
                if (c is T found) { return found; }
            }
            if (!create) { return default(T); }
            // Unity's GetComponent gives null for a missing component, but here the engine types
            // in Implicit are made on first request, and a request for Renderer gets a
            // MeshRenderer.
            Type type = typeof(T) == typeof(Renderer) ? typeof(MeshRenderer) : typeof(T);
            if (!Implicit.Contains(type)) { return default(T); }
            Component made = (Component)Activator.CreateInstance(type);
            made.gameObject = this;
            components.Add(made);
            return (T)(object)made;
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>An active object of the scene by name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 local;
        private Vector3 scale = new Vector3(1, 1, 1);

        internal Transform(GameObject owner) { gameObject = owner; }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) { parentTransform.children.Remove(this); }
            parentTransform = value;
            if (value != null) { value.children.Add(this); }
            if (worldPositionStays) { position = world; }
        }

        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

        /// <summary>World position: the parent's, plus the local offset scaled by the parent's scale.</summary>
        public Vector3 position
        {
            // Rotation is not modelled here, whereas Unity also rotates the offset by the parent's
            // rotation.
            get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
            set
            {
                if (parentTransform == null) { local = value; return; }
                Vector3 offset = value - parentTransform.position;
                Vector3 s = parentTransform.lossyScale;
                local = new Vector3(s.x == 0 ? 0 : offset.x / s.x, s.y == 0 ? 0 : offset.y / s.y, s.z == 0 ? 0 : offset.z / s.z);
            }
        }

        public void Translate(Vector3 translation) { position = position + translation; }

        /// <summary>
        /// A direct child by name. A child that the prefab would hold and that no script has made
        /// yet is created on first use, as an empty object at the parent's origin.
        /// </summary>
        public Transform Find(string childName)
        {
            Transform child = children.FirstOrDefault(c => c.name == childName && !c.gameObject.destroyed);
            if (child != null) { return child; }
            // Unity's Transform.Find gives null here instead.
            GameObject made = new GameObject(childName);
            made.transform.SetParent(this, false);
            return made.transform;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
    }
}
