// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): not Unity. Destroy acts at once rather than at the frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID() { return id; }

        internal virtual bool Dead => destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.Dead; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o && this == o; }

        public override int GetHashCode() { return id; }

        /// <summary>
        /// Returns the bare name, while Unity's ToString adds the type in brackets.
        /// </summary>
        public override string ToString() { return name; }

        internal Object Renewed()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        /// <summary>A copy of a GameObject with copies of its components; for a component, the copy's matching one.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Component c)
            {
                var go = c.gameObject.Clone();
                return (T)(Object)go.components[c.gameObject.components.IndexOf(c)];
            }
            if (original is GameObject g) return (T)(Object)g.Clone();
            return (T)original.Renewed();
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (var c in go.components.ToArray()) Destroy(c);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                Engine.objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken) Engine.Send(b, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour mb) Engine.Forget(mb);
            }
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            go.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool asset;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>An active object of the scene by name.</summary>
        public static GameObject Find(string name)
        {
            // Matches on the object's own name alone, while Unity also reads a name holding "/" as
            // a path through the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only becoming active in the hierarchy reaches the engine here. Going inactive calls
            // nothing, while Unity calls OnDisable on the object's enabled scripts.
            if (!was && activeInHierarchy && !asset) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            if (c is Transform t)
            {
                var old = transform;
                t.Take(old);
                components.Remove(old);
            }
            Attach(c);
            Engine.Added(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => c.GetType().Name == type);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the method on every script of the object, as the host's animation events do.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour b) received |= Engine.Send(b, methodName, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Unlike Unity, which copies the whole hierarchy and adds "(Clone)" to the name, this
        /// stub's copy keeps the original's name and has no children: it holds only copies of the
        /// root's own components, unparented at the original's world position.
        /// </summary>
        internal GameObject Clone()
        {
            var copy = new GameObject(name);
            copy.components.Clear();
            copy.active = active;
            foreach (var c in components)
            {
                var cc = (Component)c.Renewed();
                cc.gameObject = copy;
                cc.Copied();
                copy.components.Add(cc);
                if (cc is Transform t) copy.transform = t;
            }
            copy.transform.Take(null);
            copy.transform.localPosition = transform.position;
            foreach (var c in copy.components) Engine.Added(c);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Dead => destroyed || gameObject == null || gameObject.destroyed;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        /// <summary>Called on a copy made by Instantiate; state that must not be shared is copied here.</summary>
        internal virtual void Copied() { }
    }

    public class Behaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// This is a plain property in the stub: setting it calls no OnEnable or OnDisable, while
        /// Unity calls them for a script on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;

        internal override void Copied() { awoken = false; started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        }

        public void Invoke(string methodName, float time) { Engine.Later(this, methodName, time); }

        public void CancelInvoke() { Engine.CancelInvokes(this); }
    }

    public class Coroutine { }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => parentTransform;

        /// <summary>World position: the parent's position plus the local one (no rotation or scale).</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>Takes the place of another transform (or of none) in the hierarchy.</summary>
        internal void Take(Transform old)
        {
            children = new List<Transform>();
            parentTransform = null;
            if (old == null) return;
            localPosition = old.localPosition;
            localScale = old.localScale;
            foreach (var child in old.children.ToArray()) child.parentTransform = this;
            children.AddRange(old.children);
            if (old.parentTransform != null)
            {
                var siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = this;
                parentTransform = old.parentTransform;
            }
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta { get; set; }

        /// <summary>
        /// Assumes a centred pivot and anchors that meet at one point. Unity works rect out from
        /// pivot and anchors, and there sizeDelta equals the size only when the anchors meet.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }

        /// <summary>Bottom-left, top-left, top-right, bottom-right, around the centre.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            // These corners ignore rotation and scale, which Unity's world corners include.
            var p = position;
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            corners[0] = new Vector3(p.x - w, p.y - h, p.z);
            corners[1] = new Vector3(p.x - w, p.y + h, p.z);
            corners[2] = new Vector3(p.x + w, p.y + h, p.z);
            corners[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }
}
