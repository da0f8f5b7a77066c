// Stand-in for the engine's runtime services (UnityEngine): time, input, screen, application, saved
// values, logging and attributes, written from what src/ calls. Not the engine; see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { deltaTime = 0; time = 0; timeScale = 1; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    /// <summary>The host sets the pointer, the held button, axes, keys and touches before a Step.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool held, wasHeld, down, up;

        public static Vector3 mousePosition { get; set; }
        public static bool anyKey { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static void SetMouseButton(bool pressed) { held = pressed; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis never set through SetAxis reads 0, whereas Unity throws for an axis its
            // input settings do not define.
            return axisName != null && axes.TryGetValue(axisName, out value) ? value : 0;
        }

        /// <summary>
        /// Only button 0 is tracked, and any other button reads as not held. Unity reports each
        /// mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
        }

        internal static void EndFrame() { wasHeld = held; }

        internal static void Reset()
        {
            axes.Clear();
            held = wasHeld = down = up = false;
            mousePosition = Vector3.zero;
            anyKey = false;
            touches = new Touch[0];
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static int sleepTimeout { get; set; }

        internal static void Reset() { width = 800; height = 600; sleepTimeout = SleepTimeout.SystemSetting; }

        static Screen() { Reset(); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform { get; set; }
        public static int loadedLevel { get; internal set; }
        public static int levelCount { get { return Engine.levelCount; } }

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }

        /// <summary>Loads at the end of the next frame.</summary>
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoadAsync(index); }

        /// <summary>No page hosts the game here: the script is logged.</summary>
        public static void ExternalEval(string script) { Debug.Log("ExternalEval: " + script); }

        internal static void Log(string condition, LogType type)
        {
            Console.WriteLine(type + ": " + condition);
            if (logMessageReceived != null) logMessageReceived(condition, string.Empty, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            platform = RuntimePlatform.LinuxPlayer;
            loadedLevel = 0;
        }
    }

    public class YieldInstruction { }

    public class Coroutine : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>Saved values, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is T typed ? typed : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message, Object context = null) { Application.Log(Text(message), LogType.Log); }
        public static void LogWarning(object message, Object context = null) { Application.Log(Text(message), LogType.Warning); }
        public static void LogError(object message, Object context = null) { Application.Log(Text(message), LogType.Error); }

        public static void LogException(Exception exception, Object context = null)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, LogType.Exception);
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class PropertyAttribute : Attribute { }

    public sealed class HideInInspector : Attribute { }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, and AddComponent here reads no attributes, so no required component
        /// is added. Unity adds the required component alongside.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
