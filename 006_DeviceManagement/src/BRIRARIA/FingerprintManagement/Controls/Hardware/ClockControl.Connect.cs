/*
 * Connects to a fingerprint clock on a BackgroundWorker, shows each stage in the form, and keeps
 * the lists of fingerprints waiting to be copied to the device, copied to the PC or deleted.
 * DoConnectAndPrepareClock runs off the UI thread and passes its results through fields: state
 * message, model, counts, the temporary fingerprint list, the error message and _clockState. The
 * ProgressChanged handler reads those fields on the UI thread, using the progress number as a step
 * code. The Completed handler detaches all three connect handlers so the shared backgroundWorker
 * can run other jobs, applies _clockState, and either enables the buttons or offers a reconnect
 * through btnOk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BrirariaClocks;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region BackgroundWorker for ConnectAndPrepare
        /// <summary>
        /// Worker-thread body of the connect run. It returns nothing through e.Result. Every
        /// failure sets _bkWorkerErrorMsg, sets _isDeviceIoError and sets _clockState to
        /// Disconnected, then returns instead of rethrowing. The values passed to ReportProgress (1
        /// to 11) are step codes that DoConnectAndPrepareClockProgressChanged switches on.
        /// </summary>
        private void DoConnectAndPrepareClock(object sender, DoWorkEventArgs e)
        {
            // If the sender is not a BackgroundWorker, the method does nothing and none of the
            // result fields are touched.
            var worker = sender as BackgroundWorker;
            if (worker == null)
                return;

            // The device and its connection are built lazily on the first run. This call sits
            // before the try, so an exception from CreateClock does not pass through the catch
            // blocks below.
            if (ClockDevice == null)
                CreateClock();
            try
            {
                // The message is reset first because the Completed handler treats any non-empty
                // message as a failure of this run.
                _bkWorkerErrorMsg = string.Empty;
                // Sets the worker thread's UI culture so the MainResource strings read on this
                // thread come out in the language held in _culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = _culture;
                _bkWorkerCurrentStateMsg = MainResource.ConnectingToClockStr;
                // Step 1 has no case in the progress handler; it only updates the status label and
                // the progress bar.
                worker.ReportProgress(1);
                // Modem links only clear their input buffer here. Every other link calls
                // Clock.Connect and then a disconnect routine (a Shine-specific one or the general
                // one) before the link is tested.
                if (_clockSetting.ConnectionType == ConnectionType.Modem)
                {
                    _connection.ClearInputBuffer(false);
                }
                else
                {
                    if (ClockDevice != null)
                    {
                        ClockDevice.Clock.Connect();
                        if (ClockDevice.ClockType == ClockDeviceType.Shine)
                        {
                            ClockDevice.DisconnectBeforeConnectStShine();
                        }
                        else
                        {
                            ClockDevice.Disconnect();
                        }
                    }
                }

                // TestConnection decides the whole path: false ends in the generic connect error,
                // and true marks the clock Connected before anything is read from it.
                if (ClockDevice != null && ClockDevice.TestConnection())
                {
                    _clockState = ClockState.Connected;
                    _bkWorkerCurrentStateMsg = MainResource.DetectingClockStr;
                    worker.ReportProgress(2);
                    // The model string is stored in both fields, and it must be assigned before
                    // step 3, because that step copies _clockModel into lblClockModel.
                    _clockModel = ClockDevice.GetModel();
                    _clockType = _clockModel;
                    worker.ReportProgress(3);
                    if (ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
                    {
                        // This flag later decides how PersonID is built for Shine users: from the
                        // card number in finger-and-card mode, otherwise from the sensor user id.
                        _IsShineFingerAndCardMode = ClockDevice.Clock.IsShineFingerAndCardMode();
                    }
                    // Cancelling at this point, before the sensor is reached, leaves the clock
                    // Disconnected. The checks from step 5 onward keep it Connected instead.
                    if (CheckCancellationPending(worker, e, ClockState.Disconnected))
                        return;
                    _clockFirmwareVersion = ClockDevice.FirmWareVersion;
                    worker.ReportProgress(4);
                    if (CheckCancellationPending(worker, e, ClockState.Disconnected))
                        return;
                    var result = false;

                    // For Shine clocks the enrolled count is read early from the clock's user and
                    // template counters; the read and available outputs are discarded.
                    if (ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
                    {
                        int readCount, availableCount;
                        ClockDevice.Clock.GetCountOfUsersAndTemplatesStShine(out readCount, out _clockSensorEnrolledCount, out availableCount);
                    }
                    _bkWorkerCurrentStateMsg = MainResource.ConnectiongToClockFingerprintSensorStr;
                    worker.ReportProgress(5);
                    // The sensor gets two attempts: ConnectAndPrepareClock first, then, after a
                    // cancellation check and a status update, one TryConnectToSensor.
                    result = ClockDevice.ConnectAndPrepareClock();
                    if (!result)
                    {
                        //try another time to connect to sensor
                        if (CheckCancellationPending(worker, e, ClockState.Disconnected))
                            return;
                        _bkWorkerCurrentStateMsg = MainResource.ConnectiongToClockFingerprintSensorErrorTryingStr;
                        worker.ReportProgress(5);
                        result = ClockDevice.TryConnectToSensor();
                    }
                    // Rotate and enroll modes are read even when both sensor attempts failed; step
                    // 9 later shows _enrollMode.
                    _rotateImageMode = ClockDevice.GetClockRotateImageMode();
                    _enrollMode = ClockDevice.GetClockEnrollMode();
                    _isLoading = false;
                    if (CheckCancellationPending(worker, e, ClockState.Connected))
                        return;
                    if (result)
                    {
                        _bkWorkerCurrentStateMsg = MainResource.DetectingPreparingClockFingerprintSensorStr;
                        worker.ReportProgress(6);
                        // Only non-Shine clocks prepare the sensor and read its type and version.
                        // For Shine, step 7 still shows whatever _clockSensorType and
                        // _clockSensorVer held before.
                        if (!ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
                        {
                            ClockDevice.PrepareSensor();
                            _clockSensorType = ClockDevice.GetSensorType();
                            _sensorType = _clockSensorType.ToString();
                            _clockSensorVer = ClockDevice.GetSensorVersion();
                        }
                        worker.ReportProgress(7);
                        if (CheckCancellationPending(worker, e, ClockState.Connected))
                            return;
                        if (CheckCancellationPending(worker, e, ClockState.Connected))
                            return;
                        // The source of the enrolled count depends on the clock and protocol: the
                        // device wrapper for non-Shine, the sensor itself for Shine with PC5005 or
                        // PortaFr05, and otherwise the Shine user and template counters.
                        if (!ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
                        {
                            _clockSensorEnrolledCount = ClockDevice.GetEnrolledFigerPrintTemplateCount();
                        }
                        else
                        {
                            if (ClockDevice.SensorProtocolType == ProtocolType.StandardPC5005 || ClockDevice.SensorProtocolType == ProtocolType.STPortaFr05)
                            {
                                _clockSensorEnrolledCount = ClockDevice.Clock.Sensor.GetEnrolledFingerprintTemplatesCount();
                            }
                            else
                            {
                                int readCount, availableCount;
                                ClockDevice.Clock.GetCountOfUsersAndTemplatesStShine(out readCount, out _clockSensorEnrolledCount, out availableCount);
                            }
                        }
                        // A zero count means there is nothing to fetch, so the fingerprints are
                        // marked as already loaded.
                        if (_clockSensorEnrolledCount == 0)
                        {
                            _fingersLoaded = true;
                        }
                        worker.ReportProgress(8);
                        if (!ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
                        {
                            _clockSensorAvailableCount = ClockDevice.GetAvailableFingerPrintTemplatesCount();
                        }
                        else
                        {
                            if (ClockDevice.SensorProtocolType == ProtocolType.StandardPC5005 || ClockDevice.SensorProtocolType == ProtocolType.STPortaFr05)
                            {
                                // For these two Shine protocols, one value, the sensor's available
                                // count, is assigned to both the available and the enrolled
                                // fields.
                                _clockSensorEnrolledCount = _clockSensorAvailableCount = ClockDevice.Clock.Sensor.GetAvailableFingerprintTemplatesCount();
                            }
                            else
                            {
                                _clockSensorAvailableCount = ClockDevice.GetAvailableFingerPrintTemplatesCount();
                            }
                        }
                        worker.ReportProgress(9);
                        if (CheckCancellationPending(worker, e, ClockState.Connected))
                            return;
                        _bkWorkerCurrentStateMsg = MainResource.LoadingSensorUsersStr;
                        worker.ReportProgress(10);
                        // Users are read only when the setting allows it and _mustLoadTemplates is
                        // set. The flag is cleared at the end of a successful load, so later
                        // connects skip the read until something sets it again.
                        if (!_clockSetting.DonotLoadUsersAndTemplatesAfterConnecting && _mustLoadTemplates)
                        {
                            #region LoadUsers
                            List<ClockDevice.SensorInfo> usersList;
                            try
                            {
                                _isEnableTimerRefreshDgVinWrongWay = true;
                                // A one-shot timer: due after 2000 ms with period -1, so it fires
                                // once, calling CallbackForTimerDgv while GetUserList may still be
                                // running. The enable flag around it is true only for the duration
                                // of the read.
                                _timerRefreshDgVinWrongWay = new System.Threading.Timer(CallbackForTimerDgv, null, 2000, -1);

                                Thread.Sleep(1000);
                                // Reads every sensor user using _fingerprintModel and also fills
                                // _fingerprintsHelpList through the out parameter.
                                usersList = ClockDevice.GetUserList(_fingerprintModel, out _fingerprintsHelpList);
                                _isEnableTimerRefreshDgVinWrongWay = false;
                                _timerRefreshDgVinWrongWay.Dispose();
                                _bkWorkerErrorMsg = String.Empty;
                            }
                            catch (DeviceException.DeviceUserException duex)
                            {
                                // Device user errors show their own message and are logged at
                                // Error level; other errors show a generic message and are logged
                                // as Verbose.
                                _bkWorkerErrorMsg = string.Format("{0} ", duex.Message);
                                _isDeviceIoError = true;
                                _clockState = ClockState.Disconnected;
                                FingLogger.Log(TraceEventType.Error, "Load Template DeviceUserException:" + duex.ToString());
                                return;
                            }
                            catch (Exception ex)
                            {
                                _bkWorkerErrorMsg = string.Format("{0} {1}", MainResource.UnknownError, MainResource.LoadingSensorUsersStr);
                                _isDeviceIoError = true;
                                _clockState = ClockState.Disconnected;
                                FingLogger.Log(TraceEventType.Verbose, "Load Template Exception:" + ex.ToString());
                                return;
                            }
                            if (CheckCancellationPending(worker, e, ClockState.Connected))
                                return;
                            // The temporary list is rebuilt from scratch. The UI thread copies it
                            // into _fingerprints only at step 11, in LoadFingerprints.
                            _bkWorkerTempfingerprintList.Clear();
                            // Shell and Shine entries keep the card number. Template is kept only
                            // for Shell and is null for Shine. In Shine finger-and-card mode,
                            // PersonID is the card number parsed as long: "00123" gives 123, and a
                            // null person or card number gives 0.
                            if (ClockDevice.ClockType.Equals(ClockDeviceType.Shell) ||
                                ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
                            {
                                // This query is deferred, so it runs inside the foreach below. A
                                // card number that is not numeric throws a FormatException there,
                                // which reaches the outer catch and ends the run with the generic
                                // connect error.
                                var newFingers = from fing in usersList
                                                 select new SensorFingerprint()
                                                 {
                                                     // FingerprintType comes from the clock setting, not
                                                     // from the sensor: Forced and Accepted pass through,
                                                     // and any other value becomes Normal, the same for
                                                     // every entry.
                                                     FingerIndex = fing.FingerIndex,
                                                     Template =
                                                         ClockDevice.ClockType.Equals(ClockDeviceType.Shell)
                                                             ? fing.Template
                                                             : null,
                                                     Person = fing.FingPerson,
                                                     PersonID =
                                                         (_IsShineFingerAndCardMode
                                                             ? long.Parse(fing.FingPerson?.CardNumber ?? "0")
                                                             : fing.UserId),
                                                     SensorUserID = fing.UserId,
                                                     FingerNo = fing.FingerNo,
                                                     CardNum = fing.FingPerson?.CardNumber,
                                                     FingerprintType =
                                                     ClockSetting.FingerprintType1.Equals(FingerprintType.Forced)
                                                         ? FingerprintType.Forced
                                                         : ClockSetting.FingerprintType1.Equals(FingerprintType.Accepted)
                                                             ? FingerprintType.Accepted
                                                             : FingerprintType.Normal
                                                 };
                                foreach (var fingerprint in newFingers)
                                {
                                    _bkWorkerTempfingerprintList.Add(fingerprint);
                                }
                            }
                            else
                            {
                                // In this branch the clock is neither Shell nor Shine, so the
                                // Shell test is false and Template is always null. PersonID equals
                                // the sensor user id, and CardNum is not set.
                                var newFingers = from fing in usersList
                                                 select new SensorFingerprint()
                                                 {
                                                     FingerIndex = fing.FingerIndex,
                                                     Template =
                                                         ClockDevice.ClockType.Equals(ClockDeviceType.Shell)
                                                             ? fing.Template
                                                             : null,
                                                     Person = fing.FingPerson,
                                                     SensorUserID = fing.UserId,
                                                     PersonID = fing.UserId,
                                                     FingerNo = fing.FingerNo,
                                                     FingerprintType =
                                                     ClockSetting.FingerprintType1.Equals(FingerprintType.Forced)
                                                         ? FingerprintType.Forced
                                                         : ClockSetting.FingerprintType1.Equals(FingerprintType.Accepted)
                                                             ? FingerprintType.Accepted
                                                             : FingerprintType.Normal
                                                 };
                                foreach (var fingerprint in newFingers)
                                {
                                    _bkWorkerTempfingerprintList.Add(fingerprint);
                                }
                            }


                            // Step 11 makes the UI thread call LoadFingerprints, provided the
                            // setting still allows loading.
                            worker.ReportProgress(11);
                            _mustLoadTemplates = false;
                            #endregion
                        }

                    }
                    else
                    {
                        // Reached when both the prepare call and the retry failed to reach the
                        // sensor.
                        _bkWorkerErrorMsg = MainResource.ErrorInConnectingClockFingerprintSensorStr;
                        _isDeviceIoError = true;
                        _clockState = ClockState.Disconnected;
                    }
                }
                else
                {
                    _bkWorkerErrorMsg = MainResource.ErrorInConnectingClockStr;
                    _isDeviceIoError = true;
                    _clockState = ClockState.Disconnected;
                }
            }
            catch (DeviceException.ElectricityAdapterIsNotConnectedException ex)
            {
                // The adapter exception's own message is shown as is, without being logged here.
                _bkWorkerErrorMsg = ex.Message;
                _isDeviceIoError = true;
                _clockState = ClockState.Disconnected;
            }
            catch (Exception ex)
            {
                // Any other failure, including errors from mapping the user list, is logged and
                // reported with the generic connect message.
                FingLogger.Log(TraceEventType.Verbose, "Connect or Load Template Exception:" + ex.ToString());
                _bkWorkerErrorMsg = MainResource.ErrorInConnectingClockStr;
                _isDeviceIoError = true;
                _clockState = ClockState.Disconnected;
            }
        }

        /// <summary>
        /// Waits 2 seconds for non-Shine clocks, then clears the input buffer if the link is up.
        /// The argument is true for every non-modem link and false for modem.
        /// </summary>
        private void CleareBuffer()
        {
            if (!ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
            {
                System.Threading.Thread.Sleep(2000);
            }
            if (_connection.Connected)
                _connection.ClearInputBuffer(!(_clockSetting.ConnectionType == ConnectionType.Modem));
        }

        /// <summary>
        /// Returns true when the user asked to cancel, so the caller can return straight away.
        /// Cancelling also sets the error message, so the Completed handler shows it with the
        /// reconnect prompt. The caller picks the state to record: Disconnected before the sensor
        /// stage, Connected after it.
        /// </summary>
        private bool CheckCancellationPending(BackgroundWorker worker, DoWorkEventArgs e, ClockState clockState)
        {
            if (worker.CancellationPending)
            {
                _bkWorkerErrorMsg = MainResource.CancelledByUserStr;
                _isDeviceIoError = true;
                _clockState = clockState;
                e.Cancel = true;
                return true;
            }
            return false;
        }

        #region DoWork
        /// <summary>
        /// Runs on the UI thread for every ReportProgress call. The label always shows the latest
        /// _bkWorkerCurrentStateMsg, and the bar moves only when the step number is within
        /// progressBar.Maximum, so steps above that maximum leave the bar where it was.
        /// </summary>
        private void DoConnectAndPrepareClockProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblStatusMsg.Text = _bkWorkerCurrentStateMsg;
            if (e.ProgressPercentage <= progressBar.Maximum)
            {
                progressBar.Value = e.ProgressPercentage;
            }
            switch (e.ProgressPercentage)
            {
                // Step 3 shows the model string read just before it.
                case 3:
                    lblClockModel.Text = _clockModel;
                    break;
                case 4:
                    lblClockVer.Text = _clockFirmwareVersion;
                    break;
                // Step 7 shows sensor type and version; for Shine clocks these were not read in
                // this run.
                case 7:
                    lblSensorModel.Text = _clockSensorType.ToString();
                    lblSensorVer.Text = _clockSensorVer;
                    break;
                case 8:
                    lblEnrolled.Text = string.Format("{0} : {1}", MainResource.EnrolledStr, _clockSensorEnrolledCount);
                    break;
                case 9:
                    lblAvailable.Text = string.Format("{0} : {1}", MainResource.AvailableStr, _clockSensorAvailableCount);
                    EnrollModeToolStripStatusLabel.Text = _enrollMode.ToString();
                    // On non-Shine clocks the change-enroll-mode button is shown only in Selected
                    // mode. On Shine clocks its visibility is left unchanged.
                    if (ClockDevice.ClockType != ClockDeviceType.Shine)
                    {
                        ChangeEnrollModeButton.Visible = (_enrollMode == SensorEnrollMode.Selected);
                    }

                    EnrollModeToolStripStatusLabel.Visible = true;
                    break;
                case 11:
                    // Step 11 is reported only after users were loaded; this second check repeats
                    // the setting test on the UI side.
                    if (!ClockSetting.DonotLoadUsersAndTemplatesAfterConnecting)
                    {
                        LoadFingerprints();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the grid list: device entries first, then entries still waiting to be copied to
        /// the device. Card numbers are normalised through long: "000456" becomes "456" and null
        /// becomes "0". A value that is not numeric throws, the exception is swallowed, and the
        /// text is kept as it was.
        /// </summary>
        private void LoadFingerprints()
        {
            // Only the reference is dropped here; the timer was already disposed on the worker
            // thread after a successful read.
            _timerRefreshDgVinWrongWay = null;
            _fingerprints.Clear();
            foreach (var item in _bkWorkerTempfingerprintList)
            {
                try
                {
                    long cardNumber = Convert.ToInt64(item.CardNum);
                    item.CardNum = cardNumber.ToString();
                }
                catch (Exception)
                {
                }
                _fingerprints.Add(item);
            }
            foreach (var item in _mustCopy2DeviceFingerprints)
            {
                try
                {
                    long cardNumber = Convert.ToInt64(item.CardNum);
                    item.CardNum = cardNumber.ToString();
                }
                catch (Exception)
                {
                }
                _fingerprints.Add(item);
            }
            

            // Assigning the DataSource makes the viewer show the list that was just rebuilt.
            this.sensorFingerprintCollectionViewer1.DataSource = _fingerprints;
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, whether it succeeded, failed or was
        /// cancelled. The result is read from _bkWorkerErrorMsg and _clockState, not from e.
        /// </summary>
        private void DoConnectAndPrepareClockCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblStatusMsg.Text = string.Empty;
            progressBar.Value = 0;

            // The connect handlers are detached because the same backgroundWorker is reused by
            // RunBackgroundWorkerForLoadUserTemplates with different handlers. Any new connect run
            // needs them attached again.
            backgroundWorker.DoWork -= DoConnectAndPrepareClock;
            backgroundWorker.ProgressChanged -= DoConnectAndPrepareClockProgressChanged;
            backgroundWorker.RunWorkerCompleted -= DoConnectAndPrepareClockCompleted;
            // The state is applied even when the control is closing; only the button and message
            // updates are skipped after that.
            SetClockState(_clockState);
            if (_mustClose) return;
            if (string.IsNullOrEmpty(_bkWorkerErrorMsg))
            {
                if (!ClockSetting.DonotLoadUsersAndTemplatesAfterConnecting)
                {
                    // Shell and Shine enable all three button flags. Other clocks enable them only
                    // if the grid holds at least one fingerprint.
                    if (ClockDevice.ClockType.Equals(ClockDeviceType.Shell) || ClockDevice.ClockType.Equals(ClockDeviceType.Shine))
                        UpdateControlButtonsAbility(true, true, true, null);
                    else
                        UpdateControlButtonsAbility(_fingerprints.Any(), _fingerprints.Any(), _fingerprints.Any(), Changed);
                    // An empty grid on success is reported as all templates loaded.
                    if (_fingerprints.Count == 0)
                    {
                        lblStatusMsg.Text = MainResource.AllTemplatesLoaded;
                        return;
                    }
                }
            }
            else
            {
                // ReconnectClick removes itself on its first click, so each failure adds at most
                // one pending reconnect.
                btnOk.Click += ReconnectClick;
                ShowMessage(string.Format("{0}\r\n{1}", _bkWorkerErrorMsg, MainResource.ReconnectingStr), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Hides the message panel, clears the attention flag, reapplies the current ClockState,
        /// and pumps the message queue so the change is drawn at once.
        /// </summary>
        private void MessageBoxButtonClick(object sender, EventArgs e)
        {
            panelMessage.Visible = false;
            NeedAttention = false;
            SetClockState(ClockState);
            Application.DoEvents();
        }

        /// <summary>
        /// Detaches itself before reconnecting, so one OK click starts exactly one new connect
        /// attempt.
        /// </summary>
        private void ReconnectClick(object sender, EventArgs e)
        {
            btnOk.Click -= ReconnectClick;
            ConnectAndPrepareClock();
        }


        #region Methods
        /// <summary>
        /// ClockState را تغییر می دهد
        /// </summary>
        /// <param name="newState">ClockState جدید</param>
        private void SetClockState(ClockState newState)
        {
            try
            {
                // ClockState is assigned before the cast. If Parent is not a TabPage, the state
                // change stays and only the tab icon update is lost, because the exception is
                // swallowed. The icon index is the enum's numeric value, so the enum order must
                // match the tab image list.
                ClockState = newState;
                ((TabPage)Parent).ImageIndex = (int)ClockState;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// پردازنده اصلی را می سازد
        /// </summary>
        private void CreateClock()
        {
            // The sensor protocol is StandardPC10 for the Special fingerprint type and SagemMA for
            // anything else; only the Standard clock constructor uses it.
            var protocol = _clockSetting.FingerprintType1 == FingerprintType.Special
                ? ProtocolType.StandardPC10
                : ProtocolType.SagemMA;

            // Shell clocks always use 5000 for both read and write timeouts and ignore the
            // configured values. Modem connections use no timeouts at all.
            var readTimeout = (_clockSetting.ClockDeviceType.Equals(ClockDeviceType.Shell)) ? 5000 : _clockSetting.ReadTimeout;
            var writeTimeout = (_clockSetting.ClockDeviceType.Equals(ClockDeviceType.Shell)) ? 5000 : _clockSetting.WriteTimeout;
            switch (_clockSetting.ConnectionType)
            {
                case ConnectionType.TcpIp:
                    _connection = ConnectionFactory.CreateTCPIPConnection(_clockSetting.Ip, _clockSetting.IpPort, _clockSetting.WaitBeforeRead, readTimeout, writeTimeout, _clockSetting.IsProtected, string.Empty, _clockSetting.TibboPassword, NetworkModuleType.TibboModule);
                    break;
                case ConnectionType.Serial:
                    _connection = ConnectionFactory.CreateSerialConnection(_clockSetting.ComPort, _clockSetting.BaudRate, Parity.None, readTimeout, writeTimeout, _clockSetting.WaitBeforeRead);
                    break;
                case ConnectionType.Modem:
                    _connection = ConnectionFactory.CreateModemConnection(_clockSetting.ComPort, _clockSetting.BaudRate, Parity.None, _clockSetting.Tel, _clockSetting.IsTone);
                    break;
                default:
                    // An unhandled connection type throws before any device is created, so
                    // ClockDevice stays null.
                    throw new InvalidEnumArgumentException("ConnectionType");
            }
            // Standard clocks get the protocol, TRT address and baud-rate option. Shine clocks get
            // the device type, fingerprint type and TRT address. All other types get only the
            // device type and fingerprint type.
            switch (_clockSetting.ClockDeviceType)
            {
                case ClockDeviceType.Standard:
                    ClockDevice = new ClockDevice(_connection, _clockSetting.ProtocolType1, _clockSetting.TrtAddress, protocol, _clockSetting.ChangeBaudrate);
                    break;
                case ClockDeviceType.Shine:
                    ClockDevice = new ClockDevice(_connection, _clockSetting.ClockDeviceType, _clockSetting.FingerPrintType, _clockSetting.TrtAddress);
                    break;
                default:
                    ClockDevice = new ClockDevice(_connection, _clockSetting.ClockDeviceType, _clockSetting.FingerPrintType);
                    break;
            }
        }

        /// <summary>
        /// Queues a device fingerprint for copying to the PC; an entry already in the queue is
        /// ignored. For Standard clocks the template read is also requested with Must necessity.
        /// </summary>
        private void CopyUserTemplateToPc(SensorFingerprint fingerprint, int lastFingNumber)
        {
            if (_mustCopy2PcFingerprints.Contains(fingerprint)) return;

            _mustCopy2PcFingerprints.Add(fingerprint);

            if (ClockDevice.ClockType.Equals(ClockDeviceType.Standard))
            {
                ReadFingerprintTemplateASync(fingerprint, LoadNecessity.Must);
            }
        }


        /// <summary>
        /// Queues a PC fingerprint for writing to the device and returns whether it was queued.
        /// When check is true, it returns false if the queue already holds an entry with the same
        /// person, finger index, finger number and matching template. Exceptions from converting
        /// the card number are not caught here and reach the caller.
        /// </summary>
        private bool CopyUserTemplateToDevice(FingerPrintCodeFirstModel.FingerPrint fingerprint, bool check)
        {
            if (
                     check &&
                 _mustCopy2DeviceFingerprints.Any(
                     fp => fp.Person == fingerprint.PersonRef && fingerprint.IsEqualTemplates(fingerprint.Template, fp.Template) && fp.FingerIndex == fingerprint.FingerIndex
                                 && fp.FingerNo == fingerprint.FingerNo)
             )
                return false;
            var sensorFingerprint = new SensorFingerprint(fingerprint);
            // For Standard and PortaFr05 clocks the device user id is the card number, so "000789"
            // gives PersonID 789.
            if (_clockSetting.ClockDeviceType.Equals(ClockDeviceType.Standard) ||
                   _clockSetting.ClockDeviceType.Equals(ClockDeviceType.STPortaFr05))
                sensorFingerprint.PersonID = Convert.ToInt64(fingerprint.CardNum);
            _mustCopy2DeviceFingerprints.Add(sensorFingerprint);
            if (_clockSetting.ClockDeviceType.Equals(ClockDeviceType.Standard))
            {
                // Standard clocks need the value to fit in an int. Above 2147483647, the entry
                // stays queued but is marked as a scan error with the large-card-number message.
                // Only OverflowException is caught.
                try
                {
                    var cardNumber = Convert.ToInt32(fingerprint.Person);
                }
                catch (OverflowException)
                {
                    sensorFingerprint.LastScanErrorState = ScanState.ScanError;
                    sensorFingerprint.ErrorMsg = MainResource.LargeCardNumber;
                }
            }
            // Shell and Shine entries always appear in the grid. For other clocks an entry with
            // FingerIndex -1 is queued but not shown.
            if (
                _clockSetting.ClockDeviceType.Equals(ClockDeviceType.Shell) ||
                _clockSetting.ClockDeviceType.Equals(ClockDeviceType.Shine))
                _fingerprints.Add(sensorFingerprint);
            else if (fingerprint.FingerIndex != -1)
                _fingerprints.Add(sensorFingerprint);
            UpdateControlButtonsAbility(null, null, null, Changed);
            return true;
        }




        /// <summary>
        /// Deletes the selected grid rows. Non-PortaFr05 sensors in Unselected enroll mode are
        /// first switched with ChangeSelected. Any exception is shown as an error message instead
        /// of being thrown.
        /// </summary>
        private void DeviceDeleteButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (ClockDevice.SensorProtocolType != ProtocolType.STPortaFr05 && _enrollMode == SensorEnrollMode.Unselected)
                {
                    ChangeSelected();
                }

                // When every row is selected, each row is still passed through
                // DeleteUserTemplateFromDevice so pending copies are dropped. For non-Shine clocks
                // the per-item delete list is then emptied, because the delete-all flag replaces
                // it.
                if (sensorFingerprintCollectionViewer1.SelectedItems.Count == sensorFingerprintCollectionViewer1.Rows.Count)
                {
                    foreach (var item in sensorFingerprintCollectionViewer1.Rows.Cast<DataGridViewRow>().Select(item => item.DataBoundItem as SensorFingerprint))
                    {
                        DeleteUserTemplateFromDevice(item);
                    }
                    _deleteAllFingerprints = true;
                    if (ClockDevice.ClockType != ClockDeviceType.Shine)
                        _mustDeleteFingerprints.Clear();
                }
                else
                {
                    // A partial selection is deleted item by item, pumping messages after each one
                    // so the form stays responsive.
                    foreach (var item in sensorFingerprintCollectionViewer1.SelectedItems.Cast<DataGridViewRow>().Select(item => item.DataBoundItem as SensorFingerprint))
                    {
                        DeleteUserTemplateFromDevice(item);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
                UpdateControlButtonsAbility(null, null, null, Changed);
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Marks the whole device for deletion and drops every pending copy to the device.
        /// Non-Shine clocks also empty the grid and the per-item delete list; Shine clocks keep
        /// both.
        /// </summary>
        private void DeleteAllButtonClick(object sender, EventArgs e)
        {
            if (ClockDevice.ClockType != ClockDeviceType.Shine)
                _fingerprints.Clear();
            _mustCopy2DeviceFingerprints.Clear();
            if (ClockDevice.ClockType != ClockDeviceType.Shine)
                _mustDeleteFingerprints.Clear();
            _deleteAllFingerprints = true;
            UpdateControlButtonsAbility(null, null, null, Changed);
        }

        /// <summary>
        /// A fingerprint that is still only queued for copying is un-queued and removed from the
        /// grid. Any other fingerprint is added to the delete list, without a duplicate check, and
        /// stays visible.
        /// </summary>
        private void DeleteUserTemplateFromDevice(SensorFingerprint fingerprint)
        {
            if (_mustCopy2DeviceFingerprints.Contains(fingerprint))
            {
                _mustCopy2DeviceFingerprints.Remove(fingerprint);
                _fingerprints.Remove(fingerprint);
            }
            else
                _mustDeleteFingerprints.Add(fingerprint);
        }

        private void ReadFingerprintTemplateASync(SensorFingerprint fingerprint, LoadNecessity loadNecessity)
        {
        }

        /// <summary>
        /// Starts loading templates only when no worker job, template load or other busy operation
        /// is running. Shine and Shell clocks are skipped. It attaches its own three handlers to
        /// the shared backgroundWorker before starting it.
        /// </summary>
        private void RunBackgroundWorkerForLoadUserTemplates()
        {
            if (backgroundWorker.IsBusy || _inLoadUserTemplates || Busy)
                return;
            if (ClockDevice.ClockType.Equals(ClockDeviceType.Shine) || ClockDevice.ClockType.Equals(ClockDeviceType.Shell))
                return;
            backgroundWorker.DoWork += DoLoadUserTemplates;
            backgroundWorker.ProgressChanged += DoLoadUserTemplatesProgressChanged;
            backgroundWorker.RunWorkerCompleted += DoLoadUserTemplatesCompleted;
            backgroundWorker.RunWorkerAsync();
        }
        #region Background Worker

        /// <summary>
        /// The in-progress flag is cleared in finally, so an exception from LoadUserTemplates
        /// cannot leave later loads blocked. _cancelPendingJobs is reset at the start of every run.
        /// </summary>
        private void DoLoadUserTemplates(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null)
                return;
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
        /// Each progress report repaints only the row at _invalidateRowIndex. Any exception from
        /// the repaint, such as an index no longer in the grid, is ignored.
        /// </summary>
        private void DoLoadUserTemplatesProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                sensorFingerprintCollectionViewer1.InvalidateRow(_invalidateRowIndex);
            }
            catch
            {
            }
        }

        #endregion
        #endregion
        #endregion

    }
}
