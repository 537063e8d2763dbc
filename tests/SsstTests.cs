/*
 * Builds one fixed tee instance, hands it to a new Ssst and checks what comes back against fixed
 * expected numbers: sizes and port locations after Setup, report properties written into the
 * instance, and the solids and center lines from Create3DElements. Each test starts from a fresh
 * instance from NewInstance and a fresh tee from NewTee, then changes a single value to reach its
 * case. Points on the branch leg are built by OnBranchLeg from the shared Center and the 87° sine
 * and cosine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Bentley.GeometryNET;
using Bentley.Building.Mechanical.Components;
using Xunit;

namespace SYLEBEX.Tests
{
    /// <summary>
    /// Drives Ssst as the host does: a new component, the instance handed in, then Create3DElements
    /// (or Setup where only sizing is checked). OD 60, wall 4, lengths 100 / 100 / 150.
    /// </summary>
    public class SsstTests
    {
        /// <summary>
        /// The center the tests expect, with the cosine and sine of 87°. Through the stub's turn
        /// about +Y, a leg of length L at 87° ends at (Center.X + L·cos87, 0, −L·sin87).
        /// </summary>
        private static readonly DPoint3d Center = DPoint3d.FromXYZ(142.1, 0, 0);
        private static readonly double Cos87 = Math.Cos(87 * Math.PI / 180);
        private static readonly double Sin87 = Math.Sin(87 * Math.PI / 180);

        private static ComponentInstance NewInstance()
        {
            var instance = new ComponentInstance();
            instance.SetDoubleValueFromMM("DESIGN_LENGTH_CENTER_TO_OUTLET_END", 100);
            instance.SetDoubleValueFromMM("DESIGN_LENGTH_CENTER_TO_RUN_END", 100);
            instance.SetDoubleValueFromMM("DESIGN_LENGTH_CENTER_TO_BRANCH_END", 150);
            instance.SetDoubleValueFromMM("OUTSIDE_DIAMETER", 60);
            instance.SetDoubleValueFromMM("WALL_THICKNESS", 4);
            instance.SetDoubleValueFromMM("INSULATION_THICKNESS", 10);
            instance.SetDoubleValueFromMM("G_guandaowaijing", 0.06);
            instance.SetStringValue("LINENUMBER", "L-1");
            instance.SetStringValue("SPECIFICATION", "A1");
            instance.SetStringValue("INSULATION", "WOOL");
            instance.SetStringValue("G_gerezhi", "MELSANOR_baowen");
            // END_PREPARATION belongs on the port instance at index 0; the female-end test changes
            // it there.
            instance.Ports.Add(new ComponentInstance());
            instance.Ports[0].SetStringValue("END_PREPARATION", "BUTT_WELD");
            return instance;
        }

        private static Ssst NewTee(ComponentInstance instance)
        {
            var tee = new Ssst();
            tee.SetInstance(instance);
            return tee;
        }

        /// <summary>
        /// The point at the distance along the branch port's leg from the center, moved off its axis
        /// by offset along Y.
        /// </summary>
        private static DPoint3d OnBranchLeg(double distance, double offset)
        {
            // A negative Z puts the point on the branch port's side. The branch-run port mirrors
            // it at +Z.
            return DPoint3d.FromXYZ(Center.X + distance * Cos87, offset, -distance * Sin87);
        }

        private static void AssertPoint(DPoint3d expected, DPoint3d actual)
        {
            // The precision of 2 rounds both values to two decimals before comparing them.
            Assert.Equal(expected.X, actual.X, 2);
            Assert.Equal(expected.Y, actual.Y, 2);
            Assert.Equal(expected.Z, actual.Z, 2);
        }

        [Fact]
        public void SetupSizesTheTeeAndPlacesThePorts()
        {
            Ssst tee = NewTee(NewInstance());
            tee.Setup();

            Assert.Equal(64, tee.Rt2, 2);
            Assert.Equal(58.24, tee.Rta, 2);
            Assert.Equal(72.32, tee.Rt1a, 2);
            Assert.Equal(58.59, tee.H2, 2);
            Assert.Equal(25.11, tee.H3, 2);
            Assert.Equal(7.44, tee.H4, 2);
            AssertPoint(DPoint3d.FromXYZ(0, 0, 0), tee.MainPort.LocationInMM);
            // The run port lies on +X at 143.92 from the center, so its X is 286.02.
            AssertPoint(DPoint3d.FromXYZ(142.1 + 143.92, 0, 0), tee.RunPort.LocationInMM);
            AssertPoint(OnBranchLeg(177.74, 0), tee.BranchPort.LocationInMM);
            // The branch-run port has the branch port's distance but the opposite Z, which is a
            // turn of −87° about +Y.
            AssertPoint(DPoint3d.FromXYZ(Center.X + 177.74 * Cos87, 0, 177.74 * Sin87), tee.BranchRunPort.LocationInMM);
        }

        [Fact]
        public void SetupWritesTheReportProperties()
        {
            ComponentInstance instance = NewInstance();
            // Create3DElements is called here, yet the properties are still checked on the
            // instance that was handed in.
            NewTee(instance).Create3DElements();

            Assert.Equal("L-1", instance.GetStringValue("C_guandaobianhao"));
            Assert.Equal("A1", instance.GetStringValue("C_guandaodengji"));
            Assert.Equal("WOOL", instance.GetStringValue("C_baowencailiao"));
            Assert.Equal(10, instance.GetUnitlessDoubleValue("G_houdu"));
            Assert.Equal(286.02, instance.GetUnitlessDoubleValue("G_dangliangchangdu"), 2);
            // The tolerance of one decimal absorbs any rounding in the reported text.
            Assert.Equal(Math.PI * (0.06 + 21 + 0.0082) * 286.02, Reported(instance, "G_mianji", "(m2)"), 1);
            Assert.Equal(Math.PI * (0.06 + 10.33) * 10.33 * 286.02, Reported(instance, "G_tiji", "(m3)"), 1);
            // NewInstance sets "MELSANOR_baowen", and the component replaces it with its letter
            // code.
            Assert.Equal("H", instance.GetStringValue("G_gerezhi"));
            Assert.Equal(300, instance.GetDoubleValueInMM("LENGTH"));
        }

        private static double Reported(ComponentInstance instance, string name, string unit)
        {
            string text = instance.GetStringValue(name);
            Assert.EndsWith(unit, text);
            // The number before the unit is parsed in the current culture. So "12.5(m2)" with unit
            // "(m2)" gives 12.5 where the culture's decimal mark is a dot.
            return double.Parse(text.Substring(0, text.Length - unit.Length), CultureInfo.CurrentCulture);
        }

        [Fact]
        public void CreatesTheInsulationAndThePipeWallWithOpenBores()
        {
            List<ElementHolder> elements = NewTee(NewInstance()).Create3DElements();

            // Two solids (insulation, then pipe) come first, followed by four center lines.
            Assert.Equal(6, elements.Count);
            ElementHolder insulation = elements[0], pipe = elements[1];
            Assert.True(insulation.IsSolid);
            Assert.Equal(BMdGraphicsType.Insulation, insulation.GraphicsType);
            Assert.True(pipe.IsSolid);
            Assert.Equal(BMdGraphicsType.Default, pipe.GraphicsType);
            // A point 70 along the branch leg and 56 off its axis lies in the pipe wall. A point
            // on the axis at 56 lies in the open bore, so the pipe must not hold it.
            Assert.True(pipe.Contains(OnBranchLeg(70, 56)));
            Assert.False(pipe.Contains(OnBranchLeg(56, 0)));
            Assert.True(insulation.Contains(OnBranchLeg(120, 70)));
            // The insulation holds points farther out but not the wall point above.
            Assert.False(insulation.Contains(OnBranchLeg(70, 56)));
            // This point on the +Z side is also checked in the female-end test, where it must lie
            // outside the pipe.
            Assert.True(pipe.Contains(DPoint3d.FromXYZ(Center.X + 110, 0, 66)));
        }

        [Fact]
        public void AddsFourCenterLinesFromThePortsToTheCenter()
        {
            Ssst tee = NewTee(NewInstance());
            // Skipping the two solids leaves the center lines, in the same order as the ports
            // array below.
            List<ElementHolder> lines = tee.Create3DElements().Skip(2).ToList();

            Assert.Equal(4, lines.Count);
            Port[] ports = { tee.MainPort, tee.RunPort, tee.BranchPort, tee.BranchRunPort };
            for (int i = 0; i < 4; i++)
            {
                Assert.False(lines[i].IsSolid);
                Assert.Equal(1, lines[i].LineWeight);
                Assert.Equal(4, lines[i].LineStyle);
                Assert.Equal(BMdGraphicsType.CenterLine, lines[i].GraphicsType);
                // Each line runs from its port to the center, and the component records that same
                // center as its CenterPoint.
                AssertPoint(ports[i].LocationInMM, lines[i].StartPoint);
                AssertPoint(Center, lines[i].EndPoint);
            }
            AssertPoint(Center, tee.CenterPoint);
        }

        [Fact]
        public void NoInsulationThicknessGivesNoInsulationSolid()
        {
            ComponentInstance instance = NewInstance();
            instance.SetDoubleValueFromMM("INSULATION_THICKNESS", 0);
            List<ElementHolder> elements = NewTee(instance).Create3DElements();

            // With zero insulation only the pipe solid and the four lines remain.
            Assert.Equal(5, elements.Count);
            Assert.DoesNotContain(elements, e => e.GraphicsType == BMdGraphicsType.Insulation);
        }

        [Theory]
        [InlineData("THREADED_FEMALE")]
        [InlineData("SOCKET_WELD_FEMALE")]
        public void FemaleMainEndLeavesTheEndSectionsOut(string endPreparation)
        {
            ComponentInstance instance = NewInstance();
            instance.Ports[0].SetStringValue("END_PREPARATION", endPreparation);
            List<ElementHolder> elements = NewTee(instance).Create3DElements();

            Assert.False(elements[1].Contains(DPoint3d.FromXYZ(Center.X + 110, 0, 66)));
            // With a female main end, every center line ends at (109.55, 0, 0) rather than at
            // Center.
            Assert.All(elements.Skip(2), line => AssertPoint(DPoint3d.FromXYZ(109.55, 0, 0), line.EndPoint));
        }

        [Fact]
        public void ReadOnlyInstanceGetsNoLength()
        {
            ComponentInstance instance = NewInstance();
            // PropertySet does not enforce IsReadOnly, so a LENGTH of 0 means the component
            // checked the flag and skipped the write. A property that was never written reads 0.
            instance.Instance.IsReadOnly = true;
            NewTee(instance).Setup();

            Assert.Equal(0, instance.GetDoubleValueInMM("LENGTH"));
        }

        [Theory]
        [InlineData("MELSANOR_baoleng", "C")]
        [InlineData("MELSANOR_fangtang", "P")]
        [InlineData("MELSANOR_fangjielu", "D")]
        [InlineData("MELSANOR_zhengqibanre", "S")]
        [InlineData("MELSANOR_dianbanre", "E")]
        [InlineData("MELSANOR_gesheng", "N")]
        [InlineData("OTHER", "OTHER")]
        public void InsulationKindIsCodedOrLeftAsItIs(string kind, string expected)
        {
            ComponentInstance instance = NewInstance();
            instance.SetStringValue("G_gerezhi", kind);
            NewTee(instance).Setup();

            // A name outside the six listed kinds is left exactly as given.
            Assert.Equal(expected, instance.GetStringValue("G_gerezhi"));
        }

        [Fact]
        public void ShortBranchEndRaisesTheOverallHeight()
        {
            ComponentInstance instance = NewInstance();
            instance.SetDoubleValueFromMM("DESIGN_LENGTH_CENTER_TO_BRANCH_END", 50);
            Ssst tee = NewTee(instance);
            tee.Setup();

            // A branch length of 50 instead of 150 changes Hz and H2, which are checked to six
            // decimals.
            Assert.Equal(115, tee.Hz, 6);
            Assert.Equal(0.315, tee.H2, 6);
        }

        [Fact]
        public void LargePipeGetsTheThickerWallOnEveryCall()
        {
            ComponentInstance instance = NewInstance();
            instance.SetDoubleValueFromMM("OUTSIDE_DIAMETER", 300);
            Ssst tee = NewTee(instance);

            // The expected 24 differs from the instance's WALL_THICKNESS of 4. Calling Setup a
            // second time checks that a repeat call leaves tubethickness the same.
            tee.Setup();
            Assert.Equal(24, tee.tubethickness, 6);
            tee.Setup();
            Assert.Equal(24, tee.tubethickness, 6);
        }
    }
}
