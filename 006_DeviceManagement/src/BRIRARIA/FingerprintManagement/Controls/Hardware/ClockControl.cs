/*
 * A WinForms user control that connects to a fingerprint clock, tracks its state, and lists the
 * fingerprints stored on its sensor in a grid. On load, a modem connection first shows a prompt
 * whose OK button dials the clock on the shared background worker, and a successful dial then
 * reads the enroll mode and continues into ConnectAndPrepareClock. Any other connection type goes
 * straight to ConnectAndPrepareClock. Every job on the one BackgroundWorker attaches its handlers
 * before starting and detaches them on completion, so two jobs must not be started at once. The
 * grid is bound to _fingerprints: header clicks re-sort it in place, a timer callback rebuilds it
 * from a helper list, and cell painting colours the rows queued for copying to the device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region Variables

        /// <summary>
        /// Flipped after every header click; while false the next sort is descending, so the first
        /// click on a column sorts descending and the second ascending.
        /// </summary>
        private bool _isDesc;
        private readonly ClockSetting _clockSetting;
        private readonly FingerPrintCodeFirstContext _fingerprintModel;
        private readonly BindingList<FingerPrint> _dbfingerprints;
        /// <summary>
        /// Grid data source. RefreshDgvInWrongWay replaces this instance, so code must not keep its
        /// own reference to an earlier list.
        /// </summary>
        private BindingList<SensorFingerprint> _fingerprints = new BindingList<SensorFingerprint>();
        private BrirariaClocks.Connection _connection;

        /// <summary>
        /// The three _bkWorker messages are written on the worker thread and read on the UI thread
        /// in the completed handlers; an empty _bkWorkerErrorMsg means the job succeeded.
        /// </summary>
        private string _bkWorkerCurrentStateMsg;
        private string _bkWorkerCurrentStateSubMsg;
        private string _bkWorkerErrorMsg;
        private string _clockModel;
        private string _clockFirmwareVersion;
        private ClockState _clockState;
        private BrirariaClocks.SensorType _clockSensorType;
        private string _clockSensorVer;
        private int _clockSensorEnrolledCount;
        private int _clockSensorAvailableCount;
        private bool _inLoadUserTemplates;
        private bool _inCopyUserTemplatesToDevice;
        private int _invalidateRowIndex;
        private bool _deleteAllFingerprints;
        private bool _cancelPendingJobs;
        private int _maxApplyingChangesSteps;
        private int _currentApplyingChangesStep;
        private int _progressBarMaxValue;
        private bool _isDeviceIoError;
        private bool _mustClose;
        private bool _inDialModem;
        /// <summary>
        /// UI culture captured on the UI thread in ClockControlLoad and copied onto worker threads
        /// so the resource strings they pick use the same language.
        /// </summary>
        private System.Globalization.CultureInfo _culture;
        private BrirariaClocks.SensorEnrollMode _enrollMode;
        private bool _fingersLoaded;
        private List<FingerPrint> _changeCardNumberFingerprints;
        private long _oldCardNumber;
        private BrirariaClocks.RotateImageMode _rotateImageMode;
        private string _clockType;
        private string _sensorType;
        private static List<BRIRARIA.FingerDataAccess.ClockDevice.SensorInfo> _user;
        private bool _IsShineFingerAndCardMode;
        public ClockDevice ClockDevice;
        private readonly object _mustLoadUserTemplatesLock = new object();
        private readonly List<SensorFingerprint> _bkWorkerTempfingerprintList = new List<SensorFingerprint>();
        private readonly List<FingerprintLoadTask> _mustLoadUserTemplates = new List<FingerprintLoadTask>();
        private readonly List<SensorFingerprint> _mustCopy2PcFingerprints = new List<SensorFingerprint>();
        private readonly List<SensorFingerprint> _mustDeleteFingerprints = new List<SensorFingerprint>();
        private readonly List<SensorFingerprint> _fingerLimited = new List<SensorFingerprint>();
        private readonly List<SensorFingerprint> _mustCopy2DeviceFingerprints = new List<SensorFingerprint>();
        private string _btnOkCaption;
        private bool _mustLoadTemplates = true;
        /// <summary>
        /// One-shot timer that CallbackForTimerDgv re-arms for another 5000 ms only while
        /// _isEnableTimerRefreshDgVinWrongWay is true.
        /// </summary>
        private System.Threading.Timer _timerRefreshDgVinWrongWay;
        private bool _isEnableTimerRefreshDgVinWrongWay;
        private bool _isLoading = true;
        private List<Person> _virtualPersonsList = new List<Person>();
        /// <summary>
        /// Source list for RefreshDgvInWrongWay. It must be non-null when that runs, because the
        /// BindingList constructor rejects a null list.
        /// </summary>
        private List<SensorFingerprint> _fingerprintsHelpList;
        public static bool MustRefreshPcFingerPrintsCollectionViewrInFrmFingerManagment;

        #endregion

        #region Controls

        private IContainer components;
        private BackgroundWorker backgroundWorker;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel1;
        private TableLayoutPanel DeviceFindTableLayoutPanel;
        private Button DeviceNextButton;
        private Label label3;
        private PictureBox pictureBox1;
        private ComboBox DeviceFindComboBox;
        private MaskedTextBox DeviceFindTextBox;
        private TableLayoutPanel tableLayoutPanel5;
        private Button DeviceSelectAllButton;
        private Button StopButton;
        private Button DeviceDeleteButton;
        private Button DeviceApplyButton;
        private Button DeleteAllButton;
        private Label DeviceRecordCountLabel;
        private Panel panel3;
        private Panel panelMessage;
        private TableLayoutPanel tableLayoutPanelMsg;
        private Label lblMsg;
        private Button btnOk;
        private Button btnNo;
        private Button btnYes;
        private SensorFingerprintCollectionViewer sensorFingerprintCollectionViewer1;
        private ToolStripStatusLabel lblClockModel;
        private ToolStripStatusLabel lblClockVer;
        private ToolStripStatusLabel lblSensorModel;
        private ToolStripStatusLabel lblSensorVer;
        private ToolStripStatusLabel lblEnrolled;
        private ToolStripStatusLabel lblAvailable;
        private StatusStrip statusStrip2;
        private ToolStripProgressBar progressBar;
        private ToolStripStatusLabel lblStatusMsg;
        private ToolStripStatusLabel lblStatusSubMsg;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel EnrollModeToolStripStatusLabel;
        private BackgroundWorker ChangeCardNumberBackgroundWorker;
        private Button ChangeEnrollModeButton;
        private TableLayoutPanel ChangeEnrollModeTableLayoutPanel;
        private Panel panel2;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Button CancelChangeEnrollModeButton;
        private Button StartChangeEnrollModeButton;
        private ProgressBar ChangeEnrollModeProgressBar;
        private Panel ChangeModeProgressBarPanel;
        private CheckBox JustChangeModeCheckBox;

        #endregion

        #region Public properties

        public event EventHandler CloseTab;
        public event EventHandler ApplyingChangesCompleted;

        #endregion

        #region Public methods

        /// <summary>
        /// Binds the grid to the initially empty _fingerprints and hooks the list and grid events.
        /// Connecting to the clock waits for the Load event, not the constructor.
        /// </summary>
        public ClockControl(ClockSetting clockSetting,
            FingerPrintCodeFirstContext fingerprintModel,
            BindingList<FingerPrint> dbfingerprints)
        {
            InitializeComponent();

            _clockSetting = clockSetting;
            _fingerprintModel = fingerprintModel;
            _dbfingerprints = dbfingerprints;
            sensorFingerprintCollectionViewer1.DataSource = _fingerprints;
            _fingerprints.ListChanged += _fingerprints_ListChanged;
            sensorFingerprintCollectionViewer1.CellPainting += DevicefingerPrintCollectionViewerCellPainting;
            sensorFingerprintCollectionViewer1.ColumnHeader += sensorFingerprintCollectionViewer1_ColumnHeader;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// All three button flags follow the same test, so any row enables every button and an
        /// empty list disables them all. This runs for each Clear and Add, so a re-sort of n rows
        /// calls it n+1 times.
        /// </summary>
        private void _fingerprints_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateControlButtonsAbility(_fingerprints.Any(), _fingerprints.Any(), _fingerprints.Any());
        }

        /// <summary>
        /// Sorts by copying the rows, clearing the bound list and re-adding them in the new order.
        /// A column index outside 0 to 4 re-adds the rows unchanged but still flips _isDesc. Rows
        /// without a Person sort as an empty string, so they come first when ascending.
        /// </summary>
        private void sensorFingerprintCollectionViewer1_ColumnHeader(object sender, DataGridViewCellMouseEventArgs e)
        {
            var list = _fingerprints.ToList();
            _fingerprints.Clear();
            switch (e.ColumnIndex)
            {
                case 0:
                    list = _isDesc ? list.OrderBy(f => f.PersonID).ToList() : list.OrderByDescending(f => f.PersonID).ToList();
                    break;
                case 1:
                    list = _isDesc ? list.OrderBy(f => f.FingerIndex).ToList() : list.OrderByDescending(f => f.FingerIndex).ToList();
                    break;
                case 2:
                    list = _isDesc ? list.OrderBy(f => f.FingerNo).ToList() : list.OrderByDescending(f => f.FingerNo).ToList();
                    break;
                case 3:
                    list = _isDesc ? list.OrderBy(f => f.Person == null ? string.Empty : f.Person.ToString()).ToList() : list.OrderByDescending(f => f.Person == null ? string.Empty : f.Person.ToString()).ToList();
                    break;
                case 4:
                    list = _isDesc ? list.OrderBy(f => f.FingerprintType).ToList() : list.OrderByDescending(f => f.FingerprintType).ToList();
                    break;
            }
            _isDesc = !_isDesc;
            foreach (var item in list)
            {
                _fingerprints.Add(item);
            }
        }

        #region ClockControl_Load

        /// <summary>
        /// The culture is captured before the _mustClose check so later workers always have a
        /// value. A modem clock is created here and only dialled once the user presses OK on the
        /// prompt.
        /// </summary>
        private void ClockControlLoad(object sender, EventArgs e)
        {
            _isLoading = true;
            _culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            if (_mustClose) return;
            if (_clockSetting.ConnectionType == ConnectionType.Modem)
            {
                CreateClock();
                // Dialling waits for the user, so the rest of the preparation happens in
                // DoDialModemCompleted.
                ConnectToClockUsingModem(MainResource.DialingForConnectToClock, false);
            }
            else
            {
                ConnectAndPrepareClock();
            }
        }

        /// <summary>
        /// Shows the dial prompt and wires OK to DialModemClick. DialModemClick detaches itself, so
        /// each prompt dials at most once. The failure path calls this again with the retry text
        /// and the Error icon.
        /// </summary>
        private void ConnectToClockUsingModem(string msg, bool isError)
        {
            // Lets pending UI messages run before the prompt panel changes.
            Application.DoEvents();
            btnOk.Click += DialModemClick;
            ShowMessage(string.Format("{0}\r\n{1} - {2}:{3}", msg, _clockSetting.Tel, MainResource.ComPort,
                                      _clockSetting.ComPort), MessageBoxButtons.OK,
                        isError ? MessageBoxIcon.Error : MessageBoxIcon.Question);
        }

        /// <summary>
        /// If the clock is already connected, the handler only unhooks itself. Otherwise OK becomes
        /// Cancel until DoDialModemCompleted restores the caption saved in _btnOkCaption and
        /// removes CancelDialModemClick.
        /// </summary>
        private void DialModemClick(object sender, EventArgs e)
        {
            btnOk.Click -= DialModemClick;
            if (ClockDevice.Clock.Connected) return;
            ClearBackgroundWorkerProgressStatus();
            lblStatusMsg.Text = String.Format("{0} {1} ...", MainResource.Dialing, _clockSetting.Tel);
            _btnOkCaption = btnOk.Text;
            btnOk.Text = MainResource.Cancel;
            btnOk.Click += CancelDialModemClick;
            ShowMessage(lblStatusMsg.Text, MessageBoxButtons.OK, MessageBoxIcon.Question);
            NeedAttention = false;
            SetClockState(ClockState.Busy);
            // These handlers are attached to the shared worker only for this job;
            // DoDialModemCompleted removes them again.
            backgroundWorker.DoWork += DoDialModem;
            backgroundWorker.RunWorkerCompleted += DoDialModemCompleted;
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread and reports only through the shared message fields. A known
        /// exception message becomes a localized one, for example "No Carrier" gives
        /// ModemNoCarrier; any other message gives "UnknownError : message".
        /// </summary>
        private void DoDialModem(object sender, DoWorkEventArgs e)
        {
            // This explicitly sets the UI culture of the worker thread to match that of the 
            // main thread because CultureInfo.CurrentUICulture is a per-thread setting must
            // be set individually for every thread that shows UI.
            System.Threading.Thread.CurrentThread.CurrentUICulture = _culture;

            // Busy and _inDialModem stay true only while ConnectToClock blocks; the finally block
            // clears them on success and on failure.
            Busy = true;
            _inDialModem = true;
            try
            {
                ClockDevice.ConnectToClock();
                _bkWorkerCurrentStateMsg = MainResource.ModemConnected;
                // Success must clear the error, because the completed handler decides between
                // success and retry by whether this string is empty.
                _bkWorkerErrorMsg = string.Empty;
            }
            catch (Exception ex)
            {
                switch (ex.Message)
                {
                    case "Modem not found!":
                        _bkWorkerErrorMsg = MainResource.ModemNotFound;
                        break;
                    case "Canceled":
                        _bkWorkerErrorMsg = MainResource.ModemConnectionCanceled;
                        break;
                    case "No Dial Tone":
                        _bkWorkerErrorMsg = MainResource.ModemNoDialTone;
                        break;
                    case "No Carrier":
                        _bkWorkerErrorMsg = MainResource.ModemNoCarrier;
                        break;
                    case "Line is busy":
                        _bkWorkerErrorMsg = MainResource.ModemLineIsBusy;
                        break;
                    case "Timeout!!":
                        _bkWorkerErrorMsg = MainResource.ModemTimeout;
                        break;
                    default:
                        _bkWorkerErrorMsg = string.Format("{0} : {1}", MainResource.UnknownError, ex.Message);
                        break;
                }
            }
            finally
            {
                _inDialModem = false;
                Busy = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread. It removes the dial handlers first, so the next job on the worker
        /// does not dial again.
        /// </summary>
        private void DoDialModemCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            backgroundWorker.DoWork -= DoDialModem;
            backgroundWorker.RunWorkerCompleted -= DoDialModemCompleted;
            btnOk.Text = _btnOkCaption;
            btnOk.Click -= CancelDialModemClick;
            var dialed = string.IsNullOrEmpty(_bkWorkerErrorMsg);
            if (dialed)
            {
                panelMessage.Visible = false;
                lblStatusMsg.Text = _bkWorkerCurrentStateMsg;
                Application.DoEvents();
            }
            else
            {
                lblStatusMsg.Text = _bkWorkerErrorMsg;
                // On failure the prompt comes back with OK wired to DialModemClick, so the user
                // can retry without reloading the control.
                ConnectToClockUsingModem(MainResource.RetryDialingForConnectToClock, true);
                SetClockState(ClockState.Disconnected);
            }

            // The enroll mode is read only after a successful dial and before the prepare worker
            // starts; an exception here is only translated into the error message and is not shown.
            if (dialed)
            try
            {
                _enrollMode = ClockDevice.GetClockEnrollMode();
                // _isLoading stays true if reading the enroll mode throws.
                _isLoading = false;
            }
            catch (Exception ex)
            {
                switch (ex.Message)
                {
                    case "Modem not found!":
                        _bkWorkerErrorMsg = MainResource.ModemNotFound;
                        break;
                    case "Canceled":
                        _bkWorkerErrorMsg = MainResource.ModemConnectionCanceled;
                        break;
                    case "No Dial Tone":
                        _bkWorkerErrorMsg = MainResource.ModemNoDialTone;
                        break;
                    case "No Carrier":
                        _bkWorkerErrorMsg = MainResource.ModemNoCarrier;
                        break;
                    case "Line is busy":
                        _bkWorkerErrorMsg = MainResource.ModemLineIsBusy;
                        break;
                    case "Timeout!!":
                        _bkWorkerErrorMsg = MainResource.ModemTimeout;
                        break;
                    default:
                        _bkWorkerErrorMsg = string.Format("{0} : {1}", MainResource.UnknownError, ex.Message);
                        break;
                }
            }
            // Runs whenever the dial succeeded, even if reading the enroll mode failed, because
            // dialed reflects only the dial result.
            if (dialed) ConnectAndPrepareClock();
        }

        /// <summary>
        /// Clicked on the UI thread while DoDialModem is blocked in ConnectToClock; it asks the
        /// device to stop that operation.
        /// </summary>
        private void CancelDialModemClick(object sender, EventArgs e)
        {
            ClockDevice.CancelOperation();
        }

        /// <summary>
        /// Resets the shared worker messages and status labels before a new job, so text from the
        /// previous job cannot be taken for this job's result.
        /// </summary>
        private void ClearBackgroundWorkerProgressStatus()
        {
            _bkWorkerCurrentStateMsg = string.Empty;
            _bkWorkerCurrentStateSubMsg = string.Empty;
            _bkWorkerErrorMsg = string.Empty;
            lblStatusMsg.Text = string.Empty;
            lblStatusSubMsg.Text = string.Empty;
            try
            {
                progressBar.Value = 0;
            }
            catch
            {
                progressBar = null;
            }
            _isDeviceIoError = false;
        }

        /// <summary>
        /// Every worker job starts here, which also shows the clock as Busy before work begins.
        /// </summary>
        private void PrepareForRunBackgroundWorker()
        {
            ClearBackgroundWorkerProgressStatus();
            SetClockState(ClockState.Busy);
        }

        #region Connect and prepare clock bkWrgorker

        private void ConnectAndPrepareClock()
        {
            PrepareForRunBackgroundWorker();
            // The progress bar has eleven steps, which the prepare job's progress handler is
            // expected to report against.
            progressBar.Maximum = 11;
            backgroundWorker.DoWork += DoConnectAndPrepareClock;
            backgroundWorker.ProgressChanged += DoConnectAndPrepareClockProgressChanged;
            backgroundWorker.RunWorkerCompleted += DoConnectAndPrepareClockCompleted;
            try
            {
                // Only the DoWork handler is detached when starting throws, so a later
                // RunWorkerAsync does not run the prepare work twice.
                backgroundWorker.RunWorkerAsync();
            }
            catch
            {
                backgroundWorker.DoWork -= DoConnectAndPrepareClock;
            }
        }

        #endregion Connect and prepare clock bkWorker

        #region Timer

        /// <summary>
        /// Timer callbacks arrive on a thread-pool thread, so the grid rebuild is posted to the UI
        /// thread with BeginInvoke. The timer is re-armed as one-shot, because a period of -1
        /// disables repeats, so callbacks never overlap and stop once the flag is cleared.
        /// </summary>
        private void CallbackForTimerDgv(object state)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker) (() => RefreshDgvInWrongWay()));
            }
            else
            {
                RefreshDgvInWrongWay();
            }
            if (_isEnableTimerRefreshDgVinWrongWay)
            {
                // Math.Max(0, 5000) is always 5000, so the next callback comes 5 seconds later.
                _timerRefreshDgVinWrongWay.Change((Math.Max(0, 5000)), -1);
            }
        }
        
        /// <summary>
        /// Unbinds the grid first so it drops its rows from the old list before the new one is
        /// attached. Scrolling to the last row keeps the newest entries in view after each rebuild.
        /// </summary>
        private void RefreshDgvInWrongWay()
        {
            sensorFingerprintCollectionViewer1.DataSource = null;
            // The displayed list is replaced by a new BindingList built from the helper list, and
            // the ListChanged handler is attached to the new list in use.
            _fingerprints =new BindingList<SensorFingerprint>(_fingerprintsHelpList);
            // Without this, the control buttons would stop following the row count after a
            // rebuild.
            _fingerprints.ListChanged += _fingerprints_ListChanged;
                sensorFingerprintCollectionViewer1.DataSource = _fingerprints;
            sensorFingerprintCollectionViewer1.ScrollToLastRow();
        }

        #endregion

        #endregion Private methods

        /// <summary>
        /// Returns early for an empty list and skips header cells, whose RowIndex is -1, so
        /// _fingerprints[e.RowIndex] is only read for data rows. Rows queued in
        /// _mustCopy2DeviceFingerprints are green while LastScanErrorState is Unknown and
        /// orange-red otherwise. All other rows have their error text cleared.
        /// </summary>
        private void DevicefingerPrintCollectionViewerCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (_fingerprints==null)
            {
                return;
            }
            if(_fingerprints.Count.Equals(0))
            {
                return;
            }
            if (e.RowIndex > -1)
            {
                if (_mustCopy2DeviceFingerprints.Contains(_fingerprints[e.RowIndex]))
                {
                    if (_fingerprints[e.RowIndex].LastScanErrorState == BrirariaClocks.ScanState.Unknown)
                    {
                        e.CellStyle.BackColor = Color.LightSeaGreen;
                        sensorFingerprintCollectionViewer1.Rows[e.RowIndex].ErrorText = string.Empty;
                    }
                    else
                    {
                        e.CellStyle.BackColor = Color.OrangeRed;
                        // A per-row ErrorMsg takes precedence; only an empty one falls back to the
                        // text for the scan state.
                        sensorFingerprintCollectionViewer1.Rows[e.RowIndex].ErrorText = String.IsNullOrEmpty(_fingerprints[e.RowIndex].ErrorMsg)
                                                                                            ? GetLastScanErrorStateMessage(_fingerprints[e.RowIndex].LastScanErrorState)
                                                                                            : _fingerprints[e.RowIndex].ErrorMsg;
                    }
                }
                else
                {
                    sensorFingerprintCollectionViewer1.Rows[e.RowIndex].ErrorText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Turns a device scan state into a localized message. Any state without a case, including
        /// Unknown, returns its enum name unchanged.
        /// </summary>
        private static string GetLastScanErrorStateMessage(BrirariaClocks.ScanState scanState)
        {
            switch (scanState)
            {
                case BrirariaClocks.ScanState.Busy:
                    // A busy sensor is reported as a prompt to try again, not as a failure.
                    return MainResource.TryAgainStr;
                case BrirariaClocks.ScanState.MemFull:
                    return MainResource.SensorMemFullStr;
                case BrirariaClocks.ScanState.ExistID:
                    return MainResource.ExistIdStr;
                case BrirariaClocks.ScanState.FingerLimit:
                    return MainResource.FingerLimitStr;
                case BrirariaClocks.ScanState.Unsupported:
                    return MainResource.UnsupportedStr;
                case BrirariaClocks.ScanState.InvalidID:
                    return MainResource.InvalidIdStr;
                case BrirariaClocks.ScanState.ExistFinger:
                    return MainResource.ExistFingerStr;
                default:
                    return scanState.ToString();
            }
        }
        #endregion
    }
}
