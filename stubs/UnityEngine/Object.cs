// Stand-in for the Unity engine (not Unity's code): the object model that the game's scripts use,
// written from their calls. A destroyed object is false and compares equal to null, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a, bAlive = b;
            if (!aAlive || !bAlive)
            {
                return aAlive == bAlive;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Gives the name alone, unlike Unity, whose ToString follows the name with the type in
        /// parentheses.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
            {
                go.transform.root.gameObject.kept = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Live())
            {
                if (go.activeInHierarchy)
                {
                    T found = go.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A data asset; the game's settings asset is loaded through Resources.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var asset = (ScriptableObject)Activator.CreateInstance(type);
            asset.name = type.Name;
            return asset;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }
    }

    /// <summary>
    /// A component that can be enabled. Turning it on or off on a live, active object calls
    /// OnEnable or OnDisable, and a component first enabled late still gets its Start.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        internal bool isOn;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (gameObject == null || !gameObject.live || !gameObject.activeInHierarchy || destroyed)
                {
                    return;
                }
                if (value && !isOn)
                {
                    isOn = true;
                    EngineEnable();
                }
                else if (!value && isOn)
                {
                    isOn = false;
                    EngineDisable();
                }
            }
        }

        internal virtual void EngineAwake()
        {
        }

        internal virtual void EngineEnable()
        {
        }

        internal virtual void EngineDisable()
        {
        }

        internal virtual void EngineStart()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal Action updateCall;
        internal Action lateUpdateCall;

        internal override void EngineAwake()
        {
            updateCall = Engine.Bind(this, "Update");
            lateUpdateCall = Engine.Bind(this, "LateUpdate");
            Engine.Call(this, "Awake");
        }

        internal override void EngineEnable()
        {
            Engine.Call(this, "OnEnable");
        }

        internal override void EngineDisable()
        {
            Engine.Call(this, "OnDisable");
        }

        internal override void EngineStart()
        {
            Engine.Call(this, "Start");
        }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((System.Collections.IEnumerator)Engine.Find(GetType(), methodName, 0).Invoke(this, null));
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, -1f, () => Engine.Call(this, methodName));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Schedule(this, time, repeatRate, () => Engine.Call(this, methodName));
        }

        public void CancelInvoke()
        {
            Engine.Unschedule(this);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
