/*
 * Creates a Revit reference plane in a view and names it, returning null instead of throwing when
 * either step fails.
 */
using Autodesk.Revit.DB;

namespace TelroFen.Geometry
{
  public class ReferencePlaneUtils
  {
    public static Autodesk.Revit.DB.ReferencePlane
        CreateReferencePlane(
            Autodesk.Revit.DB.Document doc,
            Autodesk.Revit.DB.View view,
            Autodesk.Revit.DB.XYZ bubbleEnd,
            Autodesk.Revit.DB.XYZ freeEnd,
            Autodesk.Revit.DB.XYZ cutVec,
            string name)
    {
      try
      {
        // The plane spans bubbleEnd to freeEnd, and cutVec sets its orientation; Revit requires an
        // open transaction on doc.
        Autodesk.Revit.DB.ReferencePlane refPlane
          = doc.Create.NewReferencePlane(
              bubbleEnd,
              freeEnd,
              cutVec,
              view
          );
        refPlane.Name = name;

        return refPlane;
      }
      catch
      {
        // Any exception, including one raised by setting Name, lands here, so callers must check
        // the result for null.
        return null;
      }

    }


  }
}
