// Stand-in for UnityEngine.Quaternion (Unity engine): a rotation, built from an angle and axis, with the math the Transform needs.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        /// <summary>
        /// Internal here, so scripts cannot read or set the components, unlike Unity's public x, y,
        /// z and w.
        /// </summary>
        internal float x;
        internal float y;
        internal float z;
        internal float w;

        internal Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float mag = MathF.Sqrt(axis.sqrMagnitude);
            if (mag < 1e-6f) return identity;
            float half = angle * Mathf.Deg2Rad * 0.5f;
            float s = MathF.Sin(half) / mag;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        // Unity's order: z degrees around z, then x around x, then y around y (all in world axes).
        internal static Quaternion Euler(float x, float y, float z)
        {
            Quaternion qx = AngleAxis(x, new Vector3(1f, 0f, 0f));
            Quaternion qy = AngleAxis(y, new Vector3(0f, 1f, 0f));
            Quaternion qz = AngleAxis(z, new Vector3(0f, 0f, 1f));
            return Multiply(Multiply(qy, qx), qz);
        }

        internal static Quaternion Multiply(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            float x2 = q.x * 2f, y2 = q.y * 2f, z2 = q.z * 2f;
            float xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
            float xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
            float wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
            return new Vector3(
                (1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
                (xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
                (xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n < 1e-12f) return identity;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }

        // Euler angles in degrees, each in 0..360, for the rotation Ry * Rx * Rz (Unity's convention).
        internal Vector3 ToEuler()
        {
            float n = x * x + y * y + z * z + w * w;
            float s = n > 0f ? 2f / n : 0f;
            float m00 = 1f - s * (y * y + z * z);
            float m02 = s * (x * z + w * y);
            float m10 = s * (x * y + w * z);
            float m11 = 1f - s * (x * x + z * z);
            float m12 = s * (y * z - w * x);
            float m20 = s * (x * z - w * y);
            float m22 = 1f - s * (x * x + y * y);

            float sinX = Math.Clamp(-m12, -1f, 1f);
            float ax, ay, az;
            if (MathF.Abs(sinX) > 0.99999f)
            {
                // Looking straight up or down: y and z turn about the same axis, so z is taken as 0.
                ax = MathF.Asin(sinX);
                ay = MathF.Atan2(-m20, m00);
                az = 0f;
            }
            else
            {
                ax = MathF.Asin(sinX);
                ay = MathF.Atan2(m02, m22);
                az = MathF.Atan2(m10, m11);
            }
            return new Vector3(To360(ax * Mathf.Rad2Deg), To360(ay * Mathf.Rad2Deg), To360(az * Mathf.Rad2Deg));
        }

        static float To360(float degrees)
        {
            float d = degrees % 360f;
            if (d < 0f) d += 360f;
            if (d >= 360f) d -= 360f;
            return d + 0f;
        }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
    }
}
