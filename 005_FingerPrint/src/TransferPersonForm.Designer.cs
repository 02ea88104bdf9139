namespace FingerPrint
{
    partial class TransferPersonForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferPersonForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.FingerprintPersonCollectionViewer = new BRIRARIA.Information.Controls.PersonCollectionViewer();
            this.FingerFindPersonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SelectNameComboBox = new System.Windows.Forms.ComboBox();
            this.FindTextBox = new System.Windows.Forms.MaskedTextBox();
            this.SavePersonsButton = new System.Windows.Forms.Button();
            this.FingSelectAllButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.TASFindPersonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.SelectNameTASComboBox = new System.Windows.Forms.ComboBox();
            this.FindTASTextBox = new System.Windows.Forms.MaskedTextBox();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.etsDgv = new System.Windows.Forms.DataGridView();
            this.WinkartDataGridView = new System.Windows.Forms.DataGridView();
            this.FirstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Perno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Section = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.view1BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.WinTasDataGridView = new System.Windows.Forms.DataGridView();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WintasPersonBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DownloadButton = new System.Windows.Forms.Button();
            this.SelectTASSystemButton = new System.Windows.Forms.Button();
            this.RemovePersonButton = new System.Windows.Forms.Button();
            this.briraRiaDataSet = new FingerPrint.BRIRARIADataSet();
            this.view1TableAdapter = new FingerPrint.BRIRARIADataSetTableAdapters.View1TableAdapter();
            this.tableLayoutPanel7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.FingerFindPersonTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.TASFindPersonTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.etsDgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinkartDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.view1BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinTasDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WintasPersonBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.briraRiaDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.groupBox6, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.DownloadButton, 2, 1);
            this.tableLayoutPanel7.Controls.Add(this.SelectTASSystemButton, 2, 5);
            this.tableLayoutPanel7.Controls.Add(this.RemovePersonButton, 2, 3);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.tableLayoutPanel7.SetColumnSpan(this.groupBox6, 2);
            this.groupBox6.Controls.Add(this.tableLayoutPanel8);
            this.groupBox6.ForeColor = System.Drawing.Color.Black;
            this.groupBox6.Name = "groupBox6";
            this.tableLayoutPanel7.SetRowSpan(this.groupBox6, 7);
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.FingerprintPersonCollectionViewer, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.FingerFindPersonTableLayoutPanel, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.SavePersonsButton, 3, 2);
            this.tableLayoutPanel8.Controls.Add(this.FingSelectAllButton, 1, 2);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // FingerprintPersonCollectionViewer
            // 
            resources.ApplyResources(this.FingerprintPersonCollectionViewer, "FingerprintPersonCollectionViewer");
            this.FingerprintPersonCollectionViewer.AllowUserToResizeRows = false;
            this.FingerprintPersonCollectionViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel8.SetColumnSpan(this.FingerprintPersonCollectionViewer, 5);
            this.FingerprintPersonCollectionViewer.DataSource = null;
            this.FingerprintPersonCollectionViewer.ForeColor = System.Drawing.Color.Black;
            this.FingerprintPersonCollectionViewer.IsFind = false;
            this.FingerprintPersonCollectionViewer.Name = "FingerprintPersonCollectionViewer";
            this.FingerprintPersonCollectionViewer.SelectionChanged += new System.EventHandler(this.FingerprintPersonCollectionViewerSelectionChanged);
            // 
            // FingerFindPersonTableLayoutPanel
            // 
            resources.ApplyResources(this.FingerFindPersonTableLayoutPanel, "FingerFindPersonTableLayoutPanel");
            this.tableLayoutPanel8.SetColumnSpan(this.FingerFindPersonTableLayoutPanel, 5);
            this.FingerFindPersonTableLayoutPanel.Controls.Add(this.pictureBox1, 0, 0);
            this.FingerFindPersonTableLayoutPanel.Controls.Add(this.SelectNameComboBox, 1, 0);
            this.FingerFindPersonTableLayoutPanel.Controls.Add(this.FindTextBox, 2, 0);
            this.FingerFindPersonTableLayoutPanel.Name = "FingerFindPersonTableLayoutPanel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // SelectNameComboBox
            // 
            resources.ApplyResources(this.SelectNameComboBox, "SelectNameComboBox");
            this.SelectNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectNameComboBox.FormattingEnabled = true;
            this.SelectNameComboBox.Items.AddRange(new object[] {
            resources.GetString("SelectNameComboBox.Items"),
            resources.GetString("SelectNameComboBox.Items1"),
            resources.GetString("SelectNameComboBox.Items2"),
            resources.GetString("SelectNameComboBox.Items3")});
            this.SelectNameComboBox.Name = "SelectNameComboBox";
            this.SelectNameComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectNameComboBoxSelectedIndexChanged);
            // 
            // FindTextBox
            // 
            resources.ApplyResources(this.FindTextBox, "FindTextBox");
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.TextChanged += new System.EventHandler(this.FindTextBoxTextChanged);
            // 
            // SavePersonsButton
            // 
            resources.ApplyResources(this.SavePersonsButton, "SavePersonsButton");
            this.SavePersonsButton.ForeColor = System.Drawing.Color.Black;
            this.SavePersonsButton.Image = global::FingerPrint.Properties.Resources.saveandnew36x36_copy1;
            this.SavePersonsButton.Name = "SavePersonsButton";
            this.SavePersonsButton.UseVisualStyleBackColor = true;
            this.SavePersonsButton.Click += new System.EventHandler(this.SavePersonsButtonClick);
            // 
            // FingSelectAllButton
            // 
            resources.ApplyResources(this.FingSelectAllButton, "FingSelectAllButton");
            this.FingSelectAllButton.ForeColor = System.Drawing.Color.Black;
            this.FingSelectAllButton.Name = "FingSelectAllButton";
            this.FingSelectAllButton.UseVisualStyleBackColor = true;
            this.FingSelectAllButton.Click += new System.EventHandler(this.FingSelectAllButtonClick);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.tableLayoutPanel7.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Name = "groupBox1";
            this.tableLayoutPanel7.SetRowSpan(this.groupBox1, 7);
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.TASFindPersonTableLayoutPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.RefreshButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.SelectAllButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // TASFindPersonTableLayoutPanel
            // 
            resources.ApplyResources(this.TASFindPersonTableLayoutPanel, "TASFindPersonTableLayoutPanel");
            this.tableLayoutPanel1.SetColumnSpan(this.TASFindPersonTableLayoutPanel, 5);
            this.TASFindPersonTableLayoutPanel.Controls.Add(this.pictureBox2, 0, 0);
            this.TASFindPersonTableLayoutPanel.Controls.Add(this.SelectNameTASComboBox, 1, 0);
            this.TASFindPersonTableLayoutPanel.Controls.Add(this.FindTASTextBox, 2, 0);
            this.TASFindPersonTableLayoutPanel.Name = "TASFindPersonTableLayoutPanel";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // SelectNameTASComboBox
            // 
            resources.ApplyResources(this.SelectNameTASComboBox, "SelectNameTASComboBox");
            this.SelectNameTASComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectNameTASComboBox.FormattingEnabled = true;
            this.SelectNameTASComboBox.Items.AddRange(new object[] {
            resources.GetString("SelectNameTASComboBox.Items"),
            resources.GetString("SelectNameTASComboBox.Items1"),
            resources.GetString("SelectNameTASComboBox.Items2")});
            this.SelectNameTASComboBox.Name = "SelectNameTASComboBox";
            this.SelectNameTASComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectNameTasComboBoxSelectedIndexChanged);
            // 
            // FindTASTextBox
            // 
            resources.ApplyResources(this.FindTASTextBox, "FindTASTextBox");
            this.FindTASTextBox.Name = "FindTASTextBox";
            this.FindTASTextBox.TextChanged += new System.EventHandler(this.FindTasTextBoxTextChanged);
            // 
            // RefreshButton
            // 
            resources.ApplyResources(this.RefreshButton, "RefreshButton");
            this.RefreshButton.ForeColor = System.Drawing.Color.Black;
            this.RefreshButton.Image = global::FingerPrint.Properties.Resources.refresh36x361;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // SelectAllButton
            // 
            resources.ApplyResources(this.SelectAllButton, "SelectAllButton");
            this.SelectAllButton.ForeColor = System.Drawing.Color.Black;
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButtonClick);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 5);
            this.panel1.Controls.Add(this.etsDgv);
            this.panel1.Controls.Add(this.WinkartDataGridView);
            this.panel1.Controls.Add(this.WinTasDataGridView);
            this.panel1.Name = "panel1";
            // 
            // etsDgv
            // 
            resources.ApplyResources(this.etsDgv, "etsDgv");
            this.etsDgv.AllowUserToAddRows = false;
            this.etsDgv.AllowUserToDeleteRows = false;
            this.etsDgv.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.etsDgv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.etsDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.etsDgv.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.etsDgv.Name = "etsDgv";
            this.etsDgv.ReadOnly = true;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Teal;
            this.etsDgv.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.etsDgv.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.etsDgv.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.etsDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // WinkartDataGridView
            // 
            resources.ApplyResources(this.WinkartDataGridView, "WinkartDataGridView");
            this.WinkartDataGridView.AllowUserToAddRows = false;
            this.WinkartDataGridView.AllowUserToDeleteRows = false;
            this.WinkartDataGridView.AutoGenerateColumns = false;
            this.WinkartDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.WinkartDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.WinkartDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.WinkartDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FirstName,
            this.LastName,
            this.Perno,
            this.Section});
            this.WinkartDataGridView.DataSource = this.view1BindingSource;
            this.WinkartDataGridView.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.WinkartDataGridView.Name = "WinkartDataGridView";
            this.WinkartDataGridView.ReadOnly = true;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Teal;
            this.WinkartDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.WinkartDataGridView.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.WinkartDataGridView.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.WinkartDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.WinkartDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.WinkartDataGridView_CellContentClick);
            // 
            // FirstName
            // 
            this.FirstName.DataPropertyName = "FirstName";
            resources.ApplyResources(this.FirstName, "FirstName");
            this.FirstName.Name = "FirstName";
            this.FirstName.ReadOnly = true;
            // 
            // LastName
            // 
            this.LastName.DataPropertyName = "LastName";
            resources.ApplyResources(this.LastName, "LastName");
            this.LastName.Name = "LastName";
            this.LastName.ReadOnly = true;
            // 
            // Perno
            // 
            this.Perno.DataPropertyName = "Perno";
            resources.ApplyResources(this.Perno, "Perno");
            this.Perno.Name = "Perno";
            this.Perno.ReadOnly = true;
            // 
            // Section
            // 
            this.Section.DataPropertyName = "Section";
            resources.ApplyResources(this.Section, "Section");
            this.Section.Name = "Section";
            this.Section.ReadOnly = true;
            // 
            // WinTasDataGridView
            // 
            resources.ApplyResources(this.WinTasDataGridView, "WinTasDataGridView");
            this.WinTasDataGridView.AllowUserToAddRows = false;
            this.WinTasDataGridView.AllowUserToDeleteRows = false;
            this.WinTasDataGridView.AutoGenerateColumns = false;
            this.WinTasDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.WinTasDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.WinTasDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.WinTasDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column5,
            this.Column1,
            this.Column2,
            this.Column3});
            this.WinTasDataGridView.DataSource = this.WintasPersonBindingSource;
            this.WinTasDataGridView.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.WinTasDataGridView.Name = "WinTasDataGridView";
            this.WinTasDataGridView.ReadOnly = true;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Teal;
            this.WinTasDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.WinTasDataGridView.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.WinTasDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "Perno";
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "FirstName";
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "LastName";
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "CardNumber";
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // WintasPersonBindingSource
            // 
            this.WintasPersonBindingSource.DataMember = "Person";
            // 
            // DownloadButton
            // 
            resources.ApplyResources(this.DownloadButton, "DownloadButton");
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.UseVisualStyleBackColor = true;
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButtonClick);
            // 
            // SelectTASSystemButton
            // 
            resources.ApplyResources(this.SelectTASSystemButton, "SelectTASSystemButton");
            this.SelectTASSystemButton.Image = global::FingerPrint.Properties.Resources.tick42x423;
            this.SelectTASSystemButton.Name = "SelectTASSystemButton";
            this.SelectTASSystemButton.UseVisualStyleBackColor = true;
            this.SelectTASSystemButton.Click += new System.EventHandler(this.SelectTasSystemButtonClick);
            // 
            // RemovePersonButton
            // 
            resources.ApplyResources(this.RemovePersonButton, "RemovePersonButton");
            this.RemovePersonButton.Name = "RemovePersonButton";
            this.RemovePersonButton.UseVisualStyleBackColor = true;
            this.RemovePersonButton.Click += new System.EventHandler(this.RemovePersonButtonClick);
            // 
            // briraRiaDataSet
            // 
            this.briraRiaDataSet.DataSetName = "BRIRARIADataSet";
            this.briraRiaDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // view1TableAdapter
            // 
            this.view1TableAdapter.ClearBeforeFill = true;
            // 
            // TransferPersonForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.tableLayoutPanel7);
            this.Name = "TransferPersonForm";
            this.Load += new System.EventHandler(this.TransferPersonFormLoad);
            this.Leave += new System.EventHandler(this.TransferPersonFormLeave);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.FingerFindPersonTableLayoutPanel.ResumeLayout(false);
            this.FingerFindPersonTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.TASFindPersonTableLayoutPanel.ResumeLayout(false);
            this.TASFindPersonTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.etsDgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinkartDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.view1BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinTasDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WintasPersonBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.briraRiaDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.Button SavePersonsButton;
        private System.Windows.Forms.Button FingSelectAllButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button DownloadButton;
        private BRIRARIA.Information.Controls.PersonCollectionViewer FingerprintPersonCollectionViewer;
        private System.Windows.Forms.DataGridView WinTasDataGridView;
        private System.Windows.Forms.Button SelectTASSystemButton;
        private TasDb_87DataSet tasDb_87DataSet;
        private System.Windows.Forms.BindingSource WintasPersonBindingSource;
        private FingerPrint.TasDb_87DataSetTableAdapters.PersonTableAdapter WintaspersonTableAdapter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView WinkartDataGridView;
        private System.Windows.Forms.Button RemovePersonButton;
        private System.Windows.Forms.TableLayoutPanel FingerFindPersonTableLayoutPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox SelectNameComboBox;
        private System.Windows.Forms.MaskedTextBox FindTextBox;
        private System.Windows.Forms.TableLayoutPanel TASFindPersonTableLayoutPanel;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ComboBox SelectNameTASComboBox;
        private System.Windows.Forms.MaskedTextBox FindTASTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn pERNODataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn fIRSTNAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lASTNAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kARTNODataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pERNODataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private BRIRARIADataSet briraRiaDataSet;
        private System.Windows.Forms.BindingSource view1BindingSource;
        private FingerPrint.BRIRARIADataSetTableAdapters.View1TableAdapter view1TableAdapter;
        private System.Windows.Forms.DataGridViewTextBoxColumn cardNoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn familyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FirstName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Perno;
        private System.Windows.Forms.DataGridViewTextBoxColumn Section;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridView etsDgv;
    }
}
