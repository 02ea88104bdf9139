namespace BRIRARIA.Information.Controls
{
    partial class PersonBasicInformationEditor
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersonBasicInformationEditor));
            this.BaseInfoTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.FirstNameLabel = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.txtPerno = new System.Windows.Forms.TextBox();
            this.LastNameLabel = new System.Windows.Forms.Label();
            this.PernoLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ManagerCheckBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.PersonelPictureBox = new System.Windows.Forms.PictureBox();
            this.BtnChooseImage = new System.Windows.Forms.Button();
            this.CmBoxSection = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCardNumber = new System.Windows.Forms.TextBox();
            this.lblManagerPassword = new System.Windows.Forms.Label();
            this.txtManagerPassword = new System.Windows.Forms.TextBox();
            this.EmployeeInfoTabControl = new System.Windows.Forms.TabControl();
            this.PersoninfoTabPage = new System.Windows.Forms.TabPage();
            this.InOutTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ChBoxGetIoImage = new System.Windows.Forms.CheckBox();
            this.ChBoxIsIoAllowed = new System.Windows.Forms.CheckBox();
            this.CheckBoxActivateRelay = new System.Windows.Forms.CheckBox();
            this.ChangeMultiUsersTabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.ChBoxGetIoImageMultiUser = new System.Windows.Forms.CheckBox();
            this.ChBoxIsIoAllowedMultiUser = new System.Windows.Forms.CheckBox();
            this.chkActivateRelayMultiUser = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeIsIoAllowed = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeGetIoImage = new System.Windows.Forms.CheckBox();
            this.checkBoxIncludeActivateRelay = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.BaseInfoTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PersonelPictureBox)).BeginInit();
            this.EmployeeInfoTabControl.SuspendLayout();
            this.PersoninfoTabPage.SuspendLayout();
            this.InOutTabPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.ChangeMultiUsersTabPage.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // BaseInfoTableLayoutPanel
            // 
            resources.ApplyResources(this.BaseInfoTableLayoutPanel, "BaseInfoTableLayoutPanel");
            this.BaseInfoTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.BaseInfoTableLayoutPanel.Controls.Add(this.label1, 0, 7);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.FirstNameLabel, 0, 3);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.txtLastName, 1, 2);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.txtPerno, 1, 0);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.LastNameLabel, 0, 2);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.PernoLabel, 0, 0);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.label2, 0, 4);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.ManagerCheckBox, 1, 5);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.label3, 0, 5);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.txtFirstName, 1, 3);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.PersonelPictureBox, 1, 7);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.BtnChooseImage, 2, 7);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.CmBoxSection, 1, 4);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.label4, 0, 1);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.txtCardNumber, 1, 1);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.lblManagerPassword, 0, 6);
            this.BaseInfoTableLayoutPanel.Controls.Add(this.txtManagerPassword, 1, 6);
            this.BaseInfoTableLayoutPanel.Name = "BaseInfoTableLayoutPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FirstNameLabel
            // 
            resources.ApplyResources(this.FirstNameLabel, "FirstNameLabel");
            this.FirstNameLabel.Name = "FirstNameLabel";
            // 
            // txtLastName
            // 
            resources.ApplyResources(this.txtLastName, "txtLastName");
            this.txtLastName.Name = "txtLastName";
            // 
            // txtPerno
            // 
            resources.ApplyResources(this.txtPerno, "txtPerno");
            this.txtPerno.Name = "txtPerno";
            // 
            // LastNameLabel
            // 
            resources.ApplyResources(this.LastNameLabel, "LastNameLabel");
            this.LastNameLabel.Name = "LastNameLabel";
            // 
            // PernoLabel
            // 
            resources.ApplyResources(this.PernoLabel, "PernoLabel");
            this.PernoLabel.Name = "PernoLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ManagerCheckBox
            // 
            resources.ApplyResources(this.ManagerCheckBox, "ManagerCheckBox");
            this.ManagerCheckBox.Name = "ManagerCheckBox";
            this.ManagerCheckBox.UseVisualStyleBackColor = true;
            this.ManagerCheckBox.CheckedChanged += new System.EventHandler(this.ManagerCheckBox_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtFirstName
            // 
            resources.ApplyResources(this.txtFirstName, "txtFirstName");
            this.txtFirstName.Name = "txtFirstName";
            // 
            // PersonelPictureBox
            // 
            resources.ApplyResources(this.PersonelPictureBox, "PersonelPictureBox");
            this.PersonelPictureBox.Image = global::BRIRARIA.Information.Controls.Properties.Resources.no_photo;
            this.PersonelPictureBox.Name = "PersonelPictureBox";
            this.PersonelPictureBox.TabStop = false;
            // 
            // BtnChooseImage
            // 
            resources.ApplyResources(this.BtnChooseImage, "BtnChooseImage");
            this.BtnChooseImage.Name = "BtnChooseImage";
            this.BtnChooseImage.UseVisualStyleBackColor = true;
            this.BtnChooseImage.Click += new System.EventHandler(this.BtnChooseImageClick);
            // 
            // CmBoxSection
            // 
            resources.ApplyResources(this.CmBoxSection, "CmBoxSection");
            this.CmBoxSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBoxSection.FormattingEnabled = true;
            this.CmBoxSection.Name = "CmBoxSection";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtCardNumber
            // 
            resources.ApplyResources(this.txtCardNumber, "txtCardNumber");
            this.txtCardNumber.Name = "txtCardNumber";
            // 
            // lblManagerPassword
            // 
            resources.ApplyResources(this.lblManagerPassword, "lblManagerPassword");
            this.lblManagerPassword.Name = "lblManagerPassword";
            // 
            // txtManagerPassword
            // 
            resources.ApplyResources(this.txtManagerPassword, "txtManagerPassword");
            this.txtManagerPassword.Name = "txtManagerPassword";
            // 
            // EmployeeInfoTabControl
            // 
            resources.ApplyResources(this.EmployeeInfoTabControl, "EmployeeInfoTabControl");
            this.EmployeeInfoTabControl.Controls.Add(this.PersoninfoTabPage);
            this.EmployeeInfoTabControl.Controls.Add(this.InOutTabPage);
            this.EmployeeInfoTabControl.Controls.Add(this.ChangeMultiUsersTabPage);
            this.EmployeeInfoTabControl.Name = "EmployeeInfoTabControl";
            this.EmployeeInfoTabControl.SelectedIndex = 0;
            // 
            // PersoninfoTabPage
            // 
            resources.ApplyResources(this.PersoninfoTabPage, "PersoninfoTabPage");
            this.PersoninfoTabPage.Controls.Add(this.BaseInfoTableLayoutPanel);
            this.PersoninfoTabPage.Name = "PersoninfoTabPage";
            this.PersoninfoTabPage.UseVisualStyleBackColor = true;
            // 
            // InOutTabPage
            // 
            resources.ApplyResources(this.InOutTabPage, "InOutTabPage");
            this.InOutTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.InOutTabPage.Controls.Add(this.tableLayoutPanel1);
            this.InOutTabPage.Name = "InOutTabPage";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.ChBoxGetIoImage, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.CheckBoxActivateRelay, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.ChBoxIsIoAllowed, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // ChBoxGetIoImage
            // 
            resources.ApplyResources(this.ChBoxGetIoImage, "ChBoxGetIoImage");
            this.ChBoxGetIoImage.Name = "ChBoxGetIoImage";
            this.ChBoxGetIoImage.UseVisualStyleBackColor = true;
            // 
            // ChBoxIsIoAllowed
            // 
            resources.ApplyResources(this.ChBoxIsIoAllowed, "ChBoxIsIoAllowed");
            this.ChBoxIsIoAllowed.Checked = true;
            this.ChBoxIsIoAllowed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChBoxIsIoAllowed.Name = "ChBoxIsIoAllowed";
            this.ChBoxIsIoAllowed.UseVisualStyleBackColor = true;
            // 
            // CheckBoxActivateRelay
            // 
            resources.ApplyResources(this.CheckBoxActivateRelay, "CheckBoxActivateRelay");
            this.CheckBoxActivateRelay.Name = "CheckBoxActivateRelay";
            this.CheckBoxActivateRelay.UseVisualStyleBackColor = true;
            // 
            // ChangeMultiUsersTabPage
            // 
            resources.ApplyResources(this.ChangeMultiUsersTabPage, "ChangeMultiUsersTabPage");
            this.ChangeMultiUsersTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.ChangeMultiUsersTabPage.Controls.Add(this.tableLayoutPanel2);
            this.ChangeMultiUsersTabPage.Name = "ChangeMultiUsersTabPage";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.ChBoxGetIoImageMultiUser, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.ChBoxIsIoAllowedMultiUser, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkActivateRelayMultiUser, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxIncludeIsIoAllowed, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxIncludeGetIoImage, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.checkBoxIncludeActivateRelay, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.label5, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label6, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // ChBoxGetIoImageMultiUser
            // 
            resources.ApplyResources(this.ChBoxGetIoImageMultiUser, "ChBoxGetIoImageMultiUser");
            this.ChBoxGetIoImageMultiUser.Name = "ChBoxGetIoImageMultiUser";
            this.ChBoxGetIoImageMultiUser.UseVisualStyleBackColor = true;
            this.ChBoxGetIoImageMultiUser.CheckedChanged += new System.EventHandler(this.ChBoxIsIoAllowedMultiUser_CheckedChanged);
            // 
            // ChBoxIsIoAllowedMultiUser
            // 
            resources.ApplyResources(this.ChBoxIsIoAllowedMultiUser, "ChBoxIsIoAllowedMultiUser");
            this.ChBoxIsIoAllowedMultiUser.Name = "ChBoxIsIoAllowedMultiUser";
            this.ChBoxIsIoAllowedMultiUser.UseVisualStyleBackColor = true;
            this.ChBoxIsIoAllowedMultiUser.CheckedChanged += new System.EventHandler(this.ChBoxIsIoAllowedMultiUser_CheckedChanged);
            // 
            // chkActivateRelayMultiUser
            // 
            resources.ApplyResources(this.chkActivateRelayMultiUser, "chkActivateRelayMultiUser");
            this.chkActivateRelayMultiUser.Name = "chkActivateRelayMultiUser";
            this.chkActivateRelayMultiUser.UseVisualStyleBackColor = true;
            this.chkActivateRelayMultiUser.CheckedChanged += new System.EventHandler(this.ChBoxIsIoAllowedMultiUser_CheckedChanged);
            // 
            // checkBoxIncludeIsIoAllowed
            // 
            resources.ApplyResources(this.checkBoxIncludeIsIoAllowed, "checkBoxIncludeIsIoAllowed");
            this.checkBoxIncludeIsIoAllowed.Name = "checkBoxIncludeIsIoAllowed";
            this.checkBoxIncludeIsIoAllowed.UseVisualStyleBackColor = true;
            this.checkBoxIncludeIsIoAllowed.CheckedChanged += new System.EventHandler(this.checkBoxIncludeIsIoAllowed_CheckedChanged);
            // 
            // checkBoxIncludeGetIoImage
            // 
            resources.ApplyResources(this.checkBoxIncludeGetIoImage, "checkBoxIncludeGetIoImage");
            this.checkBoxIncludeGetIoImage.Name = "checkBoxIncludeGetIoImage";
            this.checkBoxIncludeGetIoImage.UseVisualStyleBackColor = true;
            this.checkBoxIncludeGetIoImage.CheckedChanged += new System.EventHandler(this.checkBoxIncludeGetIoImage_CheckedChanged);
            // 
            // checkBoxIncludeActivateRelay
            // 
            resources.ApplyResources(this.checkBoxIncludeActivateRelay, "checkBoxIncludeActivateRelay");
            this.checkBoxIncludeActivateRelay.Name = "checkBoxIncludeActivateRelay";
            this.checkBoxIncludeActivateRelay.UseVisualStyleBackColor = true;
            this.checkBoxIncludeActivateRelay.CheckedChanged += new System.EventHandler(this.checkBoxIncludeActivateRelay_CheckedChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // PersonBasicInformationEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EmployeeInfoTabControl);
            this.Name = "PersonBasicInformationEditor";
            this.BaseInfoTableLayoutPanel.ResumeLayout(false);
            this.BaseInfoTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PersonelPictureBox)).EndInit();
            this.EmployeeInfoTabControl.ResumeLayout(false);
            this.PersoninfoTabPage.ResumeLayout(false);
            this.InOutTabPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ChangeMultiUsersTabPage.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel BaseInfoTableLayoutPanel;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.TextBox txtPerno;
        private System.Windows.Forms.Label LastNameLabel;
        private System.Windows.Forms.Label PernoLabel;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label FirstNameLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ManagerCheckBox;
        private System.Windows.Forms.TabControl EmployeeInfoTabControl;
        private System.Windows.Forms.TabPage PersoninfoTabPage;
        private System.Windows.Forms.TabPage InOutTabPage;
        private System.Windows.Forms.CheckBox ChBoxIsIoAllowed;
        private System.Windows.Forms.CheckBox ChBoxGetIoImage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtnChooseImage;
        public System.Windows.Forms.ComboBox CmBoxSection;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCardNumber;
        private System.Windows.Forms.Label lblManagerPassword;
        private System.Windows.Forms.TextBox txtManagerPassword;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox CheckBoxActivateRelay;
        private System.Windows.Forms.TabPage ChangeMultiUsersTabPage;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox ChBoxGetIoImageMultiUser;
        private System.Windows.Forms.CheckBox ChBoxIsIoAllowedMultiUser;
        private System.Windows.Forms.CheckBox chkActivateRelayMultiUser;
        private System.Windows.Forms.CheckBox checkBoxIncludeIsIoAllowed;
        private System.Windows.Forms.CheckBox checkBoxIncludeGetIoImage;
        private System.Windows.Forms.CheckBox checkBoxIncludeActivateRelay;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox PersonelPictureBox;
    }
}
