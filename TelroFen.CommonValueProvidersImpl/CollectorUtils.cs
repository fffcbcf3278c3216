using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace TelroFen.ElementUtils
{
    public class CollectorUtils
    {
        /// <summary>
        /// The elements of the document that are of the given element class.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToList();
        }
    }
}
