// Stand-in for Unity's Object (engine not available here): names, copies, destruction, and Unity's rule that a
// destroyed object compares equal to null and converts to false.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int instanceId = ++lastId;
        internal bool destroyed;
        string objectName = "";

        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        static bool Alive(Object o) => o is not null && !o.destroyed;

        public static bool operator ==(Object a, Object b) =>
            a is null ? !Alive(b) : b is null ? !Alive(a) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => instanceId;

        // A copy of the whole hierarchy of a GameObject (or of a component's GameObject, answering the copied component).
        public static Object Instantiate(Object original) => Serialization.Instantiate(original);

        // Destroyed at the end of the current frame.
        public static void Destroy(Object obj) { if (obj) EngineLoop.ScheduleDestroy(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyHierarchy();
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is not null) go.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) => FindAll(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindAll(typeof(T)).Cast<T>().ToArray();

        // Components of active scene objects, in creation order.
        static IEnumerable<Object> FindAll(Type type) =>
            GameObject.sceneObjects.ToList().Where(g => g.activeInHierarchy)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).ToArray<Object>());
    }
}
