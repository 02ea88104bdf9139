namespace DeviceManagement.Controls
{
    partial class ClockSettingCollectionViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockSettingCollectionViewer));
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
            resources.GetString("SearchFieldComboBox.Items")});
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
            this.SearchButton.BackgroundImage = global::DeviceManagement.Controls.MainResource.searchB11;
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
            this.ConnectionString.DataPropertyName = "ConnectionString";
            resources.ApplyResources(this.ConnectionString, "ConnectionString");
            this.ConnectionString.Name = "ConnectionString";
            this.ConnectionString.ReadOnly = true;
            // 
            // ClockDeviceType
            // 
            this.ClockDeviceType.DataPropertyName = "Model";
            resources.ApplyResources(this.ClockDeviceType, "ClockDeviceType");
            this.ClockDeviceType.Name = "ClockDeviceType";
            this.ClockDeviceType.ReadOnly = true;
            // 
            // ClockSerial
            // 
            this.ClockSerial.DataPropertyName = "SerialNumber";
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

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox SearchFieldComboBox;
        private System.Windows.Forms.TextBox SearchValueTextBox;
        private System.Windows.Forms.Button SearchButton;
        private System.Windows.Forms.DataGridView ClocksDataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClockName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConnectionType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConnectionString;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClockDeviceType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClockSerial;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsActive;
    }
}
