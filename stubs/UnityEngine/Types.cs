// A stand-in of the Unity engine, not Unity: only the members that src/, the start and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        internal float this[int i] => i == 0 ? x : i == 1 ? y : z;

        public void Normalize() => this = this * (1 / magnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator *(float f, Vector3 a) => a * f;
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Quaternion
    {
        internal Vector3 euler;
    }

    public record struct Color(float r, float g, float b)
    {
        public static Color blue => new Color(0, 0, 1);
        public static Color white => new Color(1, 1, 1);
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class PhysicMaterial
    {
        public float staticFriction = .6f, dynamicFriction = .6f;
    }

    public class Collider : Component
    {
        public PhysicMaterial material = new PhysicMaterial();
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public record struct Ray(Vector3 origin, Vector3 direction);

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            GameObject.scene.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>
        /// The screen point is ignored: the ray always leaves along the camera's forward, whereas
        /// Unity casts through the given point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public static class Physics
    {
        // The nearest collider box hit ahead of the ray's origin, not one that holds it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (var g in GameObject.scene.Where(g => g.activeSelf && g.GetComponent<Collider>() != null))
            {
                // Colliders are taken as axis-aligned boxes from position and scale, whereas Unity
                // tests each collider's real shape and rotation.
                Vector3 o = ray.origin, d = ray.direction, c = g.transform.position, half = g.transform.localScale * .5f;
                float near = float.MinValue, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float a = (c[i] - half[i] - o[i]) / d[i], b = (c[i] + half[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near > 0 && near <= far && near < best)
                {
                    best = near;
                    hitInfo.point = o + d * near;
                }
            }
            return best < float.MaxValue;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool leftDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && leftDown;

        public static void Click(Vector3 position)
        {
            mousePosition = position;
            leftDown = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float radius = .5f;
        public Vector3 destination { get => target ?? transform.position; set => target = value; }
    }

    public class NavMeshObstacle : Behaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        static string active;
        public static Scene GetActiveScene() => new Scene(active);

        public static void LoadScene(string sceneName)
        {
            // Loading here only destroys every object at once and builds nothing; Unity loads the
            // scene's own objects and finishes on the next frame.
            foreach (var g in GameObject.scene.ToArray()) Object.Destroy(g);
            active = sceneName;
        }
    }
}
