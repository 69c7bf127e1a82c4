// Stand-in for the Unity engine, which is not to be had here: only the members that src/ calls,
// plus Engine, which runs the frames and the input for example/. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop: the objects of the loaded scene, the clock and the pending invokes.
    /// </summary>
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        public static double time;
        public static Action<string> loader;
        public static string pending;
        public static bool quit;
        public static bool tap;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // As the engine does, an exception is printed and the frame goes on.
        public static void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                e = e is TargetInvocationException t ? t.InnerException : e;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void Call(MonoBehaviour target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            }
            if (method != null)
            {
                Safe(() => method.Invoke(target, null));
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours(bool active)
        {
            return objects.ToArray().Where(g => !active || g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        }

        // Awake the first time a behaviour's object is active, OnEnable at every activation.
        internal static void Sync()
        {
            foreach (MonoBehaviour behaviour in Behaviours(false))
            {
                bool active = behaviour.gameObject.activeInHierarchy;
                if (active && !behaviour.enabledNow)
                {
                    behaviour.enabledNow = true;
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Call(behaviour, "Awake");
                    }
                    Call(behaviour, "OnEnable");
                }
                behaviour.enabledNow = active;
            }
        }

        public static void Frame(bool tapped = false)
        {
            if (pending != null)
            {
                string scene = pending;
                pending = null;
                objects.Clear();
                invokes.Clear();
                Safe(() => loader(scene));
            }
            tap = tapped;
            time += deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours(true).Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours(true))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            // Each invoke fires at most once a frame, in the order they were started.
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (!invocation.cancelled && invocation.due <= time)
                {
                    if (invocation.repeat < 0)
                    {
                        invokes.Remove(invocation);
                    }
                    invocation.due += invocation.repeat;
                    Call(invocation.target, invocation.method);
                }
            }
            tap = false;
        }
    }

    internal class Invocation
    {
        public MonoBehaviour target;
        public string method;
        public double due;
        public float repeat;
        public bool cancelled;
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }

        /// <summary>
        /// Only the object's own components are copied, by a shallow member copy, and its children
        /// are not cloned, unlike Unity, which copies the whole hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(false);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.Clone(copy));
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The name is compared whole, so a name containing '/' is matched literally here, whereas
        /// Unity reads it as a path in the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                // Activation runs Awake and OnEnable through Sync, but nothing here ever calls
                // OnDisable, unlike Unity, which calls it when an object is deactivated.
                Engine.Sync();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(typeof(T));
        }

        // The components that the type requires come with it.
        Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            // A required component is added even when the object already has one, unlike Unity,
            // which adds it only when it is missing.
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>())
            {
                Add(required.type);
            }
            Engine.Sync();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledNow;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Invocation { target = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            foreach (Invocation invocation in Engine.invokes.Where(i => i.target == this).ToArray())
            {
                invocation.cancelled = true;
                Engine.invokes.Remove(invocation);
            }
        }

        internal override Component Clone(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
            copy.awoken = copy.started = copy.enabledNow = false;
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == className);
            return (ScriptableObject)Activator.CreateInstance(type);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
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
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The max is left out.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can read true here, and only during a frame run by "tap"; Unity reads
            // real presses of any mouse button.
            return button == 0 && Engine.tap;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // This prints the address instead of opening a browser as Unity does.
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            // This only sets the flag that ends Game's command loop, instead of closing a player
            // as Unity does.
            Engine.quit = true;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
        public Material material;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer
    {
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in the engine, the scene loads at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            Engine.pending = sceneName;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            calls.Remove(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        /// <summary>
        /// Nothing here sends pointer clicks, unlike Unity's Button; onClick fires only when code
        /// invokes it, such as Game's click command.
        /// </summary>
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }
}
