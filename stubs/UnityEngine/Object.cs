// Stand-in for the Unity engine, which is not rebuilt here: objects, components and the scene
// hierarchy, with only the members that the game's scripts and its example call. A parent's rotation
// and scale do not move its children: a child's position is its parent's plus its local position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// Copies the whole hierarchy under parent, keeping local positions (the scripts pass false for
        /// instantiateInWorldSpace). Only objects and their transforms are copied: the prefabs that the
        /// scripts copy hold no other component.
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            GameObject copy = original.Copy(parent);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => Host.destroyed.Add(obj);

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        /// Only objects active in the hierarchy are seen; disabled components are.
        public static T[] FindObjectsOfType<T>() where T : Component =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            components.Add(new Transform { gameObject = this });
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Host.AwakeNew();
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// The host's part: scenes are built with it. Awake runs at once, unless a scene is being built.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Host.AwakeNew();
            return component;
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// Calls methodName on every script of this object, with value when the method takes one
        /// (a text value is converted to the parameter's type, as a button's call gives it).
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = MonoBehaviour.Method(script.GetType(), methodName);
                if (method == null)
                    continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null
                    : new[] { Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { active = active };
            copy.transform.Attach(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void Remove()
        {
            all.Remove(this);
            Host.jobs.RemoveAll(j => j.owner.gameObject == this);
            transform.Attach(null);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        /// Invoke, InvokeRepeating and WaitForSeconds run on scaled time.
        public void Invoke(string methodName, float time) => Host.jobs.Add(new Host.Job(this, methodName, time, -1));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.jobs.Add(new Host.Job(this, methodName, time, repeatRate));

        public void CancelInvoke(string methodName) => Host.jobs.RemoveAll(j => j.owner == this && j.method == methodName);

        /// Runs the routine up to its first yield now, the rest as its waits end.
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Job job = new Host.Job(this, null, 0, -1) { routine = routine };
            if (job.Advance())
                Host.jobs.Add(job);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = found;
            }
            return found;
        }

        internal void Message(string name) =>
            Method(GetType(), name)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public enum Space { World }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 forward => Direction(0, 0, 1);
        public Vector3 up => Direction(0, 1, 0);

        /// Finds a child, inactive ones included, by name or by a path of names joined with "/".
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                if ((found = found.children.FirstOrDefault(c => c.name == part)) == null)
                    return null;
            return found;
        }

        /// The host's part: keeps the world position, as Unity does.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Attach(newParent);
            position = world;
        }

        public void SetSiblingIndex(int index)
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(index, this);
        }

        /// Turns by eulers (degrees, applied z, x, then y) about the world axes.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            const float radians = MathF.PI / 180;
            rotation = System.Numerics.Quaternion.CreateFromYawPitchRoll(eulers.y * radians, eulers.x * radians, eulers.z * radians) * rotation;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        Vector3 Direction(float x, float y, float z)
        {
            System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(x, y, z), rotation);
            return new Vector3(turned.X, turned.Y, turned.Z);
        }
    }
}
