// Stand-in for Unity's UnityEngine.Object, GameObject and Component, so that the game's scripts run
// outside the engine: objects, their components, copies, destruction and Unity's null checks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>A destroyed object reads false and compares equal to null, as in Unity.</summary>
        public static implicit operator bool(Object target) => !ReferenceEquals(target, null) && !target._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Copies of GameObjects, which is all that the game's scripts instantiate.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects can be copied in this stub: passing a component or any other object
            // fails this cast. Unity instead copies the component's whole GameObject and returns
            // the copy's matching component.
            var tempSource = (GameObject)(Object)original;
            return (T)(Object)Engine.Copy(tempSource, null, tempSource.transform.position, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)(Object)Engine.Copy((GameObject)(Object)original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var tempCopy = Engine.Copy((GameObject)(Object)original, parent, position, null);
            tempCopy.transform.rotation = rotation;
            return (T)(Object)tempCopy;
        }

        public static void Destroy(Object target) => Engine.Destroy(target);

        public static void DontDestroyOnLoad(Object target)
        {
            var tempObject = target as GameObject ?? ((Component)target).gameObject;
            while (tempObject.transform.parent) tempObject = tempObject.transform.parent.gameObject;
            tempObject._keepOnLoad = true;
        }

        /// <summary>The components of type T on every active object, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Results come in the order the objects were created. Unity gives no set order for
            // this call.
            return Engine.Objects.Where(item => item.activeInHierarchy)
                .SelectMany(item => item._components).OfType<T>().ToArray();
        }

        public override bool Equals(object other) => other is Object tempOther ? this == tempOther : other == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _keepOnLoad;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(new Transform());
            Engine.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)_components[0];
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !_destroyed && _activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.Refresh(this, true);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var tempComponent = Attach(new T());
            Engine.Refresh(this, false);
            return tempComponent;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>Depth first, this object first, skipping inactive objects as Unity does by default.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var tempFound = new List<T>();
            Collect(this, tempFound);
            return tempFound.ToArray();
        }

        private static void Collect<T>(GameObject target, List<T> found)
        {
            if (!target.activeInHierarchy) return;
            found.AddRange(target._components.OfType<T>());
            for (var i = 0; i < target.transform.childCount; i++) Collect(target.transform.GetChild(i).gameObject, found);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.Refresh(gameObject, false);
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Awake, OnEnable, Start, Update, OnDisable and OnDestroy are found by name and run when Unity
    /// would run them.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _onEnabled;
        internal bool _started;

        internal void Call(string method)
        {
            for (var tempType = GetType(); tempType != typeof(MonoBehaviour); tempType = tempType.BaseType)
            {
                var tempMethod = tempType.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (tempMethod == null) continue;
                // Unity catches an exception thrown in one of these callbacks, logs it and goes
                // on. This stub rethrows the inner exception to whoever triggered the call,
                // keeping its stack trace.
                try { tempMethod.Invoke(this, null); }
                catch (TargetInvocationException exception) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw(); }
                return;
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
