/*
 * Applies pending template changes between this clock control, the template database lists and a
 * face or fingerprint device, and runs the related progress display and background tasks.
 * CopyTemplatesToDevice fills the _mustCopyToClock queue. The BackgroundWorker handler
 * DoApplyDatas then empties _mustDeleteFromClock before sending _mustCopyToClock, so deletions
 * always precede sends. It reports to DoApplyDatasProgressChanged, and DoApplyDatasCompleted
 * unhooks the handlers, clears both queues and rebinds the grid. CheckExistedTemplatesAndSetIndex
 * prepares a database copy of a template and rejects duplicates. The *StartTask methods keep one
 * Task per TaskType by cancelling and awaiting the previous one before registering a new one.
 */
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using DeviceManagement.Controls.Clocks;
using DeviceManagement.Controls.Messages;
using DeviceManagement.Controls.Other;
using BRIRARIA.FingerDataAccess;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;

namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region Definitions
        /// <summary>
        /// Returns a fresh copy of the template ready to be saved, or null when the database
        /// already holds a conflicting record; every rejection also queues a per-person error in
        /// MessageBoxManager.Messages for the caller to show.
        /// </summary>
        private InTransferingFormatTemplate CheckExistedTemplatesAndSetIndex(InTransferingFormatTemplate temporaryTemplate)
        {
            // Id is reset to 0, HaveToBeDeleted to false and HaveToBeSaved to true, so the copy is
            // treated as a new record; every other field, including the Person reference, is taken
            // from the input unchanged.
            var recordTemplate = new InTransferingFormatTemplate
            {
                Person = temporaryTemplate.Person,
                CardNumber = temporaryTemplate.CardNumber,
                FingerNumber = temporaryTemplate.FingerNumber,
                Id = 0,
                Identification = temporaryTemplate.Identification,
                TemplateFing = temporaryTemplate.TemplateFing,
                TemplateFace = temporaryTemplate.TemplateFace,
                FingerIndex = temporaryTemplate.FingerIndex,
                PersonName = temporaryTemplate.PersonName,
                DeviceModel = temporaryTemplate.DeviceModel,
                PersonId = temporaryTemplate.PersonId,
                Quality = temporaryTemplate.Quality,
                FaceDataId = temporaryTemplate.FaceDataId,
                TemplateType = temporaryTemplate.TemplateType,
                Image = temporaryTemplate.Image,
                HaveToBeDeleted = false,
                HaveToBeSaved = true,
                Message = temporaryTemplate.Message,
                TemplateFingString = temporaryTemplate.TemplateFingString,
                SetImageButton = temporaryTemplate.SetImageButton,
                GetImageButton = temporaryTemplate.GetImageButton,
                PersonalCode = temporaryTemplate.PersonalCode,
                HasError = temporaryTemplate.HasError,
                Status = temporaryTemplate.Status,
                StatusImage = temporaryTemplate.StatusImage,
                SetNameButton = temporaryTemplate.SetNameButton,
                LastScanErrorState = temporaryTemplate.LastScanErrorState,
                SensorType = temporaryTemplate.SensorType
            };

            // When dumping is keyed on card number, an existing person whose CardNumber equals the
            // device Perno in text form replaces the copied Person; with no match the incoming
            // Person is kept.
            if (ClockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
            {
                // Perno is compared through ToString, so a Perno of 1234 matches only a CardNumber
                // stored exactly as "1234".
                var existedPerson = _fingerprintModel.Persons.FirstOrDefault(person => person.CardNumber == recordTemplate.Person.Perno.ToString());
                if (existedPerson != null)
                    recordTemplate.Person = existedPerson;
            }

            // Each template type has its own duplicate rule: fingers get the next free index,
            // faces are refused on face device models, and personal info is refused if the person
            // has any record at all.
            if (recordTemplate.TemplateType == TemplateType.Finger)
            {
                // The filter already fixes FingerNumber, so the ordering effectively picks the
                // entry with the highest FingerIndex for that person and finger.
                var lastFinger = DataBaseTemplates.InTransferingFormatTemplatesInDataBase
                    .Where(t => t.PersonId == recordTemplate.PersonId && t.TemplateType == TemplateType.Finger && t.FingerNumber == recordTemplate.FingerNumber)
                    .OrderBy(t => t.FingerNumber)
                    .ThenBy(t => t.FingerIndex)
                    .LastOrDefault();
                // When no earlier template exists for this finger, the incoming FingerIndex is
                // kept as is.
                if (lastFinger != null)
                {
                    // Indexes above 8 are refused: a last index of 8 gives the new template 9,
                    // while a last index of 9 rejects the template.
                    if (lastFinger.FingerIndex > 8)
                    {
                        MessageBoxManager.Messages.Add(new KeyValuePair<long, MessageType>(recordTemplate.PersonId, MessageType.ErrorOutNumberedFingerPrintOnDatabase));
                        return null;
                    }
                    recordTemplate.FingerIndex = lastFinger.FingerIndex + 1;
                }
            }
            else if (recordTemplate.TemplateType == TemplateType.Face)
            {
                // Only a face for the same person and the same DeviceModel counts; a face stored
                // for another model does not block this one.
                var existedFace = DataBaseTemplates.InTransferingFormatTemplatesInDataBase
                    .LastOrDefault(t => t.PersonId == recordTemplate.PersonId && t.DeviceModel == recordTemplate.DeviceModel && t.TemplateType == TemplateType.Face);
                if (existedFace != null)
                {
                    // For other device models an existing face does not reject the template, and
                    // it is returned for saving.
                    if (recordTemplate.DeviceModel == ClockDeviceType.Face || recordTemplate.DeviceModel == ClockDeviceType.FaceZk)
                    {
                        MessageBoxManager.Messages.Add(new KeyValuePair<long, MessageType>(recordTemplate.PersonId, MessageType.ErrorExistedFaceOnDatabase));
                        return null;
                    }
                }
            }
            else if (recordTemplate.TemplateType == TemplateType.PersonalInfo)
            {
                // Any stored template for the person, of any type, blocks a new personal-info
                // record.
                if (DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Any(t => t.PersonId == recordTemplate.PersonId))
                {
                    MessageBoxManager.Messages.Add(new KeyValuePair<long, MessageType>(recordTemplate.PersonId, MessageType.ErrorExistedPersonInfoOnDatabase));
                    return null;
                }
            }
            return recordTemplate;
        }

        /// <summary>
        /// Blocks the calling thread while still pumping UI messages, first until _ready2Add is set
        /// and then until the face worker stops being busy, and only then queues the templates and
        /// enables the control buttons.
        /// </summary>
        public void CopyTemplatesToDevice(List<InTransferingFormatTemplate> inTransferingFormatTemplateList)
        {
            // This loop has no sleep, so it spins on DoEvents until another handler sets
            // _ready2Add.
            while (true)
            {
                Application.DoEvents();
                if (_ready2Add)
                    break;
            }
            // The 100 ms sleep between message pumps keeps the wait for _clockBusyFace from
            // spinning at full speed.
            while (_clockBusyFace)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
            // Templates are only queued here; nothing reaches the device until the apply worker
            // runs SendTemplatesToDevice.
            foreach (var template in inTransferingFormatTemplateList)
            {
                _mustCopyToClock.Add(template);
            }
            // The buttons are refreshed only when the queue is non-empty, so passing an empty list
            // leaves the UI state unchanged.
            if (_mustCopyToClock.Count > 0)
                UpdateControlButtonsAbility(true, true, true, true);
            Application.DoEvents();
        }

        /// <summary>
        /// BackgroundWorker DoWork handler; it runs off the UI thread, which is why every grid or
        /// progress update below goes through Invoke or BeginInvoke.
        /// </summary>
        private void DoApplyDatas(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null) return;
            // Cancellation is checked before any work, so a cancelled run leaves both queues
            // untouched until DoApplyDatasCompleted clears them.
            if (CheckCancellationPending(worker, e, ClockState.Disconnected)) return;
            // The worker thread takes the control's stored culture so that resource strings built
            // during the run match the UI language.
            Thread.CurrentThread.CurrentUICulture = _culture;
            // A delete-all request replaces any individually queued deletions with every template
            // currently listed for the device, and the flag is reset so it applies to one run
            // only.
            if (_deleteAll)
            {
                _mustDeleteFromClock.Clear();
                foreach (var template in InDeviceInTransferingFormatTemplates)
                {
                    _mustDeleteFromClock.Add(template);
                }
                _deleteAll = false;
            }
            // Deletion runs first because it can also take still-unsent templates out of
            // _mustCopyToClock, which SendTemplatesToDevice then iterates.
            if (_mustDeleteFromClock.Count > 0)
                DeleteTemplateFromDevice(worker, e);
            if (_mustCopyToClock.Count > 0)
                SendTemplatesToDevice(worker, e);
        }

        /// <summary>
        /// Removes each queued template from the device, or from the send queue if it was never
        /// sent, then updates the in-device list; progress counts one unit per template.
        /// </summary>
        private void DeleteTemplateFromDevice(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Reporting 0 before the maximum is set makes the progress handler reset the bar at
            // the start of this phase.
            worker.ReportProgress(0);
            // When called from the worker the maximum is posted asynchronously, so the first
            // progress reports can arrive before _progressBarMaxValue holds this count.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { _progressBarMaxValue = _mustDeleteFromClock.Count; });
            }
            else
            {
                _progressBarMaxValue = _mustDeleteFromClock.Count;
            }
            int progress = 0;
            foreach (var template in _mustDeleteFromClock)
            {
                // A cancellation returns at once; templates already deleted stay deleted and
                // _mustDeleteFromClock is not cleared on this path.
                if (CheckCancellationPending(worker, e, ClockState.Disconnected)) return;
                worker.ReportProgress(++progress);
                try
                {
                    bool deleted = false;
                    // A template still marked HaveToBeSaved has not reached the device, so
                    // deleting it only drops it from the send queue and no device call is made.
                    if (template.HaveToBeSaved)
                    {
                        _mustCopyToClock.Remove(template);
                        deleted = true;
                    }
                    else if (template.TemplateType == TemplateType.PersonalInfo)
                    {
                        // Personal info is deleted as a whole user by Perno; finger templates are
                        // deleted by finger number and face templates by FingerIndex.
                        deleted = _faceDevice.DeleteUser(template.Person.Perno);
                    }
                    else if (template.TemplateType == TemplateType.Finger)
                    {
                        deleted = _faceDevice.DeleteFingerTemplate(template.Person.Perno, template.FingerNumber);
                    }
                    else if (template.TemplateType == TemplateType.Face)
                    {
                        deleted = _faceDevice.DeleteFaceTemplate(template.Person.Perno, template.FingerIndex);
                        // On FaceZk devices a failed face delete is attempted a second time with
                        // the same arguments.
                        if (!deleted && _faceDevice.DeviceType == DeviceType.FaceZk)
                            deleted = _faceDevice.DeleteFaceTemplate(template.Person.Perno, template.FingerIndex);
                    }

                    // Only a successful delete changes the in-device list; a failed call leaves
                    // the row as it was.
                    if (deleted)
                    {
                        if (InvokeRequired)
                        {
                            // The grid's bound list is changed on the UI thread, and the worker
                            // waits for the change to finish before the next template.
                            Invoke((MethodInvoker)delegate
                            {
                                if (template.TemplateType == TemplateType.PersonalInfo)
                                {
                                    InDeviceInTransferingFormatTemplates.Remove(template);
                                }
                                else if (template.TemplateType == TemplateType.Finger || template.TemplateType == TemplateType.Face)
                                {
                                    // The grid list is searched for other templates of the same
                                    // person to decide whether this row can go or must stay as a
                                    // placeholder.
                                    var otherTemplates = InDeviceInTransferingFormatTemplates
                                        .Where(t => t.PersonId == template.PersonId && t.Id != template.Id)
                                        .ToList();
                                    // If the person still has other templates this row is dropped;
                                    // if it was the last one it becomes a personal-info
                                    // placeholder so the person stays listed.
                                    if (otherTemplates.Count > 0)
                                    {
                                        InDeviceInTransferingFormatTemplates.Remove(template);
                                    }
                                    else
                                    {
                                        // In the placeholder, -1 indexes, zero quality, no sensor
                                        // and null template data mark a person with no biometric
                                        // data.
                                        template.TemplateType = TemplateType.PersonalInfo;
                                        template.Quality = 0;
                                        template.FingerIndex = -1;
                                        template.FingerNumber = -1;
                                        template.SensorType = SensorType.None;
                                        template.TemplateFace = null;
                                        template.TemplateFing = null;
                                        template.TemplateFingString = null;
                                    }
                                }
                            });
                        }
                        else
                        {
                            // Off the worker thread, finger and face rows always become
                            // placeholders here, without checking for other templates of the same
                            // person.
                            if (template.TemplateType == TemplateType.PersonalInfo)
                            {
                                InDeviceInTransferingFormatTemplates.Remove(template);
                            }
                            else if (template.TemplateType == TemplateType.Finger || template.TemplateType == TemplateType.Face)
                            {
                                template.TemplateType = TemplateType.PersonalInfo;
                                template.Quality = 0;
                                template.FingerIndex = -1;
                                template.FingerNumber = -1;
                                template.SensorType = SensorType.None;
                                template.TemplateFace = null;
                                template.TemplateFing = null;
                                template.TemplateFingString = null;
                            }
                        }
                    }
                    // The template's in-clock name becomes the sub-message that the next progress
                    // report shows as the current status.
                    _bkWorkerCurrentStateSubMsg = template.InClockName;
                }
                catch (Exception)
                {
                }
            }
            // Clearing after the loop means every template counts as handled, including those
            // whose device call failed or threw.
            _mustDeleteFromClock.Clear();
        }

        /// <summary>
        /// ProgressChanged handler; it runs on the UI thread, so it can set the progress bar and
        /// grid directly.
        /// </summary>
        private void DoApplyDatasProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A percentage of -1 is used as a step-header signal: the status becomes "step N of M
            // : message" instead of moving the bar.
            if (e.ProgressPercentage == -1)
            {
                _bkWorkerCurrentStateMsg = string.Format("{0} {1} {2} {3} : {4}", MainResource.StepStr, _currentApplyingChangesStep, MainResource.OfStr, _maxApplyingChangesSteps, _bkWorkerCurrentStateMsg);
            }
            else
            {
                // Any other value is taken as a count against _progressBarMaxValue, not as a
                // percentage, and the status shows the latest sub-message.
                _bkWorkerCurrentStateMsg = _bkWorkerCurrentStateSubMsg;
                progressBar.Maximum = _progressBarMaxValue;
                // A value above the maximum, for instance one reported before the posted maximum
                // arrives, makes ProgressBar.Value throw ArgumentOutOfRangeException, and it is
                // ignored here.
                try
                {
                    progressBar.Value = e.ProgressPercentage;
                    // During a per-user copy, the row at _invalidateRowIndex has its error text
                    // cleared and is redrawn so its new state shows.
                    if (_inCopyUserTemplatesToDevice)
                    {
                        InTransferingFormatTemplateCollectionViewer1.Rows[_invalidateRowIndex].ErrorText = string.Empty;
                        InTransferingFormatTemplateCollectionViewer1.InvalidateRow(_invalidateRowIndex);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// RunWorkerCompleted handler; the three handlers are detached so that the next apply can
        /// attach them again without each running twice.
        /// </summary>
        private void DoApplyDatasCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            backgroundWorker.DoWork -= DoApplyDatas;
            backgroundWorker.ProgressChanged -= DoApplyDatasProgressChanged;
            backgroundWorker.RunWorkerCompleted -= DoApplyDatasCompleted;
            // Clearing _clockBusyFace lets a thread waiting in CopyTemplatesToDevice go on and
            // queue its templates.
            _clockBusyFace = false;
            _mustCopyToClock.Clear();
            _mustDeleteFromClock.Clear();
            DeviceApplyButton.Enabled = false;
            DeviceFindTableLayoutPanel.Enabled = true;
            progressBar.Visible = false;
            // Setting DataSource to null before assigning the list again makes the grid rebind and
            // show rows that the worker added, removed or changed.
            InTransferingFormatTemplateCollectionViewer1.DataSource = null;
            InTransferingFormatTemplateCollectionViewer1.DataSource = InDeviceInTransferingFormatTemplates;
            SetClockButtonsState(false);
            UpdateControlButtonsAbility(null, null, null, false);
            // The host (closing the management form) waits for this, as for the legacy apply.
            ApplyingChangesCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sends each queued template to the device and, for every one that succeeds, brings the
        /// in-device list into line with it; failed templates are flagged with HasError and a
        /// message.
        /// </summary>
        private void SendTemplatesToDevice(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                int stepCounter = 0;
                // Integer division gives one report per hundredth of the queue: 250 items gives
                // stepSize 2 and a report every second item, while fewer than 100 items gives 0
                // and a report after each item.
                int stepSize = _mustCopyToClock.Count / 100;
                int progress = 0;
                if (InvokeRequired)
                {
                    BeginInvoke((MethodInvoker)delegate { _progressBarMaxValue = _mustCopyToClock.Count; });
                }
                else
                {
                    _progressBarMaxValue = _mustCopyToClock.Count;
                }
                // The queue is iterated directly, so it must not change during the send;
                // CopyTemplatesToDevice waits on _clockBusyFace before adding.
                foreach (var mustCopyTemplate in _mustCopyToClock)
                {
                    stepCounter++;
                    // A cancellation stops after the current template; everything not yet sent
                    // stays queued until DoApplyDatasCompleted clears the queue.
                    if (CheckCancellationPending(worker, e, ClockState.Disconnected)) return;
                    bool sent = _faceDevice.SendToDevice(mustCopyTemplate);
                    if (sent)
                    {
                        // The sent template is found in the grid list by Id; if it is not there,
                        // the send still counts and nothing else is updated.
                        var inDeviceTemplate = InDeviceInTransferingFormatTemplates.FirstOrDefault(t => t.Id == mustCopyTemplate.Id);
                        if (inDeviceTemplate != null)
                        {
                            // Clearing HaveToBeSaved marks the row as present on the device, so a
                            // later delete goes to the device instead of only to the queue.
                            inDeviceTemplate.HaveToBeSaved = false;
                            var samePersonTemplates = InDeviceInTransferingFormatTemplates
                                .Where(t => t.PersonId == inDeviceTemplate.PersonId && t.Id != inDeviceTemplate.Id)
                                .ToList();
                            if (samePersonTemplates.Count > 0)
                            {
                                foreach (var samePersonTemplate in samePersonTemplates)
                                {
                                    // The person's card number, identification mode and in-clock
                                    // name from the sent template are copied to every other row of
                                    // that person, so all rows show the values now on the device.
                                    samePersonTemplate.Person.CardNumber = inDeviceTemplate.Person.CardNumber;
                                    samePersonTemplate.Person.IdentificationMode = inDeviceTemplate.Person.IdentificationMode;
                                    samePersonTemplate.Person.InClockName = inDeviceTemplate.Person.InClockName;
                                }
                                // A sent personal-info row is redundant when other rows of the
                                // person exist, since they already carry the person, so it is
                                // removed.
                                if (inDeviceTemplate.TemplateType == TemplateType.PersonalInfo)
                                {
                                    Invoke((MethodInvoker)delegate { InDeviceInTransferingFormatTemplates.Remove(inDeviceTemplate); });
                                }
                                else
                                {
                                    foreach (var existedTemplate in samePersonTemplates)
                                    {
                                        // A sibling is replaced when it is a placeholder, any face
                                        // when a face was sent, or a finger with the same
                                        // FingerNumber and FingerIndex; other siblings stay.
                                        bool replaced = existedTemplate.TemplateType == TemplateType.PersonalInfo
                                            || (existedTemplate.TemplateType == inDeviceTemplate.TemplateType
                                                && (existedTemplate.TemplateType == TemplateType.Face
                                                    || (existedTemplate.TemplateType == TemplateType.Finger
                                                        && existedTemplate.FingerNumber == inDeviceTemplate.FingerNumber
                                                        && existedTemplate.FingerIndex == inDeviceTemplate.FingerIndex)));
                                        if (!replaced)
                                            continue;

                                        if (InvokeRequired)
                                        {
                                            Invoke((MethodInvoker)delegate { InDeviceInTransferingFormatTemplates.Remove(existedTemplate); });
                                        }
                                        else
                                        {
                                            InDeviceInTransferingFormatTemplates.Remove(existedTemplate);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The message stays on the template so the grid can show why this row was
                        // not fully stored.
                        mustCopyTemplate.HasError = true;
                        mustCopyTemplate.Message = "اطلاعات به طور کامل ثب نشد";
                    }

                    if (stepCounter >= stepSize)
                    {
                        stepCounter = 0;
                        progress++;
                        worker.ReportProgress(progress);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the whole send loop and shows its full text; templates after
                // the failing one are not attempted.
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
        }

        #region ProgressBar
        /// <summary>
        /// Shows the bar at zero and sets how many percent one item is worth: 400 items gives 0.25
        /// per item.
        /// </summary>
        private void SetProgressBar(int totalCount)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { progressBar.Visible = true; progressBar.Value = 0; });
            }
            else
            {
                progressBar.Visible = true;
                progressBar.Value = 0;
            }
            // Float division means a total of zero produces infinity rather than throwing.
            _progressBarUnitCount = 100f / totalCount;
            _progressBarCounter = 0;
            _progressBarAddedValue = 0;
        }

        /// <summary>
        /// Event-handler form of SetProgressBar; it takes the total from the event arguments and
        /// uses the same calculation.
        /// </summary>
        private void SetProgressBar2(object sender, ProgressBarEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { progressBar.Visible = true; progressBar.Value = 0; });
            }
            else
            {
                progressBar.Visible = true;
                progressBar.Value = 0;
            }
            _progressBarUnitCount = 100f / e.TotalCount;
            _progressBarCounter = 0;
            _progressBarAddedValue = 0;
        }

        /// <summary>
        /// Advances one item and sets the bar to the whole percent reached so far, truncated: with
        /// 0.25 per item, three items give 0.75 and the bar stays at 0, while the fourth gives 1.
        /// </summary>
        private void IncreaseProgressBar()
        {
            _progressBarCounter++;
            // The value is recomputed from the counter each time, so rounding errors do not build
            // up; the value assumes the bar's maximum is 100.
            if(_progressBarCounter*_progressBarUnitCount >= 1f)
                _progressBarAddedValue = (int)(_progressBarCounter * _progressBarUnitCount);
            else
                _progressBarAddedValue = 0;

            // Off the UI thread the new value is posted with BeginInvoke, so the caller does not
            // wait for the bar to redraw.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { progressBar.Value = _progressBarAddedValue; });
            }
            else
            {
                progressBar.Value = _progressBarAddedValue;
            }
        }

        /// <summary>
        /// Event-handler form of IncreaseProgressBar with the same truncating percentage
        /// calculation.
        /// </summary>
        private void IncreaseProgressBar2(object sender, EventArgs e)
        {
            _progressBarCounter++;
            if (_progressBarCounter * _progressBarUnitCount >= 1f)
                _progressBarAddedValue = (int)(_progressBarCounter * _progressBarUnitCount);
            else
                _progressBarAddedValue = 0;

            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { progressBar.Value = _progressBarAddedValue; });
            }
            else
            {
                progressBar.Value = _progressBarAddedValue;
            }
        }

        /// <summary>
        /// Hides the bar and resets it to zero, posting the change when called off the UI thread.
        /// </summary>
        private void ProgressBarEnd()
        {

            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { progressBar.Visible = false; progressBar.Value = 0; });
            }
            else
            {
                progressBar.Visible = false;
                progressBar.Value = 0;
            }
        }

        /// <summary>
        /// Event-handler form of ProgressBarEnd; it hides and resets the bar in the same way.
        /// </summary>
        private void ProgressBarEnd2(object sender, EventArgs e)
        {

            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)delegate { progressBar.Visible = false; progressBar.Value = 0; });
            }
            else
            {
                progressBar.Visible = false;
                progressBar.Value = 0;
            }
        }
        #endregion ProgressBar
        /// <summary>
        /// Restarts the copy-to-PC job: any running job of this type is cancelled and awaited
        /// before a new one is registered, so at most one exists.
        /// </summary>
        private void CopyTemplateToPcStartTask()
        {
            // cancel any running task of the same type
            CancelSingleTask(TaskType.CopyTemplatesToPc);

            var cancellationTokenSource = new CancellationTokenSource();
            var token = cancellationTokenSource.Token;
            // The task is created without starting, so its entries are in both lists before it can
            // run or be cancelled.
            var task = new Task(() => CopyTemplatesToPc(token));

            // The task is stored by type and its token source by task Id; CancelSingleTask uses
            // both entries to find and remove it.
            _taskList.Add(TaskType.CopyTemplatesToPc, task);
            _cancellationTokenList.Add(task.Id, cancellationTokenSource);

            task.Start();
        }

        /// <summary>
        /// Same single-task pattern for saving the given list to the database; the list is captured
        /// by reference, not copied.
        /// </summary>
        private void SendTemplatesToDataBaseStartTask(List<InTransferingFormatTemplate> list)
        {
            // cancel any running task of the same type
            CancelSingleTask(TaskType.SaveToDataBase);

            var cancellationTokenSource = new CancellationTokenSource();
            var token = cancellationTokenSource.Token;
            var task = new Task(() => _faceDevice.SendTemplatesToDataBase(list, token));

            _taskList.Add(TaskType.SaveToDataBase, task);
            _cancellationTokenList.Add(task.Id, cancellationTokenSource);

            task.Start();
        }

        /// <summary>
        /// Same single-task pattern for connecting; here the task gets the token-list count at
        /// creation time instead of the token.
        /// </summary>
        private void ConnectToDeviceStartTask()
        {
            // cancel any running task of the same type
            CancelSingleTask(TaskType.ConnectToDevice);

            // The count is read before this task's own token source is added, so it equals the
            // number of entries already registered.
            int cancelIndex = _cancellationTokenList.Count;
            var cancellationTokenSource = new CancellationTokenSource();
            var token = cancellationTokenSource.Token;
            var task = new Task(() => ConnectToDevice(cancelIndex));

            _taskList.Add(TaskType.ConnectToDevice, task);
            _cancellationTokenList.Add(task.Id, cancellationTokenSource);

            task.Start();
        }

        /// <summary>
        /// Cancels and awaits the task registered for this type, then removes it from both lists;
        /// returns true if such a task existed and false if none did.
        /// </summary>
        private bool CancelSingleTask(TaskType type)
        {
            // When no entry matches, FirstOrDefault yields a default pair whose Value is null,
            // which is the "nothing running" case.
            var runningTask = _taskList.FirstOrDefault(t => t.Key == type);
            if (runningTask.Value != null)
            {
                // cancel it
                var tokenSource =_cancellationTokenList.FirstOrDefault(c => c.Key == runningTask.Value.Id);
                // A task already in the Canceled state is not signalled again; it is still awaited
                // and removed below.
                if (runningTask.Value.Status != TaskStatus.Canceled)
                {
                    if (tokenSource.Value != null)
                    {
                        tokenSource.Value.Cancel();
                    }
                }
                // and wait for canceled
                try
                {
                    // Wait blocks the calling thread until the task ends; a task that ignores its
                    // token is awaited to completion.
                    runningTask.Value.Wait();
                }
                catch (AggregateException e)
                {
                    // Cancellation exceptions are expected and ignored; any other inner error is
                    // shown in a message box, and all of them are marked handled so nothing is
                    // rethrown.
                    e.Handle(inner =>
                    {
                        if (inner is OperationCanceledException)
                        {
                            return true;
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(inner.ToString());
                            return true;
                        }
                    });
                    runningTask.Value.Dispose();
                }
                runningTask.Value.Dispose();
                // Both entries are removed so the StartTask methods can add a new task under the
                // same type.
                _taskList.Remove(type);
                _cancellationTokenList.Remove(tokenSource.Key);
                return true;
            }
            return false;
        }

        #endregion
    }
}
