// Stand-in for the Unity engine (UnityEngine), which can't be had here: plain objects, components and
// a transform tree, with only the members that the game's scripts call. No renderer, sound or input device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity can clone a component as well, but the cast here throws for anything other than a
        /// GameObject.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject copy = ((GameObject)original).Clone(null);
            copy.name = original.name + "(Clone)";
            Host.Awake(copy);
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.localPosition = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Unity destroys only after the current frame's updates, and the object then compares
        /// equal to null; here it is detached and dropped from the roots at once and stays
        /// non-null, and the cast throws for a component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            go.transform.parent = null;
            Host.Roots.Remove(go);
        }

        public static void Destroy(Object obj, float t)
        {
            Host.After(t, (GameObject)obj, () => Destroy(obj));
        }

        /// <summary>
        /// Unity accepts components and keeps only root objects; here any GameObject, child or not,
        /// is marked, and a component makes the cast throw.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).KeptOnLoad = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool Awoken, Started;

        public virtual Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        /// <summary>The first T on this object or an active child, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            if (!gameObject.activeInHierarchy)
                return null;
            T found = gameObject.GetComponent<T>();
            foreach (Transform child in transform.Children)
                found = found ?? child.GetComponentInChildren<T>();
            return found;
        }

        internal Component Copy() { return (Component)MemberwiseClone(); }

        internal void Call(string method)
        {
            var m = GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                m?.Invoke(this, null);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            Host.After(time, gameObject, () => Call(methodName));
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        /// <summary>No renderer: screen and world are the same space.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool KeptOnLoad;
        private bool active = true;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.Roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal IEnumerable<Component> Components { get { return components.ToList(); } }

        public void SetActive(bool value)
        {
            active = value;
            Host.Awake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>The component type is looked up by its class name.</summary>
        public Component AddComponent(string className) { return AddComponent(Host.TypeNamed(className)); }

        private Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // Unity serializes public string fields, so they start empty rather than null.
            foreach (var f in type.GetFields().Where(f => f.FieldType == typeof(string) && f.GetValue(c) == null))
                f.SetValue(c, string.Empty);
            components.Add(c);
            Host.Awake(this);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return transform as T ?? components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Unity's SendMessage skips inactive objects and by default logs an error when no
        /// component has the method; this stub calls every component of any object and stays silent
        /// when nothing matches.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in Components)
                c.Call(methodName);
        }

        /// <summary>An active object by name, or by a path of names such as "windows/Content1".</summary>
        public static GameObject Find(string name) { return Host.Find(name, true); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.All(true).FirstOrDefault(go => go.tag == tag);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components)
            {
                Component cc = c.Copy();
                cc.gameObject = copy;
                cc.Awoken = cc.Started = false;
                copy.components.Add(cc);
            }
            foreach (Transform child in transform.Children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localPosition;
        public Quaternion rotation;

        public override Transform transform { get { return this; } }

        public Transform parent
        {
            get { return parentTransform; }
            // In Unity, setting parent keeps the world position, rotation and scale by changing
            // the local values; this stub leaves localPosition and localScale as they were.
            set
            {
                if (parentTransform != null)
                    parentTransform.Children.Remove(this);
                else
                    Host.Roots.Remove(gameObject);
                parentTransform = value;
                if (value != null)
                    value.Children.Add(this);
                else
                    Host.Roots.Add(gameObject);
            }
        }

        public int childCount { get { return Children.Count; } }

        public Transform GetChild(int index) { return Children[index]; }

        /// <summary>A child by name or by path ("Foot/PanelIcon"), active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t?.Children.FirstOrDefault(c => c.gameObject.name == part);
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        /// <summary>Resources/path.json or .txt as a TextAsset, Resources/path.prefab as a GameObject, else null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string ext in new[] { ".json", ".txt" })
            {
                if (File.Exists(file + ext))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ext) };
            }
            return File.Exists(file + ".prefab") ? Host.Build(file + ".prefab", true) : null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        /// <summary>
        /// Does nothing here; Unity frees assets nothing refers to any more and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Kept as JSON in a file under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string valuesFile;

        private static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != valuesFile)
                {
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                    valuesFile = file;
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(valuesFile, JsonSerializer.Serialize(values));
        }

        /// <summary>
        /// Unity keeps ints and strings apart, so a key saved with SetString reads as the default
        /// from GetInt; here both share one string, and a value that is not a number makes
        /// int.Parse throw.
        /// </summary>
        public static int GetInt(string key, int defaultValue) { return int.Parse(GetString(key, defaultValue.ToString())); }

        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
    }

    public static class Application
    {
        /// <summary>Set by the host before the first scene loads.</summary>
        public static string persistentDataPath;

        public static void Quit() { Host.Quitted = true; }

        /// <summary>The scene Scenes/name.txt replaces the current one at the start of the next frame.</summary>
        public static void LoadLevel(string name) { Host.NextScene = name; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Mathf
    {
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-30f);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }
}
