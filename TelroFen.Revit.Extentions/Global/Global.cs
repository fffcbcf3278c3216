using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using TelroFen.Revit.Extentions.Common.Controls.DataSerializations;

namespace TelroFen.Global
{
    /// <summary>Groups of element fields a list can show.</summary>
    [Flags]
    public enum ElementFieldGroups
    {
        COMMON = 1,
        ARCH_MEP_ILLUMINATION = 2,
        HOST = 4,
        PLUMBING = 8,
        COSTS = 16,
        ASSEMBLY = 32
    }

    /// <summary>How a form was left, beside its DialogResult.</summary>
    public enum FormExitCodes
    {
        ADJUST_VIEW_CLICKED = 1
    }

    /// <summary>A form that opens its help on F1.</summary>
    public interface F1Help
    {
        void OpenHelp(object sender, HelpEventArgs hlpevent);
    }

    /// <summary>A parameter a list shows by default.</summary>
    public class ParameterInfo
    {
        public string Name { get; set; }
    }

    /// <summary>An element as a row of a list.</summary>
    public class ElementInfoCS
    {
        public ElementInfoCS(Element element)
        {
            Element = element;
        }

        public Element Element { get; }

        /// <summary>The row's values cannot be changed.</summary>
        public bool ReadOnly { get; set; }
    }

    public class GroupUtils
    {
        /// <summary>
        /// The groups that hold the selected fields, as the grouping names them (Architectural,
        /// Host, Mechanical, Costs, Assembly); COMMON is always among them.
        /// </summary>
        public static ElementFieldGroups GetAgregattedGroupsFromFields(ElementFilterSelected selected, ElementFilter filter)
        {
            var groupsByName = new Dictionary<string, ElementFieldGroups>
            {
                { "Architectural", ElementFieldGroups.ARCH_MEP_ILLUMINATION },
                { "Host", ElementFieldGroups.HOST },
                { "Mechanical", ElementFieldGroups.PLUMBING },
                { "Costs", ElementFieldGroups.COSTS },
                { "Assembly", ElementFieldGroups.ASSEMBLY }
            };
            ElementFieldGroups groups = ElementFieldGroups.COMMON;
            foreach (string field in selected.Fields)
            {
                int index = filter == null ? -1 : filter.Fields.IndexOf(field);
                if (index >= 0 && index < filter.Groups.Count && groupsByName.TryGetValue(filter.Groups[index], out ElementFieldGroups group))
                    groups |= group;
            }
            return groups;
        }
    }
}
