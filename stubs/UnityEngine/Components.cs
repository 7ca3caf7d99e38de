// Stand-in for the Unity engine: sound, sprites, animation, meshes, the camera and debug output,
// as the game's scripts use them. Nothing is drawn and nothing is heard: each keeps the state
// that the scripts set, for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float pitch = 1;

        /// <summary>From Play or PlayDelayed until Stop: a clip has no length here.</summary>
        public bool isPlaying { get; private set; }
        /// <summary>The delay that the last Play or PlayDelayed was given.</summary>
        public float delay { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        public float lastOneShotVolume { get; private set; }

        public void Play() { PlayDelayed(0); }

        public void PlayDelayed(float delay)
        {
            isPlaying = true;
            this.delay = delay;
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
            lastOneShotVolume = volumeScale;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;

        /// <summary>Enabled and inside the main camera's view.</summary>
        public bool isVisible
        {
            get
            {
                Camera camera = Camera.main;
                if (!enabled || camera == null)
                    return false;
                Vector3 offset = transform.position - camera.transform.position;
                return MathF.Abs(offset.x) < Camera.HALF_WIDTH && MathF.Abs(offset.y) < Camera.HALF_HEIGHT;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> _parameters = new Dictionary<string, float>();

        public int GetInteger(string name) { return (int)_parameters.GetValueOrDefault(name); }
        public float GetFloat(string name) { return _parameters.GetValueOrDefault(name); }
        public bool GetBool(string name) { return _parameters.GetValueOrDefault(name) != 0; }
        public void SetInteger(string name, int value) { _parameters[name] = value; }
        public void SetFloat(string name, float value) { _parameters[name] = value; }
        public void SetBool(string name, bool value) { _parameters[name] = value ? 1 : 0; }
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;

        public Mesh mesh { get { return _mesh ?? (_mesh = new Mesh()); } }
    }

    /// <summary>Keeps the arrays it is given; nothing is uploaded or drawn.</summary>
    public class Mesh : Object
    {
        public Vector3[] vertices;
        public Vector3[] normals;
        public int[] triangles;
        public Vector2[] uv;

        public int vertexCount { get { return vertices == null ? 0 : vertices.Length; } }

        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void OptimizeIndexBuffers() { }
    }

    /// <summary>An orthographic view of 32 by 18 units around the camera, on a 1280 by 720 screen.</summary>
    public class Camera : Component
    {
        internal const float HALF_WIDTH = 16;
        internal const float HALF_HEIGHT = 9;
        private const float PIXELS_PER_UNIT = 40;

        /// <summary>The first live, active camera.</summary>
        public static Camera main { get { return Host.Active<Camera>().FirstOrDefault(); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + position.x / PIXELS_PER_UNIT - HALF_WIDTH, centre.y + position.y / PIXELS_PER_UNIT - HALF_HEIGHT, position.z);
        }
    }

    public static class Gizmos
    {
        public static void DrawWireMesh(Mesh mesh, Vector3 position) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";

        public bool isFocused { get; private set; }

        public void ActivateInputField() { isFocused = true; }
        public void Select() { isFocused = true; }
    }
}
