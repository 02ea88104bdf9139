/*
 * A grid control that shows InTransferingFormatTemplate items through one BindingSource, which
 * also drives selection, search and column sorting. CurrentChanged on the binding source raises
 * SelectionChanged unless _disableRefresh is set, and Clear, Remove and AddToSelection set that
 * flag around their bulk changes. _selectedItems caches the selection: SelectedItems rebuilds it
 * from the selected grid rows, while SelectAll and SelectPerson fill it from the binding source.
 * The three-argument Find keeps its matches between calls while IsFind stays true, so repeated
 * calls step through them; setting IsFind to false starts a new search.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;


namespace DeviceManagement.Controls
{
    /// <summary>
    /// Thrown by Add when the item is already in the list and has a Person; the message is that
    /// person's ToString text.
    /// </summary>
    public class DuplicatePersonException : Exception
    {
        public DuplicatePersonException(string message) : base(message)
        {
        }
    }

    public class FingerprintCollectionViewer : UserControl
    {
        /// <summary>
        /// Becomes true once the three-argument Find has built foundedRows; later calls reuse that
        /// list until a caller sets IsFind back to false.
        /// </summary>
        private bool _isFind;

        /// <summary>
        /// Flips on each header click: while false the next click sorts descending, while true it
        /// sorts ascending.
        /// </summary>
        private bool _isDesc;

        private System.Windows.Forms.DataGridView FingerprintsDataGridView;
        private System.Windows.Forms.BindingSource _bindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn PersonId;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerIndexColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn PersonName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceModel;
        private System.Windows.Forms.DataGridViewTextBoxColumn TemplateTypeToShow;
        private System.Windows.Forms.DataGridViewTextBoxColumn InClockName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Identification;
        private System.Windows.Forms.DataGridViewTextBoxColumn SensorType;

        private System.ComponentModel.IContainer components = null;

        public FingerprintCollectionViewer()
        {
            this.InitializeComponent();
        }

        public bool IsFind
        {
            get { return _isFind; }
            set { _isFind = value; }
        }

        /// <summary>
        /// Forwards handlers straight to the grid's ColumnHeaderMouseClick, so subscribers receive
        /// the grid, not this control, as sender.
        /// </summary>
        public event DataGridViewCellMouseEventHandler MouseHeader
        {
            add { FingerprintsDataGridView.ColumnHeaderMouseClick += value; }
            remove { FingerprintsDataGridView.ColumnHeaderMouseClick -= value; }
        }   
        #region Binding

        public BindingSource BindingSource
        {
            get
            {
                return _bindingSource;
            }
        }

        public object DataSource
        {
            get
            {
            	return _bindingSource.DataSource;
            }
            set
            {
                _bindingSource.DataSource = value;
                // Setting the grid source to null and then back to the binding source forces the
                // grid to rebind, so its columns and rows reflect the newly assigned list.
                FingerprintsDataGridView.DataSource = null;
                FingerprintsDataGridView.DataSource = _bindingSource;

            }
        }
        #endregion

        #region Selection changed event

        /// <summary>
        /// Cached selection. It is set to null whenever the selection notification runs or Refresh
        /// is called, and it is rebuilt by SelectedItems, SelectAll or SelectPerson.
        /// </summary>
        List<InTransferingFormatTemplate> _selectedItems;

        bool _disableRefresh = false;

        public event EventHandler SelectionChanged;

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // While _disableRefresh is set, this returns without clearing the cache or notifying,
            // so bulk edits raise no SelectionChanged.
            if (_disableRefresh)
                return;
            _selectedItems = null;
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        private void BindingSourceCurrentChanged(object sender, EventArgs e)
        {
            this.OnSelectionChanged(new EventArgs());
        }
	
	    /// <summary>
	    /// Gets the current.
	    /// </summary>
	    /// <value>
	    /// The current.
	    /// </value>
        public InTransferingFormatTemplate Current
        {
            get
            {
                // Null when the list is empty or the current item is not an
                // InTransferingFormatTemplate.
                return (_bindingSource.Current as InTransferingFormatTemplate);
            }
        }
        #endregion

        #region DataGridViewRowCollection Rows
        
        public DataGridViewRowCollection Rows
        {
            get
            {
                return FingerprintsDataGridView.Rows;
            }
        }
        #endregion

        #region Dispose and public methods

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // Reassigns the binding source to the grid, then drops the cached selection so the
            // next SelectedItems read rebuilds it.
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
        /// Добавляет указанный отпечаток пальца.
        /// </summary>
        /// <param name="fingerprint">The fingerprint.</param>
        public void Add(InTransferingFormatTemplate fingerprint)
        {
            try
            {
                // Contains uses the list's equality, so an item equal to one already present is
                // never added a second time, whether or not it has a Person.
                if (!(this.FingerprintsDataGridView.DataSource as BindingSource).Contains(fingerprint))
                     (this.FingerprintsDataGridView.DataSource as BindingSource).Add(fingerprint);
                else
                    if (fingerprint.Person != null)
                        throw new DuplicatePersonException(fingerprint.Person.ToString());
            }
            catch (Exception)
            {
            }
        }

        public List<InTransferingFormatTemplate> SelectedItems
        {
            get
            {
                try
                {
                    // A fresh list is built on every read. If a selected row is bound to some
                    // other type, the cast throws and the rows collected so far are returned.
                    _selectedItems = new List<InTransferingFormatTemplate>();

                    foreach (DataGridViewRow item in FingerprintsDataGridView.SelectedRows)
                        _selectedItems.Add((InTransferingFormatTemplate)item.DataBoundItem);
                }
                catch (Exception)
                {
                    
                }

                return _selectedItems;
                

            }
        }

        /// <summary>
        /// Sets all rows of control as selected.
        /// </summary>
        public void SelectAll()
        {
            try
            {
                // Reuses the cached list when there is one. The grid selects every row, while the
                // cache receives every item of the binding source in list order.
                if (_selectedItems == null) _selectedItems = new List<InTransferingFormatTemplate>(); else _selectedItems.Clear();
                FingerprintsDataGridView.SelectAll();
                foreach (var item in _bindingSource)
                    _selectedItems.Add(item as InTransferingFormatTemplate);

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills the cache from the binding source and separately selects the matching grid rows.
        /// Rows that were already selected stay selected, because nothing is cleared first. Items
        /// without a Person never match.
        /// </summary>
        public void SelectPerson(long personId)
        {
            try
            {
                if (_selectedItems == null) _selectedItems = new List<InTransferingFormatTemplate>(); else _selectedItems.Clear();

                foreach (var row in _bindingSource)
                {
                    var r = (InTransferingFormatTemplate)row;
                    if (r.Person != null && r.Person.Perno == personId)
                    {
                        _selectedItems.Add(r);
                    }
                }

                for (int i = 0; i < FingerprintsDataGridView.Rows.Count; i++)
                {
                    var fingerprint = FingerprintsDataGridView.Rows[i].DataBoundItem as InTransferingFormatTemplate;

                    if (fingerprint != null && fingerprint.Person != null && fingerprint.Person.Perno == personId)
                        FingerprintsDataGridView.Rows[i].Selected = true;
                }
            }
            catch (Exception)
            {

            }
        }

        public void RemoveSelectedItems()
        {
            // SelectedItems rebuilds the list from the grid first, so the removal follows the
            // current grid selection rather than the cache.
            Remove(SelectedItems);
        }

        public void Remove(List<InTransferingFormatTemplate> list)
        {
            // The flag keeps each single removal from firing SelectionChanged while the list
            // shrinks.
            _disableRefresh = true;
            if (list != null)
            {
                foreach (var item in list)
                    _bindingSource.Remove(item);
            }
            _disableRefresh = false;
        }
        /// <summary>
        /// Finds the specified name.
        /// </summary>
        /// <param name="name">Name of the column.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int Find(string name, object value)
        {
            // An exact match on the cell's ToString text wins and returns its row index. Otherwise
            // the first row whose text starts with the value becomes the current cell and -1 is
            // returned. Example: searching "12" over rows "123", "12" returns 1; over rows "123",
            // "125" it moves to row 0 and returns -1.
            int similar = -1;
            for (int i = 0; i < FingerprintsDataGridView.Rows.Count; i++)
            {
                // Rows with a null cell value are skipped; name must be the name of a grid column.
                if (FingerprintsDataGridView.Rows[i].Cells[name].Value != null)
                {
                    if (FingerprintsDataGridView.Rows[i].Cells[name].Value.ToString() == value.ToString())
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
            {
                FingerprintsDataGridView.CurrentCell = FingerprintsDataGridView.Rows[similar].Cells[name];
            }
            return -1;
        }

        List<DataGridViewCell> foundedRows;
        int similar = -1;
        /// <summary>
        /// On the first call (IsFind false) this collects every cell in column name whose text
        /// starts with value, then sets IsFind. Each call moves the current cell to
        /// foundedRows[foundedRowsCount], returns that position (not the grid row index) and
        /// increments foundedRowsCount. Example: with three matches starting from 0, successive
        /// calls return 0, 1 and 2, then -1.
        /// </summary>
        public int Find(string name, object value, ref int foundedRowsCount)
        {
            if (!_isFind)
            {
                foundedRowsCount = 0;
                similar = -1;
                foundedRows = new List<DataGridViewCell>();
                for (int i = 0; i < FingerprintsDataGridView.Rows.Count; i++)
                {
                    if (FingerprintsDataGridView.Rows[i].Cells[name].Value != null)
                        if (FingerprintsDataGridView.Rows[i].Cells[name].Value.ToString().StartsWith(value.ToString()))
                        {
                            if (!foundedRows.Contains(FingerprintsDataGridView.Rows[i].Cells[name]))
                                foundedRows.Add(FingerprintsDataGridView.Rows[i].Cells[name]);
                            if (similar == -1)
                                similar = i;
                        }
                }
                _isFind = true;
            }
            else
                similar = foundedRowsCount;
            if (similar != -1)
            {
                similar = foundedRowsCount;
                try
                {
                    if(foundedRowsCount < foundedRows.Count)
                    {
                        FingerprintsDataGridView.CurrentCell = foundedRows[similar];
                        foundedRowsCount++; 
                        return similar;
                    }
                }
                catch
                {
                }
            }
            return -1;
        }

        void DataGridViewDoubleClick(object sender, EventArgs e)
        {
            // Re-raises the grid's double-click as this control's own DoubleClick event.
            OnDoubleClick(e);
        }

        #endregion

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Clearing fires binding-source notifications. The flag stops them from reaching
            // SelectionChanged, so _selectedItems keeps its old contents.
            _disableRefresh = true;
            _bindingSource.Clear();
            _disableRefresh = false;
        }

        /// <summary>
        /// Selects every grid row whose item's Person has the Perno of a person in list, adding to
        /// the existing selection. A single selected row is cleared first, so a lone current-row
        /// selection is not kept. Rows whose item has no Person are skipped.
        /// </summary>
        public void AddToSelection(List<Person> list)
        {
            DisableRefresh();
            if (FingerprintsDataGridView.SelectedRows.Count == 1) FingerprintsDataGridView.ClearSelection();
            foreach(Person person in list)
            {
                foreach (DataGridViewRow row in FingerprintsDataGridView.Rows)
                {
                    if ((row.DataBoundItem as InTransferingFormatTemplate).Person != null)
                        if ((row.DataBoundItem as InTransferingFormatTemplate).Person.Perno == person.Perno)
                        {
                            row.Selected = true;
                        }
                }
            }
            EnableRefresh();
        }

        #region Events
        /// <summary>
        /// Occurs when cell is painted.
        /// </summary>
        public event DataGridViewCellPaintingEventHandler CellPainting
        {
            add { FingerprintsDataGridView.CellPainting += value; }
            remove { FingerprintsDataGridView.CellPainting -= value; }
        }

        public event EventHandler OnCollumnHeaderClick;
	
	    #endregion

	    #region ScrollToLastRow

        /// <summary>
        /// Scrolls to last row.
        /// </summary>
        public void ScrollToLastRow()
        {
            try 
	        {
                // The row-count check keeps the index from becoming -1 on an empty grid.
                if (FingerprintsDataGridView.RowCount > 0)
                {
                    FingerprintsDataGridView.FirstDisplayedScrollingRowIndex = FingerprintsDataGridView.RowCount - 1;
                }
	        }
	        catch (Exception)
	        {
		
	        }
		
        }

        #endregion

        /// <summary>
        /// Sorts only when DataSource is an IEnumerable&lt;InTransferingFormatTemplate&gt;, and
        /// only for the first six columns (Id through PersonName); clicks on other columns still
        /// flip _isDesc. The sorted result is a new List assigned to the binding source, so
        /// DataSource afterwards returns that list. Example: the first click on column 0 sorts by
        /// Id descending, and the next sorts ascending.
        /// </summary>
        private void DataGridViewColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var fingerprints = this.DataSource as IEnumerable<InTransferingFormatTemplate>;
            if (fingerprints == null) return;

            switch (e.ColumnIndex)
            {
                case 0:
                    _bindingSource.DataSource =
                        _isDesc ? (fingerprints.OrderBy(f => f.Id)).ToList() : (fingerprints.OrderByDescending(f => f.Id)).ToList();
                    break;
                case 1:
                    _bindingSource.DataSource =
                        _isDesc ? (fingerprints.OrderBy(f => f.PersonId)).ToList() : (fingerprints.OrderByDescending(f => f.PersonId)).ToList();
                    break;
                case 2:
                    _bindingSource.DataSource =
                        _isDesc ? (fingerprints.OrderBy(f => f.CardNumber)).ToList() : (fingerprints.OrderByDescending(f => f.CardNumber)).ToList();
                    break;
                case 3:
                    _bindingSource.DataSource =
                        _isDesc ? (fingerprints.OrderBy(f => f.FingerNumber)).ToList() : (fingerprints.OrderByDescending(f => f.FingerNumber)).ToList();
                    break;
                case 4:
                    _bindingSource.DataSource =
                        _isDesc ? (fingerprints.OrderBy(f => f.FingerIndex)).ToList() : (fingerprints.OrderByDescending(f => f.FingerIndex)).ToList();
                    break;
                case 5:
                    _bindingSource.DataSource =
                        _isDesc ? (fingerprints.OrderBy(f => f.PersonName)).ToList() : (fingerprints.OrderByDescending(f => f.PersonName)).ToList();
                    break;
                default:
                    break;
            }
            _isDesc = !_isDesc;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are bound by DataPropertyName with AutoGenerateColumns off, so only these eleven
        /// properties appear. Their order fixes the column indexes that the header-sort switch
        /// uses. The grid is read-only with full-row selection, which SelectedRows relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(FingerprintCollectionViewer));
            this.FingerprintsDataGridView = new System.Windows.Forms.DataGridView();
            this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PersonId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerIndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PersonName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TemplateTypeToShow = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InClockName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Identification = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SensorType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.FingerprintsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // FingerprintsDataGridView
            // 
            this.FingerprintsDataGridView.AllowUserToAddRows = false;
            this.FingerprintsDataGridView.AllowUserToDeleteRows = false;
            this.FingerprintsDataGridView.AutoGenerateColumns = false;
            this.FingerprintsDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(223, 225, 232);
            this.FingerprintsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FingerprintsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.Id,
                this.PersonId,
                this.CardNumber,
                this.FingerNo,
                this.FingerIndexColumn,
                this.PersonName,
                this.DeviceModel,
                this.TemplateTypeToShow,
                this.InClockName,
                this.Identification,
                this.SensorType});
            this.FingerprintsDataGridView.DataSource = this._bindingSource;
            resources.ApplyResources(this.FingerprintsDataGridView, "FingerprintsDataGridView");
            this.FingerprintsDataGridView.Name = "FingerprintsDataGridView";
            this.FingerprintsDataGridView.ReadOnly = true;
            this.FingerprintsDataGridView.RowHeadersVisible = false;
            this.FingerprintsDataGridView.RowTemplate.ReadOnly = true;
            this.FingerprintsDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.FingerprintsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.FingerprintsDataGridView.DoubleClick += new System.EventHandler(this.DataGridViewDoubleClick);
            // 
            // _bindingSource
            // 
            this._bindingSource.CurrentChanged += new System.EventHandler(this.BindingSourceCurrentChanged);
            // 
            // Id
            // 
            this.Id.DataPropertyName = "Id";
            resources.ApplyResources(this.Id, "Id");
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            // 
            // PersonId
            // 
            this.PersonId.DataPropertyName = "PersonId";
            this.PersonId.FillWeight = 57.20713F;
            resources.ApplyResources(this.PersonId, "PersonId");
            this.PersonId.Name = "PersonId";
            this.PersonId.ReadOnly = true;
            // 
            // CardNumber
            // 
            this.CardNumber.DataPropertyName = "CardNumber";
            resources.ApplyResources(this.CardNumber, "CardNumber");
            this.CardNumber.Name = "CardNumber";
            this.CardNumber.ReadOnly = true;
            // 
            // FingerNo
            // 
            this.FingerNo.DataPropertyName = "FingerNumber";
            this.FingerNo.FillWeight = 66.69633F;
            resources.ApplyResources(this.FingerNo, "FingerNo");
            this.FingerNo.Name = "FingerNo";
            this.FingerNo.ReadOnly = true;
            // 
            // FingerIndexColumn
            // 
            this.FingerIndexColumn.DataPropertyName = "FingerIndex";
            resources.ApplyResources(this.FingerIndexColumn, "FingerIndexColumn");
            this.FingerIndexColumn.Name = "FingerIndexColumn";
            this.FingerIndexColumn.ReadOnly = true;
            // 
            // PersonName
            // 
            this.PersonName.DataPropertyName = "PersonName";
            resources.ApplyResources(this.PersonName, "PersonName");
            this.PersonName.Name = "PersonName";
            this.PersonName.ReadOnly = true;
            // 
            // DeviceModel
            // 
            this.DeviceModel.DataPropertyName = "DeviceModel";
            resources.ApplyResources(this.DeviceModel, "DeviceModel");
            this.DeviceModel.Name = "DeviceModel";
            this.DeviceModel.ReadOnly = true;
            // 
            // TemplateTypeToShow
            // 
            this.TemplateTypeToShow.DataPropertyName = "TemplateTypeToShow";
            resources.ApplyResources(this.TemplateTypeToShow, "TemplateTypeToShow");
            this.TemplateTypeToShow.Name = "TemplateTypeToShow";
            this.TemplateTypeToShow.ReadOnly = true;
            // 
            // InClockName
            // 
            this.InClockName.DataPropertyName = "InClockName";
            resources.ApplyResources(this.InClockName, "InClockName");
            this.InClockName.Name = "InClockName";
            this.InClockName.ReadOnly = true;
            // 
            // Identification
            // 
            this.Identification.DataPropertyName = "IdentificationToShow";
            resources.ApplyResources(this.Identification, "Identification");
            this.Identification.Name = "Identification";
            this.Identification.ReadOnly = true;
            // 
            // SensorType
            // 
            this.SensorType.DataPropertyName = "SensorType";
            resources.ApplyResources(this.SensorType, "SensorType");
            this.SensorType.Name = "SensorType";
            this.SensorType.ReadOnly = true;
            // 
            // FingerprintCollectionViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FingerprintsDataGridView);
            this.Name = "FingerprintCollectionViewer";
            ((System.ComponentModel.ISupportInitialize)(this.FingerprintsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
