/*
 * Stand-in for the Unity engine's object model (not Unity's code): Object, GameObject, Component,
 * Behaviour, MonoBehaviour and Transform, with the lifecycle messages, coroutines, cloning and
 * deferred destruction that the game's scripts rely on. Application.RunFrame drives it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        public static Object Instantiate(Object original)
        {
            GameObject source = Holder(original);
            GameObject clone = source.CloneObject();
            return original is Component ? (Object)clone.components[source.components.IndexOf((Component)original)] : clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            // The rotation argument is ignored here; Unity applies it to the clone.
            Holder(clone).transform.position = position;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Queues the object for removal at the end of the frame, and a destroyed component
            // takes its whole GameObject with it; Unity's Destroy on a component removes only that
            // component.
            if (obj) Application.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            Holder(obj).keep = true;
        }

        public override string ToString() { return (this is Component c ? c.gameObject.name : name) + " (" + GetType().Name + ")"; }

        // The GameObject itself, or the one a component sits on.
        internal static GameObject Holder(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) AwakeAll();
            else foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) b.coroutines.Clear();
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal void AwakeAll()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken) continue;
                b.awoken = true;
                b.Send("Awake");
            }
        }

        /// <summary>
        /// Only this GameObject's components are copied, not children whose transform parent points
        /// here; Unity's Instantiate copies the whole hierarchy.
        /// </summary>
        internal GameObject CloneObject()
        {
            GameObject clone = (GameObject)ShallowCopy();
            clone.name = name + "(Clone)";
            clone.keep = false;
            clone.components = components.Select(c => (Component)c.ShallowCopy()).ToList();
            foreach (Component c in clone.components)
            {
                c.gameObject = clone;
                if (c is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                    b.coroutines = new List<Routine>();
                }
                for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value == this) f.SetValue(c, clone);
                        else if (value is Component other && other.gameObject == this) f.SetValue(c, clone.components[components.IndexOf(other)]);
                    }
                }
            }
            all.Add(clone);
            clone.AwakeAll();
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field, so moving a parent leaves its children where they are; Unity's position
        /// is world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Transform parent;
        public Vector3 localEulerAngles;

        public void Rotate(float x, float y, float z)
        {
            localEulerAngles = new Vector3(localEulerAngles.x + x, localEulerAngles.y + y, localEulerAngles.z + z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    internal class Routine
    {
        internal IEnumerator body;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        /// <summary>
        /// Only Awake, Start, Update and LateUpdate are tracked and sent here; Unity also sends
        /// OnEnable, OnDisable and OnDestroy.
        /// </summary>
        internal bool awoken, started;
        internal List<Routine> coroutines = new List<Routine>();

        internal bool Running { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        // Finds a message the way Unity does: on the most derived class first, private ones included.
        internal void Send(string message)
        {
            string key = GetType().FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (System.Type t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method != null) method.Invoke(this, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { body = routine };
            coroutines.Add(r);
            Step(r);
        }

        void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                coroutines.Remove(r);
                return;
            }
            r.resumeAt = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            // WaitForEndOfFrame and any other yielded value wait for the next frame's coroutine
            // pass, whereas Unity resumes WaitForEndOfFrame at the end of the same frame.
            r.resumeFrame = Time.frameCount + 1;
        }

        internal void RunCoroutines()
        {
            foreach (Routine r in coroutines.ToList())
            {
                if (!Running) return;
                if (coroutines.Contains(r) && Time.frameCount >= r.resumeFrame && Time.time + 0.0001f >= r.resumeAt) Step(r);
            }
        }
    }
}
