/*
 * Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
 * MonoBehaviour), written from what src/ calls. Objects live in Engine's world; a destroyed object
 * compares equal to null and converts to false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool IsGone { get { return destroyed; } }

        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsGone; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>
        /// Plain reference identity, so a destroyed object does not Equals null here. Unity's
        /// Equals treats a destroyed object like null, as == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Gives only the name, where Unity's Object.ToString adds the type in brackets, as in
        /// "Ball (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Only a GameObject can be cloned here: a component passed in fails the cast with
        /// InvalidCastException. Unity instead clones the component's object and returns the copied
        /// component.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone((GameObject)original, position, rotation);
        }

        /// <summary>
        /// Takes only a GameObject: a component fails the cast with InvalidCastException, whereas
        /// Unity's Destroy removes just that component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.DestroyAtEndOfFrame((GameObject)obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.ActiveObjects().SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        internal bool keptOnLoad;
        internal bool active = true;
        private readonly Transform ownTransform;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            components.Add(ownTransform);
            ownTransform.owner = this;
            isAsset = Engine.buildingAsset;
            if (!isAsset) Engine.world.Add(this);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (ReferenceEquals(transform.parent, null) || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<MonoBehaviour> wasActive = Behaviours().Where(b => b.gameObject.activeInHierarchy).ToList();
            active = value;
            if (isAsset) return;
            foreach (MonoBehaviour b in Behaviours())
            {
                bool now = b.gameObject.activeInHierarchy;
                if (!now && wasActive.Contains(b) && b.awoken && b.enabled) Engine.Send(b, "OnDisable");
                else if (now && !wasActive.Contains(b))
                {
                    if (!b.awoken) Engine.Wake(b);
                    else if (b.enabled) Engine.Send(b, "OnEnable");
                }
            }
        }

        // This object's scripts and those of all its children, in order.
        internal IEnumerable<MonoBehaviour> Behaviours()
        {
            return Tree().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject go in child.gameObject.Tree()) yield return go;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null && !isAsset) Engine.Wake(script);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                received |= Engine.Send(b, methodName, value, true);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.ActiveObjects().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        internal override bool IsGone { get { return destroyed || ReferenceEquals(owner, null) || owner.destroyed; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                MonoBehaviour script = this as MonoBehaviour;
                if (script != null && script.awoken && gameObject.activeInHierarchy)
                    Engine.Send(script, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time); }
    }
}
