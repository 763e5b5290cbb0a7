// Stand-in for the Unity engine (not Unity): the object model, the frame loop and coroutines,
// written for this project so that its scripts run outside the engine. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's part, for a host: frames, the pointer, scene loads and printed lines.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Every line the stand-ins print (sounds, ads, URLs, logs, scene loads).</summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>Builds a scene by name when SceneManager.LoadScene loads it.</summary>
        public static Action<string> scene_builder;
        /// <summary>The object under the pointer, as a renderer would find it.</summary>
        public static GameObject pointer;
        public static string active_scene { get; private set; } = "";

        internal static bool mouse_down, mouse_held, mouse_up;
        static GameObject hover, pressed;
        static string pending_scene;

        public static void Print(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>An empty scene at time 0, with no input.</summary>
        public static void Reset()
        {
            DestroyAll();
            log.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
            pointer = hover = pressed = null;
            mouse_down = mouse_held = mouse_up = false;
            pending_scene = null;
            active_scene = "";
            Input.Clear();
        }

        public static void PointerDown() { mouse_down = mouse_held = true; }
        public static void PointerUp() { mouse_held = false; mouse_up = true; }

        /// <summary>Presses and releases the pointer on obj, a frame each.</summary>
        public static void Tap(GameObject obj)
        {
            pointer = obj;
            Input.mousePosition = Camera.main.WorldToScreenPoint(obj.transform.position);
            PointerDown();
            Frame();
            PointerUp();
            Frame();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.deltaTime - 0.001f);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame: Start, contacts, pointer messages, Update, coroutines, then a pending scene load.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours()) StartOnce(b);
            Physics.Contacts();
            PointerMessages();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { StartOnce(b); Call(b, "Update"); }
            }
            foreach (Coroutine c in routines.ToList())
            {
                if (!c.done && c.Ready()) c.Step();
            }
            mouse_down = mouse_up = false;
            if (pending_scene != null)
            {
                string name = pending_scene;
                pending_scene = null;
                Load(name);
            }
        }

        /// <summary>Replaces the scene's objects with the named scene, which scene_builder builds.</summary>
        public static void Load(string name)
        {
            DestroyAll();
            active_scene = name;
            Print("scene: " + name);
            scene_builder?.Invoke(name);
        }

        internal static void LoadScene(string name) { pending_scene = name; }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void StartOnce(MonoBehaviour b)
        {
            if (b.started || !b.awoken || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.started = true;
            object r = Call(b, "Start");
            if (r is IEnumerator e) b.StartCoroutine(e);
        }

        static void PointerMessages()
        {
            GameObject over = pointer != null && pointer.activeInHierarchy && Physics.Hits(pointer) ? pointer : null;
            if (over != hover)
            {
                if (hover != null) hover.Send("OnMouseExit", null, false, false);
                if (over != null) over.Send("OnMouseEnter", null, false, false);
                hover = over;
            }
            else if (over != null) over.Send("OnMouseOver", null, false, false);
            if (mouse_down && over != null)
            {
                pressed = over;
                over.Send("OnMouseDown", null, false, false);
            }
            else if (mouse_held && pressed != null) pressed.Send("OnMouseDrag", null, false, false);
            if (mouse_up && pressed != null)
            {
                GameObject was = pressed;
                pressed = null;
                was.Send("OnMouseUp", null, false, false);
            }
        }

        static void DestroyAll()
        {
            foreach (GameObject o in objects.ToList()) o.DestroyNow();
            objects.Clear();
            foreach (Coroutine c in routines.ToList()) c.Stop();
        }

        internal static MethodInfo Message(Type type, string name, int args)
        {
            if (messages.TryGetValue((type, name + args), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length == args).FirstOrDefault();
            }
            messages[(type, name + args)] = found;
            return found;
        }

        /// <summary>Calls a message by name, private ones included, the most derived one winning.</summary>
        internal static object Call(object target, string name, object arg = null, bool with_arg = false)
        {
            MethodInfo m = with_arg ? Message(target.GetType(), name, 1) : null;
            if (m != null)
            {
                Type p = m.GetParameters()[0].ParameterType;
                if (arg is IConvertible && !p.IsInstanceOfType(arg) && typeof(IConvertible).IsAssignableFrom(p)) arg = Convert.ChangeType(arg, p);
                return Invoke(m, target, new[] { arg });
            }
            m = Message(target.GetType(), name, 0);
            return m == null ? null : Invoke(m, target, new object[0]);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>What Unity's serializer fills: events, strings, arrays, lists and serializable classes start empty.</summary>
        internal static void FillSerialized(object o, int depth = 0)
        {
            for (Type t = o.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
                    Type ft = f.FieldType;
                    bool serializable_class = ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && (ft.Attributes & TypeAttributes.Serializable) != 0
                        && ft != typeof(string) && !ft.IsArray && !typeof(Delegate).IsAssignableFrom(ft);
                    object v = f.GetValue(o);
                    if (v == null)
                    {
                        if (ft == typeof(string)) v = "";
                        else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                        else if (typeof(Events.UnityEventBase).IsAssignableFrom(ft) || (serializable_class && depth < 7)) v = Activator.CreateInstance(ft);
                        if (v != null) f.SetValue(o, v);
                    }
                    if (v != null && serializable_class && !ft.IsGenericType && depth < 7) FillSerialized(v, depth + 1);
                }
            }
        }
    }

    public class Object
    {
        internal bool destroyed;
        string object_name = "";
        public virtual string name { get { return object_name; } set { object_name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = x is null || x.destroyed, yn = y is null || y.destroyed;
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Returns the bare name, whereas Unity's ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj)
        {
            // Destroys the object at once, children and components included, so it compares equal
            // to null straight after the call; Unity only destroys it after the current Update
            // loop.
            if (obj is GameObject g) g.DestroyNow();
            else if (obj is Component c && c.gameObject != null) c.gameObject.Remove(c);
            else if (obj is object) obj.destroyed = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type t in types) AddComponent(t);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            // Activation here runs only Awake, once, and deactivation only stops coroutines.
            // OnEnable and OnDisable are never called, while Unity calls them on every activation
            // and deactivation.
            if (!was && activeInHierarchy) Wake(this);
            if (was && !activeInHierarchy) Sleep(this);
        }

        static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) b.AwakeOnce();
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        static void Sleep(GameObject g)
        {
            foreach (Coroutine c in Engine.routines.Where(c => c.owner.gameObject == g).ToList()) c.Stop();
            foreach (Transform child in g.transform.children.ToList()) Sleep(child.gameObject);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null) AddComponent(r.type);
            }
            Component c = (Component)Activator.CreateInstance(type);
            Engine.FillSerialized(c);
            Attach(c);
            // As in Unity, Awake runs at once on an active object, but the OnEnable that Unity
            // calls right after it is not called here.
            if (c is MonoBehaviour b && activeInHierarchy) b.AwakeOnce();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>Calls the named method on every behaviour of this object, private ones included.</summary>
        public void SendMessage(string method_name) { Send(method_name, null, false, true); }
        public void SendMessage(string method_name, object value) { Send(method_name, value, true, true); }
        internal void Send(string method_name, object value, bool with_arg, bool require_receiver)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (b.destroyed) continue;
                received |= Engine.Message(b.GetType(), method_name, 0) != null || (with_arg && Engine.Message(b.GetType(), method_name, 1) != null);
                Engine.Call(b, method_name, value, with_arg);
            }
            if (!received && require_receiver) Debug.LogError("SendMessage " + method_name + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Compares whole names only, so a path such as "UI/Menu" never matches, whereas
            // Unity's Find treats '/' as a path through the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal void Remove(Component c)
        {
            foreach (Coroutine r in Engine.routines.Where(r => r.owner == c).ToList()) r.Stop();
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToList()) Remove(c);
            destroyed = true;
            transform.parent = null;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag: setting it calls neither OnEnable nor OnDisable as Unity does, and here a
        /// disabled behaviour only misses Start and Update.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void AwakeOnce()
        {
            if (awoken) return;
            awoken = true;
            Engine.Call(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts whatever the object's state. Unity refuses with an error when the behaviour's
            // object is inactive.
            Coroutine c = new Coroutine(this, routine);
            Engine.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.routines.Where(c => c.owner == this && c.routine == routine).ToList()) c.Stop();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T o = (T)Activator.CreateInstance(typeof(T));
            Engine.FillSerialized(o);
            return o;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: resumed each frame once what it yielded is over.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        object waiting;
        float wake_time;
        int wake_frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready()
        {
            if (waiting is Coroutine inner) return inner.done;
            if (waiting is WaitForSeconds) return Time.time >= wake_time - 0.0001f;
            return Time.frameCount >= wake_frame;
        }

        internal void Step()
        {
            while (true)
            {
                if (done) return;
                bool more;
                try { more = routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    Finish();
                    return;
                }
                object y = routine.Current;
                if (y is IEnumerator nested) y = owner.StartCoroutine(nested);
                if (y is WWW www) www.Wait();
                if (y is Coroutine c && c.done) continue;
                waiting = y;
                if (y is WaitForSeconds w) wake_time = Time.time + w.seconds;
                wake_frame = Time.frameCount + 1;
                return;
            }
        }

        void Finish()
        {
            done = true;
            Engine.routines.Remove(this);
            foreach (Coroutine c in Engine.routines.Where(c => c.waiting == this).ToList()) c.Step();
        }

        /// <summary>Stops this one, and those that wait on it with it.</summary>
        internal void Stop()
        {
            if (done) return;
            done = true;
            Engine.routines.Remove(this);
            foreach (Coroutine c in Engine.routines.Where(c => c.waiting == this).ToList()) c.Stop();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string item_name) { }
    }
}
