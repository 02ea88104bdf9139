namespace DeviceManagement
{
    partial class FrmDefinePerson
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDefinePerson));
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.personBasicInformationEditor1 = new BRIRARIA.Information.Controls.PersonBasicInformationEditor();
            this.CancelmButton = new System.Windows.Forms.Button();
            this.AddNewButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.personCollectionViewer1 = new BRIRARIA.Information.Controls.PersonCollectionViewer();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.NextButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SelectNameComboBox = new System.Windows.Forms.ComboBox();
            this.FindTextBox = new System.Windows.Forms.MaskedTextBox();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.personBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox7.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.personBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tableLayoutPanel9);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.ForeColor = System.Drawing.Color.Black;
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // tableLayoutPanel9
            // 
            resources.ApplyResources(this.tableLayoutPanel9, "tableLayoutPanel9");
            this.tableLayoutPanel9.Controls.Add(this.personBasicInformationEditor1, 0, 1);
            this.tableLayoutPanel9.Controls.Add(this.CancelmButton, 7, 3);
            this.tableLayoutPanel9.Controls.Add(this.AddNewButton, 1, 3);
            this.tableLayoutPanel9.Controls.Add(this.SaveButton, 3, 3);
            this.tableLayoutPanel9.Controls.Add(this.personCollectionViewer1, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.DeleteButton, 5, 3);
            this.tableLayoutPanel9.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            // 
            // personBasicInformationEditor1
            // 
            resources.ApplyResources(this.personBasicInformationEditor1, "personBasicInformationEditor1");
            this.tableLayoutPanel9.SetColumnSpan(this.personBasicInformationEditor1, 9);
            this.personBasicInformationEditor1.FocusPerno = false;
            this.personBasicInformationEditor1.ForeColor = System.Drawing.Color.Black;
            this.personBasicInformationEditor1.Name = "personBasicInformationEditor1";
            this.personBasicInformationEditor1.ReadOnlyPerno = false;
            this.personBasicInformationEditor1.Load += new System.EventHandler(this.personBasicInformationEditor1_Load);
            // 
            // CancelmButton
            // 
            resources.ApplyResources(this.CancelmButton, "CancelmButton");
            this.CancelmButton.ForeColor = System.Drawing.Color.Black;
            this.CancelmButton.Image = global::DeviceManagement.Properties.Resources.close36x361;
            this.CancelmButton.Name = "CancelmButton";
            this.CancelmButton.UseVisualStyleBackColor = true;
            this.CancelmButton.Click += new System.EventHandler(this.CancelmButtonClick);
            // 
            // AddNewButton
            // 
            resources.ApplyResources(this.AddNewButton, "AddNewButton");
            this.AddNewButton.ForeColor = System.Drawing.Color.Black;
            this.AddNewButton.Image = global::DeviceManagement.Properties.Resources.add36x361;
            this.AddNewButton.Name = "AddNewButton";
            this.AddNewButton.UseVisualStyleBackColor = true;
            this.AddNewButton.Click += new System.EventHandler(this.AddNewButtonClick);
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.ForeColor = System.Drawing.Color.Black;
            this.SaveButton.Image = global::DeviceManagement.Properties.Resources.save36x361;
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // personCollectionViewer1
            // 
            this.personCollectionViewer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.personCollectionViewer1, "personCollectionViewer1");
            this.tableLayoutPanel9.SetColumnSpan(this.personCollectionViewer1, 9);
            this.personCollectionViewer1.DataSource = null;
            this.personCollectionViewer1.ForeColor = System.Drawing.Color.Black;
            this.personCollectionViewer1.IsFind = false;
            this.personCollectionViewer1.Name = "personCollectionViewer1";
            this.personCollectionViewer1.SelectionChanged += new System.EventHandler(this.PersonCollectionViewer1SelectionChanged);
            this.personCollectionViewer1.Load += new System.EventHandler(this.personCollectionViewer1_Load);
            this.personCollectionViewer1.DoubleClick += new System.EventHandler(this.PersonCollectionViewer1DoubleClick);
            // 
            // DeleteButton
            // 
            resources.ApplyResources(this.DeleteButton, "DeleteButton");
            this.DeleteButton.ForeColor = System.Drawing.Color.Black;
            this.DeleteButton.Image = global::DeviceManagement.Properties.Resources.remove36x361;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButtonClick);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.panel1, "panel1");
            this.tableLayoutPanel9.SetColumnSpan(this.panel1, 9);
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.NextButton, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.SelectNameComboBox, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.FindTextBox, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.SelectAllButton, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblCount, 7, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // NextButton
            // 
            resources.ApplyResources(this.NextButton, "NextButton");
            this.NextButton.ForeColor = System.Drawing.Color.Black;
            this.NextButton.Name = "NextButton";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButtonClick);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SelectNameComboBox
            // 
            resources.ApplyResources(this.SelectNameComboBox, "SelectNameComboBox");
            this.SelectNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectNameComboBox.FormattingEnabled = true;
            this.SelectNameComboBox.Items.AddRange(new object[] {
            resources.GetString("SelectNameComboBox.Items"),
            resources.GetString("SelectNameComboBox.Items1"),
            resources.GetString("SelectNameComboBox.Items2")});
            this.SelectNameComboBox.Name = "SelectNameComboBox";
            this.SelectNameComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectNameComboBoxSelectedIndexChanged);
            // 
            // FindTextBox
            // 
            resources.ApplyResources(this.FindTextBox, "FindTextBox");
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.TextChanged += new System.EventHandler(this.FindTextBoxTextChanged);
            // 
            // SelectAllButton
            // 
            resources.ApplyResources(this.SelectAllButton, "SelectAllButton");
            this.SelectAllButton.Image = global::DeviceManagement.Properties.Resources.plus20;
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButtonClick);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblCount
            // 
            this.lblCount.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.lblCount, "lblCount");
            this.lblCount.Name = "lblCount";
            // 
            // personBindingSource
            // 
            this.personBindingSource.DataSource = typeof(BRIRARIA.FingerDataAccess.Models.Person);
            // 
            // FrmDefinePerson
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.groupBox7);
            this.Name = "FrmDefinePerson";
            this.Load += new System.EventHandler(this.DefinePersonFormLoad);
            this.Leave += new System.EventHandler(this.DefinePersonFormLeave);
            this.groupBox7.ResumeLayout(false);
            this.tableLayoutPanel9.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.personBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.Button AddNewButton;
        private System.Windows.Forms.Button SaveButton;
        private BRIRARIA.Information.Controls.PersonBasicInformationEditor personBasicInformationEditor1;
        private System.Windows.Forms.BindingSource personBindingSource;
        private System.Windows.Forms.Button CancelmButton;
        private BRIRARIA.Information.Controls.PersonCollectionViewer personCollectionViewer1;
        private System.Windows.Forms.Button DeleteButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox SelectNameComboBox;
        private System.Windows.Forms.MaskedTextBox FindTextBox;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblCount;

    }
}
