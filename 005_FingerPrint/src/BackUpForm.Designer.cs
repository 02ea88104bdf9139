namespace FingerPrint
{
    partial class BackUpForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackUpForm));
            this.SelectBackupPanel = new System.Windows.Forms.Panel();
            this.selectfileTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.backupNameTextBox = new System.Windows.Forms.TextBox();
            this.BackupPathTextBox = new System.Windows.Forms.TextBox();
            this.selectPathButton = new System.Windows.Forms.Button();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.buttonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.SelectBackupPanel.SuspendLayout();
            this.selectfileTableLayoutPanel.SuspendLayout();
            this.buttonTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SelectBackupPanel
            // 
            this.SelectBackupPanel.BackColor = System.Drawing.Color.FromArgb(96, 139, 209);
            this.SelectBackupPanel.Controls.Add(this.selectfileTableLayoutPanel);
            this.SelectBackupPanel.Controls.Add(this.buttonPanel);
            resources.ApplyResources(this.SelectBackupPanel, "SelectBackupPanel");
            this.SelectBackupPanel.Name = "SelectBackupPanel";
            // 
            // selectfileTableLayoutPanel
            // 
            this.selectfileTableLayoutPanel.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this.selectfileTableLayoutPanel, "selectfileTableLayoutPanel");
            this.selectfileTableLayoutPanel.Controls.Add(this.label1, 0, 1);
            this.selectfileTableLayoutPanel.Controls.Add(this.label2, 0, 2);
            this.selectfileTableLayoutPanel.Controls.Add(this.label3, 1, 3);
            this.selectfileTableLayoutPanel.Controls.Add(this.label4, 0, 3);
            this.selectfileTableLayoutPanel.Controls.Add(this.backupNameTextBox, 1, 1);
            this.selectfileTableLayoutPanel.Controls.Add(this.BackupPathTextBox, 1, 2);
            this.selectfileTableLayoutPanel.Controls.Add(this.selectPathButton, 2, 2);
            this.selectfileTableLayoutPanel.Name = "selectfileTableLayoutPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ForeColor = System.Drawing.Color.DarkRed;
            this.label4.Name = "label4";
            // 
            // backupNameTextBox
            // 
            resources.ApplyResources(this.backupNameTextBox, "backupNameTextBox");
            this.backupNameTextBox.Name = "backupNameTextBox";
            this.backupNameTextBox.Leave += new System.EventHandler(this.backupNameTextBox_Leave);
            // 
            // BackupPathTextBox
            // 
            resources.ApplyResources(this.BackupPathTextBox, "BackupPathTextBox");
            this.BackupPathTextBox.Name = "BackupPathTextBox";
            this.BackupPathTextBox.Leave += new System.EventHandler(this.BackupPathTextBoxLeave);
            // 
            // selectPathButton
            // 
            resources.ApplyResources(this.selectPathButton, "selectPathButton");
            this.selectPathButton.Name = "selectPathButton";
            this.selectPathButton.UseVisualStyleBackColor = true;
            this.selectPathButton.Click += new System.EventHandler(this.SelectPathButtonClick);
            // 
            // buttonPanel
            // 
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Name = "buttonPanel";
            // 
            // buttonTableLayoutPanel
            // 
            this.buttonTableLayoutPanel.BackColor = System.Drawing.Color.FromArgb(213, 217, 227);
            resources.ApplyResources(this.buttonTableLayoutPanel, "buttonTableLayoutPanel");
            this.buttonTableLayoutPanel.Controls.Add(this.cancelButton, 2, 0);
            this.buttonTableLayoutPanel.Controls.Add(this.acceptButton, 1, 0);
            this.buttonTableLayoutPanel.Name = "buttonTableLayoutPanel";
            // 
            // cancelButton
            // 
            this.cancelButton.Image = global::FingerPrint.Properties.Resources.cancel1;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // acceptButton
            // 
            this.acceptButton.Image = global::FingerPrint.Properties.Resources.accept36x361;
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.AcceptButtonClick);
            // 
            // BackUpForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonTableLayoutPanel);
            this.Controls.Add(this.SelectBackupPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackUpForm";
            this.Load += new System.EventHandler(this.BackUpForm_Load);
            this.SelectBackupPanel.ResumeLayout(false);
            this.selectfileTableLayoutPanel.ResumeLayout(false);
            this.selectfileTableLayoutPanel.PerformLayout();
            this.buttonTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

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
    }
}
