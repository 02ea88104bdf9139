/*
 * Wraps a read-only, full-row-select DataGridView bound through a BindingSource and exposes its
 * rows, selection and several grid events to callers. Find searches one column and remembers where
 * it stopped, so repeated calls step forward through the matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Other;

namespace DeviceManagement.Controls.Hardware
{
    public partial class InTransferingFormatTemplateCollectionViewer : UserControl
    {
 
        /// <summary>
        /// Last search column, value and matched row. A different column or value resets the row to
        /// -1, so the search starts again from the top.
        /// </summary>
        private string _oldFindColumnName;
        private string _oldFindValue;
        private int _oldFindIndex;
        private bool _isDesc;
        private IEnumerable<InTransferingFormatTemplate> fingerPrints; 
        public InTransferingFormatTemplateCollectionViewer()
        {
            InitializeComponent();
        }

        public  void  SelectAll()
        {
            DataGridView.SelectAll();
        }

        public  void  InvalidateRow(int rowIndex)
        {
            DataGridView.InvalidateRow(rowIndex);
        }

        public DataGridViewRowCollection Rows
        {
            get { return DataGridView.Rows; }
        }

        public object DataSource
        {
            get { return bindingSource1.DataSource; }
            set
            {
                // After the source's content changes, the grid is bound to the binding source
                // again.
                this.bindingSource1.DataSource = value;
                DataGridView.DataSource = bindingSource1;
            }
        }


        /// <summary>
        /// An exact text match after the remembered row ends the search at once; otherwise the
        /// first substring match after it is selected when the loop ends. E.g. column values 12,
        /// 123, 12 searched for 12: the first call selects row 0. The second records row 1 as a
        /// substring hit, then selects row 2 exactly. A third finds nothing after row 2 and leaves
        /// the selection unchanged.
        /// </summary>
        public void Find(string name, string value)
        {
            if (name != _oldFindColumnName || value!=_oldFindValue)
                _oldFindIndex = -1;
            _oldFindColumnName = name;
            _oldFindValue = value;
            // An unknown column name ends the search, but only after the remembered name and value
            // were updated.
            if (!DataGridView.Columns.Contains(name))
                return;
            var colindex = DataGridView.Columns[name].Index;
            var weakList = -1;

            for (var index = 0; index < DataGridView.Rows.Count; index++)
            {
                // Null cells are skipped; all others are compared through ToString.
                if (DataGridView.Rows[index].Cells[colindex].Value == null)
                    continue;

                if (DataGridView.Rows[index].Cells[colindex].Value.ToString() == value)
                {
                    if (index > _oldFindIndex)
                    {
                        DataGridView.CurrentCell = DataGridView.Rows[index].Cells[colindex];
                        _oldFindIndex = index;
                        return;
                    }
                }
                else if (DataGridView.Rows[index].Cells[colindex].Value.ToString().Contains(value) && weakList == -1)
                {
                    if ( index > _oldFindIndex)
                    {
                        weakList = index;
                        // A substring hit also advances the remembered row, so a later exact match
                        // must lie beyond it.
                        _oldFindIndex = index;
                    }
                }
            }

            if (weakList!=-1)
            {
                DataGridView.CurrentCell = DataGridView.Rows[weakList].Cells[name];
            }

        }

        public DataGridViewSelectedRowCollection SelectedItems
        {
            get { return DataGridView.SelectedRows; }
        }

        /// <summary>
        /// These event wrappers attach handlers straight to the inner grid; ColumnHeader maps to
        /// ColumnHeaderMouseClick.
        /// </summary>
        public event EventHandler  SelectionChanged
        {
            add { this.DataGridView.SelectionChanged += value; }
            remove { this.DataGridView.SelectionChanged -= value; }
        }

        public event DataGridViewCellPaintingEventHandler CellPainting
        {
            add { this.DataGridView.CellPainting += value; }
            remove { this.DataGridView.CellPainting -= value; }
        }

        public event DataGridViewCellEventHandler RowEnter
        {
            add { this.DataGridView.RowEnter += value; }
            remove { this.DataGridView.RowEnter -= value; }
        }

        public event DataGridViewRowPostPaintEventHandler RowPostPaint
        {
            add { this.DataGridView.RowPostPaint += value; }
            remove { this.DataGridView.RowPostPaint -= value; }
        }

        public event DataGridViewCellMouseEventHandler ColumnHeader
        {
            add { this.DataGridView.ColumnHeaderMouseClick += value; }
            remove { this.DataGridView.ColumnHeaderMouseClick -= value; }
        }
         

        private void DataGridView_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
             
        }

        public  void ScrollToLastRow()
        {
            try
            {
                // An empty grid is left alone, and any scrolling error is discarded.
                if (DataGridView.RowCount > 0)
                {
                    DataGridView.FirstDisplayedScrollingRowIndex = DataGridView.RowCount - 1;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
