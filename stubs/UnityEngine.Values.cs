// Stand-in for the UnityEngine engine, part 3: the value types, math helpers, enums and attributes
// that the scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// a + b * scale.
        /// </summary>
        internal static Vector3 Add(Vector3 a, Vector3 b, float scale)
        {
            return new Vector3(a.x + b.x * scale, a.y + b.y * scale, a.z + b.z * scale);
        }

        /// <summary>
        /// t is not clamped here, unlike Unity's Vector3.Lerp, which clamps it to 0..1, so t = 2
        /// goes past to by the whole distance again.
        /// </summary>
        internal static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return Add(from, Add(to, from, -1), t);
        }
    }

    public struct Quaternion
    {
        public float x;
        internal float y;
        internal float z;
        internal float w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

        /// <summary>
        /// Degrees, applied about z, then x, then y, as Unity does.
        /// </summary>
        internal static Quaternion Euler(Vector3 degrees)
        {
            return Multiply(Multiply(About(0, 1, 0, degrees.y), About(1, 0, 0, degrees.x)), About(0, 0, 1, degrees.z));
        }

        private static Quaternion About(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Math.PI / 360;
            float s = (float) Math.Sin(half);
            return new Quaternion { x = ax * s, y = ay * s, z = az * s, w = (float) Math.Cos(half) };
        }

        internal static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion
            {
                w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z,
                x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w
            };
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// Only the alpha is kept: nothing is drawn in colour.
    /// </summary>
    public struct Color
    {
        public float a;

        internal static Color white { get { return new Color { a = 1 }; } }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Floor(float f)
        {
            return (float) Math.Floor(f);
        }

        /// <summary>
        /// t is clamped to 0..1.
        /// </summary>
        public static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * Math.Max(0, Math.Min(1, t));
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// From min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Only the keys the scripts use are listed, and they are numbered from 0. In Unity, for
    /// example, Alpha1 is 49, so casting a KeyCode to a number gives other values here.
    /// </summary>
    public enum KeyCode
    {
        Alpha1,
        Alpha2,
        Alpha7,
        Alpha8,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    public enum WrapMode
    {
        Loop,
        ClampForever
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum TextureFormat
    {
        RGB24
    }
}
