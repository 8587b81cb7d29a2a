// Stand-in for Unity's GameObject (engine not available here): activation with the MonoBehaviour callbacks it
// triggers, components, messages, tags and layers, and the placeholder rule for objects that stand in for missing content.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        // Every live object, scene and Resources placeholders alike, in creation order.
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool keepOnLoad;
        internal bool isAsset;   // a loaded resource: outside the scene, never active in the hierarchy
        // Stands in for missing content (DESIGN.md placeholder rules); objects made by code stay strict.
        internal bool isPlaceholder;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GUIText guiText => GetComponent<GUIText>();

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            sceneObjects.Add(this);
        }

        public bool activeSelf => activeFlag;
        public bool activeInHierarchy =>
            activeFlag && !destroyed && (transform.parentT is null ? !isAsset : transform.parentT.gameObject.activeInHierarchy);
        public bool active { get => activeSelf; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeFlag != value) ChangeActivation(() => activeFlag = value);
        }

        public void SetActiveRecursively(bool state) =>
            ChangeActivation(() => { foreach (GameObject g in Hierarchy()) g.activeFlag = state; });

        // This object and all below it, parents first.
        internal List<GameObject> Hierarchy()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        // Applies a change, then tells each object below whether it became active or inactive.
        internal void ChangeActivation(Action change)
        {
            List<GameObject> nodes = Hierarchy();
            change();
            foreach (GameObject g in nodes)
            {
                if (g.destroyed) continue;
                if (g.activeInHierarchy) g.Activated(); else g.Deactivated();
            }
        }

        void Activated()
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (activeInHierarchy && !mb.destroyed) mb.Activate();
        }

        void Deactivated()
        {
            foreach (AudioSource source in components.OfType<AudioSource>()) source.Stop();
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                mb.Disable();
                mb.StopAllCoroutines();
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string className) => AddComponent(Serialization.FindType(className));

        public Component AddComponent(Type type)
        {
            if (type is null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
                if (req.m_Type0 is not null && Lookup(req.m_Type0) is null) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb) mb.Shutdown();
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyHierarchy()
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyHierarchy();
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) mb.Shutdown();
            foreach (AudioSource source in components.OfType<AudioSource>()) source.Stop();
            foreach (Component c in components) c.destroyed = true;
            transform.parentT?.children.Remove(transform);
            sceneObjects.Remove(this);
            destroyed = true;
        }

        // The first component of the type, without the placeholder rule.
        internal Component Lookup(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        // On a placeholder a missing component is added, as the missing prefab would have carried it.
        public Component GetComponent(Type type) =>
            Lookup(type) ?? (isPlaceholder ? AddComponent(type) : null);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
            // On a placeholder object a type found nowhere below is added to this object itself,
            // where Unity returns null instead.
            return found is null && isPlaceholder ? GetComponent<T>() : found;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Hierarchy().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t is not null; t = t.parentT)
                if (t.gameObject.activeInHierarchy && t.gameObject.components.OfType<T>().FirstOrDefault() is T found) return found;
            return default;
        }

        /// <summary>
        /// This is a plain string comparison: a tag not defined in the project just gives false
        /// here, where Unity logs an error for it.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        // Calls the method of that name on every MonoBehaviour of this object, whatever its access level.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Messages.Find(mb.GetType(), methodName, value is null ? 0 : 1);
                if (m is null || mb.destroyed) continue;
                received = true;
                Messages.Invoke(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
