// Stand-in for the Unity engine's objects, scene and frames: no rendering, layout or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Is false only for null here; in Unity a destroyed object also reads as false.
        /// </summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here, placed at the scene root; component fields are
            // copied shallowly, so references into the original still point there, unlike Unity,
            // which redirects them to the copy.
            return (T)(Object)(original as GameObject).Clone(null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original);
        }

        /// <summary>Takes the object and its children out of the scene.</summary>
        public static void Destroy(Object obj)
        {
            GameObject g = (GameObject)obj;
            if (g.transform.parent != null)
                g.transform.parent.children.Remove(g.transform);
            // Removal is at once here, while Unity destroys at the end of the frame.
            GameObject.scene.RemoveAll(o => o.IsUnder(g));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            foreach (GameObject g in GameObject.scene)
                g.kept |= g.IsUnder((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static List<GameObject> scene = new List<GameObject>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Add(new RectTransform());
            scene.Add(this);
            foreach (Type type in components)
                Add((Component)Activator.CreateInstance(type));
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() { return Add(new T()); }

        T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                script.started = false;
                // Awake runs even on an inactive object, unlike Unity, which waits until it first
                // becomes active.
                script.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>Itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeInHierarchy)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        internal bool IsUnder(GameObject root)
        {
            return this == root || (transform.parent != null && transform.parent.gameObject.IsUnder(root));
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            clone.transform.SetParent(parent);
            foreach (Component component in components.Where(c => !(c is Transform)))
                clone.Add(component.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone(clone.transform);
            return clone;
        }

        /// <summary>An active object by name; "A/B" is a B whose parent is an A.</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            return scene.FirstOrDefault(g => g.activeInHierarchy && g.Named(names, names.Length - 1));
        }

        bool Named(string[] names, int last)
        {
            return name == names[last] && (last == 0 || (transform.parent != null && transform.parent.gameObject.Named(names, last - 1)));
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
                info.Invoke(this, null);
        }

        /// <summary>There is no frame timing: the method is called at once.</summary>
        public void Invoke(string methodName, float time) { Call(methodName); }

        /// <summary>Runs the coroutine to its end at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }

        /// <summary>For the host: one frame of the given seconds, then the frame's input is cleared.</summary>
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            // The enabled flag is ignored here; Unity calls no Update on a disabled behaviour.
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
                script.Call("Update");
            Input.keyDown = KeyCode.None;
            Input.mouseButtonUp = -1;
        }

        static List<MonoBehaviour> Scripts()
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
        }

        /// <summary>
        /// Does nothing here.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { }
    }

    public class RectTransform : Transform
    {
        public Vector3 localPosition;
        public Vector2 sizeDelta;
        public Vector2 pivot;
    }
}
