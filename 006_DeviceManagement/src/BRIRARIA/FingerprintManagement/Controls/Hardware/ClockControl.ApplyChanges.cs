/*
 * Code-behind for a fingerprint clock control that searches, loads, deletes and copies fingerprint
 * templates between a clock device and the PC on a shared BackgroundWorker. ApplyChanges attaches
 * the apply handlers and starts the worker. DoApplyingChanges counts the pending kinds of work and
 * runs one step per kind. Each step takes the first kind that still has work: loading, then
 * deleting, then copying to the PC, then copying to the device. The pending lists, flags and
 * status messages are shared fields that the worker sets and the progress and completed handlers
 * read, and the lock guards the template load queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.Controls;
using BRIRARIA.FingerDataAccess.DeviceException;
using BrirariaClocks;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region Load User Templates

        /// <summary>
        /// Runs when template loading finishes and detaches the three load handlers first, because
        /// the same backgroundWorker is used again by ApplyChanges with other handlers and stale
        /// ones would fire as well.
        /// </summary>
        private void DoLoadUserTemplatesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            backgroundWorker.DoWork -= DoLoadUserTemplates;
            backgroundWorker.ProgressChanged -= DoLoadUserTemplatesProgressChanged;
            backgroundWorker.RunWorkerCompleted -= DoLoadUserTemplatesCompleted;
            _fingersLoaded = true;
            // The progress bar is reset through Invoke when called off the UI thread; the status
            // label and buttons below are set directly.
            if (InvokeRequired)
                Invoke(new MethodInvoker(() => { progressBar.Value = 0; }));
            else
                progressBar.Value = 0;
            lblStatusMsg.Text = MainResource.AllTemplatesLoaded;
            // Apply and both delete buttons need at least one fingerprint in the list; Cancel
            // follows the Changed flag.
            UpdateControlButtonsAbility(enableApply: _fingerprints.Any(), enableDeleteSelected: _fingerprints.Any(),
                enableDeleteAll: _fingerprints.Any(), enableCancel: Changed);
        }

        private void DevicefingerPrintCollectionViewerSelectionChanged(object sender, EventArgs e)
        {
            // The label is updated only for a non-empty selection, so clearing the selection
            // leaves the previous count on screen.
            if (sensorFingerprintCollectionViewer1.SelectedItems.Count != 0)
                DeviceRecordCountLabel.Text = string.Format("{0}{1}", MainResource.SelectedRecordsCount,
                    sensorFingerprintCollectionViewer1.SelectedItems.Count);
        }

        private void DeviceSelectAllButtonClick(object sender, EventArgs e)
        {
            sensorFingerprintCollectionViewer1.SelectAll();
        }

        /// <summary>
        ///     Find Box
        /// </summary>
        private void DeviceFindComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which does nothing for an empty box, so
            // switching the field never starts a search.
            DeviceFindTextBox.Text = string.Empty;
            switch (DeviceFindComboBox.SelectedIndex)
            {
                case 0: // Finger Id
                    // In a MaskedTextBox each 0 is a required digit, so the finger id search
                    // accepts up to ten digits.
                    DeviceFindTextBox.Mask = "0000000000";
                    DeviceFindTextBox.Focus();
                    DeviceFindTextBox.SelectAll();
                    break;
                case 1: // Name
                    // An empty mask turns the box back into free text for name searches.
                    DeviceFindTextBox.Mask = string.Empty;
                    DeviceFindTextBox.Focus();
                    break;
            }
        }

        private void DeviceFindTextBoxTextChanged(object sender, EventArgs e)
        {
            // Index 0 searches the CardNumber column and index 1 the Person column; any other
            // index does nothing.
            switch (DeviceFindComboBox.SelectedIndex)
            {
                case 0: // Finger Id
                    if (DeviceFindTextBox.Text != string.Empty)
                        sensorFingerprintCollectionViewer1.Find("CardNumber", DeviceFindTextBox.Text);
                    break;
                case 1: // Name
                    if (DeviceFindTextBox.Text != string.Empty)
                        sensorFingerprintCollectionViewer1.Find("Person",
                            DeviceFindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"));
                    break;
            }
        }

        private void DeviceNextButtonClick(object sender, EventArgs e)
        {
            // Same search as TextChanged, run again with the current text when the Next button is
            // pressed.
            switch (DeviceFindComboBox.SelectedIndex)
            {
                case 0: // Finger Id
                    if (DeviceFindTextBox.Text != string.Empty)
                        sensorFingerprintCollectionViewer1.Find("CardNumber", DeviceFindTextBox.Text);
                    break;
                case 1: // Name
                    if (DeviceFindTextBox.Text != string.Empty)
                        sensorFingerprintCollectionViewer1.Find("Person",
                            DeviceFindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"));
                    break;
            }
        }

        #endregion

        #region My Area

        /// <summary>
        ///     This function sets the state of all buttons of the Clock control.
        ///     ["Clock" included ApplyChanges, Delete All and Delete {Delete Is Deleting Fingerprint From
        ///     That User} buttons}, of sensor fingerprint RecordControl and operation buttons of device] in order to prevent user
        ///     from
        ///     applying changes in the biotime fingerprint class and the clock control at the same time
        /// </summary>
        /// <param name="inApplyChnagesState"></param>
        private void SetClockButtonsState(bool inApplyChnagesState)
        {
            // Passing true disables Apply and the selection and delete buttons and enables only
            // Stop; passing false enables Apply and enables the other three only if the list holds
            // fingerprints.
            DeviceApplyButton.Enabled = !inApplyChnagesState;
            DeviceSelectAllButton.Enabled = !inApplyChnagesState && _fingerprints.Any();
            DeviceDeleteButton.Enabled = !inApplyChnagesState && _fingerprints.Any();
            DeleteAllButton.Enabled = !inApplyChnagesState && _fingerprints.Any();
            StopButton.Enabled = inApplyChnagesState;
        }

        private void DeviceApplyButtonClick(object sender, EventArgs e)
        {
            ApplyChanges();
        }

        public void ApplyChanges()
        {
            // Called off the UI thread, the call is queued with BeginInvoke and returns at once,
            // so the buttons and labels below are only touched on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker) delegate { ApplyChanges(); });
                return;
            }
            SetClockButtonsState(true);
            lblStatusMsg.Text = MainResource.PreparingForApplyingChangesStr;

            CheckBackgroundWorker();
            PrepareForRunBackgroundWorker();
            // The handlers are attached on every call and DoApplyingChangesCompleted detaches
            // them, so each run needs one completed call before the next run, or the handlers pile
            // up.
            backgroundWorker.DoWork += DoApplyingChanges;
            backgroundWorker.ProgressChanged += DoApplyingChangesProgressChanged;
            backgroundWorker.RunWorkerCompleted += DoApplyingChangesCompleted;
            backgroundWorker.RunWorkerAsync();
        }

        private void UpdateStatusStrip()
        {
            // On a BioTime clock with a ZK4500 sensor, a failed count read restarts the sensor; on
            // other devices the failure is ignored and the labels keep their last text.
            if (ClockDevice.ClockType == ClockDeviceType.BioTime &&
                ClockDevice.SensorProtocolType == ProtocolType.ZK4500)
            {
                try
                {
                    lblEnrolled.Text = string.Format("{0} : {1}", MainResource.EnrolledStr,
                        ClockDevice.GetEnrolledFigerPrintTemplateCount());
                    lblAvailable.Text = string.Format("{0} : {1}", MainResource.AvailableStr,
                        ClockDevice.GetAvailableFingerPrintTemplatesCount());
                }
                catch (Exception)
                {
                    ClockDevice.Clock.Sensor.Restart();
                }
            }
            else
            {
                try
                {
                    lblEnrolled.Text = string.Format("{0} : {1}", MainResource.EnrolledStr,
                        ClockDevice.GetEnrolledFigerPrintTemplateCount());
                    lblAvailable.Text = string.Format("{0} : {1}", MainResource.AvailableStr,
                        ClockDevice.GetAvailableFingerPrintTemplatesCount());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///     Main method of ClockControl that handle applying changes.
        ///     This method should run within worker thread, Otherwise GUI
        ///     tread stop responding and also update UI componenets doesn't
        ///     work.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoApplyingChanges(object sender, DoWorkEventArgs e)
        {
            // Only a BackgroundWorker sender is accepted, because the steps below report progress
            // and check cancellation through it.
            var worker = sender as BackgroundWorker;
            if (worker == null)
                return;

            // stop occurring events
            Busy = true;

            try
            {
                // Set current thread UI culture
                Thread.CurrentThread.CurrentUICulture = _culture;
                // Cleared before the steps begin because GetUserTemplate and
                // DeleteAllUserTemplates retry only while this flag is false.
                _cancelPendingJobs = false;

                // calculate maximum steps
                _maxApplyingChangesSteps = 0;
                _fingerLimited.Clear();
                if (_mustLoadUserTemplates.Count(fp => fp.Necessity == LoadNecessity.Must) > 0)
                    _maxApplyingChangesSteps++;
                if (_mustDeleteFingerprints.Count > 0 || _deleteAllFingerprints)
                    _maxApplyingChangesSteps++;
                if (_mustCopy2PcFingerprints.Count > 0)
                    _maxApplyingChangesSteps++;
                if (_mustCopy2DeviceFingerprints.Count > 0)
                    _maxApplyingChangesSteps++;
                // Do all steps
                for (_currentApplyingChangesStep = 1;
                    _currentApplyingChangesStep <= _maxApplyingChangesSteps;
                    _currentApplyingChangesStep++)
                {
                    // Each pass chooses its task from the lists themselves, not from the step
                    // number, so each task must empty its list or flag for the next pass to move
                    // on.
                    DoCurrentStepApplyChangeTask(worker, e);
                    // A cancelled step returns here; finally still clears Busy, but
                    // UpdateStatusStrip is skipped.
                    if (e.Cancel)
                        return;
                }
            }
            catch (ElectricityAdapterIsNotConnectedException existsException)
            {
                _bkWorkerErrorMsg = existsException.Message;
                ShowMessage(string.Format("{0}", _bkWorkerErrorMsg),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            catch (Exception exc)
            {
                _bkWorkerErrorMsg = exc.Message;
                // For errors other than a missing power adapter, ReconnectClick is attached to the
                // OK button before the message, so closing the message starts a reconnect.
                btnOk.Click += ReconnectClick;
                ShowMessage(string.Format("{0}\r\n{1}", _bkWorkerErrorMsg, MainResource.ReconnectingStr),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                Busy = false;
            }
            // The enrolled and available counts are read again after a run that was not cancelled.
            UpdateStatusStrip();
        }

        private void DoCurrentStepApplyChangeTask(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // continue loading fingerprint templates
            if (_mustLoadUserTemplates.Count(fp => fp.Necessity == LoadNecessity.Must) > 0)
            {
                _bkWorkerCurrentStateMsg = MainResource.ReadingFingerprintsStr;
                // A progress value of -1 only passes the new state message to the progress
                // handler; no count is reported.
                worker.ReportProgress(-1);
                LoadUserTemplates(worker, e, true);
            }
            // continue deleting fingerprints
            else if (_mustDeleteFingerprints.Count > 0 || _deleteAllFingerprints)
            {
                _bkWorkerCurrentStateMsg = MainResource.DeletingFingerprintsStr;
                worker.ReportProgress(-1);
                // A BioTime clock goes to the full wipe only when delete all is set and the sensor
                // is ZK4500 or ZK8000; every other BioTime case, delete all included, goes to
                // DeleteUserStShine.
                if (ClockDevice.ClockType.Equals(ClockDeviceType.BioTime))
                {
                    if ((ClockDevice.SensorProtocolType == ProtocolType.ZK4500 && _deleteAllFingerprints) ||
                        (ClockDevice.SensorProtocolType == ProtocolType.ZK8000 && _deleteAllFingerprints))
                        DeleteAllUserTemplates(worker, e);
                    else
                        DeleteUserStShine(worker, e);
                }
                else
                {
                    // Other clocks choose between the full wipe and deleting the selected
                    // templates.
                    if (_deleteAllFingerprints)
                        DeleteAllUserTemplates(worker, e);
                    else
                        DeleteUserTemplates(worker, e);
                }
            }
            // continue processing copy to disk
            else if (_mustCopy2PcFingerprints.Count > 0)
            {
                _bkWorkerCurrentStateMsg = MainResource.CopyUserTemplatesToPcStr;
                worker.ReportProgress(-1);
                CopyUserTemplatesToPc(worker, e);
            }
            // finally do processing copy to device
            else
            {
                _bkWorkerCurrentStateMsg = MainResource.CopyUserTemplatesToDeviceStr;
                worker.ReportProgress(-1);
                CopyUserTemplatesToDevice(worker, e);
            }
        }

        /// <summary>
        /// Deletes fingerprints on BioTime clocks: each entry is grouped by user, users and
        /// templates are removed in sensor mode, and then the user records are removed after sensor
        /// mode is left.
        /// </summary>
        private void DeleteUserStShine(BackgroundWorker worker, DoWorkEventArgs e)
        {
            var progressBarIndex = 0;
            var userIds = new List<long>();
            List<int> templateIndexes = new List<int>();
            // With delete all set, the whole fingerprint list is copied into the delete list so
            // that both cases use the same per-user path.
            if (_deleteAllFingerprints)
            {
                _mustDeleteFingerprints.Clear();
                foreach (var item in _fingerprints)
                {
                    _mustDeleteFingerprints.Add(item);
                }
            }
            {
                // userIds and templateIndexes are parallel lists that hold each distinct user once
                // along with a template count. For example, one user with entries of FingerNo 3, 5
                // and 7 gives 1, 2, then 3; a user with one entry of FingerNo -1 gives 0.
                foreach (var sensorFingerprint in _mustDeleteFingerprints)
                {
                    // The sensor user id is used only in finger-and-card mode when it is positive;
                    // otherwise the person id identifies the user.
                    long uid = sensorFingerprint.SensorUserID > 0 && _IsShineFingerAndCardMode ? sensorFingerprint.SensorUserID : sensorFingerprint.PersonID;
                    if (!userIds.Contains(uid))
                    {
                        userIds.Add(uid);

                        // Add To Delete List
                        if (sensorFingerprint.FingerNo != -1)
                        {
                            templateIndexes.Add(1);
                        }
                        else
                        {
                            templateIndexes.Add(0);
                        }

                    }
                    else
                    {
                        var index = userIds.FindIndex(a => a == uid);
                        templateIndexes[index] += 1;
                    }
                }

                // The AS808 path removes each user together with its templates in one call, while
                // the ZK path below removes templates one at a time.
                if (ClockDevice.SensorProtocolType == ProtocolType.AS808)
                {
                    var r = ClockDevice.GoToConnectToSensorModeStShine(true);
                    if (!r)
                    {
                        ClockDevice.GoToConnectToSensorModeStShine(true);
                    }

                    // lets connect and report progress using this flag

                    Invoke(new MethodInvoker(delegate
                    {
                        progressBar.Minimum = 0;
                        // Each user can advance the bar up to three times, so the maximum is
                        // three steps per user.
                        progressBar.Maximum = userIds.Count * 3;
                        progressBar.Value = 0;
                    }));

                    // Users with a count of 0 have no template to remove on the sensor and are
                    // skipped here, but they still get their user info deleted in the next loop.
                    foreach (var userId in userIds)
                    {
                        var index = userIds.FindIndex(a => a == userId);
                        if (templateIndexes[index] > 0)
                        {
                            // The bar advances once before each delete and once more only when the
                            // device reports success.
                            Invoke(new MethodInvoker(() => { progressBar.Value += 1; }));

                            bool retVal = ClockDevice.DeleteUserAndTemplatesStShine(userId);
                            if (retVal)
                                Invoke(new MethodInvoker(delegate { progressBar.Value += 1; }));

                            if (worker.CancellationPending)
                            {
                                _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                                e.Cancel = true;
                                break;
                            }

                        }

                    }

                    // Sensor mode is left before DeleteUsersInfo runs, and that call gets the
                    // template count collected above for each user.
                    ClockDevice.GoToConnectToSensorModeStShine(false);
                    foreach (var userId in userIds)
                    {
                        var userIdIndex = userIds.FindIndex(a => a == userId);
                        Invoke(new MethodInvoker(delegate { progressBar.Value += 1; }));
                        if (ClockDevice.DeleteUsersInfo(userId, (int)templateIndexes[userIdIndex]))
                            Invoke(new MethodInvoker(delegate { progressBar.Value = 0; }));



                        if (worker.CancellationPending)
                        {
                            _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                            e.Cancel = true;
                            break;
                        }
                    }
                }
                else if (ClockDevice.SensorProtocolType == ProtocolType.ZK4500 || ClockDevice.SensorProtocolType == ProtocolType.ZK8000)
                {
                    ClockDevice.GoToConnectToSensorModeStShine(true);
                    Invoke(new MethodInvoker(delegate { progressBar.Value = 0; }));
                    // Only entries with a finger number have a sensor template, so entries of
                    // FingerNo -1 are passed over.
                    foreach (var sensorFingerprint in _mustDeleteFingerprints)
                    {
                        if (sensorFingerprint.FingerNo != -1)
                        {
                            Invoke(new MethodInvoker(() => { progressBar.Value += 1; }));

                            bool r = ClockDevice.DeleteTemplateStShineZk(sensorFingerprint);
                            if (r)
                                Invoke(new MethodInvoker(delegate { progressBar.Value += 1; }));
                            if (worker.CancellationPending)
                            {
                                _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                                e.Cancel = true;
                                break;
                            }
                        }
                    }

                    foreach (var userId in userIds)
                    {
                        // A sensor user is deleted only when no fingerprint left in the list
                        // belongs to that person id.
                        if (_fingerprints.All(fp => fp.PersonID != userId))
                        {
                            if (worker.CancellationPending)
                            {
                                _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                                e.Cancel = true;
                                break;
                            }
                            ClockDevice.DeleteSensorUsers(userId);
                        }
                    }
                    ClockDevice.GoToConnectToSensorModeStShine(false);

                    foreach (var userId in userIds)
                    {
                        var userIdIndex = userIds.FindIndex(a => a == userId);
                        // A user is passed over when the list still has fingerprints for that
                        // person and no entry in the list is a card finger.
                        if (!_fingerprints.All(fp => fp.PersonID != userId) &&
                            !_fingerprints.Any(fp => fp.IsCardFinger))
                            continue;

                        if (worker.CancellationPending)
                        {

                            _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                            e.Cancel = true;
                            break;
                        }

                        bool retValU = ClockDevice.DeleteUsersInfo(userId, (int)templateIndexes[userIdIndex]);
                        if (retValU)
                            Invoke(new MethodInvoker(delegate { progressBar.Value = 0; }));

                    }
                }
                // The delete flag and list are reset so the next pass of the step loop in
                // DoApplyingChanges goes on to the copy tasks.
                Busy = false;
                _deleteAllFingerprints = false;
                _mustDeleteFingerprints.Clear();

            }

        }

        /// <summary>
        ///     Load user templates from device
        ///     Completing the template area in the sensor fingerprint RecordDataGridView control by loading Templates
        ///     from device.
        /// </summary>
        private void LoadUserTemplates(BackgroundWorker worker, DoWorkEventArgs e, bool workInApplyChangesMode)
        {
            // in normal stage, report progress after each 10 percent of loading templates
            var progress = 0;
            // In apply mode the progress maximum is the number of Must tasks, and only those tasks
            // are taken; otherwise every queued task is loaded in priority order.
            if (workInApplyChangesMode)
                _progressBarMaxValue =
                    _mustLoadUserTemplates.Count(fpt => fpt.Necessity == LoadNecessity.Must);
            while (true)
            {
                FingerprintLoadTask fingerprintLoadTask;
                // The queue is read and changed only under this lock; the slow device read below
                // runs outside it.
                lock (_mustLoadUserTemplatesLock)
                {
                    // if _mustLoadUserTemplates has now items,  we must stop continuing
                    if (workInApplyChangesMode)
                    {
                        if (_mustLoadUserTemplates.Count(fpt => fpt.Necessity == LoadNecessity.Must) == 0)
                            return;
                    }
                    else if (_mustLoadUserTemplates.Count == 0)
                        return;

                    // pick up on item from the _mustLoadUserTemplates in order to load it
                    fingerprintLoadTask = GetNextItemFromMustLoadUserTemplatesList(workInApplyChangesMode);

                    // we must stop continuing when fingerprintLoadTask has null reference
                    if (fingerprintLoadTask == null)
                    {
                        return;
                    }

                    // check for loaded this fingerprint before?
                    if (fingerprintLoadTask.Fingerprint.Template != null)
                    {
                        // A template that is already loaded is dropped from the queue, and the
                        // loop goes on without reading the device or checking for cancellation.
                        _mustLoadUserTemplates.Remove(fingerprintLoadTask);
                        continue;
                    }
                }

                try
                {
                    // have this user no permanent finger?
                    if (fingerprintLoadTask.Fingerprint.FingerNo == -1)
                    {
                        // A FingerNo of -1 means the user has no stored finger, so no template is
                        // read for that entry.
                        fingerprintLoadTask.Fingerprint.Template = null;
                    }
                    else
                    {
                        // we haven't got loaded this fingerprint yet, let's load it from clock
                        fingerprintLoadTask.Fingerprint.Template = GetUserTemplate(
                            fingerprintLoadTask.Fingerprint.PersonID,
                            (fingerprintLoadTask.Fingerprint.FingerIndex != null)
                                ? (int)fingerprintLoadTask.Fingerprint.FingerIndex
                                : 0);
                        if (fingerprintLoadTask.Fingerprint.Template == null)
                        {
                            // A missing template costs a 10 ms pause before the next task, so the
                            // device is not polled in a tight loop.
                            Thread.Sleep(10);
                        }
                        // set finger no in biotime database if it hadn't been set before
                        if (fingerprintLoadTask.Fingerprint.Person != null
                            && fingerprintLoadTask.Fingerprint.Person.FingerPrints != null)
                        {
                            // The finger number is copied from the first of the person's
                            // fingerprints that has the same finger index.
                            foreach (var fingerPrint in
                                fingerprintLoadTask.Fingerprint.Person.FingerPrints.Where(
                                    fingerPrint =>
                                        fingerPrint.FingerIndex ==
                                        (fingerprintLoadTask.Fingerprint.FingerIndex)))
                            {
                                fingerprintLoadTask.Fingerprint.FingerNo = fingerPrint.FingerNo;
                                break;
                            }
                        }
                    }
                    lock (_mustLoadUserTemplatesLock)
                    {
                        try
                        {
                            // The loaded template is also copied to the matching help-list entry,
                            // matched by finger index and person id; if no entry matches, the
                            // exception is ignored and the task is still removed from the queue.
                            var fin = _fingerprintsHelpList.FirstOrDefault(
                                    fp =>
                                        (fp.FingerIndex != null &&
                                         (fingerprintLoadTask.Fingerprint.FingerIndex == fp.FingerIndex)) &&
                                        fp.PersonID == fingerprintLoadTask.Fingerprint.PersonID);
                            fin.Template = fingerprintLoadTask.Fingerprint.Template;
                        }
                        catch (Exception)
                        {
                        }
                        _mustLoadUserTemplates.Remove(fingerprintLoadTask);
                    }

                    // report work done progress
                    if (workInApplyChangesMode)
                    {
                        // Only apply mode counts progress and sets the reading message with person
                        // id and finger index; in the other mode progress stays 0 and the bar is
                        // moved directly.
                        progress++;
                        _bkWorkerCurrentStateSubMsg = string.Format("{0} {1}-{2} ", MainResource.ReadingStr,
                            fingerprintLoadTask.Fingerprint.PersonID,
                            fingerprintLoadTask.Fingerprint.FingerIndex);
                    }
                    else
                    {
                        // Update Progress         
                        if ((_fingerprints.Count - _mustLoadUserTemplates.Count) % Math.Max(1, _fingerprints.Count / 10) == 0)
                            if (progressBar.Value < progressBar.Maximum)
                                Invoke(new MethodInvoker(() => { progressBar.Value += 1; }));
                    }

                    // Invalidate current undeleted item
                    _invalidateRowIndex = _fingerprints.IndexOf(fingerprintLoadTask.Fingerprint);

                    // Update UI
                    worker.ReportProgress(progress);
                }
                catch (Exception exc)
                {
                    // ReconnectClick is detached here, so a read error only shows its message and
                    // cancels; the run is marked as a device error.
                    btnOk.Click -= ReconnectClick;
                    ShowMessage(exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _bkWorkerErrorMsg = MainResource.ErrorInReadUserTemplateStr;
                    _isDeviceIoError = true;
                    e.Cancel = true;
                    return;
                }

                // The loop is left only through a return or through this cancellation check, so
                // the lines after the loop always record a cancellation.
                if (worker.CancellationPending)
                    break;
            }

            _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
            e.Cancel = true;
        }

        /// <summary>
        /// Returns the first task of the highest necessity in the order Must, WishPriorityHigh,
        /// WishPriorityNormal, WishPriorityLow, or null when nothing matches. With
        /// onlyMustLoadNecessity set, only Must tasks count. Callers hold the load lock.
        /// </summary>
        private FingerprintLoadTask GetNextItemFromMustLoadUserTemplatesList(bool onlyMustLoadNecessity)
        {
            var ret = _mustLoadUserTemplates.FirstOrDefault(
                fpt => fpt.Necessity == LoadNecessity.Must);
            if (ret != null)
                return ret;
            if (onlyMustLoadNecessity)
                return null;
            ret = _mustLoadUserTemplates.FirstOrDefault(
                fpt => fpt.Necessity == LoadNecessity.WishPriorityHigh);
            if (ret != null)
                return ret;
            ret = _mustLoadUserTemplates.FirstOrDefault(
                fpt => fpt.Necessity == LoadNecessity.WishPriorityNormal);
            if (ret != null)
                return ret;
            return _mustLoadUserTemplates.FirstOrDefault(
                fpt => fpt.Necessity == LoadNecessity.WishPriorityLow);
        }

        private byte[] GetUserTemplate(long id, int templateIndex)
        {
            var counter = 0;
            // Retries while jobs are not cancelled. Each failure clears the device buffer, and the
            // failure that brings the counter to RetryCount is rethrown; with RetryCount 3, the
            // third failure reaches the caller.
            while (!_cancelPendingJobs)
            {
                try

                {
                    var template = ClockDevice.GetUserTemplate(id, templateIndex);
                    // Rotation is skipped for the ZK4500 sensor. Otherwise, when the device asks
                    // for it, the array is handed to the Suprema matcher with its length, and this
                    // same array is returned.
                    if (template != null && ClockDevice.SensorProtocolType != ProtocolType.ZK4500 &&
                        ClockDevice.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
                    {
                        var m = new Suprema.UFMatcher();
                        m.RotateTemplate(template, template.Length);
                    }
                    return template;
                }
                catch (Exception)
                {
                    counter++;
                    CleareBuffer();
                    if (counter == ClockDevice.RetryCount)
                        throw;
                }
            }
            // Reached only when _cancelPendingJobs is set, so a cancelled read ends in an
            // exception and never returns null.
            throw new InvalidOperationException();
        }

        #endregion

        #region Delete User Templates

        //==================================================
        private void DeleteAllUserTemplates(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Counts only general failures; a missing power adapter shows the reconnect message
            // and is retried without adding to the counter.
            int counter = 0;
            while (!_cancelPendingJobs)
            {
                try
                {
                    // delete all users similar to applying changes
                    ClockDevice.DeleteAllTemplate();
                    // it has done successfully, revert _deleteAllFingerprints  value to normal
                    _deleteAllFingerprints = false;

                    // by operation success, clear all fingerprints
                    if (InvokeRequired)
                        Invoke(new Action(() => { _fingerprints.Clear(); }));
                    else
                        _fingerprints.Clear();

                    // stop while on not exception
                    break;
                }
                catch (ElectricityAdapterIsNotConnectedException existsException)
                {
                    _bkWorkerErrorMsg = existsException.Message;
                    btnOk.Click += ReconnectClick;
                    ShowMessage(string.Format("{0}\r\n{1}", _bkWorkerErrorMsg, MainResource.ReconnectingStr),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                catch (Exception)
                {
                    counter++;
                    CleareBuffer();
                    // if work cannot continue, returns as void
                    if (counter == ClockDevice.RetryCount)
                    {
                        _bkWorkerErrorMsg = MainResource.ErrorInDeletingUserTemplateStr;

                        // flags that error has occurred
                        _isDeviceIoError = true;
                        // Once the retries run out, the run is marked as a device error and the
                        // templates are marked for reloading, since the state of the device is
                        // then unknown.
                        _mustLoadTemplates = true;
                        e.Cancel = true;
                        return;
                    }
                }

                // Cancellation is checked only after a failed attempt, because a successful wipe
                // has already left the loop.
                if (worker.CancellationPending)
                {
                    _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                    e.Cancel = true;
                    return;
                }
            }
        }
        #endregion
    }
}
