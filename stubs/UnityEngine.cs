// Stand-in for the Unity engine: a plain version of the UnityEngine members that the scripts in src/ call,
// plus the few that the host in example/ drives it with. Not the engine: nothing is drawn or heard; what the
// engine would make seen or heard (a sound, an animation, a URL, a scene load, quit, a log line) prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the coroutine to its end at once: every WaitForSeconds counts as passed.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public class GameObject : Object
    {
        // Every object of the scene now loaded; the host clears it on a scene load.
        public static List<GameObject> all = new List<GameObject>();
        public bool active = true;
        public GameObject parent;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (parent == null || parent.activeInHierarchy); }
        }

        // Active objects only; "a/b" is the child b of a.
        public static GameObject Find(string path)
        {
            int slash = path.LastIndexOf('/');
            GameObject parent = slash < 0 ? null : Find(path.Substring(0, slash));
            if (slash >= 0 && parent == null)
                return null;
            string name = path.Substring(slash + 1);
            return all.Find(g => g.name == name && g.parent == parent && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, SendMessageOptions.RequireReceiver);
        }

        // Calls the method on each script of this object; one that returns IEnumerator runs as a coroutine.
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = script.GetType().GetMethod(methodName, Type.EmptyTypes);
                if (method == null)
                    continue;
                received = true;
                if (method.Invoke(script, null) is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("error: SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector2 screenPosition)
        {
            return pixelInset.Contains(screenPosition);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("sound: " + clip.name + " plays on " + name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name + " on " + name);
        }
    }

    public class Animation : Behaviour
    {
        public void Play(string animation)
        {
            Console.WriteLine("animation: " + animation + " on " + name);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public enum TouchPhase
    {
        Began,
        Ended,
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    // Set by the host for each frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode keyUp;
        public static bool simulateMouseWithTouches = true;

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return key == keyUp;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        IPhonePlayer,
        Android,
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        // The scenes in build order, so that a load by index finds the scene's name.
        public static string[] levels = { "selectyourteam", "Play match" };
        public static string loadedLevelName;
        // The scene asked for; the host carries the load out at the end of the frame.
        public static string levelToLoad;
        public static bool quit;

        public static void LoadLevel(int index)
        {
            LoadLevel(levels[index]);
        }

        public static void LoadLevel(string name)
        {
            Console.WriteLine("load: " + name);
            levelToLoad = name;
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        public static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out object value) && value is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }
}
