// A plain stand-in for the Unity engine, which is not rebuilt here: objects, components and transforms.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        // Copies the object into the current scene with its name, tag, active flag and components.
        public static GameObject Instantiate(GameObject original) => original.Copy();

        // Takes effect at the end of the frame, as in the engine.
        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> components = new();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component component)
        {
            component.gameObject = this;
            // A RectTransform takes the place of the plain Transform, as in the engine.
            if (component is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the named method on every script of this object, whatever its access.
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                script.Call(methodName, value);
        }

        internal GameObject Copy()
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            foreach (var component in components)
                copy.Add(component.Clone());
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Field values are copied; the copy is bound to its new object when added.
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        List<Repeating> repeating = new();

        // Runs the named method after time seconds, then every repeatRate seconds, in scaled time.
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            repeating.Add(new Repeating(methodName, time, repeatRate));

        internal void RunInvokes()
        {
            foreach (var r in repeating.ToList())
                r.Run(this);
        }

        internal void Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var args = method?.GetParameters().Length > 0 ? new[] { value } : null;
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            copy.repeating = new();
            return copy;
        }

        class Repeating(string methodName, float left, float rate)
        {
            public void Run(MonoBehaviour script)
            {
                for (left -= Time.deltaTime; left <= 0; left += rate)
                    script.Call(methodName, null);
            }
        }
    }

    public class Transform : Component
    {
        // Positions are kept in world space, so SetParent keeps the world position.
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }
        List<Transform> children = new();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        internal override Component Clone()
        {
            var copy = (Transform)base.Clone();
            copy.parent = null;
            copy.children = new();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
