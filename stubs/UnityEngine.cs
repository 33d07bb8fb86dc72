// A plain stand-in for the Unity engine, not the engine: only the members that the garage's code,
// its start and its tests call, doing their part in plain .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour { }

    public class GameObject
    {
        internal static List<GameObject> scene = new List<GameObject>();
        public string tag;
        List<MonoBehaviour> components = new List<MonoBehaviour>();

        public GameObject() => scene.Add(this);

        public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        // Calls the named method, private or not, on each component that has it, as the engine calls Start.
        public void SendMessage(string method) => components.ForEach(c => Call(c, method));

        static void Call(object c, string method) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
    }

    // Int values kept in PlayerPrefs.txt in the working directory, one key=value a line.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Load().ContainsKey(key);

        public static int GetInt(string key) => Load().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Sprite { public string name; }

    public class SpriteRenderer { public Sprite sprite; }

    public class AudioClip { public string name; }

    public class AudioSource
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("Playing " + clip.name);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
}

namespace UnityEngine.UI
{
    public class Text { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loading a scene ends the objects of the one before.
        public static void LoadScene(string name)
        {
            GameObject.scene.Clear();
            Console.WriteLine("Loaded scene " + name);
        }
    }
}
