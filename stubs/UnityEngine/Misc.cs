// Stand-in for the Unity engine: Application, SystemInfo, Screen, Debug and the device services that hold values and do nothing.
using System;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, ChineseSimplified = 40, ChineseTraditional = 41 }
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;
        /// <summary>
        /// Always English here, where Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        /// <summary>
        /// Always Android here, where Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Engine.Quit();
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Engine.DeviceId;
        public static string operatingSystem => "Android OS (stand-in)";
        public static string deviceModel => "stand-in";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string graphicsDeviceName => "none";
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, where Unity reports the current screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public enum AndroidActivityIndicatorStyle { Large, Inversed, Small }
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
        public static void StopActivityIndicator() { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get
            {
                var all = Array.FindAll(Object.FindObjectsOfType(typeof(Camera)), c => ((Camera)c).enabled);
                // Falls back to any enabled camera when none is tagged MainCamera; Unity returns
                // null then.
                return (Camera)(Array.Find(all, c => ((Camera)c).tag == "MainCamera") ?? all.FirstOrDefault());
            }
        }
        float Unit => 2f * orthographicSize / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
        }
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public abstract class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class ParticleSystemRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }
        /// <summary>
        /// Always false, and Play and Stop do nothing, so no clip is ever heard or counts as
        /// playing, unlike Unity.
        /// </summary>
        public bool isPlaying => false;
        public void Play() { }
        public void Stop() { }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        /// <summary>
        /// No Java is reached: each getter and call returns an empty string, an empty array, a new
        /// blank object or the type's default, where Unity calls into the Android runtime.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) => Blank<T>();
        public void Call(string methodName, params object[] args) { }
        public T Get<T>(string fieldName) => Blank<T>();
        public T GetStatic<T>(string fieldName) => Blank<T>();
        public T CallStatic<T>(string methodName, params object[] args) => Blank<T>();
        public void Dispose() { }
        static T Blank<T>()
        {
            var t = typeof(T);
            if (t == typeof(string)) return (T)(object)"";
            if (t.IsArray) return (T)(object)Array.CreateInstance(t.GetElementType(), 0);
            if (t == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("");
            return default;
        }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
    }
}
