/*
 * Shows two read-only grids side by side: a source grid, seeded with ten sample rows when the
 * control is built, and a client grid that receives copies of source rows. Copies arrive by
 * dragging the current source row onto the client grid, or through the Add and Add All buttons,
 * which copy cell values into new client rows. The Remove button deletes the selected client rows,
 * and Remove All clears the client grid. The source grid itself is never changed by these actions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace BRIRARIA.Common.Controls
{
    public partial class Collection : UserControl
    {
        public Collection()
        {
            InitializeComponent();

            // Drop is enabled on the client grid so its DragEnter and DragDrop handlers can fire.
            // Full-row selection on both grids makes SelectedRows and CurrentRow refer to whole
            // rows, which the Add and drag handlers read.
            ClientDataGridView.AllowDrop = true;
            SourceDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ClientDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // Adds ten rows of two cells each, running from A0/B0 to A9/B9. For example, i = 3
            // adds the row A3, B3.
            for (int i = 0; i < 10; i++)
            {
                DataGridViewRowCollection rows = SourceDataGridView.Rows;

                rows.Add(new Object[] { "A" + i, "B" + i });
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            SourceDataGridView.Refresh();            
            ClientDataGridView.Refresh();
        }

        private void SourceDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            // The row is taken only when the drag data holds a DataGridViewRow; any other data
            // leaves both grids unchanged.
            DataGridViewRow myRow = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;

            if (myRow != null)
            {
                // A row already owned by one grid cannot be added to another. A fresh clone is
                // therefore built, each cell value is copied across by index, and the clone is
                // appended to the client grid.
                DataGridViewRow clone = myRow.Clone() as DataGridViewRow;

                for (Int32 colIndex = 0; colIndex < clone.Cells.Count; colIndex++)
                {
                    clone.Cells[colIndex].Value = myRow.Cells[colIndex].Value;
                }

                ClientDataGridView.Rows.Add(clone);
            }
        }

        private void ClientDataGridView_DragEnter(object sender, DragEventArgs e)
        {
            // The Copy effect is shown only when the data holds a DataGridViewRow; otherwise
            // Effect is left unchanged.
            if (e.Data.GetDataPresent(typeof(DataGridViewRow)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void ClientDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            DataGridViewRow myRow = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;

            if (myRow != null)
            {
                DataGridViewRow clone = myRow.Clone() as DataGridViewRow;

                for (Int32 colIndex = 0; colIndex < clone.Cells.Count; colIndex++)
                {
                    clone.Cells[colIndex].Value = myRow.Cells[colIndex].Value;
                }

                ClientDataGridView.Rows.Add(clone);
            }
        }

        private void SourceDataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Each mouse move with the left button held starts a drag that carries only
                // CurrentRow, the row of the current cell, even when more rows are selected.
                SourceDataGridView.DoDragDrop(SourceDataGridView.CurrentRow, DragDropEffects.All);
            }
        }

        private void AddAllButton_Click(object sender, EventArgs e)
        {
            // Each source row's values are copied into a new object array, so the client grid
            // builds its own row from them.
            foreach (DataGridViewRow row in SourceDataGridView.Rows)
            {
                Object[] values = new Object[row.Cells.Count];
                for (Int32 i = 0; i < values.Length; i++)
                {
                    values[i] = row.Cells[i].Value;
                }
                ClientDataGridView.Rows.Add(values);
            }

            RemoveAllButton.Enabled = true;
            RemoveButton.Enabled = true;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // Only the selected source rows are copied. With no selection nothing is added, yet
            // both remove buttons are still enabled below.
            foreach (DataGridViewRow row in SourceDataGridView.SelectedRows)
            {
                Object[] values = new Object[row.Cells.Count];
                for (Int32 i = 0; i < values.Length; i++)
                {
                    values[i] = row.Cells[i].Value;
                }
                ClientDataGridView.Rows.Add(values);
            }

            RemoveAllButton.Enabled = true;
            RemoveButton.Enabled = true;
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in ClientDataGridView.SelectedRows)
            {
                ClientDataGridView.Rows.Remove(row);
            }
        }

        private void RemoveAllButton_Click(object sender, EventArgs e)
        {
            ClientDataGridView.Rows.Clear();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
        }
    }
}
