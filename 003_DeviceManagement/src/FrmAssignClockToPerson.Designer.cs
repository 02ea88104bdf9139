namespace DeviceManagement
{
    partial class FrmAssignClockToPerson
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAssignClockToPerson));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SelectNameComboBox = new System.Windows.Forms.ComboBox();
            this.FindTextBox = new System.Windows.Forms.MaskedTextBox();
            this.CancelmButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ClockToPersonTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.PersonCollectionViewer = new BRIRARIA.Information.Controls.PersonCollectionViewer();
            this.DeleteClockButton = new System.Windows.Forms.Button();
            this.SelectClockButton = new System.Windows.Forms.Button();
            this.PersonClocksCollectionViewer = new DeviceManagement.Controls.ClockSettingCollectionViewer();
            this.SelectAllButton1 = new System.Windows.Forms.Button();
            this.PersonToClockTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.SelectAllButton2 = new System.Windows.Forms.Button();
            this.DeletePersonButton = new System.Windows.Forms.Button();
            this.ClockPersonsCollectionViewer = new BRIRARIA.Information.Controls.PersonCollectionViewer();
            this.SelectPersonButton = new System.Windows.Forms.Button();
            this.ClockCollectionViewer = new DeviceManagement.Controls.ClockSettingCollectionViewer();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.ClockToPersonTabPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.PersonToClockTabPage.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.CancelmButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.SaveButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 5);
            this.panel1.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.pictureBox1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.SelectNameComboBox, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.FindTextBox, 3, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::DeviceManagement.Properties.Resources.searchB1;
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
            resources.GetString("SelectNameComboBox.Items2"),
            resources.GetString("SelectNameComboBox.Items3")});
            this.SelectNameComboBox.Name = "SelectNameComboBox";
            this.SelectNameComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectNameComboBox_SelectedIndexChanged);
            // 
            // FindTextBox
            // 
            resources.ApplyResources(this.FindTextBox, "FindTextBox");
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.TextChanged += new System.EventHandler(this.FindTextBox_TextChanged);
            // 
            // CancelmButton
            // 
            this.CancelmButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelmButton, "CancelmButton");
            this.CancelmButton.Image = global::DeviceManagement.Properties.Resources.close36x361;
            this.CancelmButton.Name = "CancelmButton";
            this.CancelmButton.UseVisualStyleBackColor = true;
            this.CancelmButton.Click += new System.EventHandler(this.CancelmButton_Click);
            // 
            // SaveButton
            // 
            resources.ApplyResources(this.SaveButton, "SaveButton");
            this.SaveButton.Image = global::DeviceManagement.Properties.Resources.save36x361;
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // tabControl1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tabControl1, 5);
            this.tabControl1.Controls.Add(this.ClockToPersonTabPage);
            this.tabControl1.Controls.Add(this.PersonToClockTabPage);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // ClockToPersonTabPage
            // 
            this.ClockToPersonTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.ClockToPersonTabPage.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.ClockToPersonTabPage, "ClockToPersonTabPage");
            this.ClockToPersonTabPage.Name = "ClockToPersonTabPage";
            this.ClockToPersonTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.PersonCollectionViewer, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.DeleteClockButton, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.SelectClockButton, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.PersonClocksCollectionViewer, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.SelectAllButton1, 3, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // PersonCollectionViewer
            // 
            this.PersonCollectionViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PersonCollectionViewer.DataSource = null;
            resources.ApplyResources(this.PersonCollectionViewer, "PersonCollectionViewer");
            this.PersonCollectionViewer.IsFind = false;
            this.PersonCollectionViewer.Name = "PersonCollectionViewer";
            this.tableLayoutPanel2.SetRowSpan(this.PersonCollectionViewer, 2);
            this.PersonCollectionViewer.SelectionChanged += new System.EventHandler(this.PersonCollectionViewer_SelectionChanged);
            // 
            // DeleteClockButton
            // 
            resources.ApplyResources(this.DeleteClockButton, "DeleteClockButton");
            this.DeleteClockButton.Image = global::DeviceManagement.Properties.Resources.remove36x361;
            this.DeleteClockButton.Name = "DeleteClockButton";
            this.DeleteClockButton.UseVisualStyleBackColor = true;
            this.DeleteClockButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // SelectClockButton
            // 
            resources.ApplyResources(this.SelectClockButton, "SelectClockButton");
            this.SelectClockButton.Image = global::DeviceManagement.Properties.Resources.add36x361;
            this.SelectClockButton.Name = "SelectClockButton";
            this.SelectClockButton.UseVisualStyleBackColor = true;
            this.SelectClockButton.Click += new System.EventHandler(this.SelectClockButton_Click);
            // 
            // PersonClocksCollectionViewer
            // 
            this.PersonClocksCollectionViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel2.SetColumnSpan(this.PersonClocksCollectionViewer, 3);
            this.PersonClocksCollectionViewer.DataSource = null;
            resources.ApplyResources(this.PersonClocksCollectionViewer, "PersonClocksCollectionViewer");
            this.PersonClocksCollectionViewer.MultiSelect = true;
            this.PersonClocksCollectionViewer.Name = "PersonClocksCollectionViewer";
            // 
            // SelectAllButton1
            // 
            resources.ApplyResources(this.SelectAllButton1, "SelectAllButton1");
            this.SelectAllButton1.Image = global::DeviceManagement.Properties.Resources.plus20;
            this.SelectAllButton1.Name = "SelectAllButton1";
            this.SelectAllButton1.UseMnemonic = false;
            this.SelectAllButton1.UseVisualStyleBackColor = true;
            this.SelectAllButton1.Click += new System.EventHandler(this.SelectAllButton_Click);
            // 
            // PersonToClockTabPage
            // 
            this.PersonToClockTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.PersonToClockTabPage.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.PersonToClockTabPage, "PersonToClockTabPage");
            this.PersonToClockTabPage.Name = "PersonToClockTabPage";
            this.PersonToClockTabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.SelectAllButton2, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.DeletePersonButton, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.ClockPersonsCollectionViewer, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.SelectPersonButton, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.ClockCollectionViewer, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // SelectAllButton2
            // 
            resources.ApplyResources(this.SelectAllButton2, "SelectAllButton2");
            this.SelectAllButton2.Image = global::DeviceManagement.Properties.Resources.plus20;
            this.SelectAllButton2.Name = "SelectAllButton2";
            this.SelectAllButton2.UseVisualStyleBackColor = true;
            this.SelectAllButton2.Click += new System.EventHandler(this.SelectAllButton2_Click);
            // 
            // DeletePersonButton
            // 
            resources.ApplyResources(this.DeletePersonButton, "DeletePersonButton");
            this.DeletePersonButton.Image = global::DeviceManagement.Properties.Resources.remove36x361;
            this.DeletePersonButton.Name = "DeletePersonButton";
            this.DeletePersonButton.UseVisualStyleBackColor = true;
            this.DeletePersonButton.Click += new System.EventHandler(this.DeletePersonButton_Click);
            // 
            // ClockPersonsCollectionViewer
            // 
            this.ClockPersonsCollectionViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ClockPersonsCollectionViewer.DataSource = null;
            resources.ApplyResources(this.ClockPersonsCollectionViewer, "ClockPersonsCollectionViewer");
            this.ClockPersonsCollectionViewer.IsFind = false;
            this.ClockPersonsCollectionViewer.Name = "ClockPersonsCollectionViewer";
            this.tableLayoutPanel4.SetRowSpan(this.ClockPersonsCollectionViewer, 2);
            // 
            // SelectPersonButton
            // 
            resources.ApplyResources(this.SelectPersonButton, "SelectPersonButton");
            this.SelectPersonButton.Image = global::DeviceManagement.Properties.Resources.add36x361;
            this.SelectPersonButton.Name = "SelectPersonButton";
            this.SelectPersonButton.UseVisualStyleBackColor = true;
            this.SelectPersonButton.Click += new System.EventHandler(this.SelectPersonButton_Click);
            // 
            // ClockCollectionViewer
            // 
            this.ClockCollectionViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel4.SetColumnSpan(this.ClockCollectionViewer, 3);
            this.ClockCollectionViewer.DataSource = null;
            resources.ApplyResources(this.ClockCollectionViewer, "ClockCollectionViewer");
            this.ClockCollectionViewer.MultiSelect = false;
            this.ClockCollectionViewer.Name = "ClockCollectionViewer";
            this.ClockCollectionViewer.SelectionChanged += new System.EventHandler(this.ClockCollectionViewer_SelectionChanged);
            // 
            // FrmAssignClockToPerson
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "FrmAssignClockToPerson";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AssignClockToPersonForm_FormClosing);
            this.Load += new System.EventHandler(this.AssignClockToPersonForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ClockToPersonTabPage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.PersonToClockTabPage.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox SelectNameComboBox;
        private System.Windows.Forms.MaskedTextBox FindTextBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private BRIRARIA.Information.Controls.PersonCollectionViewer PersonCollectionViewer;
        private System.Windows.Forms.Button DeleteClockButton;
        private System.Windows.Forms.Button CancelmButton;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button SelectClockButton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage ClockToPersonTabPage;
        private System.Windows.Forms.TabPage PersonToClockTabPage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button SelectPersonButton;
        private DeviceManagement.Controls.ClockSettingCollectionViewer ClockCollectionViewer;
        private BRIRARIA.Information.Controls.PersonCollectionViewer ClockPersonsCollectionViewer;
        private DeviceManagement.Controls.ClockSettingCollectionViewer PersonClocksCollectionViewer;
        private System.Windows.Forms.Button DeletePersonButton;
        private System.Windows.Forms.Button SelectAllButton1;
        private System.Windows.Forms.Button SelectAllButton2;
    }
}
