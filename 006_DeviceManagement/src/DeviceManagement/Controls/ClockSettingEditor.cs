/*
 * ClockSettingEditor is a WinForms user control that shows and edits one ClockDevice record.
 * Setting Value runs ShowData, which copies the record's fields into the controls. Reading Value,
 * or leaving the control, runs UpdateData, which writes the controls back into the held record; a
 * record with Id 0 first gets an Id one above the highest in the context. Selection-changed
 * handlers keep dependent controls in step: the connection type picks the serial, modem or IP
 * panel, the protocol enables the TRT address, and the device type toggles the image options, the
 * export choice and a SilkId sensor entry. The Details button opens a dialog seeded from the
 * current record and copies timing, serial number and baud rate back only on OK.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.Enums;
using BrirariaClocks;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using SensorType = BRIRARIA.FingerDataAccess.Enums.SensorType;

namespace DeviceManagement.Controls
{
    /// <summary>
    /// Edits one clock definition (Models.ClockDevice). The device type list holds the models the
    /// clock controls open (ST_PRO, ST_Vision, Face, FingFace); the detection type follows from it.
    /// </summary>
    public partial class ClockSettingEditor : UserControl
    {
        // Instance of internal model
        private readonly FingFaceContext _fingerInternalModel;
        /// <summary>
        /// Set to true by ShowData whenever a record is shown.
        /// </summary>
        private bool _isSaved;

        /// <summary>
        /// Replaced with a new dialog on every Details click.
        /// </summary>
        private ClockSettingDetailsForm _clockSettingDetailsForm;

        public int WriteTimeout;

        public int ReadTimeout;

        public int WaitBeforeRead;

        public ulong ClockSerial;

        public bool ChangeBaudrate;

        /// <summary>
        /// The record being edited: ShowData reads from it, UpdateData and the tone and Details
        /// handlers write into it.
        /// </summary>
        private ClockDevice _value;

        public ClockDevice Clock { get; set; }
        #region SensorIntegrity

        public BrirariaClocks.Clock Device { get; set; }

        /// <summary>
        /// Reads and writes DetailsButton.Enabled directly, so it reports and sets whether the
        /// Details button can be clicked; ShowData and the device type handler also change that
        /// state.
        /// </summary>
        public bool IsSaved
        {
            get { return DetailsButton.Enabled; }
            set { DetailsButton.Enabled = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Public constructor for instance of ClockSettingEditor Class
        /// </summary>
        /// <param name="fingerModel"></param>
        public ClockSettingEditor(FingFaceContext fingerModel)
        {
            InitializeComponent();

            // GetAvailableCode walks this context's ClockDevices to pick an Id for a new record.
            _fingerInternalModel = fingerModel;
        }

        public ClockSettingEditor()
        {
            // With no context, GetAvailableCode hits a null reference inside its empty catch, so
            // every new record gets Id 2.
            InitializeComponent();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Controls built and placed by InitializeComponent in the designer part of this class.
        /// </summary>
        private BindingSource clockSettingBindingSource;
        private TableLayoutPanel tableLayoutPanel5;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label4;
        private ComboBox EnrollPicComboBox;
        private ComboBox ProtocolComboBox;
        private Label label14;
        private GroupBox groupBox2;
        private TableLayoutPanel tableLayoutPanel8;
        private Label label15;
        private Label label6;
        private MaskedTextBox SerialTextBox;
        private Label label5;
        private TextBox ClockNameTextBox;
        private GroupBox groupBox6;
        private TableLayoutPanel ConnectionTableLayoutPanel;
        private CheckBox IsActiveCheckBox;
        private ComboBox ConnectionTypeComboBox;
        private Label label1;
        private Label label2;
        private ComboBox SensorComboBox;
        private Label label9;
        private NumericUpDown TRTNumericUpDown;
        private Button DetailsButton;
        /// <summary>
        /// Public, unlike most of its neighbours, so code outside the control can read or set the
        /// baud list.
        /// </summary>
        public ComboBox BaudRateComboBox;
        private Label label8;
        private Panel ConnectionSettingPanel;
        private TableLayoutPanel IPTableLayoutPanel;
        private TextBox IPTextBox;
        private Label label7;
        private Button SelectIPButton;
        private TextBox IDTextBox;
        private TextBox PortTextBox;
        private CheckBox IsProtectedCheckBox;
        private Label label3;
        private TextBox TibboPasswordTextBox;
        private TableLayoutPanel ModemTableLayoutPanel;
        private ComboBox IsToneComboBox;
        private TextBox TelTextBox;
        private Label label11;
        private Label label12;
        private Label label13;
        private NumericUpDown ModemComPortNumericUpDown;
        private TableLayoutPanel SerialTableLayoutPanel;
        private Label label10;
        private NumericUpDown ComPortNumericUpDown;
        /// <summary>
        /// Public so outside code can reach the device type list; its item texts must be
        /// ClockDeviceType names for UpdateData's Enum.Parse.
        /// </summary>
        public ComboBox ClockDeviceTypeCMBox;
        private TableLayoutPanel tableLayoutPanel1;
        private CheckBox chkMoveEmployeeImage;
        private CheckBox chkMoveFingerprintImage;
        private TableLayoutPanel tableLayoutPanelExport;
        private Label lblExportType;
        public ComboBox comboTakhlie;
        private CheckBox checkBoxDonotLoadAfterConnectiong;
        #endregion

        #region Properties

        /// <summary>
        /// The getter runs UpdateData first, so a caller always gets the record with the on-screen
        /// edits applied; the setter stores the record and then fills the controls from it.
        /// </summary>
        [Browsable(false)]
        [Category("BRIRARIA Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ClockDevice Value
        {
            get
            {
                UpdateData();
                return this._value;
            }
            set
            {
                _value = value;
                ShowData();
            }
        }

        /// <summary>
        /// Property to make code read only
        /// </summary>
        public bool ReadOnlyCode
        {
            // Only locks typing in IDTextBox; UpdateData never reads that box and takes the Id
            // from GetAvailableCode instead.
            get { return IDTextBox.ReadOnly; }
            set { IDTextBox.ReadOnly = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method show data from local ClockSetting instance into user interface.
        /// </summary>
        private void ShowData()
        {
            // Disabled first; setting the device type below can fire
            // ClockDeviceTypeCMBox_SelectedIndexChanged, which enables it only for the first
            // device type.
            DetailsButton.Enabled = false;
            if (_value != null)
            {
                if (!_isSaved)
                {
                     _isSaved = true;
                }
                ClockNameTextBox.Text = _value.Name;
                IsActiveCheckBox.Checked = _value.IsActive;
                IDTextBox.Text = _value.Id.ToString(CultureInfo.InvariantCulture);
                SerialTextBox.Text = _value.SerialNumber;

                // Device types not in the list fall back to the first entry.
                if (!this.ClockDeviceTypeCMBox.Items.Contains(_value.Model.ToString()))
                    this.ClockDeviceTypeCMBox.SelectedIndex = 0;
                else
                {
                    // Items are matched as strings against Model.ToString(), so each entry has to
                    // spell its enum name exactly.
                    ClockDeviceTypeCMBox.SelectedItem = _value.Model.ToString();

                }


                // List positions run 115200, 57600, 19200, 9600, 2400 and must match the resource
                // items; any other rate, for example 38400, is shown as index 0.
                switch (_value.BaudRate)
                {
                    case 115200:
                        BaudRateComboBox.SelectedIndex = 0;
                        break;
                    case 57600:
                        BaudRateComboBox.SelectedIndex = 1;
                        break;
                    case 19200:
                        BaudRateComboBox.SelectedIndex = 2;
                        break;
                    case 9600:
                        BaudRateComboBox.SelectedIndex = 3;
                        break;
                    case 2400:
                        BaudRateComboBox.SelectedIndex = 4;
                        break;
                    default:
                        BaudRateComboBox.SelectedIndex = 0;
                        break;

                }

                // The list follows FingerprintQuality's order.
                EnrollPicComboBox.SelectedIndex = (int)_value.FingerprintQuality;

                // UpdateData casts SensorComboBox.SelectedIndex straight to SensorType, so these
                // positions must stay in step with that enum. Any sensor not listed is shown at
                // index 1.
                if ((int)_value.SensorType < SensorComboBox.Items.Count)
                {
                    // For example a sensor value of 2 with four items selects index 2, while a
                    // value of 4 selects index 1 unless the SilkId entry has been appended as a
                    // fifth item.
                    SensorComboBox.SelectedIndex = (int)_value.SensorType;
                }
                else
                {
                    SensorComboBox.SelectedIndex = 1;
                }

                // Index 0 is Zk and index 1 is BRIRARIA, so anything other than Zk is shown at
                // index 1.
                if (_value.ProtocolType == ProtocolType.Zk)
                {
                    ProtocolComboBox.SelectedIndex = 0;
                }
                else
                {
                    ProtocolComboBox.SelectedIndex = 1;
                }

                // Cleared first so a serial or modem record does not keep text from a previously
                // shown IP record; the password is refilled further down.
                IPTextBox.Text = "";
                TibboPasswordTextBox.Text = "";

                chkMoveEmployeeImage.Checked = this._value.MoveEmployeeImage;
                chkMoveFingerprintImage.Checked = this._value.MoveFingerprintImage;

                // Only the fields of the matching connection type are filled; the other panels
                // keep what they showed before. Changing the selection fires
                // ConnectionTypeComboBoxSelectedIndexChanged, which shows the matching panel.
                if (_value.ConnectionType == ConnectionType.Serial)
                {
                    BaudRateComboBox.Enabled = true;
                    ConnectionTypeComboBox.SelectedIndex = 0;
                    // Assigns only for ports 1 to 254, so an out-of-range port such as 0 or 255
                    // leaves the previous value rather than breaking the control's 1 to 255
                    // limits.
                    for (int i = 1; i < 255; i++)
                    {
                        if (_value.SerialPort == i)
                            ComPortNumericUpDown.Value = i;
                    }


                }
                else if (_value.ConnectionType == ConnectionType.Modem)
                {
                    ConnectionTypeComboBox.SelectedIndex = 1;
                    BaudRateComboBox.Enabled = true;
                    TelTextBox.Text = _value.Tel;
                    // Index 1 means tone, matching IsToneComboBoxSelectedIndexChanged, which this
                    // change fires and which writes the same IsTone value back.
                    if (_value.IsTone == true)
                        IsToneComboBox.SelectedIndex = 1;
                    else
                        IsToneComboBox.SelectedIndex = 0;
                    // The modem port control has no minimum set, so it allows 0, but this loop
                    // still copies only ports 1 to 254.
                    for (int i = 1; i < 255; i++)
                    {
                        if (_value.SerialPort == i)
                            ModemComPortNumericUpDown.Value = i;
                    }
                }
                else if (_value.ConnectionType == ConnectionType.IP)
                {
                    ConnectionTypeComboBox.SelectedIndex = 2;
                    IPTextBox.Text = _value.Ip;
                    BaudRateComboBox.Enabled = false;
                    IsProtectedCheckBox.Checked = _value.IsProtected;
                }

                // The TRT address is reset to 1 and then copied only when it is 1 to 31; an
                // address of 0 or 32 shows as 1. For Zk, ProtocolComboBoxSelectedIndexChanged has
                // already disabled the control if the selection changed.
                if (_value.ProtocolType == ProtocolType.BRIRARIA)
                {
                    TRTNumericUpDown.Enabled = true;
                    TRTNumericUpDown.Value = 1;
                    for (int i = 1; i < 32; i++)
                    {
                        if (_value.TrtAddress == i)
                            TRTNumericUpDown.Value = i;
                    }

                }

                else
                {
                    TRTNumericUpDown.Value = 1;
                }

                // Setting the check can fire IsProtectedCheckBoxCheckedChanged, which clears the
                // password when unchecked; the text is assigned afterwards so that clear cannot
                // wipe it.
                IsProtectedCheckBox.Checked = _value.IsProtected;
                TibboPasswordTextBox.Text = _value.IsProtected ? _value.TibboPassword : string.Empty;
                // DumpingBasedOn is cast straight to a list position, so its enum order must match
                // comboTakhlie's two items.
                comboTakhlie.SelectedIndex = (int)_value.DumpingBasedOn;
                checkBoxDonotLoadAfterConnectiong.Checked = _value.DoNotLoadTemplateAfterConnect;
            }
            else
            {
                IDTextBox.Text = null;
                SerialTextBox.Text = null;
                ClockNameTextBox.Text = null;
                BaudRateComboBox.SelectedValue = null;
                // The serial port control has a minimum of 1, while the modem port control allows
                // 0, so each is reset to its own lowest value.
                ComPortNumericUpDown.Value = 1;
                TRTNumericUpDown.Value = 1;
                IPTextBox.Text = null;
                TelTextBox.Text = null;
                SensorComboBox.SelectedValue = null;
                IsActiveCheckBox.Checked = false;
                IsToneComboBox.SelectedValue = null;
                ConnectionTypeComboBox.SelectedValue = null;

                ModemComPortNumericUpDown.Value = 0;
                ProtocolComboBox.SelectedValue = null;
                EnrollPicComboBox.SelectedValue = null;
                IsProtectedCheckBox.Checked = false;
                TibboPasswordTextBox.Text = string.Empty;

                chkMoveEmployeeImage.Checked = false;
                chkMoveFingerprintImage.Checked = false;
                comboTakhlie.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// This method reserve a fresh code for ClockSetting instance
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private int GetAvailableCode(Type type)
        {
            // Returns the highest existing Id plus one, never less than 2: Ids 3, 7 and 5 give 8,
            // and an empty list gives 2. An exception while enumerating is swallowed and the
            // highest Id seen so far is used.
            int code = 1;
            try
            {
                foreach (ClockDevice currentDevice in _fingerInternalModel.ClockDevices)
                {
                    if (currentDevice.Id>code)
                        code = currentDevice.Id;
                }
            }
            catch { }
            return code + 1;
        }

        /// <summary>
        /// This method get data from user interface and send it into local ClockSetting
        /// </summary>
        private void UpdateData()
        {
            if (_value != null)
            {
                // Id 0 marks a record that has not yet been numbered; once it is set here, later
                // reads keep the same Id.
                if (_value.Id == 0)
                {
                    // Value is new
                    _value.Id = this.GetAvailableCode(GetType());
                }

                int x;
                // The serial number is kept only when it parses as an int, so "00123" is stored as
                // "123" and non-numeric text leaves the previous value.
                if (int.TryParse(SerialTextBox.Text, out x))
                {
                    _value.SerialNumber = x.ToString(CultureInfo.InvariantCulture);
                }


                _value.Name = ClockNameTextBox.Text;
                // The selected position is cast straight to SensorType, so an appended SilkId
                // entry maps to the enum value at its position.
                _value.SensorType = (SensorType)SensorComboBox.SelectedIndex;
                // Needs a selected item whose text is a ClockDeviceType name, because Enum.Parse
                // is given that text.
                _value.Model = (ClockDeviceType)Enum.Parse(typeof(ClockDeviceType), ClockDeviceTypeCMBox.SelectedItem.ToString());
                // Face clocks take face templates, FingFace both, the others fingerprints.
                _value.DetectionType = _value.Model == ClockDeviceType.Face ? DetectionType.FacePrint
                    : _value.Model == ClockDeviceType.FingFace ? DetectionType.FingerPrintAndFacePrint : DetectionType.FingerPrint;
                // The export choice is stored only for device type positions 2 and 3, the same
                // ones for which the device type handler shows comboTakhlie; other types keep the
                // stored value.
                if (ClockDeviceTypeCMBox.SelectedIndex == 2 || ClockDeviceTypeCMBox.SelectedIndex == 3)
                {
                    if (comboTakhlie.SelectedIndex > -1)
                        _value.DumpingBasedOn = (DumpingBasedOn)comboTakhlie.SelectedIndex;
                }
                _value.DoNotLoadTemplateAfterConnect = checkBoxDonotLoadAfterConnectiong.Checked;
                if (IsActiveCheckBox.Checked)
                    _value.IsActive = true;
                else
                    _value.IsActive = false;
                // Each branch sets the type and copies only its own fields; with nothing selected
                // (index -1), no connection field is touched.
                if (ConnectionTypeComboBox.SelectedIndex == 0)
                {
                    _value.ConnectionType = ConnectionType.Serial;
                    // NumericUpDown.Value is a decimal, so it goes through its text; whole values
                    // such as 3 parse as ints.
                    if (int.TryParse(ComPortNumericUpDown.Value.ToString(), out x))
                    {
                        _value.SerialPort = x;
                    }
                    // The baud rate comes from the selected item's text; text that is not an int
                    // leaves BaudRate unchanged.
                    if (int.TryParse(BaudRateComboBox.SelectedItem.ToString(), out x))
                    {
                        _value.BaudRate = x;
                    }

                }
                else if (ConnectionTypeComboBox.SelectedIndex == 1)
                {
                    _value.ConnectionType = ConnectionType.Modem;

                    if (TelTextBox.Text != null)
                    {
                        _value.Tel = TelTextBox.Text;
                    }
                    // IsTone is written here only when nothing is selected: index 1 is forced and
                    // IsTone set to true. Otherwise IsToneComboBoxSelectedIndexChanged has already
                    // stored the choice.
                    if (IsToneComboBox.SelectedItem == null)
                    {
                        IsToneComboBox.SelectedIndex = 1;
                        if (IsToneComboBox.SelectedIndex == 1)
                            _value.IsTone = true;
                    }


                    if (int.TryParse(ModemComPortNumericUpDown.Value.ToString(), out x))
                    {
                        _value.SerialPort = x;
                    }
                    if (int.TryParse(BaudRateComboBox.SelectedItem.ToString(), out x))
                    {
                        _value.BaudRate = x;
                    }
                }
                else if (ConnectionTypeComboBox.SelectedIndex == 2)
                {
                    // The baud list is not read for IP clocks.
                    _value.ConnectionType = ConnectionType.IP;
                    _value.Ip = IPTextBox.Text;
                    // Network clocks always use port 1001, and SerialPort 0 marks that no serial
                    // port is in use.
                    _value.TcpPort = 1001;
                    BaudRateComboBox.Enabled = false;
                    _value.SerialPort = 0;
                    _value.IsProtected = IsProtectedCheckBox.Checked;
                    _value.TibboPassword = _value.IsProtected ? TibboPasswordTextBox.Text.Trim() : string.Empty;
                }
                _value.MoveEmployeeImage = chkMoveEmployeeImage.Checked;
                _value.MoveFingerprintImage = chkMoveFingerprintImage.Checked;
                // No selection is stored as NoPicture, the last entry.
                _value.FingerprintQuality = EnrollPicComboBox.SelectedIndex < 0
                    ? FingerprintQuality.NoPicture : (FingerprintQuality)EnrollPicComboBox.SelectedIndex;
                // Both protocols copy the TRT address the same way and differ only in
                // ProtocolType. The control's minimum is 1, so the zero check holds for any value
                // it allows.
                if (ProtocolComboBox.SelectedIndex == 0)
                {
                    _value.ProtocolType = ProtocolType.Zk;
                    if (TRTNumericUpDown.Value != 0)
                    {
                        if (int.TryParse(TRTNumericUpDown.Value.ToString(), out x))
                        {
                            _value.TrtAddress = x;
                        }
                    }

                }
                else
                {
                    _value.ProtocolType = ProtocolType.BRIRARIA;
                    if (TRTNumericUpDown.Value != 0)
                    {
                        if (int.TryParse(TRTNumericUpDown.Value.ToString(), out x))
                        {
                            _value.TrtAddress = x;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This event fire when user interface lost own of focus.
        /// When it fire this event save all changes into ClockSetting form.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // base.OnLeave raises Leave first, so Leave handlers still see the record as it was
            // before this edit is copied in.
            base.OnLeave(e);
            UpdateData();
        }
        #endregion

        /// <summary>
        /// Writes straight into the bound setting, so the tone choice is kept as soon as it
        /// changes. With no clock set there is nothing to write.
        /// </summary>
        private void IsToneComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_value == null)
                return;
            if (IsToneComboBox.SelectedIndex == 0)
                _value.IsTone = false;
            else
                _value.IsTone = true;
        }

        private void ConnectionTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Exactly one connection panel is visible per choice, and baud rate is enabled only
            // for serial and modem; an index of -1 leaves the panels as they were.
            if (ConnectionTypeComboBox.SelectedIndex == 0)
            {
                SerialTableLayoutPanel.Visible = true;
                ModemTableLayoutPanel.Visible = false;
                IPTableLayoutPanel.Visible = false;
                BaudRateComboBox.Enabled = true;
            }
            else if (ConnectionTypeComboBox.SelectedIndex == 1)
            {
                SerialTableLayoutPanel.Visible = false;
                ModemTableLayoutPanel.Visible = true;
                IPTableLayoutPanel.Visible = false;
                BaudRateComboBox.Enabled = true;
            }
            else if (ConnectionTypeComboBox.SelectedIndex == 2)
            {
                SerialTableLayoutPanel.Visible = false;
                ModemTableLayoutPanel.Visible = false;
                IPTableLayoutPanel.Visible = true;
                BaudRateComboBox.Enabled = false;
            }
        }

        private void ProtocolComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // The TRT address can be edited only for the second protocol entry.
            if (ProtocolComboBox.SelectedIndex == 0)
            {
                TRTNumericUpDown.Enabled = false;
            }
            else
            {
                TRTNumericUpDown.Enabled = true;
            }
        }

        private void SelectIpButtonClick(object sender, EventArgs e)
        {
            // ShowDialog blocks until the list closes; the IP box changes only when it closes with
            // OK.
            ActiveNetworkModulesForm editActiveModulesForm = new ActiveNetworkModulesForm();
            editActiveModulesForm.ShowDialog();
            if (editActiveModulesForm.DialogResult == DialogResult.OK)
                IPTextBox.Text = editActiveModulesForm.GetSelectedIPAddress();
        }
        public event EventHandler OnDetailLoad;
        /// <summary>
        /// The dialog starts from the setting as the screen shows it (what was typed is copied in
        /// first, so Auto Detect reaches the typed address); its values are written back only when
        /// it closes with OK.
        /// </summary>
        private void DetailsButtonClick(object sender, EventArgs e)
        {
            // With no record set, reading _value.ReadTimeout throws and the empty catch ends the
            // click with nothing shown; any other failure is swallowed the same way.
            try
            {
                _clockSettingDetailsForm = new ClockSettingDetailsForm();
                // The dialog's load event is passed on through ClockSettingEditorAdvanceButton to
                // this control's OnFormLoad.
                _clockSettingDetailsForm.OnLoadForm += ClockSettingEditorAdvanceButton;
                UpdateData();
                _clockSettingDetailsForm.Clock = _value;
                _clockSettingDetailsForm.ReadTimeout = _value.ReadTimeout;
                _clockSettingDetailsForm.WriteTimeout = _value.WriteTimeout;
                _clockSettingDetailsForm.WaitBeforeRead = _value.WaitBeforeRead;
                _clockSettingDetailsForm.ChangeBaudrate = _value.ChangeBaudrate;

                if (_clockSettingDetailsForm.ShowDialog() == DialogResult.OK)
                {

                    _value.ReadTimeout = _clockSettingDetailsForm.ReadTimeout;
                    _value.WriteTimeout = _clockSettingDetailsForm.WriteTimeout;
                    _value.WaitBeforeRead = _clockSettingDetailsForm.WaitBeforeRead;
                    _value.SerialNumber = _clockSettingDetailsForm.ClockSerial.ToString(CultureInfo.InvariantCulture);
                    SerialTextBox.Text = _value.SerialNumber;

                    _value.BaudRate = _clockSettingDetailsForm.BaudRate;
                    // 115200 is checked on its own and then the else-if chain runs for the other
                    // rates; a rate outside the list leaves the selection unchanged while BaudRate
                    // still takes the dialog's value.
                    if (_clockSettingDetailsForm.BaudRate == 115200)
                    {
                        BaudRateComboBox.SelectedIndex = 0;
                    }
                    if (_clockSettingDetailsForm.BaudRate == 57600)
                    {
                        BaudRateComboBox.SelectedIndex = 1;
                    }
                    else if (_clockSettingDetailsForm.BaudRate == 19200)
                    {
                        BaudRateComboBox.SelectedIndex = 2;
                    }
                    else if (_clockSettingDetailsForm.BaudRate == 9600)
                    {
                        BaudRateComboBox.SelectedIndex = 3;
                    }
                    else if (_clockSettingDetailsForm.BaudRate == 2400)
                    {
                        BaudRateComboBox.SelectedIndex = 4;
                    }
                    _value.ChangeBaudrate = _clockSettingDetailsForm.ChangeBaudrate;




                }
            }
            catch { }
        }

        /// <summary>
        /// This event used when share same setting with Screen by ClockSettingEditor control.
        /// This event is occurring when clickd on Advance
        /// Button insted of ClockSetting From Event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClockSettingEditorAdvanceButton(object sender, EventArgs e)
        {
            // Passes the dialog's sender and arguments on unchanged.
            OnFormLoad(sender, e);
        }
        #region Events

        public event EventHandler OnFormLoad;

        #endregion

        private void IsProtectedCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The password box is editable only while protected; unchecking also empties it,
            // matching UpdateData, which stores an empty password when unprotected.
            TibboPasswordTextBox.Enabled = IsProtectedCheckBox.Checked;
            if (!IsProtectedCheckBox.Checked)
            {
                TibboPasswordTextBox.Text = string.Empty;
            }
        }

        private void ClockDeviceTypeCMBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Details is enabled only for the first device type. The employee image option shows
            // only for ST_Vision, and the fingerprint image option for ST_Vision or ST_Shine.
            this.DetailsButton.Enabled = this.ClockDeviceTypeCMBox.SelectedIndex.Equals(0);
            this.chkMoveEmployeeImage.Visible = this.ClockDeviceTypeCMBox.SelectedItem.ToString() == "ST_Vision";
            this.chkMoveFingerprintImage.Visible = this.ClockDeviceTypeCMBox.SelectedItem.ToString() == "ST_Vision" || this.ClockDeviceTypeCMBox.SelectedItem.ToString() == "ST_Shine";
            if (this.ClockDeviceTypeCMBox.SelectedIndex == 2 || this.ClockDeviceTypeCMBox.SelectedIndex == 3)
            {
                this.lblExportType.Visible = true;
                this.comboTakhlie.Visible = true;
            }
            else
            {
                this.lblExportType.Visible = false;
                this.comboTakhlie.Visible = false;
                // A hidden export choice is reset to 0; UpdateData does not store it for these
                // device types anyway.
                this.comboTakhlie.SelectedIndex = 0;
            }
            if (this.ClockDeviceTypeCMBox.SelectedItem.ToString() == "ST_Shine")
            {
                // SilkId is appended once at the end, so its position equals the item count before
                // the add (4 with the four resource items), and that position is what UpdateData
                // casts to SensorType. The sensor is then reset to the first entry.
                if (!this.SensorComboBox.Items.Contains("SilkId"))
                {
                    this.SensorComboBox.Items.Add("SilkId");
                    this.SensorComboBox.SelectedIndex = 0;
                }
            }
            else if (this.SensorComboBox.Items.Contains("SilkId"))
            {
                this.SensorComboBox.Items.Remove("SilkId");
                this.SensorComboBox.SelectedIndex = 0;
            }
        }

        private void SensorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing SilkId forces the second export choice and locks the list; any other sensor
            // unlocks it but keeps the current choice.
            if (this.SensorComboBox.Text == "SilkId")
            {
                this.comboTakhlie.SelectedIndex = 1;
                this.comboTakhlie.Enabled = false;
            }
            else
            {
                this.comboTakhlie.Enabled = true;
            }
        }
    }
}
