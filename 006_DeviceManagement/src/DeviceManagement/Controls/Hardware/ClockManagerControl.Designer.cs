namespace DeviceManagement.Controls.Hardware
{
    partial class ClockManagerControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockManagerControl));
            this.imageListClockStates = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabControlClocks = new System.Windows.Forms.TabControl();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCloseCurrentPage = new System.Windows.Forms.Button();
            this.btnSelectTabPage = new System.Windows.Forms.Button();
            this.contextMenuStripClocks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // imageListClockStates
            // 
            this.imageListClockStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListClockStates.ImageStream")));
            this.imageListClockStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListClockStates.Images.SetKeyName(0, "DeviceConnected.png");
            this.imageListClockStates.Images.SetKeyName(1, "DeviceDiconnected.png");
            this.imageListClockStates.Images.SetKeyName(2, "Busy.png");
            this.imageListClockStates.Images.SetKeyName(3, "009_HighPriority_16x16_72.png");
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.Timer1Tick);
            // 
            // tabControlClocks
            // 
            resources.ApplyResources(this.tabControlClocks, "tabControlClocks");
            this.tabControlClocks.ImageList = this.imageListClockStates;
            this.tabControlClocks.Name = "tabControlClocks";
            this.tabControlClocks.SelectedIndex = 0;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCloseCurrentPage
            // 
            resources.ApplyResources(this.btnCloseCurrentPage, "btnCloseCurrentPage");
            this.btnCloseCurrentPage.FlatAppearance.BorderSize = 0;
            this.btnCloseCurrentPage.Name = "btnCloseCurrentPage";
            this.btnCloseCurrentPage.UseVisualStyleBackColor = true;
            this.btnCloseCurrentPage.Click += new System.EventHandler(this.CloseCurrentPageButtonClick);
            // 
            // btnSelectTabPage
            // 
            resources.ApplyResources(this.btnSelectTabPage, "btnSelectTabPage");
            this.btnSelectTabPage.FlatAppearance.BorderSize = 0;
            this.btnSelectTabPage.Name = "btnSelectTabPage";
            this.btnSelectTabPage.UseVisualStyleBackColor = true;
            this.btnSelectTabPage.Click += new System.EventHandler(this.SelectTabPageButtonClick);
            // 
            // contextMenuStripClocks
            // 
            this.contextMenuStripClocks.Name = "contextMenuStripClocks";
            resources.ApplyResources(this.contextMenuStripClocks, "contextMenuStripClocks");
            // 
            // ClockManagerControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSelectTabPage);
            this.Controls.Add(this.btnCloseCurrentPage);
            this.Controls.Add(this.tabControlClocks);
            this.Controls.Add(this.label1);
            this.Name = "ClockManagerControl";
            this.Load += new System.EventHandler(this.ClockManagerControlLoad);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageListClockStates;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCloseCurrentPage;
        private System.Windows.Forms.Button btnSelectTabPage;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripClocks;
        public System.Windows.Forms.TabControl tabControlClocks;

    }
}
