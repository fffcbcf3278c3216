using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelroFen.Global;
using TelroFen.Revit.Extentions.Common.Controls.DataSerializations;
using TelroFen.Revit.Extentions.Common.Controls.Modify2.Controllers;
using TelroFen.Revit.Extentions.Common.Interfaces;

namespace TelroFen.Revit.Extentions.Common.Controls
{
    /// <summary>
    /// The grid part of an element browser: the list, a split container beside it and a row of
    /// buttons below, whose fifth column is left for the dialog's own buttons.
    /// </summary>
    public class BidBrowserControl : UserControl
    {
        private static bool clashDependenceSessionVar;

        public SplitContainer splitContainer1;
        public DataGridView dataGridView;
        public TableLayoutPanel tableLayoutPanelButtons;
        public Button GenericButton1;
        public CheckBox CheckBoxInverseTreeDependence;

        public BidBrowserControl()
        {
            dataGridView = new DataGridView { Name = "dataGridView", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            splitContainer1 = new SplitContainer { Name = "splitContainer1", Dock = DockStyle.Fill, Panel1Collapsed = true };
            splitContainer1.Panel2.Controls.Add(dataGridView);
            GenericButton1 = new Button { Name = "GenericButton1", AutoSize = true, Visible = false };
            CheckBoxInverseTreeDependence = new CheckBox { Name = "CheckBoxInverseTreeDependence", AutoSize = true, Visible = false, Checked = clashDependenceSessionVar };
            tableLayoutPanelButtons = new TableLayoutPanel { Name = "tableLayoutPanelButtons", Dock = DockStyle.Bottom, AutoSize = true, ColumnCount = 5, RowCount = 1 };
            for (int i = 0; i < tableLayoutPanelButtons.ColumnCount; i++)
                tableLayoutPanelButtons.ColumnStyles.Add(i == 3 ? new ColumnStyle(SizeType.Percent, 100F) : new ColumnStyle());
            tableLayoutPanelButtons.Controls.Add(GenericButton1, 0, 0);
            tableLayoutPanelButtons.Controls.Add(CheckBoxInverseTreeDependence, 1, 0);
            Controls.Add(splitContainer1);
            Controls.Add(tableLayoutPanelButtons);
        }

        /// <summary>Remembers the dependence check box for the session.</summary>
        public void SetClashDepenedenceSessionValue()
        {
            clashDependenceSessionVar = CheckBoxInverseTreeDependence.Checked;
        }
    }

    /// <summary>Hands the browser's chosen rows to Revit as its selection.</summary>
    public class BidElementManager
    {
        private readonly ElementBrowserModify2 _browser;

        public CheckBox CheckBoxDynamicSectionBox = new CheckBox { Name = "CheckBoxDynamicSectionBox", AutoSize = true, Visible = false };

        public BidElementManager(ElementBrowserModify2 browser)
        {
            _browser = browser;
        }

        public void SelectElementsInProject(bool refreshActiveView)
        {
            UIDocument uiDocument = _browser.UiApp?.ActiveUIDocument;
            if (uiDocument == null)
                return;
            uiDocument.Selection.SetElementIds(_browser.bidBrowser.dataGridView.SelectedCells.Cast<DataGridViewCell>()
                .Select(c => ((ElementInfoCS)c.OwningRow.Cells["AGAElementHid"].Value).Element.Id).Distinct().ToList());
            if (refreshActiveView)
                uiDocument.RefreshActiveView();
        }
    }

    /// <summary>
    /// Lists elements in a grid: a row per element with its chosen parameters, and the caller's
    /// additional columns. Each row also holds, in hidden columns, its element (AGAElementHid)
    /// and the names of its parameters that can be edited (AGAElementHIDParameters).
    /// </summary>
    public class ElementBrowserModify2 : UserControl
    {
        public static bool dynamicCheckboxCheckedSessionVar;

        public BidBrowserControl bidBrowser;
        public BidElementManager _bem;
        public DataTable _dataTable;
        public IModifyElementsController2 controler;
        public string BidLibraryLocation;
        public List<DataColumn> AdditionalSpecialColumns;

        private HashSet<ElementId> _categoryIds;
        private HashSet<ElementInfoCS> _selectedElements;

        public event DataGridViewCellFormattingEventHandler CellFormatting;
        public event DataGridViewCellCancelEventHandler CellBeginEdit;

        public ElementBrowserModify2()
        {
            bidBrowser = new BidBrowserControl { Name = "bidBrowser", Dock = DockStyle.Fill };
            _bem = new BidElementManager(this);
            bidBrowser.tableLayoutPanelButtons.Controls.Add(_bem.CheckBoxDynamicSectionBox, 2, 0);
            Controls.Add(bidBrowser);
            bidBrowser.dataGridView.CellFormatting += (s, e) => CellFormatting?.Invoke(s, e);
            bidBrowser.dataGridView.CellBeginEdit += (s, e) => CellBeginEdit?.Invoke(s, e);
            bidBrowser.dataGridView.DataBindingComplete += (s, e) => ShowRows();
            // The grid binds again when its window is made and then moves its current cell, which
            // clears the selection, so the rows are selected again once the browser is loaded.
            Load += (s, e) => ShowRows();
        }

        public UIApplication UiApp { get; private set; }

        public string SelectedParametersFile { get; private set; }

        public void Init(string selectedParametersFile)
        {
            SelectedParametersFile = selectedParametersFile;
        }

        public void SetSelectedCategories(List<Document> documents, HashSet<ElementId> categoryIds)
        {
            _categoryIds = categoryIds;
        }

        /// <summary>
        /// Builds the list of the elements (of the chosen categories, when there are any) with the
        /// chosen parameters, or every parameter when none are chosen. Gives false when it cannot.
        /// </summary>
        /// <param name="option1">Not used.</param>
        /// <param name="option2">Not used.</param>
        public bool Init(UIApplication uiApp, List<Document> documents, List<ElementInfoCS> elements, HashSet<ElementInfoCS> selectedElements, HashSet<int> categoryIds, bool option1, ref string selectedCategoriesName, bool option2)
        {
            try
            {
                UiApp = uiApp;
                _selectedElements = selectedElements;
                if (categoryIds != null && categoryIds.Count > 0)
                    _categoryIds = new HashSet<ElementId>(categoryIds.Select(id => new ElementId(id)));
                List<ElementInfoCS> listed = elements.Where(e => _categoryIds == null || (e.Element.Category != null && _categoryIds.Contains(e.Element.Category.Id))).ToList();
                if (_categoryIds != null)
                    selectedCategoriesName = string.Join(", ", listed.Select(e => e.Element.Category.Name).Distinct());

                ElementFilterSelected selected = null;
                (controler as ElementInfoControlerModify2)?.GetFilter(out ElementFilter filter, out selected);
                List<string> fields = selected?.Fields;
                if (fields == null || fields.Count == 0)
                    fields = listed.SelectMany(e => e.Element.Parameters.Select(p => p.Definition.Name)).Distinct().ToList();

                var table = new DataTable();
                table.Columns.Add("AGAElementHid", typeof(ElementInfoCS));
                table.Columns.Add("AGAElementHIDParameters", typeof(HashSet<string>));
                fields.ForEach(f => table.Columns.Add(f, typeof(string)));
                // A caller's column may stand in another table already, so the table gets its copy.
                AdditionalSpecialColumns?.ForEach(c => table.Columns.Add(c.ColumnName, c.DataType));
                foreach (ElementInfoCS info in listed)
                {
                    DataRow row = table.NewRow();
                    row["AGAElementHid"] = info;
                    row["AGAElementHIDParameters"] = new HashSet<string>(info.Element.Parameters.Where(p => !p.IsReadOnly).Select(p => p.Definition.Name));
                    ReadParameters(row);
                    table.Rows.Add(row);
                }
                table.AcceptChanges();
                _dataTable = table;
                bidBrowser.dataGridView.DataSource = _dataTable;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Restores the check boxes remembered for the session.</summary>
        public void RestoreFormState()
        {
            _bem.CheckBoxDynamicSectionBox.Checked = dynamicCheckboxCheckedSessionVar;
        }

        /// <summary>Reads the parameter values of every element again, and optionally selects the chosen rows in Revit.</summary>
        public void RefreshDataHEAVY(bool selectElements, bool rereadValues)
        {
            if (rereadValues && _dataTable != null)
            {
                foreach (DataRow row in _dataTable.Rows)
                    ReadParameters(row);
            }
            if (selectElements)
                _bem.SelectElementsInProject(false);
        }

        /// <summary>Drops the edits made in the list.</summary>
        public void ButtonCancelClicked()
        {
            bidBrowser.dataGridView.CancelEdit();
            _dataTable?.RejectChanges();
        }

        private void ReadParameters(DataRow row)
        {
            foreach (Parameter parameter in ((ElementInfoCS)row["AGAElementHid"]).Element.Parameters)
            {
                if (row.Table.Columns.Contains(parameter.Definition.Name))
                    row[parameter.Definition.Name] = parameter.AsValueString();
            }
        }

        /// <summary>Hides the row info columns and selects the rows of the selected elements.</summary>
        private void ShowRows()
        {
            DataGridView dgv = bidBrowser.dataGridView;
            foreach (string hidden in new[] { "AGAElementHid", "AGAElementHIDParameters" })
            {
                if (dgv.Columns.Contains(hidden))
                    dgv.Columns[hidden].Visible = false;
            }
            dgv.ClearSelection();
            foreach (DataGridViewRow row in dgv.Rows)
                row.Selected = _selectedElements != null && _selectedElements.Contains(row.Cells["AGAElementHid"].Value as ElementInfoCS);
        }
    }
}
