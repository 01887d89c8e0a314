// A stand-in for the Unity engine, written for this project: objects, components, behaviours and transforms.
// Unity is the host that loads the game's scripts and no registry serves it; this holds only what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>
        /// Destruction takes effect at once here; Unity destroys the object after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object o) {
            if (o is GameObject g) {
                foreach (var child in Engine.objects.Where(x => x.transform.parent == g.transform).ToArray()) Destroy(child);
                Engine.objects.Remove(g);
                foreach (var c in g.components) c.destroyed = true;
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.objects.SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// RequireComponent attributes are not read here, so no required component is added, which
        /// Unity would do.
        /// </summary>
        public Component AddComponent(Type type) {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.fresh.Add(b);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component[] GetComponentsInChildren(Type type) {
            return Engine.objects.Where(g => g.transform.IsChildOf(transform)).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : Component => GetComponentsInChildren(typeof(T)).Cast<T>().ToArray();
        /// <summary>
        /// A tag that no object carries gives null here, and so does an undefined tag, which Unity
        /// rejects with an exception.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag);

        // Sends a message to every behaviour on this object that declares the method.
        internal void Send(string message, object arg = null) {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(message, arg);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        public void StartCoroutine(IEnumerator routine) {
            Engine.Resume(new Engine.Pending { owner = this, routine = routine });
        }

        public void Invoke(string methodName, float time) {
            Engine.pending.Add(new Engine.Pending { owner = this, method = methodName, at = Time.time + time });
        }

        internal void Call(string message, object arg = null) {
            var m = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null || destroyed) return;
            if (m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator routine) StartCoroutine(routine);
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        // Set by the host; it carries nothing from parent to child, it only groups them.
        public Transform parent;

        public void Rotate(float x, float y, float z, Space relativeTo) {
            Rotate(new Vector3(x, y, z), relativeTo);
        }

        public void Rotate(Vector3 eulers, Space relativeTo) {
            var q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal bool IsChildOf(Transform parent) {
            for (var t = this; t != null; t = t.parent) if (t == parent) return true;
            return false;
        }
    }

    public enum Space { World, Self }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }

    public class RequireComponent : Attribute {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
