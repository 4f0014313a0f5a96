// Stand-in for the Unity engine, which is not rebuilt: only the members that the scripts and the
// start call. There is no rendering or frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        //Copies a GameObject with its children and components; public fields into the copied
        //hierarchy point at the copies, and each copied event has listeners of its own
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here. A component argument becomes null and makes
            // the copy throw, whereas Unity would copy the component's whole object.
            GameObject copy = Copy(original as GameObject, original.name + "(Clone)", map);
            foreach (Component component in map.Values.OfType<Component>())
                foreach (FieldInfo field in component.GetType().GetFields())
                    if (field.GetValue(component) is Object target && map.ContainsKey(target)) field.SetValue(component, map[target]);
                    else if (field.FieldType == typeof(UnityEvent)) field.SetValue(component, new UnityEvent());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        static GameObject Copy(GameObject original, string name, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name);
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, child.gameObject.name, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        //Takes the object and its children out of the scene
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).transform.Detach();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Transform.roots.Add(transform);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This only sets a flag. Unity also runs Awake and OnEnable or OnDisable when activation
        /// changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        //An active object of that name in the scene
        public static GameObject Find(string name) => Active(Transform.roots).FirstOrDefault(g => g.name == name);

        /// <summary>
        /// Names are compared whole. Unity reads a name containing "/" as a path, but here such a
        /// name matches nothing.
        /// </summary>
        static IEnumerable<GameObject> Active(IEnumerable<Transform> transforms) =>
            transforms.Where(t => t.gameObject.activeSelf).SelectMany(t => Active(t.children).Prepend(t.gameObject));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; }
        public int childCount => children.Count;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            // worldPositionStays is ignored and no positions are recomputed, unlike Unity.
            Detach();
            _parent = parent;
            (parent?.children ?? roots).Add(this);
        }

        internal void Detach() => (_parent?.children ?? roots).Remove(this);

        public Transform Find(string path) =>
            path.Split('/').Aggregate(this, (t, part) => t?.children.FirstOrDefault(c => c.gameObject.name == part));

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion { }

    //A blank placeholder picture with a name
    public class Sprite : Object { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    //Kept in a text file in the working folder, so a later launch reads what an earlier one saved
    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs are written to this file on every SetInt, whereas Unity keeps them in the
        /// platform's own store.
        /// </summary>
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}
