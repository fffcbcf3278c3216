using System.Collections.Generic;
using TelroFen.Global;

namespace TelroFen.Revit.Extentions.MappingUtilities.Persistance
{
    /// <summary>The mapped elements of a document, each with its targets.</summary>
    public class MappingInfo
    {
        public MappingInfo(List<MappingElementInfo> mappingElementsInfo)
        {
            MappingElementsInfo = mappingElementsInfo;
        }

        public List<MappingElementInfo> MappingElementsInfo { get; }

        /// <summary>The targets the element is mapped to, or null.</summary>
        public List<MappingElementInfo> GetInfoForElement(ElementInfoCS elementInfo)
        {
            string uniqueId = elementInfo.Element?.UniqueId;
            return MappingElementsInfo?.Find(m => m.UniqueId == uniqueId)?.mappedTo;
        }
    }
}
