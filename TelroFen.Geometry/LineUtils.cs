using Autodesk.Revit.DB;

namespace TelroFen.Geometry
{
    public class LineUtils
    {
        /// <summary>
        /// Lines are equal when they have the same end points in the same order.
        /// </summary>
        public static bool AreLinesEqual(Line line1, Line line2)
        {
            return CurveUtils.GetEndPoint(line1, 0).IsAlmostEqualTo(CurveUtils.GetEndPoint(line2, 0))
                && CurveUtils.GetEndPoint(line1, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(line2, 1));
        }
    }
}
