// Stand-in for Revit's API (Autodesk.Revit.Creation): creates elements in the stand-in document.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly DB.Document _document;
        internal Document(DB.Document document) { _document = document; }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            if (bubbleEnd.IsAlmostEqualTo(freeEnd))
                throw new System.ArgumentException("bubbleEnd and freeEnd are too close.");
            // Ignores cutVec and pView and keeps no geometry, unlike Revit.
            return new ReferencePlane(_document);
        }
    }
}
