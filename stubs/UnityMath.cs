// Stands in for Unity's math value types: Vector2, Vector3, Quaternion, Color, Rect, and the
// static helpers Mathf and Random, with only the members the game's scripts and the engine
// stand-in need.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>A 2D point or direction. Converts implicitly to and from Vector3.</summary>
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 one
        {
            get { return new Vector2(1f, 1f); }
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y; }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        // A vector too short to have a direction gives zero.
        public Vector2 normalized
        {
            get
            {
                float length = magnitude;
                return length > Vector3.kEpsilon ? this / length : zero;
            }
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (a - b).magnitude;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator -(Vector2 a)
        {
            return new Vector2(-a.x, -a.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static Vector2 operator *(float d, Vector2 a)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static Vector2 operator /(Vector2 a, float d)
        {
            return new Vector2(a.x / d, a.y / d);
        }

        // Equal when the difference is shorter than 1e-5.
        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return (a - b).sqrMagnitude < Vector3.kEpsilonSquared;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        // The z of the 3D vector is dropped.
        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        // The new vector has z = 0.
        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        // Exact, component by component, unlike ==.
        public bool Equals(Vector2 other)
        {
            return x.Equals(other.x) && y.Equals(other.y);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 && Equals((Vector2)other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    /// <summary>A 3D point, direction, scale or set of Euler angles.</summary>
    public struct Vector3 : IEquatable<Vector3>
    {
        // Vectors closer than this count as equal with ==.
        internal const float kEpsilon = 1e-5f;
        internal const float kEpsilonSquared = kEpsilon * kEpsilon;

        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 left
        {
            get { return new Vector3(-1f, 0f, 0f); }
        }

        public static Vector3 right
        {
            get { return new Vector3(1f, 0f, 0f); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0f, 0f, 1f); }
        }

        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        // A vector too short to have a direction gives zero.
        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                return length > kEpsilon ? this / length : zero;
            }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        // t is clamped to [0, 1].
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        // Moves by at most maxDistanceDelta and never overshoots the target.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f)
            {
                return target;
            }
            return current + toTarget / distance * maxDistanceDelta;
        }

        // The angle in degrees from 'from' to 'to', in [-180, 180]: positive when the turn is
        // counterclockwise seen from the tip of axis (for a 2D game, axis is forward).
        public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
        {
            float angle = UnsignedAngle(from, to);
            Vector3 cross = new Vector3(
                from.y * to.z - from.z * to.y,
                from.z * to.x - from.x * to.z,
                from.x * to.y - from.y * to.x);
            float side = axis.x * cross.x + axis.y * cross.y + axis.z * cross.z;
            return side < 0f ? -angle : angle;
        }

        // The angle in degrees between two directions, 0 if either is (almost) zero.
        private static float UnsignedAngle(Vector3 from, Vector3 to)
        {
            double lengths = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
            if (lengths < 1e-15)
            {
                return 0f;
            }
            double dot = (from.x * (double)to.x + from.y * (double)to.y + from.z * (double)to.z) / lengths;
            dot = Math.Max(-1.0, Math.Min(1.0, dot));
            return (float)(Math.Acos(dot) * 180.0 / Math.PI);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return new Vector3(a.x / d, a.y / d, a.z / d);
        }

        // Equal when the difference is shorter than 1e-5.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).sqrMagnitude < kEpsilonSquared;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        // Exact, component by component, unlike ==.
        public bool Equals(Vector3 other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 && Equals((Vector3)other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation as a unit quaternion. Euler angles are in degrees and applied in the order
    /// z, then x, then y (about fixed axes), so q = qy * qx * qz.
    /// </summary>
    public struct Quaternion : IEquatable<Quaternion>
    {
        // Rotations whose dot product is above 1 - this count as the same.
        private const double kDotEpsilon = 1e-6;
        private const double kDegToRad = Math.PI / 180.0;
        private const double kRadToDeg = 180.0 / Math.PI;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * kDegToRad / 2.0;
            double hy = y * kDegToRad / 2.0;
            double hz = z * kDegToRad / 2.0;
            double sx = Math.Sin(hx);
            double cx = Math.Cos(hx);
            double sy = Math.Sin(hy);
            double cy = Math.Cos(hy);
            double sz = Math.Sin(hz);
            double cz = Math.Cos(hz);

            // qx * qz, then qy * (qx * qz), written out.
            double ax = sx * cz;
            double ay = -sx * sz;
            double az = cx * sz;
            double aw = cx * cz;
            return new Quaternion(
                (float)(cy * ax + sy * az),
                (float)(cy * ay + sy * aw),
                (float)(cy * az - sy * ax),
                (float)(cy * aw - sy * ay));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// The Euler angles in degrees, each in [0, 360), such that Euler(eulerAngles) gives
        /// this rotation. Setting it replaces the rotation with Euler(value).
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                double length = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
                if (length < 1e-12)
                {
                    return Vector3.zero;
                }
                double qx = x / length;
                double qy = y / length;
                double qz = z / length;
                double qw = w / length;

                // Entries of the rotation matrix R = Ry * Rx * Rz that the angles are read from.
                double r02 = 2.0 * (qx * qz + qw * qy);
                double r10 = 2.0 * (qx * qy + qw * qz);
                double r11 = 1.0 - 2.0 * (qx * qx + qz * qz);
                double r12 = 2.0 * (qy * qz - qw * qx);
                double r22 = 1.0 - 2.0 * (qx * qx + qy * qy);

                double sinX = Math.Max(-1.0, Math.Min(1.0, -r12));
                double ex = Math.Asin(sinX);
                double ey;
                double ez;
                if (Math.Abs(sinX) < 1.0 - 1e-9)
                {
                    ey = Math.Atan2(r02, r22);
                    ez = Math.Atan2(r10, r11);
                }
                else
                {
                    // Looking straight up or down: y and z turn about the same axis, so all of
                    // it is put in y.
                    double r00 = 1.0 - 2.0 * (qy * qy + qz * qz);
                    double r20 = 2.0 * (qx * qz - qw * qy);
                    ey = Math.Atan2(-r20, r00);
                    ez = 0.0;
                }
                return new Vector3(ToDegrees0To360(ex), ToDegrees0To360(ey), ToDegrees0To360(ez));
            }
            set
            {
                this = Euler(value);
            }
        }

        private static float ToDegrees0To360(double radians)
        {
            double degrees = radians * kRadToDeg % 360.0;
            if (degrees < 0.0)
            {
                degrees += 360.0;
            }
            float result = (float)degrees;
            // A value just under 360 can round up to 360 as a float; -0 is given as 0.
            return result >= 360f || result == 0f ? 0f : result;
        }

        private static double Dot(Quaternion a, Quaternion b)
        {
            return (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;
        }

        // The angle in degrees between two rotations, 0 for (almost) equal ones.
        public static float Angle(Quaternion a, Quaternion b)
        {
            double dot = Math.Min(Math.Abs(Dot(a, b)), 1.0);
            if (dot > 1.0 - kDotEpsilon)
            {
                return 0f;
            }
            return (float)(Math.Acos(dot) * 2.0 * kRadToDeg);
        }

        // Turns 'from' toward 'to' by at most maxDegreesDelta, and gives 'to' itself once it is
        // within that step.
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = Angle(from, to);
            if (angle <= maxDegreesDelta)
            {
                return to;
            }
            return Slerp(from, to, maxDegreesDelta / angle);
        }

        // Interpolates along the shorter way and normalizes; t is clamped to [0, 1].
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            double s = Mathf.Clamp01(t);
            double sign = Dot(a, b) < 0.0 ? -1.0 : 1.0;
            double rx = a.x + (sign * b.x - a.x) * s;
            double ry = a.y + (sign * b.y - a.y) * s;
            double rz = a.z + (sign * b.z - a.z) * s;
            double rw = a.w + (sign * b.w - a.w) * s;
            double length = Math.Sqrt(rx * rx + ry * ry + rz * rz + rw * rw);
            if (length < 1e-12)
            {
                return identity;
            }
            return new Quaternion((float)(rx / length), (float)(ry / length), (float)(rz / length), (float)(rw / length));
        }

        // Spherical interpolation along the shorter way, for t in [0, 1].
        private static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            double dot = Dot(a, b);
            double sign = 1.0;
            if (dot < 0.0)
            {
                sign = -1.0;
                dot = -dot;
            }
            if (dot > 1.0 - kDotEpsilon)
            {
                return Lerp(a, b, t);
            }
            double theta = Math.Acos(Math.Min(dot, 1.0));
            double sinTheta = Math.Sin(theta);
            double wa = Math.Sin((1.0 - t) * theta) / sinTheta;
            double wb = sign * Math.Sin(t * theta) / sinTheta;
            return new Quaternion(
                (float)(wa * a.x + wb * b.x),
                (float)(wa * a.y + wb * b.y),
                (float)(wa * a.z + wb * b.z),
                (float)(wa * a.w + wb * b.w));
        }

        // The rotation that applies rhs first, then lhs.
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        // Rotates the point about the origin.
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double qx = rotation.x;
            double qy = rotation.y;
            double qz = rotation.z;
            double qw = rotation.w;
            double px = point.x;
            double py = point.y;
            double pz = point.z;

            // t = 2 * (q.xyz x p); result = p + w * t + q.xyz x t
            double tx = 2.0 * (qy * pz - qz * py);
            double ty = 2.0 * (qz * px - qx * pz);
            double tz = 2.0 * (qx * py - qy * px);
            return new Vector3(
                (float)(px + qw * tx + (qy * tz - qz * ty)),
                (float)(py + qw * ty + (qz * tx - qx * tz)),
                (float)(pz + qw * tz + (qx * ty - qy * tx)));
        }

        // The same rotation (within about 0.16 degrees), as Unity compares them.
        public static bool operator ==(Quaternion a, Quaternion b)
        {
            return Dot(a, b) > 1.0 - kDotEpsilon;
        }

        public static bool operator !=(Quaternion a, Quaternion b)
        {
            return !(a == b);
        }

        // Exact, component by component, unlike ==.
        public bool Equals(Quaternion other)
        {
            return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w);
        }

        public override bool Equals(object other)
        {
            return other is Quaternion && Equals((Quaternion)other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z, w);
        }
    }

    /// <summary>A colour with red, green, blue and alpha in [0, 1].</summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        // Opaque: alpha is 1.
        public Color(float r, float g, float b)
            : this(r, g, b, 1f)
        {
        }
    }

    /// <summary>A rectangle given by its corner (x, y) and its size.</summary>
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; set; }

        public float y { get; set; }

        public float width { get; set; }

        public float height { get; set; }

        // (width, height).
        public Vector2 size
        {
            get { return new Vector2(width, height); }
            set
            {
                width = value.x;
                height = value.y;
            }
        }
    }

    /// <summary>Float math helpers.</summary>
    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }
            return value > max ? max : value;
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }

        // t is clamped to [0, 1].
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }
    }

    /// <summary>
    /// Random numbers from one generator with a fixed seed, so a run can be repeated.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random generator = new System.Random(12345);

        // An int from min up to but not including max; min itself when the two are equal. With
        // min above max the excluded end is still max: the result is in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
            {
                return generator.Next(minInclusive, maxExclusive);
            }
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            return (int)(generator.NextInt64(maxExclusive, minInclusive) + 1);
        }
    }
}
