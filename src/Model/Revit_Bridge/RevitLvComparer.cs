/*
 * Compares levels for Distinct over levels that may come from the host model and from linked
 * models, where the same level is a different object: two levels are the same when their names
 * and elevations are equal.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace MiroVel.Model.Revit_Bridge
{
    public class RevitLvComparer : IEqualityComparer<Level>
    {
        public bool Equals(Level x, Level y)
        {
            if (x == null || y == null) return x == y;
            return x.Name == y.Name && x.Elevation == y.Elevation;
        }

        public int GetHashCode(Level obj)
        {
            return obj == null ? 0 : (obj.Name, obj.Elevation).GetHashCode();
        }
    }
}
