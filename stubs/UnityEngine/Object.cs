// Stand-in for Unity: a plain replacement of the engine's object model (Object, GameObject, Component, Transform),
// only with the members the game's scripts call. It is not Unity's code; see README.md.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Host")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return this.objectName; }
            set { this.objectName = value; }
        }

        private static bool isNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (isNull(a) || isNull(b))
            {
                return isNull(a) && isNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !isNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && this.destroyed;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // Only the name is returned here, while Unity appends the object's type in
            // parentheses.
            return this.name;
        }

        public static void Destroy(Object obj)
        {
            Engine.destroy(obj);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored here, while Unity gives the clone that rotation.
            return Engine.instantiate(original, position);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        // Prefabs are assets: not part of the scene, never active, never found.
        internal bool isAsset;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.isAsset = asset;
            // Every object gets a RectTransform here, while Unity gives a plain Transform to an
            // object made with new.
            this.transform = new RectTransform();
            this.transform.attach(this);
            this.components.Add(this.transform);
            if (!asset)
            {
                Engine.roots.Add(this);
            }
        }

        internal bool inScene
        {
            get
            {
                Transform t = this.transform;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return !t.gameObject.isAsset && !this.destroyed;
            }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (this.destroyed || !this.activeSelf)
                {
                    return false;
                }
                Transform parent = this.transform.parentTransform;
                return parent == null ? !this.isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (this.activeSelf == value)
            {
                return;
            }
            bool wasActive = this.activeInHierarchy;
            this.activeSelf = value;
            Engine.activeChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.attach(this);
            this.components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                if (this.activeInHierarchy)
                {
                    Engine.awaken(behaviour);
                }
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in this.components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Searches the object itself first, then its descendants depth first, skipping the deactivated ones. As the
        // game relies on (it fills panels before showing them), the object's own state and its parents' don't count.
        public T GetComponentInChildren<T>()
        {
            T found = this.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in this.transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = this.transform; t != null; t = t.parentTransform)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.allObjects())
            {
                // The name is compared as a whole here, while Unity reads a name containing a
                // slash as a path through the hierarchy.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.allObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform { get { return this.gameObject.transform; } }

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        internal void attach(GameObject go)
        {
            this.gameObject = go;
        }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return this.gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return this.gameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing it calls no script callbacks here, unlike Unity, where it triggers OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.startCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;

        public Vector3 localPosition
        {
            get { return this.local; }
            set { this.local = value; }
        }

        // Rotation and scale are kept but do not take part in positions (nothing is drawn).
        public Vector3 position
        {
            get { return this.parentTransform == null ? this.local : this.parentTransform.position + this.local; }
            set { this.local = this.parentTransform == null ? value : value - this.parentTransform.position; }
        }

        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Scripts cannot set the rotation here, unlike Unity, where the setter is public.
        /// </summary>
        public Quaternion rotation { get; internal set; }

        /// <summary>
        /// The parent can only be read here, while Unity also lets it be set, as SetParent does
        /// with the world position kept.
        /// </summary>
        public Transform parent
        {
            get { return this.parentTransform; }
        }

        /// <summary>
        /// The child count is internal here, while Unity exposes it publicly.
        /// </summary>
        internal int childCount
        {
            get { return this.children.Count; }
        }

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        // Direct children only, inactive ones included.
        public Transform Find(string name)
        {
            // A name with a slash is matched literally here, while Unity treats it as a path to a
            // deeper descendant.
            foreach (Transform child in this.children)
            {
                if (child.gameObject.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public void SetParent(Transform parent)
        {
            this.SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            GameObject go = this.gameObject;
            bool wasActive = go.activeInHierarchy;
            bool wasInScene = go.inScene;
            Vector3 world = this.position;
            if (this.parentTransform != null)
            {
                this.parentTransform.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(go);
            }
            this.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else if (wasInScene || !go.isAsset)
            {
                go.isAsset = false;
                Engine.roots.Add(go);
            }
            if (worldPositionStays)
            {
                this.position = world;
            }
            Engine.activeChanged(go, wasActive);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
