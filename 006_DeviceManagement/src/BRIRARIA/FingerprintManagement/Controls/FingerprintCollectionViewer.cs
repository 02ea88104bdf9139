/*
 * Shows FingerPrint records in a read-only, full-row-select grid bound through _bindingSource, and
 * lets the host add, remove, select and search rows. A change of the binding source's current item
 * raises SelectionChanged and drops the cached _selectedItems, except while the _disableRefresh
 * flag is set by Remove, Clear or AddToSelection, so bulk edits do not fire it once per row.
 * Several methods swallow every exception, so a failure can leave the grid partly updated without
 * telling the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;


namespace BRIRARIA.FingerprintManagement.Controls
{
    public partial class FingerprintCollectionViewer : UserControl
    {
        /// <summary>
        /// When true, the three-argument Find skips the scan and steps through the candidates
        /// already stored in foundedRows; setting IsFind to false forces a new scan.
        /// </summary>
        private bool _isFind = false;
        private bool _isDesc = false;
        private List<FingerPrint> _selectedItems;
        /// <summary>
        /// A plain flag, not a counter, so a nested EnableRefresh turns events back on for the
        /// outer caller as well.
        /// </summary>
        private bool _disableRefresh = false;

        public bool IsFind
        {
            get { return _isFind; }
            set { _isFind = value; }
        }
        
        public FingerprintCollectionViewer()
        {
            InitializeComponent();
        }

        public event DataGridViewCellMouseEventHandler MouseHeader
        {
            add { FingerprintsDataGridView.ColumnHeaderMouseClick += value; }
            remove { FingerprintsDataGridView.ColumnHeaderMouseClick -= value; }
        }
        public BindingSource BindingSource
        {
            get { return _bindingSource; }
        }
        
        public object DataSource
        {
            get { return _bindingSource.DataSource; }
            // The grid is pointed at the same BindingSource again after its DataSource changes.
            set
            {
                _bindingSource.DataSource = value;
                FingerprintsDataGridView.DataSource = _bindingSource;
            }
        }

        public event EventHandler SelectionChanged;
        
        /// <summary>
        /// The cache is dropped before raising, so the next read of SelectedItems reflects the new
        /// selection.
        /// </summary>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (_disableRefresh)
                return;
            _selectedItems = null;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        private void BindingSourceCurrentChanged(object sender, EventArgs e)
        {
            OnSelectionChanged(new EventArgs());
        }

        public FingerPrint Current
        {
            get { return _bindingSource.Current as FingerPrint; }
        }

        public event DataGridViewCellPaintingEventHandler CellPainting
        {
            add { FingerprintsDataGridView.CellPainting += value; }
            remove { FingerprintsDataGridView.CellPainting -= value; }
        }

        public DataGridViewRowCollection Rows
        {
            get { return FingerprintsDataGridView.Rows; }
        }

        public override void Refresh()
        {
            base.Refresh();
            FingerprintsDataGridView.DataSource = _bindingSource;
            FingerprintsDataGridView.Refresh();
            _selectedItems = null;
        }


        public void DisableRefresh()
        {
            _disableRefresh = true;
        }

        public void EnableRefresh()
        {
            _disableRefresh = false;
        }

        /// <summary>
        /// Adds only when the grid is bound to a BindingSource that does not yet contain the item.
        /// Otherwise the DuplicatePersonException thrown here is caught by the empty catch, as is a
        /// NullReferenceException for a null fingerprint, so nothing is added.
        /// </summary>
        public void Add(FingerPrint fingerprint)
        {
            try
            {
                BindingSource source = FingerprintsDataGridView.DataSource as BindingSource;
                if (source != null && !source.Contains(fingerprint))
                {
                    (FingerprintsDataGridView.DataSource as BindingSource).Add(fingerprint);
                }
                else
                {
                    if (fingerprint.Person != null)
                        throw (new DuplicatePersonException(fingerprint.Person.ToString()));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the cache from the grid's selected rows on every read; a row whose bound item
        /// is not a FingerPrint adds null.
        /// </summary>
        public List<FingerPrint> SelectedItems
        {
            get
            {
                try
                {
                    _selectedItems = new List<FingerPrint>();

                    foreach (DataGridViewRow row in FingerprintsDataGridView.SelectedRows)
                    {
                        _selectedItems.Add(row.DataBoundItem as FingerPrint);
                    }
                }
                catch (Exception)
                {
                }
                return _selectedItems;
            }
        }

        /// <summary>
        /// Any item that is not a FingerPrint makes the foreach cast throw, which is swallowed and
        /// leaves the cache partly filled.
        /// </summary>
        public void SelectAll()
        {
            try
            {
                if (_selectedItems == null)
                    _selectedItems = new List<FingerPrint>();
                else
                    _selectedItems.Clear();

                FingerprintsDataGridView.SelectAll();
                foreach (FingerPrint fp in _bindingSource)
                {
                    _selectedItems.Add(fp);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds matching rows to the grid selection without clearing rows already selected. For
        /// personId 7 and rows with Person 7, 3, 7, rows 0 and 2 become selected and the cache
        /// holds two records.
        /// </summary>
        public void SelectPerson(long personId)
        {
            try
            {
                if (_selectedItems == null)
                    _selectedItems = new List<FingerPrint>();
                else
                    _selectedItems.Clear();
                foreach (FingerPrint fp in _bindingSource)
                {
                    if (fp.Person == personId)
                    {
                        _selectedItems.Add(fp);
                    }
                }
                for (int i = 0; i < FingerprintsDataGridView.Rows.Count; i++)
                {
                    var fp = (FingerprintsDataGridView.Rows[i].DataBoundItem as FingerPrint);
                    if (fp.Person == personId)
                    {
                        this.FingerprintsDataGridView.Rows[i].Selected = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void RemoveSelectedItems()
        {
            Remove(SelectedItems);
        }

        /// <summary>
        /// Suppressing events here means that removing several rows raises no SelectionChanged,
        /// even though the current item changes; a null list removes nothing.
        /// </summary>
        public void Remove(List<FingerPrint> list)
        {
            _disableRefresh = true;
            if (list != null)
            {
                foreach (FingerPrint item in list)
                {
                    _bindingSource.Remove(item);
                }
            }       
            _disableRefresh = false;
        }

        /// <summary>
        /// Returns the index of the first row whose cell equals the trimmed text and makes that
        /// cell current. Failing that, it moves to the first row whose value starts with the
        /// untrimmed text but still returns -1: for cells "120" and "1234" and value "12", row 0
        /// becomes current and -1 is returned.
        /// </summary>
        public int Find(string name, object value)
        {
            int similar = -1;
            for (int i = 0; i < FingerprintsDataGridView.Rows.Count; ++i)
            {
                if (FingerprintsDataGridView.Rows[i].Cells[name].Value != null)
                {
                    // Equals compares the raw cell object with a string, so a cell holding a
                    // non-string value can only match by prefix.
                    if (FingerprintsDataGridView.Rows[i].Cells[name].Value.Equals(value.ToString().Trim()))
                    {
                        FingerprintsDataGridView.CurrentCell = FingerprintsDataGridView.Rows[i].Cells[name];
                        return i;
                    }
                    else if (FingerprintsDataGridView.Rows[i].Cells[name].Value.ToString().StartsWith(value.ToString()))
                    {
                        if (similar == -1)
                            similar = i;
                    }
                }
            }

            if (similar != -1)
                FingerprintsDataGridView.CurrentCell = FingerprintsDataGridView.Rows[similar].Cells[name];

            return -1;
        }

        private int similar = -1;
        private List<DataGridViewCell> foundedRows;//  сюда записываются возможные варианты 
        /// <summary>
        /// The first call, while IsFind is false, scans all rows. It returns an exact match at
        /// once, leaving IsFind unset, or it stores each prefix-matching cell in foundedRows and
        /// sets IsFind. Each call then shows foundedRows[foundedRowsCount] when that index is in
        /// range. With three candidates, the first call shows candidate 0, a later call passing 2
        /// shows candidate 2, and one passing 3 moves nothing.
        /// </summary>
        public int Find(string name, object value, int foundedRowsCount)
        {
            if (!_isFind)
            {
                foundedRowsCount = 0;
                similar = -1;
                foundedRows = new List<DataGridViewCell>();
                for (int i = 0; i < FingerprintsDataGridView.Rows.Count; ++i)
                {
                    if (FingerprintsDataGridView.Rows[i].Cells[name].Value != null)
                    {
                        if (FingerprintsDataGridView.Rows[i].Cells[name].Value.Equals(value.ToString().Trim()))
                        {
                            FingerprintsDataGridView.CurrentCell = FingerprintsDataGridView.Rows[i].Cells[name];
                            return i;
                        }
                        else if (FingerprintsDataGridView.Rows[i].Cells[name].Value.ToString().StartsWith(value.ToString()))
                        {
                            if (!foundedRows.Contains(FingerprintsDataGridView.Rows[i].Cells[name]))
                            {
                                foundedRows.Add(FingerprintsDataGridView.Rows[i].Cells[name]);
                            }
                            if (similar == -1)
                                similar = i;
                        }
                    }
                }
                _isFind = true;
            }
            else
            {
                similar = foundedRowsCount;
            }


            if (similar != -1)
            {
                similar = foundedRowsCount;
                try
                {
                    if (foundedRowsCount < foundedRows.Count)
                    {
                        this.FingerprintsDataGridView.CurrentCell = foundedRows[similar];
                        // foundedRowsCount is a value parameter, so this increment stays local;
                        // the caller must pass a larger index to move on.
                        foundedRowsCount++;
                    }
                }
                catch 
                {
                }
            }

            return -1;
        }

        private void DataGridViewDoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        /// <summary>
        /// The finally turns SelectionChanged back on even if clearing throws.
        /// </summary>
        public void Clear()
        {
            _disableRefresh = true;
            try
            {
                if (FingerprintsDataGridView.DataSource == null)
                    FingerprintsDataGridView.Rows.Clear();
                else
                    _bindingSource.Clear();
            }
            finally
            {
                _disableRefresh = false;
            }
        }

        /// <summary>
        /// Selects each row whose FingerPrint has a Person and whose PersonRef.Perno equals a
        /// listed person's Perno. A selection of exactly one row is cleared first and so gets
        /// replaced, while two or more selected rows are extended.
        /// </summary>
        public void AddToSelection(List<Person> list)
        {
            DisableRefresh();
            if (FingerprintsDataGridView.SelectedRows.Count == 1)
            {
                FingerprintsDataGridView.ClearSelection();
            }
            foreach (Person item in list)
            {
                foreach (DataGridViewRow row in FingerprintsDataGridView.Rows)
                {
                    if ((row.DataBoundItem as FingerPrint).Person != null && (row.DataBoundItem as FingerPrint).PersonRef.Perno == item.Perno)
                    {
                        row.Selected = true;
                    }
                }
            }
            EnableRefresh(); 
        }

        public event EventHandler OnCollumnHeaderClick;


        /// <summary>
        /// Any exception from setting the scroll position is ignored.
        /// </summary>
        public void ScrollToLastRow()
        {
            try
            {
                if (this.FingerprintsDataGridView.RowCount > 0)
                {
                    this.FingerprintsDataGridView.FirstDisplayedScrollingRowIndex =
                        this.FingerprintsDataGridView.RowCount - 1;
                }
            }
            catch (Exception)
            {}
        }

    }
}
