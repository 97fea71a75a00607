// A plain stand-in for the Unity engine, which is not rebuilt here: vectors, bounds and the
// components that the scripts use.
namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new(0, 0);
        public static Vector2 up => new(0, 1);
        public static Vector2 down => new(0, -1);

        public Vector2 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y);
                return length > 0 ? new(x / length, y / length) : zero;
            }
        }

        public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public record struct Vector3(float x, float y, float z)
    {
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        // t is clamped to 0..1.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public record struct Bounds(Vector3 size);

    public class Camera : Behaviour
    {
        public int pixelWidth;
        // The first camera tagged MainCamera in the current scene.
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        public Vector2 offset;
        public override Bounds bounds => new(size);
    }

    // The host delivers a collision with other through GameObject.SendMessage.
    public class Collision2D(GameObject other)
    {
        public GameObject gameObject => other;
        public Transform transform => other.transform;
        public Collider2D collider => other.GetComponent<Collider2D>();
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        // There is no sound device to play on.
        public void PlayOneShot(AudioClip clip) { }
    }

    // Clips and sprites are named blank placeholders.
    public class AudioClip : Object { }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
