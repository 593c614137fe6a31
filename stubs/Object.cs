// Stand-in for the Unity engine: objects, game objects, components and their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// A destroyed object equals null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            if (b is null) return !a;
            if (a is null) return !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.Copy(source, parent);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        /// <summary>
        /// The first active object, in creation order, that holds a T.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.world.ToArray())
            {
                if (go && go.activeInHierarchy && go.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool persistent;
        [NonSerialized] internal bool asset;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.world.Add(this);
            foreach (Type type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// The stub keeps no list of defined tags, so an unknown tag just gives null. Unity throws
        /// for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.world.FirstOrDefault(go => go && go.activeInHierarchy && go.tag == tag);
        /// <summary>
        /// Only an exact name is matched here. Unity's GameObject.Find also accepts a path with
        /// slashes and walks the hierarchy along it.
        /// </summary>
        public static GameObject Find(string name) => Engine.world.FirstOrDefault(go => go && go.activeInHierarchy && go.name == name);

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (value)
            {
                active = true;
                if (activeInHierarchy) Engine.Enable(this);
            }
            else
            {
                if (activeInHierarchy) Engine.Disable(this);
                active = false;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            if (c is MonoBehaviour mb && !Engine.loading && !asset && activeInHierarchy)
            {
                Engine.Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = transform; t is not null; t = t.parent)
            {
                if ((includeInactive || t.gameObject.activeInHierarchy) && t.gameObject.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                {
                    received |= Engine.Call(mb, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            foreach (GameObject go in GetComponentsInChildren<Transform>().Select(t => t.gameObject))
            {
                go.SendMessage(methodName, null, options);
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;

        internal void Attach(GameObject go) { owner = go; }

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }

        public bool CompareTag(string tag) => owner.tag == tag;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => owner.TryGetComponent(out component);
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => owner.GetComponentInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => owner.BroadcastMessage(methodName, options);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!value && this is Collider2D c) Physics2D.Forget(c);
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                {
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        /// <summary>
        /// Invoke runs as a coroutine here, so StopAllCoroutines cancels it too. In Unity,
        /// StopAllCoroutines leaves Invoke calls alone, and only CancelInvoke stops them.
        /// </summary>
        public void Invoke(string methodName, float time) { StartCoroutine(Delayed(methodName, time)); }

        IEnumerator Delayed(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, null);
        }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            // Only position and rotation are kept when the parent changes. Unity also adjusts
            // localScale so that the world scale stays as close as it can.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set
            {
                if (parentTransform is null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion turn = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * turn;
            else rotation = turn * rotation;
        }
    }

    public class RectTransform : Transform { }

    public enum Space { World, Self }

    /// <summary>
    /// Placeholders: the stand-in draws nothing and plays nothing.
    /// </summary>
    public class Sprite : Object { }
    public class RuntimeAnimatorController : Object
    {
        /// <summary>
        /// Animation events: a parameter set to true calls the named method when its clip ends.
        /// </summary>
        public Dictionary<string, string> events = new Dictionary<string, string>();
        public float clipLength = 0.5f;
    }
    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}
