using System.Collections.Generic;

namespace TelroFen.Revit.Extentions.Common.Controls.DataSerializations
{
    /// <summary>
    /// The grouping of a list's fields: Fields[i] belongs to the group Groups[i].
    /// </summary>
    public class ElementFilter
    {
        public List<string> Groups { get; set; } = new List<string>();
        public List<string> Fields { get; set; } = new List<string>();
    }

    /// <summary>
    /// The groups and fields chosen for a list.
    /// </summary>
    public class ElementFilterSelected : ElementFilter
    {
    }
}
