/*
 * A Windows Forms user control that lays out three columns: a PC-side person panel, a strip of
 * transfer buttons and a clocks panel. Each button is wired to a click handler. Apply saves
 * pending changes through a data context that is created on first use, kept in a field and reused
 * across clicks. Close hands the click to CloseTab subscribers.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using BrirariaClocks;
using DeviceManagement.Classes;

using System.ComponentModel;

#endregion

namespace FingerPrint.Tabs
{
    public class ManageFingers : UserControl
    {
        #region private array

        private List<Person> _inPcPersons = new List<Person>();
        /// <summary>
        /// Apply empties this list after its save attempt, whether or not the save succeeded.
        /// </summary>
        private readonly BindingList<Person> _inDbPersons = new BindingList<Person>();

        #endregion

        #region Private

        /// <summary>
        /// Stays null until the first Apply, then persists between clicks so tracked changes
        /// accumulate in one context until saved or replaced.
        /// </summary>
        private BRIRARIA.FingerDataAccess.FingFaceContext _faceInternalModel;

        private int i;

        public ManageFingers()
        {
            InitializeComponent();
        }

        #endregion

        private void ManageFacesLoad(object sender, EventArgs e)
        {
        }

        private void SelectionChanged(object sender, EventArgs e)
        {
        }

        private void RePaint(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }

        private void AddClockButtonClick(object sender, EventArgs e)
        {
        }

        private void Add2ClockButtonClick(object sender, EventArgs e)
        {
        }

        private void Add2ClocksButtonClick(object sender, EventArgs e)
        {
        }

        private void Add2PcButtonClick(object sender, EventArgs e)
        {
        }

        private void PcSelectAllButtonClick(object sender, EventArgs e)
        {
        }

        private void PcDeleteButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves pending edits through the shared context. On any failure the error is marked on
        /// the Apply button, and the context is dropped and a new one created, so edits that failed
        /// to save are discarded and not retried on the next click.
        /// </summary>
        private void BtnApplyChangesClick(object sender, EventArgs e)
        {
            ManageErrorProvider.Clear();
            // Lazy creation means a control that never applies changes never opens a data context.
            if (_faceInternalModel == null)
            {
                _faceInternalModel = ConnectionClass.CreateDataModel();
            }
            try
            {
                foreach (var person in _inDbPersons)
                {
 
                }

                try
                {
                    _faceInternalModel.SaveChanges();
                }
               catch (Exception ex)
                {
                    // The error icon beside Apply keeps this message until the next Apply click
                    // clears it.
                    ManageErrorProvider.SetError(btnApplyChanges, ex.Message);
                    _faceInternalModel.Dispose();
                    _faceInternalModel = ConnectionClass.CreateDataModel();
                }
           
               
            }

            catch
            {
                // Catches anything thrown outside SaveChanges and resets the context the same way,
                // but without showing an error.
                _faceInternalModel.Dispose();
                _faceInternalModel = ConnectionClass.CreateDataModel();
            }
            _inDbPersons.Clear();
        }

        private void CloseButtonClick(object sender, EventArgs e)
        {
            // Passes the click's sender and args straight to CloseTab subscribers, which do the
            // actual closing.
            CloseTab(sender, e);
        }

        public event EventHandler CloseTab;        

        #region Designer

        private IContainer components;
        private TableLayoutPanel MainTableLayoutPanel;
        private Panel TransferButtonsPanel;
        private GroupBox ClocksFacesGroupBox;
        private GroupBox PcSideFacesGroupBox;
        private TableLayoutPanel transfertableLayoutPanel;
        private Button Add2ClocksButton;
        private Button Add2ClockButton;
        private Button Add2PcButton;
        private TableLayoutPanel pctableLayoutPanel;
        private Panel panel2;
        private TableLayoutPanel PCFindTableLayoutPanel;
        private Label label2;
        private ComboBox SelectNameComboBox;
        private MaskedTextBox FindTextBox;
        private Button NextButton;
        private Label PCRecordCountLabel;
        private Button btnApplyChanges;
        private Button PCDeleteButton;
        private TableLayoutPanel PcButtonsTableLayoutPanel;
        private Button GroupSelectionButton;
        private Button PCSelectAllButton;
        private BindingSource PersonsBindingSource;
        private Button AddClockButton;
        private Button CloseButton;
        private ErrorProvider ManageErrorProvider;

        protected override void Dispose(bool disposing)
        {
            // The components container holds the binding source and error provider, so disposing
            // it releases both.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and texts come from the control's resource file through ApplyResources. Layout is
        /// suspended on every container while children are added and resumed at the end, so
        /// positions are computed once. The PC panel goes in column 0, the transfer buttons in
        /// column 1 and the clocks box in column 2.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(ManageFingers));
            this.MainTableLayoutPanel = new TableLayoutPanel();
            this.ClocksFacesGroupBox = new GroupBox();
            this.TransferButtonsPanel = new Panel();
            this.transfertableLayoutPanel = new TableLayoutPanel();
            this.Add2ClocksButton = new Button();
            this.Add2ClockButton = new Button();
            this.Add2PcButton = new Button();
            this.AddClockButton = new Button();
            this.PcSideFacesGroupBox = new GroupBox();
            this.pctableLayoutPanel = new TableLayoutPanel();
            this.panel2 = new Panel();
            this.PCFindTableLayoutPanel = new TableLayoutPanel();
            this.label2 = new Label();
            this.SelectNameComboBox = new ComboBox();
            this.FindTextBox = new MaskedTextBox();
            this.NextButton = new Button();
            this.PCRecordCountLabel = new Label();
            this.PcButtonsTableLayoutPanel = new TableLayoutPanel();
            this.btnApplyChanges = new Button();
            this.GroupSelectionButton = new Button();
            this.PCDeleteButton = new Button();
            this.PCSelectAllButton = new Button();
            this.CloseButton = new Button();
            this.PersonsBindingSource = new BindingSource(this.components);
            this.ManageErrorProvider = new ErrorProvider(this.components);
            this.MainTableLayoutPanel.SuspendLayout();
            this.ClocksFacesGroupBox.SuspendLayout();
            this.TransferButtonsPanel.SuspendLayout();
            this.transfertableLayoutPanel.SuspendLayout();
            this.PcSideFacesGroupBox.SuspendLayout();
            this.pctableLayoutPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.PCFindTableLayoutPanel.SuspendLayout();
            this.PcButtonsTableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)(this.PersonsBindingSource)).BeginInit();
            ((ISupportInitialize)(this.ManageErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // MainTableLayoutPanel
            // 
            resources.ApplyResources(this.MainTableLayoutPanel, "MainTableLayoutPanel");
            this.MainTableLayoutPanel.Controls.Add(this.ClocksFacesGroupBox, 2, 0);
            this.MainTableLayoutPanel.Controls.Add(this.TransferButtonsPanel, 1, 0);
            this.MainTableLayoutPanel.Controls.Add(this.PcSideFacesGroupBox, 0, 0);
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            // 
            // ClocksFacesGroupBox
            // 
            this.ClocksFacesGroupBox.BackColor = SystemColors.Control;
            resources.ApplyResources(this.ClocksFacesGroupBox, "ClocksFacesGroupBox");
            this.ClocksFacesGroupBox.Name = "ClocksFacesGroupBox";
            this.ClocksFacesGroupBox.TabStop = false;
            // 
            // TransferButtonsPanel
            // 
            this.TransferButtonsPanel.BackColor = Color.LightGray;
            this.TransferButtonsPanel.Controls.Add(this.transfertableLayoutPanel);
            resources.ApplyResources(this.TransferButtonsPanel, "TransferButtonsPanel");
            this.TransferButtonsPanel.Name = "TransferButtonsPanel";
            // 
            // transfertableLayoutPanel
            // 
            resources.ApplyResources(this.transfertableLayoutPanel, "transfertableLayoutPanel");
            this.transfertableLayoutPanel.Controls.Add(this.Add2ClocksButton, 0, 3);
            this.transfertableLayoutPanel.Controls.Add(this.Add2ClockButton, 0, 2);
            this.transfertableLayoutPanel.Controls.Add(this.Add2PcButton, 0, 4);
            this.transfertableLayoutPanel.Controls.Add(this.AddClockButton, 0, 1);
            this.transfertableLayoutPanel.Name = "transfertableLayoutPanel";
            // 
            // Add2ClocksButton
            // 
            resources.ApplyResources(this.Add2ClocksButton, "Add2ClocksButton");
            this.Add2ClocksButton.Name = "Add2ClocksButton";
            this.Add2ClocksButton.UseVisualStyleBackColor = true;
            this.Add2ClocksButton.Click += new EventHandler(this.Add2ClocksButtonClick);
            // 
            // Add2ClockButton
            // 
            resources.ApplyResources(this.Add2ClockButton, "Add2ClockButton");
            this.Add2ClockButton.Name = "Add2ClockButton";
            this.Add2ClockButton.UseVisualStyleBackColor = true;
            this.Add2ClockButton.Click += new EventHandler(this.Add2ClockButtonClick);
            // 
            // Add2PcButton
            // 
            resources.ApplyResources(this.Add2PcButton, "Add2PcButton");
            this.Add2PcButton.Name = "Add2PcButton";
            this.Add2PcButton.UseVisualStyleBackColor = true;
            this.Add2PcButton.Click += new EventHandler(this.Add2PcButtonClick);
            // 
            // AddClockButton
            // 
            resources.ApplyResources(this.AddClockButton, "AddClockButton");
            this.AddClockButton.Name = "AddClockButton";
            this.AddClockButton.UseVisualStyleBackColor = true;
            this.AddClockButton.Click += new EventHandler(this.AddClockButtonClick);
            // 
            // PcSideFacesGroupBox
            // 
            this.PcSideFacesGroupBox.BackColor = SystemColors.Control;
            this.PcSideFacesGroupBox.Controls.Add(this.pctableLayoutPanel);
            resources.ApplyResources(this.PcSideFacesGroupBox, "PcSideFacesGroupBox");
            this.PcSideFacesGroupBox.Name = "PcSideFacesGroupBox";
            this.PcSideFacesGroupBox.TabStop = false;
            // 
            // pctableLayoutPanel
            // 
            this.pctableLayoutPanel.BackColor = SystemColors.Control;
            resources.ApplyResources(this.pctableLayoutPanel, "pctableLayoutPanel");
            this.pctableLayoutPanel.Controls.Add(this.panel2, 0, 1);
            this.pctableLayoutPanel.Controls.Add(this.PCRecordCountLabel, 0, 2);
            this.pctableLayoutPanel.Controls.Add(this.PcButtonsTableLayoutPanel, 0, 3);
            this.pctableLayoutPanel.Name = "pctableLayoutPanel";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.PCFindTableLayoutPanel);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // PCFindTableLayoutPanel
            // 
            resources.ApplyResources(this.PCFindTableLayoutPanel, "PCFindTableLayoutPanel");
            this.PCFindTableLayoutPanel.Controls.Add(this.label2, 1, 0);
            this.PCFindTableLayoutPanel.Controls.Add(this.SelectNameComboBox, 2, 0);
            this.PCFindTableLayoutPanel.Controls.Add(this.FindTextBox, 3, 0);
            this.PCFindTableLayoutPanel.Controls.Add(this.NextButton, 5, 0);
            this.PCFindTableLayoutPanel.Name = "PCFindTableLayoutPanel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = Color.Black;
            this.label2.Name = "label2";
            // 
            // SelectNameComboBox
            // 
            resources.ApplyResources(this.SelectNameComboBox, "SelectNameComboBox");
            this.SelectNameComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SelectNameComboBox.FormattingEnabled = true;
            this.SelectNameComboBox.Items.AddRange(new object[]
            {
                resources.GetString("SelectNameComboBox.Items"),
                resources.GetString("SelectNameComboBox.Items1")
            });
            this.SelectNameComboBox.Name = "SelectNameComboBox";
            // 
            // FindTextBox
            // 
            resources.ApplyResources(this.FindTextBox, "FindTextBox");
            this.FindTextBox.Name = "FindTextBox";
            // 
            // NextButton
            // 
            resources.ApplyResources(this.NextButton, "NextButton");
            this.NextButton.ForeColor = Color.Black;
            this.NextButton.Name = "NextButton";
            this.NextButton.UseVisualStyleBackColor = true;
            // 
            // PCRecordCountLabel
            // 
            this.PCRecordCountLabel.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.PCRecordCountLabel, "PCRecordCountLabel");
            this.PCRecordCountLabel.ForeColor = Color.FromArgb(192, 0, 0);
            this.PCRecordCountLabel.Name = "PCRecordCountLabel";
            // 
            // PcButtonsTableLayoutPanel
            // 
            resources.ApplyResources(this.PcButtonsTableLayoutPanel, "PcButtonsTableLayoutPanel");
            this.PcButtonsTableLayoutPanel.Controls.Add(this.btnApplyChanges, 4, 0);
            this.PcButtonsTableLayoutPanel.Controls.Add(this.GroupSelectionButton, 2, 0);
            this.PcButtonsTableLayoutPanel.Controls.Add(this.PCDeleteButton, 3, 0);
            this.PcButtonsTableLayoutPanel.Controls.Add(this.PCSelectAllButton, 1, 0);
            this.PcButtonsTableLayoutPanel.Controls.Add(this.CloseButton, 5, 0);
            this.PcButtonsTableLayoutPanel.Name = "PcButtonsTableLayoutPanel";
            // 
            // btnApplyChanges
            // 
            resources.ApplyResources(this.btnApplyChanges, "btnApplyChanges");
            this.btnApplyChanges.ForeColor = Color.Black;
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.UseVisualStyleBackColor = true;
            this.btnApplyChanges.Click += new EventHandler(this.BtnApplyChangesClick);
            // 
            // GroupSelectionButton
            // 
            resources.ApplyResources(this.GroupSelectionButton, "GroupSelectionButton");
            this.GroupSelectionButton.ForeColor = Color.Black;
            this.GroupSelectionButton.Name = "GroupSelectionButton";
            this.GroupSelectionButton.UseVisualStyleBackColor = true;
            // 
            // PCDeleteButton
            // 
            resources.ApplyResources(this.PCDeleteButton, "PCDeleteButton");
            this.PCDeleteButton.BackColor = SystemColors.Control;
            this.PCDeleteButton.ForeColor = Color.Black;
            this.PCDeleteButton.Name = "PCDeleteButton";
            this.PCDeleteButton.UseVisualStyleBackColor = false;
            this.PCDeleteButton.Click += new EventHandler(this.PcDeleteButtonClick);
            // 
            // PCSelectAllButton
            // 
            resources.ApplyResources(this.PCSelectAllButton, "PCSelectAllButton");
            this.PCSelectAllButton.ForeColor = Color.Black;
            this.PCSelectAllButton.Name = "PCSelectAllButton";
            this.PCSelectAllButton.UseVisualStyleBackColor = true;
            this.PCSelectAllButton.Click += new EventHandler(this.PcSelectAllButtonClick);
            // 
            // CloseButton
            // 
            resources.ApplyResources(this.CloseButton, "CloseButton");
            this.CloseButton.ForeColor = Color.Black;
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new EventHandler(this.CloseButtonClick);
            // 
            // ManageErrorProvider
            // 
            this.ManageErrorProvider.ContainerControl = this;
            // 
            // ManageFingers
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.MainTableLayoutPanel);
            this.Name = "ManageFaces";
            this.Load += new EventHandler(this.ManageFacesLoad);
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.ClocksFacesGroupBox.ResumeLayout(false);
            this.ClocksFacesGroupBox.PerformLayout();
            this.TransferButtonsPanel.ResumeLayout(false);
            this.transfertableLayoutPanel.ResumeLayout(false);
            this.PcSideFacesGroupBox.ResumeLayout(false);
            this.pctableLayoutPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.PCFindTableLayoutPanel.ResumeLayout(false);
            this.PCFindTableLayoutPanel.PerformLayout();
            this.PcButtonsTableLayoutPanel.ResumeLayout(false);
            ((ISupportInitialize)(this.PersonsBindingSource)).EndInit();
            ((ISupportInitialize)(this.ManageErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
