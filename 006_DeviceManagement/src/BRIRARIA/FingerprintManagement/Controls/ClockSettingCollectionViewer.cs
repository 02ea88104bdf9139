/*
 * Lists ClockSetting records in a read-only, full-row-select grid fed through one BindingSource,
 * with a search bar and sortable column headers. Callers set DataSource, then read the selection
 * either as Current or as the cached SelectedItems list, which is dropped each time the current
 * item changes and SelectionChanged fires. DisableRefresh and EnableRefresh bracket bulk changes
 * so that neither the event nor the cache reset happens in between. Searching moves the grid's
 * current cell, and header clicks replace the data source with a sorted copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;

namespace BRIRARIA.FingerprintManagement.Controls
{
	public class ClockSettingCollectionViewer : UserControl
	{
		private List<ClockSetting> _selectedItems;

		private List<ClockSetting> _items;

		private bool _disableRefresh;

		/// <summary>
		/// Sort direction for the next header click: false sorts descending and true sorts
		/// ascending, so the first click sorts descending.
		/// </summary>
		private bool _isDesc;

		private IContainer components;

		private BindingSource _bindingSource;

		private TableLayoutPanel tableLayoutPanel1;

		private Label label1;

		private ComboBox SearchFieldComboBox;

		private TextBox SearchValueTextBox;

		private Button SearchButton;

		private DataGridView ClocksDataGridView;

		private DataGridViewTextBoxColumn ClockName;

		private DataGridViewTextBoxColumn ConnectionType;

		private DataGridViewTextBoxColumn ConnectionString;

		private DataGridViewTextBoxColumn ClockDeviceType;

		private DataGridViewTextBoxColumn ClockSerial;

		private DataGridViewCheckBoxColumn IsActive;

		public bool MultiSelect
		{
			get
			{
				return ClocksDataGridView.MultiSelect;
			}
			set
			{
				ClocksDataGridView.MultiSelect = value;
			}
		}

		public BindingSource BindingSource => _bindingSource;

		public object DataSource
		{
			get
			{
				return _bindingSource.DataSource;
			}
			// Binding through _bindingSource keeps Current, Add, Remove and Clear working on the
			// same list the grid shows; any failure only shows a message box.
			set
			{
				try
				{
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

		public ClockSetting Current => _bindingSource.Current as ClockSetting;

		public ClockSetting SelectedItem
		{
			get
			{
				BindingSource bindingSource = ClocksDataGridView.DataSource as BindingSource;
				if (bindingSource != null)
				{
					return bindingSource.Current as ClockSetting;
				}
				return null;
			}
		}

		public List<ClockSetting> SelectedItems
		{
			get
			{
				// Built once per selection change; later reads return the same list until
				// OnSelectionChanged clears it or SelectAll refills it.
				if (_selectedItems == null)
				{
					_selectedItems = new List<ClockSetting>();
					foreach (DataGridViewRow selectedRow in ClocksDataGridView.SelectedRows)
					{
						_selectedItems.Add(selectedRow.DataBoundItem as ClockSetting);
					}
				}
				return _selectedItems;
			}
		}

		public event EventHandler SelectionChanged;

		public event EventHandler OnCollumnsHeaderClilck;

		public ClockSettingCollectionViewer()
		{
			InitializeComponent();
		}

		private void ClockSettingCollectionViewerLoad(object sender, EventArgs e)
		{
			// Setting the index also fires SearchFieldComboBoxSelectedIndexChanged, which searches
			// only if the text box already holds text.
			SearchFieldComboBox.SelectedIndex = 0;
			ClocksDataGridView.AutoGenerateColumns = false;
		}

		public override void Refresh()
		{
			base.Refresh();
			ClocksDataGridView.Refresh();
		}

		public virtual void Clear()
		{
			// An unbound grid owns its rows, so they are cleared directly; otherwise clearing the
			// binding source empties the grid.
			if (ClocksDataGridView.DataSource == null)
			{
				ClocksDataGridView.Rows.Clear();
			}
			else
			{
				_bindingSource.Clear();
			}
		}

		public void DisableRefresh()
		{
			_disableRefresh = true;
		}

		public void EnableRefresh()
		{
			_disableRefresh = false;
			Refresh();
		}

		public void Add(ClockSetting clockSetting)
		{
			try
			{
				// Adding an item that is already in the list does nothing, and any exception from
				// the binding source is swallowed.
				if (!_bindingSource.Contains(clockSetting))
				{
					_bindingSource.Add(clockSetting);
				}
			}
			catch (Exception)
			{
			}
		}

		protected virtual void OnSelectionChanged(EventArgs e)
		{
			if (!_disableRefresh)
			{
				_selectedItems = null;
				this.SelectionChanged?.Invoke(this, e);
			}
		}

		private void ClockSettingBindingSourceCurrentChanged(object sender, EventArgs e)
		{
			if (!_disableRefresh)
			{
				OnSelectionChanged(new EventArgs());
			}
		}

		public void RemoveSelectedItems()
		{
			Remove(SelectedItems);
		}

		public void Remove(List<ClockSetting> list)
		{
			foreach (ClockSetting item in list)
			{
				_bindingSource.Remove(item);
			}
		}

		/// <summary>
		/// Compares cell text case-insensitively in the named column. An exact match becomes the
		/// current cell and returns its row index; otherwise the first row that contains the value
		/// becomes current, but -1 is still returned. For rows "Gate" and "Gate2" with value "gat",
		/// row 0 becomes current and the result is -1. A null cell value or an unknown column name
		/// ends the search with -1.
		/// </summary>
		public int Find(string name, object value)
		{
			try
			{
				int num = -1;
				for (int i = 0; i < ClocksDataGridView.Rows.Count; i++)
				{
					if (ClocksDataGridView.Rows[i].Cells[name].Value.ToString().ToLower() == value.ToString().ToLower())
					{
						ClocksDataGridView.CurrentCell = ClocksDataGridView.Rows[i].Cells[name];
						return i;
					}
					if (ClocksDataGridView.Rows[i].Cells[name].Value.ToString().ToLower().Contains(value.ToString().ToLower()) && num == -1)
					{
						num = i;
					}
				}
				if (num != -1)
				{
					ClocksDataGridView.CurrentCell = ClocksDataGridView.Rows[num].Cells[name];
				}
				return -1;
			}
			catch
			{
				return -1;
			}
		}

		public void SelectAll()
		{
			// On first use the cache is null and Clear throws; the catch lets execution reach the
			// null check below, which creates the list.
			try
			{
				_selectedItems.Clear();
			}
			catch
			{
			}
			ClocksDataGridView.SelectAll();
			if (_selectedItems == null)
			{
				_selectedItems = new List<ClockSetting>();
			}
			foreach (ClockSetting item in _bindingSource)
			{
				_selectedItems.Add(item);
			}
		}

		private void DataGridViewColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Runs only when the data source is a ClockSetting sequence; the sorted copy replaces
			// it, so later clicks re-sort that copy.
			if (!(DataSource is IEnumerable<ClockSetting> source))
			{
				return;
			}
			// Column indexes follow the grid's column order: name, connection type (compared as
			// text), connection string, device type, serial and active flag.
			switch (e.ColumnIndex)
			{
			case 0:
				_bindingSource.DataSource = ((!_isDesc.Equals(true)) ? source.OrderByDescending((ClockSetting c) => c.Name).ToList() : source.OrderBy((ClockSetting c) => c.Name).ToList());
				break;
			case 1:
				_bindingSource.DataSource = ((!_isDesc.Equals(true)) ? source.OrderByDescending((ClockSetting c) => c.ConnectionType.ToString()).ToList() : source.OrderBy((ClockSetting c) => c.ConnectionType.ToString()).ToList());
				break;
			case 2:
				_bindingSource.DataSource = ((!_isDesc.Equals(true)) ? source.OrderByDescending((ClockSetting c) => c.ConnectionString).ToList() : source.OrderBy((ClockSetting c) => c.ConnectionString).ToList());
				break;
			case 3:
				_bindingSource.DataSource = ((!_isDesc.Equals(true)) ? source.OrderByDescending((ClockSetting c) => c.ClockDeviceType).ToList() : source.OrderBy((ClockSetting c) => c.ClockDeviceType).ToList());
				break;
			case 4:
				_bindingSource.DataSource = ((!_isDesc.Equals(true)) ? source.OrderByDescending((ClockSetting c) => c.ClockSerial).ToList() : source.OrderBy((ClockSetting c) => c.ClockSerial).ToList());
				break;
			case 5:
				_bindingSource.DataSource = ((!_isDesc.Equals(true)) ? source.OrderByDescending((ClockSetting c) => c.IsActive).ToList() : source.OrderBy((ClockSetting c) => c.IsActive).ToList());
				break;
			}
			// One direction flag is shared by all columns. It flips after every header click.
			_isDesc = !_isDesc.Equals(true);
		}

		private void DataGridViewCellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Row index -1 is the column header, so only double-clicks on data rows raise the
			// control's DoubleClick.
			if (e.RowIndex > -1)
			{
				OnDoubleClick(e);
			}
		}

		private void SearchButtonClick(object sender, EventArgs e)
		{
			if (!(SearchValueTextBox.Text.Trim() == string.Empty))
			{
				// Combo index 0 searches the ClockName column and any other index searches the
				// ConnectionString column; blank or whitespace-only text skips the search.
				Find((SearchFieldComboBox.SelectedIndex == 0) ? "ClockName" : "ConnectionString", SearchValueTextBox.Text.Trim());
			}
		}

		private void SearchValueTextBoxTextChanged(object sender, EventArgs e)
		{
			if (!(SearchValueTextBox.Text.Trim() == string.Empty))
			{
				Find((SearchFieldComboBox.SelectedIndex == 0) ? "ClockName" : "ConnectionString", SearchValueTextBox.Text.Trim());
			}
		}

		private void SearchFieldComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			if (!(SearchValueTextBox.Text.Trim() == string.Empty))
			{
				Find((SearchFieldComboBox.SelectedIndex == 0) ? "ClockName" : "ConnectionString", SearchValueTextBox.Text.Trim());
			}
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
		/// Binds each column by DataPropertyName, with the ClockName column reading Name, and wires
		/// CurrentChanged, header clicks, double-clicks and the search controls to their handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIRARIA.FingerprintManagement.Controls.ClockSettingCollectionViewer));
			this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.SearchFieldComboBox = new System.Windows.Forms.ComboBox();
			this.SearchValueTextBox = new System.Windows.Forms.TextBox();
			this.SearchButton = new System.Windows.Forms.Button();
			this.ClocksDataGridView = new System.Windows.Forms.DataGridView();
			this.ClockName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ConnectionType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ConnectionString = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ClockDeviceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ClockSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.IsActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ClocksDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// _bindingSource
			// 
			this._bindingSource.CurrentChanged += new System.EventHandler(this.ClockSettingBindingSourceCurrentChanged);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.SearchFieldComboBox, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.SearchValueTextBox, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.SearchButton, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.ClocksDataGridView, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// SearchFieldComboBox
			// 
			resources.ApplyResources(this.SearchFieldComboBox, "SearchFieldComboBox");
			this.SearchFieldComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SearchFieldComboBox.FormattingEnabled = true;
			this.SearchFieldComboBox.Items.AddRange(new object[] {
            resources.GetString("SearchFieldComboBox.Items"),
            resources.GetString("SearchFieldComboBox.Items1")});
			this.SearchFieldComboBox.Name = "SearchFieldComboBox";
			this.SearchFieldComboBox.SelectedIndexChanged += new System.EventHandler(this.SearchFieldComboBoxSelectedIndexChanged);
			// 
			// SearchValueTextBox
			// 
			resources.ApplyResources(this.SearchValueTextBox, "SearchValueTextBox");
			this.SearchValueTextBox.Name = "SearchValueTextBox";
			this.SearchValueTextBox.TextChanged += new System.EventHandler(this.SearchValueTextBoxTextChanged);
			// 
			// SearchButton
			// 
			resources.ApplyResources(this.SearchButton, "SearchButton");
			this.SearchButton.BackgroundImage = MainResource.searchB11;
			this.SearchButton.Name = "SearchButton";
			this.SearchButton.UseVisualStyleBackColor = true;
			this.SearchButton.Click += new System.EventHandler(this.SearchButtonClick);
			// 
			// ClocksDataGridView
			// 
			resources.ApplyResources(this.ClocksDataGridView, "ClocksDataGridView");
			this.ClocksDataGridView.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.ClocksDataGridView.AllowUserToAddRows = false;
			this.ClocksDataGridView.AllowUserToDeleteRows = false;
			this.ClocksDataGridView.AllowUserToResizeColumns = false;
			this.ClocksDataGridView.AllowUserToResizeRows = false;
			this.ClocksDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.ClocksDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ClockName,
            this.ConnectionType,
            this.ConnectionString,
            this.ClockDeviceType,
            this.ClockSerial,
            this.IsActive});
			this.tableLayoutPanel1.SetColumnSpan(this.ClocksDataGridView, 6);
			this.ClocksDataGridView.Name = "ClocksDataGridView";
			this.ClocksDataGridView.ReadOnly = true;
			this.ClocksDataGridView.RowHeadersVisible = false;
			this.ClocksDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.ClocksDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridViewCellDoubleClick);
			this.ClocksDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridViewColumnHeaderMouseClick);
			// 
			// ClockName
			// 
			this.ClockName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.ClockName.DataPropertyName = "Name";
			resources.ApplyResources(this.ClockName, "ClockName");
			this.ClockName.Name = "ClockName";
			this.ClockName.ReadOnly = true;
			// 
			// ConnectionType
			// 
			this.ConnectionType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.ConnectionType.DataPropertyName = "ConnectionType";
			resources.ApplyResources(this.ConnectionType, "ConnectionType");
			this.ConnectionType.Name = "ConnectionType";
			this.ConnectionType.ReadOnly = true;
			// 
			// ConnectionString
			// 
			this.ConnectionString.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.ConnectionString.DataPropertyName = "ConnectionString";
			resources.ApplyResources(this.ConnectionString, "ConnectionString");
			this.ConnectionString.Name = "ConnectionString";
			this.ConnectionString.ReadOnly = true;
			// 
			// ClockDeviceType
			// 
			this.ClockDeviceType.DataPropertyName = "ClockDeviceType";
			resources.ApplyResources(this.ClockDeviceType, "ClockDeviceType");
			this.ClockDeviceType.Name = "ClockDeviceType";
			this.ClockDeviceType.ReadOnly = true;
			// 
			// ClockSerial
			// 
			this.ClockSerial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.ClockSerial.DataPropertyName = "ClockSerial";
			resources.ApplyResources(this.ClockSerial, "ClockSerial");
			this.ClockSerial.Name = "ClockSerial";
			this.ClockSerial.ReadOnly = true;
			// 
			// IsActive
			// 
			this.IsActive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.IsActive.DataPropertyName = "IsActive";
			resources.ApplyResources(this.IsActive, "IsActive");
			this.IsActive.Name = "IsActive";
			this.IsActive.ReadOnly = true;
			// 
			// ClockSettingCollectionViewer
			// 
			resources.ApplyResources(this, "$this");
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ClockSettingCollectionViewer";
			this.Load += new System.EventHandler(this.ClockSettingCollectionViewerLoad);
			((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ClocksDataGridView)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
