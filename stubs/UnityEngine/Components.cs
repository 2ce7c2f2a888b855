// Stand-in for Unity's UnityEngine: the built-in components and services that the game's scripts
// call (Camera, SpriteRenderer, Sprite, AudioClip, AudioSource, Animator, Input, Resources,
// Application, PlayerPrefs, AndroidJavaObject), plus UnityEngine.UI's Image and Text and
// UnityEngine.SceneManagement. Unity itself is not rebuilt: nothing is drawn or played; each keeps
// what it was given so that the host can show it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
    }

    public class Camera : Component
    {
        public float aspect = 16 / 9f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
    }

    public class AudioSource : Component
    {
        public bool mute;
        /// <summary>
        /// Every clip played, in order, muted or not.
        /// </summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
        }
    }

    /// <summary>
    /// No animation plays; the last trigger set is kept.
    /// </summary>
    public class Animator : Component
    {
        public string trigger;

        public void SetTrigger(string name)
        {
            trigger = name;
        }
    }

    public static class Input
    {
        internal static bool down, up;

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    /// <summary>
    /// What a Resources folder would hold, registered by the host under its path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            if (asset is GameObject prefab)
                PlayerLoop.MakeAsset(prefab);
            assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        /// <summary>
        /// A component type gives that component of the prefab.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = Load(path);
            if (asset is GameObject prefab && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return prefab.components.FirstOrDefault(systemTypeInstance.IsInstanceOfType);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(a => a.Key.StartsWith(path + "/")).Select(a => a.Value).OfType<T>().ToArray();
        }
    }

    public static class Application
    {
        /// <summary>
        /// The last URL opened; no browser is started.
        /// </summary>
        public static string openedURL;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The folder named by PERSISTENT_DATA_PATH, else one under the user's local application
        /// data; made if missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in persistentDataPath, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != loadedFrom)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(file))
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                            values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
                    loadedFrom = file;
                }
                return values;
            }
        }

        internal static void Unload()
        {
            loadedFrom = null;
        }

        static void Save()
        {
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object value) && value is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }
    }

    /// <summary>
    /// There is no Java VM here: the object is the .NET class of that name, and Call invokes its
    /// method of that name.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            instance = Activator.CreateInstance(type, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        object Invoke(string methodName, object[] args)
        {
            return instance.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length).Invoke(instance, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>
        /// The scene's top objects, active or not; those kept by DontDestroyOnLoad are not in it.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            return PlayerLoop.objects.Where(go => go.transform.parent == null && !go.keep).ToArray();
        }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame; a later call in the same frame wins.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            PlayerLoop.pendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = PlayerLoop.activeScene };
        }
    }
}
