namespace BRIRARIA.Common.Controls
{
    partial class Collection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Collection));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ClientDataGridView = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CancelButton = new System.Windows.Forms.Button();
            this.SearchButton = new System.Windows.Forms.Button();
            this.SourceDataGridView = new System.Windows.Forms.DataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AddAllButton = new System.Windows.Forms.Button();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.RemoveAllButton = new System.Windows.Forms.Button();
            this.AddButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ClientDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.ClientDataGridView, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.CancelButton, 4, 6);
            this.tableLayoutPanel1.Controls.Add(this.SearchButton, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.SourceDataGridView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.AddAllButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.RemoveButton, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.RemoveAllButton, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.AddButton, 2, 2);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ClientDataGridView
            // 
            this.ClientDataGridView.AccessibleDescription = null;
            this.ClientDataGridView.AccessibleName = null;
            this.ClientDataGridView.AllowDrop = true;
            this.ClientDataGridView.AllowUserToAddRows = false;
            this.ClientDataGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.ClientDataGridView, "ClientDataGridView");
            this.ClientDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(244)))));
            this.ClientDataGridView.BackgroundImage = null;
            this.ClientDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ClientDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ClientDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.ClientDataGridView.Font = null;
            this.ClientDataGridView.Name = "ClientDataGridView";
            this.ClientDataGridView.ReadOnly = true;
            this.tableLayoutPanel1.SetRowSpan(this.ClientDataGridView, 6);
            this.ClientDataGridView.DragEnter += new System.Windows.Forms.DragEventHandler(this.ClientDataGridView_DragEnter);
            this.ClientDataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ClientDataGridView_DragDrop);
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // CancelButton
            // 
            this.CancelButton.AccessibleDescription = null;
            this.CancelButton.AccessibleName = null;
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.BackgroundImage = null;
            this.CancelButton.Font = null;
            this.CancelButton.Image = global::BRIRARIA.Common.Controls.Properties.Resources.close36x36;
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SearchButton
            // 
            this.SearchButton.AccessibleDescription = null;
            this.SearchButton.AccessibleName = null;
            resources.ApplyResources(this.SearchButton, "SearchButton");
            this.SearchButton.BackgroundImage = null;
            this.SearchButton.Font = null;
            this.SearchButton.Image = global::BRIRARIA.Common.Controls.Properties.Resources.Pix_Office_010;
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.UseVisualStyleBackColor = true;
            // 
            // SourceDataGridView
            // 
            this.SourceDataGridView.AccessibleDescription = null;
            this.SourceDataGridView.AccessibleName = null;
            this.SourceDataGridView.AllowUserToAddRows = false;
            this.SourceDataGridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.SourceDataGridView, "SourceDataGridView");
            this.SourceDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(244)))));
            this.SourceDataGridView.BackgroundImage = null;
            this.SourceDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.SourceDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.SourceDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column4});
            this.SourceDataGridView.Font = null;
            this.SourceDataGridView.Name = "SourceDataGridView";
            this.SourceDataGridView.ReadOnly = true;
            this.tableLayoutPanel1.SetRowSpan(this.SourceDataGridView, 6);
            this.SourceDataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SourceDataGridView_MouseMove);
            this.SourceDataGridView.DragDrop += new System.Windows.Forms.DragEventHandler(this.SourceDataGridView_DragDrop);
            // 
            // Column3
            // 
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // AddAllButton
            // 
            this.AddAllButton.AccessibleDescription = null;
            this.AddAllButton.AccessibleName = null;
            resources.ApplyResources(this.AddAllButton, "AddAllButton");
            this.AddAllButton.BackgroundImage = null;
            this.AddAllButton.ForeColor = System.Drawing.Color.Teal;
            this.AddAllButton.Name = "AddAllButton";
            this.AddAllButton.UseVisualStyleBackColor = true;
            this.AddAllButton.Click += new System.EventHandler(this.AddAllButton_Click);
            // 
            // RemoveButton
            // 
            this.RemoveButton.AccessibleDescription = null;
            this.RemoveButton.AccessibleName = null;
            resources.ApplyResources(this.RemoveButton, "RemoveButton");
            this.RemoveButton.BackgroundImage = null;
            this.RemoveButton.ForeColor = System.Drawing.Color.Teal;
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // RemoveAllButton
            // 
            this.RemoveAllButton.AccessibleDescription = null;
            this.RemoveAllButton.AccessibleName = null;
            resources.ApplyResources(this.RemoveAllButton, "RemoveAllButton");
            this.RemoveAllButton.BackgroundImage = null;
            this.RemoveAllButton.ForeColor = System.Drawing.Color.Teal;
            this.RemoveAllButton.Name = "RemoveAllButton";
            this.RemoveAllButton.UseVisualStyleBackColor = true;
            this.RemoveAllButton.Click += new System.EventHandler(this.RemoveAllButton_Click);
            // 
            // AddButton
            // 
            this.AddButton.AccessibleDescription = null;
            this.AddButton.AccessibleName = null;
            resources.ApplyResources(this.AddButton, "AddButton");
            this.AddButton.BackgroundImage = null;
            this.AddButton.ForeColor = System.Drawing.Color.Teal;
            this.AddButton.Name = "AddButton";
            this.AddButton.UseVisualStyleBackColor = true;
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // Collection
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Collection";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ClientDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SourceDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button SearchButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.DataGridView SourceDataGridView;
        private System.Windows.Forms.DataGridView ClientDataGridView;
        private System.Windows.Forms.Button AddAllButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Button RemoveAllButton;
        private System.Windows.Forms.Button AddButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
    }
}
