/*
 * Keeps the paths of two XML files and a list of default fields. On GetFilter it reads the field
 * grouping and the chosen fields from those files through ApplicationData. When no chosen fields
 * come back, the default fields' names are used instead. The constructor calls Init, so the paths
 * are set before GetFilter can run; InitController only stores the browser it is given.
 */
using System.Collections.Generic;
using System.Linq;
using TelroFen.Global;
using TelroFen.Revit.Extentions.Common.Controls.DataSerializations;
using TelroFen.Revit.Extentions.Common.Interfaces;
using TelroFen.Utilities.AppDomainUtils;

namespace TelroFen.Revit.Extentions.Common.Controls.Modify2.Controllers
{
    /// <summary>
    /// Reads a list's field grouping and its chosen fields from their files in the application
    /// data folder.
    /// </summary>
    public class ElementInfoControlerModify2 : IModifyElementsController2
    {
        private string _groupingFile;
        private string _selectedParametersFile;

        /// <summary>The fields chosen when none are saved.</summary>
        public List<ParameterInfo> FormDefaultParameters;

        public ElementInfoControlerModify2(string groupingFile, string selectedParametersFile, List<ParameterInfo> formDefaultParameters)
        {
            Init(groupingFile, selectedParametersFile);
            FormDefaultParameters = formDefaultParameters;
        }

        public ElementBrowserModify2 ElementBrowser { get; private set; }

        public void Init(string groupingFile, string selectedParametersFile)
        {
            _groupingFile = groupingFile;
            _selectedParametersFile = selectedParametersFile;
        }

        public void GetFilter(out ElementFilter filter, out ElementFilterSelected selected)
        {
            filter = ApplicationData.DeserializeXml(typeof(ElementFilter), _groupingFile, true) as ElementFilter;
            selected = ApplicationData.DeserializeXml(typeof(ElementFilterSelected), _selectedParametersFile, true) as ElementFilterSelected;
            // Example: with no saved selection and defaults named Mark and Level, Fields becomes
            // [Mark, Level]. With no defaults either, selected stays null, and a null filter is
            // passed on as it is.
            if (selected == null && FormDefaultParameters != null)
                selected = new ElementFilterSelected { Fields = FormDefaultParameters.Select(p => p.Name).ToList() };
        }

        public void InitController(ref ElementBrowserModify2 browser)
        {
            ElementBrowser = browser;
        }
    }
}
