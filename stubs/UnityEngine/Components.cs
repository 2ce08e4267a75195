// Stand-in for the Unity engine: the camera, 2D box colliders and audio sources, and the small
// services the scripts call (JsonUtility, Application). No rendering and no sound output.
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>An orthographic camera over a fixed-size screen centred on the camera's x and y.</summary>
    public class Camera : Behaviour
    {
        public const float ScreenWidth = 1280f;
        public const float ScreenHeight = 720f;

        /// <summary>Half the screen's height in world units.</summary>
        public float orthographicSize = 5f;

        /// <summary>The first active camera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in Engine.objects)
                {
                    Camera camera = obj.inScene && obj.activeInHierarchy ? obj.GetComponent<Camera>() : null;
                    if (camera != null) return camera;
                }
                return null;
            }
        }

        float PixelsPerUnit => ScreenHeight / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + ScreenWidth / 2, (position.y - eye.y) * PixelsPerUnit + ScreenHeight / 2, position.z - eye.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - ScreenWidth / 2) / PixelsPerUnit + eye.x, (position.y - ScreenHeight / 2) / PixelsPerUnit + eye.y, position.z + eye.z);
        }
    }

    /// <summary>A box centred on its object, 1×1 unless set.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }

        internal bool Contains(Vector3 point)
        {
            Vector3 a = transform.position;
            return System.Math.Abs(a.x - point.x) <= size.x / 2 && System.Math.Abs(a.y - point.y) <= size.y / 2;
        }
    }

    /// <summary>Plays nothing: it only keeps whether it plays, for the host to print.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>The object's public fields as JSON.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Application
    {
        /// <summary>Settable here; by default the user's local application data folder.</summary>
        public static string persistentDataPath { get; set; } =
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create);

        /// <summary>Ends the host.</summary>
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}
