// Stand-in for Unity's engine services and plain components (no engine here): Time, Screen, Application, Debug, assets, camera, animator, physics, scene and video as plain state.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Time.time never advances and deltaTime stays 1/60 here unless code assigns them, whereas
        /// in Unity both are read-only and the engine updates them each frame.
        /// </summary>
        public static float time;
        public static float deltaTime = 1 / 60f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static float dpi = 160;
        public static Resolution currentResolution = new Resolution { width = 1080, height = 1920 };
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// This always gives null here, while Unity's Shader.Find returns the named shader when it
        /// exists.
        /// </summary>
        public static Shader Find(string name) => null;
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public void SetVector(string prop, Vector4 v) { }
    }

    public class Camera : Behaviour { }
    public class AudioListener : Behaviour { }

    public class Animator : Behaviour
    {
        public void SetFloat(string name, float value) { }
    }

    public class Animation : Behaviour
    {
        public void Play() { }
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class CapsuleCollider : Collider { }
    public class Renderer : Component { }
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => new AsyncOperation();
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour { }
}
