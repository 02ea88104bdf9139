namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    partial class SensorFingerprintCollectionViewer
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorFingerprintCollectionViewer));
            this.DataGridView = new System.Windows.Forms.DataGridView();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.CardNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerIndexColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Person = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerprintType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // DataGridView
            // 
            this.DataGridView.AllowUserToAddRows = false;
            this.DataGridView.AllowUserToDeleteRows = false;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.MenuBar;
            this.DataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle18;
            this.DataGridView.AutoGenerateColumns = false;
            this.DataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CardNumber,
            this.FingerIndexColumn,
            this.FingerNo,
            this.Person,
            this.FingerprintType});
            this.DataGridView.DataSource = this.bindingSource1;
            resources.ApplyResources(this.DataGridView, "DataGridView");
            this.DataGridView.Name = "DataGridView";
            this.DataGridView.ReadOnly = true;
            this.DataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.DataGridView.RowTemplate.ReadOnly = true;
            this.DataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // CardNumber
            // 
            this.CardNumber.DataPropertyName = "PersonID";
            this.CardNumber.FillWeight = 57.20713F;
            resources.ApplyResources(this.CardNumber, "CardNumber");
            this.CardNumber.Name = "CardNumber";
            this.CardNumber.ReadOnly = true;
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
            this.Person.DataPropertyName = "Person";
            resources.ApplyResources(this.Person, "Person");
            this.Person.Name = "Person";
            this.Person.ReadOnly = true;
            // 
            // FingerprintType
            // 
            this.FingerprintType.DataPropertyName = "FingerprintType";
            resources.ApplyResources(this.FingerprintType, "FingerprintType");
            this.FingerprintType.Name = "FingerprintType";
            this.FingerprintType.ReadOnly = true;
            // 
            // SensorFingerprintCollectionViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DataGridView);
            this.Name = "SensorFingerprintCollectionViewer";
            ((System.ComponentModel.ISupportInitialize)(this.DataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView DataGridView;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerIndexColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Person;
        private System.Windows.Forms.DataGridViewTextBoxColumn FingerprintType;
    }
}
