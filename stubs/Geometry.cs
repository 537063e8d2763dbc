// Stand-in for the CAD host's geometry API (Bentley.GeometryNET), written from the calls in
// src/Ssst.cs: points, vectors, angles and rotation matrices, and nothing more.
using System;

namespace Bentley.GeometryNET
{
    /// <summary>
    /// A point in space, in mm.
    /// </summary>
    public struct DPoint3d
    {
        public double X;
        public double Y;
        public double Z;

        public static DPoint3d FromXYZ(double x, double y, double z)
        {
            return new DPoint3d { X = x, Y = y, Z = z };
        }
    }

    /// <summary>
    /// A direction in space.
    /// </summary>
    public struct DVector3d
    {
        public double X;
        public double Y;
        public double Z;

        public static DVector3d FromXYZ(double x, double y, double z)
        {
            return new DVector3d { X = x, Y = y, Z = z };
        }
    }

    /// <summary>
    /// An angle, read and set in degrees.
    /// </summary>
    public struct Angle
    {
        public double Degrees { get; set; }

        public static Angle FromDegrees(double degrees)
        {
            return new Angle { Degrees = degrees };
        }
    }

    /// <summary>
    /// A 3×3 rotation matrix, stored by rows.
    /// </summary>
    public struct DMatrix3d
    {
        private double[] m;

        /// <summary>
        /// The right-hand rotation by the angle about the axis, which is normalised first.
        /// </summary>
        public static DMatrix3d Rotation(DVector3d axis, Angle angle)
        {
            double length = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            double x = axis.X / length, y = axis.Y / length, z = axis.Z / length;
            double radians = angle.Degrees * Math.PI / 180.0;
            double c = Math.Cos(radians), s = Math.Sin(radians), t = 1 - c;
            return new DMatrix3d
            {
                m = new[]
                {
                    t * x * x + c, t * x * y - s * z, t * x * z + s * y,
                    t * x * y + s * z, t * y * y + c, t * y * z - s * x,
                    t * x * z - s * y, t * y * z + s * x, t * z * z + c,
                }
            };
        }

        /// <summary>
        /// The point turned by this matrix about the origin.
        /// </summary>
        public DPoint3d Multiply(DPoint3d p)
        {
            return DPoint3d.FromXYZ(m[0] * p.X + m[1] * p.Y + m[2] * p.Z, m[3] * p.X + m[4] * p.Y + m[5] * p.Z, m[6] * p.X + m[7] * p.Y + m[8] * p.Z);
        }

        /// <summary>
        /// The point turned back by this matrix (its transpose, as it is a rotation).
        /// </summary>
        public DPoint3d MultiplyTranspose(DPoint3d p)
        {
            return DPoint3d.FromXYZ(m[0] * p.X + m[3] * p.Y + m[6] * p.Z, m[1] * p.X + m[4] * p.Y + m[7] * p.Z, m[2] * p.X + m[5] * p.Y + m[8] * p.Z);
        }
    }
}
