// A plain stand-in of the Unity engine, written for running the game's scripts here.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees, applied about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * MathF.PI / 360;
            return new Quaternion(ax * MathF.Sin(half), ay * MathF.Sin(half), az * MathF.Sin(half), MathF.Cos(half));
        }

        // Degrees that Euler turns back into this rotation.
        public Vector3 eulerAngles => new Vector3(
            MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)),
            MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)),
            MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))) * (180 / MathF.PI);

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // A zero quaternion, as the scripts build, leaves the vector as it is.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(axis, v) * 2;
            return v + t * q.w + Vector3.Cross(axis, t);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;

        // Each frame here is one physics step.
        public static float deltaTime => fixedDeltaTime;
    }

    /// <summary>
    /// Only five keys exist here, so Enum.Parse rejects any other key name, unlike Unity's KeyCode,
    /// which has many more.
    /// </summary>
    public enum KeyCode { W, S, A, D, Space }

    public enum ForceMode { Force, Impulse }

    public static class Input
    {
        /// <summary>
        /// Only held keys count here; Unity's anyKey also counts mouse buttons.
        /// </summary>
        public static bool anyKey => Engine.keys.Count > 0;

        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }
}
