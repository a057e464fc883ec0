// Stand-in for the Unity engine, which is not rebuilt here: objects, components and the transform
// hierarchy, with only the members that the game's scripts and the example host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform root;
            var copy = Clone(original, null, out root);
            var source = GameObjectOf(original).transform;
            root.position = source.position;
            root.rotation = source.rotation;
            return copy;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Transform root;
            return Clone(original, parent, out root);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Transform root;
            var copy = Clone(original, null, out root);
            root.position = position;
            root.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Engine.time + t));
        }

        /// <summary>The components of type T on objects that are active in the hierarchy.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched here, so asking for GameObject gives an empty array,
            // whereas Unity returns the active GameObjects themselves.
            return Engine.components.OfType<T>().Where(c => GameObjectOf(c).activeInHierarchy).ToArray();
        }

        static GameObject GameObjectOf(Object obj)
        {
            return obj as GameObject ?? ((Component)obj).gameObject;
        }

        /// <summary>
        /// Copies the object's whole hierarchy with its components. Serialized fields are copied (a
        /// script's public ones, all of an engine component's), and references into the copied
        /// hierarchy are pointed at the copies.
        /// </summary>
        static T Clone<T>(T original, Transform parent, out Transform root) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = GameObjectOf(original);
            var copy = source.CopyTree(parent, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            root = copy.transform;
            return (T)map[original];
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                var engineType = type.Assembly == typeof(Object).Assembly;
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of scripts are copied here, so private fields marked
                    // SerializeField keep their defaults in the copy. Apart from Object references
                    // and Object lists, only null, strings and value types are copied. Unity
                    // copies those private fields and deep-copies serializable classes and lists
                    // of any serializable type.
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || engineType))
                        continue;
                    var value = field.GetValue(from);
                    if (value is Object reference)
                        field.SetValue(to, map.TryGetValue(reference, out var mapped) ? mapped : reference);
                    else if (value is IList list && typeof(Object).IsAssignableFrom(field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments().FirstOrDefault()))
                    {
                        var items = list.Cast<Object>().Select(o => o != null && map.TryGetValue(o, out var m) ? m : o).ToList();
                        IList copy = field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), items.Count) : (IList)Activator.CreateInstance(field.FieldType);
                        for (var i = 0; i < items.Count; i++)
                            if (copy.IsFixedSize) copy[i] = items[i]; else copy.Add(items[i]);
                        field.SetValue(to, copy);
                    }
                    else if (value == null || value is string || field.FieldType.IsValueType)
                        field.SetValue(to, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        bool activeSelfValue = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Attach((Component)Activator.CreateInstance(type, true));
        }

        /// <summary>
        /// Any tag is accepted here; Unity throws when the tag is not defined in the project's tag
        /// list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } }

        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfValue = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
        }

        /// <summary>Active objects only, by name or by an "A/B" path of names.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && Matches(o.transform, parts));
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }

        static bool Matches(Transform transform, string[] parts)
        {
            for (var i = parts.Length - 1; i >= 0; i--, transform = transform.parent)
                if (transform == null || transform.name != parts[i])
                    return false;
            return true;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = tag;
            copy.activeSelfValue = activeSelfValue;
            copy.transform.SetParent(parent, false);
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components.Skip(1))
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in transform.children)
                child.gameObject.CopyTree(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it calls nothing, unlike Unity's enabled
        /// property, which calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        /// <summary>Calls the method of that name, private ones too, after delay and then every rate seconds.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke(this, methodName, Engine.time + time, repeatRate));
        }
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Quaternion localRotation = Quaternion.identity;

        public Transform parent { get { return parentValue; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set { localPosition = parent == null ? value : Vector3.Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            if (parentValue != null)
                parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (!worldPositionStays)
                return;
            position = worldPosition;
            rotation = worldRotation;
            localScale = newParent == null ? worldScale : Vector3.Divide(worldScale, newParent.lossyScale);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>A child by name or "A/B" path, inactive ones included.</summary>
        public Transform Find(string path)
        {
            var found = this;
            foreach (var part in path.Split('/'))
                if ((found = found.children.FirstOrDefault(c => c.name == part)) == null)
                    return null;
            return found;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Here the rect always starts at 0,0 and is sized by sizeDelta alone; in Unity its corner
        /// follows the pivot and its size the anchors as well.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }
}
