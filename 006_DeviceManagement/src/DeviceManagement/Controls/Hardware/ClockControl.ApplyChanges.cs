/*
 * Connects a form control to an attendance clock, loads the clock's fingerprint templates in the
 * background, records the user's copy and delete edits, and writes them to the device in ordered
 * steps. One BackgroundWorker serves every job. Each job attaches its DoWork, ProgressChanged and
 * RunWorkerCompleted handlers before RunWorkerAsync, and its completion handler detaches them
 * again. Template reads go into _mustLoadUserTemplates under _mustLoadUserTemplatesLock and are
 * taken in necessity order. UI handlers fill the pending lists and the _deleteAllFingerprints
 * flag, and the apply steps on the worker thread consume them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;
using Suprema;

namespace DeviceManagement.Controls.Hardware
{
    /// <summary>
    /// کنترل مخصوص ارتباط با ساعت حضور و غیاب
    /// </summary>
    public partial class ClockControl : UserControl
    {
        #region Event Handlers

        /// <summary>
        /// Runs on the UI thread when the connect job ends. It clears the status and progress,
        /// detaches the connect handlers, and publishes _clockState. It then stops if _mustClose is
        /// set. Otherwise an empty error message starts template loading. An error instead hooks
        /// ReconnectClick to btnOk, so dismissing the message retries the connection.
        /// </summary>
        private void DoConnectAndPrepareClockCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblStatusMsg.Text = string.Empty;
            progressBar.Value = 0;
            // Handlers left attached would run again on the next RunWorkerAsync, so a later load
            // or apply job would also repeat the connect work.
            backgroundWorker.DoWork -= DoConnectAndPrepareClock;
            backgroundWorker.ProgressChanged -= DoConnectAndPrepareClockProgressChanged;
            backgroundWorker.RunWorkerCompleted -= DoConnectAndPrepareClockCompleted;
            SetClockState(_clockState);
            if (_mustClose) return;
            if (string.IsNullOrEmpty(_bkWorkerErrorMsg))
            {
                LoadFingerprintTemplatesASync();
            }
            else
            {
                btnOk.Click += ReconnectClick;
                ShowMessage(string.Format("{0}\r\n{1}", _bkWorkerErrorMsg, MainResource.ReconnectingStr), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// For NetworkModuleOnDevice all three buttons are enabled and no templates are read. For
        /// other models the buttons are enabled only when the list has items, the grid events are
        /// hooked and every listed template is queued at the lowest priority.
        /// </summary>
        private void LoadFingerprintTemplatesASync()
        {
            if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.NetworkModuleOnDevice))
            {
                UpdateControlButtonsAbility(true, true, true, null);
                return;
            }
            UpdateControlButtonsAbility(InDeviceInTransferingFormatTemplates.Any(),
                                        InDeviceInTransferingFormatTemplates.Any(),
                                        InDeviceInTransferingFormatTemplates.Any(), Changed);

            lblStatusMsg.Text = MainResource.LoadingTemplatesAsync;
            InTransferingFormatTemplateCollectionViewer1.RowEnter += DevicefingerPrintCollectionViewerRowEnter;
            InTransferingFormatTemplateCollectionViewer1.RowPostPaint += DevicefingerPrintCollectionViewerRowPostPaint;
            foreach (InTransferingFormatTemplate fingerprint in InDeviceInTransferingFormatTemplates)
            {
                // Only the first call starts the worker. Later calls just add to the queue, and
                // the running background loop picks them up because it rechecks the queue count on
                // each pass.
                ReadFingerprintTemplateASync(fingerprint, LoadNecessity.WishPriorityLow);
            }
            // With no templates, no load job runs and none will set the final message, so it is
            // set here.
            if (InDeviceInTransferingFormatTemplates.Count == 0) lblStatusMsg.Text = MainResource.AllTemplatesLoaded;
        }

        /// <summary>
        /// Hides the message panel, clears NeedAttention and reapplies the current state so the tab
        /// icon is refreshed. DoEvents lets the panel disappear at once.
        /// </summary>
        private void MessageBoxButtonClick(object sender, EventArgs e)
        {
            panelMessage.Visible = false;
            NeedAttention = false;
            SetClockState(ClockState);
            Application.DoEvents();
        }

        /// <summary>
        /// The handler removes itself first, so each error message triggers at most one retry.
        /// Access detection reconnects with ConnectAndPrepareClock, and any other detection type
        /// uses ConnectAndPrepareClockFace.
        /// </summary>
        private void ReconnectClick(object sender, EventArgs e)
        {
            btnOk.Click -= ReconnectClick;
            if (ClockSetting.DetectionType == DetectionType.Access)
                ConnectAndPrepareClock();
            else
                ConnectAndPrepareClockFace();
        }
        #endregion Event Handlers

        /// <summary>
        /// The enum's integer value is used directly as the tab's image index. ClockState is
        /// assigned before the cast, so it is kept even when the control is not hosted on a TabPage
        /// and the cast or the ImageIndex access throws into the empty catch.
        /// </summary>
        private void SetClockState(ClockState newState)
        {

            try
            {
                ClockState = newState;
                var tabPage = (TabPage) Parent;
                tabPage.ImageIndex = (int) ClockState;
            }
            catch (Exception )
            {
            }
        }


        /// <summary>
        /// Builds _connection from _clockSetting and wraps it in a new ClockDeviceControl. An
        /// Opthalmic sensor selects StandardV9, and any other sensor selects StandardV8.
        /// NetworkModuleOnDevice uses a fixed 5000 for both timeouts, while other models take
        /// WriteTimeout and ReadTimeout from the settings.
        /// </summary>
        private void CreateClock()
        {

            ProtocolType trtClockProtocolType = _clockSetting.SensorType == BRIRARIA.FingerDataAccess.Enums.SensorType.Opthalmic ? ProtocolType.StandardV9 : ProtocolType.StandardV8;
            int writeTimeout = (_clockSetting.Model.Equals(ClockDeviceType.NetworkModuleOnDevice)) ? 5000 : _clockSetting.WriteTimeout;
            int writeReadTimeout = (_clockSetting.Model.Equals(ClockDeviceType.NetworkModuleOnDevice)) ? 5000 : _clockSetting.ReadTimeout;
            switch (_clockSetting.ConnectionType)
            {
                case ConnectionType.IP:

                    _connection = ConnectionFactory.CreateTCPIPConnection(_clockSetting.Ip, _clockSetting.TcpPort,
                                                                          _clockSetting.WaitBeforeRead, writeReadTimeout,
                                                                          writeTimeout, _clockSetting.IsProtected,
                                                                          string.Empty,
                                                                          _clockSetting.TibboPassword,
                                                                          NetworkModuleType.Tiboo
                                                                          );
                    break;
                case ConnectionType.Serial:

                    _connection = ConnectionFactory.CreateSerialConnection(_clockSetting.SerialPort,
                                                                           _clockSetting.BaudRate, Parity.None,
                                                                           writeReadTimeout, writeTimeout,
                                                                           _clockSetting.WaitBeforeRead);
                    break;
                case ConnectionType.Modem:
                    // The modem connection receives neither timeout nor WaitBeforeRead.
                    _connection = ConnectionFactory.CreateModemConnection(_clockSetting.SerialPort,
                                                                          _clockSetting.BaudRate,
                                                                          Parity.None,
                                                                          _clockSetting.Tel,
                                                                          _clockSetting.IsTone
                                                                          );
                    break;
                default:
                    // An unknown connection type throws here, before ClockDeviceControl is
                    // replaced, so the previous device object remains.
                    throw new InvalidEnumArgumentException("ConnectionType");
            }

            // Only NetworkModuleOnClock uses the computed trtClockProtocolType, together with the
            // TRT address and ChangeBaudrate. Every other model builds the device from model and
            // sensor type alone.
            switch (_clockSetting.Model)
            {
                case ClockDeviceType.NetworkModuleOnClock:

                    ClockDeviceControl = new ClockDeviceControl(
                       _connection,
                       _clockSetting.ProtocolType, _clockSetting.TrtAddress,
                       trtClockProtocolType,
                       _clockSetting.ChangeBaudrate);
                    break;
                default:

                    ClockDeviceControl = new ClockDeviceControl(
                       _connection,
                       _clockSetting.Model,
                       _clockSetting.SensorType);
                    break;
            }
        }

        /// <summary>
        /// Queues a template for the PC copy step only once; a repeat call returns at once. For
        /// NetworkModuleOnClock it also queues a Must read, so the template is fetched from the
        /// clock in the first apply step before it is copied.
        /// </summary>
        private void CopyUserTemplateToPc(InTransferingFormatTemplate fingerprint, int lastFingNumber)
        {
            if (_mustCopy2PcFingerprints.Contains(fingerprint)) return;
            _mustCopy2PcFingerprints.Add(fingerprint);
            if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.NetworkModuleOnClock))
                ReadFingerprintTemplateASync(fingerprint, LoadNecessity.Must);
        }

        /// <summary>
        /// Returns false without queuing when check is set and an entry with the same person, equal
        /// template, finger index and finger number is already pending. Otherwise it queues the
        /// print for the device copy step and returns true.
        /// </summary>
        private bool CopyUserTemplateToDevice(FingerPrint fingerprint, bool check)
        {
            if (check && _mustCopy2DeviceFingerprints.Any(fp => fp.Person == fingerprint.Person && fingerprint.IsEqualTemplates(fingerprint.Template, fp.FingerPrint.Template) && fp.FingerIndex == fingerprint.FingerIndex && fp.FingerPrint.FingerNumber == fingerprint.FingerNumber))
                return false;

            var fp4Tranfer = new InTransferingFormatTemplate(fingerprint);
            if (_clockSetting.Model.Equals(ClockDeviceType.NetworkModuleOnClock) || _clockSetting.Model.Equals(ClockDeviceType.NetworkModuleOnSensor))
            {

                // For clock- and sensor-mounted modules the card number becomes the numeric person
                // id. A non-numeric card number, or one beyond the Int64 range, throws out of this
                // method before anything is queued.
                fp4Tranfer.PersonId = Convert.ToInt64(fingerprint.Person.CardNumber);
            }
            var fp = new InTransferingFormatTemplate { Person = fp4Tranfer.Person, FingerPrint = fp4Tranfer.FingerPrint };
            _mustCopy2DeviceFingerprints.Add(fp);
            // The clock-mounted module also needs the card number to fit Int32. For example,
            // "3000000000" fits Int64 but overflows Int32, so fp4Tranfer is marked with the
            // overflow state and message; the print is still queued.
            if (_clockSetting.Model.Equals(ClockDeviceType.NetworkModuleOnClock))
            {
                try
                {
                    int perno = Convert.ToInt32(fingerprint.Person.CardNumber);
                }
                catch (OverflowException)
                {
                    fp4Tranfer.LastScanErrorState = ScanState.KahroubaOverFlowError;
                    fp4Tranfer.Message = MainResource.LargeCardNumber;
                }
            }

            // PC- and device-mounted modules list every queued print. Other models list it only
            // when FingerIndex is not -1, although the print is queued for copying either way.
            if (_clockSetting.Model.Equals(ClockDeviceType.NetworkModuleOnDevice) || _clockSetting.Model.Equals(ClockDeviceType.NetworkModuleOnPc))
            {
                fp = new InTransferingFormatTemplate { Person = fp4Tranfer.Person, FingerPrint = fp4Tranfer.FingerPrint };
                InDeviceInTransferingFormatTemplates.Add(fp);
            }
            else
            {
                if (fingerprint.FingerIndex != -1)
                {
                    fp = new InTransferingFormatTemplate { Person = fp4Tranfer.Person, FingerPrint = fp4Tranfer.FingerPrint };
                    InDeviceInTransferingFormatTemplates.Add(fp);
                }

            }
            UpdateControlButtonsAbility(null, null, null, Changed);
            return true;
        }
        #region DeviceEventHandlers

        /// <summary>
        /// With Access detection, selected rows leave the list, and each is either dropped from the
        /// copy queue or queued for deletion. Any exception ends the loop silently.
        /// Two-person-two-finger mode first calls ChangeSelected. Other detection types keep the
        /// list unchanged, add the selected rows to _mustDeleteFromClock and enable Apply.
        /// </summary>
        private void DeviceDeleteButtonClick(object sender, EventArgs e)
        {
            if (_clockSetting.DetectionType == DetectionType.Access)
            {
                try
                {

                    if (_enrollMode == SensorEnrollMode.ModeTwoPersonTwoFinger) ChangeSelected();

                    foreach (InTransferingFormatTemplate template in InTransferingFormatTemplateCollectionViewer1.SelectedItems.Cast<DataGridViewRow>().Select(item => (item.DataBoundItem as InTransferingFormatTemplate)))
                    {
                        InDeviceInTransferingFormatTemplates.Remove(template);
                        DeleteUserTemplateFromDevice(template);
                    }
                    UpdateControlButtonsAbility(null,null,null, Changed);
                }
                catch
                {
                }
            }
            else
            {
                foreach (DataGridViewRow item in InTransferingFormatTemplateCollectionViewer1.SelectedItems)
                {
                    InTransferingFormatTemplate template = item.DataBoundItem as InTransferingFormatTemplate;
                    _mustDeleteFromClock.Add(template);
                }
                DeviceApplyButton.Enabled = true;
            }
        }

        /// <summary>
        /// With Access detection, everything listed and every pending copy or delete is discarded.
        /// _deleteAllFingerprints then makes the apply step use DeleteAllUserTemplates instead of
        /// per-item deletes. Pending PC copies and queued reads are kept. Other detection types
        /// clear _clockRecords, set _isCancelLoading and _deleteAll, and enable Apply.
        /// </summary>
        private void DeleteAllButtonClick(object sender, EventArgs e)
        {
            if (_clockSetting.DetectionType == DetectionType.Access)
            {
                InDeviceInTransferingFormatTemplates.Clear();
                _mustCopy2DeviceFingerprints.Clear();
                _mustDeleteFingerprints.Clear();
                _deleteAllFingerprints = true;
                UpdateControlButtonsAbility(null, null, null, Changed);
            }
            else
            {
                _clockRecords.Clear();
                _isCancelLoading = true;
                _deleteAll = true;
                DeviceApplyButton.Enabled = true;
            }
        }

        /// <summary>
        /// A print still waiting in the copy queue has not reached the device yet, so removing it
        /// from that queue is enough. Any other print is queued for deletion from the device.
        /// </summary>
        private void DeleteUserTemplateFromDevice(InTransferingFormatTemplate fingerprint)
        {
            if (_mustCopy2DeviceFingerprints.Contains(fingerprint))
            {
                _mustCopy2DeviceFingerprints.Remove(fingerprint);
            }
            else
                _mustDeleteFingerprints.Add(fingerprint);
        }
        /// <summary>
        /// Already-loaded templates are ignored. Otherwise the task is added under the lock that
        /// the worker loop also takes, so adding and picking never overlap. Duplicates are not
        /// filtered; the loop discards them once the template is set.
        /// </summary>
        private void ReadFingerprintTemplateASync(InTransferingFormatTemplate fingerprint, LoadNecessity loadNecessity)
        {
            if (fingerprint.FingerPrint.Template != null) return;
            lock (_mustLoadUserTemplatesLock)
            {
                _mustLoadUserTemplates.Add(new FingerprintLoadTask(fingerprint, loadNecessity));
            }
            RunBackgroundWorkerForLoadUserTemplates();
        }

        private void RunBackgroundWorkerForLoadUserTemplates()
        {
            // A read starts only when the worker is idle, no load loop is running and no apply job
            // holds Busy. Otherwise the task stays queued: a running background loop drains new
            // tasks, and Must tasks are read by the first apply step.
            if (!backgroundWorker.IsBusy && !_inLoadUserTemplates && !Busy)
            {
                backgroundWorker.DoWork += DoLoadUserTemplates;
                backgroundWorker.ProgressChanged += DoLoadUserTemplatesProgressChanged;
                backgroundWorker.RunWorkerCompleted += DoLoadUserTemplatesCompleted;
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread in background mode, so tasks of every necessity are taken. The
        /// finally resets _inLoadUserTemplates even when the read throws, so later reads can start
        /// again.
        /// </summary>
        private void DoLoadUserTemplates(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null) return;
            _inLoadUserTemplates = true;
            _cancelPendingJobs = false;
            try
            {
                LoadUserTemplates(worker, e, false);
            }
            finally
            {
                _inLoadUserTemplates = false;
            }
        }

        /// <summary>
        /// Repaints the grid row whose template was just read, using the index stored in
        /// _invalidateRowIndex before ReportProgress. Any exception from the repaint, including one
        /// caused by an index of -1, is ignored.
        /// </summary>
        private void DoLoadUserTemplatesProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                InTransferingFormatTemplateCollectionViewer1.InvalidateRow(_invalidateRowIndex);
            }
            catch
            {
            }
        }

       


        /// <summary>
        /// Detaches the load handlers so the worker can take the next job, and marks the templates
        /// as loaded. If setting the bar throws, the reset is retried through Invoke on the
        /// control's thread. The buttons are then enabled only when the list has items.
        /// </summary>
        private void DoLoadUserTemplatesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            backgroundWorker.DoWork -= DoLoadUserTemplates;
            backgroundWorker.ProgressChanged -= DoLoadUserTemplatesProgressChanged;
            backgroundWorker.RunWorkerCompleted -= DoLoadUserTemplatesCompleted;
            _fingersLoaded = true;
            try
            {
                progressBar.Value = 0;
            }
            catch (Exception)
            {
                this.Invoke(
                    new MethodInvoker(() =>
                                      {

                                          progressBar.Value = 0;
                                      }));
            }
            lblStatusMsg.Text = MainResource.AllTemplatesLoaded;
            UpdateControlButtonsAbility(InDeviceInTransferingFormatTemplates.Any(),
                                        InDeviceInTransferingFormatTemplates.Any(),
                                        InDeviceInTransferingFormatTemplates.Any(), Changed);
        }

        /// <summary>
        /// With no rows selected, the label keeps its previous text.
        /// </summary>
        private void DevicefingerPrintCollectionViewerSelectionChanged(object sender, EventArgs e)
        {
            if (InTransferingFormatTemplateCollectionViewer1.SelectedItems.Count != 0)
                DeviceRecordCountLabel.Text = string.Format("{0}{1}", MainResource.SelectedRecordsCount, InTransferingFormatTemplateCollectionViewer1.SelectedItems.Count);
        }

        private void DeviceSelectAllButtonClick(object sender, EventArgs e)
        {
            InTransferingFormatTemplateCollectionViewer1.SelectAll();
        }

        /// <summary>
        /// Index 0 searches by card number and limits input to ten digits. Index 1 searches by name
        /// and removes the mask. Any other index only clears the text, so index 2 keeps whichever
        /// mask was last set.
        /// </summary>
        private void DeviceFindComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceFindTextBox.Text = string.Empty;
            if (DeviceFindComboBox.SelectedIndex == 0)
            {
                DeviceFindTextBox.Mask = "0000000000";
                DeviceFindTextBox.Focus();
                DeviceFindTextBox.SelectAll();
            }
            else if (DeviceFindComboBox.SelectedIndex == 1)
            {
                DeviceFindTextBox.Mask = string.Empty;
                DeviceFindTextBox.Focus();
            }
        }

        private void DeviceFindTextBoxTextChanged(object sender, EventArgs e)
        {
            SearchInTemplates();
        }

        private void DeviceNextButtonClick(object sender, EventArgs e)
        {
            SearchInTemplates();
        }

        /// <summary>
        /// Both the text-changed and Next handlers call this, so each keystroke searches again.
        /// Empty text never searches. For name searches, Persian yeh and keheh are replaced with
        /// the Arabic yeh and kaf before matching.
        /// </summary>
        private void SearchInTemplates()
        {
            switch (DeviceFindComboBox.SelectedIndex)
            {
                case 0:
                    if (DeviceFindTextBox.Text != string.Empty) InTransferingFormatTemplateCollectionViewer1.Find("CardNumber", DeviceFindTextBox.Text);
                    break;
                case 1:
                    if (DeviceFindTextBox.Text != string.Empty) InTransferingFormatTemplateCollectionViewer1.Find("Person", DeviceFindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"));
                    break;
                case 2:
                    if (DeviceFindTextBox.Text != string.Empty) InTransferingFormatTemplateCollectionViewer1.Find("PersonalCode", DeviceFindTextBox.Text);
                    break;
            }
        }

        /// <summary>
        /// While applying, only Stop is enabled. When idle, Apply is enabled, and Select All,
        /// Delete and Delete All are enabled only if the list has items.
        /// </summary>
        private void SetClockButtonsState(bool inApplyChnagesState)
        {
            DeviceApplyButton.Enabled = !inApplyChnagesState;
            DeviceSelectAllButton.Enabled = !inApplyChnagesState && InDeviceInTransferingFormatTemplates.Any();
            DeviceDeleteButton.Enabled = !inApplyChnagesState && InDeviceInTransferingFormatTemplates.Any();
            DeleteAllButton.Enabled = !inApplyChnagesState && InDeviceInTransferingFormatTemplates.Any();
            StopButton.Enabled = inApplyChnagesState;
        }

        private void DeviceApplyButtonClick(object sender, EventArgs e)
        {
            ApplyChanges();
        }

        /// <summary>
        /// Locks the search panel and buttons, then attaches the apply handlers before starting.
        /// The loop pumps window messages while _clockBusyFace is set, so the UI keeps responding.
        /// Setting the flag just before RunWorkerAsync claims the clock for this job.
        /// </summary>
        public void ApplyChanges()
        {
            SetClockButtonsState(true);
            DeviceFindTableLayoutPanel.Enabled = false;
            progressBar.Visible = true;
            backgroundWorker.DoWork += DoApplyDatas;
            backgroundWorker.ProgressChanged += DoApplyDatasProgressChanged;
            backgroundWorker.RunWorkerCompleted += DoApplyDatasCompleted;
            try
            {
                while (_clockBusyFace)
                {
                    Application.DoEvents();
                }
                _clockBusyFace = true;
                backgroundWorker.RunWorkerAsync();
            }
            catch 
            {
                // The worker is still busy (loading templates): the apply handlers come off it
                // and the screen is left as it was, so Apply can be clicked again.
                _clockBusyFace = false;
                backgroundWorker.DoWork -= DoApplyDatas;
                backgroundWorker.ProgressChanged -= DoApplyDatasProgressChanged;
                backgroundWorker.RunWorkerCompleted -= DoApplyDatasCompleted;
                SetClockButtonsState(false);
                DeviceFindTableLayoutPanel.Enabled = true;
                progressBar.Visible = false;
            }
        }

        /// <summary>
        /// For a PC-mounted module with a Suprema sensor, the clock is first switched into PC mode
        /// if needed, and then both counts are read. Any failure restarts the sensor and leaves the
        /// labels unchanged. For other setups the counts are read directly, and exceptions
        /// propagate to the caller.
        /// </summary>
        private void UpdateStatusStrip()
        {
            if (ClockDeviceControl.ClockType == ClockDeviceType.NetworkModuleOnPc
                && ClockDeviceControl.SensorProtocolType == ProtocolType.Suprema)
            {
                try
                {
                    if (!ClockDeviceControl.IsClockInPcMode)
                        ClockDeviceControl.IsClockInPcMode = ClockDeviceControl.Clock.WaitForPcControlStShine(true, true,
                                                                                                              false);
                    lblEnrolled.Text = string.Format("{0} : {1}", MainResource.EnrolledStr,
                                                     ClockDeviceControl.GetEnrolledFigerPrintTemplateCount());
                    lblAvailable.Text = string.Format("{0} : {1}", MainResource.AvailableStr,
                                                      ClockDeviceControl.GetAvailableFingerPrintTemplatesCount());
                }
                catch (Exception)
                {
                    ClockDeviceControl.Clock.Sensor.Restart();
                }

            }
            else
            {
                lblEnrolled.Text = string.Format("{0} : {1}", MainResource.EnrolledStr,
                                                 ClockDeviceControl.GetEnrolledFigerPrintTemplateCount());
                lblAvailable.Text = string.Format("{0} : {1}", MainResource.AvailableStr,
                                                  ClockDeviceControl.GetAvailableFingerPrintTemplatesCount());
            }
            
            var countDevice = InDeviceInTransferingFormatTemplates.Count;

        }

        #endregion DeviceEventHandlers

        #region Background Worker

        /// <summary>
        /// Counts the non-empty work categories as steps, from 0 to 4, and runs one step per count.
        /// For example, pending deletes plus device copies give 2 steps: delete first, then copy.
        /// Each step takes the first category that still has work, so the order holds only because
        /// every step empties its own queue or flag. A cancel returns before the status strip is
        /// refreshed, and the finally always clears Busy.
        /// </summary>
        private void DoApplyingChanges(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null) return;
            Busy = true;
            try
            {
                // Resource strings read on this worker thread then use the control's chosen
                // culture.
                Thread.CurrentThread.CurrentUICulture = _culture;
                _cancelPendingJobs = false;
                _maxApplyingChangesSteps = 0;
                _fingerLimited.Clear();
                if (_mustLoadUserTemplates.Count(fp => fp.Necessity == LoadNecessity.Must) > 0) _maxApplyingChangesSteps++;
                if (_mustDeleteFingerprints.Count > 0 || _deleteAllFingerprints) _maxApplyingChangesSteps++;
                if (_mustCopy2PcFingerprints.Count > 0) _maxApplyingChangesSteps++;
                if (_mustCopy2DeviceFingerprints.Count > 0) _maxApplyingChangesSteps++;
                _currentApplyingChangesStep = 1;
                for (; _currentApplyingChangesStep <= _maxApplyingChangesSteps; _currentApplyingChangesStep++)
                {
                    DoCurrentStepApplyChangeTask(worker, e);
                    if (e.Cancel) return;
                }
            }
            finally
            {
                Busy = false;
            }

            UpdateStatusStrip();
        }

        /// <summary>
        /// Picks work in fixed priority: Must reads, then deletes, then PC copies, then device
        /// copies. Each branch stores its message in _bkWorkerCurrentStateMsg and reports -1 before
        /// the work starts.
        /// </summary>
        private void DoCurrentStepApplyChangeTask(BackgroundWorker worker, DoWorkEventArgs e)
        {
            if (_mustLoadUserTemplates.Count(fp => fp.Necessity == LoadNecessity.Must) > 0)
            {
                _bkWorkerCurrentStateMsg = MainResource.ReadingFingerprintsStr;
                worker.ReportProgress(-1);
                LoadUserTemplates(worker, e, true);
            }
            else if (_mustDeleteFingerprints.Count > 0 || _deleteAllFingerprints)
            {
                _bkWorkerCurrentStateMsg = MainResource.DeletingFingerprintsStr;
                worker.ReportProgress(-1);
                if (_deleteAllFingerprints)
                {
                    DeleteAllUserTemplates(worker, e);
                }
                else
                    DeleteUserTemplates(worker, e);
            }
            else if (_mustCopy2PcFingerprints.Count > 0)
            {
                _bkWorkerCurrentStateMsg = MainResource.CopyUserTemplatesToPcStr;
                worker.ReportProgress(-1);
                CopyUserTemplatesToPc(worker, e);
            }
            else
            {
                _bkWorkerCurrentStateMsg = MainResource.CopyUserTemplatesToDeviceStr;
                worker.ReportProgress(-1);
                CopyUserTemplatesToDevice(worker, e);
            }
        }

        /// <summary>
        /// Apply mode reads only Must tasks: the bar maximum is their count, and the loop ends when
        /// none remain. Background mode takes every necessity until the queue is empty. Picking a
        /// task and skipping loaded ones happen under the lock. The device read runs outside it, so
        /// the UI can keep queuing meanwhile.
        /// </summary>
        private void LoadUserTemplates(BackgroundWorker worker, DoWorkEventArgs e, bool workInApplyChangesMode)
        {
            int doneCount = 0;
            if (workInApplyChangesMode) _progressBarMaxValue = _mustLoadUserTemplates.Count(fpt => fpt.Necessity == LoadNecessity.Must);
            while (true)
            {
                FingerprintLoadTask fingerprintLoadTask;
                lock (_mustLoadUserTemplatesLock)
                {
                    if (workInApplyChangesMode)
                    {
                        if (_mustLoadUserTemplates.Count(fpt => fpt.Necessity == LoadNecessity.Must) == 0) return;
                    }
                    else if (_mustLoadUserTemplates.Count == 0) return;
                    fingerprintLoadTask = GetNextItemFromMustLoadUserTemplatesList(workInApplyChangesMode);
                    if (fingerprintLoadTask == null) return;
                    if (fingerprintLoadTask.Fingerprint.FingerPrint.Template != null)
                    {
                        _mustLoadUserTemplates.Remove(fingerprintLoadTask);
                        continue;
                    }
                }
                try
                {
                    // A finger number of -1 gets a null template without a device read.
                    if (fingerprintLoadTask.Fingerprint.FingerPrint.FingerNumber == -1)
                    {
                        fingerprintLoadTask.Fingerprint.FingerPrint.Template = null;
                    }
                    else
                    {
                        fingerprintLoadTask.Fingerprint.FingerPrint.Template = GetUserTemplate(fingerprintLoadTask.Fingerprint.Person.Perno, fingerprintLoadTask.Fingerprint.FingerIndex);
                        // A null result is not retried: after a 10 ms pause the task is still
                        // removed as done.
                        if (fingerprintLoadTask.Fingerprint.FingerPrint.Template == null) Thread.Sleep(10);
                        // Links the read template to the person's stored finger by copying the
                        // FingerNumber of the first fingerprint whose template matches.
                        if (fingerprintLoadTask.Fingerprint.Person != null && fingerprintLoadTask.Fingerprint.Person.FingerPrints != null)
                        {
                            foreach (FingerPrint fp in fingerprintLoadTask.Fingerprint.Person.FingerPrints.Where(fing => fingerprintLoadTask.Fingerprint.Person == fing.Person && fing.IsEqualTemplates(fing.Template, fingerprintLoadTask.Fingerprint.FingerPrint.Template)))
                            {
                                fingerprintLoadTask.Fingerprint.FingerPrint.FingerNumber = fp.FingerNumber;
                                break;
                            }
                        }
                    }
                    lock (_mustLoadUserTemplatesLock)
                    {
                        _mustLoadUserTemplates.Remove(fingerprintLoadTask);
                    }
                    if (workInApplyChangesMode)
                    {
                        doneCount++;
                        // Only apply mode counts reads, so background mode always reports 0.
                        _bkWorkerCurrentStateSubMsg = string.Format("{0} {1}-{2} ", MainResource.ReadingStr, fingerprintLoadTask.Fingerprint.Person.Perno, fingerprintLoadTask.Fingerprint.FingerIndex);
                    }
                    else
                    {
                        // Background mode only: steps the bar once per tenth of the listed records
                        // loaded, or once per record when fewer than 10 are listed.
                        if ((InDeviceInTransferingFormatTemplates.Count - _mustLoadUserTemplates.Count) % Math.Max(1, InDeviceInTransferingFormatTemplates.Count / 10) == 0)
                        {
                            // The increment runs on the UI thread through Invoke and is skipped at
                            // Maximum, so the bar never overflows.
                            if (progressBar.Value < progressBar.Maximum)
                                this.Invoke(
                                    new MethodInvoker(() =>
                                                      {

                                                          progressBar.Value += 1;
                                                      }));
                        }
                    }
                    // IndexOf returns -1 when the template is not in the displayed list.
                    _invalidateRowIndex = InDeviceInTransferingFormatTemplates.IndexOf(fingerprintLoadTask.Fingerprint);
                    worker.ReportProgress(doneCount);
                }
                catch (Exception)
                {
                    // A failed read cancels the whole job and leaves the task queued, while
                    // _isDeviceIoError records a device I/O fault.
                    _bkWorkerErrorMsg = MainResource.ErrorInReadUserTemplateStr;
                    _isDeviceIoError = true;
                    e.Cancel = true;
                    return;
                }

                // Cancellation is checked only after a task completes, so an in-progress device
                // read always finishes first.
                if (worker.CancellationPending)
                {
                    _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Runs under the queue lock. Tasks are taken in the order Must, WishPriorityHigh,
        /// WishPriorityNormal, WishPriorityLow, and the earliest-added task wins within a level.
        /// With onlyMustLoadNecessity it returns null when no Must task remains. A task whose
        /// necessity is none of these four is never returned.
        /// </summary>
        private FingerprintLoadTask GetNextItemFromMustLoadUserTemplatesList(bool onlyMustLoadNecessity)
        {
            FingerprintLoadTask task = _mustLoadUserTemplates.FirstOrDefault(fpt => fpt.Necessity == LoadNecessity.Must);
            if (task != null) return task;
            if (onlyMustLoadNecessity) return null;
            task = _mustLoadUserTemplates.FirstOrDefault(fpt => fpt.Necessity == LoadNecessity.WishPriorityHigh);
            if (task != null) return task;
            task = _mustLoadUserTemplates.FirstOrDefault(fpt => fpt.Necessity == LoadNecessity.WishPriorityNormal) ??
                   _mustLoadUserTemplates.FirstOrDefault(fpt => fpt.Necessity == LoadNecessity.WishPriorityLow);
            return task;
        }
        #endregion Background Worker
    }
}
