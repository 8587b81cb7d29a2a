// Stand-in for the engine's serialization (engine not available here): which fields Unity serializes, the copy
// that Instantiate makes of them, and placeholder rule 1 of DESIGN.md for null serialized fields before Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Serialization
    {
        /// <summary>
        /// Unity also stops at ten levels of nested serialized classes, but it logs a warning about
        /// the depth limit; the copy and fill here stop without any message.
        /// </summary>
        const int MaxDepth = 10;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

        // The engine's own types keep all their state; scripts keep public or [SerializeField] fields of serializable types.
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t is not null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) && (IsEngine(t) ||
                        !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType)))
                        yield return f;
        }

        // A [Serializable] class or struct of the scripts or the engine (the framework's collections are not serialized).
        static bool IsSerializableClass(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GetName().Name.StartsWith("System");

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>
        /// Unity does not serialize nested containers, such as a list of lists or an array of
        /// lists, but this check accepts them because it tests each element type in turn.
        /// </summary>
        static bool IsSerializable(Type t) => !typeof(Delegate).IsAssignableFrom(t) && (
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngine(t) && t.IsValueType
            || t.IsArray && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType())
            || IsList(t) && IsSerializable(t.GetGenericArguments()[0])
            || !t.IsAbstract && !t.IsInterface && IsSerializableClass(t));

        // A [Serializable] class whose empty instance Unity's loader puts in a null field.
        static bool IsPlainClass(Type t) =>
            !t.IsValueType && !t.IsArray && IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) is not null;

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            foreach (GameObject g in source.Hierarchy())
            {
                var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, isPlaceholder = g.isPlaceholder };
                copy.activeFlag = g.activeFlag;
                map[g] = copy;
                if (g != source)
                {
                    copy.transform.parentT = (Transform)map[g.transform.parentT];
                    copy.transform.parentT.children.Add(copy.transform);
                }
                foreach (Component c in g.components)
                {
                    Component to = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                    if (to != copy.transform) copy.Attach(to);
                    map[c] = to;
                    pairs.Add((c, to));
                }
            }
            foreach ((Component from, Component to) in pairs)
            {
                if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
                CopyFields(from, to, map, 0);
            }
            var root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.position = source.transform.position;
            root.transform.rotation = source.transform.rotation;
            root.ChangeActivation(() => { });
            return map[original];
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        // A deep copy; references to objects inside the copied hierarchy point to their copies.
        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value is null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object copied) ? copied : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is Delegate || t.IsValueType && IsEngine(t) || depth >= MaxDepth)
                return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(Copy(item, map, depth + 1));
                return copy;
            }
            if (!IsSerializableClass(t)) return value;
            object result = t.GetConstructor(Type.EmptyTypes) is not null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, result, map, depth + 1);
            return result;
        }

        static int fillDepth;

        // Rule 1: null serialized fields of a script get the nearest such component or a placeholder child, and plain
        // serializable fields their empty value, before Awake. The depth guards against placeholders without end.
        internal static void FillPlaceholders(MonoBehaviour mb)
        {
            if (fillDepth >= 4) return;
            fillDepth++;
            try { Fill(mb, mb.gameObject, 0); }
            finally { fillDepth--; }
        }

        static void Fill(object target, GameObject owner, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (IsEngine(f.DeclaringType)) continue;
                object value = f.GetValue(target) ?? Empty(f.FieldType, f.Name, owner);
                f.SetValue(target, value);
                if (value is Array array)
                    for (int i = 0; i < array.Length; i++)
                        array.SetValue(Filled(array.GetValue(i) ?? Empty(f.FieldType.GetElementType(), f.Name + i, owner), owner, depth), i);
                else Filled(value, owner, depth);
            }
        }

        // A script's [Serializable] class gets its own fields filled in turn.
        static object Filled(object value, GameObject owner, int depth)
        {
            if (value is not null && !IsEngine(value.GetType()) && IsPlainClass(value.GetType()) && depth < MaxDepth)
                Fill(value, owner, depth + 1);
            return value;
        }

        static object Empty(Type t, string name, GameObject owner) =>
            typeof(Object).IsAssignableFrom(t) ? Placeholder(t, name, owner)
            : t == typeof(string) ? ""
            : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
            : IsList(t) || IsPlainClass(t) ? Activator.CreateInstance(t)
            : null;

        static Object Placeholder(Type type, string name, GameObject owner)
        {
            // Unity leaves an unassigned object reference null before Awake. Here the reference
            // gets a new child object, the nearest matching component up the parents, or a new
            // child carrying that component.
            if (type == typeof(GameObject)) return NewChild(owner, name);
            if (type == typeof(Transform)) return NewChild(owner, name).transform;
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            for (Transform t = owner.transform; t is not null; t = t.parentT)
                if (t.gameObject.Lookup(type) is Component near) return near;
            return type.IsAbstract ? null : NewChild(owner, name).AddComponent(type);
        }

        static GameObject NewChild(GameObject owner, string name)
        {
            var child = new GameObject(name) { isPlaceholder = true };
            child.transform.SetParent(owner.transform, false);
            return child;
        }

        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        // A component type by its class name, from any loaded assembly (for AddComponent("GUIText")).
        internal static Type FindType(string name)
        {
            if (!typesByName.TryGetValue(name, out Type type))
                typesByName[name] = type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return type;
        }
    }
}
