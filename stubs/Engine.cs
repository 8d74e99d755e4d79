// Stand-in for the Unity engine (not rebuilt here): the objects, components and player loop that
// src/ and host/ call. Messages are found by reflection, as Unity does; there is no renderer and no
// physics, so the host makes contacts itself through Engine.Touch.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Destroy casts its argument to GameObject, so destroying a component throws here, while
        /// Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy((GameObject)obj, t);

        /// <summary>Copies the object with its children and components into the scene.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            // The copy's scripts get Awake only at the next Step, while Unity runs Awake inside
            // Instantiate; field references are copied as they are, whereas Unity points
            // references inside the copied hierarchy at the copies.
            GameObject copy = Engine.Copy(source, null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            // Awake waits for the next Step here, whereas Unity calls Awake inside AddComponent on
            // an active object.
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which skips them.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T GetComponentInParent<T>() where T : class =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        /// <summary>
        /// A tag no object has gives null here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Calls the named method after time seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time) => Engine.After(time, gameObject, () => Send(methodName), (this, methodName));

        /// <summary>Drops the pending Invokes of the named method.</summary>
        public void CancelInvoke(string methodName) => Engine.Cancel((this, methodName));

        public static void print(object message) => Debug.Log(message);

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            position = worldPosition;
            rotation = worldRotation;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() =>
            (parent?.children ?? Engine.scene.Select(g => g.transform).Where(t => t.parent == null).ToList()).IndexOf(this);

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        /// <summary>Turns about the object's own axes by eulers degrees.</summary>
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    /// <summary>
    /// Unity's part for the host: the scene's objects, the frame, scene loads and contacts.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static string sceneName;
        /// <summary>Builds the named scene; the host sets it.</summary>
        public static Action<string> build;
        internal static string pendingScene;
        internal static double now;
        static readonly List<(double at, GameObject owner, Action run, object key)> timers = new List<(double, GameObject, Action, object)>();
        static readonly List<GameObject> dying = new List<GameObject>();

        /// <summary>Takes an object the host built, with its children, out of the scene.</summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (Transform child in prefab.transform.children) MakePrefab(child.gameObject);
            return prefab;
        }

        /// <summary>Destroys every object of the scene, then builds the named one.</summary>
        public static void Load(string name)
        {
            foreach (GameObject obj in scene.ToList()) Kill(obj);
            sceneName = name;
            build(name);
        }

        /// <summary>One frame: Awake, Start, Update, due Invokes and timed Destroys, then the end of the frame.</summary>
        public static void Step()
        {
            Time.frameCount++;
            now += Time.deltaTime;
            foreach (MonoBehaviour b in Live()) if (!b.awoken) { b.awoken = true; b.Send("Awake"); }
            foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; b.Send("Start"); }
            foreach (MonoBehaviour b in Live()) if (b.started) b.Send("Update");
            foreach (var timer in timers.Where(t => t.at <= now + 1e-4).ToList())
            {
                timers.Remove(timer);
                if (!timer.owner.destroyed) timer.run();
            }
            foreach (GameObject obj in dying.ToList()) Kill(obj);
            dying.Clear();
            if (pendingScene == null) return;
            string next = pendingScene;
            pendingScene = null;
            Load(next);
        }

        /// <summary>
        /// The physics engine's part: a and b touch. A trigger on either side sends OnTriggerEnter2D,
        /// else each gets OnCollisionEnter2D, then OnCollisionStay2D.
        /// </summary>
        public static void Touch(GameObject a, GameObject b)
        {
            var colliderA = a.GetComponent<Collider2D>();
            var colliderB = b.GetComponent<Collider2D>();
            if (colliderA.isTrigger || colliderB.isTrigger)
            {
                Send(a, "OnTriggerEnter2D", colliderB);
                Send(b, "OnTriggerEnter2D", colliderA);
                return;
            }
            foreach (string message in new[] { "OnCollisionEnter2D", "OnCollisionStay2D" })
            {
                Send(a, message, new Collision2D(b));
                Send(b, message, new Collision2D(a));
            }
        }

        static void Send(GameObject obj, string message, object arg)
        {
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>().ToList()) if (b.enabled) b.Send(message, arg);
        }

        static bool IsLive(MonoBehaviour b) => b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Live() =>
            scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList().Where(IsLive);

        internal static void After(double delay, GameObject owner, Action run, object key = null) => timers.Add((now + delay, owner, run, key));

        internal static void Cancel(object key) => timers.RemoveAll(t => key.Equals(t.key));

        internal static void Destroy(GameObject obj, float delay)
        {
            if (delay > 0) After(delay, obj, () => dying.Add(obj));
            else dying.Add(obj);
        }

        static void Kill(GameObject obj)
        {
            if (obj.destroyed) return;
            foreach (Transform child in obj.transform.children.ToList()) Kill(child.gameObject);
            obj.destroyed = true;
            scene.Remove(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (MonoBehaviour b in obj.components.OfType<MonoBehaviour>()) if (b.awoken) b.Send("OnDestroy");
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent, false);
            foreach (Component component in source.components)
            {
                Component target = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly) field.SetValue(target, field.GetValue(component));
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }
}
