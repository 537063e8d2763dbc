// Stand-in for the CAD host's solid cylinder (Bentley.Building.Mechanical.ComponentLibrary.Equipment),
// written from the calls in src/Ssst.cs: a solid cone frustum that answers whether a point lies in it.
using System.Collections.Generic;
using Bentley.GeometryNET;
using Bentley.Building.Mechanical.Components;

namespace Bentley.Building.Mechanical.ComponentLibrary.Equipment
{
    /// <summary>
    /// A solid cone frustum of radius r1 at the origin end and r2 at the far end, along +Y from the
    /// origin where no direction is given.
    /// </summary>
    public class SolidCylinder
    {
        private readonly double r1;
        private readonly double r2;
        private readonly double length;
        private readonly DPoint3d origin;
        private readonly DVector3d direction;

        public SolidCylinder(double radius, double length, double x)
            : this(radius, radius, length, x, DPoint3d.FromXYZ(0, 0, 0))
        {
        }

        public SolidCylinder(double r1, double r2, double length, double x, DPoint3d origin)
            : this(r1, r2, length, x, origin, DVector3d.FromXYZ(0, 1, 0))
        {
        }

        /// <summary>
        /// x is taken as the host takes it and not used here.
        /// </summary>
        public SolidCylinder(double r1, double r2, double length, double x, DPoint3d origin, DVector3d direction)
        {
            double norm = System.Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y + direction.Z * direction.Z);
            this.r1 = r1;
            this.r2 = r2;
            this.length = length;
            this.origin = origin;
            this.direction = DVector3d.FromXYZ(direction.X / norm, direction.Y / norm, direction.Z / norm);
        }

        /// <summary>
        /// A list holding the one solid.
        /// </summary>
        public List<ElementHolder> Create3DElements()
        {
            return new List<ElementHolder> { new ElementHolder(Contains) };
        }

        private bool Contains(DPoint3d p)
        {
            double dx = p.X - origin.X, dy = p.Y - origin.Y, dz = p.Z - origin.Z;
            double axial = dx * direction.X + dy * direction.Y + dz * direction.Z;
            if (axial < 0 || axial > length)
            {
                return false;
            }
            double radius = r1 + (r2 - r1) * axial / length;
            return radius >= 0 && dx * dx + dy * dy + dz * dz - axial * axial <= radius * radius;
        }
    }
}
