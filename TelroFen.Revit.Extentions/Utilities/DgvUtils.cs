using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelroFen.Revit.Extentions.Utilities
{
    public class DgvUtils
    {
        /// <summary>Commits a combo box cell's pick at once, so the value reaches the data.</summary>
        public static void DataGridViewComboBox_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null && dgv.IsCurrentCellDirty && dgv.CurrentCell is DataGridViewComboBoxCell)
                dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Opens a combo box cell's list on the first click; the item picked from it becomes the
        /// cell's value (its ValueMember), not its display text.
        /// </summary>
        public static void DataGridViewComboBox_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv == null || e.RowIndex < 0 || e.ColumnIndex < 0 || !(dgv.Rows[e.RowIndex].Cells[e.ColumnIndex] is DataGridViewComboBoxCell))
                return;
            dgv.BeginEdit(true);
            if (dgv.EditingControl is ComboBox comboBox)
            {
                comboBox.SelectionChangeCommitted -= ComboBox_SelectionChangeCommitted;
                comboBox.SelectionChangeCommitted += ComboBox_SelectionChangeCommitted;
                comboBox.DroppedDown = true;
            }
        }

        private static void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            DataGridView dgv = ((IDataGridViewEditingControl)comboBox).EditingControlDataGridView;
            if (!(dgv?.CurrentCell is DataGridViewComboBoxCell cell) || comboBox.SelectedItem == null)
                return;
            object item = comboBox.SelectedItem;
            PropertyDescriptor valueMember = string.IsNullOrEmpty(cell.ValueMember) ? null : TypeDescriptor.GetProperties(item)[cell.ValueMember];
            dgv.EndEdit();
            cell.Value = valueMember == null ? item : valueMember.GetValue(item);
        }
    }
}
