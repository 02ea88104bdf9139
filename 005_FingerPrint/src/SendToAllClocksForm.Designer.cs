namespace FingerPrint
{
    partial class SendToAllClocksForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button TransferButton;
        private System.Windows.Forms.Button CloseButton;
        public BRIRARIA.FingerprintManagement.Controls.ClockSettingCollectionViewer SourceclockSettingCollectionViewer;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button SelectClockButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.Button DeleteClockButton;
        private BRIRARIA.FingerprintManagement.Controls.ClockSettingCollectionViewer DestinationclockSettingCollectionViewer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button StopButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendToAllClocksForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.DestinationclockSettingCollectionViewer = new BRIRARIA.FingerprintManagement.Controls.ClockSettingCollectionViewer();
            this.SourceclockSettingCollectionViewer = new BRIRARIA.FingerprintManagement.Controls.ClockSettingCollectionViewer();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.SelectClockButton = new System.Windows.Forms.Button();
            this.DeleteClockButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.TransferButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.statusStrip1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.DestinationclockSettingCollectionViewer, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.SourceclockSettingCollectionViewer, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.SelectAllButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.SelectClockButton, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.DeleteClockButton, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // statusStrip1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.statusStrip1, 7);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.toolStripStatusLabel2.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            this.toolStripStatusLabel2.Spring = true;
            // 
            // DestinationclockSettingCollectionViewer
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.DestinationclockSettingCollectionViewer, 7);
            this.DestinationclockSettingCollectionViewer.DataSource = null;
            resources.ApplyResources(this.DestinationclockSettingCollectionViewer, "DestinationclockSettingCollectionViewer");
            this.DestinationclockSettingCollectionViewer.MultiSelect = true;
            this.DestinationclockSettingCollectionViewer.Name = "DestinationclockSettingCollectionViewer";
            // 
            // SourceclockSettingCollectionViewer
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.SourceclockSettingCollectionViewer, 7);
            this.SourceclockSettingCollectionViewer.DataSource = null;
            resources.ApplyResources(this.SourceclockSettingCollectionViewer, "SourceclockSettingCollectionViewer");
            this.SourceclockSettingCollectionViewer.MultiSelect = true;
            this.SourceclockSettingCollectionViewer.Name = "SourceclockSettingCollectionViewer";
            // 
            // SelectAllButton
            // 
            resources.ApplyResources(this.SelectAllButton, "SelectAllButton");
            this.SelectAllButton.Image = global::FingerPrint.Properties.Resources.doubleflesh90B1;
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButtonClick);
            // 
            // SelectClockButton
            // 
            resources.ApplyResources(this.SelectClockButton, "SelectClockButton");
            this.SelectClockButton.Image = global::FingerPrint.Properties.Resources.flesh180B1;
            this.SelectClockButton.Name = "SelectClockButton";
            this.SelectClockButton.UseVisualStyleBackColor = true;
            this.SelectClockButton.Click += new System.EventHandler(this.SelectClockButtonClick);
            // 
            // DeleteClockButton
            // 
            resources.ApplyResources(this.DeleteClockButton, "DeleteClockButton");
            this.DeleteClockButton.Image = global::FingerPrint.Properties.Resources.fleshB1;
            this.DeleteClockButton.Name = "DeleteClockButton";
            this.DeleteClockButton.UseVisualStyleBackColor = true;
            this.DeleteClockButton.Click += new System.EventHandler(this.DeleteClockButtonClick);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 7);
            this.tableLayoutPanel2.Controls.Add(this.CloseButton, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.TransferButton, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.StopButton, 5, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // CloseButton
            // 
            this.CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CloseButton.Image = global::FingerPrint.Properties.Resources.close36x361;
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // TransferButton
            // 
            resources.ApplyResources(this.TransferButton, "TransferButton");
            this.TransferButton.Image = global::FingerPrint.Properties.Resources.accept36x361;
            this.TransferButton.Name = "TransferButton";
            this.TransferButton.UseVisualStyleBackColor = true;
            this.TransferButton.Click += new System.EventHandler(this.TransferButtonClick);
            // 
            // StopButton
            // 
            resources.ApplyResources(this.StopButton, "StopButton");
            this.StopButton.Image = global::FingerPrint.Properties.Resources.stop_playing36x362;
            this.StopButton.Name = "StopButton";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButtonClick);
            // 
            // SendToAllClocksForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(213, 217, 227);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SendToAllClocksForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Leave += new System.EventHandler(this.SendToAllClocksFormLeave);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
