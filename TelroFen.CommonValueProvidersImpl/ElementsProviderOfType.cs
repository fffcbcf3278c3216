/*
 * Supplies a list of Revit elements from a document for a type fixed at construction, as an
 * IValueProvider.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using TelroFen.Common.ValueProviders.Interfaces;
using TelroFen.ElementUtils;

namespace TelroFen.Common.ValueProviders.Implementations.ElementValues
{
    public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
    {
        private Type _type;

        public ElementsProviderOfType(Type type)
        {
            _type = type;
        }
       
        public List<Element> Provide(Document doc)
        {
            // Queries the passed document on every call; nothing is cached here.
            return CollectorUtils.GetElementsOfCategoryClass(doc,_type);
        }
    }
}
