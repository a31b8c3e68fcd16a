// Stand-in for the Unity engine: UnityEngine.Object and GameObject, with only the members the
// game's scripts call. A destroyed object compares equal to null and is false as a bool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal readonly int id = ++s_NextId;
        internal bool destroyed;
        string m_Name;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return id;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Copy(original, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, position, rotation);
        }

        // Copies the object's whole hierarchy; references inside it point at the copies, as in Unity.
        static T Copy<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            foreach (Object made in map.Values)
            {
                if (made is Component component && !(made is Transform))
                {
                    Remap(component, map);
                }
            }
            Engine.RefreshTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.isStatic = source.isStatic;
            copy.active = source.active;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.Reparent(parent, false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (!(component is Transform))
                {
                    // MemberwiseClone copies every field, private and unserialized ones included.
                    // Unity's Instantiate copies only serialized fields and leaves the rest at
                    // their initial values.
                    Component made = (Component)component.Clone();
                    made.Attach(copy);
                    map[component] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Only fields holding a Unity object, or a list or array, are rewritten. A field holding a
        /// [Serializable] class instance still points at the original's instance, so original and
        /// copy share it, whereas Unity gives the copy its own.
        /// </summary>
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object obj && map.TryGetValue(obj, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                    else if (value is IList list && field.FieldType != typeof(string))
                    {
                        // Lists are copied, as Unity's serializer does.
                        IList copy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
                        for (int i = 0; i < copy.Count; i++)
                        {
                            if (copy[i] is Object item && map.TryGetValue(item, out Object mappedItem))
                            {
                                copy[i] = mappedItem;
                            }
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.Destroy(obj, t);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
            {
                T found = go.GetComponent<T>();
                if (found != null && go.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        public string tag = "Untagged";
        public bool isStatic;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            Engine.Register(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                Engine.RefreshTree(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found && !component.destroyed)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (!components.Exists(c => require.m_Type.IsInstanceOfType(c)))
                {
                    AddComponent(require.m_Type);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            Serializer.Fill(component);
            component.Attach(this);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Refresh(behaviour);
            }
            return component;
        }
    }

    // Like Unity's serializer, fills null serialized lists, arrays, strings and [Serializable] classes.
    static class Serializer
    {
        internal static void Fill(object target)
        {
            for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type kind = field.FieldType;
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (!serialized || field.GetValue(target) != null)
                    {
                        continue;
                    }
                    if (kind == typeof(string))
                    {
                        field.SetValue(target, "");
                    }
                    else if (kind.IsArray)
                    {
                        field.SetValue(target, Array.CreateInstance(kind.GetElementType(), 0));
                    }
                    else if (kind.IsGenericType && kind.GetGenericTypeDefinition() == typeof(List<>)
                        || kind.IsClass && kind.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(kind) && !typeof(Delegate).IsAssignableFrom(kind))
                    {
                        object made = Activator.CreateInstance(kind);
                        field.SetValue(target, made);
                        if (!kind.IsGenericType)
                        {
                            // Nested classes are filled with no depth limit, so a [Serializable]
                            // class with a field of its own type recurses without end. Unity stops
                            // at a serialization depth of 10 with a warning.
                            Fill(made);
                        }
                    }
                }
            }
        }
    }
}
