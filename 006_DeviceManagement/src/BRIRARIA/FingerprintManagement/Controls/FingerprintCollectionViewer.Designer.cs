namespace BRIRARIA.FingerprintManagement.Controls
{
    partial class FingerprintCollectionViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FingerprintCollectionViewer));
            this.FingerprintsDataGridView = new System.Windows.Forms.DataGridView();
            this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.PersonelNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerIndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Person = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerPrintType1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.FingerprintsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // FingerprintsDataGridView
            // 
            resources.ApplyResources(this.FingerprintsDataGridView, "FingerprintsDataGridView");
            this.FingerprintsDataGridView.AllowUserToAddRows = false;
            this.FingerprintsDataGridView.AllowUserToDeleteRows = false;
            this.FingerprintsDataGridView.AutoGenerateColumns = false;
            this.FingerprintsDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(223, 225, 232);
            this.FingerprintsDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FingerprintsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PersonelNumber,
            this.CardNum,
            this.FingerIndexColumn,
            this.FingerNo,
            this.Person,
            this.FingerPrintType1});
            this.FingerprintsDataGridView.DataSource = this._bindingSource;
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
            // PersonelNumber
            // 
            this.PersonelNumber.DataPropertyName = "Person";
            this.PersonelNumber.FillWeight = 57.20713F;
            resources.ApplyResources(this.PersonelNumber, "PersonelNumber");
            this.PersonelNumber.Name = "PersonelNumber";
            this.PersonelNumber.ReadOnly = true;
            // 
            // CardNum
            // 
            this.CardNum.DataPropertyName = "CardNum";
            resources.ApplyResources(this.CardNum, "CardNum");
            this.CardNum.Name = "CardNum";
            this.CardNum.ReadOnly = true;
            // 
            // FingerIndexColumn
            // 
            this.FingerIndexColumn.DataPropertyName = "FingerIndex";
            resources.ApplyResources(this.FingerIndexColumn, "FingerIndexColumn");
            this.FingerIndexColumn.Name = "FingerIndexColumn";
            this.FingerIndexColumn.ReadOnly = true;
            // 
            // FingerNo
            // 
            this.FingerNo.DataPropertyName = "FingerNo";
            this.FingerNo.FillWeight = 66.69633F;
            resources.ApplyResources(this.FingerNo, "FingerNo");
            this.FingerNo.Name = "FingerNo";
            this.FingerNo.ReadOnly = true;
            // 
            // Person
            // 
            this.Person.DataPropertyName = "PersonRef";
            resources.ApplyResources(this.Person, "Person");
            this.Person.Name = "Person";
            this.Person.ReadOnly = true;
            // 
            // FingerPrintType1
            // 
            this.FingerPrintType1.DataPropertyName = "FingerPrintType1";
            resources.ApplyResources(this.FingerPrintType1, "FingerPrintType1");
            this.FingerPrintType1.Name = "FingerPrintType1";
            this.FingerPrintType1.ReadOnly = true;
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

        private System.Windows.Forms.DataGridView FingerprintsDataGridView;
        private System.Windows.Forms.BindingSource _bindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn PersonelNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerIndexColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Person;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerPrintType1;
    }
}
