// Stand-in of the Unity engine (not Unity's code): vectors, rotation, colour and the raycast
// against box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Kept as Euler angles in degrees, applied Z, then X, then Y.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 r = q.eulerAngles * (MathF.PI / 180);
            v = new Vector3(v.x * MathF.Cos(r.z) - v.y * MathF.Sin(r.z), v.x * MathF.Sin(r.z) + v.y * MathF.Cos(r.z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(r.x) - v.z * MathF.Sin(r.x), v.y * MathF.Sin(r.x) + v.z * MathF.Cos(r.x));
            return new Vector3(v.x * MathF.Cos(r.y) + v.z * MathF.Sin(r.y), v.y, v.z * MathF.Cos(r.y) - v.x * MathF.Sin(r.y));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color black => new Color(0, 0, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        /// <summary>The nearest box collider in front of the origin, among active objects.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (var go in Engine.AllObjects().Where(g => g.activeInHierarchy))
            {
                var collider = go.GetComponent<Collider>();
                if (collider == null) continue;
                // Every Collider counts as an axis-aligned box centred on the transform's
                // position, with half-sizes taken from localScale; rotation, parents' scale and
                // the collider's own shape are ignored, unlike Unity, which tests the collider's
                // real shape.
                Vector3 c = go.transform.position, s = go.transform.localScale * 0.5f;
                float near = 0, far = float.MaxValue;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { c.x - Math.Abs(s.x), c.y - Math.Abs(s.y), c.z - Math.Abs(s.z) };
                float[] hi = { c.x + Math.Abs(s.x), c.y + Math.Abs(s.y), c.z + Math.Abs(s.z) };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-6f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // The distance is the ray parameter, so it is measured in lengths of the direction
                // vector, and a ray that starts inside a box hits it at 0; Unity normalizes the
                // direction and does not report a collider the ray starts inside.
                if (near <= far && near < hit.distance) hit = new RaycastHit { collider = collider, distance = near };
            }
            return hit.collider != null;
        }
    }
}
