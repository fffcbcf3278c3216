using System.Collections.Generic;
using System.Data;
using TelroFen.Utilities.AppDomainUtils;

namespace TelroFen.Revit.Extentions.Common.Controls.Modify2.Controllers
{
    /// <summary>The sorting and row filter of a list, as DataView expressions.</summary>
    public class SortFilterController
    {
        public string Sort { get; set; }
        public string RowFilter { get; set; }
    }

    /// <summary>A computed column of a list: its name and its DataColumn expression.</summary>
    public class Formula
    {
        public string Column { get; set; }
        public string Expression { get; set; }
    }

    /// <summary>The computed columns saved for a selected-parameters file.</summary>
    public class FormulasController
    {
        public List<Formula> Formulas { get; private set; } = new List<Formula>();

        public void Open(string selectedParametersFile)
        {
            Formulas = ApplicationData.DeserializeXml(typeof(List<Formula>), "formulas_" + selectedParametersFile, true) as List<Formula> ?? new List<Formula>();
        }

        public void Apply(DataTable table)
        {
            foreach (Formula formula in Formulas)
            {
                if (!table.Columns.Contains(formula.Column))
                    table.Columns.Add(formula.Column, typeof(string), formula.Expression);
            }
        }
    }

    /// <summary>
    /// The configuration of a list beside its fields: sorting, row filter and computed columns.
    /// </summary>
    public class MultiConfigurationController2
    {
        private ElementBrowserModify2 _elementBrowser;

        public SortFilterController SortFilterController;

        public FormulasController _formulasController;

        public void InitController(ref ElementBrowserModify2 browser, bool setSortFilter)
        {
            _elementBrowser = browser;
            if (setSortFilter && SortFilterController != null)
                SetSortFilter();
        }

        public void SetSortFilter()
        {
            if (_elementBrowser?._dataTable == null)
                return;
            _elementBrowser._dataTable.DefaultView.Sort = SortFilterController.Sort;
            _elementBrowser._dataTable.DefaultView.RowFilter = SortFilterController.RowFilter;
        }

        public void OpenFormulasByCurrentSelectedParametersFile()
        {
            _formulasController.Open(_elementBrowser.SelectedParametersFile);
            _formulasController.Apply(_elementBrowser._dataTable);
        }
    }
}
