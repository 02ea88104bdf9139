/*
 * Dialog that dials a clock's modem through a device object the caller hands it, and reports
 * progress in a label. The caller must set both Clock and Device before either button is used,
 * since the handlers read both. A successful dial closes the form; a failure leaves it open with a
 * localized message so the user can retry or cancel.
 */
using System;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;

namespace DeviceManagement.Controls
{
    public partial class ConnectToModemForm : Form
    {
        private ClockDevice _clock;
        private BrirariaClocks.Clock _device;

        public ConnectToModemForm()
        {
            InitializeComponent();
        }

        public ClockDevice Clock
        {
            get { return _clock; }
            set
            {
                _clock = value;
                // The value must not be null; the header line shows the clock's name, phone number
                // and COM port.
                ClockNameLabel.Text = MainResource.Clock + " : " + _clock.Name + "  -  " + _clock.Tel + "  -  " + MainResource.ComPort + _clock.SerialPort;
            }
        }
        public BrirariaClocks.Clock Device
        {
            get { return _device; }
            set { _device = value; }
        }
        private void DialupButtonClick(object sender, EventArgs e)
        {
            // Already connected: nothing is dialed and the form stays open.
            if (_device.Connected) return;
            DialingLabel.Text = string.Format("{0}...", _clock.Tel);
            // Lets the label repaint before Connect blocks the UI thread.
            Application.DoEvents();
            try
            {
                _device.Connect();
                DialingLabel.Text = MainResource.ModemConnected;
                Application.DoEvents();
                Close();
            }
            catch (Exception ex)
            {
                // Only these exact exception messages are translated; any other message leaves the
                // phone number shown and the form open.
                switch (ex.Message)
                {
                    case "Modem not found!":
                        DialingLabel.Text = MainResource.ModemNotFound;
                        break;
                    case "Canceled":
                        DialingLabel.Text = MainResource.ModemConnectionCanceled;
                        break;
                    case "No Dial Tone":
                        DialingLabel.Text = MainResource.ModemNoDialTone;
                        break;
                    case "No Carrier":
                        DialingLabel.Text = MainResource.ModemNoCarrier;
                        break;
                    case "Line is busy":
                        DialingLabel.Text = MainResource.ModemLineIsBusy;
                        break;
                    case "Timeout!!":
                        DialingLabel.Text = MainResource.ModemTimeout;
                        break;
                }
            }
        }

        private void CancelDialButtonClick(object sender, EventArgs e)
        {
            // Asks the device to stop its current operation, then closes the form.
            _device.CancelOperation();
            Close();
        }
    }
}
