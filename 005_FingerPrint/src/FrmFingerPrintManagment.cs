/*
 * Shows every person joined to their stored fingerprints in an editable grid, and moves the
 * selected rows between the local database and attached clock devices. One context,
 * _fingerprintModel, is the single store. Edits stay pending in its change tracker until the Apply
 * button runs SavePendingFingerPrintsChanges, then UndoUnNeededEntityChanges, then a full reload.
 * Clocks opened through clockManagerControl.AddClock get that same context and the _fingerprints
 * list, so they and the grid work on the same tracked entities. Clock ownership is claimed through
 * ClockOwnerList before a clock opens, and released when a tab closes or the form closes. The
 * card-number change is a two-step flow: ChangeCardNumberButtonClick shows a side panel, and
 * ApplyChangeCardNumberButtonClick runs it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BRIRARIA.FingerprintManagement.Controls;
using BRIRARIA.FingerprintManagement.Controls.Hardware;
using FingerPrint.Classes;
using FingerPrint.Enumes;
using Finger=BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.FingerPrint;
using Suprema;
using System.IO;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;


namespace FingerPrint
{
    public partial class FrmFingerPrintManagment : Form
    {
        /// <summary>
        /// The one context for this form, created in the constructor and disposed in FormClosing.
        /// It is also the lock object shared by the cell painter and the Changed property.
        /// </summary>
        private FingerPrintCodeFirstContext _fingerprintModel;
        /// <summary>
        /// Data source of the grid. A full refresh rebuilds it, and so does each header-click sort.
        /// Rows with ID -1 are placeholders for people who have no fingerprint of the shown type.
        /// The same list is handed to every clock opened here.
        /// </summary>
        private BindingList<Finger> _fingerprints;
        /// <summary>
        /// Match offset passed to Find by the Next button. It resets to 0 whenever the search text
        /// changes and goes up by one after each Next click.
        /// </summary>
        private int _pcFoundedRowsCount;
        /// <summary>
        /// Flipped on every header click. While it is false, the next click sorts descending, so
        /// the first click on a column sorts descending and the second ascending.
        /// </summary>
        private bool _isDesc;

        #region Constructor

        /// <summary>
        /// InitializeComponent runs before CreateFingerPrintModel. That way the designer's controls
        /// exist, and the context is ready before Load fills the grid.
        /// </summary>
        public FrmFingerPrintManagment()
        {
              
            InitializeComponent();
            CreateFingerPrintModel();
        }

        private void CreateFingerPrintModel()
        {
            // Every later query, save and clock operation in this form goes through the context
            // stored here.
            _fingerprintModel = ConnectionClass.CreateDataModel();
        }

        /// <summary>
        /// The grid is filled first, and then the handler for closed clock tabs is attached.
        /// </summary>
        private void FrmFingerPrintManagmentLoad(object sender, EventArgs e)
        {
            PreparePcFingerPrintsCollectionViewer();
            clockManagerControl.DropClock += ClockManagerControlTabClosed;
        }

        #endregion

        private void PreparePcFingerPrintsCollectionViewer()
        {
            try
            {
                // The static flag is set before the forced reload, the same way the radio-button
                // handler does it. Any exception from the load is swallowed, and the grid is left
                // as it was.
                ClockControl.MustRefreshPcFingerPrintsCollectionViewrInFrmFingerManagment = true;
                RefreshPcFingerPrintsCollectionViewer(true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles a header click by rebuilding _fingerprints in a new order. Columns 0 and 3 both
        /// sort by Person. Column 0 compares the nullable number, where null sorts lowest. Column 3
        /// compares its text, so ascending order puts "100" before "99". A click on any other
        /// column keeps the order but still flips _isDesc.
        /// </summary>
        private void PCfingerPrintCollectionViewer1_MouseHeader(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Clear and the rebind below raise ListChanged, which resets the Apply button from
                // Changed. Its previous state is kept here and restored at the end.
                var temp = btnApplyChanges.Enabled;
                // The rows are copied before the Clear call below; otherwise the sort would run
                // over an emptied list.
                var sortedList = _fingerprints.ToList();
                _fingerprints.Clear();
                switch (e.ColumnIndex)
                {
                    case 0:
                        // Worked case: Person values 5, null, 3 with _isDesc false give 5, 3,
                        // null; the next click gives null, 3, 5.
                        sortedList = _isDesc ?
                                     sortedList.OrderBy(f => f.Person).ToList() :
                                     sortedList.OrderByDescending(f => f.Person).ToList();
                        break;
                    case 1:
                        sortedList = _isDesc ?
                                     sortedList.OrderBy(f => f.FingerIndex).ToList() :
                                     sortedList.OrderByDescending(f => f.FingerIndex).ToList();
                        break;
                    case 2:
                        sortedList = _isDesc ?
                                     sortedList.OrderBy(f => f.FingerNo).ToList():
                                     sortedList.OrderByDescending(f => f.FingerNo).ToList();
                        break;
                    case 3:
                        sortedList = _isDesc ?
                                     sortedList.OrderBy(f => f.Person.HasValue ? f.Person.ToString() : string.Empty).ToList() :
                                     sortedList.OrderByDescending(f => f.Person.HasValue ? f.Person.ToString() : string.Empty).ToList();
                        break;
                    case 4:
                        sortedList = _isDesc ?
                                     sortedList.OrderBy(f => f.FingerPrintType).ToList() :
                                     sortedList.OrderByDescending(f => f.FingerPrintType).ToList();
                        break;
                }
                // The flag flips after the sort, so the next click on any column sorts the other
                // way.
                _isDesc = !_isDesc;
                // The new list is not wired to FingerPrintsListChanged here. It gets that handler
                // on the next RefreshPcFingerPrintsCollectionViewer call.
                _fingerprints = new BindingList<Finger>(sortedList);
                PCfingerPrintCollectionViewer1.DataSource = _fingerprints;
                btnApplyChanges.Enabled = temp;
            }
            catch (Exception)
            {
                
            }
        }
        /// <summary>
        /// Every add, remove or reset on the bound list re-evaluates whether the context holds
        /// pending fingerprint changes.
        /// </summary>
        void FingerPrintsListChanged(object sender, ListChangedEventArgs e)
        {
            btnApplyChanges.Enabled = Changed;
        }

        /// <summary>
        /// Tints cells of rows whose bound fingerprint the context tracks as Added, meaning not yet
        /// saved. It holds the same lock as Changed, so painting and the change check never read
        /// the tracker at once.
        /// </summary>
        private void PcfingerPrintCollectionViewerCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            lock (_fingerprintModel)
            {
                try
                {
                    // A row index of -1 is the header row, which has no bound item.
                    if (e.RowIndex < 0)
                    {
                        return;
                    }
                    var item = PCfingerPrintCollectionViewer1.Rows[e.RowIndex].DataBoundItem as Finger;
                    if (item == null)
                    {
                        return;
                    }
                    // Asks the context for the entity's state. Only Added rows are recoloured, and
                    // every other state keeps the default style.
                    if (_fingerprintModel.Entry(item).State == EntityState.Added)
                    {
                        e.CellStyle.BackColor = Color.LightSeaGreen;
                    }
                }
                catch (Exception)
                {
                    // Ignored
                }
            }
        }

        /// <summary>
        /// True when any tracked fingerprint entry is Added, Modified or Deleted. Person entries
        /// alone do not count. This drives the Apply button's Enabled state.
        /// </summary>
        private bool Changed
        {
            get
            {
                lock (_fingerprintModel)
                {
                    try
                    {
                        return _fingerprintModel.ChangeTracker.Entries<Finger>().Any(entry => entry.State == EntityState.Added 
                        || entry.State == EntityState.Modified || entry.State == EntityState.Deleted);
                    }
                    catch
                    {
                        // If the tracker cannot be read, the form treats the data as changed, so
                        // the Apply button stays enabled.
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Close sequence. First, pending clock jobs are cancelled or the close is refused. Next,
        /// unsaved clock changes can be applied, in which case the close is postponed. Last, clocks
        /// are disconnected, this form's clock ownership is released and the context is disposed.
        /// </summary>
        private void FrmFingerPrintManagmentFormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (clockManagerControl.Busy)
                {
                    // Answering No cancels the close and keeps the running jobs. Answering Yes
                    // disables the form and cancels them before going on.
                    if (BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantCancelPendingJobs, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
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
                // Enabled is set back to true before the next dialog, so the form is usable while
                // the question is shown.
                if (clockManagerControl.Changed)
                {
                    Enabled = true;
                    if (BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantApplyClockChanges, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        try
                        {
                            // Each tab page is expected to hold a ClockControl as its first child.
                            // A page that does not throws inside the inner try, and that page is
                            // skipped.
                            foreach (TabPage tabPage in clockManagerControl.tabControlClocks.TabPages)
                            {
                                try
                                {
                                    var clockControl = tabPage.Controls[0] as ClockControl;
                                    if (clockControl != null)
                                    {
                                        // When a clock reports that its changes are applied, it
                                        // disconnects. Only the handler attached for the last tab
                                        // also calls Close, which raises FormClosing again and
                                        // runs this method a second time.
                                        clockControl.ApplyingChangesCompleted += (o, args) =>
                                        {
                                            var c = o as ClockControl;
                                            if (c != null)
                                            {
                                                c.Disconnect();
                                            }
                                            if (clockManagerControl.tabControlClocks.TabPages[clockManagerControl.tabControlClocks.TabPages.Count - 1] == tabPage)
                                            {
                                                Close();
                                            }
                                        };
                                    }
                                    (tabPage.Controls[0] as ClockControl).ApplyChanges();
                                }
                                catch
                                {
                                }
                            }
                            // The form stays disabled while the clocks apply their changes, until
                            // a completion handler closes it.
                            Enabled = false;
                        }
                        catch
                        {
                        }
                        // The close is cancelled here; the real close comes from the Close call
                        // inside the completion handler above.
                        e.Cancel = true;
                        return;
                    }
                }
                // Order matters: clocks are disconnected, then ownership held by this form is
                // reset, and the context is disposed last because the clocks share it.
                clockManagerControl.DisconnectAll();
                ClockOwnerList.ResetAll(OwnerType.ManagementForm);
                _fingerprintModel.Dispose();
            }
            catch
            {
                // Ownership is reset even when an earlier step throws, so this form's claims on
                // clocks are still released.
                ClockOwnerList.ResetAll(OwnerType.ManagementForm);
            }
        }

        private void SavePendingFingerPrintsChanges()
        {
            // Writes every pending change to the database in several passes. It gives new
            // fingerprints ids, sets aside template-less and duplicate new rows, and merges new
            // people with existing rows that share a Perno. Then it saves, reports errors and
            // rebinds the grid. Grid refreshes are held off until the end.
            PCfingerPrintCollectionViewer1.DisableRefresh();
            var pc = new List<Finger>();
            // Offset added to the stored maximum id, counting up from 1 for each new fingerprint
            // in this pass.
            var maxId = 1;
            try
            {
                // For each new fingerprint: give it an id, and then either keep it for insertion
                // or mark it and its person Unchanged so neither is inserted.
                foreach (var entry in _fingerprintModel.ChangeTracker.Entries<Finger>().Where(entry => entry.State == EntityState.Added))
                {
                    var item = entry.Entity;
                    // Worked case: if the largest stored ID is 40, three new fingerprints get 41,
                    // 42 and 43. With an empty table they get 1, 2 and 3.
                    if (_fingerprintModel.FingerPrints.Count() != 0)
                    {
                        item.ID = _fingerprintModel.FingerPrints.Max(fp => fp.ID) + maxId;
                    }
                    else
                    {
                        item.ID = maxId;
                    }
                    maxId++;
                    // A new fingerprint with a template is kept. Every person in the store with an
                    // empty CardNumber then gets their Perno as card number, for example Perno
                    // 1234 becomes "1234".
                    if (item.Template != null)
                    {
                        foreach (
                            var person in
                                _fingerprintModel.People.Where(f => string.IsNullOrEmpty(f.CardNumber)))
                        {
                            person.CardNumber = person.Perno.ToString();
                        }
                    }
                    else
                    {
                        // A new fingerprint without a template, and its person, are switched to
                        // Unchanged, so SaveChanges will not insert them.
                        try
                        {
                            _fingerprintModel.Entry(item).State = EntityState.Unchanged;
                            _fingerprintModel.Entry(item.PersonRef).State = EntityState.Unchanged;
                        }
                        catch (Exception)
                        {
                            // Ignored
                        }
                    }
                    // Every new fingerprint is collected, including the ones just set to
                    // Unchanged. The duplicate pass below checks the state again before it acts.
                    pc.Add(item);
                }
            }
            catch
            {
                // Ignored
            }
            // Collects one new Person per Perno for the merge step below.
            var person_to_add = new List<Person>();
            // Keeps one copy of fingerprints that are new and identical, meaning the same Person,
            // CardNum and equal templates.
            for (var i = 0; i < pc.Count; i++)
            {
                if (_fingerprintModel.Entry(pc[i]).State == EntityState.Added)
                {
                    for (var j = 0; j < pc.Count; j++)
                    {
                        if (i == j)
                        {
                            continue;
                        }
                        // Worked case: if pc[0] and pc[1] are identical, then at i=0 pc[1] becomes
                        // Unchanged. At i=1 pc[1] is no longer Added and is skipped, so only pc[0]
                        // is inserted.
                        if (pc[i].Person == pc[j].Person &&
                            pc[i].CardNum == pc[j].CardNum &&
                            pc[i].IsTemplatesEqual(pc[j]))
                        {
                            try
                            {
                                _fingerprintModel.Entry(pc[j]).State = EntityState.Unchanged;
                                // The duplicate's person is taken out of the insert only when it
                                // is a different object from the kept fingerprint's person.
                                // Otherwise the kept row would lose its person.
                                if (pc[j].PersonRef != pc[i].PersonRef)
                                {
                                    _fingerprintModel.Entry(pc[j].PersonRef).State = EntityState.Unchanged;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            // Among new people, the first entry for each Perno is kept, and later entries with the
            // same Perno are switched to Unchanged so they are not inserted.
            foreach (var entry in _fingerprintModel.ChangeTracker.Entries<Person>().Where(entry => entry.State == EntityState.Added))
            {
                var item = entry;
                var x = item.Entity.Perno;
                if (!person_to_add.Any(t => t.Perno == item.Entity.Perno))
                {
                    person_to_add.Add(item.Entity);
                }
                else
                {
                    item.State = EntityState.Unchanged;
                }
            }
            // For each kept new person, the store is checked for an existing row with the same
            // Perno. The Any and Where calls here run against the database, not the change
            // tracker.
            for (var j = 0; j < person_to_add.Count; j++)
            {
                var perno = person_to_add[j].Perno;
                // No stored row has this Perno, so the person stays new and is inserted on save.
                if (!_fingerprintModel.People.Any(q => q.Perno == perno))
                {
                    _fingerprintModel.People.Add(person_to_add[j]);
                }
                else
                {
                    // A stored person with this Perno exists. The new object's data is merged into
                    // it, and then the new object is dropped.
                    var per = _fingerprintModel.People.Where(q => q.Perno == perno).FirstOrDefault();
                    // The new card number wins only when it is not empty; otherwise the stored one
                    // is kept.
                    per.CardNumber = string.IsNullOrEmpty(person_to_add[j].CardNumber) ? per.CardNumber : person_to_add[j].CardNumber;
                    // Clock assignments are added to the stored person only when missing, so the
                    // same clock is not added twice.
                    foreach (var clock in person_to_add[j].ClockSettings.ToList())
                    {
                        if (!per.ClockSettings.Contains(clock))
                        {
                            per.ClockSettings.Add(clock);
                        }
                    }
                    // Tracked fingerprints that point at the new object are repointed to the
                    // stored row before the new object is detached.
                    foreach (var finger in _fingerprintModel.ChangeTracker.Entries<Finger>().Select(f => f.Entity).Where(f => f.PersonRef == person_to_add[j]).ToList())
                    {
                        finger.PersonRef = per;
                    }
                    // Detaching takes the new object out of the save, so only the stored person is
                    // updated.
                    _fingerprintModel.Entry(person_to_add[j]).State = EntityState.Detached;
                }
            }
            var fpList = new List<Section>();
            foreach (var entry in _fingerprintModel.ChangeTracker.Entries<Section>().Where(entry => entry.State == EntityState.Added))
            {
                fpList.Add(entry.Entity);
            }
            try
            {
                // Any failure below is reported or ignored, and the grid is still re-enabled and
                // refreshed afterwards.
                _fingerprintModel.SaveChanges();
            }
            catch (DbEntityValidationException ex)
            {
                // Every validation error is traced, but only the first message is shown to the
                // user.
                var sm = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        if (string.IsNullOrEmpty(sm))
                            sm = validationError.ErrorMessage;
                        Trace.TraceInformation("Property: {0} Error: {1}", validationError.PropertyName,
                            validationError.ErrorMessage);
                    }

                MessageBox.Show(this, MainResource.ErrorInSavingDataWithErrorMessage + "\\n" + sm, "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

            }
            catch (UpdateException)
            {
            }
            catch (Exception ex)
            {
                try
                {
                    // Follows the InnerException chain, read through reflection, down to the
                    // deepest exception and shows that message.
                    while ((ex != null) && (ex.GetType().GetProperty("InnerException") != null) &&
                           (ex.GetType().GetProperty("InnerException").GetValue(ex, null) != null))
                        ex = ex.GetType().GetProperty("InnerException").GetValue(ex, null) as Exception;
                    if (ex != null)
                    {
                        MessageBox.Show(this, MainResource.ErrorInSavingDataWithErrorMessage + "\\n" + ex.Message, "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                }
                catch
                {
                    // Ignored
                }
            }
            // Grid refresh is turned back on and the grid is repainted. After a 250 ms pause the
            // current list is rebound without a reload, and the Apply button is updated from what
            // is still pending.
            try
            {
                PCfingerPrintCollectionViewer1.EnableRefresh();
                PCfingerPrintCollectionViewer1.Invalidate();
                Thread.Sleep(250);
                RefreshPcFingerPrintsCollectionViewer(false);
                btnApplyChanges.Enabled = Changed;
            }
            catch
            {
                // Ignored
            }
        }

        /// <summary>
        /// Shows how many grid rows are selected every time the selection changes.
        /// </summary>
        private void PCfingerPrintCollectionViewerSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                PCRecordCountLabel.Text = MainResource.SelectedRecordsCount + PCfingerPrintCollectionViewer1.SelectedItems.Count;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Switches the search mode: index 0 searches by personnel number, index 1 by name. The box
        /// is cleared first, so text from one mode does not carry into the other.
        /// </summary>
        private void SelectNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            FindTextBox.Text = string.Empty;
            switch (SelectNameComboBox.SelectedIndex)
            {
                case 0:
                    // In a MaskedTextBox each '0' is a required digit, so this mask accepts digits
                    // only, up to ten of them.
                    FindTextBox.Mask = "0000000000";
                    FindTextBox.Focus();
                    FindTextBox.SelectAll();
                    break;
                case 1:
                    // An empty mask lets the box take free text for name searches.
                    FindTextBox.Mask = string.Empty;
                    FindTextBox.Focus();
                    break;
            }
        }

        /// <summary>
        /// Each edit restarts the search: the Next counter and IsFind are reset, and Find runs
        /// again on the column for the current mode. Empty text clears the search without calling
        /// Find.
        /// </summary>
        private void FindTextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                switch (SelectNameComboBox.SelectedIndex)
                {
                    case 0:
                        _pcFoundedRowsCount = 0;
                        PCfingerPrintCollectionViewer1.IsFind = false;
                        if (FindTextBox.Text != string.Empty)
                        {
                            PCfingerPrintCollectionViewer1.Find("PersonelNumber", FindTextBox.Text);
                        }
                        break;
                    case 1:
                        _pcFoundedRowsCount = 0;
                        PCfingerPrintCollectionViewer1.IsFind = false;
                        if (FindTextBox.Text != string.Empty)
                        {
                            // Replaces each of two letters with a different Unicode form before
                            // searching by name. The Next button does the same.
                            PCfingerPrintCollectionViewer1.Find("Person",
                                                                FindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"));
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves to a later match, passing the counter as the match index. The counter goes up even
        /// when the box is empty. After new text, clicks pass 0, then 1, then 2.
        /// </summary>
        private void NextButtonClick(object sender, EventArgs e)
        {
            switch (SelectNameComboBox.SelectedIndex)
            {
                case 0:
                    if (FindTextBox.Text != string.Empty)
                    {
                        PCfingerPrintCollectionViewer1.Find("PersonelNumber", FindTextBox.Text, _pcFoundedRowsCount);
                    }
                    _pcFoundedRowsCount++;
                    break;
                case 1:
                    if (FindTextBox.Text != string.Empty)
                    {
                        PCfingerPrintCollectionViewer1.Find("Person",
                                                            FindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"),
                                                            _pcFoundedRowsCount);
                    }
                    _pcFoundedRowsCount++;
                    break;
            }
        }


        /// <summary>
        /// Opens the clocks picked in the dialog. Each clock is opened only if this form can claim
        /// it. An opened clock gets a tab bound to the shared context and list, and its device is
        /// added to FingerMainForm.OpenedClocks.
        /// </summary>
        private void AddClockButtonClick(object sender, EventArgs e)
        {
            var clockListForm = new ClockListForm( _fingerprintModel);
            if (clockListForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
           
            foreach (ClockSetting item in clockListForm.clockSettingCollectionViewer1.SelectedItems)
            {
                
                // A clock claimed by another owner is skipped with a busy message, and the other
                // clocks in the selection are still handled.
                if (!ClockOwnerList.SetClock(item.ID, OwnerType.ManagementForm))
                {
                    BRIRARIAMessageBoxOk.Show(
                        item.Name + Environment.NewLine + MainResource.ClockIsBusy,
                        MainResource.Alert, MessageBoxButtons.OK);
                }
                else
                {
                    var cs = clockManagerControl.AddClock(item, _fingerprintModel, _fingerprints);
                    FingerMainForm.OpenedClocks.Add(cs.ClockDevice);
                    
                }
                
            }
           
            // The copy buttons are enabled once at least one clock tab is open.
            // ClockManagerControlTabClosed disables them again when the last tab closes.
            if (clockManagerControl.ClocksCount > 0)
            {
                btnDownloadClock.Enabled = true;
                btnUploadClock.Enabled = true;
            }
        }

        /// <summary>
        /// Delegates to the selected clock's CopySelectedUserTemplatesToPc. The two Download
        /// buttons go through CopySelectedUserTemplateToDevice instead.
        /// </summary>
        private void UploadClockButtonClick(object sender, EventArgs e)
        {
            clockManagerControl.SelectedClock.CopySelectedUserTemplatesToPc();
        }

        /// <summary>
        /// Sends the selected grid rows to one clock. First, persons who lack this clock get it
        /// added to their ClockSettings, which becomes a pending change. Then every selected row
        /// whose person now has the clock, or has no person, goes to
        /// clock.CopyUserTemplatesToDevice. A waiting panel with a progress bar covers the work,
        /// and the grid is disabled.
        /// </summary>
        void CopySelectedUserTemplateToDevice(ClockControl clock)
        {
            try
            {
                pcProgressBar.Value = 0;
                pcProgressBar.Minimum = 0;
                pcWatingPanel.Show();
                PCfingerPrintCollectionViewer1.Enabled = false;
                
                // People already assigned to this clock, used below to skip rows that need no new
                // assignment.
                var person = _fingerprintModel.People.Where(q => q.ClockSettings.Any(c => c.ID == clock.ClockSetting.ID)).ToList();
                // A row is kept if it has a real finger (FingerNo > -1). A placeholder row
                // (FingerNo -1) is kept only for ClockDeviceType Suprema or ZkTeco. Rows whose
                // person is already in the list above are then dropped.
                var mustAddFingerprints = PCfingerPrintCollectionViewer1.SelectedItems.ToList()
                    .Where(f => f.FingerNo > -1 ||
                               (f.FingerNo == -1 && (clock.ClockSetting.ClockDeviceType == ClockDeviceType.Suprema || clock.ClockSetting.ClockDeviceType == ClockDeviceType.ZkTeco))).Where(
                selectedItem => !(selectedItem.Person.HasValue &&
                                            person.Any(
                                                q =>
                                                q.Perno == selectedItem.Person.Value &&
                                                        q.ClockSettings.Any(c => c.ID == clock.ClockSetting.ID)))).ToList();
                // Worked case: rows A (finger 2, person without the clock), B (placeholder, SilkId
                // clock) and C (person already assigned) leave only A. The progress bar Maximum is
                // 1, and A and C are then sent.
                pcProgressBar.Maximum = mustAddFingerprints.Count;
                if (mustAddFingerprints.Count > 0)
                {
                    foreach (var fingerprint in mustAddFingerprints)
                    {
                        // The clock is added to the person's collection, so the final filter below
                        // lets this row through.
                        fingerprint.PersonRef.ClockSettings.Add(clock.ClockSetting);
                        if (fingerprint.ID != -1)
                        {
                            var fpRow = PCfingerPrintCollectionViewer1.SelectedItems.SingleOrDefault(finger => finger.ID == fingerprint.ID);
                            if (fpRow != null)
                            {
                                fpRow.PersonRef.ClockSettings.Add(clock.ClockSetting);
                            }
                        }
                        pcProgressBar.Value++;
                        // DoEvents lets the progress bar repaint during this loop, which runs on
                        // the UI thread.
                        Application.DoEvents();
                    }
                    // The Apply button is updated only when assignments were added.
                    btnApplyChanges.Enabled = Changed;
                }

                clock.CopyUserTemplatesToDevice(PCfingerPrintCollectionViewer1.SelectedItems.Where(fingerPrint =>
                {
                    if (!fingerPrint.Person.HasValue) return true;
                    return fingerPrint.PersonRef.ClockSettings.Contains(clock.ClockSetting);
                }).ToList());
            }
            catch (Exception)
            {
                // On failure the panel is hidden and the grid re-enabled. The same reset also runs
                // after the catch, so both paths end in the same state.
                pcWatingPanel.Hide();
                PCfingerPrintCollectionViewer1.Enabled = true;
                pcProgressBar.Value = 0;
            }
            pcWatingPanel.Hide();
            PCfingerPrintCollectionViewer1.Enabled = true;
            pcProgressBar.Value = 0;
        }

        /// <summary>
        /// Sends the selected rows to the clock on the active tab.
        /// </summary>
        private void DownloadClockButtonClick(object sender, EventArgs e)
        {
            CopySelectedUserTemplateToDevice(clockManagerControl.SelectedClock);
        }

        /// <summary>
        /// Works like AddClockButtonClick, but each clock that is opened right away receives the
        /// selected grid rows.
        /// </summary>
        private void DownloadAllClocksButtonClick(object sender, EventArgs e)
        {
            var clockListForm = new ClockListForm(_fingerprintModel);
            if (clockListForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            foreach (ClockSetting item in clockListForm.clockSettingCollectionViewer1.SelectedItems)
            {
                if (!ClockOwnerList.SetClock(item.ID, OwnerType.ManagementForm))
                {
                    BRIRARIAMessageBoxOk.Show(
                        item.Name + Environment.NewLine + MainResource.ClockIsBusy,
                        MainResource.Alert, MessageBoxButtons.OK);
                }
                else
                {
                    CopySelectedUserTemplateToDevice(clockManagerControl.AddClock(item, _fingerprintModel, _fingerprints));
                }                
            }
            if (clockManagerControl.ClocksCount > 0)
            {
                btnDownloadClock.Enabled = true;
                btnUploadClock.Enabled = true;
            }
        }

        /// <summary>
        /// Saves pending changes, then sets leftover Added entries to Unchanged, clears the cell
        /// colours and drops placeholder rows, and last reloads from the database.
        /// </summary>
        private void BtnApplyChangesClick(object sender, EventArgs e)
        {
            SavePendingFingerPrintsChanges();

            // After a successful save nothing is Added any more. Entries still Added here were set
            // aside or failed, and they are set to Unchanged so later saves and the Changed check
            // ignore them.
            UndoUnNeededEntityChanges();

            // Every cell is set back to a white background, so rows tinted earlier lose their
            // colour.
            for (int i = 0; i < PCfingerPrintCollectionViewer1.Rows.Count; i++)
            {
                for (int j = 0; j < PCfingerPrintCollectionViewer1.Rows[i].Cells.Count; j++)
                {
                    PCfingerPrintCollectionViewer1.Rows[i].Cells[j].Style.BackColor = Color.White;
                }
            }
            try
            {
                // A placeholder row (FingerIndex -1) is removed when the same person now also has
                // a real row. For example, person 7 with a placeholder and a new finger keeps only
                // the finger row.
                foreach (Finger item in _fingerprints.Where(finger => finger.FingerIndex == -1).ToList())
                {
                    if (_fingerprints.Any(finger => finger.FingerIndex != -1 && finger.Person == item.Person))
                    {
                        _fingerprints.Remove(item);
                    }
                }
            }
            catch (Exception)
            {
            }
           
            RefreshPcFingerPrintsCollectionViewer(true);
        }

        /// <summary>
        /// With refresh true, rebuilds _fingerprints from the database for the fingerprint type
        /// chosen by the radio buttons. With false, it only rebinds the current list. In both cases
        /// the list and grid handlers are reattached.
        /// </summary>
        private void RefreshPcFingerPrintsCollectionViewer(bool refresh)
        {
            try
            {
                if (refresh)
                {
                    // Fingerprints are loaded with their PersonRef and all people are loaded, so
                    // the join below runs in memory.
                    var fingers = _fingerprintModel.FingerPrints.Include("PersonRef").ToList();
                    var p = _fingerprintModel.People.ToList();
                    // This branch joins people to all fingerprints and then keeps only the chosen
                    // type. A person whose fingerprints are all of another type drops out
                    // entirely. A placeholder row survives only if the FingerprintType1 of a new
                    // Finger matches, and nothing in this code sets that value.
                    if (rbtnShowSuprema.Checked)
                    {
                        _fingerprints = new BindingList<Finger>();
                        foreach (Finger fingerPrint in
                            new BindingList<Finger>((from person in p
                                                     join fingerprint in fingers on person equals fingerprint.PersonRef into eachPerson
                                                     from per in eachPerson.DefaultIfEmpty(new Finger
                                                     {
                                                         PersonRef = person,
                                                         Person = person.Perno,
                                                         CardNum = person.CardNumber,
                                                         FingerIndex = -1,
                                                         FingerNo = -1,
                                                         Quality = 0,
                                                         ID = -1
                                                     })
                                                     select per).
                                                      ToList()).
                                 Where(x => x.FingerprintType1 == FingerprintType.Suprema).ToList())
                        {
                            _fingerprints.Add(fingerPrint);
                        }
                    }
                    else if (rbtnShowZk.Checked)
                    {
                        // This branch filters fingerprints by type before the join. A person with
                        // only other-type fingerprints therefore gets a placeholder, which is kept
                        // under the same FingerprintType1 rule. The SilkId branch below works the
                        // same way.
                        _fingerprints = new BindingList<Finger>();
                        foreach (Finger fingerPrint in
                            new BindingList<Finger>((from person in p
                                                     join fingerprint in fingers.Where(t => t.FingerprintType1 == FingerprintType.ZKteco)
                                                         on person equals fingerprint.PersonRef into eachPerson
                                                     from per in eachPerson.DefaultIfEmpty(new Finger
                                                     {
                                                         PersonRef = person,
                                                         Person = person.Perno,
                                                         CardNum = person.CardNumber,
                                                         FingerIndex = -1,
                                                         FingerNo = -1,
                                                         Quality = 0,
                                                         ID = -1
                                                     })
                                                     select per).
                                                     ToList()).
                                Where(x => x.FingerprintType1 == FingerprintType.ZKteco).ToList())
                        {
                            _fingerprints.Add(fingerPrint);
                        }
                    }
                    else if (rbtnShowSilkId.Checked)
                    {
                        _fingerprints = new BindingList<Finger>();
                        foreach (Finger fingerPrint in
                            new BindingList<Finger>((from person in p
                                                     join fingerprint in fingers.Where(t => t.FingerprintType1 == FingerprintType.SilkId)
                                                         on person equals fingerprint.PersonRef into eachPerson
                                                     from per in eachPerson.DefaultIfEmpty(new Finger
                                                     {
                                                         PersonRef = person,
                                                         Person = person.Perno,
                                                         CardNum = person.CardNumber,
                                                         FingerIndex = -1,
                                                         FingerNo = -1,
                                                         Quality = 0,
                                                         ID = -1
                                                     })
                                                     select per).
                                                     ToList()).
                                Where(x => x.FingerprintType1 == FingerprintType.SilkId).ToList())
                        {
                            _fingerprints.Add(fingerPrint);
                        }
                    }
                    else
                    {
                        // Show-all mode is a left join. Every fingerprint becomes a row, and each
                        // person without one gets a placeholder with ID, FingerIndex and FingerNo
                        // all -1 and Quality 0.
                        _fingerprints = new BindingList<Finger>((from person in p
                                                                 join fingerprint in fingers on person equals fingerprint.PersonRef into eachPerson
                                                                 from per in eachPerson.DefaultIfEmpty(new Finger
                                                                 {
                                                                     PersonRef = person,
                                                                     Person = person.Perno,
                                                                     CardNum = person.CardNumber,
                                                                     FingerIndex = -1,
                                                                     FingerNo = -1,
                                                                     Quality = 0,
                                                                     ID = -1
                                                                 })
                                                                 select per).
                                                          ToList());
                    }
                }
                // Each handler is removed before it is added, so repeated refreshes never attach
                // it twice. Removing a handler that is not attached does nothing.
                _fingerprints.ListChanged -= FingerPrintsListChanged;
                PCfingerPrintCollectionViewer1.CellPainting -= PcfingerPrintCollectionViewerCellPainting;
                PCfingerPrintCollectionViewer1.MouseHeader -= PCfingerPrintCollectionViewer1_MouseHeader;
                _fingerprints.ListChanged += FingerPrintsListChanged;
                PCfingerPrintCollectionViewer1.CellPainting += PcfingerPrintCollectionViewerCellPainting;
                // The data source is assigned before the header-click handler is attached.
                PCfingerPrintCollectionViewer1.DataSource = _fingerprints;
                PCfingerPrintCollectionViewer1.MouseHeader += PCfingerPrintCollectionViewer1_MouseHeader;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks the selected real fingerprints for deletion in the context. Placeholder rows are
        /// ignored. The deletion reaches the database only on the next Apply.
        /// </summary>
        private void PcDeleteButtonClick(object sender, EventArgs e)
        {
            var personList = new List<Person>();
            try
            {
                // Rows with FingerNo below 0 are placeholders with no stored fingerprint, so they
                // are skipped.
                foreach (var fingerprint in PCfingerPrintCollectionViewer1.SelectedItems.Where(f => f.FingerNo >= 0).Select(f => f).ToList())
                {
                    personList.Add(fingerprint.PersonRef);
                    Finger fp = null;
                    // A positive id is looked up in the database first and then in the context's
                    // local cache. The cache also holds new rows that have an id but are not yet
                    // saved.
                    if (fingerprint.ID > 0)
                    {
                        fp = _fingerprintModel.FingerPrints.FirstOrDefault(f => f.ID == fingerprint.ID);
                        if (fp == null)
                        {
                            fp =
                                _fingerprintModel.FingerPrints.Local.FirstOrDefault(
                                    f => f.ID == fingerprint.ID);
                        }
                    }
                    else
                    {
                        // Rows without a positive id are matched by finger number and person
                        // instead.
                        fp =
                            _fingerprintModel.FingerPrints.FirstOrDefault(
                                f =>
                                f.FingerNo == fingerprint.FingerNo &&
                                f.Person == fingerprint.Person);
                    }

                    if (fp != null)
                    {
                        // Removing a tracked entity marks it Deleted. An entity that was only
                        // Added is detached instead, so it is never inserted.
                        _fingerprintModel.FingerPrints.Remove(fp);
                    }


                }

                // The grid is rebound to the same list, and the Apply button is updated from the
                // new pending state.
                RefreshPcFingerPrintsCollectionViewer(false);
                btnApplyChanges.Enabled = Changed;
            }
            catch (Exception)
            {
                // On an exception the removal is tried again, and this path also removes each
                // handled row from _fingerprints.
                ClockControl.MustRefreshPcFingerPrintsCollectionViewrInFrmFingerManagment = true;
                RefreshPcFingerPrintsCollectionViewer(false);

                foreach (var fingerprint in PCfingerPrintCollectionViewer1.SelectedItems.Where(f => f.FingerNo >= 0).Select(f => f).ToList())
                {
                    Finger fp = null;
                    if (fingerprint.ID > 0)
                    {
                        fp = _fingerprintModel.FingerPrints.FirstOrDefault(f => f.ID == fingerprint.ID);
                        if (fp == null)
                        {
                            fp =
                                _fingerprintModel.FingerPrints.Local.FirstOrDefault(
                                    f => f.ID == fingerprint.ID);
                        }
                    }
                    else
                    {
                        fp =
                            _fingerprintModel.FingerPrints.FirstOrDefault(
                                f =>
                                f.FingerNo == fingerprint.FingerNo &&
                                f.Person == fingerprint.Person);
                    }

                    if (fp != null)
                    {
                        _fingerprintModel.FingerPrints.Remove(fp);
                    }

                    _fingerprints.Remove(fingerprint);


                }
            }
        }

        /// <summary>
        /// Selects every grid row and updates the count label.
        /// </summary>
        private void PcSelectAllButtonClick(object sender, EventArgs e)
        {
            PCfingerPrintCollectionViewer1.SelectAll();
            PCRecordCountLabel.Text = MainResource.SelectedRecordsCount + PCfingerPrintCollectionViewer1.SelectedItems.Count;
        }



        /// <summary>
        /// Adds the people picked in the dialog to the current grid selection. Rows already
        /// selected stay selected.
        /// </summary>
        private void GroupSelectionButtonClick(object sender, EventArgs e)
        {
            var assignClockToPersonListForm = new AssignClockToPersonListForm();
            if (assignClockToPersonListForm.ShowDialog() == DialogResult.OK)
            {
                PCfingerPrintCollectionViewer1.AddToSelection(
                    assignClockToPersonListForm.ClockPersonsCollectionViewer.SelectedItems);
                PCRecordCountLabel.Text = MainResource.SelectedRecordsCount + PCfingerPrintCollectionViewer1.SelectedItems.Count;
            }
        }

        /// <summary>
        /// Runs when a clock tab is dropped. All of this form's ownership claims are cleared, and
        /// then each clock still open in a tab is claimed again.
        /// </summary>
        private void ClockManagerControlTabClosed(object sender, EventArgs e)
        {
            ClockOwnerList.ResetAll(OwnerType.ManagementForm);
            // The control at index 2 of clockManagerControl is expected to be its tab control.
            // Each tab holds a ClockControl as its first child.
            foreach (TabPage tab in ((TabControl)clockManagerControl.Controls[2]).TabPages)
            {
                ClockOwnerList.SetClock(((ClockControl)tab.Controls[0]).ClockSetting.ID, OwnerType.ManagementForm);
            }
            // The copy buttons are turned off once no clock tab is left.
            if (clockManagerControl.ClocksCount == 0)
            {
                btnDownloadClock.Enabled = false;
                btnUploadClock.Enabled = false;
            }
        }

        /// <summary>
        /// Prepares the card-number panel for the one selected person. It checks that there are no
        /// pending edits, exactly one selected row, no open clocks and at most five fingerprints.
        /// Then it lists the person's active clocks as checkboxes and shows the panel.
        /// </summary>
        private void ChangeCardNumberButtonClick(object sender, EventArgs e)
        {
            // An enabled Apply button means unsaved edits, so the change is refused until they are
            // saved.
            if (btnApplyChanges.Enabled)
            {
                BRIRARIAMessageBoxOk.Show(MainResource.SaveChangesFirst, MainResource.Alert, MessageBoxButtons.OK);
                return;
            }
            try
            {
                ClocksListFlowLayoutPanel.Controls.Clear();
                // Exactly one row must be selected and every clock tab must be closed. Otherwise a
                // message is shown and nothing changes.
                if (PCfingerPrintCollectionViewer1.SelectedItems.Count != 1 || clockManagerControl.ClocksCount != 0)
                {
                    BRIRARIAMessageBoxOk.Show(MainResource.Select1recordandCloseAllClocks, MainResource.Alert, MessageBoxButtons.OK);
                    return;
                }
                if (PCfingerPrintCollectionViewer1.SelectedItems[0].PersonRef != null)
                {
                    // A person with more than five fingerprints is rejected.
                    if(PCfingerPrintCollectionViewer1.SelectedItems[0].PersonRef.FingerPrints.Count > 5)
                    {
                        BRIRARIAMessageBoxOk.Show(MainResource.PersonHaveMoreThan, MainResource.Alert, MessageBoxButtons.OK);
                       
                        return;
                    }
                    if (BRIRARIAMessageBoxYesNo.Show(MainResource.ChangeCardNumberNotification, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                    var cardNumber = PCfingerPrintCollectionViewer1.SelectedItems[0].Person;
                    // If any person with this Perno has clock assignments, an untagged "All"
                    // checkbox is added first. It is recognised later because its Tag is null.
                    if((_fingerprintModel.People as DbQuery<Person>).Include("ClockSettings").Where(p => p.Perno.Equals(cardNumber)).ToList().Any(t => t.ClockSettings.Count > 0))
                    {
                        var ch = new CheckBox { Checked = false, Text = MainResource.All};
                        ch.CheckedChanged += ChechBoxCheckedChanged;
                        ClocksListFlowLayoutPanel.Controls.Add(ch);
                        btnDownloadClock.Enabled = true;
                        btnUploadClock.Enabled = true;
                    }
                    
                    // Adds one checkbox per active clock assigned to the person, with the clock ID
                    // stored in Tag.
                    foreach (var item in PCfingerPrintCollectionViewer1.SelectedItems[0].PersonRef.ClockSettings)
                    {
                        if (item.IsActive)
                        {
                            var ch = new CheckBox { Checked = false, Tag = item.ID, Text = item.Name };
                            ClocksListFlowLayoutPanel.Controls.Add(ch);
                        }
                    }
                    // Fewer than two checkboxes means no active clock, because the "All" box
                    // appears whenever the person has any clock. Example: one inactive clock gives
                    // only the "All" box, so the message is shown and the panel stays hidden.
                    if (ClocksListFlowLayoutPanel.Controls.Count < 2)
                    {
                        BRIRARIAMessageBoxOk.Show(MainResource.NoActiveClockAssigned, MainResource.Alert, MessageBoxButtons.OK);
                        return;
                    }
                    // The current Perno is stored as the old card number. It is read back later
                    // with long.Parse, so invariant formatting is used.
                    OldCardNumberLabel.Text = PCfingerPrintCollectionViewer1.SelectedItems[0].PersonRef.Perno.ToString(CultureInfo.InvariantCulture);
                    ApplyChangeCardNumberButton.Enabled = ClocksListFlowLayoutPanel.Controls.Count != 0;
                    NewCardNumberTextBox.Text = string.Empty;
                    ChangeCardNumberTableLayoutPanel.Visible = true;
                    splitContainerPcClock.Panel1.Enabled = false;
                }
                else
                {
                    BRIRARIAMessageBoxOk.Show(MainResource.CanNotChengeCardNumber, MainResource.Alert, MessageBoxButtons.OK);
                }
            }
            catch (Exception)
            {
                BRIRARIAMessageBoxOk.Show(MainResource.ErrorInApplicationPleaseCloseTheForm, MainResource.Alert, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Handler for the "All" checkbox: every checkbox in the list, itself included, gets its
        /// state. A CheckBox raises CheckedChanged only when the value actually changes, so this
        /// does not loop.
        /// </summary>
        private void ChechBoxCheckedChanged(object sender, EventArgs e)
        {
            var ch = sender as CheckBox;
            if (ch == null)
            {
                return;
            }
            var c = ch.Checked;
            // The loop assumes the flow panel holds only checkboxes.
            foreach (CheckBox item in ClocksListFlowLayoutPanel.Controls)
            {
                item.Checked = c;
            }
        }

        /// <summary>
        /// Closes the panel without changes and unlocks the left side.
        /// </summary>
        private void CancelChangeCardNumberButtonClick(object sender, EventArgs e)
        {
            ChangeCardNumberTableLayoutPanel.Visible = false;
            splitContainerPcClock.Panel1.Enabled = true;
        }

        /// <summary>
        /// Changes the selected person's number in two places. First, each ticked, claimable clock
        /// is opened and told to move the fingerprints from the old number to the new one. Then the
        /// database person is replaced by a copy with the new Perno.
        /// </summary>
        private void ApplyChangeCardNumberButtonClick(object sender, EventArgs e)
        {
            ChangeCardNumberButton.Enabled = false;
            // The Change Card Number button has already been disabled at this point, before the
            // inputs are checked.
            if (!CheckInputs())
            {
                return;
            }
            var cashcardNum = PCfingerPrintCollectionViewer1.SelectedItems[0].Person;
            if (cashcardNum != null)
            {
                var cardNum = (int)cashcardNum.Value;
                // All of this person's rows are selected, so every one of their fingerprints is
                // moved.
                PCfingerPrintCollectionViewer1.SelectPerson(cardNum);
                // Only checkboxes with a Tag are used, so the "All" box is skipped.
                foreach (CheckBox checkBox in from control in ClocksListFlowLayoutPanel.Controls.Cast<object>()
                                              select control as CheckBox
                                              into checkBox
                                              where checkBox.Tag != null
                                              select checkBox)
                {
                    if (checkBox.Checked)
                    {
                        
                        // A clock held by another owner is skipped with a busy message.
                        if (!ClockOwnerList.SetClock((int)(checkBox.Tag), OwnerType.ManagementForm))
                        {
                            BRIRARIAMessageBoxOk.Show(checkBox.Text + Environment.NewLine + MainResource.ClockIsBusy, MainResource.Alert, MessageBoxButtons.OK);
                        }
                        else
                        {
                            var clockSetting =
                                _fingerprintModel.ClockSettings.Where(q => q.ID == (int)checkBox.Tag).FirstOrDefault();
                            if (clockSetting != null)
                            {
                                var clock = clockManagerControl.AddClock(clockSetting, _fingerprintModel, _fingerprints);
                                var fPs = PCfingerPrintCollectionViewer1.SelectedItems.Select(fp => fp).ToList();
                                foreach (var item in fPs)
                                {
                                    // The input passed CheckInputs, so it fits an int. long.Parse
                                    // accepts the same text, including leading and trailing
                                    // spaces, so it cannot fail here.
                                    item.Person = long.Parse(NewCardNumberTextBox.Text);
                                }
                                // The clock receives the old number together with the rows, which
                                // already carry the new number.
                                clock.ChangeCardNumber(long.Parse(OldCardNumberLabel.Text), fPs);
                            }
                        }
                    }
                }
                // If no clock was opened, the user can stop here with the panel still open, or go
                // on and change only the database.
                if (clockManagerControl.ClocksCount != 0)
                {
                    ChangeCardNumberTableLayoutPanel.Visible = false;
                    splitContainerPcClock.Panel1.Enabled = true;
                }
                else
                {
                    if (BRIRARIAMessageBoxYesNo.Show(MainResource.NoClockSelected, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }

                // The stored person is looked up by the old Perno. If it is missing, the database
                // is left unchanged and only the panel closes.
                var card = PCfingerPrintCollectionViewer1.SelectedItems[0].PersonRef.Perno;
                var query = _fingerprintModel.People.Where(q => q.Perno == card).FirstOrDefault();
                if (query != null)
                {
                    var fPList = _fingerprintModel.FingerPrints.Where(q => q.PersonRef.Perno == query.Perno).ToList();
                    // A new Person is created with the new Perno, copying names, description and
                    // clock assignments. Every fingerprint is then repointed to it.
                    var n = new Person { Perno = long.Parse(NewCardNumberTextBox.Text), FirstName = query.FirstName, LastName = query.LastName, Description = query.Description };
                    foreach (var t in query.ClockSettings)
                    {
                        n.ClockSettings.Add(t);
                    }

                    foreach (var fP in fPList)
                    {
                        fP.PersonRef = n;
                        fP.Person = n.Perno;
                    }
                    // The old person's clock links are cleared before it is removed, so its
                    // assignments are not deleted with it. SaveChanges then writes the new person,
                    // the moved fingerprints and the removal together.
                    query.ClockSettings.Clear();
                    _fingerprintModel.People.Remove(query);
                    _fingerprintModel.SaveChanges();
                }
            }
            ChangeCardNumberTableLayoutPanel.Visible = false;
            splitContainerPcClock.Panel1.Enabled = true;
        }

        /// <summary>
        /// Checks the new card number: it must be non-blank, a valid int after trimming, and not
        /// used by any stored person. For example, "12a" fails the int check, and " 123 " passes if
        /// 123 is free.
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
            // The duplicate check queries the database, so a person that is only added in the
            // context and not yet saved is not found.
            if (_fingerprintModel.People.Any(item => item.Perno == newCardNumber))
            {
                MessageBox.Show(MainResource.DuplicateCardNumber);
                return false;
            }
            return true;
        }

        private void tableLayoutPanelTools_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Sets every Person and fingerprint entry still marked Added to Unchanged. Those entries
        /// are then no longer inserted, and Changed does not count them.
        /// </summary>
        private void UndoUnNeededEntityChanges()
        {
            foreach (var entry in _fingerprintModel.ChangeTracker.Entries<Person>().Where(entry => entry.State == EntityState.Added))
            {
                try
                {
                    var x = entry.Entity.Perno;
                    entry.State = EntityState.Unchanged;
                }
                catch (Exception)
                {
                }
            }
            // Unlike the loop above, this loop has no per-entry try, so a failure here goes back
            // to the caller.
            foreach (var entry in _fingerprintModel.ChangeTracker.Entries<Finger>().Where(entry => entry.State == EntityState.Added))
            {
                entry.State = EntityState.Unchanged;
            }
        }

        private void PCRecordCountLabel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by all four filter radio buttons. CheckedChanged fires for the button being
        /// cleared and for the one being set, so one switch reloads the grid twice.
        /// </summary>
        private void rbtnShowAll_CheckedChanged(object sender, EventArgs e)
        {
            ClockControl.MustRefreshPcFingerPrintsCollectionViewrInFrmFingerManagment = true;
            RefreshPcFingerPrintsCollectionViewer(true);
        }

        /// <summary>
        /// Runs UFMatcher.RotateTemplate over both templates of every stored fingerprint. The
        /// arrays are written back even when rotation fails. A text of failing ids is built, and
        /// everything is saved.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var errors = new List<string>();
            string user = "";
            foreach (var item in _fingerprintModel.FingerPrints)
            {
                byte[] t1 = item.Template.ToArray();
                var reverser = new UFMatcher();
                // Each template is copied with ToArray, and the copy is passed to RotateTemplate;
                // that same copy is what gets stored back.
                UFM_STATUS t1Result = reverser.RotateTemplate(t1, t1.Length);
                if (t1Result != UFM_STATUS.UFM_OK)
                {
                    errors.Add(string.Format("id={0} TEMPLAT error:{1}", item.ID, t1Result));
                }
                byte[] t2 = item.Template2.ToArray();
                UFM_STATUS t2Result = reverser.RotateTemplate(t2, t2.Length);
                if (t2Result != UFM_STATUS.UFM_OK)
                {
                    errors.Add(string.Format("id={0} TEMPLAT2 error:{1}", item.ID, t2Result));
                }
                item.Template = t1;
                item.Template2 = t2;
                // Worked case: id 12 with only Template2 failing adds a newline, then "User id=12,
                // Template2 error, ".
                if (t1Result != UFM_STATUS.UFM_OK || t2Result != UFM_STATUS.UFM_OK)
                {
                    user += Environment.NewLine + string.Format("User id={0}, ", item.ID);
                }
                if (t1Result != UFM_STATUS.UFM_OK)
                {
                    user += "Template1 error, ";
                }
                if (t2Result != UFM_STATUS.UFM_OK)
                {
                    user += "Template2 error, ";
                }
            }
            
            try
            {
                // A failure to write the error text to the file is ignored, and the save below
                // still runs.
                File.WriteAllText(@"e:\e.txt", user);
            }
            catch (Exception)
            {
                // Ignored
            }
            // Saves the rewritten templates of every fingerprint that was loaded in the loop.
            _fingerprintModel.SaveChanges();
        }

       
    }
}
