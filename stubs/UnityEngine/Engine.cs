// Stand-in for the Unity engine: a plain replacement, not the engine. It holds game objects with
// their components, calls the scripts' messages, runs coroutines, and steps a frame each time the
// start calls Engine.Step. Only what the game's scripts and the start use is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// A copy of the object with its children and components. Public and [SerializeField] fields
        /// are copied; references to parts of the original point at the copy's parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            // Clone adds each component before the field copy below, so the copy's Awake runs
            // while its fields still hold their defaults, and the copy keeps the original's name;
            // Unity runs Awake after the fields are copied and names the copy with a "(Clone)"
            // suffix.
            GameObject copy = original.Clone(map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))
                    {
                        continue;
                    }
                    object value = f.GetValue(from);
                    Object[] parts = value as Object[];
                    if (parts != null)
                    {
                        Array array = (Array)parts.Clone();
                        for (int i = 0; i < parts.Length; i++)
                        {
                            array.SetValue(Map(parts[i], map), i);
                        }
                        value = array;
                    }
                    f.SetValue(to, Map(value, map));
                }
            }
        }

        static object Map(object value, Dictionary<object, object> map)
        {
            object copy;
            return value != null && map.TryGetValue(value, out copy) ? copy : value;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> s_All = new List<GameObject>();
        internal List<Component> m_Components = new List<Component>();
        bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            s_All.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy)
            {
                Notify(was ? "OnDisable" : "OnEnable");
            }
        }

        void Notify(string message)
        {
            SendMessage(message);
            foreach (Transform child in transform.m_Children.ToArray())
            {
                if (child.gameObject.m_Active)
                {
                    child.gameObject.Notify(message);
                }
            }
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            m_Components.Add(component);
            // In this stub Awake runs at once even on an inactive object, and no OnEnable follows;
            // Unity holds Awake back until the object becomes active and calls OnEnable after it
            // on an active object.
            if (component is MonoBehaviour)
            {
                ((MonoBehaviour)component).Call("Awake");
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_Components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// Calls the method of that name, of any visibility, on each MonoBehaviour of the object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A name that no component declares is skipped in silence here, whereas Unity's
            // SendMessage by default logs an error that the message has no receiver.
            foreach (Component component in m_Components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    ((MonoBehaviour)component).Call(methodName);
                }
            }
        }

        internal GameObject Clone(Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(name);
            copy.m_Active = m_Active;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in m_Components)
            {
                if (component != transform)
                {
                    map[component] = copy.AddComponent(component.GetType());
                }
            }
            foreach (Transform child in transform.m_Children)
            {
                child.gameObject.Clone(map).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public void SendMessage(string methodName)
        {
            gameObject.SendMessage(methodName);
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> m_Children = new List<Transform>();
        Transform m_Parent;

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Remove(this);
                }
                m_Parent = value;
                if (value != null)
                {
                    value.m_Children.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return m_Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Started;

        /// <summary>
        /// Coroutines here keep running after their object is deactivated, whereas Unity stops
        /// them.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(routine);
        }

        internal void Call(string methodName)
        {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The frame loop: what the engine does each frame, called by the start.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public IEnumerator m_Body;
            public int m_Frame;
            public float m_Time;
        }

        static List<Routine> s_Routines = new List<Routine>();
        static int s_Frame;

        /// <summary>
        /// One frame: Start once, then Update, on every MonoBehaviour whose object is active in
        /// hierarchy; then the coroutines that are due.
        /// </summary>
        public static void Step()
        {
            s_Frame++;
            foreach (GameObject obj in GameObject.s_All.ToArray())
            {
                foreach (Component component in obj.m_Components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour == null || !obj.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!behaviour.m_Started)
                    {
                        behaviour.m_Started = true;
                        behaviour.Call("Start");
                    }
                    if (obj.activeInHierarchy)
                    {
                        behaviour.Call("Update");
                    }
                }
            }
            foreach (Routine routine in s_Routines.ToArray())
            {
                if (routine.m_Frame <= s_Frame && Time.realtimeSinceStartup >= routine.m_Time)
                {
                    s_Routines.Remove(routine);
                    Resume(routine.m_Body);
                }
            }
        }

        /// <summary>
        /// Drops every object and coroutine, as loading a new scene does.
        /// </summary>
        public static void Clear()
        {
            GameObject.s_All.Clear();
            s_Routines.Clear();
        }

        public static IEnumerable<GameObject> Roots()
        {
            return GameObject.s_All.FindAll(obj => obj.transform.parent == null);
        }

        internal static void Resume(IEnumerator body)
        {
            if (body.MoveNext())
            {
                WaitForSeconds wait = body.Current as WaitForSeconds;
                // The wait is counted in real time here, whereas Unity's WaitForSeconds uses
                // scaled game time.
                float time = wait == null ? 0 : Time.realtimeSinceStartup + wait.m_Seconds;
                s_Routines.Add(new Routine { m_Body = body, m_Frame = s_Frame + 1, m_Time = time });
            }
        }
    }

    public class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public static class Time
    {
        static Stopwatch s_Watch = Stopwatch.StartNew();

        public static float realtimeSinceStartup
        {
            get { return (float)s_Watch.Elapsed.TotalSeconds; }
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public class Texture : Object
    {
        public int width, height;

        /// <summary>
        /// Loads a PNG file; its size is read from the header.
        /// </summary>
        public Texture(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            name = Path.GetFileNameWithoutExtension(path);
        }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime;

        /// <summary>
        /// Play and Stop do nothing in this stub, so no particles are emitted; only startLifetime
        /// is kept.
        /// </summary>
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
