using System.Collections.Generic;
using System.Data;

namespace TelroFen.Revit.Extentions.MappingUtilities.Persistance
{
    /// <summary>A mapping column of the dialog and the targets its drop-down offers.</summary>
    public class MappingColumnData
    {
        public DataColumn AdditionalColumn { get; set; }
        public List<MappingElementInfo> ElementsForColumn { get; set; }
    }
}
