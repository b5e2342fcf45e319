// Stand-in for the Unity engine: scene objects, components, messages and plain physics.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Scene objects form a tree of GameObjects that hold components; Activate and Remove add or
    /// drop a whole subtree in Engine.scene, and messages reach components by name through
    /// Engine.Call.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null and for a destroyed object.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.pendingDestroys.Add(obj);

        /// <summary>Copies a GameObject with its children and components into the scene, named with "(Clone)".</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // A non-GameObject original throws InvalidCastException here, unlike Unity, which
            // clones a component with its object.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Activate();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal readonly List<GameObject> children = new List<GameObject>();
        internal bool live;

        public GameObject(string name) : this(name, null)
        {
        }

        /// <summary>Host side: an object made as a prefab, or under one, stays out of the scene.</summary>
        public GameObject(string name, GameObject parent, bool prefab = false)
        {
            this.name = name;
            transform.gameObject = this;
            if (parent != null)
            {
                transform.parent = parent.transform;
                parent.children.Add(this);
            }
            if (!prefab && (parent == null || parent.live))
            {
                Activate();
            }
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        /// <summary>
        /// A message no component handles is silently ignored here, unlike Unity, whose default
        /// options log an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                Engine.Call(c, methodName, value);
            }
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            SendMessage(methodName, value);
            foreach (GameObject child in children)
            {
                child.BroadcastMessage(methodName, value);
            }
        }

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (live)
            {
                Engine.Call(c, "Awake");
            }
            return c;
        }

        /// <summary>Public fields are copied; private ones start at their initial values.</summary>
        internal GameObject Copy(GameObject parent)
        {
            GameObject copy = new GameObject(name, parent, true) { tag = tag };
            copy.transform.localPosition = transform.localPosition;
            foreach (Component c in components)
            {
                Component n = (Component)System.Activator.CreateInstance(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    f.SetValue(n, f.GetValue(c));
                }
                copy.Add(n);
            }
            foreach (GameObject child in children)
            {
                child.Copy(copy);
            }
            return copy;
        }

        internal void Activate()
        {
            live = true;
            Engine.scene.Add(this);
            foreach (Component c in components)
            {
                Engine.Call(c, "Awake");
            }
            foreach (GameObject child in children)
            {
                child.Activate();
            }
        }

        internal void Remove()
        {
            live = false;
            destroyed = true;
            Engine.scene.Remove(this);
            foreach (GameObject child in children)
            {
                child.Remove();
            }
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public Animation animation => GetComponent<Animation>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine at once up to its first yield; it ends with its object.</summary>
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (c.Step())
            {
                Engine.routines.Add(c);
            }
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>A root's facing; a child's place turns with its parent's.</summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get; internal set; }

        public Transform root => parent == null ? this : parent.root;

        /// <summary>Set on a root; a child keeps its place beside its parent.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            // Under a parent the value still becomes localPosition here, unlike Unity, which
            // converts it into the parent's space.
            set => localPosition = value;
        }

        public Vector3 forward => TransformDirection(Vector3.forward);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    /// <summary>A sphere of radius around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, which reports whether the last move touched
        /// ground.
        /// </summary>
        public bool isGrounded => true;

        /// <summary>Moves by speed times deltaTime on flat ground.</summary>
        public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
    }
}
