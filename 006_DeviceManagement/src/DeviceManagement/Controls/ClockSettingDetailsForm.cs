/*
 * Lets the user view and edit one clock's connection settings and its fingerprint sensor
 * parameters in a modal dialog. The caller fills the public fields, usually from an OnLoadForm
 * handler, and reads them back after the dialog returns OK. Each device action first calls
 * CreateClock to build a fresh Device from the Clock model, then tests the connection, talks to
 * the clock or its sensor, and disconnects. Sensor values read by ConnectToSensorButtonClick
 * become the baseline that ApplySensorsParametersButtonClick compares against. A rotate-mode
 * change runs on a BackgroundWorker, and _isWorkerBussy blocks closing the form while it runs.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.Common;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BrirariaClocks;
using Suprema;
using Clock = BrirariaClocks.Clock;

namespace DeviceManagement.Controls
{
    public partial class ClockSettingDetailsForm : Form
    {
        /// <summary>
        /// Parsed firmware version from the last auto-detect; at 2.7 or above the baud rate and
        /// serial can be read and edited.
        /// </summary>
        private float _firmwareVer;
        private bool _sensorConnected;
        /// <summary>
        /// The public fields are the dialog's input and output: the caller sets them before Load
        /// copies them into the controls, and OkmButtonClick writes the edited values back.
        /// </summary>
        public int WriteTimeout;
        public int ReadTimeout;
        public int WaitBeforeRead;
        public int BaudRate;
        public ulong ClockSerial;
        public bool ChangeBaudrate;
        /// <summary>
        /// Sensor values as read from the device; the apply step writes only the settings whose
        /// combo selection differs from these.
        /// </summary>
        private FastMode _fastMode;
        private EnrollDisplacementMode _enrollDisplacement;
        private FreeScanDelayMode _freeScanDelay;
        private MatchingTimeoutMode _matchingTimeout;
        private RotateImageMode _rotateImage;
        /// <summary>
        /// Enrolled template count, read when connecting to the sensor; FillSuggestions derives the
        /// suggested fast mode and matching timeout from it.
        /// </summary>
        private int _templatesCount;
        private string _clockInfo;
        private string _clockModel;
        private string _sensorModel;
        /// <summary>
        /// Suggestions computed by FillSuggestions, shown beside each combo and applied to the
        /// combos by DefaultSettingsButtonClick.
        /// </summary>
        private FastMode _suggestedFastMode;
        private EnrollDisplacementMode _suggestedEnrollDisplacement;
        private FreeScanDelayMode _suggestedFreeScanDelay;
        private MatchingTimeoutMode _suggestedMatchingTimeout;
        private RotateImageMode _suggestedRotateImage;
        private LighteningCondition _lighteningCondition;
        /// <summary>
        /// OK button state saved while the sensor tab is shown, so it can be restored on returning
        /// to the clock tab.
        /// </summary>
        private bool _okButtonStatus;
        /// <summary>
        /// While true, ClockSettingDetailsFormFormClosing cancels every attempt to close the form.
        /// </summary>
        private bool _isWorkerBussy;
        /// <summary>
        /// Stored settings of the clock being edited; CreateClock reads its connection data.
        /// </summary>
        public ClockDevice Clock { get; set; }
        /// <summary>
        /// Live connection object, replaced on every CreateClock call.
        /// </summary>
        public Clock Device { get; set; }
        /// <summary>
        /// Raised at the start of Load, before the public fields are copied into the controls, so a
        /// handler can fill them first.
        /// </summary>
        public event EventHandler OnLoadForm;

        public ClockSettingDetailsForm()
        {
            InitializeComponent();
            // The three labels hold the default timing values from resources; the text boxes start
            // with them, and Load later replaces a box only when the field differs from its label.
            ReadTimeoutTextbox.Text = ReadTimeoutLabel.Text;
            WriteTimeoutTextbox.Text = WriteTimeoutLabel.Text;
            WaitBeforeReadTextbox.Text = WaitBeforeReadLabel.Text;
            // Index 0 means "do not change baud rate"; OkmButtonClick maps index 0 to false and 1
            // to true.
            ChangeBaudrateComboBox.SelectedIndex = 0;
        }

        private void CreateClock()
        {
            // Builds a new Device from the stored Clock for its connection type. For an unlisted
            // type Device is left as it was, which may be null on the first call.
            switch (Clock.ConnectionType)
            {
                case ConnectionType.IP:
                    // TCP/IP connections always use port 1001; timing and protection values come
                    // from the stored clock.
                    Device = new Clock(ConnectionFactory.CreateTCPIPConnection(
                        Clock.Ip,
                        1001,
                        Clock.WaitBeforeRead,
                        Clock.ReadTimeout,
                        Clock.WriteTimeout,
                        Clock.IsProtected,
                        string.Empty,
                        Clock.TibboPassword,
                        NetworkModuleType.CoostTime),
                        ProtocolType.BRIRARIA,
                        Clock.TrtAddress,
                        ProtocolType.OK);
                    break;
                case ConnectionType.Serial:
                    Device = new Clock(ConnectionFactory.CreateSerialConnection(
                        Clock.SerialPort,
                        Clock.BaudRate,
                        Parity.None,
                        Clock.ReadTimeout,
                        Clock.WriteTimeout,
                        Clock.WaitBeforeRead),
                        ProtocolType.BRIRARIA,
                        Clock.TrtAddress,
                        ProtocolType.OK);
                    break;
                case ConnectionType.Modem:
                    Device = new Clock(ConnectionFactory.CreateModemConnection(
                        Clock.SerialPort,
                        Clock.BaudRate,
                        Parity.None,
                        Clock.ReadTimeout,
                        Clock.WriteTimeout,
                        Clock.WaitBeforeRead,
                        Clock.Tel,
                        Clock.IsTone),
                        ProtocolType.BRIRARIA,
                        Clock.TrtAddress,
                        ProtocolType.OK);
                    // After the modem connection object is built, a modal ConnectToModemForm
                    // receives both Clock and Device, and CreateClock returns only once that
                    // dialog closes.
                    var conToModemForm = new ConnectToModemForm();
                    conToModemForm.Clock = Clock;
                    conToModemForm.Device = Device;
                    conToModemForm.ShowDialog();

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Requires Load to have bound the enum lists and ConnectToSensorButtonClick to have set
        /// _templatesCount, _clockInfo and _sensorModel. Suggestions are picked by position in the
        /// combo lists, which follow the enum values' order.
        /// </summary>
        private void FillSuggestions()
        {
            // Integer division throughout. Example: 850 templates give coef 8, so the fast mode is
            // item 8/17 = 0 and the matching timeout is item 20 - 8/5 = 19. With 1700 templates,
            // coef 17 gives fast mode item 1 and timeout item 17.
            int coef = _templatesCount / 100;

            _suggestedFastMode = (FastMode)FastModeComboBox.Items[coef / 17];
            SuggestedFastModeLabel.Text = _suggestedFastMode.ToString();

            _suggestedEnrollDisplacement = EnrollDisplacementMode.DISPLACEMENT_MODE_NORMAL;
            SuggestedEnrollDisplacementLabel.Text = _suggestedEnrollDisplacement.ToString();

            _suggestedFreeScanDelay = FreeScanDelayMode.DELAY_2000MS;
            SuggestedFreeScanDelayLabel.Text = _suggestedFreeScanDelay.ToString();

            _suggestedMatchingTimeout = (MatchingTimeoutMode)MatchingTimeoutComboBox.Items[20 - (coef / 5)];
            SuggestedMatchingTimeoutLabel.Text = _suggestedMatchingTimeout.ToString();

            // Rotation on enroll is suggested only when both the clock info and the sensor type
            // contain the given words, ignoring case.
            _suggestedRotateImage = _clockInfo.ToLower().Contains("st-pro")
                                    && _sensorModel.ToLower().Contains("optical")
                                        ? RotateImageMode.ROTATE_ENROLL_ON
                                        : RotateImageMode.ROTATE_ENROLL_OFF;
            SuggestedRotateImageLabel.Text = _suggestedRotateImage.ToString();
        }

        private void OkmButtonClick(object sender, EventArgs e)
        {
            // Disabled at once so a second click cannot run the device call twice.
            OKmButton.Enabled = false;
            // An empty box keeps the field's current value. Non-numeric text makes int.Parse throw
            // before DialogResult is set, so the dialog stays open.
            if (!string.IsNullOrEmpty(WaitBeforeReadTextbox.Text.Trim()))
                WaitBeforeRead = int.Parse(WaitBeforeReadTextbox.Text);

            if (!string.IsNullOrEmpty(ReadTimeoutTextbox.Text.Trim()))
                ReadTimeout = int.Parse(ReadTimeoutTextbox.Text);

            if (!string.IsNullOrEmpty(WriteTimeoutTextbox.Text.Trim()))
                WriteTimeout = int.Parse(WriteTimeoutTextbox.Text);
            // The baud and serial fields change only when auto-detect enabled the combo, which
            // happens only for firmware 2.7 or above.
            if (BaudRateComboBox.Enabled)
            {
                if (BaudRateComboBox.SelectedItem != null && !string.IsNullOrEmpty(BaudRateComboBox.SelectedItem.ToString()))
                {
                    // Sends the new rate straight to the connected device, so Device must already
                    // exist from an earlier CreateClock.
                    Device.SetBaudRate(int.Parse(BaudRateComboBox.SelectedItem.ToString()));
                    BaudRate = int.Parse(BaudRateComboBox.SelectedItem.ToString());
                }

                if (!string.IsNullOrEmpty(ClockSerialTextBox.Text.Trim()))
                {
                    // A serial that does not parse as an unsigned number is stored as 0.
                    if (!ulong.TryParse(ClockSerialTextBox.Text, out ClockSerial))
                    {
                        ClockSerial = 0;
                    }
                }
            }
            if (ChangeBaudrateComboBox.SelectedIndex == 0) ChangeBaudrate = false;
            else if (ChangeBaudrateComboBox.SelectedIndex == 1) ChangeBaudrate = true;

            // Setting DialogResult closes the modal dialog and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void ClockSettingDetailsFormLoad(object sender, EventArgs e)
        {
            // The handler runs first so the fields it sets are the ones copied below.
            OnLoadForm(this, e);
            if (ReadTimeout != int.Parse(ReadTimeoutLabel.Text))
                ReadTimeoutTextbox.Text = ReadTimeout.ToString();

            if (WriteTimeout != int.Parse(WriteTimeoutLabel.Text))
                WriteTimeoutTextbox.Text = WriteTimeout.ToString();

            if (WaitBeforeRead != int.Parse(WaitBeforeReadLabel.Text))
                WaitBeforeReadTextbox.Text = WaitBeforeRead.ToString();

            // Only 57600, 19200 and 9600 map to combo positions 0, 1 and 2; any other rate leaves
            // the combo's selection as it was.
            if (BaudRate == 57600) BaudRateComboBox.SelectedIndex = 0;
            else if (BaudRate == 19200) BaudRateComboBox.SelectedIndex = 1;
            if (BaudRate == 9600) BaudRateComboBox.SelectedIndex = 2;
            ClockSerialTextBox.Text = ClockSerial.ToString();
            if (ChangeBaudrate) ChangeBaudrateComboBox.SelectedIndex = 1;
            else if (!ChangeBaudrate) ChangeBaudrateComboBox.SelectedIndex = 0;

            // Each sensor combo is bound to every value of its enum, so SelectedItem is an enum
            // value that can be cast directly in the apply step.
            FastModeComboBox.DataSource = Enum.GetValues(typeof(FastMode));
            EnrollDisplacementComboBox.DataSource = Enum.GetValues(typeof(EnrollDisplacementMode));
            FreeScanDelayComboBox.DataSource = Enum.GetValues(typeof(FreeScanDelayMode));
            MatchingTimeoutComboBox.DataSource = Enum.GetValues(typeof(MatchingTimeoutMode));
            RotateImageComboBox.DataSource = Enum.GetValues(typeof(RotateImageMode));
            LightingConditionCmBox.DataSource = Enum.GetValues(typeof(LighteningCondition));

            // Records the OK button state the clock tab should return to.
            _okButtonStatus = OKmButton.Enabled;
        }

        private void AutoDetectButtonClick(object sender, EventArgs e)
        {
            // Placeholder text shown while connecting; it is replaced by the result or a failure
            // message.
            MessageLabel.Text = "---";
            CreateClock();
            try
            {
                if (Device.TestConnection())
                {
                    _firmwareVer = 0;
                    var versionStr = Device.GetFirmwareVersion();
                    // The first three characters of the version string are skipped before parsing,
                    // with a dot as the decimal separator whatever the culture. If parsing fails,
                    // _firmwareVer stays 0 and the older-version branch is taken.
                    if (!string.IsNullOrEmpty(versionStr))
                        float.TryParse(versionStr.Substring(3,
                            versionStr.Length - 3).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out _firmwareVer);
                    // Versions below 2.7, including a version that failed to parse, disable the
                    // baud and serial editing and show a not-supported message.
                    if (_firmwareVer >= 2.7)
                    {
                        BaudRateComboBox.SelectedItem = Device.GetBaudRate().ToString();
                        try
                        {
                            // A failure to read the serial only sets placeholder text; it does not
                            // abort the detection.
                            ClockSerialTextBox.Text = Device.GetSerial();
                        }
                        catch
                        {
                            ClockSerialTextBox.Text = "no Serial";
                        }
                        // Summary text: clock name, formatted date and time, then model and
                        // firmware on the next line.
                        var result = string.Format("{0} : {1} - {2} \r\n {3} - {4}",
                            Clock.Name,
                            BRIRARIADateTime.DateToString(Device.GetDateTime(), true, true, false, true),
                            Device.GetDateTime().ToString("H:mm"),
                            Device.GetModel(),
                            Device.GetFirmwareVersion());
                        BaudRateComboBox.Enabled = true;
                        // The sensor is opened only to append its enroll mode, then closed again.
                        Device.ConnectToSensor();
                        result = result + Environment.NewLine + "Enroll Mode : " +
                                 Device.Sensor.GetEnrollMode().ToString();
                        Device.DisconnectFromSensor();
                        MessageLabel.Text = result;
                    }
                    else
                    {
                    	MessageLabel.Text = MainResource.NotSupportedVersion;
                        BaudRateComboBox.Enabled = false;
                        ClockSerialTextBox.Enabled = false;
                    }
                    // Shutdown order is cancel, close sensor, close connection, with one-second
                    // pauses; any failure here only triggers a repaint.
                    try
                    {
                        Device.CancelOperation();
                        Thread.Sleep(1000);
                        Device.DisconnectFromSensor();
                        Thread.Sleep(1000);
                        Device.Disconnect();
                    }
                    catch
                    {
                        Refresh();
                    }
                }
                else
                    MessageLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
            catch (Exception)
            {
            	// Any exception from connecting, reading or formatting shows the same failure
            	// message.
            	MessageLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
        }

        private void ConnectToSensorButtonClick(object sender, EventArgs e)
        {
            // Reading sensor parameters is refused for modem connections before any connection is
            // made.
            if (Clock.ConnectionType == ConnectionType.Modem)
            {
                MessageBox.Show(MainResource.ModemConnectionNotSupported);
                return;
            }

            SensorsParameterLabel.Text = "---";
            CreateClock();
            try
            {
                if (Device.TestConnection())
                {
                    _clockInfo = string.Format("{0} : {1} - {2} \r\n {3} - {4}",
                        Clock.Name,
                        BRIRARIADateTime.DateToString(Device.GetDateTime(), true, true, false, true),
                        Device.GetDateTime().ToString("H:mm"),
                        Device.GetModel(),
                        Device.GetFirmwareVersion());
                    SensorsParameterLabel.Text = _clockInfo;

                    // Kept for reference; suggestions use _clockInfo and _sensorModel instead.
                    _clockModel = Device.GetModel();

                    Device.ConnectToSensor();
                    _sensorModel = Device.Sensor.SensorType.ToString();
                    _sensorConnected = false;
                    // These reads set the baseline used for change detection when applying.
                    _fastMode = Device.Sensor.GetFastMode();
                    _enrollDisplacement = Device.Sensor.GetEnrollDisplacementMode();
                    _freeScanDelay = Device.Sensor.GetFreeScanDelayMode();
                    _matchingTimeout = Device.Sensor.GetMatchingTimeoutMode();
                    _rotateImage = Device.Sensor.GetRotateImageMode();
                    _templatesCount = Device.Sensor.GetEnrolledFingerprintTemplatesCount();
                    _lighteningCondition = Device.Sensor.GetLighteningCondition();

                    // Show the current device values in the combos before suggestions are
                    // computed.
                    FastModeComboBox.SelectedItem = _fastMode;
                    LightingConditionCmBox.SelectedItem = _lighteningCondition;
                    EnrollDisplacementComboBox.SelectedItem = _enrollDisplacement;
                    FreeScanDelayComboBox.SelectedItem = _freeScanDelay;
                    MatchingTimeoutComboBox.SelectedItem = _matchingTimeout;
                    RotateImageComboBox.SelectedItem = _rotateImage;

                    // FillSuggestions runs only after a successful read, so the suggestion fields
                    // keep their previous values when the connection fails.
                    FillSuggestions();

                    try
                    {
                        Device.DisconnectFromSensor();
                        Thread.Sleep(500);
                        Device.Disconnect();
                    }
                    catch
                    {
                        Refresh();
                    }
                    _sensorConnected = false;
                }
                else
                    SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
            catch (Exception)
            {
                SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
            // Enabled whether or not the read succeeded; the apply step disables it again when it
            // finishes.
            ApplySensorsParametersButton.Enabled = true;
        }

        private void ApplySensorsParametersButtonClick(object sender, EventArgs e)
        {
            // Set before any device work so the form cannot be closed mid-apply.
            _isWorkerBussy = true;
            CreateClock();
            var rotateMode = false;

            try
            {
                // Disabling the whole form blocks input while the blocking device calls run on the
                // UI thread.
                Enabled = false;
                if (Device.TestConnection())
                {
                    Device.ConnectToSensor();
                    // The sensor is restarted before any settings are written.
                    Device.Sensor.Restart();
                    // Each setting is sent only if its selection differs from the value read by
                    // ConnectToSensorButtonClick; unchanged settings are not written.
                    if (_lighteningCondition != (LighteningCondition)LightingConditionCmBox.SelectedItem)
                        Device.Sensor.SetLighteningCondition((LighteningCondition)LightingConditionCmBox.SelectedItem);
                    if(_fastMode != (FastMode)FastModeComboBox.SelectedItem)
                        Device.Sensor.SetFastMode((FastMode)FastModeComboBox.SelectedItem);
                    if(_enrollDisplacement != (EnrollDisplacementMode) EnrollDisplacementComboBox.SelectedItem)
                        Device.Sensor.SetEnrollDisplacementMode((EnrollDisplacementMode)EnrollDisplacementComboBox.SelectedItem);
                    if(_freeScanDelay != (FreeScanDelayMode)FreeScanDelayComboBox.SelectedItem)
                        Device.Sensor.SetFreeScanDelaytMode((FreeScanDelayMode)FreeScanDelayComboBox.SelectedItem);
                    if(_matchingTimeout != (MatchingTimeoutMode)MatchingTimeoutComboBox.SelectedItem)
                        Device.Sensor.SetMatchingTimeoutMode((MatchingTimeoutMode)MatchingTimeoutComboBox.SelectedItem);
                    // A changed rotate mode is not written here: the template panel is brought
                    // forward so ChangeRotateModeButtonClick can apply it. An unchanged mode marks
                    // the apply as complete.
                    if (_rotateImage != (RotateImageMode)RotateImageComboBox.SelectedItem)
                    {
                        InvertTemplatesPanel.BringToFront();
                    }
                    else
                    {
                        rotateMode = true;
                    }
                    // Persists the settings written above on the sensor.
                    Device.Sensor.SaveSystemParameters();
                    Device.DisconnectFromSensor();
                    _sensorConnected = false;
                }
                else
                    SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
            catch (Exception)
            {
                SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
            // Runs on success and failure alike; a disconnect error only triggers a repaint.
            try
            {
                Device.Disconnect();
            }
            catch
            {
                Refresh();
            }
            ApplySensorsParametersButton.Enabled = false;

            Enabled = true;
            _isWorkerBussy = false;

            // When no rotate change is pending, the user gets a success message and the form
            // closes. When one is pending, the form stays open on the template panel.
            if (rotateMode)
            {
                MessageBox.Show(MainResource.OperationCompletedSuccessfullyStr);
                Close();
            }

        }

        private void DefaultSettingsButtonClick(object sender, EventArgs e)
        {
            // Before the first successful sensor read the suggestion fields hold enum defaults;
            // any exception while selecting is ignored.
            try
            {
                FastModeComboBox.SelectedItem = _suggestedFastMode;
                EnrollDisplacementComboBox.SelectedItem = _suggestedEnrollDisplacement;
                FreeScanDelayComboBox.SelectedItem = _suggestedFreeScanDelay;
                MatchingTimeoutComboBox.SelectedItem = _suggestedMatchingTimeout;
                RotateImageComboBox.SelectedItem = _suggestedRotateImage;
            }
            catch
            {
            }
        }

        private void ClockSettingDetailsFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks closing during the apply step or a template rotation; both clear the flag
            // before they close the form.
            if(_isWorkerBussy)
                e.Cancel = true;
        }

        private void ChangeRotateModeButtonClick(object sender, EventArgs e)
        {
            // OK, Cancel and the button itself are disabled so the worker cannot be started twice
            // or the dialog dismissed while it runs.
            OKmButton.Enabled = false;
            CancelmButton.Enabled = false;
            ChangeRotateModeButton.Enabled = false;
            // The chosen mode is stored in the field because the worker writes it to the sensor
            // from there.
            _rotateImage = (RotateImageMode)RotateImageComboBox.SelectedItem;
            RotateTemplatesBackgroundWorker.RunWorkerAsync();  
        }

        private void RotateTemplatesBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker;
            worker = sender as BackgroundWorker;
            // Waits while a sensor session is flagged as open elsewhere before opening its own.
            if (worker == null) return;

            while (_sensorConnected)
            {
                Application.DoEvents();
            }

            _isWorkerBussy = true;
            CreateClock();

            try
            {
                var matcher = new UFMatcher();
                if (Device.TestConnection())
                {
                    Device.ConnectToSensor();
                    Device.Sensor.Restart();
                    // When the check box is ticked, templates are left alone and only the rotate
                    // mode is changed.
                    if (!JustChangeModeCheckBox.Checked)
                    {
                        var enrolledCount = Device.Sensor.GetEnrolledFingerprintTemplatesCount();
                        var index = 0;
                        var percent = 0;
                        // Users are processed once each even if the ID list repeats them.
                        var usersId = Device.Sensor.GetUserIDList().Select(p => p.UserId).Distinct();
                        foreach (var uId in usersId)
                        {
                            var rotedTemplates = new System.Collections.Generic.List<byte[]>();
                            var templates = Device.Sensor.GetUserTemplates(uId);
                            foreach (var fp in templates)
                            {
                                index++;
                                // Progress is enrolledCount-based and reported only when the
                                // integer percentage changes. Example: with 200 templates, index 3
                                // gives 1%, and index 4 gives 2% and is reported.
                                if (((index * 100) / enrolledCount) != percent)
                                {
                                    percent = (index * 100) / enrolledCount;
                                    worker.ReportProgress((index * 100) / enrolledCount);
                                }
                                // The same array passed to RotateTemplate is the one re-enrolled.
                                // A failed rotation throws before this user's slots are deleted,
                                // but users already processed stay rewritten.
                                if (matcher.RotateTemplate(fp, fp.Length) == UFM_STATUS.UFM_OK)
                                {
                                    rotedTemplates.Add(fp);
                                }
                                else
                                {
                                    throw new Exception("Error in rotate template");
                                }
                            }
                            // Slots 0 to 9 are cleared for the user before the rotated templates
                            // are enrolled again.
                            for (int i = 0; i < 10; i++)
                            {
                                Device.Sensor.DeleteTemplate(uId, i);
                            }
                            foreach (var template in rotedTemplates)
                            {
                                Device.Sensor.EnrollByTemplate(uId, template, EnrollOptions.ViewOnly);
                            }
                        }
                    }
                    // The new mode is set and saved only after every template has been rewritten.
                    Device.Sensor.SetRotateImage(_rotateImage);
                    Device.Sensor.SaveSystemParameters();
                    Device.DisconnectFromSensor();
                    Device.Disconnect();
                }
                else
                    throw new Exception("Connecting to sensor Failed");
            }
            catch (Exception)
            {
                // A failure is passed on to RunWorkerCompleted, which reports it.
                try { Device.DisconnectFromSensor(); }
                finally { Device.Disconnect(); }
                throw;
            }
        }

        private void RotateTemplatesBackgroundWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread through the BackgroundWorker's progress event, so the bar can
            // be set directly.
            ChangedProgressBar.Value = e.ProgressPercentage;
            Refresh();
        }

        private void RotateTemplatesBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception from DoWork arrives as e.Error and its message is shown; otherwise a
            // success message is shown.
            MessageBox.Show(e.Error != null ? e.Error.Message : MainResource.OperationCompletedSuccessfullyStr);
            OKmButton.Enabled = true;
            // The flag is cleared before Close so that ClockSettingDetailsFormFormClosing lets the
            // form close.
            _isWorkerBussy = false;
            Close();
        }

        private void SensorSettingTabControlSelectedIndexChanged(object sender, EventArgs e) //OKButton enable/disable
        {
            // Returning to the clock tab restores the saved OK state. Leaving it saves the state
            // and disables OK, so OK is never available on the sensor tab.
            if (SensorSettingTabControl.SelectedIndex == 0)
            {
                OKmButton.Enabled = _okButtonStatus;
            }
            else
            {
                _okButtonStatus = OKmButton.Enabled;
                OKmButton.Enabled = false;//for Invert mode
            }
        }
    }
}
