// Stand-in for the Unity engine: time, log, application, saved settings, JSON, scenes, input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Where log lines go; the host may collect them.
        /// </summary>
        public static Action<string> output = Console.WriteLine;

        public static void Log(object message) { output(message?.ToString() ?? "Null"); }
        public static void LogError(object message) { output("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// A folder of this machine: GAME_DATA_DIR, else the user's data folder.
        /// </summary>
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SurvivalShooter");

        public static void Quit() { Engine.quitRequested = true; }
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }

    /// <summary>
    /// Key-value pairs in a JSON file under Application.persistentDataPath, written on each change.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, float> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, float> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, float>>(File.ReadAllText(FilePath)) : new Dictionary<string, float>();
                }
                return values;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out float v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out float v) ? v : defaultValue;
        /// <summary>
        /// Ints are stored as floats, so values beyond 2^24 in magnitude can lose precision and
        /// GetInt truncates; Unity keeps ints exactly.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        /// <summary>
        /// Public properties are written along with public fields, while Unity's JsonUtility writes
        /// only serialized fields and no properties; private fields marked SerializeField are left
        /// out in this stub.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Input
    {
        static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// The host presses a virtual button for the next frame.
        /// </summary>
        public static void Press(string buttonName) { pressed.Add(buttonName); }
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        internal static void EndFrame() { pressed.Clear(); }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    /// <summary>
    /// Screen points are world points: there is no display.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        /// <summary>
        /// The ray ignores the camera's own transform: it always starts at z = -10 and points along
        /// +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, pos.y, -10), Vector3.forward);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The scene replaces the current one at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        readonly object value;
        public InputValue(object value) { this.value = value; }
        public T Get<T>() => (T)value;
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            public bool started { get; set; }
        }
    }

    public class Vector2Control
    {
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position { get; } = new Vector2Control();
    }
}

namespace UnityEngine.UIElements
{
    /// <summary>
    /// Imported by some scripts; nothing in it is used.
    /// </summary>
    internal static class Unused { }
}
