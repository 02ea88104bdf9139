/*
 * Edits a clock's connection settings (timeouts, baud rate, serial) and reads and writes the
 * fingerprint sensor parameters on the device. The caller fills Clock and the public fields; Load
 * raises OnLoadForm, copies those fields into the controls and binds the sensor combo boxes to
 * enum values, and OK parses the controls back into the fields. Each device button calls
 * CreateClock to build a new Device from Clock, tests the connection, works, then disconnects.
 * Connect reads the sensor settings and computes suggestions, Apply writes only the settings that
 * differ, and a rotation change goes through a background worker that rewrites the enrolled
 * templates. _isWorkerBussy stops the form from closing during Apply and the rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Globalization;
using BrirariaClocks;
using Suprema;

namespace BRIRARIA.FingerprintManagement.Controls
{
    using BRIRARIA.Common;
    using BRIRARIA.FingerDataAccess;

    public partial class ClockSettingDetailsForm : Form
    {
        #region Properties

        /// <summary>
        /// Source of connection data for CreateClock and of the name shown in the device messages;
        /// it must be set before any device button is used.
        /// </summary>
        public FingerPrintCodeFirstModel.ClockSetting Clock { get; set; }
        /// <summary>
        /// Replaced by CreateClock on every device action; OkmButtonClick calls SetBaudRate on
        /// whichever instance is current.
        /// </summary>
        public Clock Device { get; set; }

        /// <summary>
        /// Exchanged with the caller: Load shows these values and OkmButtonClick stores the parsed
        /// control values back into them.
        /// </summary>
        public int WriteTimeout;
        public int ReadTimeout;
        public int WaitBeforeRead;
        public int BaudRate;
        public ulong ClockSerial;
        public bool ChangeBaudrate;

        /// <summary>
        /// Values read from the sensor by ConnectToSensorButtonClick; Apply compares the combo
        /// selections with them so that only changed settings are sent.
        /// </summary>
        private FastMode _fastMode;
        private EnrollDisplacementMode _enrollDisplacement;
        private FreeScanDelayMode _freeScanDelay;
        private MatchingTimeoutMode _matchingTimeout;
        private RotateImageMode _rotateImage;
        private int _templatesCount;
        private string _clockInfo;
        private string _clockModel;
        private string _sensorModel;
        /// <summary>
        /// Computed by FillSuggestions and copied into the combo boxes by
        /// DefaultSettingsButtonClick.
        /// </summary>
        private FastMode _suggestedFastMode;
        private EnrollDisplacementMode _suggestedEnrollDisplacement;
        private FreeScanDelayMode _suggestedFreeScanDelay;
        private MatchingTimeoutMode _suggestedMatchingTimeout;
        private RotateImageMode _suggestedRotateImage;
        private LighteningCondition _lighteningCondition;
        /// <summary>
        /// Parsed from the firmware string in AutoDetectButtonClick; 2.7 or higher unlocks baud
        /// rate and serial editing.
        /// </summary>
        private float _firmwareVer;
        #endregion

        /// <summary>
        /// RotateTemplatesBackgroundWorkerDoWork loops while this is true; each assignment in this
        /// file stores false.
        /// </summary>
        private bool _sensorConnected;
        /// <summary>
        /// OK button state saved when leaving the first tab and restored on return.
        /// </summary>
        private bool _okButtonStatus;
        /// <summary>
        /// Set during Apply and during the template rotation; ClockSettingDetailsFormFormClosing
        /// cancels any close while it is true.
        /// </summary>
        private bool _isWorkerBussy;

        public ClockSettingDetailsForm()
        {
           
            InitializeComponent();

            // The label texts serve as default values; Load later compares the public fields with
            // int.Parse of the same texts, so they must stay integers.
            ReadTimeoutTextbox.Text = ReadTimeoutLabel.Text;
            WriteTimeoutTextbox.Text = WriteTimeoutLabel.Text;
            WaitBeforeReadTextbox.Text = WaitBeforeReadLabel.Text;
            
            // Index 0 means no baud rate change, index 1 means change, as OkmButtonClick maps
            // them.
            ChangeBaudrateComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Raised first in Load, before the fields are copied into the controls, so a handler can
        /// still set the public fields.
        /// </summary>
        public event EventHandler OnLoadForm;

        /// <summary>
        /// Builds a Device with the transport matching the connection type; TCP uses port 1001. A
        /// type outside the three cases leaves Device as it was. Modem also shows
        /// ConnectToModemForm modally before returning.
        /// </summary>
        void CreateClock()
        {
            switch (Clock.ConnectionType)
            {
                case ConnectionType.Tcp:
                    Device = new Clock(ConnectionFactory.CreateTCPIPConnection(Clock.Ip, 1001, Clock.WaitBeforeRead, Clock.ReadTimeout, Clock.WriteTimeout, Clock.IsProtected, string.Empty, Clock.TibboPassword, NetworkModuleType.Tibbo), ProtocolType.BRIRARIA, Clock.TrtAddress, ProtocolType.Suprema);
                    break;

                case ConnectionType.Com:
                    Device = new Clock(ConnectionFactory.CreateSerialConnection(Clock.ComPort, Clock.BaudRate, Parity.None, Clock.ReadTimeout, Clock.WriteTimeout, Clock.WaitBeforeRead), ProtocolType.BRIRARIA, Clock.TrtAddress, ProtocolType.Suprema);
                    break;

                case ConnectionType.Modem:
                    Device = new Clock(ConnectionFactory.CreateModemConnection(Clock.ComPort, Clock.BaudRate, Parity.None, Clock.ReadTimeout, Clock.WriteTimeout, Clock.WaitBeforeRead, Clock.Tel, Clock.IsTone), ProtocolType.BRIRARIA, Clock.TrtAddress, ProtocolType.Suprema);
                    var conectToModemForm = new ConnectToModemForm { Clock = Clock, Device = Device };
                    conectToModemForm.ShowDialog();
                    break;
            }
        }

        void FillSuggestions()
        {
            // d is the template count in hundreds (integer division). For 3450 templates, d = 34,
            // the fast mode index is 34 / 17 = 2 and the matching timeout index is 20 - 34 / 5 =
            // 14. Items hold the enum values bound in Load, so each suggestion is the value at
            // that position. An index outside the list throws, which the calling handler reports
            // as a connection failure.
            int d = _templatesCount / 100;
            
            _suggestedFastMode                = (FastMode)FastModeComboBox.Items[d / 17];            
            SuggestedFastModeLabel.Text           = _suggestedFastMode.ToString();
            // A FreeScanDelayMode value is cast to EnrollDisplacementMode, so the suggestion is
            // the EnrollDisplacementMode member with the same underlying number.
            _suggestedEnrollDisplacement      = (EnrollDisplacementMode)FreeScanDelayMode.FreeScanDelay500ms;
            SuggestedEnrollDisplacementLabel.Text = _suggestedEnrollDisplacement.ToString();
            _suggestedFreeScanDelay           = (FreeScanDelayMode)FreeScanDelayMode.FreeScanDelay500ms;
            SuggestedFreeScanDelayLabel.Text      = _suggestedFreeScanDelay.ToString();
            _suggestedMatchingTimeout         = (MatchingTimeoutMode)MatchingTimeoutComboBox.Items[20 - d / 5];
            SuggestedMatchingTimeoutLabel.Text    = _suggestedMatchingTimeout.ToString();
            // Rotate180 only when the clock info text contains "st-pro" and the sensor type
            // contains "optical", both compared in lower case; otherwise Normal.
            _suggestedRotateImage             =_clockInfo.ToLower().Contains("st-pro") && _sensorModel.ToLower().Contains("optical") ? RotateImageMode.Rotate180 : RotateImageMode.Normal;
            SuggestedRotateImageLabel.Text        = _suggestedRotateImage.ToString();
            
        }
        
        #region Clock

        

        /// <summary>
        /// Disables itself and returns DialogResult.OK, which closes the modal dialog. Blank text
        /// boxes keep their field values, and non-numeric text makes int.Parse throw.
        /// </summary>
        void OkmButtonClick(object sender, EventArgs e)
        {
            OKmButton.Enabled = false;
            if (!string.IsNullOrEmpty(WaitBeforeReadTextbox.Text.Trim()))
            {
                WaitBeforeRead = int.Parse(WaitBeforeReadTextbox.Text);
            }

            if (!string.IsNullOrEmpty(ReadTimeoutTextbox.Text.Trim()))
            {
                ReadTimeout = int.Parse(ReadTimeoutTextbox.Text);
            }

            if (!string.IsNullOrEmpty(WriteTimeoutTextbox.Text.Trim()))
            {
                WriteTimeout = int.Parse(WriteTimeoutTextbox.Text);
            }


            // Baud rate and serial are taken only while the combo is enabled, which AutoDetect
            // does for firmware 2.7 and above.
            if (BaudRateComboBox.Enabled)
            {
                if (BaudRateComboBox.SelectedItem != null && !string.IsNullOrEmpty(BaudRateComboBox.SelectedItem.ToString()))
                {
                    // The new rate is sent to the device before the field is updated.
                    Device.SetBaudRate(int.Parse(BaudRateComboBox.SelectedItem.ToString()));
                    BaudRate = int.Parse(BaudRateComboBox.SelectedItem.ToString());
                }

                // Blank text keeps the previous serial, and text that does not parse yields 0.
                if (!string.IsNullOrEmpty(ClockSerialTextBox.Text.Trim()))
                {
                    if (!ulong.TryParse(ClockSerialTextBox.Text, out ClockSerial))
                    {
                        ClockSerial = 0;
                    }
                }
            }

            // Any other index leaves ChangeBaudrate unchanged.
            if (ChangeBaudrateComboBox.SelectedIndex == 0)
            {
                ChangeBaudrate = false;
            }
            else if (ChangeBaudrateComboBox.SelectedIndex == 1)
            {
                ChangeBaudrate = true;
            }
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Sensor

        void ClockSettingDetailsFormLoad(object sender, EventArgs e)
        {
            if (OnLoadForm != null)
                OnLoadForm(this, e);

            // A field equal to the label default keeps the default text, and a differing field
            // replaces it.
            if (ReadTimeout != int.Parse(ReadTimeoutLabel.Text))
            {
                ReadTimeoutTextbox.Text = ReadTimeout.ToString();
            }

            if (WriteTimeout != int.Parse(WriteTimeoutLabel.Text))
            {
                WriteTimeoutTextbox.Text = WriteTimeout.ToString();
            }

            if (WaitBeforeRead != int.Parse(WaitBeforeReadLabel.Text))
            {
                WaitBeforeReadTextbox.Text = WaitBeforeRead.ToString();
            }

            // 57600, 19200 and 9600 select indexes 0, 1 and 2, so the combo items must be in that
            // order. Any other rate leaves the selection unchanged.
            if (BaudRate == 57600)
            {
                BaudRateComboBox.SelectedIndex = 0;
            }
            else if (BaudRate == 19200)
            {
                BaudRateComboBox.SelectedIndex = 1;
            }

            if (BaudRate == 9600)
            {
                BaudRateComboBox.SelectedIndex = 2;
            }

            ClockSerialTextBox.Text = ClockSerial.ToString();

            if (ChangeBaudrate)
            {
                ChangeBaudrateComboBox.SelectedIndex = 1;
            }
            else if (!ChangeBaudrate)
            {
                ChangeBaudrateComboBox.SelectedIndex = 0;
            }
            
            // Binding the enum arrays makes Items hold enum values, which FillSuggestions indexes
            // and casts and which SelectedItem assignments match.
            FastModeComboBox.DataSource = Enum
                .GetValues(typeof(FastMode))
                ;
            EnrollDisplacementComboBox.DataSource = Enum
                .GetValues(typeof(EnrollDisplacementMode))
                ;
            FreeScanDelayComboBox.DataSource = Enum
                .GetValues(typeof(FreeScanDelayMode))
                ;
            MatchingTimeoutComboBox.DataSource = Enum
                .GetValues(typeof(MatchingTimeoutMode))
                ;
            RotateImageComboBox.DataSource = Enum
                .GetValues(typeof(RotateImageMode))
                ;
            LightingConditionCmBox.DataSource = Enum
                .GetValues(typeof(LighteningCondition));
            // Records the OK state for SensorSettingTabControlSelectedIndexChanged.
            _okButtonStatus = OKmButton.Enabled;
        }

        #region Buttons
        /// <summary>
        /// Reads firmware, baud rate, serial, date, model and enroll mode into MessageLabel. Any
        /// exception along the way ends in the connection-failed message.
        /// </summary>
        void AutoDetectButtonClick(object sender, EventArgs e)
        {
            MessageLabel.Text = "---";
            CreateClock();
            try
            {
                if (Device.TestConnection(true))
                {
                    // Reset so that a missing or unparsable version counts as unsupported.
                    _firmwareVer = 0;

                    var model = Device.GetFirmwareVersion();
                    if (!string.IsNullOrEmpty(model))
                    {
                        // The first three characters are skipped and the rest is parsed as a float
                        // using the invariant culture. A string shorter than three characters throws
                        // and ends in the connection-failed message. An unparsable one leaves 0,
                        // which takes the unsupported branch.
                        float.TryParse(model.Substring(3, model.Length - 3).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out _firmwareVer);
                    }
                    // Text "2.8" after the first three characters passes; "2.6" goes to the
                    // unsupported branch and disables baud rate and serial editing.
                    if (_firmwareVer >= 2.7)
                    {
                        BaudRateComboBox.SelectedItem = Device.GetBaudRate().ToString();

                        try
                        {
                            // A failed serial read shows "no Serial", and the rest of the
                            // detection continues.
                            ClockSerialTextBox.Text = Device.GetSerial();
                        }
                        catch
                        {
                            ClockSerialTextBox.Text = "no Serial";
                        }

                        var result = string.Format("{0} : {1} - {2} \r\n {3} - {4}", Clock.Name, BRIRARIADateTime.DateToString(Device.GetDateTime(), showDayOfWeak: true, showTime: true, showSpace: false, showHHmm: true), Device.GetDateTime().ToString("H:mm"), Device.GetModel(), Device.GetFirmwareVersion());

                        // Enabling the combo lets OkmButtonClick send the new baud rate and read
                        // the serial.
                        BaudRateComboBox.Enabled = true;

                        // The sensor is connected only long enough to append its enroll mode.
                        Device.ConnectToSensor();
                        result+= Environment.NewLine +"Enroll Mode : "+ Device.Sensor.GetEnrollMode();
                        Device.DisconnectFromSensor();
                        
                        MessageLabel.Text = result;
                    }
                    else
                    {
                        MessageLabel.Text = MainResource.NotSupportedVersion;
                        BaudRateComboBox.Enabled = false;
                        ClockSerialTextBox.Enabled = false;
                    }
                    // Cleanup runs with one-second pauses between steps. A failure here only
                    // repaints and does not change the message already shown.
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
                {
                    MessageLabel.Text = MainResource.ConnectionFailedTryAgain;
                }
            }
            catch (Exception)
            {
                MessageLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
        }
        
        /// <summary>
        /// Modem connections are refused before any Device is created. On success the combo boxes
        /// show the sensor's current settings and the suggestions are filled.
        /// </summary>
        void ConnectToSensorButtonClick(object sender, EventArgs e)
        {
            if (Clock.ConnectionType == ConnectionType.Modem)
            {
                MessageBox.Show(MainResource.ModemConnectionNotSupported);
                return;
            }
           
            SensorsParameterLabel.Text = "---";
            CreateClock();
           
            try
            {
                if (Device.TestConnection(true))
                {
                    _clockInfo = string.Format("{0} : {1} - {2} \r\n {3} - {4}", Clock.Name, BRIRARIADateTime.DateToString(Device.GetDateTime(), showDayOfWeak: true, showTime: true, showSpace: false, showHHmm: true), Device.GetDateTime().ToString("H:mm"), Device.GetModel(), Device.GetFirmwareVersion());
                    SensorsParameterLabel.Text = _clockInfo;
                    _clockModel = Device.GetModel();
                    Device.ConnectToSensor();
                    _sensorModel      = Device.Sensor.SensorType.ToString();
                    _sensorConnected  = false;
                    _fastMode         = Device.Sensor.GetFastMode();
                    _enrollDisplacement = Device.Sensor.GetEnrollDisplacementMode();
                    _freeScanDelay    = Device.Sensor.GetFreeScanDelayMode();
                    _matchingTimeout  = Device.Sensor.GetMatchingTimeoutMode();
                    _rotateImage      = Device.Sensor.GetRotateImageMode();
                    _templatesCount   = Device.Sensor.GetEnrolledFingerprintTemplatesCount();
                    _lighteningCondition = Device.Sensor.GetLighteningCondition();

                    // Selecting the values just read makes the combos start at the device state
                    // that Apply compares against.
                    FastModeComboBox          .SelectedItem = _fastMode;
                    LightingConditionCmBox     .SelectedItem = _lighteningCondition;
                    EnrollDisplacementComboBox.SelectedItem = _enrollDisplacement;
                    FreeScanDelayComboBox     .SelectedItem = _freeScanDelay;
                    MatchingTimeoutComboBox   .SelectedItem = _matchingTimeout;
                    RotateImageComboBox       .SelectedItem = _rotateImage;

                    // Runs after _clockInfo, _sensorModel and _templatesCount are set, which it
                    // reads.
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
                {
                    SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
                }
            }
            catch (Exception)
            {
                SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
            // Enabled after every attempt, successful or not.
            ApplySensorsParametersButton.Enabled = true;
        }

        /// <summary>
        /// Disables the whole form and marks it busy so it cannot close while the device is
        /// written.
        /// </summary>
        void ApplySensorsParametersButtonClick(object sender, EventArgs e)
        {
            _isWorkerBussy = true;
            CreateClock();
            var isRotateChanged = false;
           
            try
            {
                Enabled = false;

                if (Device.TestConnection(true))
                {
                    Device.ConnectToSensor();
                    // The sensor is restarted before any setting is written.
                    Device.Sensor.Restart();
                    
                    // Each setting is written only when its selection differs from the value read
                    // by Connect.
                    if (((LighteningCondition)LightingConditionCmBox.SelectedItem) != _lighteningCondition)
                    {
                        Device.Sensor.SetLighteningCondition((LighteningCondition)LightingConditionCmBox.SelectedItem);
                    }

                    if (((FastMode) FastModeComboBox.SelectedItem) != _fastMode)
                    {
                        Device.Sensor.SetFastMode((FastMode) FastModeComboBox.SelectedItem);
                    }

                    if (((EnrollDisplacementMode)EnrollDisplacementComboBox.SelectedItem) != _enrollDisplacement)
                    {
                        Device.Sensor.SetEnrollDisplacementMode((EnrollDisplacementMode) EnrollDisplacementComboBox.SelectedItem);
                    }

                    if (((FreeScanDelayMode)FreeScanDelayComboBox.SelectedItem) != _freeScanDelay)
                    {
                        Device.Sensor.SetFreeScanDelaytMode((FreeScanDelayMode) FreeScanDelayComboBox.SelectedItem);
                    }

                    if (((MatchingTimeoutMode)MatchingTimeoutComboBox.SelectedItem) != _matchingTimeout)
                    {
                        Device.Sensor.SetMatchingTimeoutMode((MatchingTimeoutMode) MatchingTimeoutComboBox.SelectedItem);
                    }

                    // A changed rotation is not written here; the panel is brought forward so
                    // ChangeRotateModeButton can convert the templates. An unchanged rotation sets
                    // the flag, and after saving the dialog shows success and closes.
                    if (((RotateImageMode)RotateImageComboBox.SelectedItem) != _rotateImage)
                    {
                        InvertTemplatesPanel.BringToFront();
                    }
                    else
                    {
                        isRotateChanged = true;
                    }
                    // Persists the settings written above on the sensor.
                    Device.Sensor.SaveSystemParameters();
                    Device.DisconnectFromSensor();
                    Device.Disconnect();
                    _sensorConnected = false;
                }
                else
                {
                    SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
                }
            }
            catch (Exception)
            {
                SensorsParameterLabel.Text = MainResource.ConnectionFailedTryAgain;
            }
            // Disabled until the next Connect reads fresh values.
            ApplySensorsParametersButton.Enabled = false;
            Enabled               = true;
            _isWorkerBussy = false;

            if (isRotateChanged)
            {
                MessageBox.Show(MainResource.OperationCompletedSuccessfullyStr);
                Close();
            }
        }

        /// <summary>
        /// Copies the suggestions into the combos without writing to the device. Any exception from
        /// a selection is ignored.
        /// </summary>
        void DefaultSettingsButtonClick(object sender, EventArgs e)
        {
            try
            {
                FastModeComboBox          .SelectedItem = _suggestedFastMode;
                EnrollDisplacementComboBox.SelectedItem = _suggestedEnrollDisplacement;
                FreeScanDelayComboBox     .SelectedItem = _suggestedFreeScanDelay;
                MatchingTimeoutComboBox   .SelectedItem = _suggestedMatchingTimeout;
                RotateImageComboBox       .SelectedItem = _suggestedRotateImage;
                
            }
            catch { }

        }
        #endregion
        void ClockSettingDetailsFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers Cancel and the window close box alike.
            if (_isWorkerBussy)
                e.Cancel = true;
        }
        /// <summary>
        /// Disables OK, Cancel and itself so the worker cannot be started twice, and stores the
        /// chosen rotation for the worker.
        /// </summary>
        void ChangeRotateModeButtonClick(object sender, EventArgs e)
        {
            OKmButton.Enabled = false;
            CancelmButton.Enabled = false;
            ChangeRotateModeButton.Enabled = false;
            _rotateImage = (RotateImageMode)RotateImageComboBox.SelectedItem ;

            RotateTemplatesBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Unless JustChangeModeCheckBox is checked, rotates each enrolled template with UFMatcher
        /// and re-enrolls it per user. The new rotation mode is then written and saved. Any
        /// exception becomes e.Error in the completion handler.
        /// </summary>
        void RotateTemplatesBackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var worker = sender as System.ComponentModel.BackgroundWorker;
            if (worker == null) { return; }

            while (_sensorConnected)
            {
                Application.DoEvents();
            }
            
            // Keeps the form from closing until RunWorkerCompleted clears the flag.
            _isWorkerBussy = true;
            CreateClock();
            try
            {
                var ufMatcher = new UFMatcher();
                
                if (Device.TestConnection(true))
                {
                    Device.ConnectToSensor();

                    Device.Sensor.Restart();

                    if (!JustChangeModeCheckBox.Checked)
                    {
                        // Total used only for the progress percentage.
                        int totalCount = Device.Sensor.GetEnrolledFingerprintTemplatesCount();

                        int count = 0;
                        int currProg = 0;

                        foreach (var userId in Device.Sensor.GetUserIDList().Select(p => p.UserId).Distinct())
                        {
                            var newTemplates = new List<byte[]>();

                            foreach (var template in Device.Sensor.GetUserTemplates(userId))
                            {
                                count++;
                                // Progress is reported only when the integer percentage changes.
                                // With 250 templates, count 3 gives 1 and is reported, count 4
                                // also gives 1 and is not, and count 5 gives 2.
                                if (count * 100 / totalCount != currProg)
                                {
                                    currProg = count * 100 / totalCount;
                                    worker.ReportProgress(count * 100 / totalCount);
                                }


                                // The same array is kept after rotation, so its content is what
                                // RotateTemplate leaves in it. Any non-OK status aborts the whole
                                // run, and users already processed stay rewritten.
                                if (ufMatcher.RotateTemplate(template, template.Length) == UFM_STATUS.OK)
                                {
                                    newTemplates.Add(template);
                                }
                                else
                                {
                                    throw new Exception("Error in rotate template");
                                }
                            }

                            // A user's templates are all rotated before finger slots 0 to 9 are
                            // deleted, so a rotate failure for that user leaves their old
                            // templates in place.
                            for (int i = 0; i < 10; i++)
                                Device.Sensor.DeleteTemplate(userId, i);

                            foreach (var newTemplate in newTemplates)
                            {
                                Device.Sensor.EnrollByTemplate(userId, newTemplate, EnrollOptions.NotOverEnroll | EnrollOptions.ExtentUserIdTo15Char);
                            }

                        }
                    }

                    // Written whether or not the templates were converted.
                    Device.Sensor.SetRotateImage(_rotateImage);

                    Device.Sensor.SaveSystemParameters();
                    Device.DisconnectFromSensor();
                    Device.Disconnect();
                }
                else
                {
                    throw new Exception("Connecting to sensor Failed");
                }
            }
            catch (Exception)
            {
                // Any failure, including a rotate error, lands here, disconnects the sensor and
                // the connection, and is passed on to the completion handler.
                try { Device.DisconnectFromSensor(); }
                finally { Device.Disconnect(); }
                // Rethrowing makes e.Error non-null, so the completion handler shows the failure
                // message.
                throw;
            }
        }

        void RotateTemplatesBackgroundWorkerProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Runs on the UI thread and moves the bar to the reported percentage.
            ChangedProgressBar.Value = e.ProgressPercentage;
            Refresh();
        }

        /// <summary>
        /// Shows failure or success, re-enables OK, clears the busy flag and closes the form.
        /// Cancel and the rotate button are left disabled because the form closes.
        /// </summary>
        void RotateTemplatesBackgroundWorkerRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(MainResource.ConnectionFailedTryAgain);
            else
                MessageBox.Show(MainResource.OperationCompletedSuccessfullyStr);
            OKmButton.Enabled = true;
            _isWorkerBussy = false;
            Close();
        }

        #endregion

        /// <summary>
        /// OK is usable only on the first tab. Leaving it saves the OK state and disables the
        /// button, and returning restores the saved state.
        /// </summary>
        void SensorSettingTabControlSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SensorSettingTabControl.SelectedIndex == 0)
            {
                OKmButton.Enabled = _okButtonStatus;
            }
            else
            {
                _okButtonStatus = OKmButton.Enabled;
                OKmButton.Enabled = false;
            }
        }

    }
}
