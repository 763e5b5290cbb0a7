// Stand-in for Unity's transforms, renderers, input, camera, physics queries, PlayerPrefs,
// Application and SceneManager (not Unity): only what this project's scripts call, plus what a
// host needs to drive them. Contacts come from a plain box check, not the engine's physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Position and angles through the parent chain (a parent's turn does not move its children).</summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_transform;
        Vector3 angles;

        public Vector3 localPosition { get; set; }
        public Transform parent
        {
            get { return parent_transform; }
            // Keeps localPosition, so the world position moves with the new parent, unlike Unity,
            // where assigning parent keeps the world position.
            set
            {
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
            }
        }
        public Vector3 position
        {
            // No scale enters here, unlike Unity, where the parent's scale also multiplies the
            // local offset.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        /// <summary>Each angle kept within 0 to 360, as Unity reads it back.</summary>
        public Vector3 localEulerAngles
        {
            get { return angles; }
            set { angles = new Vector3(Mathf.Repeat(value.x, 360f) % 360f, Mathf.Repeat(value.y, 360f) % 360f, Mathf.Repeat(value.z, 360f) % 360f); }
        }
        /// <summary>The angles in the world: the parents' angles added to this one's (turns about z).</summary>
        public Vector3 eulerAngles
        {
            get { return parent == null ? angles : parent.eulerAngles + angles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        /// <summary>
        /// Adds axis times angle to the stored angles; this matches Unity's Rotate only for a turn
        /// about a single x, y or z axis.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localEulerAngles = angles + axis * angle; }

        /// <summary>A child by name, or by a path of names split by '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class Sprite : Object { }
    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture { get; set; }
        public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : new Vector2(0f, 0f); }
        public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; } = new Material();
        /// <summary>
        /// Gives the shared material itself, unlike Unity, where reading material makes a copy for
        /// this renderer alone.
        /// </summary>
        public Material material { get { return sharedMaterial; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public float startWidth { get; private set; }
        public float endWidth { get; private set; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public void Clear() { particleCount = 0; }
        /// <summary>
        /// Each Play adds one to particleCount and isPlaying stays true, unlike Unity, where the
        /// count follows live particles and isPlaying ends when the system stops.
        /// </summary>
        public void Play() { isPlaying = true; particleCount++; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        /// <summary>The box's size, centred on the object's world position.</summary>
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal bool Overlaps(Collider other)
        {
            // Boxes are compared along world axes with rotation ignored, unlike Unity's colliders.
            Vector3 d = transform.position - other.transform.position, s = (size + other.size) * 0.5f;
            return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
        }
    }

    public class Collider2D : Behaviour { }

    /// <summary>What the physics engine hands a collision message.</summary>
    public class Collision
    {
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public Collision(GameObject other) { gameObject = other; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the OS hands the engine; a host sets it.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static readonly List<Touch> touches = new List<Touch>();
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 ever reports a press or release here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouse_down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouse_up; }

        internal static void Clear()
        {
            mousePosition = acceleration = Vector3.zero;
            touches.Clear();
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    /// <summary>Orthographic: world x and y to screen pixels at a fixed scale, depth in z.</summary>
    public class Camera : Behaviour
    {
        static Camera main_camera;
        public float pixels_per_unit = 100f;
        public float pixel_width = 1280f, pixel_height = 720f;

        public static Camera main
        {
            get
            {
                // With no camera yet this builds one at z -10, unlike Unity, where main is null
                // when no enabled camera is tagged MainCamera.
                if (main_camera == null)
                {
                    GameObject g = new GameObject("Main Camera");
                    g.transform.position = new Vector3(0f, 0f, -10f);
                    main_camera = g.AddComponent<Camera>();
                }
                return main_camera;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * pixels_per_unit + pixel_width / 2f, (p.y - c.y) * pixels_per_unit + pixel_height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - pixel_width / 2f) / pixels_per_unit + c.x, (p.y - pixel_height / 2f) / pixels_per_unit + c.y, p.z + c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward); }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>A ray from the pointer hits the object the host names under it.</summary>
    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Trigger messages to both objects of each pair of enabled colliders on active objects: Enter
        /// when their boxes start to overlap, Stay while they do, Exit when they stop. A collider
        /// turned off or gone inactive drops its contacts with no Exit.
        /// </summary>
        internal static void Contacts()
        {
            // Any two enabled colliders trigger each other here, with no trigger flag or Rigidbody
            // needed, unlike Unity, which needs one collider set as a trigger and a Rigidbody on
            // one side.
            List<Collider> live = Engine.objects.Where(o => o.activeInHierarchy && Hits(o)).Select(o => o.GetComponent<Collider>()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].Overlaps(live[j])) now.Add((live[i], live[j]));
                }
            }
            foreach ((Collider a, Collider b) in now) Trigger(contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", a, b);
            HashSet<Collider> on = new HashSet<Collider>(live);
            foreach ((Collider a, Collider b) in contacts)
            {
                if (!now.Contains((a, b)) && on.Contains(a) && on.Contains(b)) Trigger("OnTriggerExit", a, b);
            }
            contacts = now;
        }

        static void Trigger(string message, Collider a, Collider b)
        {
            a.gameObject.Send(message, b, true, false);
            b.gameObject.Send(message, a, true, false);
        }

        internal static bool Hits(GameObject g)
        {
            Collider c = g.GetComponent<Collider>();
            return c != null && c.enabled;
        }

        /// <summary>
        /// The ray and max_distance are not used; only the host's pointer object can be hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float max_distance = float.PositiveInfinity)
        {
            hit = new RaycastHit();
            GameObject g = Engine.pointer;
            if (g == null || !g.activeInHierarchy || !Hits(g)) return false;
            hit.collider = g.GetComponent<Collider>();
            return true;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            GameObject g = Engine.pointer;
            Collider2D c = g != null && g.activeInHierarchy ? g.GetComponent<Collider2D>() : null;
            return new RaycastHit2D { collider = c != null && c.enabled ? c : null };
        }
    }

    /// <summary>The device's storage, kept in a file outside the repo.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RoomEscape", "PlayerPrefs.txt");

        /// <summary>The file behind it; setting it reads that file.</summary>
        public static string file
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, object> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return values;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
            }
            return values;
        }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            // Each set rewrites the whole file at once, unlike Unity, which writes to disk on
            // PlayerPrefs.Save or on quit.
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values().Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
        }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        public static void DeleteAll() { Values().Clear(); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int default_value = 0) { return Values().TryGetValue(key, out object v) && v is int i ? i : default_value; }
        public static float GetFloat(string key, float default_value = 0f) { return Values().TryGetValue(key, out object v) && v is float f ? f : default_value; }
        public static string GetString(string key, string default_value = "") { return Values().TryGetValue(key, out object v) && v is string s ? s : default_value; }
    }

    public static class Application
    {
        /// <summary>A writable folder outside the repo.</summary>
        public static string dataPath { get; set; } = Path.Combine(Path.GetTempPath(), "RoomEscape", "Assets");

        /// <summary>The browser stand-in: prints the URL.</summary>
        public static void OpenURL(string url) { Engine.Print("open: " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame: the scene's objects go and the host builds the named one.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string scene_name) { Engine.LoadScene(scene_name); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.active_scene }; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToList()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}
