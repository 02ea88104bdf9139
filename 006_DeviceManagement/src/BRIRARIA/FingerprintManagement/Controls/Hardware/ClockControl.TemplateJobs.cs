/*
 * Runs the clock control's device jobs inside a BackgroundWorker: deleting templates from the
 * clock, copying templates from the clock into the database model, and enrolling users and
 * templates onto the clock. Each job drains a pending list field. Before device I/O it takes PC
 * control of StVision clocks or switches StShine sensor mode, and it gives StVision control back
 * in a finally block. Jobs report through shared fields such as _bkWorkerErrorMsg,
 * _isDeviceIoError, _bkWorkerCurrentStateSubMsg and _progressBarMaxValue, which the progress and
 * completion handlers read through the worker's events to update the bar, the labels and the clock
 * state. CancelPendingJobs sets both the worker's cancellation request, checked between items, and
 * _cancelPendingJobs, which ends the per-item retry loops.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.DeviceException;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BRIRARIA.FingerprintManagement.Controls.Properties;
using BrirariaClocks;
using Suprema;

#endregion

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region DeleteUserTemplates

        /// <summary>
        /// Deletes the head of _mustDeleteFingerprints one entry at a time and removes an entry
        /// only after the device call succeeds, so after a device error the failed fingerprint and
        /// all later ones stay queued. Cancellation is checked only after each deletion. When the
        /// list empties the method returns without setting e.Cancel, so the run counts as
        /// completed; leaving through cancellation marks it cancelled with the user-cancel message.
        /// </summary>
        private void DeleteUserTemplates(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // The ReportProgress handler copies this into progressBar.Maximum, and the counter
            // reported below runs from 1 up to this count.
            _progressBarMaxValue = _mustDeleteFingerprints.Count;
            int deletingCounter = 0;
            try
            {
                if (ClockDevice.ClockType.Equals(ClockDeviceType.StVision))
                {
                    ClockDevice.Clock.WaitForPcControl(true);
                }

                bool isRepeatedFinger;
                do
                {
                    if (_mustDeleteFingerprints.Count == 0)
                        return;

                    SensorFingerprint fingerprint = _mustDeleteFingerprints[0];

                    try
                    {
                        // A missing finger index is sent as 0. When the returned flag is true, the
                        // viewer resets the finger number of this entry.
                        isRepeatedFinger = DeleteUserTemplate(fingerprint.PersonID,
                            fingerprint.FingerIndex.HasValue ? fingerprint.FingerIndex.Value : 0,
                            fingerprint.FingerNo);

                        if (isRepeatedFinger)
                        {
                            Invoke(new MethodInvoker(() => sensorFingerprintCollectionViewer1.ResetFingerNumber(fingerprint)));
                        }

                        // Checked after the deletion: only when _fingerprints holds no entry left
                        // for this PersonID is the person's placeholder row (finger number and
                        // index -1) removed from the viewer.
                        if (ClockDevice.ClockType == ClockDeviceType.StVision && _fingerprints.All(f => f.PersonID != fingerprint.PersonID))
                        {
                            var finger = new SensorFingerprint
                                {
                                    PersonID = fingerprint.PersonID,
                                    FingerNo = -1,
                                    FingerIndex = -1,
                                    Image = fingerprint.Image,
                                    Template = null,
                                    Quality = 0,
                                    CardNum = fingerprint.CardNum,
                                    FingerprintType = fingerprint.FingerprintType
                                };
                            // Hide person with no finger from sensor
                            Invoke(new MethodInvoker(() => sensorFingerprintCollectionViewer1.RemoveFingerprint(finger)));
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure that survives DeleteUserTemplate's retries stops the whole
                        // job and flags a device I/O error, which the completion handler turns
                        // into the disconnected state and a reconnect prompt.
                        _bkWorkerErrorMsg = MainResource.ErrorInDeletingUserTemplateStr;
                        _isDeviceIoError = true;
                        e.Cancel = true;
                        return;
                    }

                    _mustDeleteFingerprints.RemoveAt(0);

                    deletingCounter++;
                    _bkWorkerCurrentStateSubMsg = String.Format("{0} {1}-{2} ",
                        MainResource.DeletingStr,
                        fingerprint.PersonID,
                        fingerprint.FingerIndex);
                    worker.ReportProgress(deletingCounter);
                } while (!worker.CancellationPending);

                _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                e.Cancel = true;
            }
            finally
            {
                // Runs on early return and on error as well: StVision gets PC control back, and
                // StShine leaves sensor mode. A failure here is shown to the user and detaches
                // ReconnectClick from the OK button instead of propagating.
                try
                {
                    if (ClockDevice.ClockType.Equals(ClockDeviceType.StVision))
                    {
                        ClockDevice.Clock.WaitForPcControl(false);
                    }
                    else if (ClockDevice.ClockType.Equals(ClockDeviceType.StShine))
                    {
                        ClockDevice.GoToConnectToSensorModeStShine(false);
                    }
                }
                catch (Exception ex)
                {
                    btnOk.Click -= ReconnectClick;
                    ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Indices above 9 are clamped to 9, so 12 is sent as 9. Each exception clears the buffer
        /// and retries, and the exception is rethrown on the failure that makes retryCounter equal
        /// ClockDevice.RetryCount, e.g. the third failure when it is 3. If _cancelPendingJobs is
        /// set before a success, the method returns false, which the caller treats as no repeated
        /// finger.
        /// </summary>
        private bool DeleteUserTemplate(long cardNumber, int index, int fingerNo)
        {
            if (index > 9)
            {
                index = 9;
            }
            int retryCounter = 0;
            while (!_cancelPendingJobs)
            {
                try
                {
                    return ClockDevice.DeleteTemplate(index, fingerNo, cardNumber);
                }
                catch (Exception)
                {
                    retryCounter++;
                    CleareBuffer();
                    if (retryCounter == ClockDevice.RetryCount)
                        throw;
                }
            }
            return false;
        }

        #endregion

        #region CopyUserTemplatesToPc

        /// <summary>
        /// Reads templates from the clock for each entry of _mustCopy2PcFingerprints and hands them
        /// to the per-clock copy method while holding a lock on _fingerprintModel. Unlike the other
        /// jobs, it updates the progress bar and status label itself through Invoke instead of
        /// ReportProgress.
        /// </summary>
        private void CopyUserTemplatesToPc(BackgroundWorker worker, DoWorkEventArgs e)
        {
            _progressBarMaxValue = _mustCopy2PcFingerprints.Count;
            var copyingCounter = 0;
            // Pairing two templates per finger is tried in OneTemplate mode for every protocol,
            // and in TwoTemplate mode only for non-ZK protocols.
            bool isTwoCopyPlease = (ClockDevice.SensorProtocolType != ProtocolType.ZK && _enrollMode == SensorEnrollMode.TwoTemplate) ||
                                   _enrollMode == SensorEnrollMode.OneTemplate;

            try
            {
                if (ClockDevice.ClockType.Equals(ClockDeviceType.StVision))
                {
                    ClockDevice.Clock.WaitForPcControl(true);
                }
                // If the first switch to sensor mode reports false, the switch is tried once more
                // and that second result is not checked.
                if (ClockDevice.ClockType.Equals(ClockDeviceType.StShine) && !ClockDevice.GoToConnectToSensorModeStShine(true))
                {
                    ClockDevice.GoToConnectToSensorModeStShine(true);
                }

                Invoke((MethodInvoker)(() =>
                {
                    progressBar.Visible = true;
                    progressBar.Maximum = _mustCopy2PcFingerprints.Count;
                }));

                while (_mustCopy2PcFingerprints.Count != 0)
                {
                    SensorFingerprint fingerprint = _mustCopy2PcFingerprints[0];
                    _mustCopy2PcFingerprints.Remove(fingerprint);

                    try
                    {
                        SensorFingerprint fingerprint2;
                        bool bySingleFinger = true;
                        if (isTwoCopyPlease)
                        {
                            if (_mustCopy2PcFingerprints.Count > 0)
                            {
                                // The partner is a queued entry of the same person and finger
                                // number whose index is next to this one, e.g. index 2 pairs with
                                // index 1 or 3. Without a partner, the same fingerprint is passed
                                // as both arguments.
                                fingerprint2 = _mustCopy2PcFingerprints.FirstOrDefault(fingerP => 
                                fingerP.PersonID == fingerprint.PersonID 
                                &&fingerP.FingerNo == fingerprint.FingerNo && (fingerP.FingerIndex == fingerprint.FingerIndex + 1 || fingerP.FingerIndex == fingerprint.FingerIndex - 1));
                                if (fingerprint2 != null)
                                {
                                    bySingleFinger = false;
                                }
                                else
                                {
                                    fingerprint2 = fingerprint;
                                }
                            }
                            else
                            {
                                fingerprint2 = fingerprint;
                            }
                        }
                        else
                        {
                            fingerprint2 = fingerprint;
                        }
                        // The counter counts templates, so a pair advances it by 2, and the
                        // partner leaves the queue here so it is not copied again.
                        if (bySingleFinger)
                        {
                            copyingCounter += 1;
                        }
                        else
                        {
                            _mustCopy2PcFingerprints.Remove(fingerprint2);
                            copyingCounter += 2;
                        }
                        lock (_fingerprintModel)
                        {
                            // A false result skips the status text, the cancellation check and the
                            // progress update for this item; the next item's pass still performs
                            // them.
                            if (!DoCopyUserTemplateToPc(fingerprint, fingerprint2))
                                continue;
                        }
                    }
                    catch (SensorNotReadyException)
                    {
                        // These two exception types end the job as cancelled with their own
                        // message; any other exception leaves the method after the finally block.
                        _bkWorkerErrorMsg = MainResource.ErrorInReadUserTemplateStr;
                        e.Cancel = true;
                        return;
                    }
                    catch (FingerPrintNotFoundException)
                    {
                        _bkWorkerErrorMsg = MainResource.TemplateNotFount;
                        e.Cancel = true;
                        return;
                    }


                    _bkWorkerCurrentStateSubMsg = String.Format("{0} {1}-{2} ",
                        MainResource.CopyingStr,
                        fingerprint.PersonID,
                        fingerprint.FingerIndex);

                    // Cancellation is checked only after an item is copied, so the current item
                    // always finishes.
                    if (worker.CancellationPending)
                    {
                        _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                        e.Cancel = true;
                        return;
                    }

                    // The counter is copied to a local so the UI delegate uses this iteration's
                    // value, and it is written to the bar only while it does not exceed Maximum.
                    var cnt = copyingCounter;
                    Invoke((MethodInvoker)(() =>
                        {
                            if (cnt <= progressBar.Maximum)
                            {
                                progressBar.Value = cnt;
                            }
                            lblStatusMsg.Text = MainResource.CopyUserTemplatesToPcStr + " : " + fingerprint.PersonID;
                        }));
                }
            }
            finally
            {
                // Only StVision is released here; an StShine clock stays in the sensor mode set
                // above.
                if (ClockDevice.ClockType.Equals(ClockDeviceType.StVision))
                {
                    ClockDevice.Clock.WaitForPcControl(false);
                }
            }
        }

        /// <summary>
        /// Only for StVision clocks with ExportType 1: links each fingerprint to the virtual person
        /// whose CardNumber equals its CardNum under ordinal comparison and whose Perno equals that
        /// card number read as a number, e.g. card "1234" with Perno 1234. The &amp;&amp; skips the
        /// number conversion when the card numbers differ, and with several matches the last one in
        /// _virtualPersonsList wins.
        /// </summary>
        public void RefreshDgVsensorForExportTypeCard()
        {
          if (ClockSetting.ClockDeviceType == ClockDeviceType.StVision && ClockSetting.ExportType == 1)
          {
            foreach (SensorFingerprint sensorFingerprint in _fingerprints)
            {
              if (_virtualPersonsList != null)
              {
                foreach (Person virtualPerson in _virtualPersonsList)
                {
                  if (
                    string.Compare(sensorFingerprint.CardNum, virtualPerson.CardNumber, StringComparison.Ordinal) == 0 && virtualPerson.Perno == Convert.ToInt64(virtualPerson.CardNumber))
                  {
                    sensorFingerprint.Person = virtualPerson;
                  }
                }
              }
            }
            // Clearing DataSource first makes the viewer rebind even though the same list instance
            // is assigned again.
            sensorFingerprintCollectionViewer1.DataSource = null;
            sensorFingerprintCollectionViewer1.DataSource = _fingerprints;
          }
        }

        /// <summary>
        /// StPro and General share one path. StShine also receives whether the protocol is ZK or
        /// Safescan. Every other type, StVision included, takes the StVision path. The bool result
        /// tells the caller whether to update status and progress for the item.
        /// </summary>
        private bool DoCopyUserTemplateToPc(SensorFingerprint mainFingerprint, SensorFingerprint fingerprint2)
        {
            switch (ClockDevice.ClockType)
            {
                case ClockDeviceType.StPro:
                case ClockDeviceType.General:
                    return CopyTemplateToPcForStPro(mainFingerprint, fingerprint2);
                case ClockDeviceType.StShine:
                    return CopyTemplateToPcForStShine(mainFingerprint, fingerprint2,
                        ClockDevice.SensorProtocolType == ProtocolType.ZK ||
                        ClockDevice.SensorProtocolType == ProtocolType.Safescan);
                default:
                    return CopyTemplateToPcForStVision(mainFingerprint, fingerprint2);
            }
        }

        /// <summary>
        /// Adds the record to the model's FingerPrints set and then to _dbfingerprints. An
        /// exception from either add is swallowed, and if the first add throws, the second is not
        /// attempted.
        /// </summary>
        private void AddFingerprintToDb(FingerPrint newFingerprint)
        {
            try
            {
                _fingerprintModel.FingerPrints.Add(newFingerprint);
                _dbfingerprints.Add(newFingerprint);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region CopyUserTemplatesToDevice

        /// <summary>
        /// Enrolls each pending entry of _mustCopy2DeviceFingerprints, using LastScanErrorState as
        /// the work marker. Every entry is reset to NotEnrolled, the loop always takes the first
        /// entry still NotEnrolled, and after an attempt an entry is dropped if it ends Enrolled or
        /// still NotEnrolled. Entries left in any other state stay in the list but are not picked
        /// again, so after the loop the list holds only failures. The completion handler uses that
        /// list to choose between the success and partial-error messages.
        /// </summary>
        private void CopyUserTemplatesToDevice(BackgroundWorker worker, DoWorkEventArgs e)
        {
            _mustCopy2DeviceFingerprints.ForEach(fp => fp.LastScanErrorState = ScanState.NotEnrolled);
            _progressBarMaxValue = _mustCopy2DeviceFingerprints.Count;
            var copyingCounter = 0;

            // Tells the progress handler to clear the error text of the row named by
            // _invalidateRowIndex; the finally block resets it.
            _inCopyUserTemplatesToDevice = true;
            try
            {
                // Progress step per item. Only StVision replaces it with the value its copy
                // returns; other clocks always advance by 1.
                var count = 1;
                if (ClockDevice.ClockType.Equals(ClockDeviceType.StVision))
                {
                    ClockDevice.Clock.WaitForPcControl(true);
                }
                else if (ClockDevice.ClockType.Equals(ClockDeviceType.StShine))
                {
                    // StShine users are registered while the clock is out of sensor mode, and
                    // sensor mode is then re-entered for the templates. A failed re-entry only
                    // sets the error message, and the job goes on.
                    ClockDevice.GoToConnectToSensorModeStShine(false);
                    AddUpdateAllUsersForStShine(worker, e);
                    if (e.Cancel)
                        return;
                    if (!ClockDevice.GoToConnectToSensorModeStShine(true))
                    {
                        _bkWorkerErrorMsg = MainResource.ErrorInEnrollingUserTemplateStr;
                    }
                    Thread.Sleep(250);
                }

                ClockDevice.InitialTwoTemplateEnrollFlags();
                while (true)
                {
                    if (worker.CancellationPending)
                    {
                        _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                        e.Cancel = true;
                        break;
                    }
                    // Ends the loop once no entry is NotEnrolled, which includes an emptied list.
                    if (_mustCopy2DeviceFingerprints.Count(fp => fp.LastScanErrorState == ScanState.NotEnrolled) == 0) break;
                    SensorFingerprint fingerprint = _mustCopy2DeviceFingerprints.FirstOrDefault(fp => fp.LastScanErrorState == ScanState.NotEnrolled);
                    if (fingerprint != null)
                    {
                        try
                        {
                            if (ClockDevice.ClockType.Equals(ClockDeviceType.StVision))
                            {
                                // StVision copies the whole person with its templates in one call,
                                // and its return value becomes the progress step. StShine skips
                                // entries without a template, which leaves them NotEnrolled, so
                                // they are removed below as handled.
                                count = CopyUserAndTemplatesToDeviceStVision(fingerprint.Person);
                            }
                            else if (ClockDevice.ClockType.Equals(ClockDeviceType.StShine))
                            {
                                if (fingerprint.Template != null)
                                {
                                    EnrollUserByTemplate(fingerprint);
                                }
                            }
                            else
                            {
                                EnrollUserByTemplate(fingerprint);
                            }
                        }
                        catch (HardwareException ex)
                        {
                            // A hardware error stops the job as a device I/O error, attaches
                            // ReconnectClick to the OK button and adds the exception text to the
                            // error message. The general catch below does the same without that
                            // text.
                            btnOk.Click += ReconnectClick;
                            ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _bkWorkerErrorMsg = MainResource.ErrorInEnrollingUserTemplateStr + "\r\n" + ex.Message;
                            _isDeviceIoError = true;
                            e.Cancel = true;
                            break;
                        }
                        catch (Exception es)
                        {
                            btnOk.Click += ReconnectClick;
                            ShowMessage(es.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            _bkWorkerErrorMsg = MainResource.ErrorInEnrollingUserTemplateStr;
                            _isDeviceIoError = true;
                            e.Cancel = true;
                            break;
                        }

                        // NotEnrolled here means the attempt ended without a real state, e.g. a ZK
                        // TemplateExist mapped to NotEnrolled or a retry loop ended by
                        // cancellation, so the entry leaves the queue as done.
                        if (fingerprint.LastScanErrorState == ScanState.Enrolled || fingerprint.LastScanErrorState == ScanState.NotEnrolled)
                        {
                            _mustCopy2DeviceFingerprints.Remove(fingerprint);

                        }
                        else
                        {
                            // A full sensor memory stops the job. An existing template only sets
                            // the message and the loop goes on, leaving that entry in the list
                            // with its error state.
                            if (fingerprint.LastScanErrorState == ScanState.MemoryFull)
                            {
                                _bkWorkerErrorMsg = MainResource.SensorMemFullStr;
                                e.Cancel = true;
                                break;
                            }

                            if (fingerprint.LastScanErrorState == ScanState.TemplateExist)
                            {
                                _bkWorkerErrorMsg = MainResource.ExistFingerStr;
                            }
                        }

                        copyingCounter += count;


                        _bkWorkerCurrentStateSubMsg = string.Format("{0} {1}-{2} ",
                            MainResource.CopyingStr,
                            fingerprint.PersonID,
                            fingerprint.FingerIndex);



                        // IndexOf gives -1 when the entry is not in _fingerprints, and the
                        // progress handler skips that value.
                        _invalidateRowIndex = _fingerprints.IndexOf(fingerprint);
                        worker.ReportProgress(copyingCounter);
                    }
                }

                _user = null;
            }
            catch (Exception es)
            {
                // An error outside the per-item catches is shown but does not set e.Cancel, so the
                // completion handler treats the run as not cancelled.
                btnOk.Click += ReconnectClick;
                ShowMessage(es.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Also runs on the early return taken after StShine user registration was
                // cancelled.
                _inCopyUserTemplatesToDevice = false;
                if (ClockDevice.ClockType.Equals(ClockDeviceType.StVision))
                {

                    ClockDevice.Clock.WaitForPcControl(false);

                }
            }
            return;

        }

        /// <summary>
        /// پر کردن لیستی که تمامی یوزرهایی که باید کپی شوند با همه اطلاعات آن ها تشکیل می شود
        /// وارد کلاک کردن این لیست و ساخت ایدی حسگر برای هر یک از آنها
        /// </summary>
        private void AddUpdateAllUsersForStShine(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Persons of the pending entries are collected without repeats, as judged by the
                // != operator, so each person is sent to the clock once.
                List<SensorFingerprint> fingerprintsToCopy = _mustCopy2DeviceFingerprints.Where(f => f.LastScanErrorState == ScanState.NotEnrolled).ToList();
                List<Person> persons = new List<Person>();

                foreach (SensorFingerprint fingerprint in fingerprintsToCopy)
                {
                    if (persons.All(p => p != fingerprint.Person))
                        persons.Add(fingerprint.Person);
                }

                // Sensor user ids already taken, from _bkWorkerTempfingerprintList, made distinct
                // and sorted ascending.
                List<long> usedSensorUserIds = (_bkWorkerTempfingerprintList.GroupBy(f => (f.SensorStUId))
                                                            .Select(f => f.Key)).OrderBy(f => f).ToList();
                List<long> needId = new List<long>();
                // Gathers free ids from 1 upward, bounded by the largest used id plus the person
                // count, and stops once it holds one more id than there are persons. Example: used
                // ids 1, 2 and 4 with two persons give the bound 6 and the free ids 3, 5 and 6.
                int i = 1;
                while (i <= ((usedSensorUserIds.Count > 0 ? usedSensorUserIds.Max() : 0) + persons.Count))
                {

                    if (!usedSensorUserIds.Contains(i))
                    {
                        needId.Add(i);
                    }

                    if (persons.Count < needId.Count)
                    {

                        break;

                    }

                    i++;

                }

                //adding Users to capatures one by one
                // we need Ids for large Perno or when convert perno to sensor
                foreach (Person person in persons)
                {
                    // In finger-and-card mode a person keeps Perno as sensor user id when it fits
                    // the protocol: at most 65534 for non-Anviz protocols, or at most 8 characters
                    // of decimal text for Anviz. Because && binds tighter than ||, these are the
                    // two alternatives. Otherwise the person takes the lowest remaining free id,
                    // e.g. Perno 70000 on a non-Anviz protocol gets 3 from the example above, and
                    // every pending fingerprint of that person gets the same SensorUserID for
                    // enrollment.
                    if (_IsShineFingerAndCardMode)
                    {
                        if (person.Perno <= 65534 && ClockDevice.SensorProtocolType != ProtocolType.Anviz
                            || (person.Perno.ToString().Length <= 8 && ClockDevice.SensorProtocolType == ProtocolType.Anviz))
                        {
                            person.SensorUserId = person.Perno;
                        }
                        else
                        {
                            person.SensorUserId = needId.First();
                            needId.Remove(person.SensorUserId);

                            foreach (SensorFingerprint item in _mustCopy2DeviceFingerprints.Where(f => f.PersonID == person.Perno).ToList())
                            {
                                item.SensorUserID = person.SensorUserId;
                            }

                        }
                    }


                    // The clock id is the assigned sensor id when positive, else Perno. Names are
                    // trimmed, backspace characters are removed from the last name, and an empty
                    // or null card number is sent as "0".
                    var employee = new EmployeeRecord
                    {
                        EmployeeId = person.SensorUserId > 0 ? person.SensorUserId : person.Perno,
                        FirstName = person.FirstName != null ? person.FirstName.Trim() : person.FirstName,
                        GetIoImage = person.GetIoImage,
                        IsIoAllowed = person.IsIoAllowed,
                        LastName = person.LastName != null ? person.LastName.Replace("\b", string.Empty).Trim() : person.LastName,
                        Manager = person.Manager,
                        CardId = string.IsNullOrEmpty(person.CardNumber) ? "0" : person.CardNumber,
                        ManagerPassword = person.ManagerPassword,
                        PersonalImage = person.PersonelImage,
                        IsRelayAllowed = person.IsRelayAllowed
                    };

                    ClockDevice.Clock.AddUpdateUserStShine(employee);
                    // Cancellation is checked after each user is sent, so the current user is
                    // always written.
                    if (worker.CancellationPending)
                    {
                        _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                        e.Cancel = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a send error, cancels the job as a device I/O error, and
                // the caller returns when it sees e.Cancel.
                ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _bkWorkerErrorMsg = MainResource.ErrorInEnrollingUserTemplateStr + "\r\n" + ex.Message;
                _isDeviceIoError = true;
                e.Cancel = true;
            }

        }

        /// <exception cref="Exception"></exception>
        /// <exception cref="HardwareException"></exception>
        /// <exception cref="SensorNotInEnrollmentModeException"></exception>
        /// <exception cref="SensorNotReadyException"></exception>
        private void EnrollUserByTemplate(SensorFingerprint fingerprint)
        {
            // Sends one template to the clock and stores the resulting ScanState in
            // LastScanErrorState. It retries on exceptions until _cancelPendingJobs is set or
            // RetryCount failures occur, and then rethrows the last exception. If the loop ends
            // through cancellation, the state stays NotEnrolled as the caller set it.
            int retryCounter = 0;
            byte[] template = fingerprint.Template.ToArray();
            // For non-ZK protocols the template may be rotated in place with the Suprema matcher
            // before the loop, so every retry sends the same rotated bytes.
            if (!(ClockDevice.SensorProtocolType == ProtocolType.ZK)
                && ClockDevice.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
            {
                UFMatcher matcher = new UFMatcher();
                matcher.RotateTemplate(template, template.Length);
            }

            while (!_cancelPendingJobs)
            {
                try
                {
                    ScanState enrollScanState;
                    if (ClockDevice.SensorProtocolType == ProtocolType.ZK)
                    {
                        if (fingerprint.FingerIndex != null)
                        {
                            // The sensor id is SensorUserID when positive, else PersonID. ZK
                            // entries with a finger index send that index; the others send the
                            // finger number.
                            enrollScanState = ClockDevice.EnrollByTemplate(Convert.ToInt64(fingerprint.SensorUserID > 0 ? fingerprint.SensorUserID : fingerprint.PersonID),
                                fingerprint.FingerIndex.Value, template, 0, _enrollMode);

                            // An existing template counts as NotEnrolled, so the caller removes it
                            // from the queue like a success.
                            if (enrollScanState == ScanState.TemplateExist)
                                enrollScanState = ScanState.NotEnrolled;

                            // A Disabled or IdInUse answer gets one more attempt after 100 ms, and
                            // that attempt's result is kept whatever it is.
                            if (enrollScanState == ScanState.Disabled || enrollScanState == ScanState.IdInUse)
                            {
                                Thread.Sleep(100);
                                enrollScanState = ClockDevice.EnrollByTemplate(Convert.ToInt64(fingerprint.SensorUserID > 0 ? fingerprint.SensorUserID : fingerprint.PersonID), 
                                    fingerprint.FingerIndex.Value,template, 0, _enrollMode);
                            }

                        }
                        else
                        {
                            enrollScanState = ClockDevice.EnrollByTemplate(Convert.ToInt64(fingerprint.SensorUserID > 0 ? fingerprint.SensorUserID : fingerprint.PersonID), 
                                fingerprint.FingerNo, template, 0, _enrollMode);
                        }
                    }
                    else if (ClockDevice.SensorProtocolType == ProtocolType.Safescan)
                    {
                        if (fingerprint.FingerIndex != null)
                        { 
                        // The default value marks "no result yet". A throw from this call goes on
                        // to the retry loop.
                        enrollScanState = default(ScanState);
                        // The Safescan call with a finger index waits 100 ms first, on every retry
                        // as well; without an index the finger number is used.
                        Thread.Sleep(100);
                        try
                        {
                            enrollScanState = ClockDevice.EnrollByTemplate(Convert.ToInt64(fingerprint.SensorUserID > 0 ? fingerprint.SensorUserID : fingerprint.PersonID), 
                                fingerprint.FingerIndex.Value,template, 0, _enrollMode);
                        }
                        catch
                        {
                            if (enrollScanState == default(ScanState))
                                enrollScanState = ScanState.NotEnrolled;
                            throw;
                        }
                    }
                    else
                    {
                            enrollScanState = ClockDevice.EnrollByTemplate(Convert.ToInt64(fingerprint.SensorUserID > 0 ? fingerprint.SensorUserID : fingerprint.PersonID), 
                            fingerprint.FingerNo, template, 0, _enrollMode);
                        }
                    }
                    else
                    {

                        enrollScanState = ClockDevice.EnrollByTemplate(Convert.ToInt64(fingerprint.SensorUserID > 0 ? fingerprint.SensorUserID : fingerprint.PersonID), 
                            fingerprint.FingerNo, template, 0, _enrollMode);
                    }

                    fingerprint.LastScanErrorState = enrollScanState;
                    return;
                }
                catch (Exception)
                {
                    retryCounter++;
                    CleareBuffer();
                    // Rethrows once failures reach RetryCount, e.g. on the third with RetryCount
                    // 3; CleareBuffer runs before every retry.
                    if (retryCounter >= ClockDevice.RetryCount) throw;
                }
            }
        }

        /// <summary>
        /// Handles each ReportProgress call. A value of -1 refreshes the step header from
        /// _currentApplyingChangesStep, _maxApplyingChangesSteps and _bkWorkerCurrentStateMsg; any
        /// other value is a count of finished items.
        /// </summary>
        private void DoApplyingChangesProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == -1)
            {
                lblStatusMsg.Text = String.Format("{0} {1} {2} {3} : {4}",
                    MainResource.StepStr, _currentApplyingChangesStep,
                    MainResource.OfStr, _maxApplyingChangesSteps,
                    _bkWorkerCurrentStateMsg);
            }
            else
            {

                lblStatusSubMsg.Text = _bkWorkerCurrentStateSubMsg;
                // Maximum is refreshed from the field on each call because each job sets its own
                // total. The value is set only within Maximum, since ProgressBar rejects larger
                // values.
                progressBar.Maximum = _progressBarMaxValue;
                try
                {
                    if (e.ProgressPercentage <= progressBar.Maximum)
                    {
                        progressBar.Value = e.ProgressPercentage;
                    }

                    // During device enrollment the row of the last handled entry has its error
                    // text cleared and is redrawn; exceptions from this block are ignored.
                    if (_inCopyUserTemplatesToDevice)
                    {
                        if (_invalidateRowIndex == -1)
                            return;
                        sensorFingerprintCollectionViewer1.Rows[_invalidateRowIndex].ErrorText = String.Empty;
                        sensorFingerprintCollectionViewer1.InvalidateRow(_invalidateRowIndex);
                    }
                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// Detaches all three worker handlers so the next job can attach its own, then re-enables
        /// the buttons and redraws the viewer.
        /// </summary>
        private void DoApplyingChangesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {

                backgroundWorker.DoWork -= DoApplyingChanges;
                backgroundWorker.ProgressChanged -= DoApplyingChangesProgressChanged;
                backgroundWorker.RunWorkerCompleted -= DoApplyingChangesCompleted;

                UpdateControlButtonsAbility(true, true, true, false, false);

                sensorFingerprintCollectionViewer1.Invalidate(true);
                // A run that was not cancelled counts as a success only if
                // _mustCopy2DeviceFingerprints is empty, since failed enrollments stay in that
                // list.
                if (!e.Cancelled)
                {
                    ClearBackgroundWorkerProgressStatus();
                    SetClockState(ClockState.Connected);
                    if (_mustCopy2DeviceFingerprints.Count() == 0)
                    {
                        lblStatusMsg.Text = MainResource.OperationCompletedSuccessfullyStr;
                    }
                    else
                    {
                        ShowMessage(MainResource.OperationCompletedWithSomeErrorsStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lblStatusMsg.Text = MainResource.OperationCompletedWithSomeErrorsStr;
                    }
                    return;
                }

                // For a cancelled run with a message, a device I/O error marks the clock
                // disconnected, disables the controls and arms the OK button to reconnect; other
                // errors are shown and the clock stays connected. A cancelled run with no message
                // gets no further handling here.
                if (!String.IsNullOrEmpty(_bkWorkerErrorMsg))
                {
                    if (_isDeviceIoError)
                    {
                        SetClockState(ClockState.Disconnected);
                        UpdateControlsState(false);
                        btnOk.Click += ReconnectClick;

                        ShowMessage(String.Format("{0}\r\n{1}",
                        _bkWorkerErrorMsg,
                        MainResource.ReconnectingStr), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ShowMessage(_bkWorkerErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        ClearBackgroundWorkerProgressStatus();
                        SetClockState(ClockState.Connected);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {

                // ApplyingChangesCompleted is raised in every case, including after an error in
                // this handler.
                if (ApplyingChangesCompleted != null)
                {
                    ApplyingChangesCompleted(this, new EventArgs());
                }


            }
        }




        #endregion

        /// <summary>
        /// The selection and delete buttons also need a non-empty _fingerprints list; Stop and
        /// Apply follow newState alone.
        /// </summary>
        private void UpdateControlsState(bool newState)
        {
            DeviceSelectAllButton.Enabled = newState && _fingerprints.Any();
            StopButton.Enabled = newState;
            DeviceApplyButton.Enabled = newState;
            DeleteAllButton.Enabled = newState && _fingerprints.Any();
            DeviceDeleteButton.Enabled = newState && _fingerprints.Any();
        }

        /// <summary>
        /// CancelPendingJobs
        /// </summary>
        private void CancelPendingJobs()
        {
            // Does nothing unless the worker is running. CancelAsync sets CancellationPending,
            // which the job loops check between items, and _cancelPendingJobs ends the retry loops
            // in DeleteUserTemplate and EnrollUserByTemplate.
            if (!backgroundWorker.IsBusy)
                return;

            backgroundWorker.CancelAsync();
            _cancelPendingJobs = true;
        }

        /// <summary>
        /// StopButtonClick
        /// </summary>
        private void StopButtonClick(object sender, EventArgs e)
        {
            CancelPendingJobs();
        }
    }
}
