// Stand-in for the Unity engine's objects: game objects that hold components, the messages that
// the engine sends to behaviours (Awake, Start, FixedUpdate, Update, LateUpdate) and coroutines.
// No rendering: a plain model of the scene that lets the scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Unity's ==: references, and no object equals null.
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
    }

    public sealed class GameObject : Object
    {
        // Every object in creation order: the scene that the engine loop and the raycast walk.
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        // Among the types, RectTransform takes the place of the Transform, as on a UI object.
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            bool ui = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            AddComponent(ui ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
                foreach (Component c in components.ToArray()) c.Wake();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (active) c.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }
    }

    public class Component : Object
    {
        bool awake;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal void Wake()
        {
            if (awake) return;
            awake = true;
            Message("Awake");
        }

        // Calls the message's method, of any access, as the engine does; an exception is logged.
        internal void Message(string method)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(this, null); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
                return;
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        // Runs the routine to its first yield now; the engine steps it once a frame after Update.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        internal void StepCoroutines()
        {
            foreach (IEnumerator routine in coroutines.ToArray())
                if (!routine.MoveNext()) coroutines.Remove(routine);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        // World space; a child keeps its own position when its parent moves.
        public Vector3 position { get; set; }
        public Vector3 eulerAngles { get; set; }
        public int childCount { get { return children.Count; } }
        public Vector3 right { get { return Rotate(Vector3.right); } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        // Turns v as eulerAngles turn this transform: about Z, then X, then Y.
        internal Vector3 Rotate(Vector3 v)
        {
            Vector3 e = eulerAngles * Mathf.Deg2Rad;
            v = new Vector3(v.x * MathF.Cos(e.z) - v.y * MathF.Sin(e.z), v.x * MathF.Sin(e.z) + v.y * MathF.Cos(e.z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(e.x) - v.z * MathF.Sin(e.x), v.y * MathF.Sin(e.x) + v.z * MathF.Cos(e.x));
            return new Vector3(v.x * MathF.Cos(e.y) + v.z * MathF.Sin(e.y), v.y, -v.x * MathF.Sin(e.y) + v.z * MathF.Cos(e.y));
        }
    }

    public class RectTransform : Transform
    {
        // The rect in screen pixels, and the position within the parent's rect.
        public Rect rect;
        public Vector2 anchoredPosition;
    }

    public class Camera : Component
    {
        public float fieldOfView = 60f;

        // The first camera of an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.scene)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (go.activeSelf && camera != null) return camera;
                }
                return null;
            }
        }

        // A perspective camera's ray from its position through the screen point.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 dir = new Vector3((pos.x * 2 / Screen.width - 1) * h * Screen.width / Screen.height, (pos.y * 2 / Screen.height - 1) * h, 1);
            return new Ray(transform.position, transform.Rotate(dir));
        }
    }

    // Not Unity's API: the host's side of the engine, which runs frames and clears the scene.
    public static class Engine
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.scene.ToArray())
                if (go.activeSelf)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
            foreach (MonoBehaviour b in behaviours)
                if (!b.started) { b.started = true; b.Message("Start"); }
            foreach (MonoBehaviour b in behaviours) b.Message("FixedUpdate");
            foreach (MonoBehaviour b in behaviours) b.Message("Update");
            foreach (MonoBehaviour b in behaviours) b.StepCoroutines();
            foreach (MonoBehaviour b in behaviours) b.Message("LateUpdate");
            Input.EndFrame();
        }

        public static void Reset()
        {
            GameObject.scene.Clear();
            Time.time = 0;
            for (int button = 0; button < 3; button++) Input.SetMouseButton(button, false);
            Input.EndFrame();
            Input.mousePosition = Vector3.zero;
        }
    }
}
