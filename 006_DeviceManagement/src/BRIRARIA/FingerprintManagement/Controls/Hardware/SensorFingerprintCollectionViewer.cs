/*
 * Wraps a read-only, full-row-select data grid bound through a binding source. It passes the
 * grid's columns, rows, selection and several grid events straight through to callers. It also
 * adds a stepwise search: the search remembers the last matched row between calls, so repeating
 * the same query moves on to the next match.
 */
using System;
using System.Windows.Forms;


namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class SensorFingerprintCollectionViewer : UserControl
    {
        public DataGridViewColumnCollection Collemn
        {
            get { return DataGridView.Columns; }
        }

        public SensorFingerprintCollectionViewer()
        {
            InitializeComponent();
        }


        public void SelectAll()
        {
            DataGridView.SelectAll();
        }

        public void InvalidateRow(int rowIndex)
        {
            DataGridView.InvalidateRow(rowIndex);

        }

        public DataGridViewRowCollection Rows
        {
            get { return DataGridView.Rows; }
        }

        /// <summary>
        /// Setting the source swaps the binding source's data and reattaches the grid to that
        /// binding source, so the designer's column bindings keep working.
        /// </summary>
        public object DataSource
        {
            get
            {
                return bindingSource1.DataSource;
            }
            set
            {
                bindingSource1.DataSource = value;
                DataGridView.DataSource = bindingSource1;
            }
        }

        /// <summary>
        /// Search state kept between Find calls; an index of -1 means scanning starts from the
        /// first row.
        /// </summary>
        private string _oldFindColumnName;
        private string _oldFindValue;
        private int _oldFindIndex;

        /// <summary>
        /// Looks for an exact match first and falls back to a prefix match. Trace with column
        /// values "12", "123", "12": the first Find(col, "12") selects row 0. The second call notes
        /// row 1 as a prefix match and then selects row 2 as an exact match. A third call finds
        /// nothing past row 2 and leaves the selection unchanged.
        /// </summary>
        public void Find(string name, string value)
        {
            // A new column or value restarts the search from the top; repeating the same query
            // continues after the last hit.
            if (name != this._oldFindColumnName || value != this._oldFindValue)
            {
                this._oldFindIndex = -1;
            }
            _oldFindColumnName = name;
            _oldFindValue = value;

            // An unknown column name does nothing, though the stored query is still updated above.
            if (DataGridView.Columns.Contains(name))
            {
                int index = DataGridView.Columns[name].Index;
                int index2 = -1;
                for (int i = 0; i < DataGridView.Rows.Count; i++)
                {
                    if (DataGridView.Rows[i].Cells[index].Value != null)
                    {
                        // Only a cell whose value equals the trimmed string counts as exact, while
                        // the prefix test below uses the untrimmed value.
                        if (DataGridView.Rows[i].Cells[index].Value.Equals(value.Trim()))
                        {
                            if (i > this._oldFindIndex)
                            {
                                DataGridView.CurrentCell = DataGridView.Rows[i].Cells[index];
                                this._oldFindIndex = i;
                                return;
                            }
                        }
                        else if (index2 == -1 && DataGridView.Rows[i].Cells[index].Value.ToString().StartsWith(value))
                        {
                            if (i > this._oldFindIndex)
                            {
                                index2 = i;
                                this._oldFindIndex = i;
                            }
                        }
                    }
                }

                // When no exact match lies beyond the last hit, the first later prefix match is
                // selected.
                if (index2 != -1)
                {
                    DataGridView.CurrentCell = DataGridView.Rows[index2].Cells[name];
                }
            }
        }

        public DataGridViewSelectedRowCollection SelectedItems
        {
            get { return DataGridView.SelectedRows; }
        }

        /// <summary>
        /// The handlers attach directly to the inner grid, so the sender they receive is the grid,
        /// not this control.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add { DataGridView.SelectionChanged += value; }
            remove { DataGridView.SelectionChanged -= value; }
        }

        public event DataGridViewCellPaintingEventHandler CellPainting
        {
            add { DataGridView.CellPainting += value; }
            remove { DataGridView.CellPainting -= value; }
        }

        public event DataGridViewCellFormattingEventHandler CellFormatting
        {
            add { DataGridView.CellFormatting += value; }
            remove { DataGridView.CellFormatting -= value; }
        }

        public event DataGridViewCellEventHandler RowEnter
        {
            add { DataGridView.RowEnter += value; }
            remove { DataGridView.RowEnter -= value; }
        }

        public event DataGridViewRowPostPaintEventHandler RowPostPaint
        {
            add { DataGridView.RowPostPaint += value; }
            remove { DataGridView.RowPostPaint -= value; }
        }

        public event DataGridViewCellMouseEventHandler ColumnHeader
        {
            add { DataGridView.ColumnHeaderMouseClick += value; }
            remove { DataGridView.ColumnHeaderMouseClick -= value; }
        }
        /// <summary>
        /// Makes the last row the top visible row. An empty grid is left as it is, and any
        /// exception from setting the scroll position is swallowed.
        /// </summary>
        public void ScrollToLastRow()
        {
            try
            {
                if (DataGridView.RowCount > 0)
                    DataGridView.FirstDisplayedScrollingRowIndex = this.DataGridView.RowCount - 1;
            }
            catch (Exception)
            { }
        }

    }
}
