/*
 * Holds ClockControl's shared static flags, its shutdown of running tasks, the conversion between
 * stored fingerprint records and the transfer templates shown in the device grid, and its form
 * layout. DisposeAllRunningTasks cancels every registered token before it waits on any task. The
 * two converters copy fields between FingerPrint and InTransferingFormatTemplate and return null
 * instead of throwing. InitializeComponent builds the control tree from resources and wires the
 * button, search, grid-selection and worker events to handlers in other parts of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeviceManagement.Controls.Other;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;

namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        public static bool MustRefreshPcFingerPrintsCollectionViewrInFrmFingerManagment = false;
        public static bool LoadDirectFromDBInFrmDeviceManagement = true;

        private static List<ClockDeviceControl.SensorInfo> user = null;

        private void DisposeAllRunningTasks()
        {
            // Copies the entries into a list first, so the loop never enumerates the live
            // collection.
            var keys = _cancellationTokenList.ToList();
            foreach (var key in keys)
            {
                // Cancelling all tokens before any wait lets every task stop at the same time,
                // instead of one task being signalled only after the one before it has ended.
                key.Value.Cancel();
            }
            var tasks = _taskList.ToList();
            foreach (var task in tasks)
            {
                try
                {
                    // Waiting on one task rethrows its fault or cancellation wrapped in an
                    // AggregateException.
                    Task.WaitAll(task.Value);
                }
                catch (AggregateException ae)
                {
                    // The handler returns true for every inner exception, so nothing is rethrown.
                    // Cancellations pass silently and any other error is shown to the user.
                    ae.Handle(inner =>
                        {
                            if (inner is OperationCanceledException) return true;
                            else
                            {
                                MessageBox.Show(inner.ToString());
                                return true;
                            }
                        });
                    task.Value.Dispose();
                }
            }
        }


        /// <summary>
        /// Checks run from most to fewest data kinds, so the order decides the result. Face and
        /// card give FaceOrCard. Face and finger without a card give FingerPrintAndFace. No data at
        /// all falls through to CardOnly.
        /// </summary>
        private IdentificationMode DetectIdentificationMode(bool haveFace, bool haveFing, bool haveCard)
        {
            //tashkhise mode be nesbat vesayele tahvili edi////
            if (haveCard && haveFace && haveFing) return IdentificationMode.FingerPrintAndFaceAndCard;
            else if (haveFing && haveCard) return IdentificationMode.FingerPrintAndCard;
            else if (haveFace && haveCard) return IdentificationMode.FaceOrCard;
            else if (haveFing && haveFace) return IdentificationMode.FingerPrintAndFace;
            else if (haveFing && !haveCard) return IdentificationMode.FingerPrintOnly;
            else if (haveFace && !haveCard) return IdentificationMode.FaceOnly;
            else if (haveCard && !haveFing && !haveFace) return IdentificationMode.CardOnly;
            else return IdentificationMode.CardOnly;
        }

        public static InTransferingFormatTemplate FingerPrintToInTransferingFormatTemplate(FingerPrint fingerPrint)
        {
            try
            {
                // Identification comes from the person, not the print. If fingerPrint or its
                // Person is null, reading Person.Perno throws and the catch returns null, so
                // callers must check for null.
                return new InTransferingFormatTemplate
                {
                    Person = fingerPrint.Person,
                    FingerPrint = fingerPrint,
                    FingerNumber = fingerPrint.FingerNumber,
                    TemplateFing = fingerPrint.Template,
                    FingerIndex = fingerPrint.FingerIndex,
                    PersonId = fingerPrint.Person.Perno,
                    PersonName = fingerPrint.PersonName,
                    CardNumber = fingerPrint.Person.CardNumber,
                    SensorType = fingerPrint.SensorType,
                    Identification = fingerPrint.Person.IdentificationMode,
                    Quality = fingerPrint.Quality
                };
            }
            catch (Exception)
            {

                return null;
            }

        }
        public static FingerPrint InTransferingFormatTemplateToFingerPrint(InTransferingFormatTemplate InTransferingFormatTemplate)
        {
            try
            {
                // SensorType and Quality are not copied back, so a FingerPrint that goes through
                // both converters comes back without them.
                return new FingerPrint
                {
                    Person = InTransferingFormatTemplate.Person,
                    CardNumber = InTransferingFormatTemplate.CardNumber,
                    FingerIndex = InTransferingFormatTemplate.FingerIndex,
                    FingerNumber = InTransferingFormatTemplate.FingerNumber,
                    Perno = InTransferingFormatTemplate.PersonId,
                    PersonName = InTransferingFormatTemplate.PersonName,
                    Image = InTransferingFormatTemplate.Image,
                    Template = InTransferingFormatTemplate.TemplateFing
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// All layouts are suspended first and resumed at the end, so controls are placed once. The
        /// Yes, No and OK buttons share MessageBoxButtonClick.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockControl));
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.DeviceFindTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.DeviceNextButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.DeviceFindComboBox = new System.Windows.Forms.ComboBox();
            this.DeviceFindTextBox = new System.Windows.Forms.MaskedTextBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.DeviceSelectAllButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.DeviceDeleteButton = new System.Windows.Forms.Button();
            this.DeleteAllButton = new System.Windows.Forms.Button();
            this.DeviceApplyButton = new System.Windows.Forms.Button();
            this.ChangeEnrollModeButton = new System.Windows.Forms.Button();
            this.DeviceRecordCountLabel = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelMessage = new System.Windows.Forms.Panel();
            this.tableLayoutPanelMsg = new System.Windows.Forms.TableLayoutPanel();
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.InTransferingFormatTemplateCollectionViewer1 = new DeviceManagement.Controls.Hardware.InTransferingFormatTemplateCollectionViewer();
            this.lblClockModel = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblClockVer = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSensorModel = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSensorVer = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblEnrolled = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAvailable = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.EnrollModeToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatusMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblStatusSubMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ChangeCardNumberBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.ChangeEnrollModeTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.CancelChangeEnrollModeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.StartChangeEnrollModeButton = new System.Windows.Forms.Button();
            this.ChangeModeProgressBarPanel = new System.Windows.Forms.Panel();
            this.JustChangeModeCheckBox = new System.Windows.Forms.CheckBox();
            this.ChangeEnrollModeProgressBar = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.DeviceFindTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelMessage.SuspendLayout();
            this.tableLayoutPanelMsg.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.ChangeEnrollModeTableLayoutPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.ChangeModeProgressBarPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel5, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.DeviceRecordCountLabel, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.DeviceFindTableLayoutPanel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // DeviceFindTableLayoutPanel
            // 
            resources.ApplyResources(this.DeviceFindTableLayoutPanel, "DeviceFindTableLayoutPanel");
            this.DeviceFindTableLayoutPanel.Controls.Add(this.DeviceNextButton, 5, 0);
            this.DeviceFindTableLayoutPanel.Controls.Add(this.label3, 1, 0);
            this.DeviceFindTableLayoutPanel.Controls.Add(this.pictureBox1, 0, 0);
            this.DeviceFindTableLayoutPanel.Controls.Add(this.DeviceFindComboBox, 2, 0);
            this.DeviceFindTableLayoutPanel.Controls.Add(this.DeviceFindTextBox, 3, 0);
            this.DeviceFindTableLayoutPanel.Name = "DeviceFindTableLayoutPanel";
            // 
            // DeviceNextButton
            // 
            resources.ApplyResources(this.DeviceNextButton, "DeviceNextButton");
            this.DeviceNextButton.ForeColor = System.Drawing.Color.Black;
            this.DeviceNextButton.Name = "DeviceNextButton";
            this.DeviceNextButton.UseVisualStyleBackColor = true;
            this.DeviceNextButton.Click += new System.EventHandler(this.DeviceNextButtonClick);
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
            // DeviceFindComboBox
            // 
            resources.ApplyResources(this.DeviceFindComboBox, "DeviceFindComboBox");
            this.DeviceFindComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DeviceFindComboBox.FormattingEnabled = true;
            this.DeviceFindComboBox.Items.AddRange(new object[] {
            resources.GetString("DeviceFindComboBox.Items"),
            resources.GetString("DeviceFindComboBox.Items1"),
            resources.GetString("DeviceFindComboBox.Items2")});
            this.DeviceFindComboBox.Name = "DeviceFindComboBox";
            this.DeviceFindComboBox.SelectedIndexChanged += new System.EventHandler(this.DeviceFindComboBoxSelectedIndexChanged);
            // 
            // DeviceFindTextBox
            // 
            resources.ApplyResources(this.DeviceFindTextBox, "DeviceFindTextBox");
            this.DeviceFindTextBox.Name = "DeviceFindTextBox";
            this.DeviceFindTextBox.TextChanged += new System.EventHandler(this.DeviceFindTextBoxTextChanged);
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel3.SetRowSpan(this.tableLayoutPanel5, 3);
            this.tableLayoutPanel5.Controls.Add(this.DeviceSelectAllButton, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.StopButton, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.DeviceDeleteButton, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.DeleteAllButton, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.DeviceApplyButton, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.ChangeEnrollModeButton, 0, 5);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // DeviceSelectAllButton
            // 
            resources.ApplyResources(this.DeviceSelectAllButton, "DeviceSelectAllButton");
            this.DeviceSelectAllButton.ForeColor = System.Drawing.Color.Black;
            this.DeviceSelectAllButton.Name = "DeviceSelectAllButton";
            this.DeviceSelectAllButton.UseVisualStyleBackColor = true;
            this.DeviceSelectAllButton.Click += new System.EventHandler(this.DeviceSelectAllButtonClick);
            // 
            // StopButton
            // 
            resources.ApplyResources(this.StopButton, "StopButton");
            this.StopButton.ForeColor = System.Drawing.Color.Black;
            this.StopButton.Name = "StopButton";
            this.StopButton.UseVisualStyleBackColor = true;
            this.StopButton.Click += new System.EventHandler(this.StopButtonClick);
            // 
            // DeviceDeleteButton
            // 
            resources.ApplyResources(this.DeviceDeleteButton, "DeviceDeleteButton");
            this.DeviceDeleteButton.ForeColor = System.Drawing.Color.Black;
            this.DeviceDeleteButton.Name = "DeviceDeleteButton";
            this.DeviceDeleteButton.UseVisualStyleBackColor = true;
            this.DeviceDeleteButton.Click += new System.EventHandler(this.DeviceDeleteButtonClick);
            // 
            // DeleteAllButton
            // 
            resources.ApplyResources(this.DeleteAllButton, "DeleteAllButton");
            this.DeleteAllButton.Name = "DeleteAllButton";
            this.DeleteAllButton.UseVisualStyleBackColor = true;
            this.DeleteAllButton.Click += new System.EventHandler(this.DeleteAllButtonClick);
            // 
            // DeviceApplyButton
            // 
            resources.ApplyResources(this.DeviceApplyButton, "DeviceApplyButton");
            this.DeviceApplyButton.ForeColor = System.Drawing.Color.Black;
            this.DeviceApplyButton.Name = "DeviceApplyButton";
            this.DeviceApplyButton.UseVisualStyleBackColor = true;
            this.DeviceApplyButton.Click += new System.EventHandler(this.DeviceApplyButtonClick);
            // 
            // ChangeEnrollModeButton
            // 
            resources.ApplyResources(this.ChangeEnrollModeButton, "ChangeEnrollModeButton");
            this.ChangeEnrollModeButton.Name = "ChangeEnrollModeButton";
            this.ChangeEnrollModeButton.UseVisualStyleBackColor = true;
            this.ChangeEnrollModeButton.Click += new System.EventHandler(this.ChangeEnrollModeButtonClick);
            // 
            // DeviceRecordCountLabel
            // 
            this.DeviceRecordCountLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.DeviceRecordCountLabel, "DeviceRecordCountLabel");
            this.DeviceRecordCountLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.DeviceRecordCountLabel.Name = "DeviceRecordCountLabel";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panelMessage);
            this.panel3.Controls.Add(this.InTransferingFormatTemplateCollectionViewer1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panelMessage
            // 
            this.panelMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMessage.Controls.Add(this.tableLayoutPanelMsg);
            resources.ApplyResources(this.panelMessage, "panelMessage");
            this.panelMessage.Name = "panelMessage";
            // 
            // tableLayoutPanelMsg
            // 
            resources.ApplyResources(this.tableLayoutPanelMsg, "tableLayoutPanelMsg");
            this.tableLayoutPanelMsg.Controls.Add(this.lblMsg, 0, 0);
            this.tableLayoutPanelMsg.Controls.Add(this.btnOk, 2, 1);
            this.tableLayoutPanelMsg.Controls.Add(this.btnNo, 3, 1);
            this.tableLayoutPanelMsg.Controls.Add(this.btnYes, 1, 1);
            this.tableLayoutPanelMsg.Name = "tableLayoutPanelMsg";
            // 
            // lblMsg
            // 
            this.tableLayoutPanelMsg.SetColumnSpan(this.lblMsg, 5);
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.MessageBoxButtonClick);
            // 
            // btnNo
            // 
            resources.ApplyResources(this.btnNo, "btnNo");
            this.btnNo.Name = "btnNo";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.MessageBoxButtonClick);
            // 
            // btnYes
            // 
            resources.ApplyResources(this.btnYes, "btnYes");
            this.btnYes.Name = "btnYes";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.MessageBoxButtonClick);
            // 
            // InTransferingFormatTemplateCollectionViewer1
            // 
            this.InTransferingFormatTemplateCollectionViewer1.DataSource = null;
            resources.ApplyResources(this.InTransferingFormatTemplateCollectionViewer1, "InTransferingFormatTemplateCollectionViewer1");
            this.InTransferingFormatTemplateCollectionViewer1.Name = "InTransferingFormatTemplateCollectionViewer1";
            this.InTransferingFormatTemplateCollectionViewer1.SelectionChanged += new System.EventHandler(this.DevicefingerPrintCollectionViewerSelectionChanged);
            // 
            // lblClockModel
            // 
            this.lblClockModel.Name = "lblClockModel";
            resources.ApplyResources(this.lblClockModel, "lblClockModel");
            // 
            // lblClockVer
            // 
            this.lblClockVer.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblClockVer.Name = "lblClockVer";
            resources.ApplyResources(this.lblClockVer, "lblClockVer");
            // 
            // lblSensorModel
            // 
            this.lblSensorModel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblSensorModel.Name = "lblSensorModel";
            resources.ApplyResources(this.lblSensorModel, "lblSensorModel");
            // 
            // lblSensorVer
            // 
            this.lblSensorVer.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.lblSensorVer.Name = "lblSensorVer";
            resources.ApplyResources(this.lblSensorVer, "lblSensorVer");
            // 
            // lblEnrolled
            // 
            this.lblEnrolled.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            resources.ApplyResources(this.lblEnrolled, "lblEnrolled");
            this.lblEnrolled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblEnrolled.Name = "lblEnrolled";
            // 
            // lblAvailable
            // 
            this.lblAvailable.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            resources.ApplyResources(this.lblAvailable, "lblAvailable");
            this.lblAvailable.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblAvailable.Name = "lblAvailable";
            // 
            // statusStrip2
            // 
            resources.ApplyResources(this.statusStrip2, "statusStrip2");
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblClockModel,
            this.lblClockVer,
            this.lblSensorModel,
            this.lblSensorVer,
            this.EnrollModeToolStripStatusLabel,
            this.lblEnrolled,
            this.lblAvailable});
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.SizingGrip = false;
            // 
            // EnrollModeToolStripStatusLabel
            // 
            this.EnrollModeToolStripStatusLabel.Name = "EnrollModeToolStripStatusLabel";
            resources.ApplyResources(this.EnrollModeToolStripStatusLabel, "EnrollModeToolStripStatusLabel");
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            resources.ApplyResources(this.progressBar, "progressBar");
            // 
            // lblStatusMsg
            // 
            this.lblStatusMsg.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.lblStatusMsg.Name = "lblStatusMsg";
            resources.ApplyResources(this.lblStatusMsg, "lblStatusMsg");
            // 
            // lblStatusSubMsg
            // 
            this.lblStatusSubMsg.Name = "lblStatusSubMsg";
            resources.ApplyResources(this.lblStatusSubMsg, "lblStatusSubMsg");
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.lblStatusMsg,
            this.lblStatusSubMsg});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // ChangeCardNumberBackgroundWorker
            // 
            this.ChangeCardNumberBackgroundWorker.WorkerSupportsCancellation = true;
            this.ChangeCardNumberBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ChangeCardNumberBackgroundWorkerDoWork);
            this.ChangeCardNumberBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ChangeCardNumberBackgroundWorkerRunWorkerCompleted);
            // 
            // ChangeEnrollModeTableLayoutPanel
            // 
            resources.ApplyResources(this.ChangeEnrollModeTableLayoutPanel, "ChangeEnrollModeTableLayoutPanel");
            this.ChangeEnrollModeTableLayoutPanel.Controls.Add(this.panel2, 1, 1);
            this.ChangeEnrollModeTableLayoutPanel.Name = "ChangeEnrollModeTableLayoutPanel";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.CancelChangeEnrollModeButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.StartChangeEnrollModeButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ChangeModeProgressBarPanel, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // CancelChangeEnrollModeButton
            // 
            resources.ApplyResources(this.CancelChangeEnrollModeButton, "CancelChangeEnrollModeButton");
            this.CancelChangeEnrollModeButton.Name = "CancelChangeEnrollModeButton";
            this.CancelChangeEnrollModeButton.UseVisualStyleBackColor = true;
            this.CancelChangeEnrollModeButton.Click += new System.EventHandler(this.CancelChangeEnrollModeButtonClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
            this.label1.ForeColor = System.Drawing.Color.DarkRed;
            this.label1.Name = "label1";
            // 
            // StartChangeEnrollModeButton
            // 
            resources.ApplyResources(this.StartChangeEnrollModeButton, "StartChangeEnrollModeButton");
            this.StartChangeEnrollModeButton.Name = "StartChangeEnrollModeButton";
            this.StartChangeEnrollModeButton.UseVisualStyleBackColor = true;
            this.StartChangeEnrollModeButton.Click += new System.EventHandler(this.StartChangeEnrollModeButtonClick);
            // 
            // ChangeModeProgressBarPanel
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.ChangeModeProgressBarPanel, 2);
            this.ChangeModeProgressBarPanel.Controls.Add(this.JustChangeModeCheckBox);
            this.ChangeModeProgressBarPanel.Controls.Add(this.ChangeEnrollModeProgressBar);
            resources.ApplyResources(this.ChangeModeProgressBarPanel, "ChangeModeProgressBarPanel");
            this.ChangeModeProgressBarPanel.Name = "ChangeModeProgressBarPanel";
            // 
            // JustChangeModeCheckBox
            // 
            resources.ApplyResources(this.JustChangeModeCheckBox, "JustChangeModeCheckBox");
            this.JustChangeModeCheckBox.Name = "JustChangeModeCheckBox";
            this.JustChangeModeCheckBox.UseVisualStyleBackColor = true;
            // 
            // ChangeEnrollModeProgressBar
            // 
            resources.ApplyResources(this.ChangeEnrollModeProgressBar, "ChangeEnrollModeProgressBar");
            this.ChangeEnrollModeProgressBar.Name = "ChangeEnrollModeProgressBar";
            // 
            // ClockControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.statusStrip2);
            this.Controls.Add(this.ChangeEnrollModeTableLayoutPanel);
            this.Name = "ClockControl";
            this.Load += new System.EventHandler(this.ClockControlLoad);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.DeviceFindTableLayoutPanel.ResumeLayout(false);
            this.DeviceFindTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelMessage.ResumeLayout(false);
            this.tableLayoutPanelMsg.ResumeLayout(false);
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ChangeEnrollModeTableLayoutPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ChangeModeProgressBarPanel.ResumeLayout(false);
            this.ChangeModeProgressBarPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The designer components container is released only when disposing is true, then the base
        /// control disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
