using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using TelroFen.Global;

namespace TelroFen.Revit.Extentions.MappingUtilities.Persistance
{
    /// <summary>
    /// An element of a mapping: a mapped element with the targets it is mapped to, or a target
    /// with the column it was picked in. Two infos of the same element are equal.
    /// </summary>
    public class MappingElementInfo
    {
        public string UniqueId { get; set; }
        public int ElementId { get; set; }
        public string FamilyAndType { get; set; }
        public string MappingColumnName { get; set; }
        public List<MappingElementInfo> mappedTo { get; set; }

        /// <summary>The info itself: the value a drop-down of infos gives.</summary>
        [XmlIgnore]
        public MappingElementInfo MappingElementInfoObject => this;

        public static MappingElementInfo CreateMappingElementInfo(ElementInfoCS elementInfo)
        {
            Element element = elementInfo?.Element;
            if (element == null)
                return null;
            return new MappingElementInfo
            {
                UniqueId = element.UniqueId,
                ElementId = element.Id.IntegerValue,
                FamilyAndType = element is FamilySymbol symbol ? symbol.FamilyName + ": " + symbol.Name : element.Name
            };
        }

        public override bool Equals(object obj)
        {
            return obj is MappingElementInfo other && other.UniqueId == UniqueId;
        }

        public override int GetHashCode()
        {
            return UniqueId?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return FamilyAndType;
        }
    }
}
