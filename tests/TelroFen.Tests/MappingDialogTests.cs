/*
 * Exercises the MODIFY2_Mapping dialog by really showing it modally and acting on its grid from
 * inside its message loop. The constructor builds a document with three spaces, each with a Mark
 * and an Area parameter, plus two radiator types as mapping targets. NewDialog configures the
 * dialog to store picks under one schema, field and GUID, and Stored reads those picks back from
 * the document. Open queues the test's actions to run once the dialog is shown and rethrows any
 * failure after ShowDialog2 returns, so assertions made inside the dialog still fail the test.
 * Pick and ClickHeader raise the grid's protected click handlers by reflection to act as a user
 * would.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TelroFen.Global;
using TelroFen.Revit.Extentions.Calculate.Heating;
using TelroFen.Revit.Extentions.MappingUtilities.Forms;
using TelroFen.Revit.Extentions.MappingUtilities.Persistance;
using Xunit;

namespace TelroFen.Tests
{
    /// <summary>Part 009: the mapping dialog, really shown under Xvfb and driven once it is shown.</summary>
    public class MappingDialogTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with a fresh document
        /// and nothing stored.
        /// </summary>
        private readonly Document _doc = new Document();
        private readonly UIApplication _uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
        private readonly List<ElementInfoCS> _elements = new List<ElementInfoCS>();
        private readonly List<MappingElementInfo> _targets = new List<MappingElementInfo>();
        private readonly Guid _guid = Guid.NewGuid();

        public MappingDialogTests()
        {
            _uiApp.ActiveUIDocument = new UIDocument(_doc);
            for (int i = 1; i <= 3; i++)
            {
                var element = new Element(_doc) { Name = "Space " + i };
                // Marks run S3, S2, S1 for spaces 1 to 3, so sorting by Mark reverses the row
                // order.
                element.Parameters.Insert(new Parameter("Mark", "S" + (4 - i), false));
                // Area differs from Mark in the third argument, and the last test expects the Area
                // column to be read-only and grey.
                element.Parameters.Insert(new Parameter("Area", (10 * i) + " m²", true));
                _elements.Add(new ElementInfoCS(element));
            }
            // Gives two targets whose FamilyAndType reads "Radiator: 600" and "Radiator: 900".
            foreach (string size in new[] { "600", "900" })
                _targets.Add(MappingElementInfo.CreateMappingElementInfo(new ElementInfoCS(new FamilySymbol(_doc) { FamilyName = "Radiator", Name = size })));
        }

        /// <summary>
        /// withColumn false gives no mapping columns; the schema, field and GUID here must match
        /// what Stored reads back.
        /// </summary>
        private MODIFY2_Mapping NewDialog(bool withColumn = true) => new MODIFY2_Mapping
        {
            mappingColumnData = withColumn
                ? new List<MappingColumnData> { new MappingColumnData { AdditionalColumn = new DataColumn("Radiator", typeof(object)), ElementsForColumn = _targets } }
                : null,
            Mapping_SchemaName = "RadiatorMapping",
            Mapping_FieldName = "Mapping",
            Mapping_Documentation = "Radiators of the spaces",
            Mapping_Persistance_GUID = _guid
        };

        /// <summary>Opens the dialog on the elements; once shown, act runs with its grid.</summary>
        private DialogResult Open(MODIFY2_Mapping dialog, Action<DataGridView> act, List<ElementInfoCS> elements = null, HashSet<ElementInfoCS> selected = null)
        {
            Exception failure = null;
            // BeginInvoke posts the action to the dialog's message queue, so it runs from inside
            // the modal loop after Shown has returned.
            dialog.Shown += (s, e) => dialog.BeginInvoke(new Action(() =>
            {
                // On failure the dialog is closed, because otherwise ShowDialog2 would never
                // return and the test would hang.
                try { act(dialog.elementBrowser.bidBrowser.dataGridView); }
                catch (Exception ex) { failure = ex; dialog.Close(); }
            }));
            DialogResult result;
            using (dialog)
                result = dialog.ShowDialog2(_uiApp, new List<Document> { _doc }, elements ?? _elements, selected ?? new HashSet<ElementInfoCS>(), "mapping.xml");
            // ExceptionDispatchInfo rethrows the captured exception with its original stack trace.
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
            return result;
        }

        private Dictionary<string, string> Stored()
        {
            // Null when nothing is stored under this schema, which lets a test tell "never stored"
            // apart from an empty mapping.
            MappingInfo info = MappingProjectInfoPersistance.InitIfExists(_doc, "RadiatorMapping", "Mapping", "", _guid)?.GetMappingInfo();
            // Maps each element's FamilyAndType to its targets, written as family-and-type@column
            // and joined by commas; Space 1 mapped to the 900 type in the Radiator column gives
            // "Radiator: 900@Radiator".
            return info?.MappingElementsInfo.ToDictionary(m => m.FamilyAndType, m => string.Join(",", m.mappedTo.Select(t => t.FamilyAndType + "@" + t.MappingColumnName)));
        }

        private static DataGridViewCell Cell(DataGridView grid, int row, string column) => grid.Rows[row].Cells[column];

        /// <summary>Clicks the row's mapping cell and picks the item from its list, as a user does.</summary>
        private static void Pick(DataGridView grid, int row, int item)
        {
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
            // The cell is made current first, so the click opens the editor on it.
            grid.CurrentCell = Cell(grid, row, "Radiator");
            // OnCellClick is protected, so reflection runs the grid's own click handling, which is
            // expected to open the combo box already dropped down.
            typeof(DataGridView).GetMethod("OnCellClick", hidden).Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns["Radiator"].Index, row) });
            var comboBox = (ComboBox)grid.EditingControl;
            Assert.True(comboBox.DroppedDown);
            comboBox.SelectedIndex = item;
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted; raising it
            // by hand is what makes this count as a user's choice.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", hidden).Invoke(comboBox, new object[] { EventArgs.Empty });
        }

        /// <summary>Clicks the column's header, as a user does to sort by it.</summary>
        private static void ClickHeader(DataGridView grid, string column) =>
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid,
                new object[] { new DataGridViewCellMouseEventArgs(grid.Columns[column].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });

        [Fact]
        public void Picks_are_stored_on_OK_and_shown_again_when_reopened()
        {
            DialogResult result = Open(NewDialog(), grid =>
            {
                // Only the element passed as selected, index 1, starts with its row selected.
                Assert.Equal(new[] { 1 }, grid.Rows.Cast<DataGridViewRow>().Where(r => r.Selected).Select(r => r.Index));
                Assert.Equal(3, grid.Rows.Count);
                var combo = Assert.IsType<DataGridViewComboBoxCell>(Cell(grid, 0, "Radiator"));
                Assert.Equal(new[] { "Radiator: 600", "Radiator: 900" }, combo.Items.Cast<MappingElementInfo>().Select(t => t.FamilyAndType));
                // Space 1 gets 900 through the list and Space 3 gets 600 by a direct value; Space
                // 2 stays empty and so is absent from Stored.
                Pick(grid, 0, 1);
                Cell(grid, 2, "Radiator").Value = _targets[0];
                ((MODIFY2_Mapping)grid.FindForm()).buttonOK.PerformClick();
            }, selected: new HashSet<ElementInfoCS> { _elements[1] });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new Dictionary<string, string> { { "Space 1", "Radiator: 900@Radiator" }, { "Space 3", "Radiator: 600@Radiator" } }, Stored());

            Open(NewDialog(), grid =>
            {
                Assert.Equal("Radiator: 900", Cell(grid, 0, "Radiator").FormattedValue);
                Assert.Equal("", Cell(grid, 1, "Radiator").FormattedValue ?? "");
                Assert.Equal("Radiator: 600", Cell(grid, 2, "Radiator").FormattedValue);

                // Sorting by Mark puts Space 3 (S1) on row 0 and Space 2 on row 1, so the 600 pick
                // must follow its row, and Pick(grid, 1, 0) maps Space 2 to 600.
                ClickHeader(grid, "Mark");
                Assert.Equal("Radiator: 600", Assert.IsType<DataGridViewComboBoxCell>(Cell(grid, 0, "Radiator")).FormattedValue);
                Pick(grid, 1, 0);
                ((MODIFY2_Mapping)grid.FindForm()).buttonOK.PerformClick();
            });
            Assert.Equal(new Dictionary<string, string> { { "Space 1", "Radiator: 900@Radiator" }, { "Space 2", "Radiator: 600@Radiator" }, { "Space 3", "Radiator: 600@Radiator" } }, Stored());
        }

        [Fact]
        public void OK_without_picks_stores_an_empty_mapping_and_Cancel_keeps_what_is_stored()
        {
            // OK with no picks still stores a mapping, which is empty rather than null.
            Assert.Equal(DialogResult.OK, Open(NewDialog(), grid => ((MODIFY2_Mapping)grid.FindForm()).buttonOK.PerformClick()));
            Assert.Empty(Stored());

            DialogResult cancelled = Open(NewDialog(), grid =>
            {
                // The cell is changed before Cancel, and what is stored stays empty.
                Cell(grid, 1, "Radiator").Value = _targets[0];
                ((MODIFY2_Mapping)grid.FindForm()).buttonCancel.PerformClick();
            });
            Assert.Equal(DialogResult.Cancel, cancelled);
            Assert.Empty(Stored());
        }

        [Fact]
        public void OK_without_mapping_columns_or_rows_answers_Cancel()
        {
            // First with no mapping column, then with no rows: OK answers Cancel both times and
            // nothing is stored, so Stored gives null.
            Assert.Equal(DialogResult.Cancel, Open(NewDialog(false), grid => ((MODIFY2_Mapping)grid.FindForm()).buttonOK.PerformClick()));
            Assert.Equal(DialogResult.Cancel, Open(NewDialog(), grid => ((MODIFY2_Mapping)grid.FindForm()).buttonOK.PerformClick(), new List<ElementInfoCS>()));
            Assert.Null(Stored());
        }

        [Fact]
        public void Adjust_View_on_the_modal_dialog_sets_the_exit_code_and_closes_it()
        {
            var dialog = NewDialog();
            Open(dialog, grid => dialog.buttonAdjustView.PerformClick());
            Assert.Equal(FormExitCodes.ADJUST_VIEW_CLICKED, dialog.ExitCode);
        }

        [Fact]
        public void Parameters_an_element_cannot_edit_are_read_only_and_grey()
        {
            Open(NewDialog(), grid =>
            {
                Color areaColor = Color.Empty;
                // The handler is attached before FormattedValue is read, because reading it raises
                // CellFormatting and so records the back colour.
                grid.CellFormatting += (s, e) => { if (grid.Columns[e.ColumnIndex].Name == "Area") areaColor = e.CellStyle.BackColor; };
                object formatted = Cell(grid, 0, "Area").FormattedValue;
                Assert.Equal(Color.LightGray, areaColor);
                Assert.True(Cell(grid, 0, "Area").ReadOnly);

                // These reads run formatting on the other two columns before their read-only state
                // is checked.
                formatted = Cell(grid, 0, "Mark").FormattedValue;
                formatted = Cell(grid, 0, "Radiator").FormattedValue;
                Assert.False(Cell(grid, 0, "Mark").ReadOnly);
                Assert.False(Cell(grid, 0, "Radiator").ReadOnly);
                grid.CurrentCell = Cell(grid, 0, "Radiator");
                // BeginEdit returning true shows that the mapping cell can really be edited, not
                // only that it is flagged editable.
                Assert.True(grid.BeginEdit(false));
                grid.CancelEdit();
                ((MODIFY2_Mapping)grid.FindForm()).buttonCancel.PerformClick();
            });
        }

        [Fact]
        public void RadiatorSymbolInfo_names_its_symbol_power_and_length()
        {
            var symbol = new FamilySymbol(_doc);
            // The expected text is built by string concatenation, so the numbers are formatted
            // with the current culture.
            Assert.Equal("symbolId=" + symbol.Id.IntegerValue + ";Power=" + 1500.5 + ";Length=" + 0.6, new RadiatorSymbolInfo(symbol, 1500.5, 0.6).ToString());
        }
    }
}
