// Stand-in for the CAD host's component API (Bentley.Building.Mechanical.Components), written
// from the calls in src/Ssst.cs: elements, ports, the application's transform and line calls, and
// the catalogue instance that the host hands in. The host's drawing itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.GeometryNET;

namespace Bentley.Building.Mechanical.Components
{
    /// <summary>
    /// How the host draws an element. Elements never typed keep the first member.
    /// </summary>
    public enum BMdGraphicsType
    {
        Default,
        Insulation,
        CenterLine,
    }

    /// <summary>
    /// One element the host would draw: a solid that answers whether a point lies in it, or a line
    /// between two end points.
    /// </summary>
    public class ElementHolder
    {
        private readonly Func<DPoint3d, bool> contains;

        /// <summary>
        /// A solid made of the points that the test accepts.
        /// </summary>
        internal ElementHolder(Func<DPoint3d, bool> contains)
        {
            this.contains = contains;
        }

        /// <summary>
        /// A line from start to end.
        /// </summary>
        internal ElementHolder(DPoint3d start, DPoint3d end)
        {
            StartPoint = start;
            EndPoint = end;
        }

        public int LineWeight { get; set; }
        public int LineStyle { get; set; }
        public BMdGraphicsType GraphicsType { get; private set; }
        public bool IsSolid => contains != null;
        public DPoint3d StartPoint { get; }
        public DPoint3d EndPoint { get; }

        /// <summary>
        /// Whether the point lies in this solid; a line holds no points.
        /// </summary>
        public bool Contains(DPoint3d point)
        {
            return IsSolid && contains(point);
        }

        public void SetGraphicsType(BMdGraphicsType type, bool flag)
        {
            GraphicsType = type;
        }

        /// <summary>
        /// A copy rotated about the origin by the matrix and then moved by the offset.
        /// </summary>
        internal ElementHolder Transformed(DMatrix3d rotation, DPoint3d offset)
        {
            ElementHolder copy;
            if (IsSolid)
            {
                copy = new ElementHolder(p => contains(rotation.MultiplyTranspose(DPoint3d.FromXYZ(p.X - offset.X, p.Y - offset.Y, p.Z - offset.Z))));
            }
            else
            {
                copy = new ElementHolder(Move(rotation.Multiply(StartPoint), offset), Move(rotation.Multiply(EndPoint), offset));
            }
            copy.GraphicsType = GraphicsType;
            copy.LineWeight = LineWeight;
            copy.LineStyle = LineStyle;
            return copy;
        }

        private static DPoint3d Move(DPoint3d p, DPoint3d offset)
        {
            return DPoint3d.FromXYZ(p.X + offset.X, p.Y + offset.Y, p.Z + offset.Z);
        }
    }

    /// <summary>
    /// A connection point of the component.
    /// </summary>
    public class Port
    {
        public DPoint3d LocationInMM { get; set; }
    }

    /// <summary>
    /// The host's application calls that the component uses.
    /// </summary>
    public class BMApplication
    {
        /// <summary>
        /// New elements, each rotated about the origin and then moved; the given ones stay as they were.
        /// </summary>
        public List<ElementHolder> TranslateElement(List<ElementHolder> elements, DMatrix3d rotation, DPoint3d offset)
        {
            return elements.Select(e => e.Transformed(rotation, offset)).ToList();
        }

        public ElementHolder CreateLineElement(DPoint3d start, DPoint3d end)
        {
            return new ElementHolder(start, end);
        }
    }

    /// <summary>
    /// One property value of an instance.
    /// </summary>
    public class PropertyValue
    {
        public string StringValue { get; set; }
        public double DoubleValue { get; set; }
    }

    /// <summary>
    /// The named property values of an instance. IsReadOnly is a flag the host sets; it is not
    /// enforced here.
    /// </summary>
    public class PropertySet
    {
        private readonly Dictionary<string, PropertyValue> values = new Dictionary<string, PropertyValue>();

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The value of the property, created empty when first named.
        /// </summary>
        public PropertyValue this[string name]
        {
            get
            {
                if (!values.TryGetValue(name, out PropertyValue value))
                {
                    value = new PropertyValue();
                    values[name] = value;
                }
                return value;
            }
        }
    }

    /// <summary>
    /// The catalogue instance that the host hands to a component: named property values, lengths
    /// in mm, and the instances of its ports.
    /// </summary>
    public class ComponentInstance
    {
        public PropertySet Instance { get; } = new PropertySet();
        public List<ComponentInstance> Ports { get; } = new List<ComponentInstance>();

        public double GetDoubleValueInMM(string name)
        {
            return Instance[name].DoubleValue;
        }

        public void SetDoubleValueFromMM(string name, double value)
        {
            Instance[name].DoubleValue = value;
        }

        public double GetUnitlessDoubleValue(string name)
        {
            return Instance[name].DoubleValue;
        }

        public void SetUnitlessDoubleValue(string name, double value)
        {
            Instance[name].DoubleValue = value;
        }

        public string GetStringValue(string name)
        {
            return Instance[name].StringValue;
        }

        public void SetStringValue(string name, string value)
        {
            Instance[name].StringValue = value;
        }
    }
}
