/*
 * Connects to a face or fingerprint time clock on a background worker, lists the clock's enrolled
 * users in the grid, and copies chosen users to the database save list. ConnectAndPrepareClockFace
 * hooks three handlers onto backgroundWorker and starts it. DoConnectAndPrepareClockFace builds
 * the connection and device through CreateClockFace, tests the link, reads device info and streams
 * user templates from a reader task into the grid's binding list. The worker reports numbered
 * steps, which the progress handler turns into label updates, and it leaves its outcome in
 * _bkWorkerErrorMsg, _clockState and _isDeviceIoError. The completion handler unhooks the handlers
 * and either marks the clock connected or offers a reconnect, while device events reach the
 * buttons through the Invoke-aware update methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeviceManagement.Controls.Clocks;
using DeviceManagement.Controls.Messages;
using DeviceManagement.Controls.Other;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using BrirariaClocks;
using TemplateType = BRIRARIA.FingerDataAccess.Enums.TemplateType;

namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        /// <summary>
        /// Returns the existing section with the same name or adds the given one with a new id. The
        /// lookup first checks the database, then sections added to the context but not yet saved,
        /// and the id is one past the highest id found in either place. The new section is only
        /// added to the context; saving it is left to the caller.
        /// </summary>
        private Section AddSection(Section section)
        {
            //در بانک اطلاعاتی وجود دارد یانه
            var rSec = _fingerprintModel.Sections.FirstOrDefault(s => string.Compare(s.Name, section.Name) == 0);
            // Local holds sections added earlier in this session and not yet saved, which the
            // database query above cannot see. This match trims and uppercases both names, while
            // the database match compares names exactly. SingleOrDefault throws if two local
            // sections match.
            if (rSec == null && _fingerprintModel.Sections.Local.Count > 0)//در لیست محلی موجود است یانه
                rSec = _fingerprintModel.Sections.Local.SingleOrDefault(f => f.Name.Trim().ToUpper().Equals(section.Name.Trim().ToUpper()));
            if (rSec == null)//این رکورد وجود ندارد
            {
                // An empty table counts as a maximum of zero, so the first section gets id 1.
                int maxSecId = _fingerprintModel.Sections.Max(s => (int?)s.Id) ?? 0;

                // Unsaved local sections can hold higher ids than the database, so both maxima are
                // compared. Example: the database maximum is 7 and the local maximum is 9, so
                // maxSecId becomes 9 and the new section gets 10.
                if (_fingerprintModel.Sections.Local.Count > 0)
                    if (_fingerprintModel.Sections.Local.Max(s => s.Id) > maxSecId)
                        maxSecId = _fingerprintModel.Sections.Local.Max(s => s.Id);
                maxSecId++;

                section.Id = maxSecId;
                _fingerprintModel.Sections.Add(section);
                return section;
            }
            return rSec;
        }

        /// <summary>
        /// Sets the Enabled state of the four device buttons; a null argument leaves that button
        /// unchanged. When called off the UI thread, BeginInvoke queues the update and returns at
        /// once, so the buttons change later on the UI thread.
        /// </summary>
        private void UpdateControlButtonsAbility(bool? DeviceSelectAllButtonState, bool? DeviceDeleteButtonState, bool? DeleteAllButtonState, bool? DeviceApplyButtonState)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    if (DeviceSelectAllButtonState != null)
                    {
                        DeviceSelectAllButton.Enabled = DeviceSelectAllButtonState.Value;
                    }
                    if (DeviceDeleteButtonState != null)
                    {
                        DeviceDeleteButton.Enabled = DeviceDeleteButtonState.Value;
                    }
                    if (DeleteAllButtonState != null)
                    {
                        DeleteAllButton.Enabled = DeleteAllButtonState.Value;
                    }
                    if (DeviceApplyButtonState != null)
                    {
                        DeviceApplyButton.Enabled = DeviceApplyButtonState.Value;
                    }
                }));
            }
            else
            {
                if (DeviceSelectAllButtonState != null)
                    DeviceSelectAllButton.Enabled = DeviceSelectAllButtonState.Value;
                if (DeviceDeleteButtonState != null)
                    DeviceDeleteButton.Enabled = DeviceDeleteButtonState.Value;
                if (DeleteAllButtonState != null)
                    DeleteAllButton.Enabled = DeleteAllButtonState.Value;
                if (DeviceApplyButtonState != null)
                    DeviceApplyButton.Enabled = DeviceApplyButtonState.Value;
            }
        }
        /// <summary>
        /// Handler for the device's button-ability event, hooked in CreateClockFace. It follows the
        /// same rules as UpdateControlButtonsAbility: null leaves a button as it is, and calls from
        /// other threads are queued with BeginInvoke without waiting.
        /// </summary>
        private void UpdateControlButtonsAbility2(object sender, ClockControlButtonsAbilityEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() =>
                {
                    if (e.DeviceSelectAllButtonState != null) DeviceSelectAllButton.Enabled = e.DeviceSelectAllButtonState.Value;
                    if (e.DeviceDeleteButtonState != null) DeviceDeleteButton.Enabled = e.DeviceDeleteButtonState.Value;
                    if (e.DeleteAllButtonState != null) DeleteAllButton.Enabled = e.DeleteAllButtonState.Value;
                    if (e.DeviceApplyButtonState != null) DeviceApplyButton.Enabled = e.DeviceApplyButtonState.Value;
                }));
            }
            else
            {
                if (e.DeviceSelectAllButtonState != null) DeviceSelectAllButton.Enabled = e.DeviceSelectAllButtonState.Value;
                if (e.DeviceDeleteButtonState != null) DeviceDeleteButton.Enabled = e.DeviceDeleteButtonState.Value;
                if (e.DeleteAllButtonState != null) DeleteAllButton.Enabled = e.DeleteAllButtonState.Value;
                if (e.DeviceApplyButtonState != null) DeviceApplyButton.Enabled = e.DeviceApplyButtonState.Value;
            }
        }

        #region Connection with device and Preparing clock data
        private void ConnectAndPrepareClockFace()
        {
            // A connection already marked as established is not started again; the worker sets
            // this flag only after TestConnection succeeds.
            if (isConnectiong) return;
            PrepareForRunBackgroundWorker();

            // The search panel stays disabled while the worker runs and is enabled again in
            // DoConnectAndPrepareClockCompletedFace.
            DeviceFindTableLayoutPanel.Enabled = false;

            InTransferingFormatTemplateCollectionViewer1.RowEnter += DevicefingerPrintCollectionViewerRowEnter;
            InTransferingFormatTemplateCollectionViewer1.RowPostPaint += DevicefingerPrintCollectionViewerRowPostPaint;

            // These three handlers are removed in DoConnectAndPrepareClockCompletedFace, so each
            // connect attempt runs them once.
            backgroundWorker.DoWork += DoConnectAndPrepareClockFace;
            backgroundWorker.ProgressChanged += DoConnectAndPrepareClockProgressChangedFace;
            backgroundWorker.RunWorkerCompleted += DoConnectAndPrepareClockCompletedFace;
            try
            {
                backgroundWorker.RunWorkerAsync();
            }
            catch
            {
                // If starting the worker throws, for example because it is already busy, the
                // DoWork handler added above is taken off again.
                backgroundWorker.DoWork -= DoConnectAndPrepareClockFace;
            }
        }

        /// <summary>
        /// Builds the connection and the device object from _clockSetting. Face and FingFace models
        /// use 10000 ms read and write timeouts, ST_Vision uses 5000 ms, and other models keep the
        /// timeouts from the settings. An unknown connection type throws
        /// InvalidEnumArgumentException, which the worker's outer catch reports as a connection
        /// error.
        /// </summary>
        private void CreateClockFace()
        {
            //تعیین مدل ساعت برای استفاده از ارتباط بر حسب زمان
            var writeTimeOut = _clockSetting.WriteTimeout;
            var readTimeOut = _clockSetting.ReadTimeout;
            if (_clockSetting.Model == ClockDeviceType.Face || ClockSetting.Model == ClockDeviceType.FingFace)
            {
                writeTimeOut = 10000;
                readTimeOut = 10000;
            }
            else if (_clockSetting.Model == ClockDeviceType.ST_Vision)
            {
                writeTimeOut = 5000;
                readTimeOut = 5000;
            }
            switch (_clockSetting.ConnectionType)
            {
                case ConnectionType.IP:
                    // TCP connections always use port 1001; the password and protection flag come
                    // from the settings.
                    _connection = new TCPIPConnection(_clockSetting.Ip,
                                                      1001,
                                                      readTimeOut,
                                                      writeTimeOut)
                    {
                        IsProtected = _clockSetting.IsProtected,
                        Password = _clockSetting.ClockPassword
                    };
                    break;
                case ConnectionType.Serial:
                    _connection = ConnectionFactory.CreateSerialConnection(_clockSetting.SerialPort,
                                                                           _clockSetting.BaudRate,
                                                                           Parity.None,
                                                                           readTimeOut,
                                                                           writeTimeOut,
                                                                           _clockSetting.WaitBeforeRead);
                    break;
                case ConnectionType.Modem:
                    _connection = ConnectionFactory.CreateModemConnection(_clockSetting.SerialPort,
                                                                          _clockSetting.BaudRate,
                                                                          Parity.None,
                                                                          _clockSetting.Tel, _clockSetting.IsTone);
                    break;
                default:
                    throw new InvalidEnumArgumentException("اطلاعات ارتباط اشتباه است");
            }

            // The parameter object carries the connection and the settings into the device
            // constructor chosen below.
            _clockPararmeter = new ClockPararmeter
            {
                Connection = _connection,
                ClockDevice = _clockSetting,
            };

            if (_clockSetting.Model == ClockDeviceType.Face)
                _faceDevice = new FaceZkClock(_clockPararmeter);
            else if (_clockSetting.Model == ClockDeviceType.FingFace)
                _faceDevice = new FingFaceZkClock(_clockPararmeter);
            else if (_clockSetting.Model == ClockDeviceType.ST_Vision)
                _faceDevice = new StVisionClock(_clockPararmeter);
            else if (_clockSetting.Model == ClockDeviceType.ST_PRO)
                _faceDevice = new StProClock(_clockPararmeter);
            // A new device object is made on each call, and its events are hooked here so device
            // code can drive the progress bar and the buttons.
            _faceDevice.SetProgressBarEventHandler += SetProgressBar2;
            _faceDevice.IncreaseProgressBarEventHandler += IncreaseProgressBar2;
            _faceDevice.EndProgressBarEventHandler += ProgressBarEnd2;
            _faceDevice.ClockControlButtonsAbilityEventHandler += UpdateControlButtonsAbility2;
        }

        /// <summary>
        /// Worker body, run off the UI thread. It reports steps 1 to 6, which the progress handler
        /// reads: 1 connecting, 2 detecting, 3 after device info, 4 after the first cancellation
        /// check, 5 after users are loaded and 6 when the connection test fails. Every failure path
        /// sets the error message, _isDeviceIoError and the Disconnected state for the completion
        /// handler.
        /// </summary>
        private void DoConnectAndPrepareClockFace(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (_mustClose) return;
                CreateClockFace();

                // The UI culture is set on this thread so resource strings read here come in the
                // chosen language.
                Thread.CurrentThread.CurrentUICulture = _culture;
                var bw = sender as BackgroundWorker;
                if (bw == null) return;

                // The message is stored in a field before ReportProgress because the progress
                // handler reads it from there; no UserState is passed.
                _bkWorkerCurrentStateMsg = MainResource.ConnectingToClockStr;
                bw.ReportProgress(1);

                // Models other than Face and FingFace are disconnected before the connection test,
                // while Face and FingFace go to the test directly.
                if (ClockSetting.Model != ClockDeviceType.Face && ClockSetting.Model != ClockDeviceType.FingFace)
                    _faceDevice.Disconnect();

                if (_faceDevice.TestConnection())
                {
                    isConnectiong = true;
                    _clockState = ClockState.Connected;
                    _bkWorkerCurrentStateMsg = MainResource.DetectingClockStr;
                    bw.ReportProgress(2);
                    _faceDevice.GetDeviceInfo();
                    bw.ReportProgress(3);
                    // A true result ends the work early; the state passed is Disconnected here and
                    // Connected in the later checks.
                    if (CheckCancellationPending(bw, e, ClockState.Disconnected)) return;

                    bw.ReportProgress(4);

                    _isLoading = false;
                    if (CheckCancellationPending(bw, e, ClockState.Connected)) return;
                    try
                    {
                        //مرحله دوم در بارگذاری اطلاعات

                        if (!CheckCancellationPending(bw, e, ClockState.Connected))
                        {
                            #region بازخوانی اطلاعات کاربران از دستگاه اثر انگشت
                            try
                            {
                                // Each connect starts with a new, empty binding list, bound to the
                                // grid on the UI thread.
                                InDeviceInTransferingFormatTemplates = new BindingList<InTransferingFormatTemplate>();

                                if (this.InvokeRequired)
                                {
                                    InTransferingFormatTemplateCollectionViewer1.BeginInvoke((MethodInvoker)(() =>
                                    {
                                        InTransferingFormatTemplateCollectionViewer1.DataSource =
                                            InDeviceInTransferingFormatTemplates;
                                    }));
                                }
                                else
                                {
                                    InTransferingFormatTemplateCollectionViewer1.DataSource =
                                        InDeviceInTransferingFormatTemplates;
                                }

                                // When loading after connect is turned off, the list stays empty
                                // and the enrolled count shown at step 5 is 0.
                                if (!_clockSetting.DoNotLoadTemplateAfterConnect)
                                {
                                    var _fingFaceContext = new FingFaceContext();
                                    var faceFingerUserInfos = new List<StFaceFingerUserInfo>();
                                    var faceUserInfos = new List<StFaceUserInfo>();
                                    var temporaryTemplates = new List<InTransferingFormatTemplate>();
                                    bool IsEnded = false;
                                    bool isEndedC = false;
                                    bool isListFailed = false;
                                    // The reader task fills temporaryTemplates while this thread
                                    // drains it below. A failure sets isListFailed and IsEnded
                                    // together, so the drain loop still ends.
                                    Task.Factory.StartNew(() =>
                                    {
                                        // The reader task writes IsEnded, isEndedC and
                                        // temporaryTemplates while the loop below reads them; the
                                        // loop ends only after this call returns true or throws.
                                        // The clocks add to temporaryTemplates under its lock.
                                        try
                                        {
                                            IsEnded = _faceDevice.GetUserListAsync(ref temporaryTemplates, ref isEndedC,
                                                                                   ClockSetting.DumpingBasedOn,
                                                                                   _fingFaceContext, ClockSetting.Model);
                                        }
                                        catch (Exception)
                                        {
                                            isListFailed = true;
                                            IsEnded = true;
                                        }
                                    });
                                    if (this.InvokeRequired)
                                    {
                                        InTransferingFormatTemplateCollectionViewer1.BeginInvoke((MethodInvoker)(() =>
                                        {
                                            InTransferingFormatTemplateCollectionViewer1.DataSource =
                                                InDeviceInTransferingFormatTemplates;
                                        }));
                                    }
                                    else
                                    {
                                        InTransferingFormatTemplateCollectionViewer1.DataSource =
                                            InDeviceInTransferingFormatTemplates;
                                    }
                                    int i = 0;
                                    // The loop spins until the reader has finished and the shared
                                    // list is empty, so items added after IsEnded turns true are
                                    // still drained.
                                    while (!IsEnded || temporaryTemplates.Count > 0)
                                    {
                                        if (temporaryTemplates.Count > 0)
                                        {
                                            i++;
                                            InTransferingFormatTemplate temp;
                                            // This loop is the only one that removes items, so the
                                            // item read here under the lock is the same one
                                            // removed after posting.
                                            lock (temporaryTemplates) temp = temporaryTemplates.First();
                                            this.BeginInvoke((MethodInvoker)(() =>
                                            {
                                                // BeginInvoke runs the queued adds on the UI thread
                                                // in posting order, so ids follow the device order
                                                // from 0. Example: the third template posted gets Id
                                                // 2, because two items are already in the list.
                                                temp.Id = InDeviceInTransferingFormatTemplates.Count;
                                                InDeviceInTransferingFormatTemplates.Add(temp);
                                            }));
                                            lock (temporaryTemplates) temporaryTemplates.Remove(temp);
                                        }
                                    }
                                    // A failed reader is turned into an exception here, which the
                                    // catch below reports as an error while loading users.
                                    if (isListFailed)
                                        throw new InvalidOperationException();
                                }

                            }
                            catch (Exception)
                            {
                                // Any error while listing users is passed on to the outer
                                // handler, which sets the error message.
                                throw;
                            }
                            #endregion
                        }
                        _clockSensorEnrolledCount = InDeviceInTransferingFormatTemplates.Count;
                        _ready2Add = true;

                    }
                    catch (Exception)
                    {
                        // Listing errors leave the clock Disconnected, clear the connected flag
                        // and set the loading-users error message; step 5 is not reported.
                        isConnectiong = false;
                        _bkWorkerErrorMsg = string.Format("{0} {1}", MainResource.UnknownError,
                                                          MainResource.LoadingSensorUsersStr);
                        _isDeviceIoError = true;
                        _clockState = ClockState.Disconnected;
                        return;
                    }

                    bw.ReportProgress(5);
                }
                else
                {
                    // Step 6 only refreshes the status label, and the fields set next make the
                    // completion handler show the connection error.
                    bw.ReportProgress(6);
                    _bkWorkerErrorMsg = MainResource.ErrorInConnectingClockStr;
                    _isDeviceIoError = true;
                    _clockState = ClockState.Disconnected;
                }
            }
            catch (Exception)
            {
                // Catches anything not handled above, including the exception from
                // CreateClockFace, and reports it as a connection error.
                isConnectiong = false;
                _bkWorkerErrorMsg = MainResource.ErrorInConnectingClockStr;
                _isDeviceIoError = true;
                _clockState = ClockState.Disconnected;
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. The status label always shows the
        /// latest stored message, and the step number chooses which label to fill.
        /// </summary>
        private void DoConnectAndPrepareClockProgressChangedFace(object sender, ProgressChangedEventArgs e)
        {
            if (_mustClose) return;

            lblStatusMsg.Text = _bkWorkerCurrentStateMsg;
            var bw = sender as BackgroundWorker;


            if (bw == null) return;
            if (e.UserState == null)
            {
                switch (e.ProgressPercentage)
                {
                    case 1:
                    case 2:
                        break;
                    case 3:
                        lblClockModel.Text = _faceDevice.Model;
                        break;
                    case 4:
                        lblClockVer.Text = _clockFirmwareVersion;
                        break;
                    case 5:
                        // At step 5 the enrolled count is shown, and models other than Face and
                        // FingFace then start loading face data.
                        lblEnrolled.Text =
                            string.Format("{0} : {1}", MainResource.EnrolledStr, _clockSensorEnrolledCount);
                        if (ClockSetting.Model != ClockDeviceType.Face && ClockSetting.Model != ClockDeviceType.FingFace)
                            LoadFaces();
                        break;
                    case 6:
                        break;
                }
            }
            else
            {

                int percentage = e.ProgressPercentage * 70 / _userIdsCount; //درجات روند تغییرات
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. When the control is closing, the clock is
        /// set Disconnected and nothing else is done.
        /// </summary>
        private void DoConnectAndPrepareClockCompletedFace(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_mustClose)
            {
                SetClockState(ClockState.Disconnected);
                return;
            }
            lblStatusMsg.Text = string.Empty;
            progressBar.Value = 0;

            // The handlers are removed so the next ConnectAndPrepareClockFace call adds them only
            // once.
            backgroundWorker.DoWork -= DoConnectAndPrepareClockFace;
            backgroundWorker.ProgressChanged -= DoConnectAndPrepareClockProgressChangedFace;
            backgroundWorker.RunWorkerCompleted -= DoConnectAndPrepareClockCompletedFace;

            DeviceFindTableLayoutPanel.Enabled = true;

            // Success is judged only by an empty error message, not by _clockState; on success the
            // device buttons are enabled and the clock is set Connected.
            if (string.IsNullOrEmpty(_bkWorkerErrorMsg))
            {
                DeviceSelectAllButton.Enabled = true;
                DeviceDeleteButton.Enabled = true;
                DeleteAllButton.Enabled = true;
                SetClockState(ClockState.Connected);
                NeedAttention = false;
            }
            else
            {
                // The worker left the state Disconnected; shown here as the template load does.
                SetClockState(_clockState);
                // On failure, the OK button of the message is hooked to ReconnectClick, so
                // confirming the message starts a reconnect.
                btnOk.Click += ReconnectClick;
                ShowMessage(string.Format("{0}\r\n{1}", _bkWorkerErrorMsg, MainResource.ReconnectingStr),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region Load Face from Clock

        /// <summary>
        /// تنظیم کردن نیازمندی های مورد نیاز برای بارگذاری عکس چهره از دستگاه ساعت 
        /// </summary>
        private void LoadFaces()
        {
            // Starts the clock timer at a 500 ms interval and hooks the three face-loading
            // handlers, which DoLoadFaceDatasCompleted removes again.
            ClockTimer.Interval = 500;
            ClockTimer.Enabled = true;
            Application.DoEvents();
            this.Refresh();
            LoadFaceDatasBackgroundWorker.DoWork += new DoWorkEventHandler(DoLoadFaceDatas);
            LoadFaceDatasBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(DoLoadFaceDatasProgressChanged);
            LoadFaceDatasBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DoLoadFaceDatasCompleted);
            try
            {
                // DoEvents keeps processing window messages while waiting. The loop ends only when
                // other code moves the state away from Busy.
                while (ClockState == ClockState.Busy)
                {
                    Application.DoEvents();
                }
                // Busy is set before the worker starts and is turned back to Connected in
                // DoLoadFaceDatasCompleted, or in the catch if the start fails.
                SetClockState(DeviceManagement.Controls.Hardware.ClockState.Busy);
                LoadFaceDatasBackgroundWorker.RunWorkerAsync();

            }
            catch
            {
                SetClockState(DeviceManagement.Controls.Hardware.ClockState.Connected);
            }

        }
        /// <summary>
        /// Worker body for face loading; the UI culture is set so resource lookups on this thread
        /// use the chosen language.
        /// </summary>
        private void DoLoadFaceDatas(object sender, DoWorkEventArgs e)
        {
            var bw = sender as BackgroundWorker;
            Thread.CurrentThread.CurrentUICulture = _culture;
            while (true)
            {
                Application.DoEvents();
                if (CheckCancellationPending(bw, e, ClockState.Disconnected))
                    return;
                return;
            }
        }

        private void DoLoadFaceDatasProgressChanged(object sender, ProgressChangedEventArgs e)
        {


        }

        /// <summary>
        /// Removes the handlers hooked in LoadFaces and sets the state back to Connected, which
        /// ends any Busy wait in LoadFaces.
        /// </summary>
        private void DoLoadFaceDatasCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            LoadFaceDatasBackgroundWorker.DoWork -= DoLoadFaceDatas;
            LoadFaceDatasBackgroundWorker.ProgressChanged -= DoLoadFaceDatasProgressChanged;
            LoadFaceDatasBackgroundWorker.RunWorkerCompleted -= DoLoadFaceDatasCompleted;

            SetClockState(ClockState.Connected);
        }

        private void ConnectToDevice(int tokenIndex)
        {
        }
        #endregion

        #region تبادل اطلاعات از دستگاه به سیستم

        /// <summary>
        /// Copies the selected grid rows to the database save list. Each row is matched through
        /// CheckExistedTemplatesAndSetIndex, and rows with no match are skipped but still move the
        /// progress bar. Cancelling the token throws, and the catch ends the progress bar.
        /// </summary>
        private void CopyTemplatesToPc(CancellationToken token)
        {
            
            try
            {
                // The progress bar maximum is the number of selected rows, and each loop pass adds
                // one step.
                SetProgressBar(InTransferingFormatTemplateCollectionViewer1.SelectedItems.Count);
                var selectedInTransferingFormatTemplates = new List<InTransferingFormatTemplate>();
                // The bound templates are gathered into a list first, so the loop below works on a
                // fixed set of items.
                foreach (DataGridViewRow itemChecked in InTransferingFormatTemplateCollectionViewer1.SelectedItems)
                {
                    var currenttemplate = (InTransferingFormatTemplate)itemChecked.DataBoundItem;
                    selectedInTransferingFormatTemplates.Add(currenttemplate);
                }
                foreach (var template in selectedInTransferingFormatTemplates.ToList())
                {
                    token.ThrowIfCancellationRequested();
                    var userCodeInPc = CheckExistedTemplatesAndSetIndex(template);
                    if (userCodeInPc != null)
                    {
                        // Employee images are copied only for Face and FingFace models when
                        // MoveEmployeeImage is set.
                        if ((ClockSetting.Model == ClockDeviceType.Face || ClockSetting.Model == ClockDeviceType.FingFace) && ClockSetting.MoveEmployeeImage)
                        {
                            var img = _faceDevice.GetPersonelImage(userCodeInPc.Person.Perno);
                            userCodeInPc.Person.PersonelImage = img;
                        }
                        if (userCodeInPc.TemplateType == TemplateType.Finger &&
                            userCodeInPc.TemplateFing == null)
                        {
                            // The template is fetched only for fingerprint users whose data did
                            // not come with the user list; the result is ignored. It is read at the
                            // clock's own index: the check above may have moved FingerIndex on to
                            // the next free index in the database.
                            var databaseIndex = userCodeInPc.FingerIndex;
                            userCodeInPc.FingerIndex = template.FingerIndex;
                            var result = _faceDevice.GetFingerPrintTemplate(ref userCodeInPc);
                            userCodeInPc.FingerIndex = databaseIndex;
                        }
                        // Invoke waits until the UI thread has added the item. The lock orders
                        // this add with other code that takes _dataBaseTemplatesLock.
                        lock (_dataBaseTemplatesLock)
                        {
                            this.Invoke((MethodInvoker)(() =>
                            {
                                DataBaseTemplates.AddToSaveList(userCodeInPc);
                            }));
                        }
                    }
                    // A second check after the device reads stops a cancelled copy before the
                    // progress bar moves.
                    token.ThrowIfCancellationRequested();
                    IncreaseProgressBar();
                }
                MessageBoxManager.CopyTemplatesToPcError();
                ProgressBarEnd();
            }
            catch (Exception)
            {
                // Any exception, including OperationCanceledException from the token, ends the
                // progress bar before the message is shown.
                ProgressBarEnd();
                MessageBoxManager.CopyTemplatesToPcError();
            }
        }
        #endregion

    }

}
