// Stand-in for the Unity player loop and its scene and prefab files, which can't be had here. Scenes
// (Scenes/<name>.txt) and prefabs (Resources/<path>.prefab) are text, one line an object:
//   path [inactive] [tag=T] [Type [Field=value ...]] ...
// The path runs from the root ("." is a prefab's root); missing parents are made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The root objects of the loaded scene.</summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();
        /// <summary>Set by Application.Quit: the host stops.</summary>
        public static bool Quitted;
        internal static string NextScene;
        private static bool building;
        private static double clock;
        private static readonly List<(double Due, GameObject Owner, Action Act)> timed = new List<(double, GameObject, Action)>();

        /// <summary>
        /// One frame: a scene asked for by LoadLevel replaces the current one, pending Starts run, then
        /// the game clock moves on by seconds x Time.timeScale and due Invokes and Destroys run.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (NextScene != null)
            {
                string scene = NextScene;
                NextScene = null;
                Roots.RemoveAll(go => !go.KeptOnLoad);
                Build(Path.Combine(AppContext.BaseDirectory, "Scenes", scene + ".txt"), false);
                foreach (GameObject root in Roots.ToList())
                    Awake(root);
            }
            foreach (Component c in All(true).SelectMany(go => go.Components).Where(c => !c.Started).ToList())
            {
                c.Started = true;
                c.Call("Start");
            }
            clock += seconds * Time.timeScale;
            foreach (var t in timed.Where(t => t.Due <= clock + 1e-4).OrderBy(t => t.Due).ToList())
            {
                timed.Remove(t);
                if (Root(t.Owner) != null)
                    t.Act();
            }
        }

        /// <summary>An object by name or path from any object, only active ones when activeOnly.</summary>
        public static GameObject Find(string path, bool activeOnly)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in All(activeOnly).Where(go => go.name == parts[0]))
            {
                Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && (!activeOnly || t.gameObject.activeInHierarchy))
                    return t.gameObject;
            }
            return null;
        }

        internal static IEnumerable<GameObject> All(bool activeOnly)
        {
            var stack = new Stack<Transform>(Roots.Select(go => go.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (activeOnly && !t.gameObject.activeSelf)
                    continue;
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--)
                    stack.Push(t.GetChild(i));
            }
        }

        internal static void After(float seconds, GameObject owner, Action act)
        {
            timed.Add((clock + seconds, owner, act));
        }

        /// <summary>Awake runs once for each component of an active object in the scene.</summary>
        internal static void Awake(GameObject go)
        {
            if (building || !go.activeInHierarchy || Root(go) == null)
                return;
            foreach (Component c in go.Components.Where(c => !c.Awoken))
            {
                c.Awoken = true;
                c.Call("Awake");
            }
            foreach (Transform child in go.transform.Children.ToList())
                Awake(child.gameObject);
        }

        private static GameObject Root(GameObject go)
        {
            while (go.transform.parent != null)
                go = go.transform.parent.gameObject;
            return Roots.Contains(go) ? go : null;
        }

        internal static Type TypeNamed(string name)
        {
            return new[] { typeof(Host).Assembly, System.Reflection.Assembly.Load("Assembly-CSharp") }.SelectMany(a => a.GetTypes())
                .First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
        }

        /// <summary>Makes the objects of a scene or prefab file, with no Awake; a prefab stays out of the scene.</summary>
        internal static GameObject Build(string file, bool prefab)
        {
            building = true;
            GameObject top = prefab ? new GameObject(Path.GetFileNameWithoutExtension(file)) : null;
            var made = new List<GameObject>();
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim() != string.Empty))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                GameObject go = top;
                foreach (string part in words[0].Split('/').Where(p => p != "."))
                {
                    GameObject next = go == null ? made.FirstOrDefault(r => r.transform.parent == null && r.name == part)
                        : go.transform.Find(part)?.gameObject;
                    if (next == null)
                    {
                        next = new GameObject(part);
                        next.transform.parent = go?.transform;
                        made.Add(next);
                    }
                    go = next;
                }
                Component last = null;
                foreach (string word in words.Skip(1))
                {
                    string[] pair = word.Split('=', 2);
                    if (word == "inactive")
                        go.SetActive(false);
                    else if (pair[0] == "tag")
                        go.tag = pair[1];
                    else if (pair.Length == 2)
                    {
                        var field = last.GetType().GetField(pair[0]);
                        field.SetValue(last, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
                    }
                    else
                        last = go.AddComponent(word);
                }
            }
            building = false;
            if (prefab)
                Roots.Remove(top);
            return top;
        }
    }
}
