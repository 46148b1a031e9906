// Stand-in for the rest of Unity that the game touches: Debug, PlayerPrefs, Application, assets, components, attributes,
// and the Android bridge (the Android side is not here: each call is logged and answers the default value).
using System.Collections.Generic;
using System.IO;
using System;
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary and are gone when the process ends; Unity keeps
        /// PlayerPrefs on disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? v as string : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Application
    {
        /// <summary>
        /// This is a settable field under the system temp folder here; in Unity it is a read-only
        /// property naming a per-application folder.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-persistent");
        public static string dataPath = AppContext.BaseDirectory;
        public static bool isPlaying = true;

        /// <summary>
        /// The process keeps running and only isPlaying turns false, where Unity's player would
        /// shut down.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            isPlaying = false;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>A texture keeps its size and bytes; nothing is drawn.</summary>
    public class Texture2D : Texture
    {
        public byte[] data;

        public Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Reads the size from a PNG or JPEG header; false for other bytes.</summary>
        public bool LoadImage(byte[] bytes)
        {
            // Nothing is decoded here: the bytes are only kept in data. Unity's LoadImage replaces
            // the texture's pixels with the decoded image.
            data = bytes;
            if (bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
                return true;
            }
            for (int i = 2; bytes.Length > 3 && bytes[0] == 0xFF && bytes[1] == 0xD8 && i + 9 < bytes.Length; )
            {
                int marker = bytes[i + 1];
                int length = bytes[i + 2] << 8 | bytes[i + 3];
                if (bytes[i] == 0xFF && marker >= 0xC0 && marker <= 0xC3)
                {
                    height = bytes[i + 5] << 8 | bytes[i + 6];
                    width = bytes[i + 7] << 8 | bytes[i + 8];
                    return true;
                }
                i += 2 + length;
            }
            return false;
        }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float gravityModifier;
        public float startSpeed = 5f;
    }

    /// <summary>The Android side is not here: each call is logged and answers the default value.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("[Android] new " + className + "(" + string.Join(", ", args) + ")");
        }

        protected AndroidJavaObject(string className, bool quiet)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[Android] " + className + "." + fieldName);
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
