// Stand-in for the engine's rotation (not the engine's code): plain quaternion arithmetic.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>Rotation by angles in degrees about Z, then X, then Y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            float rad = MathF.PI / 180f;
            Quaternion qx = axis(1, 0, 0, x * rad), qy = axis(0, 1, 0, y * rad), qz = axis(0, 0, 1, z * rad);
            return qy * qx * qz;
        }

        /// <summary>Rotation whose forward axis points along forward (the up hint is not used by the stand-in).</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            float yaw = MathF.Atan2(f.x, f.z) * 180f / MathF.PI;
            float pitch = -MathF.Asin(Math.Clamp(f.y, -1f, 1f)) * 180f / MathF.PI;
            return Euler(pitch, yaw, 0);
        }

        private static Quaternion axis(float ax, float ay, float az, float angle)
        {
            float s = MathF.Sin(angle / 2);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(angle / 2));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
    }
}
