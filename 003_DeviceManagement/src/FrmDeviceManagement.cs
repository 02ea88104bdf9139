using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeviceManagement.Classes;
using DeviceManagement.Controls.Hardware;
using DeviceManagement.Controls.Messages;
using DeviceManagement.Controls.Other;
using DeviceManagement.Enumes;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using Application = System.Windows.Forms.Application;
using TaskStatus = System.Threading.Tasks.TaskStatus;

namespace DeviceManagement
{
    public partial class FrmDeviceManagement : Form
    {
        /// <summary>
        /// The single Entity Framework context of the form. It is created in the constructor and
        /// used both by UI handlers and by the background tasks. It is disposed only in
        /// FrmFingerPrintManagmentFormClosing, after the tasks have been cancelled.
        /// </summary>
        private BRIRARIA.FingerDataAccess.FingFaceContext _fingFaceContext;
        /// <summary>
        /// Holds at most one task per TaskType. Dictionary.Add throws on a duplicate key, so every
        /// start method calls CancelSingleTask first, and that call removes the old entry.
        /// </summary>
        private readonly Dictionary<Controls.Other.TaskType, Task> _taskList = new Dictionary<Controls.Other.TaskType, Task>();
        /// <summary>
        /// The dictionary is keyed by Task.Id, and the task bodies read it by that key.
        /// </summary>
        private readonly Dictionary<int, CancellationTokenSource> _cancellationTokenList = new Dictionary<int, CancellationTokenSource>();
        /// <summary>
        /// Passed by ref to every Find call in SearchInTemplates, so the search-as-you-type path
        /// and the Next button share one value.
        /// </summary>
        private int _pcFoundedRowsCount;
        /// <summary>
        /// Stays null until the first LoadFromDb run reaches its end. AddClock is handed whatever
        /// this holds at the moment a clock is opened.
        /// </summary>
        private BindingList<FingerPrint> _fingerprints;
        private List<Person> _facePrints;
        /// <summary>
        /// Flipped after every header click, including clicks on columns that do not sort. While it
        /// is false the clicked column sorts descending, so the first click on the card number
        /// column shows the largest card numbers first.
        /// </summary>
        private bool _isDesc;
        private bool Changed;
        /// <summary>
        /// Progress state for the save task. This field holds percent per item (100 / item count),
        /// _progressBarCounter counts processed items, and _progressBarAddedValue is the whole
        /// percent last computed for the bar.
        /// </summary>
        private float _progressBarUnitCount;
        private int _progressBarCounter;
        private int _progressBarAddedValue;
        /// <summary>
        /// Starts true, so the filter task started by the Load handler (through SelectedIndex = 0)
        /// returns at once. LoadFromDb sets it again for every reload and clears it at its end.
        /// </summary>
        private bool _isLoading = true;

        public FrmDeviceManagement()
        {
            // Creates the controls and attaches the event handlers wired in the designer part,
            // including Load and FormClosing.
            InitializeComponent();
            // AddClockButtonClick refuses to work while this is null.
            this._fingFaceContext = Classes.ConnectionClass.CreateDataModel();
        }

        #region frmFingerPrintManagmentEvents

        private void FrmFingerPrintManagmentLoad(object sender, EventArgs e)
        {
            // Setting the index raises SelectedIndexChanged, which starts a filter task. That task
            // returns at once because _isLoading is still true.
            comboFilterByTemplateType.SelectedIndex = 0;
            // DropClock is raised by the clock manager. ClockManagerControlTabClosed uses it to
            // rebuild this form's clock claims.
            clockManagerControl.DropClock += ClockManagerControlTabClosed;
            // The grid is bound to the shared shown list. LoadFromDb, the filter task and the
            // header sort all fill it in place rather than replacing it.
            PCfingerPrintCollectionViewer1.DataSource = DataBaseTemplates.InTransferingFormatTemplatesToShow;
            // Loading runs as a background task, so the form appears before the rows are filled
            // in.
            LoadFromDataBaseStartTask();
        }

        /// <summary>
        /// Header click handler, attached in LoadFromDb. It rebuilds the shown list from the full
        /// database list, sorted by the clicked column. Because the rows come from the full list
        /// and not the current filter, rows that the type filter hid appear again.
        /// </summary>
        private void PCfingerPrintCollectionViewer1_MouseHeader(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A snapshot is taken before the shown list is cleared. The sort then works on this
            // copy, not on the bound list.
            var fingerPrints = DataBaseTemplates.InTransferingFormatTemplatesInDataBase.ToList();
            switch (e.ColumnIndex)
            {
                // Column 0 and column 1 both order by PersonId. Column indexes with no case here
                // leave the list untouched but still flip _isDesc below.
                case 0:
                    DataBaseTemplates.InTransferingFormatTemplatesToShow.Clear();
                    fingerPrints = _isDesc
                        ? fingerPrints.OrderBy(f => f.PersonId).ToList()
                        : fingerPrints.OrderByDescending(f => f.PersonId).ToList();
                    foreach (var data in fingerPrints)
                    {
                        DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(data);
                    }
                    break;
                case 1:
                    DataBaseTemplates.InTransferingFormatTemplatesToShow.Clear();
                    fingerPrints = _isDesc
                        ? fingerPrints.OrderBy(f => f.PersonId).ToList()
                        : fingerPrints.OrderByDescending(f => f.PersonId).ToList();
                    foreach (var data in fingerPrints)
                    {
                        DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(data);
                    }
                    break;
                case 2:
                    DataBaseTemplates.InTransferingFormatTemplatesToShow.Clear();
                    // Card number sort. The ordering is whatever OrderBy gives for the CardNumber
                    // type.
                    fingerPrints = _isDesc
                        ? fingerPrints.OrderBy(f => f.CardNumber).ToList()
                        : fingerPrints.OrderByDescending(f => f.CardNumber).ToList();
                    foreach (var data in fingerPrints)
                    {
                        DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(data);
                    }
                    break;
                case 5:
                    DataBaseTemplates.InTransferingFormatTemplatesToShow.Clear();
                    // Name sort uses OrderBy's default comparer on PersonName.
                    fingerPrints = _isDesc
                        ? fingerPrints.OrderBy(f => f.PersonName).ToList()
                        : fingerPrints.OrderByDescending(f => f.PersonName).ToList();
                    foreach (var data in fingerPrints)
                    {
                        DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(data);
                    }
                    break;
            }

            // Example: starting from false, the first click sorts descending and sets true, and
            // the second click sorts ascending and sets false.
            _isDesc = !_isDesc;
        }

        /// <summary>
        /// Attached to DataBaseTemplates.ChangedHapend in LoadFromDb. Any reported change enables
        /// Apply. ChangeCardNumberButtonClick reads that enabled state as "there are unsaved
        /// changes".
        /// </summary>
        private void FingerPrintsListChanged(object sender, EventArgs e)
        {
            // The event can be raised from a worker thread, so the button is changed through
            // BeginInvoke on the UI thread.
            if (InvokeRequired)
            {
                btnApplyChanges.BeginInvoke((MethodInvoker)delegate
                {
                    btnApplyChanges.Enabled = true;
                });
            }
            else
            {
                btnApplyChanges.Enabled = true;
            }
        }

        /// <summary>
        /// Colours every data row by its save state. Rows whose InTransferingFormatTemplate has
        /// HaveToBeSaved set are painted LightSeaGreen, and all others are painted white. Painting
        /// takes the lock on the context object.
        /// </summary>
        private void PcfingerPrintCollectionViewerCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            lock (_fingFaceContext)
            {
                try
                {
                    // Header cells come with RowIndex -1, and so do cells outside a data row. They
                    // keep their default style.
                    if (e.RowIndex < 0)
                        return;
                    // Rows bound to anything other than an InTransferingFormatTemplate are left as
                    // they are.
                    if (!(PCfingerPrintCollectionViewer1.Rows[e.RowIndex].DataBoundItem is InTransferingFormatTemplate
                        InTransferingFormatTemplate))
                        return;
                    if (InTransferingFormatTemplate.HaveToBeSaved)
                        e.CellStyle.BackColor = Color.LightSeaGreen;
                    else
                        e.CellStyle.BackColor = Color.White;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Closing runs three checks in order before cleanup. First, pending database edits:
        /// answering No keeps the form open. Second, busy clocks: Yes cancels their jobs, No keeps
        /// the form open. Third, unapplied clock changes: Yes applies them and cancels this close,
        /// and the last tab's completion handler calls Close again. Only when all checks pass do
        /// the tasks, clocks, context and shared lists get cleaned up.
        /// </summary>
        private void FrmFingerPrintManagmentFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {

                // HaveToBeSaved and HaveToBeDeleted flags on database rows count as pending work.
                if (DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Any(
                                        i => i.HaveToBeSaved || i.HaveToBeDeleted))
                {
                    if (DeviceManagement.MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantCancelPendingJobs, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                if (clockManagerControl.Busy)
                {


                    if (DeviceManagement.MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantCancelPendingJobs, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Enabled = false;
                        clockManagerControl.CancelAll();
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                }
                // On the second pass, started by Close in the completion handler below, this check
                // runs again with whatever Changed then reports.
                if (clockManagerControl.Changed)
                {
                    Enabled = true;
                    if (DeviceManagement.MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantApplyClockChanges, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            // Every tab's first control is treated as its ClockControl. A
                            // completion handler is attached before ApplyChanges is started, so a
                            // completion cannot be missed.
                            foreach (TabPage tabPage in clockManagerControl.tabControlClocks.TabPages)
                            {
                                try
                                {
                                    ((tabPage.Controls[0] as ClockControl)).ApplyingChangesCompleted += (o, args) =>
                                    {
                                        (o as ClockControl).Disconnect();
                                        // Only the handler of the tab that is last in the tab list
                                        // when the event fires closes the form. Example: with
                                        // three tabs, the first two handlers only disconnect their
                                        // clocks, and the third also calls Close. That call runs
                                        // this FormClosing handler again from the top.
                                        if (clockManagerControl.tabControlClocks.TabPages[clockManagerControl.tabControlClocks.TabPages.Count - 1] == tabPage)
                                        {
                                            // Enabled again first: a disabled form ignores Close under Mono.
                                            Enabled = true;
                                            Close();
                                        }
                                    };
                                    ((tabPage.Controls[0] as ClockControl)).ApplyChanges();

                                }
                                catch (Exception ex)
                                {
                                    MessageBox.Show(ex.ToString());
                                }
                            }
                            // The form stays disabled until the last tab's handler enables it and
                            // calls Close.
                            Enabled = false;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }
                        // This close is always cancelled once clock changes are being applied. The
                        // real close comes from the completion handler.
                        e.Cancel = true;
                        return;


                    }
                }
                // Tasks are cancelled and waited for first, because they use _fingFaceContext.
                // Disposing the context before them would fail their queries.
                DisposeAllRunningTasks();
                clockManagerControl.DisconnectAll();
                // Releases every clock claimed with OwnerType.ManagementForm, so other owners can
                // take those clocks.
                ClockOwnerList.ResetAll(OwnerType.ManagementForm);
                this._fingFaceContext.Dispose();
                // These lists live on the static DataBaseTemplates type and outlive this form.
                // They are emptied so the next instance starts from an empty state.
                DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Clear();
                DataBaseTemplates.InTransferingFormatTemplatesToShow.Clear();
                DataBaseTemplates.RemoveItemsList.Clear();
                DataBaseTemplates.SaveToDataBaseList.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                // The clock claims are released even when cleanup fails.
                ClockOwnerList.ResetAll(OwnerType.ManagementForm);
            }
        }

        private void PCfingerPrintCollectionViewerSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // The label text is the resource prefix followed by the selection count, for
                // example the prefix then "12".
                PCRecordCountLabel.Text = MainResource.SelectedRecordsCount +
                                          PCfingerPrintCollectionViewer1.SelectedItems.Count;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion

        #region PCFindEvents

        /// <summary>
        /// Index 0 searches PersonId, index 1 searches PersonName and index 2 searches CardNumber,
        /// matching the cases in SearchInTemplates. Clearing the text first raises TextChanged, and
        /// that search does nothing on empty text.
        /// </summary>
        private void SelectNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            FindTextBox.Text = string.Empty;
            switch (SelectNameComboBox.SelectedIndex)
            {
                case 0:
                    // The mask allows up to ten digits. PersonId is parsed with int.Parse, so ten
                    // digits above 2147483647 (for example 9999999999) overflow; SearchInTemplates
                    // catches that and shows the error.
                    FindTextBox.Mask = "0000000000";
                    FindTextBox.Focus();
                    FindTextBox.SelectAll();
                    break;
                case 1:
                    // Name search takes free text, so the mask is removed.
                    FindTextBox.Mask = string.Empty;
                    FindTextBox.Focus();
                    break;
                case 2:
                    FindTextBox.Mask = "0000000000";
                    FindTextBox.Focus();
                    FindTextBox.SelectAll();
                    break;
            }
        }

        private void FindTextBoxTextChanged(object sender, EventArgs e)
        {
            // Each edit starts a fresh search: IsFind is false, unlike the Next button.
            SearchInTemplates(false);
        }

        private void NextButtonClick(object sender, EventArgs e)
        {
            // Passes true so the viewer is told to continue from the current find state.
            SearchInTemplates(true);
        }

        /// <summary>
        /// Sets IsFind from Continue, then calls Find with the column name and the typed text
        /// converted to that column's type: int for PersonId, a string for PersonName, long for
        /// CardNumber. Empty text does nothing. Parse failures are shown in a message box, not
        /// thrown.
        /// </summary>
        private void SearchInTemplates(bool Continue)
        {
            try
            {
                PCfingerPrintCollectionViewer1.IsFind = Continue;
                switch (SelectNameComboBox.SelectedIndex)
                {
                    case 0:
                        if (FindTextBox.Text != string.Empty)
                            PCfingerPrintCollectionViewer1.Find("PersonId", int.Parse(FindTextBox.Text), ref _pcFoundedRowsCount);
                        break;
                    case 1:
                        if (FindTextBox.Text != string.Empty)
                            PCfingerPrintCollectionViewer1.Find("PersonName", FindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"), ref _pcFoundedRowsCount);
                        break;
                    case 2:
                        if (FindTextBox.Text != string.Empty)
                            PCfingerPrintCollectionViewer1.Find("CardNumber", long.Parse(FindTextBox.Text), ref _pcFoundedRowsCount);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion

        #region Tools
        /// <summary>
        /// Opens the clock picker. Each selected clock is first claimed for this form in
        /// ClockOwnerList; a clock that cannot be claimed gets a busy message and is skipped. A
        /// claimed clock is opened as a tab with the context, the loaded fingerprints and the shown
        /// list.
        /// </summary>
        private void AddClockButtonClick(object sender, EventArgs e)
        {
            // Without a context there is nothing to pick clocks from.
            if (_fingFaceContext == null) return;
            var clockList = new Tools.ClockListForm(_fingFaceContext);
            if (clockList.ShowDialog() != DialogResult.OK) return;
            foreach (ClockDevice clock in clockList.clockSettingCollectionViewer1.SelectedItems)
            {
                if (!ClockOwnerList.SetClock(clock.Id, OwnerType.ManagementForm))
                {
                    DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(clock.Name + Environment.NewLine + MainResource.ClockIsBusy, MainResource.Alert, MessageBoxButtons.OK);
                    continue;
                }
                ClockControl clk = clockManagerControl.AddClock(clock, _fingFaceContext, this._fingerprints, DataBaseTemplates.InTransferingFormatTemplatesToShow);
                // Only clocks whose ClockDeviceControl exists are recorded in
                // frmMain.OpenedClocks.
                if (clk.ClockDeviceControl != null)
                    frmMain.OpenedClocks.Add(clk.ClockDeviceControl);
            }

            // Download and upload are enabled once at least one clock tab exists.
            // ClockManagerControlTabClosed disables them again when the count drops to zero.
            if (clockManagerControl.ClocksCount > 0)
            {
                btnDownloadClock.Enabled = true;
                btnUploadClock.Enabled = true;
            }
        }

        private void UploadClockButtonClick(object sender, EventArgs e)
        {
            // Runs on the UI thread: the selected clock copies its selected user templates to the
            // PC side.
            clockManagerControl.SelectedClock.CopySelectedUserTemplatesToPc();
        }

        private void DownloadClockButtonClick(object sender, EventArgs e)
        {
            // Sends the grid's selected rows to the selected clock on a background task.
            CopyTemplatesToDeviceStartTask(clockManagerControl.SelectedClock);
        }

        /// <summary>
        /// Same claim-and-open loop as AddClockButtonClick, but every clock opened here also gets a
        /// copy task. Only one copy task exists at a time: each start cancels and waits for the
        /// previous one before starting the next.
        /// </summary>
        private void DownloadAllClocksButtonClick(object sender, EventArgs e)
        {
            var clockList = new Tools.ClockListForm(_fingFaceContext);
            if (clockList.ShowDialog() != DialogResult.OK) return;
            foreach (var clock in clockList.clockSettingCollectionViewer1.SelectedItems)
            {
                if (!ClockOwnerList.SetClock(clock.Id, OwnerType.ManagementForm))
                {
                    DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(clock.Name + Environment.NewLine + MainResource.ClockIsBusy, MainResource.Alert, MessageBoxButtons.OK);
                    continue;
                }
                ClockControl clk = clockManagerControl.AddClock(clock, _fingFaceContext, this._fingerprints, DataBaseTemplates.InTransferingFormatTemplatesToShow);
                CopyTemplatesToDeviceStartTask(clk);
            }

            if (clockManagerControl.ClocksCount > 0)
            {
                btnDownloadClock.Enabled = true;
                btnUploadClock.Enabled = true;
            }
        }

        #endregion Tools

        #region Pc

        private void BtnApplyChangesClick(object sender, EventArgs e)
        {
            // Writes all queued additions and removals on a background task; see
            // SaveInTransferingFormatTemplatesToDataBase.
            SaveToDataBaseStartTask();
        }

        /// <summary>
        /// Nothing is deleted here. Each selected row goes to DataBaseTemplates.AddToRemoveList,
        /// and the save task later deletes what RemoveItemsList holds.
        /// </summary>
        private void PcDeleteButtonClick(object sender, EventArgs e)
        {
            try
            {
                foreach (var item in this.PCfingerPrintCollectionViewer1.SelectedItems)
                {
                    DataBaseTemplates.AddToRemoveList(item);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }

        private void PcSelectAllButtonClick(object sender, EventArgs e)
        {
            // The count label is updated directly after SelectAll.
            PCfingerPrintCollectionViewer1.SelectAll();
            PCRecordCountLabel.Text = MainResource.SelectedRecordsCount +
                                      PCfingerPrintCollectionViewer1.SelectedItems.Count;
        }

        /// <summary>
        /// The dialog picks persons, and their rows are added to the current grid selection, not
        /// put in its place.
        /// </summary>
        private void GroupSelectionButtonClick(object sender, EventArgs e)
        {
            var selectAssignClockToPerson = new Tools.AssignClockToPersonListForm();
            if (selectAssignClockToPerson.ShowDialog() == DialogResult.OK)
            {
                PCfingerPrintCollectionViewer1.AddToSelection(selectAssignClockToPerson.ClockPersonsCollectionViewer.SelectedItems);
                PCRecordCountLabel.Text = MainResource.SelectedRecordsCount +
               PCfingerPrintCollectionViewer1.SelectedItems.Count;
            }
        }

        #endregion Pc

        #region ClickHandlers

        /// <summary>
        /// Handles DropClock. Rather than working out which clock was closed, the handler releases
        /// every claim of this form and then claims again the clock of each tab that is still open.
        /// Download and upload are disabled when no tab remains.
        /// </summary>
        private void ClockManagerControlTabClosed(object sender, EventArgs e)
        {
            ClockOwnerList.ResetAll(OwnerType.ManagementForm);

            // The clock manager's third child control is taken as its TabControl. Each tab's first
            // control is taken as its ClockControl.
            foreach (var varTabPage in ((TabControl)clockManagerControl.Controls[2]).TabPages)
            {
                ClockOwnerList.SetClock(((ClockControl)((TabPage)(varTabPage)).Controls[0]).ClockSetting.Id, OwnerType.ManagementForm);
            }
            if (clockManagerControl.ClocksCount == 0)
            {
                btnDownloadClock.Enabled = false;
                btnUploadClock.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the card number panel only when every check passes: no unsaved changes, exactly
        /// one selected row, no open clocks, a row that has a Person, at most five fingerprints,
        /// and a confirmation from the user. It then lists the person's active clocks as
        /// checkboxes, shows the old number and disables the left panel until the panel is
        /// cancelled or applied.
        /// </summary>
        private void ChangeCardNumberButtonClick(object sender, EventArgs e)
        {
            // An enabled Apply button is read as "unsaved changes exist", which
            // FingerPrintsListChanged sets.
            if (btnApplyChanges.Enabled)
            {
                DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.SaveChangesFirst, MainResource.Alert, MessageBoxButtons.OK);
                return;
            }
            try
            {
                // Checkboxes from an earlier opening are removed before the checks run.
                ClocksListFlowLayoutPanel.Controls.Clear();
                // Both conditions must hold: one selected row and zero open clocks. Otherwise the
                // user is told to select one record and close all clocks.
                if (!(PCfingerPrintCollectionViewer1.SelectedItems.Count == 1 && clockManagerControl.ClocksCount == 0))
                {
                    DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.Select1recordandCloseAllClocks, MainResource.Alert, MessageBoxButtons.OK);
                    return;
                }
                if (PCfingerPrintCollectionViewer1.SelectedItems[0].Person != null)
                {
                    // Example: a person with 6 fingerprints is refused, and one with 5 is allowed.
                    if (PCfingerPrintCollectionViewer1.SelectedItems[0].Person.FingerPrints.Count > 5)
                    {
                        DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.PersonHaveMoreThan, MainResource.Alert, MessageBoxButtons.OK);
                        return;
                    }
                    if (DeviceManagement.MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.ChangeCardNumberNotification, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                    Person person = PCfingerPrintCollectionViewer1.SelectedItems[0].Person;
                    long personCardNumber = person.Perno;
                    // Queries the database, with ClockDevices included, for any person with this
                    // Perno who has clocks. Only then is the "All" box added.
                    if (_fingFaceContext.Persons.Include("ClockDevices").Where(p => p.Perno == personCardNumber).ToList().Any(t => t.ClockDevices.Count > 0))
                    {
                        var allCheckBox = new CheckBox { Checked = false, Text = MainResource.All };
                        allCheckBox.CheckedChanged += ChechBoxCheckedChanged;
                        ClocksListFlowLayoutPanel.Controls.Add(allCheckBox);
                    }
                    // The clock boxes come from the selected row's in-memory Person.ClockDevices,
                    // not from the query above.
                    foreach (var clock in PCfingerPrintCollectionViewer1.SelectedItems[0].Person.ClockDevices)
                    {
                        // Only clocks whose IsActive compares equal to true get a box. The clock
                        // Id is kept in Tag so the apply step can find the clock.
                        if (clock.IsActive == true)
                        {
                            var checkBox = new CheckBox { Checked = false, Tag = clock.Id, Text = clock.Name };
                            ClocksListFlowLayoutPanel.Controls.Add(checkBox);
                        }
                    }
                    // Fewer than two boxes is refused. Example: an "All" box with no active clock
                    // gives a count of 1, which is refused; "All" plus one active clock gives 2,
                    // which goes on.
                    if (ClocksListFlowLayoutPanel.Controls.Count < 2)
                    {
                        DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.NoActiveClockAssigned, MainResource.Alert, MessageBoxButtons.OK);
                        return;
                    }
                    // The invariant-culture text is parsed back as an int in
                    // ApplyChangeCardNumberButtonClick.
                    OldCardNumberLabel.Text = PCfingerPrintCollectionViewer1.SelectedItems[0].Person.Perno.ToString(CultureInfo.InvariantCulture);
                    ApplyChangeCardNumberButton.Enabled = ClocksListFlowLayoutPanel.Controls.Count > 0;
                    NewCardNumberTextBox.Text = string.Empty;
                    ChangeCardNumberTableLayoutPanel.Visible = true;
                    // With the left panel disabled, the grid selection cannot change while the
                    // card number panel is open.
                    splitContainerPcClock.Panel1.Enabled = false;
                }
                else
                {
                    DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.CanNotChengeCardNumber, MainResource.Alert, MessageBoxButtons.OK);
                }
            }
            catch (Exception)
            {
                // Any failure in the checks above ends here with a generic message.
                DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.ErrorInApplicationPleaseCloseTheForm, MainResource.Alert, MessageBoxButtons.OK);
            }

        }

        /// <summary>
        /// Handler of the "All" box only. Setting Checked raises CheckedChanged only when the value
        /// changes, and the clock boxes have no handler attached, so the loop does not recurse.
        /// </summary>
        private void ChechBoxCheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkAllCheckBox = sender as CheckBox;
            if (checkAllCheckBox == null) return;
            bool value = checkAllCheckBox.Checked;
            // Only checkboxes are added to this panel, so the cast holds for each control,
            // including the "All" box itself.
            foreach (var item in ClocksListFlowLayoutPanel.Controls)
            {
                ((CheckBox)item).Checked = value;
            }
        }

        private void CancelChangeCardNumberButtonClick(object sender, EventArgs e)
        {
            // Only hides the panel and enables the left side again. No card number is changed.
            this.ChangeCardNumberTableLayoutPanel.Visible = false;
            this.splitContainerPcClock.Panel1.Enabled = true;
        }

        /// <summary>
        /// Validates the new number, then opens each checked clock whose claim succeeds and asks it
        /// to change the card number with copies of the selected fingerprints. After that it
        /// replaces the stored person with a new row under the new Perno. When no clock ends up
        /// open, the user is asked whether to go on with the database change alone.
        /// </summary>
        private void ApplyChangeCardNumberButtonClick(object sender, EventArgs e)
        {
            // The button is enabled again only when ChangeCardNumberButtonClick reopens the panel.
            ApplyChangeCardNumberButton.Enabled = false;
            if (!CheckInputs())
                return;
            var currentPerson = PCfingerPrintCollectionViewer1.SelectedItems[0].Person;
            if (currentPerson != null)
            {
                PCfingerPrintCollectionViewer1.SelectPerson((int)currentPerson.Perno);
                // Only clock boxes carry a Tag; the "All" box has none and is skipped.
                foreach (var checkBox in ClocksListFlowLayoutPanel.Controls.Cast<object>().Select(control => control as CheckBox).Where(checkBox => checkBox.Tag != null))
                {
                    if (checkBox.Checked)
                    {
                        // Clocks that cannot be claimed for this form get a busy message and are
                        // skipped.
                        if (!ClockOwnerList.SetClock((int)checkBox.Tag, OwnerType.ManagementForm))
                        {
                            DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(checkBox.Text + Environment.NewLine + MainResource.ClockIsBusy, MainResource.Alert, MessageBoxButtons.OK);
                            continue;
                        }
                        // The clock is read from the context by the Id stored in the box's Tag.
                        var clock = _fingFaceContext.ClockDevices.Where(q => q.Id == (int)checkBox.Tag).FirstOrDefault();
                        if (clock != null)
                        {
                            var clockControl = clockManagerControl.AddClock(clock, _fingFaceContext, this._fingerprints, DataBaseTemplates.InTransferingFormatTemplatesToShow);
                            // The clock gets copies under the new number; the stored person is
                            // replaced below, looked up by its old number.
                            List<FingerPrint> fingerPrints =
                                PCfingerPrintCollectionViewer1.SelectedItems.Select(fp => new FingerPrint
                                {
                                    Person = new Person { Perno = long.Parse(NewCardNumberTextBox.Text), CardNumber = fp.Person.CardNumber, FirstName = fp.Person.FirstName, LastName = fp.Person.LastName },
                                    FingerNumber = fp.FingerNumber,
                                    FingerIndex = fp.FingerIndex,
                                    Template = fp.TemplateFing,
                                    Quality = fp.Quality,
                                    SensorType = fp.SensorType
                                }).ToList();
                            // The old number comes from the label filled in
                            // ChangeCardNumberButtonClick and is parsed as an int.
                            clockControl.ChangeCardNumber(int.Parse(OldCardNumberLabel.Text), fingerPrints);
                        }
                    }
                }
                // When at least one clock tab is open, the panel closes now. Otherwise the user
                // decides whether the database change should still happen: No returns with the
                // panel left open.
                if (clockManagerControl.ClocksCount != 0)
                {
                    ChangeCardNumberTableLayoutPanel.Visible = false;
                    splitContainerPcClock.Panel1.Enabled = true;
                }
                else
                {
                    if (DeviceManagement.MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.NoClockSelected, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                var card = PCfingerPrintCollectionViewer1.SelectedItems[0].Person.Perno;
                // The stored person is found by the selected row's Perno, which is still the old
                // number at this point.
                var oldPerson = _fingFaceContext.Persons.Where(q => q.Perno == card).FirstOrDefault();
                if (oldPerson != null)
                {

                    // The person is replaced by a new row, not edited. Only Perno, the card number,
                    // the names and the description carry over (the clocks get the same card number).
                    Person newPerson = new Person()
                    {
                        Perno = int.Parse(NewCardNumberTextBox.Text),
                        CardNumber = oldPerson.CardNumber,
                        FirstName = oldPerson.FirstName,
                        LastName = oldPerson.LastName,
                        Description = oldPerson.Description,
                        ClockDevices = new List<ClockDevice>(),
                    };
                    foreach (var item in oldPerson.ClockDevices)
                    {
                        newPerson.ClockDevices.Add(item);
                    }
                    // This query is deferred and runs in the foreach below. Setting each
                    // fingerprint's Person to newPerson lets the context pick up newPerson through
                    // those tracked fingerprints, since newPerson is never passed to Persons.Add.
                    var fingerPrints = _fingFaceContext.FingerPrints.Where(q => q.Person.Perno == oldPerson.Perno);
                    foreach (var fingerPrint in fingerPrints)
                    {
                        fingerPrint.Person = newPerson;
                        fingerPrint.Person.Perno = newPerson.Perno;
                    }
                    // جدا کردن ساعت ها از کاربر قدیمی
                    oldPerson.ClockDevices.Clear();
                    //حذف کاربر قدیمی
                    _fingFaceContext.Persons.Remove(oldPerson);
                    //اعمال تغییرات:
                    _fingFaceContext.SaveChanges();

                }
            }
            // This also runs when the selected row has no Person, in which case nothing was
            // changed.
            ChangeCardNumberTableLayoutPanel.Visible = false;
            splitContainerPcClock.Panel1.Enabled = true;
        }

        /// <summary>
        /// Rejects three inputs in order: blank text, text that is not an int after trimming, and a
        /// Perno that already exists. Example: "12a" gives InvalidData, "3000000000" is out of int
        /// range and also gives InvalidData, and " 42 " is accepted unless a person with Perno 42
        /// exists.
        /// </summary>
        private bool CheckInputs()
        {
            int newCardNumber;
            if (NewCardNumberTextBox.Text.Trim() == string.Empty)
            {
                MessageBox.Show(MainResource.FillCardNumberTextBox);
                return false;
            }
            if (!int.TryParse(NewCardNumberTextBox.Text.Trim(), out newCardNumber))
            {
                MessageBox.Show(MainResource.InvalidData);
                return false;
            }
            // The duplicate check queries the database through the context, not the loaded rows.
            if (_fingFaceContext.Persons.Any(item => item.Perno == newCardNumber))
            {
                MessageBox.Show(MainResource.DuplicateCardNumber);
                return false;
            }
            return true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Queued saves and deletions are dropped. The rows already shown and their flags are
            // not reloaded here.
            DataBaseTemplates.SaveToDataBaseList.Clear();
            DataBaseTemplates.RemoveItemsList.Clear();
            // Also cancels loading, filtering and copying, not only a running save.
            DisposeAllRunningTasks();
        }

        #endregion ClickHandlers

        #region OtherMethods

        /// <summary>
        /// By this method you can enable or disable controls buttons in current thread (UI and non UI)
        /// </summary>
        /// <param name="pcSelectAllButtonState">if you send null this parameter change nothing in button state</param>
        /// <param name="pcDeleteButtonState">if you send null this parameter change nothing in button state</param>
        /// <param name="btnApplyChangesState">if you send null this parameter change nothing in button state</param>
        private void UpdateControlButtonsAbility(bool? pcSelectAllButtonState, bool? pcDeleteButtonState, bool? btnApplyChangesState)
        {
            // A worker thread queues the change with BeginInvoke and does not wait for it.
            // Example: the save task passes (null, null, false), which disables only Apply and
            // leaves the other two buttons as they are.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate
                {
                    if (pcDeleteButtonState.HasValue) PCDeleteButton.Enabled = (bool)pcDeleteButtonState;
                    if (btnApplyChangesState.HasValue) btnApplyChanges.Enabled = (bool)btnApplyChangesState;
                    if (pcSelectAllButtonState.HasValue) PCSelectAllButton.Enabled = (bool)pcSelectAllButtonState;
                });
            }
            else
            {
                if (pcDeleteButtonState.HasValue) PCDeleteButton.Enabled = (bool)pcDeleteButtonState;
                if (btnApplyChangesState.HasValue) btnApplyChanges.Enabled = (bool)btnApplyChangesState;
                if (pcSelectAllButtonState.HasValue) PCSelectAllButton.Enabled = (bool)pcSelectAllButtonState;
            }
        }

        private void comboFilterByTemplateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The filter task reads the index from this static field, so it is stored before the
            // task starts.
            DataBaseTemplates.SearchFilterIndex = comboFilterByTemplateType.SelectedIndex;
            ShowTemplatesByFilterStartTask();
        }

        #endregion OtherMethods

        #region Tasks

        /// <summary>
        /// Runs on the save task. It first processes RemoveItemsList, then SaveToDataBaseList,
        /// checking the token before each item. Everything is written by the single SaveChanges at
        /// the end, so a cancellation or failure before that point writes nothing;
        /// UndoUnsavedChanges then clears what the context is tracking. It returns true only when
        /// SaveChanges succeeds.
        /// </summary>
        private bool SaveInTransferingFormatTemplatesToDataBase(int tokenIndex)
        {
            try
            {
                // Example: 3 removals and 7 saves give 10 items, so each processed item adds 10
                // percent. With both lists empty, 100f / 0 is positive infinity (float division
                // does not throw) and no step runs.
                ProgressBarSet(DataBaseTemplates.RemoveItemsList.Count + DataBaseTemplates.SaveToDataBaseList.Count);
                foreach (var data in DataBaseTemplates.RemoveItemsList)
                {
                    // The token source is found by the task Id that SaveToDataBaseStartTask
                    // stored.
                    var cancelToken = _cancellationTokenList.First(c => c.Key == tokenIndex);
                    cancelToken.Value.Token.ThrowIfCancellationRequested();
                    // A finger print is matched on FingerNumber, the person's Perno, FingerIndex
                    // and SensorType. If no row matches, nothing is removed.
                    if (data.TemplateType == TemplateType.Finger)
                    {
                        var fingerPrint = _fingFaceContext.FingerPrints.FirstOrDefault(print => print.FingerNumber == data.FingerNumber && print.Person.Perno == data.Person.Perno && print.FingerIndex == data.FingerIndex && print.SensorType == data.SensorType);
                        if (fingerPrint != null)
                            _fingFaceContext.FingerPrints.Remove(fingerPrint);
                    }
                    else if (data.TemplateType == TemplateType.Face)
                    {
                        // For face rows, the row's FingerNumber is compared with the stored
                        // FaceIndex, along with Perno and DeviceModel.
                        var facePrint = _fingFaceContext.FacePrints.FirstOrDefault(print => print.FaceIndex == data.FingerNumber && print.Person.Perno == data.Person.Perno && print.DeviceModel == data.DeviceModel);
                        if (facePrint != null)
                        {
                            // The face print's data rows are removed before the face print itself.
                            var facePrintDatas = _fingFaceContext.FacePrintDatas.Where(facePrintData => facePrintData.FacePrint.Id == facePrint.Id).ToList();
                            foreach (var facePrintData in facePrintDatas)
                            {
                                _fingFaceContext.FacePrintDatas.Remove(facePrintData);
                            }
                            _fingFaceContext.FacePrints.Remove(facePrint);
                        }

                    }
                    ProgressBarIncrease();
                }
                foreach (var data in DataBaseTemplates.SaveToDataBaseList)
                {
                    {
                        var cancelToken = _cancellationTokenList.First(c => c.Key == tokenIndex);
                        cancelToken.Value.Token.ThrowIfCancellationRequested();
                        // The person is looked up by Perno. A new person is added as it came in
                        // the row. An existing person gets the row's names and InClockName.
                        var person = _fingFaceContext.Persons.FirstOrDefault(person1 => person1.Perno == data.Person.Perno);
                        var newFingerPrint = new FingerPrint();
                        var newFacePrint = new FacePrintData();
                        if (person == null)
                        {
                            person = data.Person;
                            _fingFaceContext.Persons.Add(data.Person);
                        }
                        else
                        {
                            person.FirstName = data.Person.FirstName;
                            person.LastName = data.Person.LastName;
                            person.InClockName = data.Person.InClockName;
                            // The image is replaced only when the stored one is null or shorter
                            // than 5 bytes. Example: a stored 3-byte image is overwritten, and a
                            // 5-byte one is kept.
                            if (person.PersonelImage != null)
                            {
                                if (person.PersonelImage.Length < 5)
                                {
                                    person.PersonelImage = data.Person.PersonelImage;
                                }
                            }
                            else
                            {
                                person.PersonelImage = data.Person.PersonelImage;
                            }
                            // The row is pointed at the tracked person, so the print created below
                            // links to the stored person, not to a second copy of it.
                            data.Person = person;
                        }
                        // Each row stores at most one template kind, tested in this order: finger,
                        // then face, then palm. A row with none only adds or updates the person.
                        if (data.TemplateFing != null)
                        {
                            newFingerPrint = new FingerPrint()
                            {
                                Perno = data.Person.Perno,
                                CardNumber = data.Person.CardNumber,
                                FingerNumber = data.FingerNumber,
                                FingerIndex = data.FingerIndex,
                                PersonName = data.PersonName,
                                Template = data.TemplateFing,
                                SensorType = data.SensorType,
                                DeviceModel = data.DeviceModel,
                                Person = data.Person
                            };
                            _fingFaceContext.FingerPrints.Add(newFingerPrint);
                        }
                        else if (data.TemplateFace != null)
                        {
                            // The new face print takes its FaceIndex from the row's FingerIndex.
                            // Each face data item becomes its own FacePrintData row.
                            var newFacePrintEntyties = new FacePrint()
                            {
                                FaceIndex = data.FingerIndex,
                                DeviceModel = data.DeviceModel,
                            };
                            _fingFaceContext.FacePrints.Add(newFacePrintEntyties);
                            newFacePrintEntyties.Person = person;
                            newFacePrintEntyties.FaceprintDatas = new List<FacePrintData>();
                            foreach (var facePrintData in data.TemplateFace)
                            {
                                newFacePrint = new FacePrintData()
                                {
                                    FaceDataId = facePrintData.FaceDataId,
                                    Template = facePrintData.Template,
                                    FacePrint = newFacePrintEntyties
                                };
                                _fingFaceContext.FacePrintDatas.Add(newFacePrint);
                            }
                        }
                        else if (data.TemplatePalm != null)
                        {
                            // Palm prints are stored with SensorType.Palm whatever the row's
                            // SensorType is.
                            PalmPrint newPalmPrintEntyties = new PalmPrint()
                            {
                                SensorType = SensorType.Palm,
                                DeviceModel = data.DeviceModel,
                                Template = data.TemplatePalm
                            };
                            newPalmPrintEntyties.Person = person;
                            _fingFaceContext.PalmPrints.Add(newPalmPrintEntyties);
                        }


                        // The flag is cleared before SaveChanges. The reload in the finally block
                        // rebuilds every row anyway.
                        data.HaveToBeSaved = false;
                        // A placeholder row (FingerIndex and FingerNumber both -1) for the same
                        // person is no longer needed once the person has a template.
                        var withoutTemplatetExistedPerson =
                            DataBaseTemplates.InTransferingFormatTemplatesInDataBase.FirstOrDefault(
                                i => i.Person.Perno == data.Person.Perno && i.FingerIndex == -1 && i.FingerNumber == -1);
                        if (withoutTemplatetExistedPerson != null)
                        {
                            BeginInvoke((MethodInvoker)delegate
                            {
                                // The removal runs later on the UI thread, after a reload may have
                                // cleared the list. Checking Any first keeps Remove from working
                                // on a list the row has already left.
                                if (
                                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Any(
                                        i => i == withoutTemplatetExistedPerson))
                                {
                                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Remove(
                                        withoutTemplatetExistedPerson);
                                }
                            });
                        }
                    }
                    ProgressBarIncrease();
                }

                // The single point where the deletions and additions reach the database.
                _fingFaceContext.SaveChanges();
            }
            catch (OperationCanceledException)
            {
                UndoUnsavedChanges();
                return false;
            }
            catch (Exception ex)
            {
                // GetBaseException shows the innermost message, which holds the database's reason.
                MessageBox.Show(ex.GetBaseException().Message);
                UndoUnsavedChanges();
                return false;
            }
            finally
            {
                // This runs on success, failure and cancellation alike. Both pending lists are
                // cleared and the grid is reloaded from the database, so edits that were not saved
                // are dropped, not kept for a retry; a failure is shown first.
                ProgressBarEnd();
                DataBaseTemplates.SaveToDataBaseList.Clear();
                DataBaseTemplates.RemoveItemsList.Clear();
                // The reload runs on this same task and checks the same token. After a
                // cancellation it stops at its first check, and its exception leaves through this
                // finally block, so the two lines after it do not run.
                LoadFromDb(tokenIndex);
                UpdateControlButtonsAbility(null, null, false);
            }
            return true;
        }

        /// <summary>
        /// Takes the changes a cancelled or failed save left in the shared context back out, so a
        /// later SaveChanges (such as the card number change) does not write them: added rows are
        /// let go, and removed or edited rows are read back from the database with their links.
        /// </summary>
        private void UndoUnsavedChanges()
        {
            var objectContext = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)_fingFaceContext).ObjectContext;
            // The entries are copied with ToList because changing an entry's state changes the
            // tracker's entry set during the loop. Refresh queries the database, so the context
            // must still be open.
            foreach (var entry in _fingFaceContext.ChangeTracker.Entries().Where(en => en.State != System.Data.Entity.EntityState.Unchanged).ToList())
            {
                if (entry.State == System.Data.Entity.EntityState.Added)
                    entry.State = System.Data.Entity.EntityState.Detached;
                else
                    objectContext.Refresh(System.Data.Entity.Core.Objects.RefreshMode.StoreWins, entry.Entity);
            }
        }

        /// <summary>
        /// Runs on a copy task. Each selected grid row is matched to a database row by Id and
        /// cloned with a fresh Id and HaveToBeSaved set. For card-number clocks the copy's person
        /// is replaced. Every copy goes through CheckCanAddToDeviceAndProduceNewMessage, is put
        /// into the clock's list on the UI thread, and finally all accepted copies are sent in one
        /// call to the clock.
        /// </summary>
        private void CopyTemplatesToDevice(ClockControl clock, int tokenIndex)
        {
            try
            {
                List<InTransferingFormatTemplate> inTransferingFormatTemplates =
                    new List<InTransferingFormatTemplate>();
                int id = 0;
                // The Ids are read under the same lock that guards the adds to the clock's list,
                // so this read does not interleave with them.
                lock (FrmDeviceManagement.InDeviceInTransferingFormatTemplatesLockObject)
                {
                    if (clock.InDeviceInTransferingFormatTemplates.Count > 0)
                    {
                        // New Ids continue after the highest Id already in the clock's list.
                        // Example: Ids 1, 4 and 9 give id = 9, so the copies get 10, 11 and so on.
                        id = clock.InDeviceInTransferingFormatTemplates
                                     .OrderBy(transferingFormatTemplate => transferingFormatTemplate.Id).Last().Id;
                    }
                }
                for (int i = 0; i < this.PCfingerPrintCollectionViewer1.SelectedItems.Count; i++)
                {
                    // A cancellation here lands in the empty catch below. Nothing is sent to the
                    // clock from this run, but rows already added to the clock's list stay there.
                    // Any other failure is shown.
                    _cancellationTokenList.First(c => c.Key == tokenIndex).Value.Token.ThrowIfCancellationRequested();
                    var inGridData = this.PCfingerPrintCollectionViewer1.SelectedItems[i];
                    // The grid row and the database row share an Id assigned in LoadFromDb. Rows
                    // with no match are skipped.
                    var item = DataBaseTemplates.InTransferingFormatTemplatesInDataBase.FirstOrDefault(
                        transferingFormatTemplate => transferingFormatTemplate.Id == inGridData.Id);
                    if (item != null)
                    {
                        // The clone shares reference-type values with the database row, such as
                        // Person, FingerPrint and TemplateFace. HaveToBeSaved true marks it as
                        // pending on the clock.
                        InTransferingFormatTemplate newInTransferingFormatTemplate =
                            new InTransferingFormatTemplate()
                            {
                                Person = item.Person,
                                CardNumber = item.CardNumber,
                                FingerNumber = item.FingerNumber,
                                Id = ++id,
                                FingerPrint = item.FingerPrint,
                                SensorType = item.SensorType,
                                Identification = item.Identification,
                                TemplateFing = item.TemplateFing,
                                TemplatePalm = item.TemplatePalm,
                                FingerIndex = item.FingerIndex,
                                TemplateFace = item.TemplateFace,
                                PersonName = item.PersonName,
                                DeviceModel = item.DeviceModel,
                                Quality = item.Quality,
                                PersonId = item.PersonId,
                                TemplateType = item.TemplateType,
                                Image = item.Image,
                                FaceDataId = item.FaceDataId,
                                Message = item.Message,
                                HaveToBeDeleted = false,
                                TemplateFingString = item.TemplateFingString,
                                TemplatePalmString = item.TemplatePalmString,
                                SetImageButton = item.SetImageButton,
                                GetImageButton = item.GetImageButton,
                                HasError = item.HasError,
                                HaveToBeSaved = true,
                                Status = item.Status,
                                PersonalCode = item.PersonalCode,
                                StatusImage = item.StatusImage,
                                SetNameButton = item.SetNameButton,
                                LastScanErrorState = item.LastScanErrorState,

                            };
                        // For clocks keyed by card number, a person whose Perno differs from
                        // CardNumber is replaced in the copy by a new Person whose Perno is the
                        // card number. The database person is not changed. An empty CardNumber
                        // is left to the check below, which refuses it with its message; a
                        // non-numeric one makes Convert.ToInt64 throw, and the outer catch shows
                        // the error and ends the copy without sending anything.
                        if (clock.ClockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
                        {
                            // Example: Perno 42 with CardNumber "1005" gets a copied Person with
                            // Perno 1005; Perno 1005 with CardNumber "1005" keeps its Person. The
                            // template's own PersonId and CardNumber are not changed, so the
                            // checks below still use the original PersonId.
                            if (newInTransferingFormatTemplate.Person.Perno.ToString() !=
                                newInTransferingFormatTemplate.Person.CardNumber &&
                                newInTransferingFormatTemplate.Person.CardNumber != string.Empty)
                            {
                                var p = new Person()
                                {
                                    Perno =
                                        Convert.ToInt64(
                                            newInTransferingFormatTemplate.Person.CardNumber),
                                    CardNumber =
                                        newInTransferingFormatTemplate.Person.CardNumber,
                                    Authority = newInTransferingFormatTemplate.Person.Authority,
                                    CheckMethodType =
                                        newInTransferingFormatTemplate.Person.CheckMethodType,
                                    Description =
                                        newInTransferingFormatTemplate.Person.Description,
                                    FirstName = newInTransferingFormatTemplate.Person.FirstName,
                                    FullName = newInTransferingFormatTemplate.Person.FullName,
                                    GetIoImage = newInTransferingFormatTemplate.Person.GetIoImage,
                                    IdentificationMode =
                                        newInTransferingFormatTemplate.Person.IdentificationMode,
                                    InClockName = newInTransferingFormatTemplate.Person.InClockName,
                                    IsIoAllowed = newInTransferingFormatTemplate.Person.IsIoAllowed,
                                    IsRelayAllowed =
                                        newInTransferingFormatTemplate.Person.IsRelayAllowed,
                                    LastName = newInTransferingFormatTemplate.Person.LastName,
                                    Manager = newInTransferingFormatTemplate.Person.Manager,
                                    ManagerPassword =
                                        newInTransferingFormatTemplate.Person.ManagerPassword,
                                    Password = newInTransferingFormatTemplate.Person.Password,
                                    PersonelImage =
                                        newInTransferingFormatTemplate.Person.PersonelImage,
                                    TempraryCheckMethodType =
                                        newInTransferingFormatTemplate.Person
                                           .TempraryCheckMethodType,
                                    TempraryIdentificationMode =
                                        newInTransferingFormatTemplate.Person
                                           .TempraryIdentificationMode,
                                    TempraryOpenDoorType =
                                        newInTransferingFormatTemplate.Person.TempraryOpenDoorType
                                };
                                newInTransferingFormatTemplate.Person = p;
                            }
                        }
                        // The check gets the template by ref and may rewrite it, for example into
                        // a card-only PersonalInfo row.
                        if (CheckCanAddToDeviceAndProduceNewMessage(ref newInTransferingFormatTemplate, clock))
                        {
                            inTransferingFormatTemplates.Add(newInTransferingFormatTemplate);
                            // The clock's list is bound, so it is changed on the UI thread. It is
                            // changed under the lock so the duplicate checks for the next row see
                            // this one. The wait also ends on cancellation: the UI thread may be
                            // waiting for this task in CancelSingleTask.
                            lock (FrmDeviceManagement.InDeviceInTransferingFormatTemplatesLockObject)
                            {
                                var added = this.BeginInvoke((MethodInvoker)(() =>
                                {
                                    clock.InDeviceInTransferingFormatTemplates.Add(
                                        newInTransferingFormatTemplate);
                                }));
                                WaitHandle.WaitAny(new[] { added.AsyncWaitHandle, _cancellationTokenList.First(c => c.Key == tokenIndex).Value.Token.WaitHandle });
                            }
                        }
                    }
                }
                // Nothing is sent when every row was refused. The rows that passed are already in
                // the clock's list.
                if (inTransferingFormatTemplates.Count > 0)
                    clock.CopyTemplatesToDevice(inTransferingFormatTemplates);
                // Runs whether or not any row was sent. The checks only add entries to
                // MessageBoxManager.Messages.
                MessageBoxManager.CopyTemplatesToDevice();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetBaseException().Message);
            }
        }

        /// <summary>
        /// اگر تمپلیت کاربر به یکی از دلایل مذکور برای ساعت ارسال نشود، در مسیج باکس مربوطه ایجاد می شود؛
        /// بازگشت عدم موفقیت ایجاد کننده مسیج برای ارسال نکردن تمپلیت مربوطه به ساعت
        /// </summary>
        /// <param name="newInTransferingFormatTemplate">تم پلیتی که می خواهید مورد بررسی قرار گیرد </param>
        /// <param name="clock">ساعتی که توسط نرم افزار انتخاب شده </param>
        /// <returns></returns>
        private bool CheckCanAddToDeviceAndProduceNewMessage(ref InTransferingFormatTemplate newInTransferingFormatTemplate, ClockControl clock)
            {
            // Rules are applied in order, and the first refusal adds a message keyed by PersonId
            // and returns false. Card-number clocks refuse a CardNumber of "0" or empty. Face rows
            // are refused on fingerprint clocks. Finger rows on face clocks are refused without a
            // card number, and with one they are turned into card-only personal info, which is
            // allowed. Last, a pending copy of the same kind for the same person is refused.
            if (clock.ClockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
            {
                // The template's CardNumber is tested, not the card number of a Person replaced in
                // CopyTemplatesToDevice.
                if (newInTransferingFormatTemplate.CardNumber == "0" ||
                    newInTransferingFormatTemplate.CardNumber == string.Empty)
                {
                    KeyValuePair<long, MessageType> doesnotHaveCardNumberMessage = new KeyValuePair<long, MessageType>(
                                    newInTransferingFormatTemplate.PersonId,
                                    MessageType.ErrorCanNotTransferToDevicePersonHasNoCardNumberWhenDumpingBasedOnCardNumber);
                    MessageBoxManager.Messages.Add(doesnotHaveCardNumberMessage);
                    return false;
                }
            }

            if (newInTransferingFormatTemplate.TemplateType == TemplateType.Face &&
                clock.ClockSetting.DetectionType == DetectionType.FingerPrint)
            {
                KeyValuePair<long, MessageType> isFaceMessage = new KeyValuePair<long, MessageType>(
                                newInTransferingFormatTemplate.PersonId,
                                MessageType.ErrorCanNotAddFacePrintToThisDevice);
                MessageBoxManager.Messages.Add(isFaceMessage);
                return false;
            }
            else if (newInTransferingFormatTemplate.TemplateType == TemplateType.Finger &&
                     clock.ClockSetting.DetectionType == DetectionType.FacePrint)
            {
                if (newInTransferingFormatTemplate.CardNumber == "0" ||
                    newInTransferingFormatTemplate.CardNumber == string.Empty)
                {
                    KeyValuePair<long, MessageType> doesnotHaveCardNumberMessage = new KeyValuePair<long, MessageType>(
                                    newInTransferingFormatTemplate.PersonId,
                                    MessageType.ErrorCanNotAddFingerPrintToThisDevice);
                    MessageBoxManager.Messages.Add(doesnotHaveCardNumberMessage);
                    return false;
                }
                else
                {
                    KeyValuePair<long, MessageType> fingerPrintToCardNumberMessage = new KeyValuePair<long, MessageType>(
                                    newInTransferingFormatTemplate.PersonId,
                                    MessageType.ErrorCanNotAddFingerPrintToThisDeviceJustCanAddPersonInfoAndCardNumber);
                    MessageBoxManager.Messages.Add(fingerPrintToCardNumberMessage);

                    // The conversion is written into the caller's variable. Example: with a face
                    // clock, a person's first finger row becomes PersonalInfo and is accepted; the
                    // second finger row is converted too, then meets the first as a pending
                    // PersonalInfo below and is refused.
                    newInTransferingFormatTemplate.TemplateType = TemplateType.PersonalInfo;
                    newInTransferingFormatTemplate.FingerIndex = -1;
                    newInTransferingFormatTemplate.FingerNumber = -1;
                    newInTransferingFormatTemplate.TemplateFing = null;
                    newInTransferingFormatTemplate.TemplateFingString = null;
                    newInTransferingFormatTemplate.Quality = 0;
                    newInTransferingFormatTemplate.Identification = IdentificationMode.CardOnly;
                }
            }

            ////در صورتی که موجودیتی با نام یا شماره کارت یکسسان در ساعت باشد، فقط یک بار قابل اضافه شدن به لیست تمپلیت های ارسالی به کلاک است

            InTransferingFormatTemplate template = newInTransferingFormatTemplate;

            // The ref parameter is first copied into the local template, because C# lambdas cannot
            // capture ref parameters. Face and personal info templates block a second pending copy
            // of the same kind for the same PersonId; rows whose HaveToBeSaved is false do not
            // block.
            lock (FrmDeviceManagement.InDeviceInTransferingFormatTemplatesLockObject)
            {
                if (clock.InDeviceInTransferingFormatTemplates.Any(
                    temp => temp.HaveToBeSaved && temp.PersonId == template.PersonId &&
                            ((temp.TemplateType == TemplateType.Face && template.TemplateType == TemplateType.Face) ||
                             (temp.TemplateType == TemplateType.PersonalInfo && template.TemplateType == TemplateType.PersonalInfo))))
                {
                    KeyValuePair<long, MessageType> existingMessage = new KeyValuePair<long, MessageType>(
                                    newInTransferingFormatTemplate.PersonId,
                                    MessageType.ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet);
                    MessageBoxManager.Messages.Add(existingMessage);
                    return false;
                }
            }
            lock (FrmDeviceManagement.InDeviceInTransferingFormatTemplatesLockObject)
            {
                // Finger templates are refused only when PersonId, FingerIndex and FingerNumber
                // all match a pending finger row. Example: a pending 42/1/3 blocks another 42/1/3
                // but not 42/2/3.
                if (clock.InDeviceInTransferingFormatTemplates.Any(
                    temp => temp.HaveToBeSaved && temp.PersonId == template.PersonId &&
                            temp.TemplateType == TemplateType.Finger && template.TemplateType == TemplateType.Finger &&
                            temp.FingerIndex == template.FingerIndex && temp.FingerNumber == template.FingerNumber))
                {
                    KeyValuePair<long, MessageType> existingTemplateMessage = new KeyValuePair<long, MessageType>(
                                    newInTransferingFormatTemplate.PersonId,
                                    MessageType.ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet);
                    MessageBoxManager.Messages.Add(existingTemplateMessage);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs on a filter task. It queues a clear of the shown list, then queues one add per
        /// matching row of the full database list. SearchFilterIndex picks the kind: 0 is all rows,
        /// 1 finger, 2 face, 3 personal info. Other values leave the list empty. Palm rows appear
        /// only under 0.
        /// </summary>
        void ShowTemplatesByFilter(int tokenIndex, int filterIndex)
        {
            try
            {
                // While a load is running the filter does nothing, because LoadFromDb fills the
                // shown list itself.
                if (_isLoading) return;
                // BeginInvoke calls run on the UI thread in the order they were queued, so this
                // clear runs before the adds queued below.
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    DataBaseTemplates.InTransferingFormatTemplatesToShow.Clear();
                }));
                // Every exception here, cancellation included, is swallowed by the empty catch at
                // the end, so the task ends without an error.
                var cancelToken = _cancellationTokenList.First(c => c.Key == tokenIndex);
                cancelToken.Value.Token.ThrowIfCancellationRequested();
                if (DataBaseTemplates.SearchFilterIndex == 0)
                {
                    foreach (InTransferingFormatTemplate inTransferingFormatTemplate in DataBaseTemplates.InTransferingFormatTemplatesInDataBase)
                    {
                        cancelToken = _cancellationTokenList.First(c => c.Key == tokenIndex);
                        cancelToken.Value.Token.ThrowIfCancellationRequested();
                        // The shown list is bound to the grid, so each row is queued to the UI
                        // thread. Nothing waits for it: the UI thread may be waiting for this task
                        // in CancelSingleTask.
                        this.BeginInvoke((MethodInvoker)(() =>
                        {
                            DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(inTransferingFormatTemplate);
                        }));
                    }
                }
                else if (DataBaseTemplates.SearchFilterIndex == 1)
                {
                    foreach (InTransferingFormatTemplate inTransferingFormatTemplate in DataBaseTemplates.InTransferingFormatTemplatesInDataBase)
                    {
                        cancelToken = _cancellationTokenList.First(c => c.Key == tokenIndex);
                        cancelToken.Value.Token.ThrowIfCancellationRequested();
                        if (inTransferingFormatTemplate.TemplateType == TemplateType.Finger)
                        {
                            this.BeginInvoke((MethodInvoker)(() =>
                            {
                                DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(inTransferingFormatTemplate);
                            }));
                        }
                    }
                }
                else if (DataBaseTemplates.SearchFilterIndex == 2)
                {
                    foreach (InTransferingFormatTemplate inTransferingFormatTemplate in DataBaseTemplates.InTransferingFormatTemplatesInDataBase)
                    {
                        cancelToken = _cancellationTokenList.First(c => c.Key == tokenIndex);
                        cancelToken.Value.Token.ThrowIfCancellationRequested();
                        if (inTransferingFormatTemplate.TemplateType == TemplateType.Face)
                        {
                            this.BeginInvoke((MethodInvoker)(() =>
                            {
                                DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(inTransferingFormatTemplate);
                            }));
                        }
                    }
                }
                else if (DataBaseTemplates.SearchFilterIndex == 3)
                {
                    foreach (InTransferingFormatTemplate inTransferingFormatTemplate in DataBaseTemplates.InTransferingFormatTemplatesInDataBase)
                    {
                        cancelToken = _cancellationTokenList.First(c => c.Key == tokenIndex);
                        cancelToken.Value.Token.ThrowIfCancellationRequested();
                        if (inTransferingFormatTemplate.TemplateType == TemplateType.PersonalInfo)
                        {
                            this.BeginInvoke((MethodInvoker)(() =>
                            {
                                DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(inTransferingFormatTemplate);

                            }));
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Marks a load as running, then reads all persons ordered by Perno. It queues a clear of
        /// both shared lists and reattaches the grid handlers, then builds rows person by person
        /// and queues each add to the UI thread, stepping the progress bar as it goes. At the end
        /// it builds _fingerprints, queues a reset of the bar and the filter, and clears
        /// _isLoading.
        /// </summary>
        private void LoadFromDb(int tokenIndex)
        {
            _isLoading = true;
            List<Person> persons = _fingFaceContext.Persons.OrderBy(person => person.Perno).ToList();
            // The bar gets one step per count persons. Example: 250 persons give count 2, so the
            // bar moves every second person and stops at 100. Below 100 persons count is 0, so
            // every person moves it by one, and 40 persons end at 40.
            int count = persons.Count / 100;
            int count2 = 0;
            int id = 0;
            BeginInvoke((MethodInvoker)(() =>
            {
                DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Clear();
                DataBaseTemplates.InTransferingFormatTemplatesToShow.Clear();
                progressBarDb.Visible = true;
                progressBarDb.Value = 0;
                // Removing before adding keeps a second load from attaching these grid handlers
                // twice. Removing a handler that is not attached does nothing.
                PCfingerPrintCollectionViewer1.CellPainting -= PcfingerPrintCollectionViewerCellPainting;
                PCfingerPrintCollectionViewer1.MouseHeader -= PCfingerPrintCollectionViewer1_MouseHeader;
                DataBaseTemplates.ChangedHapend += this.FingerPrintsListChanged;
                PCfingerPrintCollectionViewer1.CellPainting += PcfingerPrintCollectionViewerCellPainting;
                PCfingerPrintCollectionViewer1.MouseHeader += PCfingerPrintCollectionViewer1_MouseHeader;
            }));
            foreach (Person person in persons)
            {
                // The token is checked once per person. A cancellation leaves the rows built so
                // far in the lists.
                _cancellationTokenList.First(c => c.Key == tokenIndex).Value.Token.ThrowIfCancellationRequested();
                // Collections that come back null are filled with a query on the person's Perno.
                if (person.FingerPrints == null)
                    person.FingerPrints = _fingFaceContext.FingerPrints.Where(fingerPrint => fingerPrint.Person.Perno == person.Perno).ToList();
                if (person.Faceprints == null)
                    person.Faceprints = _fingFaceContext.FacePrints.Where(facePrint => facePrint.Person.Perno == person.Perno).ToList();
                if (person.PalmPrints == null)
                {
                    // A failing palm query is ignored and leaves PalmPrints as it was.
                    try
                    {
                        person.PalmPrints = _fingFaceContext.PalmPrints.Where(palmPrint => palmPrint.Person.Perno == person.Perno).ToList();

                    }
                    catch 
                    {
                        
                    }
                }
                try
                {

                    // Palm prints are not part of this test. Example: a person with only a palm
                    // print gets both a placeholder row and a palm row.
                    if ((person.FingerPrints.Count == 0) && (person.Faceprints.Count == 0))
                    {
                        InTransferingFormatTemplate tmpInTransferingFormatTemplate = new InTransferingFormatTemplate();
                        tmpInTransferingFormatTemplate.Person = person;
                        tmpInTransferingFormatTemplate.CardNumber = person.CardNumber;
                        tmpInTransferingFormatTemplate.FingerIndex = -1;
                        tmpInTransferingFormatTemplate.FingerNumber = -1;
                        tmpInTransferingFormatTemplate.FingerNumber = -1;
                        tmpInTransferingFormatTemplate.Quality = 0;
                        tmpInTransferingFormatTemplate.Identification = IdentificationMode.CardOnly;
                        tmpInTransferingFormatTemplate.TemplateType = TemplateType.PersonalInfo;
                        // Ids start at 0 on every load and increase across all rows.
                        // CopyTemplatesToDevice matches grid rows to database rows by this Id.
                        tmpInTransferingFormatTemplate.Id = id++;
                        tmpInTransferingFormatTemplate.DeviceModel = ClockDeviceType.None;
                        tmpInTransferingFormatTemplate.SensorType = SensorType.None;
                        // Each iteration has its own local, so each queued delegate adds its own
                        // row.
                        BeginInvoke((MethodInvoker)(() =>
                        {
                            DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(tmpInTransferingFormatTemplate);
                            DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(tmpInTransferingFormatTemplate);
                        }));
                    }
                    foreach (FingerPrint fingerPrint in person.FingerPrints)
                    {
                        InTransferingFormatTemplate tmpInTransferingFormatTemplate = new InTransferingFormatTemplate
                        {
                            Person = fingerPrint.Person,
                            FingerPrint = fingerPrint,
                            PersonId = fingerPrint.Person.Perno,
                            CardNumber = fingerPrint.Person.CardNumber,
                            TemplateFing = fingerPrint.Template,
                            SensorType = fingerPrint.SensorType,
                            FingerNumber = fingerPrint.FingerNumber,
                            FingerIndex = fingerPrint.FingerIndex,
                            Identification = IdentificationMode.FingerPrintOnly,
                            TemplateType = TemplateType.Finger,
                            DeviceModel = fingerPrint.DeviceModel

                        };
                        tmpInTransferingFormatTemplate.Id = id++;
                        try
                        {
                            BeginInvoke((MethodInvoker)(() =>
                            {
                                DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(tmpInTransferingFormatTemplate);
                                DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(tmpInTransferingFormatTemplate);
                            }));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }
                    }
                    foreach (PalmPrint palmPrint in person.PalmPrints)
                    {
                        // Palm rows use 0 for both FingerNumber and FingerIndex.
                        InTransferingFormatTemplate tmpInTransferingFormatTemplate = new InTransferingFormatTemplate
                        {
                            Person = palmPrint.Person,
                            PersonId = palmPrint.Person.Perno,
                            CardNumber = palmPrint.Person.CardNumber,
                            TemplatePalm = palmPrint.Template,
                            SensorType = palmPrint.SensorType,
                            FingerNumber = 0,
                            FingerIndex = 0,
                            Identification = IdentificationMode.Palm,
                            TemplateType = TemplateType.Palm,
                            DeviceModel = palmPrint.DeviceModel
                        };
                        tmpInTransferingFormatTemplate.Id = id++;
                        try
                        {
                            BeginInvoke((MethodInvoker)(() =>
                            {
                                DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(tmpInTransferingFormatTemplate);
                                DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(tmpInTransferingFormatTemplate);
                            }));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString());
                        }
                    }

                    foreach (FacePrint facePrint in person.Faceprints)
                    {
                        // Face prints without data get no row.
                        if (facePrint.FaceprintDatas != null && facePrint.FaceprintDatas.Count > 0)
                        {
                            InTransferingFormatTemplate tmpInTransferingFormatTemplate =
                                new InTransferingFormatTemplate
                                {
                                    Person = facePrint.Person,
                                    PersonId = facePrint.Person.Perno,
                                    CardNumber = facePrint.Person.CardNumber,
                                    Identification =
                                        facePrint.Person.IdentificationMode,
                                    TemplateFace = facePrint.FaceprintDatas,
                                    TemplateType = TemplateType.Face,
                                    DeviceModel = facePrint.DeviceModel,
                                    SensorType = SensorType.None
                                };
                            tmpInTransferingFormatTemplate.Id = id++;
                            BeginInvoke((MethodInvoker)(() =>
                            {
                                DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(tmpInTransferingFormatTemplate);
                                DataBaseTemplates.InTransferingFormatTemplatesToShow.Add(tmpInTransferingFormatTemplate);
                            }));
                        }
                    }
                    count2++;
                    if (count2 >= count)
                    {
                        count2 = 0;
                        BeginInvoke((MethodInvoker)(() =>
                        {
                            // The bar is capped at 100 however many steps arrive.
                            if (progressBarDb.Value < 100)
                            {
                                (progressBarDb.Value) += 1;
                            }
                        }));
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }

            }
            // The loaded fingerprints go to the clocks that AddClock opens with the database context.
            _fingerprints = new BindingList<FingerPrint>(persons.SelectMany(person => person.FingerPrints).ToList());
            BeginInvoke((MethodInvoker)(() =>
            {
                progressBarDb.Value = 0;
                progressBarDb.Visible = false;
                comboFilterByTemplateType.Enabled = true;
                // The fresh shown list holds all rows, so the filter combo is reset to "all". If
                // the index was not already 0, the change starts a filter task.
                comboFilterByTemplateType.SelectedIndex = 0;
                PCfingerPrintCollectionViewer1.Refresh();
                // Keeps the static filter index in step with the combo for later filter tasks.
                DataBaseTemplates.SearchFilterIndex = comboFilterByTemplateType.SelectedIndex = 0;

            }));
            // This runs on the worker thread and does not wait for the UI updates queued above.
            _isLoading = false;
        }

        private void SaveToDataBaseStartTask()
        {
            PCfingerPrintCollectionViewer1.DisableRefresh();
            // Blocks the calling UI thread until the previous save task has ended. For that reason
            // worker code never waits on the UI thread without also watching its token.
            CancelSingleTask(DeviceManagement.Controls.Other.TaskType.SaveToDataBase);
            // cancelIndex is set to the task's Id, the key its source is added under, before the
            // task starts, and the task body reads the source back by that key. CancelSingleTask
            // has already removed the previous task of this type, which is why Add with the same
            // TaskType key does not throw.
            int cancelIndex = 0;
            // The source is not passed to the Task constructor. The task body only sees
            // cancellation through ThrowIfCancellationRequested.
            var source = new CancellationTokenSource();
            // The lambda captures the local variable itself, not its value, so it reads the Id
            // assigned on the next line.
            Task task = new Task((() => SaveInTransferingFormatTemplatesToDataBase(cancelIndex)));
            cancelIndex = task.Id;
            _taskList.Add(DeviceManagement.Controls.Other.TaskType.SaveToDataBase, task);
            _cancellationTokenList.Add(task.Id, source);
            task.Start();
        }

        private void LoadFromDataBaseStartTask()
        {
            // Same start pattern as SaveToDataBaseStartTask, for the load task.
            CancelSingleTask(DeviceManagement.Controls.Other.TaskType.LoadFromDataBase);
            int cancelIndex = 0;
            var source = new CancellationTokenSource();
            var task = new Task((() => LoadFromDb(cancelIndex)));
            cancelIndex = task.Id;
            _taskList.Add(DeviceManagement.Controls.Other.TaskType.LoadFromDataBase, task);
            _cancellationTokenList.Add(task.Id, source);
            task.Start();
        }

        private void ShowTemplatesByFilterStartTask()
        {
            // The combo index is read before waiting for the previous filter task.
            int comboBoxFilterIndex = comboFilterByTemplateType.SelectedIndex;
            CancelSingleTask(DeviceManagement.Controls.Other.TaskType.ShowTemplates);
            int cancelIndex = 0;
            var source = new CancellationTokenSource();
            var task = new Task((() => ShowTemplatesByFilter(cancelIndex, comboBoxFilterIndex)));
            cancelIndex = task.Id;
            _taskList.Add(DeviceManagement.Controls.Other.TaskType.ShowTemplates, task);
            _cancellationTokenList.Add(task.Id, source);
            task.Start();
        }

        private void CopyTemplatesToDeviceStartTask(ClockControl clock)
        {
            // Each call replaces any running copy task, even one sending to a different clock.
            CancelSingleTask(DeviceManagement.Controls.Other.TaskType.CopyTemplatesToDevice);
            int cancelIndex = 0;
            var source = new CancellationTokenSource();
            var task = new Task((() => CopyTemplatesToDevice(clock, cancelIndex)));
            cancelIndex = task.Id;
            _taskList.Add(DeviceManagement.Controls.Other.TaskType.CopyTemplatesToDevice, task);
            _cancellationTokenList.Add(task.Id, source);
            task.Start();
        }

        /// <summary>
        /// Returns false when no task of this type is registered. Otherwise it cancels the task's
        /// token source, waits for the task, disposes it and removes both dictionary entries, then
        /// returns true. The wait is synchronous and happens on the caller's thread.
        /// </summary>
        private bool CancelSingleTask(Controls.Other.TaskType type)
        {
            var runningTask =
                _taskList.FirstOrDefault(t => t.Key == type);
            if (runningTask.Value != null)
            {
                // When there is no source for the task's Id, FirstOrDefault returns the default
                // pair with a null Value and key 0. Its cancel is skipped, and removing key 0
                // finds no entry.
                var cancineToken = _cancellationTokenList.FirstOrDefault(c => c.Key == runningTask.Value.Id);
                if (runningTask.Value.Status != TaskStatus.Canceled)
                    if (cancineToken.Value != null)
                        cancineToken.Value.Cancel();
                try
                {
                    // These tasks are created without a token, so one ending by
                    // OperationCanceledException ends Faulted. WaitAll then throws an
                    // AggregateException, which is handled below.
                    Task.WaitAll(runningTask.Value);
                }
                catch (AggregateException ae)
                {
                    // Every inner exception counts as handled, so none is rethrown. Exceptions
                    // other than cancellation are shown first.
                    ae.Handle((inner) =>
                    {
                        if (inner is OperationCanceledException) return true;//If cancellation is handled return true
                        MessageBox.Show(inner.ToString());
                        return true;
                    });
                }
                runningTask.Value.Dispose();
                _taskList.Remove(type);
                _cancellationTokenList.Remove(cancineToken.Key);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancels every registered source, then waits for each task and swallows whatever it
        /// threw. Tasks are disposed only when their wait threw. Entries stay in both dictionaries,
        /// so a later start of the same type still finds the old task through CancelSingleTask.
        /// </summary>
        private void DisposeAllRunningTasks()
        {
            // All sources are cancelled before any wait, so the tasks stop at the same time
            // instead of one after another.
            foreach (var cancellationToken in _cancellationTokenList.ToList())
            {
                cancellationToken.Value.Cancel();
            }
            foreach (var task in _taskList.ToList())
            {
                try
                {
                    Task.WaitAll(task.Value);
                }
                catch (AggregateException ae)
                {
                    ae.Handle((inner) =>
                    {
                        // If cancellation is handled return true
                        return true;
                    });
                    task.Value.Dispose();
                }
            }
        }

        /// <summary>
        /// The bar itself is reset on the UI thread, while the counters are reset on the calling
        /// thread. Example: 8 items give 12.5 percent per item.
        /// </summary>
        void ProgressBarSet(int totalCount)
        {
            if (InvokeRequired)
            {

                this.BeginInvoke((MethodInvoker)(() =>
                {
                    progressBarDb.Visible = true;
                    progressBarDb.Value = 0;
                }));
            }
            else
            {
                progressBarDb.Visible = true;
                progressBarDb.Value = 0;
            }
            this._progressBarUnitCount = 100f / totalCount;
            this._progressBarCounter = 0;
            this._progressBarAddedValue = 0;
        }

        void ProgressBarIncrease()
        {
            _progressBarCounter++;
            // Example with 12.5 per item: item 1 shows 12, item 2 shows 25, item 3 shows 37. With
            // 0.4 per item (250 items), the first two items show 0 and the third shows 1.
            if (_progressBarCounter * _progressBarUnitCount >= 1)
            {
                _progressBarAddedValue = (int)(_progressBarCounter * _progressBarUnitCount);
            }
            else
            {
                _progressBarAddedValue = 0;
            }
            // The queued call reads the field when it runs, so it shows the latest value at that
            // moment, not the one computed here.
            if (InvokeRequired)
            {

                this.BeginInvoke((MethodInvoker)(() =>
                {
                    progressBarDb.Value = _progressBarAddedValue;
                }));
            }
            else
            {
                progressBarDb.Value = _progressBarAddedValue;
            }
        }

        /// <summary>
        /// Hides the bar and sets it to 0. Any exception, such as BeginInvoke failing after the
        /// form's handle is gone, is ignored.
        /// </summary>
        void ProgressBarEnd()
        {
            try
            {
                if (InvokeRequired)
                {

                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        progressBarDb.Visible = false;
                        progressBarDb.Value = 0;
                    }));
                }
                else
                {
                    progressBarDb.Visible = false;
                    progressBarDb.Value = 0;
                }
            }
            catch (Exception)
            { }
        }

        #endregion

    }
}
