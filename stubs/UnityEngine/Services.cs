// Stand-in for the Unity engine: logging, resources, PlayerPrefs, scene loading, audio and the attributes
// that the game's scripts use. Sprite, AudioClip and AudioSource are plain holders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    public static class Resources
    {
        // Reads Assets/Resources/<path>.txt or .bytes under the working folder.
        public static Object Load(string path)
        {
            foreach (var file in new[] { "Assets/Resources/" + path + ".txt", "Assets/Resources/" + path + ".bytes" })
                if (File.Exists(file))
                    return new TextAsset { bytes = File.ReadAllBytes(file) };
            return null;
        }
    }

    // Kept in PlayerPrefs.txt in the working folder, so a later run reads what an earlier one wrote.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class SerializeField : Attribute { }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public static class SceneManager
    {
        // The host builds the scene that is asked for.
        public static UnityAction<string> sceneRequested;

        public static void LoadScene(string sceneName) => sceneRequested(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class TouchInputModule : MonoBehaviour { }
}
