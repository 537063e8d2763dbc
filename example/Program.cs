// Does the CAD host's part: makes the catalogue instance for one tee, hands it to the component,
// asks for its elements and prints what came back.
using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.GeometryNET;
using Bentley.Building.Mechanical.Components;

namespace SYLEBEX.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // A value that parses as a number is stored as a double in mm and any other as a
            // string, so "0.06" becomes a double and "L-1001" a string.
            var values = new Dictionary<string, string>
            {
                ["DESIGN_LENGTH_CENTER_TO_OUTLET_END"] = "100",
                ["DESIGN_LENGTH_CENTER_TO_RUN_END"] = "100",
                ["DESIGN_LENGTH_CENTER_TO_BRANCH_END"] = "150",
                ["OUTSIDE_DIAMETER"] = "60",
                ["WALL_THICKNESS"] = "4",
                ["INSULATION_THICKNESS"] = "10",
                ["LINENUMBER"] = "L-1001",
                ["SPECIFICATION"] = "A1",
                ["INSULATION"] = "ROCK_WOOL",
                ["G_gerezhi"] = "MELSANOR_baowen",
                ["G_guandaowaijing"] = "0.06",
                ["END_PREPARATION"] = "BUTT_WELD",
            };
            // Each argument must hold an '=': the text before the first '=' names the property and
            // the rest is its value. So "OUTSIDE_DIAMETER=80" replaces the default, and a value
            // may itself hold '='.
            foreach (string arg in args)
            {
                int equals = arg.IndexOf('=');
                values[arg.Substring(0, equals)] = arg.Substring(equals + 1);
            }

            var instance = new ComponentInstance();
            // This is Ports[0], the one port instance; END_PREPARATION is stored here rather than
            // on the tee's own instance.
            instance.Ports.Add(new ComponentInstance());
            foreach (var pair in values)
            {
                ComponentInstance target = pair.Key == "END_PREPARATION" ? instance.Ports[0] : instance;
                // Invariant culture with NumberStyles.Float accepts a sign, a decimal point and an
                // exponent but no thousands separator, so "1,5" stays a string. A property set as
                // a number gets only its double, and its StringValue stays null.
                if (double.TryParse(pair.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    target.SetDoubleValueFromMM(pair.Key, number);
                }
                else
                {
                    target.SetStringValue(pair.Key, pair.Value);
                }
            }

            // SetInstance must come before Create3DElements, because the component reads its sizes
            // from the instance it was handed.
            var tee = new Ssst();
            tee.SetInstance(instance);
            List<ElementHolder> elements = tee.Create3DElements();

            // Reads back properties that the component wrote into the instance. The indexer
            // creates an empty value for a name that was never written, so such a name prints 0
            // and does not throw.
            foreach (string name in new[] { "C_guandaobianhao", "C_guandaodengji", "C_baowencailiao", "G_houdu", "G_dangliangchangdu", "G_mianji", "G_tiji", "G_gerezhi", "LENGTH" })
            {
                PropertyValue value = instance.Instance[name];
                Console.WriteLine(name + "=" + (value.StringValue ?? value.DoubleValue.ToString(CultureInfo.InvariantCulture)));
            }
            Console.WriteLine("main port " + Format(tee.MainPort.LocationInMM));
            Console.WriteLine("run port " + Format(tee.RunPort.LocationInMM));
            Console.WriteLine("branch port " + Format(tee.BranchPort.LocationInMM));
            Console.WriteLine("branch run port " + Format(tee.BranchRunPort.LocationInMM));
            Console.WriteLine("center point " + Format(tee.CenterPoint));
            foreach (ElementHolder element in elements)
            {
                // A solid has no end points to print, so only its graphics type is shown.
                Console.WriteLine(element.IsSolid
                    ? "solid " + element.GraphicsType
                    : "line " + element.GraphicsType + " " + Format(element.StartPoint) + " to " + Format(element.EndPoint));
            }
        }

        private static string Format(DPoint3d p)
        {
            // "0.##" keeps at most two decimals and drops trailing zeros, so 142.1 prints "142.1"
            // and 0 prints "0".
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", p.X, p.Y, p.Z);
        }
    }
}
