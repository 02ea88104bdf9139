/*
 * Connects to a fingerprint clock device, reads its model, firmware, sensor details and enrolled
 * users, and shows those users in a grid bound to InDeviceInTransferingFormatTemplates. The slow
 * device calls run on the shared backgroundWorker and leave their results in private fields and in
 * _bkWorkerTempfingerprintList. ReportProgress steps 1 to 11 then carry those results to the
 * status labels on the UI thread, and step 11 fills the bound list through LoadFingerprints. Modem
 * links first dial through ConnectToClockUsingModem, DialModemClick and DoDialModem; the dial
 * completion handler then reads the enroll mode and starts the same prepare worker. Grid handlers
 * re-sort rows on header clicks, colour rows by error or save state, and queue template reads for
 * rows that have no template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeviceManagement.Controls.Clocks;
using DeviceManagement.Controls.Other;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;
using Suprema;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using Sensor = BrirariaClocks.Sensor;
using PictureBox = System.Windows.Forms.PictureBox;
using Rectangle = System.Drawing.Rectangle;
using Timer = System.Windows.Forms.Timer;

namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region private members

        /// <summary>
        /// Flips after every header click, even on a column that does not sort. While false the
        /// next sort is descending, and while true it is ascending. For example, a first click on
        /// column 0 sorts by PersonId descending and leaves this true.
        /// </summary>
        private bool _isDesc;

        private BindingList<InTransferingFormatTemplate> _Clocktemplates = new BindingList<InTransferingFormatTemplate>();

        /// <summary>
        /// Device settings given to the constructor. The code reads ConnectionType to choose
        /// between dialling and a direct connect, and reads Tel and SerialPort for the modem
        /// prompt.
        /// </summary>
        private readonly ClockDevice _clockSetting;
        private DeviceManagement.Controls.Clocks.IClock _faceDevice;
        private DeviceManagement.Controls.Clocks.ClockPararmeter _clockPararmeter;
        private bool _ready2Add = false;
        /// <summary>
        /// Data context that is handed to GetUser when users are read from the clock. The second
        /// constructor creates its own.
        /// </summary>
        private readonly FingFaceContext _fingerprintModel;
        /// <summary>
        /// Set only by the first constructor; with the second constructor it stays null.
        /// </summary>
        private readonly BindingList<FingerPrint> _dbfingerprints;
        private readonly BindingList<StFaceEmployeeInfoRecord> _clockRecords;

        private Connection _connection;

        /// <summary>
        /// Worker-to-UI message fields. The background thread writes them and the progress and
        /// completed handlers read them on the UI thread. An empty _bkWorkerErrorMsg is the success
        /// test in DoDialModemCompleted.
        /// </summary>
        private string _bkWorkerCurrentStateMsg;
        private string _bkWorkerCurrentStateSubMsg;
        private string _bkWorkerErrorMsg;

        // clock info 
        private string _clockFirmwareVersion;
        /// <summary>
        /// The prepare worker sets this to Connected once TestConnection succeeds. A failure sets
        /// it to Disconnected, and a cancel sets it to whatever state the caller passes to
        /// CheckCancellationPending.
        /// </summary>
        private ClockState _clockState;
        private BrirariaClocks.SensorType _clockSensorType;
        private string _clockSensorVer;
        /// <summary>
        /// Read after the sensor is prepared. A value of zero sets _fingersLoaded at once, because
        /// there are no templates to fetch.
        /// </summary>
        private int _clockSensorEnrolledCount;
        private int _clockSensorAvailableCount;
        private bool _deleteAll;
        private bool _clockBusyFace;
        private string _clockType;
        private string _sensorType;

        // working variables with clock
        private readonly List<InTransferingFormatTemplate> _bkWorkerTempfingerprintList = new List<InTransferingFormatTemplate>();



        private bool _inLoadUserTemplates;
        private bool _inCopyUserTemplatesToDevice;
        private readonly List<FingerprintLoadTask> _mustLoadUserTemplates = new List<FingerprintLoadTask>();
        private readonly List<InTransferingFormatTemplate> _mustCopy2PcFingerprints = new List<InTransferingFormatTemplate>();
        private readonly List<InTransferingFormatTemplate> _mustDeleteFingerprints = new List<InTransferingFormatTemplate>();
        private readonly List<InTransferingFormatTemplate> _fingerLimited = new List<InTransferingFormatTemplate>();
        private readonly List<InTransferingFormatTemplate> _mustCopy2DeviceFingerprints = new List<InTransferingFormatTemplate>();


        /// <summary>
        /// Data source of the grid, which both constructors bind. The painting and row handlers
        /// index it by grid RowIndex, so its order must match the rows shown; the header sort
        /// rebuilds it in place to keep them matched.
        /// </summary>
        public BindingList<InTransferingFormatTemplate> InDeviceInTransferingFormatTemplates =
            new BindingList<InTransferingFormatTemplate>();
        private readonly object _mustLoadUserTemplatesLock = new object();
        private int _invalidateRowIndex;
        

        /// <summary>
        /// Starts true and is cleared after the first successful user read. Later runs of the
        /// prepare worker then skip GetUser and keep the rows already shown.
        /// </summary>
        private bool _mustLoadTemplates = true;
        private bool _deleteAllFingerprints;
        private bool _cancelPendingJobs;
        private int _maxApplyingChangesSteps;
        private int _currentApplyingChangesStep;

        /// <summary>
        /// True during Load and until the enroll mode has been read, either after the dial or
        /// inside the prepare worker.
        /// </summary>
        private bool _isLoading = true;
        private float _progressBarUnitCount = 0;
        private int _progressBarMaxValue;
        private int _progressBarCounter = 0;
        private int _progressBarAddedValue = 0;
        private int counter=0;
        private bool isConnectiong = false;
        private bool IsEnableTimerRefreshDGVinWrongWay = false;
        private bool _isDeviceIoError;
        private bool _mustClose = false;
        private bool _inDialModem = false;
        /// <summary>
        /// UI culture captured on the UI thread and copied onto worker threads, so MainResource
        /// lookups there return the same language.
        /// </summary>
        private CultureInfo _culture;
        /// <summary>
        /// Shown in the status strip at step 9. The change-enroll-mode button is visible only when
        /// this is _100_3.
        /// </summary>
        private SensorEnrollMode _enrollMode;
        private bool _fingersLoaded;
        private bool _isCancelLoading;
        private List<FingerPrint> _changeCardNumberFingerprints;
        private long _oldCardNumber;

        private List<Person> VirtualPersonsList = new List<Person>();
        private int _userIdsCount = 0;
        private RotateImageMode _rotateImageMode;

        /// <summary>
        /// Filled as the out argument of GetUser during the prepare worker.
        /// </summary>
        private List<InTransferingFormatTemplate> helpList;

        private Dictionary<TaskType, Task> _taskList = new Dictionary<TaskType, Task>();
        private Dictionary<int, CancellationTokenSource> _cancellationTokenList = new Dictionary<int, CancellationTokenSource>();

        private BackgroundWorker LoadFaceDatasBackgroundWorker = new BackgroundWorker();
        private Timer ClockTimer = new Timer();
        private readonly List<long> _mustLoadFromClockLow = new List<long>();
        private readonly List<long> _mustLoadFromClockHigh = new List<long>();
        private readonly List<InTransferingFormatTemplate> _mustCopyToClock = new List<InTransferingFormatTemplate>();
        private readonly List<InTransferingFormatTemplate> _mustDeleteFromClock = new List<InTransferingFormatTemplate>();
        private readonly object _dataBaseTemplatesLock = new object();

        private IContainer components = null;
        private BackgroundWorker backgroundWorker;
        private TableLayoutPanel tableLayoutPanel3;
        private Panel panel1;
        private TableLayoutPanel DeviceFindTableLayoutPanel;
        private Button DeviceNextButton;
        private Label label3;
        private PictureBox pictureBox1;
        private ComboBox DeviceFindComboBox;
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
        private InTransferingFormatTemplateCollectionViewer InTransferingFormatTemplateCollectionViewer1;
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
        private MaskedTextBox DeviceFindTextBox;
        
        #endregion

        #region public members

        /// <summary>
        /// Stays null until DoConnectAndPrepareClock calls CreateClock. The grid row handlers check
        /// it for null before using it, but the dial handlers use it directly.
        /// </summary>
        public ClockDeviceControl ClockDeviceControl;
        public event EventHandler CloseTab;
        public event EventHandler ApplyingChangesCompleted;

        #endregion

        /// <summary>
        /// Binds the grid to InDeviceInTransferingFormatTemplates and hooks list changes, cell
        /// painting and header clicks. It does not capture _culture; ClockControlLoad does that
        /// before any worker runs.
        /// </summary>
        public ClockControl(ClockDevice clockSetting,
            FingFaceContext fingerprintModel
            , BindingList<FingerPrint> dbfingerprints, BindingList<InTransferingFormatTemplate> InTransferingFormatTemplates)
        {
            InitializeComponent();
            _clockSetting = clockSetting;
            _fingerprintModel = fingerprintModel;
            _dbfingerprints = dbfingerprints;
            InTransferingFormatTemplateCollectionViewer1.DataSource = InDeviceInTransferingFormatTemplates;
            InDeviceInTransferingFormatTemplates.ListChanged += _fingerprints_ListChanged;
            InTransferingFormatTemplateCollectionViewer1.CellPainting += DevicefingerPrintCollectionViewerCellPainting;
            InTransferingFormatTemplateCollectionViewer1.ColumnHeader += InTransferingFormatTemplateCollectionViewer1_ColumnHeader;
            _clockRecords = new BindingList<StFaceEmployeeInfoRecord>();
        }

        /// <summary>
        /// Same wiring as the other constructor, but it creates its own FingFaceContext, captures
        /// the current UI culture at once and leaves _dbfingerprints unset.
        /// </summary>
        public ClockControl(ClockDevice clockSetting, BindingList<InTransferingFormatTemplate> InTransferingFormatTemplates)
        {
            InitializeComponent();
            _clockSetting = clockSetting;
            _fingerprintModel = new FingFaceContext();
            InTransferingFormatTemplateCollectionViewer1.DataSource = InDeviceInTransferingFormatTemplates;
            InDeviceInTransferingFormatTemplates.ListChanged += _fingerprints_ListChanged;
            InTransferingFormatTemplateCollectionViewer1.CellPainting += DevicefingerPrintCollectionViewerCellPainting;
            InTransferingFormatTemplateCollectionViewer1.ColumnHeader += InTransferingFormatTemplateCollectionViewer1_ColumnHeader;
            _clockRecords = new BindingList<StFaceEmployeeInfoRecord>();
            _culture = Thread.CurrentThread.CurrentUICulture;
        }

        private void _fingerprints_ListChanged(object sender, ListChangedEventArgs e)
        {
            // The same test feeds the first three arguments, so those button states depend only on
            // whether the list has any rows; the Apply button is left as it is.
            UpdateControlButtonsAbility(InDeviceInTransferingFormatTemplates.Any(), InDeviceInTransferingFormatTemplates.Any(), InDeviceInTransferingFormatTemplates.Any(), null);
        }

        /// <summary>
        /// Sorts only columns 0, 1 and 5. It copies and sorts the rows, then clears and re-adds
        /// them so the bound grid redraws. Each Clear and Add raises ListChanged, so the button
        /// states are recomputed once per row. Because _isDesc flips on any column, a click on an
        /// unsorted column reverses the direction of the next real sort.
        /// </summary>
        private void InTransferingFormatTemplateCollectionViewer1_ColumnHeader(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The rows are snapshotted first because the bound list is cleared before being
            // refilled.
            var temp = InDeviceInTransferingFormatTemplates.ToList();
            switch (e.ColumnIndex)
            {
                case 0://Personnel Id
                    temp = (_isDesc) ? temp.OrderBy(f => f.PersonId).ToList() : temp.OrderByDescending(f => f.PersonId).ToList();
                    InDeviceInTransferingFormatTemplates.Clear();
                    foreach (var inTransferingFormatTemplate in temp)
                    {
                        InDeviceInTransferingFormatTemplates.Add(inTransferingFormatTemplate);
                    }
                    break;
                case 1://Card number
                    temp = (_isDesc) ? temp.OrderBy(f => f.CardNumber).ToList() : temp.OrderByDescending(f => f.CardNumber).ToList();
                    InDeviceInTransferingFormatTemplates.Clear();
                    foreach (var inTransferingFormatTemplate in temp)
                    {
                        InDeviceInTransferingFormatTemplates.Add(inTransferingFormatTemplate);
                    }
                    break;
                case 5://Clock Name
                    temp = (_isDesc) ? temp.OrderBy(f => f.InClockName).ToList() : temp.OrderByDescending(f => f.InClockName).ToList();
                    InDeviceInTransferingFormatTemplates.Clear();
                    foreach (var inTransferingFormatTemplate in temp)
                    {
                        InDeviceInTransferingFormatTemplates.Add(inTransferingFormatTemplate);
                    }
                    break;
                default://Other Column
                    //do noting
                    break;
            }
            _isDesc = !_isDesc;
        }

        /// <summary>
        /// Colours every cell of a data row; the header row, with index -1, is skipped. Any
        /// exception is shown in a message box, so a painting problem does not stop the grid.
        /// </summary>
        private void DevicefingerPrintCollectionViewerCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (InDeviceInTransferingFormatTemplates == null) return;
                if(InDeviceInTransferingFormatTemplates.Count.Equals(0))return;
                if (e.RowIndex > -1)
                {
                    // An error takes priority over the save flag, so a row that has an error and
                    // is also pending save is drawn orange-red.
                    if (InDeviceInTransferingFormatTemplates[e.RowIndex].HasError)
                    {
                        e.CellStyle.BackColor = Color.OrangeRed;
                    }
                    else if (InDeviceInTransferingFormatTemplates[e.RowIndex].HaveToBeSaved == true )
                    {
                        e.CellStyle.BackColor = Color.LightSeaGreen;
                    }
                    else
                    {
                        e.CellStyle.BackColor = Color.White;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private System.Threading.Timer TimerRefreshDGVinWrongWay;

        /// <summary>
        /// Turns a sensor scan state into a localized message. States with no mapping fall back to
        /// the enum name.
        /// </summary>
        private static string GetLastScanErrorStateMessage(ScanState scanState)
        {
            switch (scanState)
            {
                case ScanState.ScanFail:
                    return MainResource.TryAgainStr;
                case ScanState.FullError:
                    return MainResource.SensorMemFullStr;
                case ScanState.DuplicateId:
                    return MainResource.ExistIdStr;
                case ScanState.FpLimitOver:
                    return MainResource.FingerLimitStr;
                case ScanState.NoThisCmd:
                    return MainResource.UnsupportedStr;
                case ScanState.WrongId:
                    return MainResource.InvalidIdStr;
                case ScanState.DuplicatedEnroll:
                    return MainResource.ExistFingerStr;
                default:
                    return scanState.ToString();
            }
        }

        /// <summary>
        /// When a row gets focus and its fingerprint has no template yet, it asks for a
        /// high-priority read. ZK and ZKface clocks are excluded.
        /// </summary>
        private void DevicefingerPrintCollectionViewerRowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (InDeviceInTransferingFormatTemplates.Count.Equals(0)) return;
            if (ClockDeviceControl != null)
                if (e.RowIndex > -1 && InDeviceInTransferingFormatTemplates[e.RowIndex].FingerPrint.Template == null
                    && ClockDeviceControl.ClockType != ClockDeviceType.ZK && ClockDeviceControl.ClockType != ClockDeviceType.ZKface)
                {
                    ReadFingerprintTemplateASync(InDeviceInTransferingFormatTemplates[e.RowIndex], LoadNecessity.WishPriorityHigh);
                }
        }
        /// <summary>
        /// Same test as the row-enter handler, but it asks at normal priority. Rows merely painted
        /// on screen therefore queue behind the row the user entered.
        /// </summary>
        private void DevicefingerPrintCollectionViewerRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (InDeviceInTransferingFormatTemplates.Count.Equals(0)) return;
            if (ClockDeviceControl != null)
                if (e.RowIndex > -1 && InDeviceInTransferingFormatTemplates[e.RowIndex].FingerPrint.Template == null
                    && ClockDeviceControl.ClockType != ClockDeviceType.ZK && ClockDeviceControl.ClockType != ClockDeviceType.ZKface)
                {
                    ReadFingerprintTemplateASync(InDeviceInTransferingFormatTemplates[e.RowIndex], LoadNecessity.WishPriorityNormal);
                }
        }

        /// <summary>
        /// Resets _isLoading and captures the UI culture on every load. If the control is already
        /// marked to close, it returns before starting the connection.
        /// </summary>
        private void ClockControlLoad(object sender, EventArgs e)
        {
            _isLoading = true;
            _culture = Thread.CurrentThread.CurrentUICulture;
            if (_mustClose) return;
                ConnectAndPrepareClockFace();
        }

        /// <summary>
        /// Shows the prompt with the phone number and COM port, using an error icon on retry and a
        /// question icon the first time. Every call adds DialModemClick to the OK button; that
        /// handler removes itself on the first click so one click dials once.
        /// </summary>
        private void ConnectToClockUsingModem(string msg, bool isError)
        {
            // Lets pending UI messages run before the message panel is updated.
            Application.DoEvents();
            btnOk.Click += DialModemClick;
            ShowMessage(
                string.Format("{0}\r\n{1} - {2}:{3}",
                    msg, _clockSetting.Tel, MainResource.ComPort, _clockSetting.SerialPort),
                MessageBoxButtons.OK, (isError)
                    ? MessageBoxIcon.Error
                    : MessageBoxIcon.Question);
        }

        /// <summary>
        /// Holds the OK button's caption while a dial is in progress, because the button is
        /// relabelled Cancel and DoDialModemCompleted restores it.
        /// </summary>
        private string _btnOkCaption;

        /// <summary>
        /// Detaches itself first, and returns if the clock is already connected. Otherwise it turns
        /// OK into a cancel button wired to CancelDialModemClick, marks the clock busy and starts
        /// the dial on the shared worker.
        /// </summary>
        private void DialModemClick(object sender, EventArgs e)
        {
            btnOk.Click -= DialModemClick;
            if (ClockDeviceControl.Clock.Connected)
                return;
            ClearBackgroundWorkerProgressStatus();
            lblStatusMsg.Text = string.Format("{0} {1} ...", MainResource.Dialing, _clockSetting.Tel);
            _btnOkCaption = btnOk.Text;
            btnOk.Text = MainResource.Cancel;
            btnOk.Click += CancelDialModemClick;
            ShowMessage(lblStatusMsg.Text, MessageBoxButtons.OK,
                MessageBoxIcon.Question);
            NeedAttention = false;
            SetClockState(ClockState.Busy);
            // The dial handlers are added just for this run and removed in DoDialModemCompleted.
            // Without that removal, the next use of the same worker would dial again.
            backgroundWorker.DoWork += DoDialModem;
            backgroundWorker.RunWorkerCompleted += DoDialModemCompleted;
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. Busy and _inDialModem stay true only while ConnectToClock
        /// runs, and the finally block resets them whether it succeeds or throws. Success clears
        /// the error text, which the completion handler reads as success.
        /// </summary>
        private void DoDialModem(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentUICulture = _culture;
            Busy = true;
            _inDialModem = true;
            try
            {
                ClockDeviceControl.ConnectToClock();
                _bkWorkerCurrentStateMsg = MainResource.ModemConnected;
                _bkWorkerErrorMsg = string.Empty;
            }
            catch (Exception ex)
            {
                // The exception text must match exactly. For example, "No Carrier" maps to
                // ModemNoCarrier, while any other text becomes UnknownError followed by the
                // original message.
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
                        _bkWorkerErrorMsg =
                            string.Format("{0} : {1}",
                                MainResource.UnknownError,
                                ex.Message);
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
        /// Runs on the UI thread after the dial. It detaches the dial handlers, restores the OK
        /// caption and removes the cancel handler in both outcomes. On failure it shows the error,
        /// reopens the retry prompt, marks the clock disconnected and returns without preparing the
        /// clock.
        /// </summary>
        private void DoDialModemCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            backgroundWorker.DoWork -= DoDialModem;
            backgroundWorker.RunWorkerCompleted -= DoDialModemCompleted;
            btnOk.Text = _btnOkCaption;
            btnOk.Click -= CancelDialModemClick;
            if (string.IsNullOrEmpty(_bkWorkerErrorMsg))
            {
                panelMessage.Visible = false;
                lblStatusMsg.Text = _bkWorkerCurrentStateMsg;
                Application.DoEvents();
            }
            else
            {
                lblStatusMsg.Text = _bkWorkerErrorMsg;
                ConnectToClockUsingModem(MainResource.RetryDialingForConnectToClock, true);
                SetClockState(ClockState.Disconnected);
                return;
            }
            try
            {
                // The enroll mode is read only after a successful dial and before the prepare
                // worker starts. Errors here are mapped to the same modem messages but are only
                // stored in the error field.
                _enrollMode = ClockDeviceControl.GetClockEnrollMode();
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
                        _bkWorkerErrorMsg =
                            string.Format("{0} : {1}",
                                MainResource.UnknownError,
                                ex.Message);
                        break;
                }
            }
            // Reached after any successful dial, even if reading the enroll mode failed.
            // ClearBackgroundWorkerProgressStatus, at the start of the prepare run, then empties
            // any error text stored here.
            ConnectAndPrepareClock();
        }

        /// <summary>
        /// Asks the device control to stop the dial in progress. If the dial then fails with the
        /// text "Canceled", DoDialModem shows ModemConnectionCanceled.
        /// </summary>
        private void CancelDialModemClick(object sender, EventArgs e)
        {
            ClockDeviceControl.CancelOperation();
        }

        /// <summary>
        /// Empties the worker message fields and status labels, resets the progress bar and clears
        /// the device error flag before a new background run.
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
        /// Must run on the UI thread before each worker start, because it touches the labels and
        /// the progress bar.
        /// </summary>
        private void PrepareForRunBackgroundWorker()
        {
            ClearBackgroundWorkerProgressStatus();
            SetClockState(ClockState.Busy);
        }

        /// <summary>
        /// The maximum of 11 matches the last ReportProgress step in DoConnectAndPrepareClock, so
        /// step 11 fills the bar. Three handlers are attached for this run. If RunWorkerAsync
        /// throws, for example while the worker is still busy, the DoWork handler is detached.
        /// </summary>
        private void ConnectAndPrepareClock()
        {
            PrepareForRunBackgroundWorker();
            progressBar.Maximum = 11;
            backgroundWorker.DoWork += DoConnectAndPrepareClock;
            backgroundWorker.ProgressChanged += DoConnectAndPrepareClockProgressChanged;
            backgroundWorker.RunWorkerCompleted += DoConnectAndPrepareClockCompleted;
            try
            {
                backgroundWorker.RunWorkerAsync();
            }
            catch
            {
                backgroundWorker.DoWork -= DoConnectAndPrepareClock;
            }
        }

        /// <summary>
        /// Runs on the worker thread. The number passed to each ReportProgress call is both the bar
        /// value and the key the progress handler uses to choose which label to update. The order
        /// is connection test, model, firmware, sensor connect, sensor details, counts, then users.
        /// </summary>
        private void DoConnectAndPrepareClock(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null)
                return;

            if (ClockDeviceControl == null)
                CreateClock();
            // Every failure below ends with _clockState set to Disconnected and _isDeviceIoError
            // set, and the completed handler then offers to reconnect. Only the
            // electricity-adapter and user-read failures keep the device's own message; other
            // errors show a fixed text.
            try
            {
                _bkWorkerErrorMsg = string.Empty;
                Thread.CurrentThread.CurrentUICulture = _culture;
                _bkWorkerCurrentStateMsg = MainResource.ConnectingToClockStr;
                worker.ReportProgress(1);
                // Over a modem the link is already dialled, so only stale input is dropped. Other
                // links connect and then disconnect, which leaves the clock released before
                // TestConnection runs below.
                if (_clockSetting.ConnectionType == ConnectionType.Modem)
                {
                    _connection.ClearInputBuffer(false);
                }
                else
                {
                    ClockDeviceControl.Clock.Connect();
                    ClockDeviceControl.Disconnect();
                }

                // All later device reads depend on this test. If it fails, the worker goes
                // straight to the connection-error branch without reading the model.
                if (ClockDeviceControl.TestConnection())
                {
                    _clockState = ClockState.Connected;
                    _bkWorkerCurrentStateMsg = MainResource.DetectingClockStr;
                    worker.ReportProgress(2);
                    _clockType = ClockDeviceControl.GetModel();
                    worker.ReportProgress(3);
                    // Cancels before the sensor connect leave the state Disconnected. From the
                    // sensor connect onward the state passed is Connected, because the clock
                    // itself has answered.
                    if (CheckCancellationPending(worker, e, ClockState.Disconnected))
                        return;
                    _clockFirmwareVersion = ClockDeviceControl.Clock.GetFirmwareVersion();
                    worker.ReportProgress(4);
                    if (CheckCancellationPending(worker, e, ClockState.Disconnected))
                        return;
                    _bkWorkerCurrentStateMsg = MainResource.ConnectiongToClockFingerprintSensorStr;
                    worker.ReportProgress(5);
                    // If the first sensor connect returns false, the worker tries once more
                    // through TryConnectToSensor. The second result alone decides whether the
                    // sensor details are read.
                    var result = ClockDeviceControl.ConnectAndPrepareClock();
                    if (!result)
                    {
                        if (CheckCancellationPending(worker, e, ClockState.Disconnected))
                            return;
                        _bkWorkerCurrentStateMsg = MainResource.ConnectiongToClockFingerprintSensorErrorTryingStr;
                        worker.ReportProgress(5);
                        result = ClockDeviceControl.TryConnectToSensor();
                    }
                    // The rotate mode and enroll mode are read whether or not the sensor
                    // connected, so the status strip can show the enroll mode in both cases.
                    _rotateImageMode = ClockDeviceControl.GetClockRotateImageMode();
                    _enrollMode = ClockDeviceControl.GetClockEnrollMode();
                    _isLoading = false;
                    if (CheckCancellationPending(worker, e, ClockState.Connected))
                        return;
                    if (result)
                    {
                        _bkWorkerCurrentStateMsg = MainResource.DetectingPreparingClockFingerprintSensorStr;
                        worker.ReportProgress(6);
                        ClockDeviceControl.PrepareSensor();
                        _clockSensorType = ClockDeviceControl.GetSensorType();
                        _sensorType = _clockSensorType.ToString();
                        _clockSensorVer = ClockDeviceControl.GetSensorVersion();
                        worker.ReportProgress(7);
                        if (CheckCancellationPending(worker, e, ClockState.Connected))
                            return;
                        _clockSensorEnrolledCount = ClockDeviceControl.GetEnrolledFigerPrintTemplateCount();
                        if (_clockSensorEnrolledCount == 0)
                            _fingersLoaded = true;
                        worker.ReportProgress(8);
                        _clockSensorAvailableCount = ClockDeviceControl.GetAvailableFingerPrintTemplatesCount();
                        worker.ReportProgress(9);
                        if (CheckCancellationPending(worker, e, ClockState.Connected))
                            return;
                        _bkWorkerCurrentStateMsg = MainResource.LoadingSensorUsersStr;
                        worker.ReportProgress(10);
                        if (_mustLoadTemplates)
                        {
                            List<InTransferingFormatTemplate> usersList;
                            try
                            {
                                // Can throw a device-user exception, whose own message is kept
                                // with a trailing space. Any other exception gets a fixed text
                                // instead.
                                usersList = ClockDeviceControl.GetUser(_fingerprintModel, out helpList);
                                _bkWorkerErrorMsg = string.Empty;
                            }
                            catch (BRIRARIA.FingerDataAccess.DeviceException.DeviceUserException duex)
                            {
                                _bkWorkerErrorMsg = string.Format("{0} ", duex.Message);
                                _isDeviceIoError = true;
                                _clockState = ClockState.Disconnected;
                                return;
                            }
                            catch (Exception)
                            {
                                _bkWorkerErrorMsg = string.Format("{0} {1}", MainResource.UnknownError, MainResource.LoadingSensorUsersStr);
                                _isDeviceIoError = true;
                                _clockState = ClockState.Disconnected;
                                return;
                            }
                            if (CheckCancellationPending(worker, e, ClockState.Connected))
                                return;
                            // The list is rebuilt here on the worker thread. It is copied into the
                            // bound list only at step 11, on the UI thread.
                            _bkWorkerTempfingerprintList.Clear();
                            _bkWorkerTempfingerprintList.AddRange(usersList);
                            worker.ReportProgress(11);
                            _mustLoadTemplates = false;
                        }
                    }
                    else
                    {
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
            catch (BRIRARIA.FingerDataAccess.DeviceException.ElectricityAdapterIsNotConnectedException ex)
            {
                _bkWorkerErrorMsg = ex.Message;
                _isDeviceIoError = true;
                _clockState = ClockState.Disconnected;
            }
            catch (Exception)
            {
                _bkWorkerErrorMsg = MainResource.ErrorInConnectingClockStr;
                _isDeviceIoError = true;
                _clockState = ClockState.Disconnected;
            }
        }

        /// <summary>
        /// Waits two seconds, then clears the input buffer only if the connection is open. The flag
        /// passed is true for every connection type except IP.
        /// </summary>
        private void CleareBuffer()
        {
            Thread.Sleep(2000);
            if (_connection.Connected)
                _connection.ClearInputBuffer(_clockSetting.ConnectionType != ConnectionType.IP);//Faghat BaSerial Golabi Pak Kardan Buffer Felan Bar Esase +Baladi nabidam.
        }

        /// <summary>
        /// If the user cancelled, it records the cancelled message, flags a device error, sets the
        /// given state and sets e.Cancel, then returns true so the caller returns at once. For
        /// example, a cancel seen after step 3 leaves the clock Disconnected with
        /// CancelledByUserStr as the error.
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

        /// <summary>
        /// Runs on the UI thread. Every step copies the current state message and sets the bar
        /// value, and steps 3, 4, 7, 8, 9 and 11 also fill their own status labels. Step 9 appends
        /// the enroll mode to the label's existing text. Step 11 moves the loaded users into the
        /// grid.
        /// </summary>
        private void DoConnectAndPrepareClockProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            lblStatusMsg.Text = _bkWorkerCurrentStateMsg;
            progressBar.Value = e.ProgressPercentage;
            switch (e.ProgressPercentage)
            {
                case 3:
                    lblClockModel.Text = _faceDevice.Model;
                    break;
                case 4:
                    lblClockVer.Text = _clockFirmwareVersion;
                    break;
                case 7:
                    lblSensorModel.Text = _clockSensorType.ToString();
                    lblSensorVer.Text = _clockSensorVer;
                    break;
                case 8:
                    lblEnrolled.Text = string.Format("{0} : {1}", MainResource.EnrolledStr, _clockSensorEnrolledCount);
                    break;
                case 9:
                    lblAvailable.Text = string.Format("{0} : {1}", MainResource.AvailableStr, _clockSensorAvailableCount);
                    EnrollModeToolStripStatusLabel.Text += _enrollMode.ToString();
                    ChangeEnrollModeButton.Visible = (_enrollMode == SensorEnrollMode._100_3);
                    EnrollModeToolStripStatusLabel.Visible = true;
                    break;
                case 11:
                    LoadFingerprints();
                    break;

            }
        }

        /// <summary>
        /// Replaces the grid rows with the users read by the worker, then appends the templates
        /// waiting to be copied to the device. Each card number is normalized through Int64, so
        /// "000123" becomes "123". Text that is not a number throws, the exception is swallowed,
        /// and that card number is kept as it was.
        /// </summary>
        private void LoadFingerprints()
        {
            TimerRefreshDGVinWrongWay = null;
            InDeviceInTransferingFormatTemplates.Clear();
            foreach (InTransferingFormatTemplate item in _bkWorkerTempfingerprintList)
            {
                try
                {
                    var intCard = Convert.ToInt64(item.FingerPrint.CardNumber);
                    item.FingerPrint.CardNumber = intCard.ToString();
                }
                catch (Exception) { }
                InDeviceInTransferingFormatTemplates.Add(item);
            }
            // Pending copy items are normalized on Person.CardNumber, while device rows above use
            // FingerPrint.CardNumber.
            foreach (InTransferingFormatTemplate item in _mustCopy2DeviceFingerprints)
            {
                try
                {
                    var intCard = Convert.ToInt64(item.Person.CardNumber);
                    item.Person.CardNumber = intCard.ToString();
                }
                catch (Exception) {}

                InDeviceInTransferingFormatTemplates.Add(item);
            }
            // The data source is assigned again so the grid rebinds to the refilled list.
            InTransferingFormatTemplateCollectionViewer1.DataSource = InDeviceInTransferingFormatTemplates;
        }


       
    }
}
