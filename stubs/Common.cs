// Stand-in for the CAD host's component library (the base class of four-port piping components,
// its symbology call and the symbology enum), written from the calls in src/Ssst.cs. The host's
// drawing of end preparations, levels and colours is not rebuilt.
using System.Collections.Generic;
using Bentley.GeometryNET;
using Bentley.Building.Mechanical.Components;

namespace Bentley.OpenPlant.Modeler.Api
{
    /// <summary>
    /// Where the host takes an element's symbology from.
    /// </summary>
    public enum BMSymbolBasisType
    {
        BySymbology,
    }
}

namespace Bentley.Building.Mechanical.ComponentLibrary.Common.DrawGeometry
{
    /// <summary>
    /// The host's levels and colours, not rebuilt.
    /// </summary>
    public static class BaseGeometry
    {
        /// <summary>
        /// Changes nothing: the host would set levels and colours by element type here.
        /// </summary>
        public static void SetSymbologyForElementTypes(List<ElementHolder> elements, int level, int color, Bentley.OpenPlant.Modeler.Api.BMSymbolBasisType basis, ComponentInstance instance)
        {
        }
    }
}

namespace Bentley.Building.Mechanical.ComponentLibrary.Common
{
    /// <summary>
    /// The base of a piping component with a main, a run, a branch and a branch-run port. The host
    /// hands in the instance, then calls Create3DElements.
    /// </summary>
    public class FourPortPipingComponent
    {
        protected List<ElementHolder> elements = new List<ElementHolder>();
        protected BMApplication _app;
        protected double insulationThickness;
        protected double _mainLength;
        protected double _runLength;
        protected double _branchLength;
        protected Angle _runAngle;
        protected Angle _branchAngle;
        protected Angle _branchRunAngle;
        protected bool coplanar;
        protected Port mainPort;
        protected Port runPort;
        protected Port branchPort;
        protected Port branchRunPort;
        protected ComponentInstance _bmECObject;

        /// <summary>
        /// The host hands in the catalogue instance before it calls anything.
        /// </summary>
        public void SetInstance(ComponentInstance instance)
        {
            _bmECObject = instance;
        }

        public Port MainPort => mainPort;
        public Port RunPort => runPort;
        public Port BranchPort => branchPort;
        public Port BranchRunPort => branchRunPort;

        /// <summary>
        /// The center point that the component recorded.
        /// </summary>
        public DPoint3d CenterPoint { get; private set; }

        /// <summary>
        /// Reads the insulation thickness and makes the four ports.
        /// </summary>
        public virtual void Setup()
        {
            insulationThickness = _bmECObject.GetDoubleValueInMM("INSULATION_THICKNESS");
            mainPort = new Port();
            runPort = new Port();
            branchPort = new Port();
            branchRunPort = new Port();
        }

        public virtual List<ElementHolder> Create3DElements()
        {
            return elements;
        }

        /// <summary>
        /// Places the main port at the origin and the others at their length from the center
        /// (_mainLength, 0, 0) along +X, turned about +Y by their angle.
        /// </summary>
        protected void portsinitialization()
        {
            DPoint3d center = DPoint3d.FromXYZ(_mainLength, 0, 0);
            mainPort.LocationInMM = DPoint3d.FromXYZ(0, 0, 0);
            runPort.LocationInMM = PortLocation(center, _runLength, _runAngle);
            branchPort.LocationInMM = PortLocation(center, _branchLength, _branchAngle);
            branchRunPort.LocationInMM = PortLocation(center, _branchLength, _branchRunAngle);
        }

        private static DPoint3d PortLocation(DPoint3d center, double length, Angle angle)
        {
            DPoint3d p = DMatrix3d.Rotation(DVector3d.FromXYZ(0, 1, 0), angle).Multiply(DPoint3d.FromXYZ(length, 0, 0));
            return DPoint3d.FromXYZ(center.X + p.X, center.Y + p.Y, center.Z + p.Z);
        }

        protected void AddCenterPoint(DPoint3d point)
        {
            CenterPoint = point;
        }

        /// <summary>
        /// The host's fitting of female end preparations, not rebuilt: the elements stay as they are.
        /// </summary>
        protected void AdjustGeometryForFemaleEndPreps(Port port)
        {
        }

        /// <summary>
        /// The host's drawing of end preparations, not rebuilt: the elements stay as they are.
        /// </summary>
        protected void CreateEndPreps()
        {
        }
    }
}
