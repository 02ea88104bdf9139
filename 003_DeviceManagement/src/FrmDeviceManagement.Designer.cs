using System.Data.Entity;

namespace DeviceManagement
{
    partial class FrmDeviceManagement
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDeviceManagement));
            this.splitContainerPcClock = new System.Windows.Forms.SplitContainer();
            this.groupBoxMain = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelShowTemplateType = new System.Windows.Forms.TableLayoutPanel();
            this.progressBarDb = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.GroupSelectionButton = new System.Windows.Forms.Button();
            this.btnApplyChanges = new System.Windows.Forms.Button();
            this.PCDeleteButton = new System.Windows.Forms.Button();
            this.PCSelectAllButton = new System.Windows.Forms.Button();
            this.ChangeCardNumberButton = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.PCFindTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.SelectNameComboBox = new System.Windows.Forms.ComboBox();
            this.FindTextBox = new System.Windows.Forms.MaskedTextBox();
            this.NextButton = new System.Windows.Forms.Button();
            this.tableLayoutPanelProgress = new System.Windows.Forms.TableLayoutPanel();
            this.PCRecordCountLabel = new System.Windows.Forms.Label();
            this.comboFilterByTemplateType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panelTools = new System.Windows.Forms.Panel();
            this.tableLayoutPanelTools = new System.Windows.Forms.TableLayoutPanel();
            this.btnUploadClock = new System.Windows.Forms.Button();
            this.btnDownloadClock = new System.Windows.Forms.Button();
            this.btnDownloadAllClocks = new System.Windows.Forms.Button();
            this.btnAddClock = new System.Windows.Forms.Button();
            this.ChangeCardNumberTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.ClocksListFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.CancelChangeCardNumberButton = new System.Windows.Forms.Button();
            this.ApplyChangeCardNumberButton = new System.Windows.Forms.Button();
            this.CardNumbersContainerPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.OldCardNumberLabel = new System.Windows.Forms.Label();
            this.NewCardNumberTextBox = new System.Windows.Forms.TextBox();
            this.PCfingerPrintCollectionViewer1 = new DeviceManagement.Controls.FingerprintCollectionViewer();
            this.clockManagerControl = new DeviceManagement.Controls.Hardware.ClockManagerControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPcClock)).BeginInit();
            this.splitContainerPcClock.Panel1.SuspendLayout();
            this.splitContainerPcClock.Panel2.SuspendLayout();
            this.splitContainerPcClock.SuspendLayout();
            this.groupBoxMain.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.tableLayoutPanelShowTemplateType.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.PCFindTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tableLayoutPanelProgress.SuspendLayout();
            this.panelTools.SuspendLayout();
            this.tableLayoutPanelTools.SuspendLayout();
            this.ChangeCardNumberTableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.CardNumbersContainerPanel.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerPcClock
            // 
            resources.ApplyResources(this.splitContainerPcClock, "splitContainerPcClock");
            this.splitContainerPcClock.Name = "splitContainerPcClock";
            // 
            // splitContainerPcClock.Panel1
            // 
            this.splitContainerPcClock.Panel1.Controls.Add(this.groupBoxMain);
            this.splitContainerPcClock.Panel1.Controls.Add(this.panelTools);
            // 
            // splitContainerPcClock.Panel2
            // 
            this.splitContainerPcClock.Panel2.Controls.Add(this.clockManagerControl);
            this.splitContainerPcClock.Panel2.Controls.Add(this.ChangeCardNumberTableLayoutPanel);
            // 
            // groupBoxMain
            // 
            this.groupBoxMain.Controls.Add(this.tableLayoutPanelMain);
            resources.ApplyResources(this.groupBoxMain, "groupBoxMain");
            this.groupBoxMain.Name = "groupBoxMain";
            this.groupBoxMain.TabStop = false;
            // 
            // tableLayoutPanelMain
            // 
            resources.ApplyResources(this.tableLayoutPanelMain, "tableLayoutPanelMain");
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelShowTemplateType, 0, 3);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanelMain.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.PCfingerPrintCollectionViewer1, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelProgress, 0, 2);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            // 
            // tableLayoutPanelShowTemplateType
            // 
            resources.ApplyResources(this.tableLayoutPanelShowTemplateType, "tableLayoutPanelShowTemplateType");
            this.tableLayoutPanelShowTemplateType.Controls.Add(this.progressBarDb, 0, 0);
            this.tableLayoutPanelShowTemplateType.Name = "tableLayoutPanelShowTemplateType";
            // 
            // progressBarDb
            // 
            resources.ApplyResources(this.progressBarDb, "progressBarDb");
            this.progressBarDb.Name = "progressBarDb";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.GroupSelectionButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnApplyChanges, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.PCDeleteButton, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.PCSelectAllButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ChangeCardNumberButton, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanelMain.SetRowSpan(this.tableLayoutPanel1, 3);
            // 
            // GroupSelectionButton
            // 
            resources.ApplyResources(this.GroupSelectionButton, "GroupSelectionButton");
            this.GroupSelectionButton.ForeColor = System.Drawing.Color.Black;
            this.GroupSelectionButton.Name = "GroupSelectionButton";
            this.GroupSelectionButton.UseVisualStyleBackColor = true;
            this.GroupSelectionButton.Click += new System.EventHandler(this.GroupSelectionButtonClick);
            // 
            // btnApplyChanges
            // 
            resources.ApplyResources(this.btnApplyChanges, "btnApplyChanges");
            this.btnApplyChanges.ForeColor = System.Drawing.Color.Black;
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.UseVisualStyleBackColor = true;
            this.btnApplyChanges.Click += new System.EventHandler(this.BtnApplyChangesClick);
            // 
            // PCDeleteButton
            // 
            resources.ApplyResources(this.PCDeleteButton, "PCDeleteButton");
            this.PCDeleteButton.ForeColor = System.Drawing.Color.Black;
            this.PCDeleteButton.Name = "PCDeleteButton";
            this.PCDeleteButton.UseVisualStyleBackColor = true;
            this.PCDeleteButton.Click += new System.EventHandler(this.PcDeleteButtonClick);
            // 
            // PCSelectAllButton
            // 
            resources.ApplyResources(this.PCSelectAllButton, "PCSelectAllButton");
            this.PCSelectAllButton.ForeColor = System.Drawing.Color.Black;
            this.PCSelectAllButton.Name = "PCSelectAllButton";
            this.PCSelectAllButton.UseVisualStyleBackColor = true;
            this.PCSelectAllButton.Click += new System.EventHandler(this.PcSelectAllButtonClick);
            // 
            // ChangeCardNumberButton
            // 
            resources.ApplyResources(this.ChangeCardNumberButton, "ChangeCardNumberButton");
            this.ChangeCardNumberButton.ForeColor = System.Drawing.Color.Black;
            this.ChangeCardNumberButton.Name = "ChangeCardNumberButton";
            this.ChangeCardNumberButton.UseVisualStyleBackColor = true;
            this.ChangeCardNumberButton.Click += new System.EventHandler(this.ChangeCardNumberButtonClick);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.PCFindTableLayoutPanel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // PCFindTableLayoutPanel
            // 
            resources.ApplyResources(this.PCFindTableLayoutPanel, "PCFindTableLayoutPanel");
            this.PCFindTableLayoutPanel.Controls.Add(this.label2, 1, 0);
            this.PCFindTableLayoutPanel.Controls.Add(this.pictureBox2, 0, 0);
            this.PCFindTableLayoutPanel.Controls.Add(this.SelectNameComboBox, 2, 0);
            this.PCFindTableLayoutPanel.Controls.Add(this.FindTextBox, 3, 0);
            this.PCFindTableLayoutPanel.Controls.Add(this.NextButton, 5, 0);
            this.PCFindTableLayoutPanel.Name = "PCFindTableLayoutPanel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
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
            // NextButton
            // 
            resources.ApplyResources(this.NextButton, "NextButton");
            this.NextButton.ForeColor = System.Drawing.Color.Black;
            this.NextButton.Name = "NextButton";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButtonClick);
            // 
            // tableLayoutPanelProgress
            // 
            resources.ApplyResources(this.tableLayoutPanelProgress, "tableLayoutPanelProgress");
            this.tableLayoutPanelProgress.Controls.Add(this.PCRecordCountLabel, 0, 0);
            this.tableLayoutPanelProgress.Controls.Add(this.comboFilterByTemplateType, 2, 0);
            this.tableLayoutPanelProgress.Controls.Add(this.label5, 1, 0);
            this.tableLayoutPanelProgress.Name = "tableLayoutPanelProgress";
            // 
            // PCRecordCountLabel
            // 
            this.PCRecordCountLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.PCRecordCountLabel, "PCRecordCountLabel");
            this.PCRecordCountLabel.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.PCRecordCountLabel.Name = "PCRecordCountLabel";
            // 
            // comboFilterByTemplateType
            // 
            resources.ApplyResources(this.comboFilterByTemplateType, "comboFilterByTemplateType");
            this.comboFilterByTemplateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFilterByTemplateType.FormattingEnabled = true;
            this.comboFilterByTemplateType.Items.AddRange(new object[] {
            resources.GetString("comboFilterByTemplateType.Items"),
            resources.GetString("comboFilterByTemplateType.Items1"),
            resources.GetString("comboFilterByTemplateType.Items2"),
            resources.GetString("comboFilterByTemplateType.Items3")});
            this.comboFilterByTemplateType.Name = "comboFilterByTemplateType";
            this.comboFilterByTemplateType.SelectedIndexChanged += new System.EventHandler(this.comboFilterByTemplateType_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // panelTools
            // 
            this.panelTools.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTools.Controls.Add(this.tableLayoutPanelTools);
            resources.ApplyResources(this.panelTools, "panelTools");
            this.panelTools.Name = "panelTools";
            // 
            // tableLayoutPanelTools
            // 
            resources.ApplyResources(this.tableLayoutPanelTools, "tableLayoutPanelTools");
            this.tableLayoutPanelTools.Controls.Add(this.btnUploadClock, 4, 0);
            this.tableLayoutPanelTools.Controls.Add(this.btnDownloadClock, 3, 0);
            this.tableLayoutPanelTools.Controls.Add(this.btnDownloadAllClocks, 2, 0);
            this.tableLayoutPanelTools.Controls.Add(this.btnAddClock, 1, 0);
            this.tableLayoutPanelTools.Name = "tableLayoutPanelTools";
            // 
            // btnUploadClock
            // 
            resources.ApplyResources(this.btnUploadClock, "btnUploadClock");
            this.btnUploadClock.Name = "btnUploadClock";
            this.btnUploadClock.UseVisualStyleBackColor = true;
            this.btnUploadClock.Click += new System.EventHandler(this.UploadClockButtonClick);
            // 
            // btnDownloadClock
            // 
            resources.ApplyResources(this.btnDownloadClock, "btnDownloadClock");
            this.btnDownloadClock.Name = "btnDownloadClock";
            this.btnDownloadClock.UseVisualStyleBackColor = true;
            this.btnDownloadClock.Click += new System.EventHandler(this.DownloadClockButtonClick);
            // 
            // btnDownloadAllClocks
            // 
            resources.ApplyResources(this.btnDownloadAllClocks, "btnDownloadAllClocks");
            this.btnDownloadAllClocks.Name = "btnDownloadAllClocks";
            this.btnDownloadAllClocks.UseVisualStyleBackColor = true;
            this.btnDownloadAllClocks.Click += new System.EventHandler(this.DownloadAllClocksButtonClick);
            // 
            // btnAddClock
            // 
            resources.ApplyResources(this.btnAddClock, "btnAddClock");
            this.btnAddClock.Name = "btnAddClock";
            this.btnAddClock.UseVisualStyleBackColor = true;
            this.btnAddClock.Click += new System.EventHandler(this.AddClockButtonClick);
            // 
            // ChangeCardNumberTableLayoutPanel
            // 
            resources.ApplyResources(this.ChangeCardNumberTableLayoutPanel, "ChangeCardNumberTableLayoutPanel");
            this.ChangeCardNumberTableLayoutPanel.Controls.Add(this.panel1, 1, 1);
            this.ChangeCardNumberTableLayoutPanel.Name = "ChangeCardNumberTableLayoutPanel";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.ClocksListFlowLayoutPanel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.CardNumbersContainerPanel, 0, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // ClocksListFlowLayoutPanel
            // 
            resources.ApplyResources(this.ClocksListFlowLayoutPanel, "ClocksListFlowLayoutPanel");
            this.ClocksListFlowLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ClocksListFlowLayoutPanel.Name = "ClocksListFlowLayoutPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.CancelChangeCardNumberButton, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.ApplyChangeCardNumberButton, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // CancelChangeCardNumberButton
            // 
            resources.ApplyResources(this.CancelChangeCardNumberButton, "CancelChangeCardNumberButton");
            this.CancelChangeCardNumberButton.Name = "CancelChangeCardNumberButton";
            this.CancelChangeCardNumberButton.UseVisualStyleBackColor = true;
            this.CancelChangeCardNumberButton.Click += new System.EventHandler(this.CancelChangeCardNumberButtonClick);
            // 
            // ApplyChangeCardNumberButton
            // 
            resources.ApplyResources(this.ApplyChangeCardNumberButton, "ApplyChangeCardNumberButton");
            this.ApplyChangeCardNumberButton.Name = "ApplyChangeCardNumberButton";
            this.ApplyChangeCardNumberButton.UseVisualStyleBackColor = true;
            this.ApplyChangeCardNumberButton.Click += new System.EventHandler(this.ApplyChangeCardNumberButtonClick);
            // 
            // CardNumbersContainerPanel
            // 
            this.CardNumbersContainerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CardNumbersContainerPanel.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.CardNumbersContainerPanel, "CardNumbersContainerPanel");
            this.CardNumbersContainerPanel.Name = "CardNumbersContainerPanel";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.label4, 3, 0);
            this.tableLayoutPanel4.Controls.Add(this.OldCardNumberLabel, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.NewCardNumberTextBox, 4, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // OldCardNumberLabel
            // 
            resources.ApplyResources(this.OldCardNumberLabel, "OldCardNumberLabel");
            this.OldCardNumberLabel.Name = "OldCardNumberLabel";
            // 
            // NewCardNumberTextBox
            // 
            resources.ApplyResources(this.NewCardNumberTextBox, "NewCardNumberTextBox");
            this.NewCardNumberTextBox.Name = "NewCardNumberTextBox";
            // 
            // PCfingerPrintCollectionViewer1
            // 
            this.PCfingerPrintCollectionViewer1.DataSource = null;
            resources.ApplyResources(this.PCfingerPrintCollectionViewer1, "PCfingerPrintCollectionViewer1");
            this.PCfingerPrintCollectionViewer1.IsFind = false;
            this.PCfingerPrintCollectionViewer1.Name = "PCfingerPrintCollectionViewer1";
            this.PCfingerPrintCollectionViewer1.SelectionChanged += new System.EventHandler(this.PCfingerPrintCollectionViewerSelectionChanged);
            // 
            // clockManagerControl
            // 
            resources.ApplyResources(this.clockManagerControl, "clockManagerControl");
            this.clockManagerControl.Name = "clockManagerControl";
            // 
            // FrmDeviceManagement
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.splitContainerPcClock);
            this.Name = "FrmDeviceManagement";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmFingerPrintManagmentFormClosing);
            this.Load += new System.EventHandler(this.FrmFingerPrintManagmentLoad);
            this.splitContainerPcClock.Panel1.ResumeLayout(false);
            this.splitContainerPcClock.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerPcClock)).EndInit();
            this.splitContainerPcClock.ResumeLayout(false);
            this.groupBoxMain.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.tableLayoutPanelShowTemplateType.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.PCFindTableLayoutPanel.ResumeLayout(false);
            this.PCFindTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tableLayoutPanelProgress.ResumeLayout(false);
            this.tableLayoutPanelProgress.PerformLayout();
            this.panelTools.ResumeLayout(false);
            this.tableLayoutPanelTools.ResumeLayout(false);
            this.ChangeCardNumberTableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.CardNumbersContainerPanel.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerPcClock;
        private System.Windows.Forms.GroupBox groupBoxMain;
        public Controls.Hardware.ClockManagerControl clockManagerControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelShowTemplateType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button GroupSelectionButton;
        private System.Windows.Forms.Button btnApplyChanges;
        private System.Windows.Forms.Button PCDeleteButton;
        private System.Windows.Forms.Button PCSelectAllButton;
        private System.Windows.Forms.Button ChangeCardNumberButton;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TableLayoutPanel PCFindTableLayoutPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ComboBox SelectNameComboBox;
        private System.Windows.Forms.MaskedTextBox FindTextBox;
        private System.Windows.Forms.Button NextButton;
        private Controls.FingerprintCollectionViewer PCfingerPrintCollectionViewer1;
        private System.Windows.Forms.Panel panelTools;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTools;
        private System.Windows.Forms.Button btnUploadClock;
        private System.Windows.Forms.Button btnDownloadClock;
        private System.Windows.Forms.Button btnDownloadAllClocks;
        private System.Windows.Forms.Button btnAddClock;
        private System.Windows.Forms.TableLayoutPanel ChangeCardNumberTableLayoutPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel ClocksListFlowLayoutPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button CancelChangeCardNumberButton;
        private System.Windows.Forms.Button ApplyChangeCardNumberButton;
        private System.Windows.Forms.Panel CardNumbersContainerPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label OldCardNumberLabel;
        private System.Windows.Forms.TextBox NewCardNumberTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelProgress;
        private System.Windows.Forms.ProgressBar progressBarDb;
        public static object InDeviceInTransferingFormatTemplatesLockObject = new object();
        private System.Windows.Forms.Label PCRecordCountLabel;
        private System.Windows.Forms.ComboBox comboFilterByTemplateType;
    }
}
