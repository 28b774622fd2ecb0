// Stand-in for the Unity engine: vectors, rotations and the few math helpers the scripts call.
// The arithmetic is handed on to System.Numerics. Not Unity's code.
using System;
using SN = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => From(a.N * d);

        public static float Distance(Vector3 a, Vector3 b) => SN.Vector3.Distance(a.N, b.N);

        /// <summary>Moves at most maxDistanceDelta toward target, never past it.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + (target - current) * (maxDistanceDelta / distance);
        }

        internal SN.Vector3 N => new SN.Vector3(x, y, z);
        internal static Vector3 From(SN.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    /// <summary>A rotation; Unity's axes: y up, z forward, angles in degrees.</summary>
    public struct Quaternion
    {
        SN.Quaternion q;

        Quaternion(SN.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(SN.Quaternion.Identity);

        /// <summary>Turns about z, then x, then y, as Unity does.</summary>
        internal static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(SN.Quaternion.CreateFromYawPitchRoll(Rad(y), Rad(x), Rad(z)));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// <summary>The rotation whose forward is the given direction and whose up leans to upwards.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            var z = SN.Vector3.Normalize(forward.N);
            // A zero forward gives identity here without any message, while Unity also logs that
            // the look rotation viewing vector is zero.
            if (float.IsNaN(z.X)) return identity;
            var x = SN.Vector3.Cross(upwards.N, z);
            if (x.LengthSquared() < 1e-12f) x = SN.Vector3.Cross(SN.Vector3.UnitZ, z);
            x = SN.Vector3.Normalize(x);
            var y = SN.Vector3.Cross(z, x);
            return new Quaternion(SN.Quaternion.CreateFromRotationMatrix(new SN.Matrix4x4(
                x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(SN.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));

        internal Vector3 Rotate(Vector3 v) => Vector3.From(SN.Vector3.Transform(v.N, q));
        internal Quaternion Times(Quaternion other) => new Quaternion(SN.Quaternion.Normalize(q * other.q));
        internal Quaternion Inverse() => new Quaternion(SN.Quaternion.Inverse(q));

        static float Rad(float degrees) => degrees * MathF.PI / 180;
    }

    public static class Mathf
    {
        public static float Ceil(float f) => MathF.Ceiling(f);
    }

    public struct Color
    {
        /// <summary>
        /// Red, green and blue only: this stub's Color has no alpha field, unlike Unity's Color,
        /// which has a and gives these named colors an alpha of 1.
        /// </summary>
        public float r, g, b;

        Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);

        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, where Screen.width and Screen.height
        /// give the current size of the game's window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }
}
