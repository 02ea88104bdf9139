namespace DeviceManagement {
	partial class FrmBackUp {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel SelectBackupPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.TableLayoutPanel buttonTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel selectfileTableLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox backupNameTextBox;
        private System.Windows.Forms.TextBox BackupPathTextBox;
        private System.Windows.Forms.Button selectPathButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button acceptButton;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBackUp));
            SelectBackupPanel = new System.Windows.Forms.Panel();
            selectfileTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            backupNameTextBox = new System.Windows.Forms.TextBox();
            BackupPathTextBox = new System.Windows.Forms.TextBox();
            selectPathButton = new System.Windows.Forms.Button();
            buttonPanel = new System.Windows.Forms.Panel();
            buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            cancelButton = new System.Windows.Forms.Button();
            acceptButton = new System.Windows.Forms.Button();
            SelectBackupPanel.SuspendLayout();
            selectfileTableLayoutPanel.SuspendLayout();
            buttonTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // SelectBackupPanel
            // 
            SelectBackupPanel.BackColor = System.Drawing.Color.FromArgb(96, 139, 209);
            SelectBackupPanel.Controls.Add(selectfileTableLayoutPanel);
            SelectBackupPanel.Controls.Add(buttonPanel);
            resources.ApplyResources(SelectBackupPanel, "SelectBackupPanel");
            SelectBackupPanel.Name = "SelectBackupPanel";
            // 
            // selectfileTableLayoutPanel
            // 
            selectfileTableLayoutPanel.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(selectfileTableLayoutPanel, "selectfileTableLayoutPanel");
            selectfileTableLayoutPanel.Controls.Add(label1, 0, 1);
            selectfileTableLayoutPanel.Controls.Add(label2, 0, 2);
            selectfileTableLayoutPanel.Controls.Add(label3, 1, 3);
            selectfileTableLayoutPanel.Controls.Add(label4, 0, 3);
            selectfileTableLayoutPanel.Controls.Add(backupNameTextBox, 1, 1);
            selectfileTableLayoutPanel.Controls.Add(BackupPathTextBox, 1, 2);
            selectfileTableLayoutPanel.Controls.Add(selectPathButton, 2, 2);
            selectfileTableLayoutPanel.Name = "selectfileTableLayoutPanel";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.ForeColor = System.Drawing.Color.DarkRed;
            label4.Name = "label4";
            // 
            // backupNameTextBox
            // 
            resources.ApplyResources(backupNameTextBox, "backupNameTextBox");
            backupNameTextBox.Name = "backupNameTextBox";
            backupNameTextBox.Leave += backupNameTextBox_Leave;
            // 
            // BackupPathTextBox
            // 
            resources.ApplyResources(BackupPathTextBox, "BackupPathTextBox");
            BackupPathTextBox.Name = "BackupPathTextBox";
            BackupPathTextBox.Leave += BackupPathTextBoxLeave;
            // 
            // selectPathButton
            // 
            resources.ApplyResources(selectPathButton, "selectPathButton");
            selectPathButton.Name = "selectPathButton";
            selectPathButton.UseVisualStyleBackColor = true;
            selectPathButton.Click += SelectPathButtonClick;
            // 
            // buttonPanel
            // 
            resources.ApplyResources(buttonPanel, "buttonPanel");
            buttonPanel.Name = "buttonPanel";
            // 
            // buttonTableLayoutPanel
            // 
            buttonTableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(213, 217, 227);
            resources.ApplyResources(buttonTableLayoutPanel, "buttonTableLayoutPanel");
            buttonTableLayoutPanel.Controls.Add(cancelButton, 2, 0);
            buttonTableLayoutPanel.Controls.Add(acceptButton, 1, 0);
            buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // cancelButton
            // 
            cancelButton.Image = global::DeviceManagement.Properties.Resources.cancel1;
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += CancelButtonClick;
            // 
            // acceptButton
            // 
            acceptButton.Image = global::DeviceManagement.Properties.Resources.accept36x361;
            resources.ApplyResources(acceptButton, "acceptButton");
            acceptButton.Name = "acceptButton";
            acceptButton.UseVisualStyleBackColor = true;
            acceptButton.Click += AcceptButtonClick;
            // 
            // FrmBackUp
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(buttonTableLayoutPanel);
            Controls.Add(SelectBackupPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BackUpForm";
            Load += BackUpForm_Load;
            SelectBackupPanel.ResumeLayout(false);
            selectfileTableLayoutPanel.ResumeLayout(false);
            selectfileTableLayoutPanel.PerformLayout();
            buttonTableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
