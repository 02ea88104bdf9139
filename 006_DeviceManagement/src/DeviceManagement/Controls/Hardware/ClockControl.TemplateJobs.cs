/*
 * Runs the clock control's fingerprint-template jobs on a BackgroundWorker: reading templates from
 * the device, deleting one or all of them, copying them into the shared database list and
 * enrolling them onto the device. Each job drains a pending list field (_mustDeleteFingerprints,
 * _mustCopy2PcFingerprints, _mustCopy2DeviceFingerprints) from its head. Progress goes through the
 * shared _bkWorker* fields, which DoApplyingChangesProgressChanged reads on the UI thread. A job
 * signals failure by setting e.Cancel, _bkWorkerErrorMsg and _isDeviceIoError, and
 * DoApplyingChangesCompleted turns these into a status message or a reconnect prompt. Device calls
 * sit in retry loops that clear the buffer after each failure and stop once CancelPendingJobs sets
 * _cancelPendingJobs. ST_Vision and ST_Shine clocks are switched into PC control before a job and
 * released in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using DeviceManagement.Controls.Other;
using DeviceManagement.Controls.Hardware;
using System.Data.Entity;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using Suprema;
using System.ComponentModel;
using System.Threading;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;
using System.Drawing;
using System.IO.Ports;

namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        /// <summary>
        /// Reads one stored template of a user from the device, retrying up to
        /// ClockDeviceControl.RetryCount times. The exception from the last attempt is rethrown to
        /// the caller. If _cancelPendingJobs is already set, or is set between attempts, the loop
        /// ends and null is returned, so callers must handle null as well as exceptions.
        /// </summary>
        private byte[] GetUserTemplate(long id, int templateIndex)
        {
            byte[] templates = null;
            var retryCount = 0;
            while (!_cancelPendingJobs)
            {
                try
                {
                    templates = ClockDeviceControl.GetUserTemplate((int)id, templateIndex);
                    // Rotation happens in place on the returned array, and only when the device
                    // actually returned data and the rotate mode, clock type and sensor type call
                    // for it.
                    if (templates != null && ClockDeviceControl.ShouldTemplateRotate(_rotateImageMode,_clockType,_sensorType))
                    {
                        var x = new Suprema.UFMatcher();
                        x.RotateTemplate(templates, templates.Length);
                    }
                    break;
                }
                catch (Exception)
                {
                    retryCount++;
                    // The device buffer is cleared before the next attempt, so that leftover bytes
                    // from the failed exchange are not read as part of the next reply.
                    CleareBuffer();
                    // With a RetryCount of 3, the first two failures loop again and the third
                    // failure is rethrown to the caller.
                    if (retryCount == ClockDeviceControl.RetryCount)
                        throw;
                    continue;
                }
            }

            return templates;
        }



        /// <summary>
        /// Erases every template on the device. Unlike the single-item helpers, it never throws:
        /// when retries run out it flags a device I/O error, sets _mustLoadTemplates so the
        /// template list is read again, and cancels the worker through e.Cancel.
        /// </summary>
        private void DeleteAllUserTemplates(BackgroundWorker worker, DoWorkEventArgs e)
        {
            var retryCount = 0;
            while (!_cancelPendingJobs)
            {
                try
                {
                    ClockDeviceControl.DeleteAllTemplate();
                    // Clearing the pending flag on success keeps a later run of the job chain from
                    // erasing the device a second time.
                    _deleteAllFingerprints = false;
                    break;
                }
                catch (Exception)
                {
                    retryCount++;
                    CleareBuffer();
                    if (retryCount == ClockDeviceControl.RetryCount)
                    {
                        _bkWorkerErrorMsg = MainResource.ErrorInDeletingUserTemplateStr;
                        _isDeviceIoError = true;
                        _mustLoadTemplates = true;
                        e.Cancel = true;
                        break;
                    }
                }
                // A user cancel is only checked after a failed attempt, because a successful
                // delete leaves the loop through the break above.
                if (worker.CancellationPending)
                {
                    _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                    e.Cancel = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes each fingerprint queued in _mustDeleteFingerprints. Each item is taken from the
        /// head of the list and removed only after its delete succeeds, so a failure leaves the
        /// failing item and everything after it queued. Progress is counted in items, against a
        /// maximum equal to the starting count.
        /// </summary>
        private void DeleteUserTemplates(BackgroundWorker worker, DoWorkEventArgs e)
        {
            _progressBarMaxValue = _mustDeleteFingerprints.Count;
            var progressValue = 0;

            try
            {
                // An ST_Vision clock has to be held in PC control while templates are changed. The
                // finally block releases it even when the loop exits through an exception.
                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision))
                    ClockDeviceControl.Clock.WaitForPcControl(true);

                while (true)
                {
                    if (_mustDeleteFingerprints.Count == 0)
                        break;

                    var mainFingerprint = _mustDeleteFingerprints[0];
                    try
                    {
                        var uID = mainFingerprint.Person.Perno;
                        // DeleteUserTemplate rethrows once its retries are exhausted. Any failure
                        // here ends the whole job as a device I/O error, so
                        // DoApplyingChangesCompleted will offer a reconnect.
                        DeleteUserTemplate(uID, mainFingerprint.FingerIndex, mainFingerprint.FingerPrint.FingerNumber);
                    }
                    catch (Exception)
                    {
                        _bkWorkerErrorMsg = MainResource.ErrorInDeletingUserTemplateStr;
                        _isDeviceIoError = true;
                        e.Cancel = true;
                        break;
                    }

                    _mustDeleteFingerprints.RemoveAt(0);

                    progressValue++;
                    _bkWorkerCurrentStateSubMsg = string.Format("{0} {1}-{2} ", MainResource.DeletingStr, mainFingerprint.Person.Perno, mainFingerprint.FingerIndex);
                    worker.ReportProgress(progressValue);


                    if (worker.CancellationPending)
                    {
                        _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                        e.Cancel = true;
                        break;
                    }
                }
            }
            finally
            {
                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision))
                    ClockDeviceControl.Clock.WaitForPcControl(false);

                // For ST_Shine, the clock is only taken out of PC mode when the flag says it is in
                // that mode. The flag then records whether the release call failed.
                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Shine))
                    if (ClockDeviceControl.IsClockInPcMode)
                        ClockDeviceControl.IsClockInPcMode = !ClockDeviceControl.Clock.WaitForPcControlStShine(false);
            }
        }


        /// <summary>
        /// Deletes one template slot. Indexes above 9 are clamped to 9, so an index of 12 deletes
        /// slot 9. Retries follow the same pattern as GetUserTemplate, and the final failure is
        /// rethrown.
        /// </summary>
        private void DeleteUserTemplate(long CardNumber, int index, int FingerNumber)
        {
            if (index > 9)
                index = 9;
            var retryCount = 0;
            while (!_cancelPendingJobs)
            {
                try
                {
                    ClockDeviceControl.DeleteTemplate(index, FingerNumber, CardNumber);
                    break;
                }
                catch (Exception)
                {
                    retryCount++;
                    CleareBuffer();
                    if (retryCount == ClockDeviceControl.RetryCount)
                        throw;
                    continue;
                }

            }
        }



        /// <summary>
        /// Copies queued device templates into the shared database list. Each item is removed from
        /// _mustCopy2PcFingerprints before it is copied, so an item that fails is dropped rather
        /// than retried. Any exception from the setup or the loop is swallowed by the outer catch,
        /// and the finally block still releases PC control.
        /// </summary>
        private void CopyUserTemplatesToPc(BackgroundWorker worker, DoWorkEventArgs e)
        {
            _progressBarMaxValue = _mustCopy2PcFingerprints.Count;
            var progressValue = 0;
            try
            {

                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision))
                   ClockDeviceControl.Clock.WaitForPcControl(true);

                // IsClockInPcMode is only updated by entering PC mode when it is not already set.
                // This keeps the flag in step with the clock across jobs that run one after
                // another.
                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Shine))
                    if (!ClockDeviceControl.IsClockInPcMode)
                        ClockDeviceControl.IsClockInPcMode = ClockDeviceControl.Clock.WaitForPcControlStShine(true);
                while (true)
                {
                    if (_mustCopy2PcFingerprints.Count == 0)
                        break;

                    var mainFingerprint = _mustCopy2PcFingerprints[0];
                    // A detached copy is built from the queue entry, so the object placed in the
                    // database list is not the one bound to the device grid.
                    var tempModel = new InTransferingFormatTemplate()
                    {
                        PersonName = mainFingerprint.PersonName,
                        Identification = mainFingerprint.Identification,
                        PersonId = mainFingerprint.Person.Perno,
                        TemplateFing = mainFingerprint.TemplateFing,
                        FingerNumber = mainFingerprint.FingerNumber,
                        CardNumber = mainFingerprint.Person.CardNumber,
                        FingerIndex = mainFingerprint.FingerIndex,
                        SensorType = mainFingerprint.SensorType,
                        Quality = mainFingerprint.Quality,
                    };
                    // The progress value is counted per item taken off the queue, even when that
                    // item's copy ends the loop.
                    _mustCopy2PcFingerprints.Remove(mainFingerprint);
                    
                    try
                    {
                        progressValue++;

                        // The lock is held on the database list itself, so a copy does not run
                        // while other code that locks the same list is changing it.
                        lock (DataBaseTemplates.InTransferingFormatTemplatesInDataBase)
                        {
                            // A false result from the per-model copy ends the whole loop. Here,
                            // break leaves the while loop, because a lock block is not a loop.
                            if (!DoCopyUserTemplateToPc(tempModel))
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // An exception during the copy is reported as a missing template and
                        // cancels the worker. Unlike the enroll and delete jobs, it is not flagged
                        // as a device I/O error.
                        _bkWorkerErrorMsg = MainResource.TemplateNotFount;
                        e.Cancel = true;
                        break;
                    }
                    _bkWorkerCurrentStateSubMsg = string.Format("{0} {1}-{2} ", MainResource.CopyingStr, tempModel.PersonId, tempModel.FingerIndex);
                    worker.ReportProgress(progressValue);


                    if (worker.CancellationPending)
                    {
                        _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                        e.Cancel = true;
                        break;
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision))
                {
                    ClockDeviceControl.Clock.WaitForPcControl(false);
                }

                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Shine))
                {
                    // ST_Shine gets an extra session-free wait before PC mode is left. The PC-mode
                    // flag is then cleared only if leaving PC mode succeeds.
                    ClockDeviceControl.Clock.WaitForPcControlStShineWithoutOpenSession();
                    if (ClockDeviceControl.IsClockInPcMode)
                        ClockDeviceControl.IsClockInPcMode = !ClockDeviceControl.Clock.WaitForPcControlStShine(false);
                }
            }
        }
        /// <summary>
        /// Runs only for ST_Vision clocks set to dump by card number. It rebinds each device-grid
        /// row to a matching virtual person: one with the same card number whose Perno equals that
        /// card number read as a number. For example, card "1024" with Perno 1024 matches, while
        /// card "1024" with Perno 7 does not.
        /// </summary>
        public void RefreshDgVsensorForExportTypeCard()
        {
            if(this.ClockSetting.Model == ClockDeviceType.ST_Vision)
            {
                if(this.ClockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
                {
                    foreach (InTransferingFormatTemplate inTransferingFormatRow in this.InDeviceInTransferingFormatTemplates)
                    {
                        if(this.VirtualPersonsList != null)
                        {
                            foreach(Person virtualPerson in this.VirtualPersonsList)
                            {
                                // The card-number comparison comes first. Because &&
                                // short-circuits, the numeric conversion only runs for persons
                                // whose card number already matches the row.
                                if(string.Compare(inTransferingFormatRow.Person.CardNumber, virtualPerson.CardNumber) == 0 && virtualPerson.Perno == Convert.ToInt64(virtualPerson.CardNumber))
                                {
                                    inTransferingFormatRow.Person = virtualPerson;

                                }
                            }
                        }
                    }
                    // Setting the grid's DataSource to null before assigning the same collection
                    // again forces the grid to rebind and show the replaced Person objects.
                    this.InTransferingFormatTemplateCollectionViewer1.DataSource = null;
                    this.InTransferingFormatTemplateCollectionViewer1.DataSource = this.InDeviceInTransferingFormatTemplates;
                }
            }
        }
        /// <summary>
        /// Chooses the copy routine by clock type. StPlus, PocketClock and ST_Shine go through the
        /// StPro routine, and its false result stops the copy loop. Every other type uses the
        /// StVision routine and always reports success.
        /// </summary>
        private bool DoCopyUserTemplateToPc(InTransferingFormatTemplate mainFingerprint)
        {
            switch (ClockDeviceControl.ClockType)
            {
                case ClockDeviceType.StPlus:
                    case ClockDeviceType.PocketClock:
                case ClockDeviceType.ST_Shine:
                    return CopyTemplateToPcForStPro(mainFingerprint);
                default:
                    CopyTemplateToPcForStVision(mainFingerprint);
                    return true;
            }
        }

        /// <summary>
        /// Adds one template to the shared database list under _dataBaseTemplatesLock. Any
        /// exception is swallowed, so the caller cannot tell whether the add happened.
        /// </summary>
        private void AddFingerprintToDb(InTransferingFormatTemplate newFingerprint)
        {
            try
            {
                lock (_dataBaseTemplatesLock)
                {
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(newFingerprint);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Enrolls the queued templates onto the device. First every entry is reset to the OK
        /// state. Clocks other than ST_Vision and ST_Shine then get a duplicate pre-check that
        /// marks entries and removes them from the queue. Finally, each entry still in the OK state
        /// is enrolled, and its resulting state decides whether it leaves the queue. Entries left
        /// with other states stay queued, which DoApplyingChangesCompleted reports as a partial
        /// failure.
        /// </summary>
        private void CopyUserTemplatesToDevice(BackgroundWorker worker, DoWorkEventArgs e)
        {
            _mustCopy2DeviceFingerprints.ForEach(fp => fp.LastScanErrorState = ScanState.OK);

            // ST_Shine needs the employee records written outside PC mode, so it leaves PC mode
            // first. It enters PC mode again further down, before the templates are enrolled.
            if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Shine))
            {
                if (ClockDeviceControl.IsClockInPcMode)
                    ClockDeviceControl.IsClockInPcMode = !ClockDeviceControl.Clock.WaitForPcControlStShine(false);

                AddUpdateAllUsersForStShine();
            }
            if (!ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision) &&
                !ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Shine))
            {
                // Templates are grouped per person so the device's existing templates are read
                // once for each person instead of once for each fingerprint.
                var templatesByPerson = _mustCopy2DeviceFingerprints.OrderBy(f => f.Person.Perno).ThenBy(f => f.FingerPrint.FingerNumber).ThenBy(f => f.FingerIndex).GroupBy(g => g.Person.Perno);
                Dictionary<long, List<byte[]>> list = new Dictionary<long, List<byte[]>>();
                foreach (var s in templatesByPerson)
                {
                    try
                    {
                        // Persons whose templates cannot be read, or who have none, get no entry
                        // in the dictionary. Their fingerprints skip the pre-check and go straight
                        // to enrolling.
                        var q = ClockDeviceControl.GetUserTemplate(s.Key);
                        if (q != null)
                            list.Add(s.Key, q);
                    }
                    catch { }

                }
                foreach (var template in templatesByPerson)
                {
                    if (list.All(f => f.Key != template.Key))
                        continue;

                    foreach (var mainFingerprint in template)
                    {
                        try
                        {
                            // Entries with a finger index of -1 get no pre-check. They keep the OK
                            // state, so the enroll loop still processes them.
                            if (mainFingerprint.FingerIndex == -1)
                                continue;

                            if (mainFingerprint.FingerPrint.Template == null)
                            {
                                mainFingerprint.LastScanErrorState = ScanState.InvalidTemplate;
                                _mustCopy2DeviceFingerprints.Remove(mainFingerprint);
                                continue;
                            }
                            // Matching against the sensor first catches a finger that is already
                            // enrolled under this person, even when its stored bytes differ from
                            // the new template.
                            var validationResult = ClockDeviceControl.Clock.Sensor.VerifybyTemplate((int)mainFingerprint.Person.Perno, mainFingerprint.FingerPrint.Template);
                            if (validationResult.ScanState == ScanState.OK || validationResult.ScanState == ScanState.Match)
                            {
                                mainFingerprint.LastScanErrorState = ScanState.FingerprintDuplicated;
                                _mustCopy2DeviceFingerprints.Remove(mainFingerprint);
                                continue;
                            }

                            var currentTemplates = list.SingleOrDefault(f => f.Key == template.Key).Value;

                            // The byte comparison only counts templates of the same length. If
                            // fewer than 10 percent of the bytes differ, the new template is
                            // treated as a duplicate. With 500-byte templates, 40 differing bytes
                            // gives 40*100/500 = 8, a duplicate, while 50 gives 10, which is not.
                            // The division is on integers, so the percentage is rounded down.
                            foreach (var currentTemplate in currentTemplates)
                            {
                                var sameSize = currentTemplate.Length == mainFingerprint.FingerPrint.Template.Length;
                                var countOfDiferences = 0;
                                if (sameSize)
                                {

                                    for (int i = 0; i < currentTemplate.Length; i++)
                                        if (!mainFingerprint.FingerPrint.Template[i].Equals(currentTemplate[i]))
                                            countOfDiferences++;

                                    var differencePercentage = countOfDiferences * 100 / currentTemplate.Length;
                                    sameSize = differencePercentage < 10;
                                }
                                if (!sameSize)
                                    continue;

                                mainFingerprint.LastScanErrorState = ScanState.FingerprintDuplicated;
                                _mustCopy2DeviceFingerprints.Remove(mainFingerprint);

                                break;
                            }
                        }
                        catch
                        { }
                    }
                }
            }

            // The progress maximum is taken after the pre-check, so entries removed as duplicates
            // or invalid do not count toward it.
            _progressBarMaxValue = _mustCopy2DeviceFingerprints.Count;
            var progressValue = 0;
            _inCopyUserTemplatesToDevice = true;
            try
            {
                // The step starts at 1. For ST_Vision it becomes whatever
                // CopyUserToDeviceForStVision2 returns, so one entry can advance the progress bar
                // by more than one.
                var enrollDoubleTemplate = 1;

                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision))
                {
                    ClockDeviceControl.Clock.WaitForPcControl(true);
                }

                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Shine))
                {
                    if (!ClockDeviceControl.IsClockInPcMode)
                        ClockDeviceControl.IsClockInPcMode = ClockDeviceControl.Clock.WaitForPcControlStShine(true);
                    
                }
                while (true)
                {
                    // The loop ends once no entry is in the OK state. Each enroll either removes
                    // its entry or leaves it with a non-OK state, and either way that entry is
                    // never picked again.
                    if (_mustCopy2DeviceFingerprints.Count(fp => fp.LastScanErrorState == ScanState.OK) == 0)
                        break;

                    var fingerprint = _mustCopy2DeviceFingerprints.FirstOrDefault(fp => fp.LastScanErrorState == ScanState.OK);
                    if (fingerprint == null)
                        continue;

                    var user = new InTransferingFormatTemplate()
                    {
                        CardNumber = fingerprint.Person.CardNumber,
                        FingerIndex = fingerprint.FingerIndex,
                        SensorType = fingerprint.SensorType,
                        Quality = fingerprint.Quality,
                        FingerNumber = fingerprint.FingerNumber,
                        PersonId = fingerprint.Person.Perno,
                        PersonName = fingerprint.PersonName,
                        TemplateFing = fingerprint.TemplateFing
                    };

                    try
                    {

                        if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision))
                        {
                            enrollDoubleTemplate = CopyUserToDeviceForStVision2(user);
                        }
                        else if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Shine))
                        {
                            // An ST_Shine entry without a template is not sent. Its state stays
                            // OK, so it is removed below as if it had been copied.
                            if (fingerprint.FingerPrint.Template != null)
                            {
                                EnrollUserByTemplate(user);
                            }
                        }
                        else
                            EnrollUserByTemplate(user);
                    }
                    catch (HardwareException ex)
                    {
                        // A HardwareException carries the device's own message, which is shown
                        // after the generic enroll error text.
                        _bkWorkerErrorMsg = string.Format("{0}\r\n{1}", MainResource.ErrorInEnrollingUserTemplateStr, ex.Message);
                        _isDeviceIoError = true;
                        e.Cancel = true;
                        break;
                    }
                    catch (Exception)
                    {
                        _bkWorkerErrorMsg = MainResource.ErrorInEnrollingUserTemplateStr;
                        _isDeviceIoError = true;
                        e.Cancel = true;
                        break;
                    }

                    if (fingerprint.LastScanErrorState == ScanState.Match ||
                        fingerprint.LastScanErrorState == ScanState.OK)
                    {
                        _mustCopy2DeviceFingerprints.Remove(fingerprint);
                    }
                    else if (fingerprint.LastScanErrorState == ScanState.FingerprintMemoryFull)
                    {
                        _bkWorkerErrorMsg = MainResource.SensorMemFullStr;
                        e.Cancel = true;
                        break;
                    }
                    else if (fingerprint.LastScanErrorState == ScanState.FingerprintDuplicated)
                    {
                        _bkWorkerErrorMsg = MainResource.ExistFingerStr;
                    }

                    progressValue += enrollDoubleTemplate;
                    _bkWorkerCurrentStateSubMsg = string.Format("{0} {1}-{2} ", MainResource.CopyingStr, fingerprint.Person.Perno, fingerprint.FingerIndex);
                    // The grid row for this entry is remembered so the progress handler can clear
                    // its error text and repaint it. The value is -1 when the entry is not in the
                    // device grid.
                    _invalidateRowIndex = InDeviceInTransferingFormatTemplates.IndexOf(fingerprint);
                    worker.ReportProgress(progressValue);

                    if (worker.CancellationPending)
                    {
                        _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                        e.Cancel = true;
                        break;
                    }
                }
                user = null;
            }
            finally
            {
                _inCopyUserTemplatesToDevice = false;
                if (ClockDeviceControl.ClockType.Equals(ClockDeviceType.ST_Vision))
                    ClockDeviceControl.Clock.WaitForPcControl(false);

                // This flag is set whatever the outcome, so the device-management form reloads its
                // data directly from the database.
                LoadDirectFromDBInFrmDeviceManagement = true;
            }
        }

        /// <summary>
        /// Writes an employee record to an ST_Shine clock for each queued fingerprint still in the
        /// OK state. A person with several fingerprints is written once per fingerprint. An empty
        /// card number is sent as "0", and backspace characters are removed from the last name.
        /// </summary>
        private void AddUpdateAllUsersForStShine()
        {
            var errors = _mustCopy2DeviceFingerprints.Where(fp => fp.LastScanErrorState == ScanState.OK).ToList();
            foreach (var fp in errors)
            {
                var temp = new EmployeeRecord();
                temp.EmployeeId = fp.Person.Perno;
                temp.FirstName = fp.Person.FirstName.Trim();
                temp.GetIoImage = fp.Person.GetIoImage;
                temp.IsIoAllowed = fp.Person.IsIoAllowed;
                temp.LastName = fp.Person.LastName.Replace("\b", string.Empty).Trim();
                temp.Manager = fp.Person.Manager;
                temp.CardId = string.IsNullOrEmpty(fp.Person.CardNumber) ? "0" : fp.Person.CardNumber;
                temp.ManagerPassword = fp.Person.ManagerPassword;
                temp.PersonalImage = fp.Person.PersonelImage;
                temp.IsRelayAllowed = fp.Person.IsRelayAllowed;
                ClockDeviceControl.Clock.AddUpdateUserStShine(temp);
            }
        }
        /// <summary>
        /// Enrolls one template on the device, rotating a copy first when required. The call
        /// returns as soon as the device answers with a state that is final: OK, Match, memory
        /// full, index duplicated or fingerprint duplicated. Any other state is retried by throwing
        /// into its own catch. With a RetryCount of 3, the third such answer leaves the loop
        /// without throwing, and the failing state stays in LastScanErrorState. An exception thrown
        /// by the device itself is rethrown once the retry count is reached.
        /// </summary>
        private void EnrollUserByTemplate(InTransferingFormatTemplate fingerprint)
        {
            var retryCount = 0;
            // ToArray gives a separate buffer, so the in-place rotation does not change the
            // template held by the queued entry.
            var fpTemplate = fingerprint.TemplateFing.ToArray();
            if (ClockDeviceControl.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
            {
                var x = new Suprema.UFMatcher();
                x.RotateTemplate(fpTemplate, fpTemplate.Length);
            }
            while (!_cancelPendingJobs)
            {
                try
                {
                    var scanState = ClockDeviceControl.EnrollByTemplate(Convert.ToInt64(fingerprint.PersonId), fingerprint.FingerNumber, fpTemplate, 0 ,_enrollMode);
                    fingerprint.LastScanErrorState = scanState;
                    switch (scanState)
                    {
                        case ScanState.OK:
                        case ScanState.Match:
                        case ScanState.FingerprintMemoryFull:
                        case ScanState.IndexDuplicated:
                        case ScanState.FingerprintDuplicated:
                            return;
                    }
                    if (retryCount < ClockDeviceControl.RetryCount - 1)
                        throw new HardwareException(scanState.ToString());
                    break;
                }
                catch (Exception)
                {
                    retryCount++;
                    CleareBuffer();
                    if (retryCount == ClockDeviceControl.RetryCount)
                        throw;
                    continue;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. A value of -1 means a new step has
        /// started and updates the step header line. Any other value updates the sub-message and
        /// the progress bar from the fields that the worker set just before reporting.
        /// </summary>
        private void DoApplyingChangesProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == -1)
            {
                lblStatusMsg.Text = string.Format("{0} {1} {2} {3} : {4}", MainResource.StepStr, _currentApplyingChangesStep, MainResource.OfStr, _maxApplyingChangesSteps, _bkWorkerCurrentStateMsg);
            }
            else
            {
                lblStatusSubMsg.Text = _bkWorkerCurrentStateSubMsg;
                progressBar.Maximum = _progressBarMaxValue;
                // Errors from the progress value or the grid row, such as a row index of -1, are
                // swallowed so that a UI update can never stop the job.
                try
                {
                    progressBar.Value = e.ProgressPercentage;

                    if (_inCopyUserTemplatesToDevice)
                    {
                        InTransferingFormatTemplateCollectionViewer1.Rows[_invalidateRowIndex].ErrorText = string.Empty;
                        InTransferingFormatTemplateCollectionViewer1.InvalidateRow(_invalidateRowIndex);
                    }

                }
                catch
                { }

            }
        }

        /// <summary>
        /// Finishes a run of the job chain. It detaches the three worker handlers so the shared
        /// backgroundWorker can be wired for another operation, then shows success, partial success
        /// or the stored error. ApplyingChangesCompleted is raised in every case, from the finally
        /// block.
        /// </summary>
        private void DoApplyingChangesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                backgroundWorker.DoWork -= DoApplyingChanges;
                backgroundWorker.ProgressChanged -= DoApplyingChangesProgressChanged;
                backgroundWorker.RunWorkerCompleted -= DoApplyingChangesCompleted;

                SetClockButtonsState(false);
                InTransferingFormatTemplateCollectionViewer1.Invalidate(true);


                if (!e.Cancelled)
                {
                    ClearBackgroundWorkerProgressStatus();
                    SetClockState(ClockState.Connected);
                    // Entries still queued for the device after a run that was not cancelled are
                    // the ones that failed. Any left make the run count as completed with errors.
                    if (_mustCopy2DeviceFingerprints.Count == 0)
                        lblStatusMsg.Text = MainResource.OperationCompletedSuccessfullyStr;
                    else
                    {
                        ShowMessage(MainResource.OperationCompletedWithSomeErrorsStr, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        lblStatusMsg.Text = MainResource.OperationCompletedWithSomeErrorsStr;
                    }
                    RunBackgroundWorkerForLoadUserTemplates();
                }
                else if (!string.IsNullOrEmpty(_bkWorkerErrorMsg))
                {
                    // A device I/O error marks the clock disconnected, disables the controls and
                    // wires the OK button to ReconnectClick, so dismissing the message starts a
                    // reconnect. A run cancelled with an empty error message shows nothing.
                    if (_isDeviceIoError)
                    {
                        SetClockState(ClockState.Disconnected);
                        UpdateControlsState(false);
                        btnOk.Click += ReconnectClick;
                        ShowMessage(string.Format("{0}\r\n{1}", _bkWorkerErrorMsg, MainResource.ReconnectingStr), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        ShowMessage(_bkWorkerErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        ClearBackgroundWorkerProgressStatus();
                        SetClockState(ClockState.Connected);
                    }
                }
            }
            finally
            {
                if (ApplyingChangesCompleted != null)
                    ApplyingChangesCompleted(this, new EventArgs());
            }

        }


        /// <summary>
        /// The select-all and delete buttons need both the requested state and at least one
        /// template row in the device grid. Stop and apply depend on the state alone.
        /// </summary>
        private void UpdateControlsState(bool newState)
        {
            DeviceSelectAllButton.Enabled = newState && InDeviceInTransferingFormatTemplates.Any();
            StopButton.Enabled = newState;
            DeviceApplyButton.Enabled = newState;
            DeleteAllButton.Enabled = newState && InDeviceInTransferingFormatTemplates.Any();
            DeviceDeleteButton.Enabled = newState && InDeviceInTransferingFormatTemplates.Any();
        }

        /// <summary>
        /// Does nothing when no job is running. Otherwise it asks the worker to cancel and sets
        /// _cancelPendingJobs, which also ends every device retry loop at its next check.
        /// </summary>
        private void CancelPendingJobs()
        {
            if (!backgroundWorker.IsBusy)
                return;

            backgroundWorker.CancelAsync();
            _cancelPendingJobs = true;
        }

        private void StopButtonClick(object sender, EventArgs e)
        {
            CancelPendingJobs();
        }

        /// <summary>
        /// Shows an in-control message panel centered over the template grid instead of a modal
        /// dialog, and sets NeedAttention. Hand messages are red, Question messages green and all
        /// others black. Button sets other than OK and YesNo leave every button hidden.
        /// </summary>
        private void ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            NeedAttention = true;

            panelMessage.Left = (InTransferingFormatTemplateCollectionViewer1.Width - panelMessage.Width) / 2;
            panelMessage.Top = (InTransferingFormatTemplateCollectionViewer1.Height - panelMessage.Height) / 2;

            lblMsg.Text = message;


            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    lblMsg.ForeColor = Color.Red;
                    break;
                case MessageBoxIcon.Question:
                    lblMsg.ForeColor = Color.Green;
                    break;
                default:
                    lblMsg.ForeColor = Color.Black;
                    break;
            }


            btnOk.Visible = false;
            btnYes.Visible = false;
            btnNo.Visible = false;
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    btnOk.Visible = true;
                    break;
                case MessageBoxButtons.YesNo:
                    btnYes.Visible = true;
                    btnNo.Visible = true;
                    break;
            }


            panelMessage.Visible = true;
        }

        /// <summary>
        /// Blocks the caller until any running job has stopped. It polls every 100 ms and pumps
        /// messages in between, so the worker's ProgressChanged and RunWorkerCompleted handlers can
        /// still run on the UI thread while it waits.
        /// </summary>
        private void CheckBackgroundWorker()
        {
            if (!backgroundWorker.IsBusy)
                return;

            CancelPendingJobs();
            while (backgroundWorker.IsBusy)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }


        public ClockDevice ClockSetting
        {
            get
            {
                return _clockSetting;
            }
        }
        /// <summary>
        /// Set by ShowMessage whenever a message panel is shown.
        /// </summary>
        public bool NeedAttention { get; private set; }
        public ClockState ClockState { get; private set; }
        public bool Busy { get; private set; }
    }
}
