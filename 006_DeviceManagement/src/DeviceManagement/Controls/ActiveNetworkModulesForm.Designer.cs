namespace DeviceManagement.Controls
{
    partial class ActiveNetworkModulesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveNetworkModulesForm));
            this.BroadcastLocalSubnetCheckBox = new System.Windows.Forms.CheckBox();
            this.activeModules = new System.Windows.Forms.ListView();
            this.cStatus = new System.Windows.Forms.ColumnHeader();
            this.cMAC = new System.Windows.Forms.ColumnHeader();
            this.cIP = new System.Windows.Forms.ColumnHeader();
            this.cOwnerDevice = new System.Windows.Forms.ColumnHeader();
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.stateImageList = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.moduleStatusInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.DirectedBroadcastAddress = new BRIRARIA.FingerRepositoryControls.IPTextBox();
            this.topPanel = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panleWait = new System.Windows.Forms.Panel();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.panleWait.SuspendLayout();
            this.SuspendLayout();
            // 
            // BroadcastLocalSubnetCheckBox
            // 
            resources.ApplyResources(this.BroadcastLocalSubnetCheckBox, "BroadcastLocalSubnetCheckBox");
            this.BroadcastLocalSubnetCheckBox.Checked = true;
            this.BroadcastLocalSubnetCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BroadcastLocalSubnetCheckBox.Name = "BroadcastLocalSubnetCheckBox";
            this.BroadcastLocalSubnetCheckBox.UseVisualStyleBackColor = true;
            // 
            // activeModules
            // 
            this.activeModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cStatus,
            this.cMAC,
            this.cIP,
            this.cOwnerDevice});
            resources.ApplyResources(this.activeModules, "activeModules");
            this.activeModules.FullRowSelect = true;
            this.activeModules.GridLines = true;
            this.activeModules.HideSelection = false;
            this.activeModules.MultiSelect = false;
            this.activeModules.Name = "activeModules";
            this.activeModules.SmallImageList = this.smallImageList;
            this.activeModules.StateImageList = this.stateImageList;
            this.activeModules.UseCompatibleStateImageBehavior = false;
            this.activeModules.View = System.Windows.Forms.View.Details;
            this.activeModules.SelectedIndexChanged += new System.EventHandler(this.activeModules_SelectedIndexChanged);
            this.activeModules.DoubleClick += new System.EventHandler(this.activeModules_DoubleClick);
            // 
            // cStatus
            // 
            resources.ApplyResources(this.cStatus, "cStatus");
            // 
            // cMAC
            // 
            resources.ApplyResources(this.cMAC, "cMAC");
            // 
            // cIP
            // 
            resources.ApplyResources(this.cIP, "cIP");
            // 
            // cOwnerDevice
            // 
            resources.ApplyResources(this.cOwnerDevice, "cOwnerDevice");
            // 
            // smallImageList
            // 
            this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImageList.Images.SetKeyName(0, "TibboDSStatusUnavailable.png");
            this.smallImageList.Images.SetKeyName(1, "TibboDSNormalState.png");
            this.smallImageList.Images.SetKeyName(2, "TibboDSErrorMode.png");
            this.smallImageList.Images.SetKeyName(3, "TibboDSIPNotObtained.png");
            this.smallImageList.Images.SetKeyName(4, "TibboDSFirmwareUploadMode.png");
            // 
            // stateImageList
            // 
            this.stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImageList.ImageStream")));
            this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.stateImageList.Images.SetKeyName(0, "TibboDSStatusARP.png");
            this.stateImageList.Images.SetKeyName(1, "TibboDSStatusOpening.png");
            this.stateImageList.Images.SetKeyName(2, "TibboDSStatusEstablishedNoOverrun.png");
            this.stateImageList.Images.SetKeyName(3, "TibboDSStatusEstablishedOverrunDetected.png");
            this.stateImageList.Images.SetKeyName(4, "TibboDSStatusReset.png");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moduleStatusInfo});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // moduleStatusInfo
            // 
            this.moduleStatusInfo.Name = "moduleStatusInfo";
            resources.ApplyResources(this.moduleStatusInfo, "moduleStatusInfo");
            // 
            // RefreshButton
            // 
            resources.ApplyResources(this.RefreshButton, "RefreshButton");
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.RefreshButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.OkButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.CancelButton, 5, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // OkButton
            // 
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.Name = "OkButton";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.BroadcastLocalSubnetCheckBox, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.DirectedBroadcastAddress, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // DirectedBroadcastAddress
            // 
            resources.ApplyResources(this.DirectedBroadcastAddress, "DirectedBroadcastAddress");
            this.DirectedBroadcastAddress.IP = "...";
            this.DirectedBroadcastAddress.Name = "DirectedBroadcastAddress";
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.Name = "topPanel";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // panleWait
            // 
            this.panleWait.Controls.Add(this.label1);
            this.panleWait.Controls.Add(this.progressBar1);
            resources.ApplyResources(this.panleWait, "panleWait");
            this.panleWait.Name = "panleWait";
            // 
            // ActiveNetworkModulesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.panleWait);
            this.Controls.Add(this.activeModules);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.topPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActiveNetworkModulesForm";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.FrmActiveNetworkModules_Activated);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.panleWait.ResumeLayout(false);
            this.panleWait.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox BroadcastLocalSubnetCheckBox;
        private System.Windows.Forms.ListView activeModules;
        private System.Windows.Forms.ColumnHeader cStatus;
        private System.Windows.Forms.ColumnHeader cMAC;
        private System.Windows.Forms.ColumnHeader cIP;
        private System.Windows.Forms.ColumnHeader cOwnerDevice;
        private System.Windows.Forms.ImageList smallImageList;
        private System.Windows.Forms.ImageList stateImageList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel moduleStatusInfo;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button OkButton;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panleWait;
        private BRIRARIA.FingerRepositoryControls.IPTextBox DirectedBroadcastAddress;
    }
}
