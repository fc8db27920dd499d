// Stand-in for the Unity engine (UnityEngine), which cannot be had here: only the members that
// src/ calls, plus the few that let a host (example/, tests/) play the engine's part of making
// objects and sending them messages. It renders, plays and streams nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;
        internal bool destroyed;
        internal bool keepOnLoad;

        public static implicit operator bool(Object obj) {
            return obj != null && !obj.destroyed;
        }

        /// <summary>Calls OnDestroy on a GameObject's components and takes it out of the scene.</summary>
        public static void DestroyImmediate(Object obj) {
            GameObject go = obj as GameObject;
            if (go != null) {
                go.SendMessage("OnDestroy");
                GameObject.scene.Remove(go);
                foreach (Component component in go.components) {
                    component.destroyed = true;
                }
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) {
            target.keepOnLoad = true;
        }
    }

    public class GameObject : Object {
        /// <summary>The objects of the loaded scenes, in the order they were made.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag;
        public readonly Transform transform = new Transform();

        public GameObject(string name) {
            this.name = name;
            transform.gameObject = this;
            scene.Add(this);
        }

        public static GameObject Find(string name) {
            return scene.Find(go => go.name == name);
        }

        /// <summary>Adds the component and calls its Awake, as the engine does.</summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T) {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        /// <summary>Calls the named method, public or not, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in components.ToArray()) {
                call(component, methodName, value);
            }
        }

        static void call(Component component, string methodName, object value) {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        /// <summary>Searches this object, then its parents.</summary>
        public T GetComponentInParent<T>() {
            for (Transform t = gameObject.transform; t != null; t = t.parent) {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) {
                    return found;
                }
            }
            return default(T);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Transform : Component {
        public Transform parent;
        public Vector3 localEulerAngles;
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class Collider : Component {
    }

    public class AudioClip : Object {
    }

    /// <summary>A disabled source does not play and is not playing.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        bool playing;

        public bool isPlaying {
            get { return enabled && playing; }
        }

        public void Play() {
            playing = enabled;
        }

        public void Stop() {
            playing = false;
        }
    }

    public class Animation : Behaviour {
        string current;

        public void CrossFade(string animation, float fadeLength) {
            current = animation;
        }

        public bool IsPlaying(string animation) {
            return current == animation;
        }
    }

    /// <summary>Int settings; Save writes them to a file in the program's folder, read back on the next launch.</summary>
    public static class PlayerPrefs {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, int> values = load();

        static Dictionary<string, int> load() {
            Dictionary<string, int> saved = new Dictionary<string, int>();
            if (File.Exists(path)) {
                foreach (string line in File.ReadAllLines(path)) {
                    string[] pair = line.Split('=');
                    saved[pair[0]] = int.Parse(pair[1]);
                }
            }
            return saved;
        }

        public static bool HasKey(string key) {
            return values.ContainsKey(key);
        }

        public static void SetInt(string key, int value) {
            values[key] = value;
        }

        public static int GetInt(string key) {
            int value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static void Save() {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) {
                lines.Add(pair.Key + "=" + pair.Value);
            }
            File.WriteAllLines(path, lines);
        }

        public static void DeleteAll() {
            values.Clear();
        }
    }

    public static class Application {
        public static int loadedLevel;

        /// <summary>Every scene is local here, so it is always fully streamed.</summary>
        public static float GetStreamProgressForLevel(int levelIndex) {
            return 1;
        }

        /// <summary>Destroys every object not kept with DontDestroyOnLoad.</summary>
        public static void LoadLevel(int index) {
            foreach (GameObject go in GameObject.scene.ToArray()) {
                if (!go.keepOnLoad) {
                    Object.DestroyImmediate(go);
                }
            }
            loadedLevel = index;
        }
    }

    public static class Time {
        public static float timeScale = 1;
    }
}
