/*
 * Shows ClockDevice records in a read-only grid fed through a single BindingSource, with search,
 * header-click sorting and selection tracking. Callers set DataSource or use Clear, Add and
 * Remove, and later reads, sorts and removals all go through that same binding source. Selection
 * is exposed both as the binding source's current item and as a cached list of selected rows that
 * is rebuilt lazily after a selection change. DisableRefresh and EnableRefresh bracket bulk
 * changes so that no SelectionChanged event fires in between.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using BRIRARIA.FingerDataAccess.Models;

namespace DeviceManagement.Controls
{
    public partial class ClockSettingCollectionViewer : UserControl
    {
        /// <summary>
        /// Cache for SelectedItems; null means it must be rebuilt from the grid's selected rows on
        /// the next read.
        /// </summary>
        private List<ClockDevice> _selectedItems;
        private List<ClockDevice> _items;
        /// <summary>
        /// While true, current-item changes neither clear the selection cache nor raise
        /// SelectionChanged.
        /// </summary>
        private bool _disableRefresh;
        /// <summary>
        /// Shared by all columns: false makes the next header click sort descending and true
        /// ascending, and it flips after every header click that finds a list, whichever column was
        /// clicked.
        /// </summary>
        private bool _isDesc;

        private BindingSource _bindingSource;

        public ClockSettingCollectionViewer()
        {
            InitializeComponent();
        }
        private void ClockSettingCollectionViewerLoad(object sender, EventArgs e)
        {
            // Index 0 makes searches look in the ClockName column; any other index searches
            // ConnectionString.
            SearchFieldComboBox.SelectedIndex = 0;
            // Columns come only from the designer and bind by DataPropertyName, so the grid must
            // not add its own columns for the bound properties.
            ClocksDataGridView.AutoGenerateColumns = false;
        }
       

        /// <summary>
        /// Item at the binding source's position, or null when the list is empty or that item is
        /// not a ClockDevice.
        /// </summary>
        public ClockDevice Current
        {
            get { return _bindingSource.Current as ClockDevice; }
        }

        public bool MultiSelect
        {
            get { return ClocksDataGridView.MultiSelect; }
            set
            {
                ClocksDataGridView.MultiSelect = value;
            }
        }
        /// <summary>
        /// Only repaints the control and the grid; it does not rebind data or raise
        /// SelectionChanged.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            ClocksDataGridView.Refresh();
        }
        public void DisableRefresh()
        {
            _disableRefresh = true;
        }
        public void EnableRefresh()
        {
            _disableRefresh = false;
            // Re-enabling repaints but raises no SelectionChanged for changes made while disabled,
            // so the selection cache can still hold the rows it had before.
            Refresh();
        }
        public virtual void Clear()
        {
            _bindingSource.Clear();
        }
        public void Add(ClockDevice clockSetting)
        {
            try
            {
                // An item the list already contains, by the list's equality check, is not added a
                // second time.
                if (!_bindingSource.Contains(clockSetting))
                    _bindingSource.Add(clockSetting);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public BindingSource BindingSource
        {
            get { return _bindingSource; }
        }

        public ClockDevice SelectedItem
        {
            get
            {
                // Reads through the grid, so this is null until DataSource has been set and the
                // grid bound to the binding source.
                var bsTemp = ClocksDataGridView.DataSource as BindingSource;
                return bsTemp == null ? null : bsTemp.Current as ClockDevice;
            }
        }

        public List<ClockDevice> SelectedItems
        {
            get
            {
                // Built from the grid's selected rows and then reused until OnSelectionChanged or
                // SelectAll resets it; a row whose bound item is not a ClockDevice adds null.
                if (_selectedItems == null)
                {
                    _selectedItems = new List<ClockDevice>();

                    foreach (DataGridViewRow dataGridViewRow in ClocksDataGridView.SelectedRows)
                        _selectedItems.Add(dataGridViewRow.DataBoundItem as ClockDevice);
                }
                return _selectedItems;
            }
        }
        public event EventHandler SelectionChanged;
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // While refresh is disabled the cache is kept and subscribers are not told.
            if (_disableRefresh)
                return;
            _selectedItems = null;

            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }
        private void ClockSettingBindingSourceCurrentChanged(object sender, EventArgs e)
        {
            if (_disableRefresh) return;
            OnSelectionChanged(new EventArgs());
        }

        public event EventHandler OnCollumnsHeaderClilck;

        public void RemoveSelectedItems()
        {
            // Removes the rows in the cached selection; SelectedItems builds that list first if it
            // is null.
            Remove(SelectedItems);
        }

        /// <summary>
        /// Removes each given item from the binding source, so the change shows both in the grid
        /// and in the list that DataSource returns.
        /// </summary>
        public void Remove(List<ClockDevice> list)
        {
            foreach (ClockDevice clockDevice in list)
            {
                _bindingSource.Remove(clockDevice);
            }
        }

        /// <summary>
        /// Searches the grid column whose Name is name, comparing cell text to value without regard
        /// to case. An exact match moves the current cell there and returns its row index;
        /// otherwise the first row whose text contains value gets the current cell, but -1 is still
        /// returned. Example: rows "Gate A" and "Gate B" searched for "gate" have no exact match,
        /// so row 0 becomes current and -1 is returned.
        /// </summary>
        public int Find(string name, object value)
        {
            try
            {
                var tempIndex = -1;
                for (int rowIndex = 0; rowIndex < ClocksDataGridView.Rows.Count; rowIndex++)
                {
                    if (ClocksDataGridView.Rows[rowIndex].Cells[name].Value.ToString().ToLower() == value.ToString().ToLower())
                    {
                        ClocksDataGridView.CurrentCell = ClocksDataGridView.Rows[rowIndex].Cells[name];
                        return rowIndex;
                    }
                    // Only the first partial match is remembered; later partial matches are
                    // ignored.
                    if (ClocksDataGridView.Rows[rowIndex].Cells[name].Value.ToString().ToLower().Contains(value.ToString().ToLower()))
                        if (tempIndex == -1)
                            tempIndex = rowIndex;
                }
                if (tempIndex != -1)
                    ClocksDataGridView.CurrentCell = ClocksDataGridView.Rows[tempIndex].Cells[name];
                return -1;
            }
            catch
            {
                // Any failure, such as an unknown column name or a null cell value, ends the
                // search with -1.
                return -1;
            }
        }

        /// <summary>
        /// Selects every grid row and refills the selection cache with all items of the binding
        /// source, in list order.
        /// </summary>
        public void SelectAll()
        {
            try
            {
                // When the cache is null this throws and the empty catch swallows it; the list is
                // then created below.
                _selectedItems.Clear();
            }
            catch { }

            if (_selectedItems == null)
                _selectedItems = new List<ClockDevice>();

            ClocksDataGridView.SelectAll();
            foreach (ClockDevice temp in _bindingSource)
                _selectedItems.Add(temp);
        }

        /// <summary>
        /// Sorts by the clicked column by replacing the binding source's data with a new sorted
        /// list, while the grid keeps showing the same binding source. Nothing happens if
        /// DataSource is not a sequence of ClockDevice.
        /// </summary>
        private void DataGridViewColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var list = DataSource as IEnumerable<ClockDevice>;
            if (list == null) return;

            switch (e.ColumnIndex)
            {
                case 0: //ClockName   
                    // Example: with _isDesc false, the first click on the name column orders Z to
                    // A, and the next click on any column sorts ascending.
                    _bindingSource.DataSource = _isDesc.Equals(true) ? list.OrderBy(c => c.Name).ToList() : list.OrderByDescending(c => c.Name).ToList();
                    break;
                case 1: //ConnectionType     
                    // Enum-backed columns sort by their text names, not by their numeric values.
                    _bindingSource.DataSource = _isDesc.Equals(true) ? (object)list.OrderBy(c => c.ConnectionType.ToString()).ToList() : list.OrderByDescending(c => c.ConnectionType.ToString()).ToList();
                    break;
                case 2: //ConnectionString
                    _bindingSource.DataSource = _isDesc.Equals(true) ? list.OrderBy(c => c.ConnectionString).ToList() : list.OrderByDescending(c => c.ConnectionString).ToList();                    
                    break;
                case 3: //ClockDeviceType
                    _bindingSource.DataSource = _isDesc.Equals(true) ? list.OrderBy(c => c.Model.ToString()).ToList() : list.OrderByDescending(c => c.Model.ToString()).ToList();
                    break;
                case 4: //ClockSerial    
                    _bindingSource.DataSource = _isDesc.Equals(true) ? list.OrderBy(c => c.SerialNumber).ToList() : list.OrderByDescending(c => c.SerialNumber).ToList();                    
                    break;
                case 5: //IsActive
                    // Ascending puts false before true, so a descending sort lists active clocks
                    // first.
                    _bindingSource.DataSource = _isDesc.Equals(true) ? list.OrderBy(c => c.IsActive).ToList() : list.OrderByDescending(c => c.IsActive).ToList();
                    break;
            }
            _isDesc = _isDesc.Equals(true) ? false : true;
        }

        private void DataGridViewCellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header row, so double-clicking a header does not raise the
            // control's DoubleClick event.
            if (e.RowIndex > -1)
                OnDoubleClick(e);
        }

        private void SearchButtonClick(object sender, EventArgs e)
        {
            // Blank or whitespace-only text starts no search; typing, clicking the button and
            // switching the field all re-run the same search on the trimmed text.
            if (SearchValueTextBox.Text.Trim() == string.Empty) return;
            Find(SearchFieldComboBox.SelectedIndex == 0 ? "ClockName" : "ConnectionString", SearchValueTextBox.Text.Trim());
        }
        private void SearchValueTextBoxTextChanged(object sender, EventArgs e)
        {
            if (SearchValueTextBox.Text.Trim() == string.Empty) return;
            Find(SearchFieldComboBox.SelectedIndex == 0 ? "ClockName" : "ConnectionString", SearchValueTextBox.Text.Trim());
        }
        private void SearchFieldComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SearchValueTextBox.Text.Trim() == string.Empty) return;
            Find(SearchFieldComboBox.SelectedIndex == 0 ? "ClockName" : "ConnectionString", SearchValueTextBox.Text.Trim());
        }

        public object DataSource
        {
            get
            {
                // After a header sort this is the sorted list that replaced the one originally
                // set.
                return _bindingSource.DataSource;
            }
            set
            {
                try
                {
                    // The grid is unbound while the data changes and bound again after, so Mono's
                    // grid maps its columns through DataPropertyName to the new list's properties.
                    // Errors here are shown in a message box instead of being thrown.
                    ClocksDataGridView.DataSource = null;
                    _bindingSource.DataSource = value;
                    ClocksDataGridView.DataSource = _bindingSource;
                    ClocksDataGridView.AutoGenerateColumns = false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }
    }
}
