// Stand-in for the solid library MELSANOR_ZYJC_CLR, written from the calls in src/Ssst.cs: the
// boolean subtraction and union of solids. The inputs stay usable.
using System.Linq;
using Bentley.Building.Mechanical.Components;

namespace MELSANOR_ZYJC_CLR
{
    public static class PublicMethod
    {
        /// <summary>
        /// A new solid of the points in a and not in b.
        /// </summary>
        public static ElementHolder solid_subtract(ElementHolder a, ElementHolder b)
        {
            return new ElementHolder(p => a.Contains(p) && !b.Contains(p));
        }

        /// <summary>
        /// A new solid of the points in any of the solids.
        /// </summary>
        public static ElementHolder solid_unite(ElementHolder[] solids)
        {
            return new ElementHolder(p => solids.Any(s => s.Contains(p)));
        }
    }
}
