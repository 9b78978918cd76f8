// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// RectTransform, MonoBehaviour): headless, with only the members that src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object o)
        {
            return o is Object u ? this == u : o == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Here the as-cast passes a Component original on as null. Unity instead clones that
        /// component's GameObject and returns the matching component.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Clone(original as GameObject, parent);
        }

        public static void Destroy(Object obj)
        {
            if (obj) Engine.toDestroy.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.roots.Add(this);
            // Every GameObject here gets a RectTransform as its transform. Unity gives a plain
            // Transform unless a UI component needs a RectTransform.
            transform = AddComponent<RectTransform>();
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        /// <summary>
        /// Matches whole names only. Unity also reads a name containing '/' as a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool awoken;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }
            Coroutine c = new Coroutine() { owner = this, routine = routine };
            Engine.Step(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool endOfFrame;
    }

    public class WaitForEndOfFrame { }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent => parentField;
        public int childCount => children.Count;

        /// <summary>
        /// This stub leaves anchoredPosition unchanged. Unity's SetParent(parent) keeps the world
        /// position and rewrites the local values to do so.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            Siblings().Remove(Me);
            parentField = newParent;
            Siblings().Add(Me);
            Engine.ActivationChanged(gameObject, was);
        }

        internal object Me => parentField == null ? (object)gameObject : this;

        internal IList Siblings()
        {
            return parentField == null ? (IList)Engine.roots : parentField.children;
        }

        public Transform Find(string n)
        {
            // Looks only at direct children. Unity's Transform.Find also accepts a '/'-separated
            // path to deeper children.
            return children.FirstOrDefault(c => c.name == n);
        }

        public Transform GetChild(int i)
        {
            return children[i];
        }

        public int GetSiblingIndex()
        {
            return Siblings().IndexOf(Me);
        }

        public void SetSiblingIndex(int i)
        {
            IList list = Siblings();
            list.Remove(Me);
            list.Insert(Math.Max(0, Math.Min(i, list.Count)), Me);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        public virtual Vector3 position { get; set; }
    }

    /// <summary>
    /// Anchored at its parent's top-left corner; anchoredPosition places the pivot in the parent's
    /// units and position is in screen pixels, y up.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        /// <summary>
        /// The default pivot is top-left (0, 1) here. Unity's default RectTransform pivot is the
        /// centre (0.5, 0.5).
        /// </summary>
        public Vector2 pivot = new Vector2(0, 1);
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        RectTransform Parent => parentField as RectTransform;

        internal Vector2 Lossy()
        {
            Vector2 own = new Vector2(localScale.x, localScale.y);
            if (Parent != null) return Parent.Lossy() * own;
            var scaler = GetComponent<UI.CanvasScaler>();
            return own * (scaler != null ? scaler.scaleFactor : 1);
        }

        internal Vector2 PivotScreen()
        {
            if (Parent == null) return new Vector2(0, Screen.height) + anchoredPosition;
            return Parent.TopLeft() + anchoredPosition * Parent.Lossy();
        }

        internal Vector2 TopLeft()
        {
            return PivotScreen() + new Vector2(-pivot.x * sizeDelta.x, (1 - pivot.y) * sizeDelta.y) * Lossy();
        }

        internal bool Contains(Vector2 point)
        {
            Vector2 p = PivotScreen();
            float a = -eulerAngles.z * Mathf.PI / 180;
            Vector2 d = point - p;
            point = p + new Vector2(d.x * (float)Math.Cos(a) - d.y * (float)Math.Sin(a), d.x * (float)Math.Sin(a) + d.y * (float)Math.Cos(a));
            Vector2 tl = TopLeft(), size = sizeDelta * Lossy();
            return point.x >= tl.x && point.x <= tl.x + size.x && point.y <= tl.y && point.y >= tl.y - size.y;
        }

        public override Vector3 position
        {
            get { return PivotScreen(); }
            set
            {
                Vector2 v = value;
                anchoredPosition = Parent == null ? v - new Vector2(0, Screen.height) : (v - Parent.TopLeft()) / Parent.Lossy();
            }
        }
    }
}
