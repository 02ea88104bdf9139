/*
 * Lets the user copy clocks from a list of active clocks, loaded from the database, into a
 * destination list, and then sends the fingerprints that the caller put in FingerprintsList to
 * each destination clock. For each clock, TransferButtonClick builds a Clock device from the
 * clock's connection settings, connects to its sensor, records and sends the fingerprints through
 * Program.FingerRepository, and disconnects. The repository's ProgressChanged event drives the
 * status strip while templates are sent. The fields _clock and _device hold the clock being
 * processed in the loop, and the other helpers read them. FingerprintsList must be set before
 * Transfer is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.IO.Ports;
using System.Windows.Forms;
using BrirariaClocks;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BRIRARIA.FingerprintManagement.Controls;
using FingerPrint.Classes;
using FingerPrintEntity = BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.FingerPrint;

namespace FingerPrint
{
    public partial class SendToAllClocksForm : Form
    {
        /// <summary>
        /// The clock currently being processed by the transfer loop. ViewCurrentDevice and the
        /// progress handler read its Name for the status text.
        /// </summary>
        private ClockSetting _clock;
        /// <summary>
        /// Connection to the current clock. CreateDevice sets it to null first, so it stays null
        /// when no device could be built, and the loop then skips that clock.
        /// </summary>
        private Clock _device;
        /// <summary>
        /// Fingerprint entities sent to every destination clock. Only the FingerprintsList property
        /// assigns it.
        /// </summary>
        private List<FingerPrintEntity> _fingerprintsList;
        /// <summary>
        /// Data context created in the constructor. It supplies the active clock list and is
        /// disposed when the form's Leave event fires.
        /// </summary>
        private readonly FingerPrintCodeFirstContext _fingerInternalModel;
        /// <summary>
        /// A single handler instance, so the same delegate is attached to and detached from
        /// Program.FingerRepository.ProgressChanged.
        /// </summary>
        private readonly ProgressChangedEventHandler _downloadTemplateProgressChangedEventHandler;

        #region Properties

        /// <summary>
        /// Set and Get list Of Finger Print 
        /// </summary>
        public List<FingerPrintEntity> FingerprintsList
        {
            get { return _fingerprintsList; }
            set { _fingerprintsList = value; }
        }

        #endregion

        /// <summary>
        /// Constructor of form and create finger model and defined method of event.
        /// </summary>
        public SendToAllClocksForm()
        {
            // Must run first, because FillClockList writes to SourceclockSettingCollectionViewer,
            // which is created here.
            InitializeComponent();

            _downloadTemplateProgressChangedEventHandler = FingerRepositoryDownloadTemplateProgressChanged;
            // The context has to exist before FillClockList queries it on the next line.
            _fingerInternalModel = ConnectionClass.CreateDataModel();
            FillClockList();
        }

        /// <summary>
        /// Load all clock setting 
        /// </summary>
        internal void FillClockList()
        {
            // Fills only the source list. The destination list starts empty (DataSource null in
            // the designer) and grows through the Select buttons.
            SourceclockSettingCollectionViewer.DataSource =
                DataAccess.GetActiveClocks(_fingerInternalModel);
        }

        /// <summary>
        /// Load all clock into destination list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllButtonClick(object sender, EventArgs e)
        {
            // Compares every source clock with each destination clock by ID. A clock already
            // present triggers the DuplicateClock message and is skipped, and the loop carries on
            // with the remaining clocks.
            foreach (ClockSetting item in SourceclockSettingCollectionViewer.BindingSource)
            {
                var isFind = false;
                foreach (var inItem in DestinationclockSettingCollectionViewer.BindingSource)
                {
                    if (((ClockSetting)inItem).ID == item.ID)
                    {
                        BRIRARIAMessageBoxOk.Show(MainResource.DuplicateClock + SourceclockSettingCollectionViewer.Current.Name, MainResource.Alert, MessageBoxButtons.OK);
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                    DestinationclockSettingCollectionViewer.Add(item);
            }

            // Transfer and Delete are enabled even when every clock was a duplicate and nothing
            // was added.
            TransferButton.Enabled = true;
            DeleteClockButton.Enabled = true;
        }

        /// <summary>
        /// Move clock into destination list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectClockButtonClick(object sender, EventArgs e)
        {
            // Only the highlighted source rows are copied. Unlike SelectAllButtonClick, the first
            // duplicate ends the whole handler through return. Later selections are then not
            // added, and the buttons are not enabled.
            foreach (ClockSetting item in SourceclockSettingCollectionViewer.SelectedItems)
            {
                var isFind = false;
                foreach (var inItem in DestinationclockSettingCollectionViewer.BindingSource)
                {
                    if (((ClockSetting)inItem).ID == item.ID)
                    {
                        BRIRARIAMessageBoxOk.Show(MainResource.DuplicateClock + SourceclockSettingCollectionViewer.Current.Name, MainResource.Alert, MessageBoxButtons.OK);
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                    DestinationclockSettingCollectionViewer.Add(item);
                else
                    return;
            }
            TransferButton.Enabled = true;
            DeleteClockButton.Enabled = true;
        }

        /// <summary>
        /// send templates into clocks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TransferButtonClick(object sender, EventArgs e)
        {
            // Controls are disabled before the question is asked. If the user answers No, the else
            // branch turns them back on.
            EnableComponents(false);
            if (BRIRARIAMessageBoxYesNo.Show(MainResource.NotSynchronized, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Application.DoEvents();
                // Attaches the progress handler before any clock is processed.
                // AddDownloadTemplateProgress attaches it again for each connected clock.
                Program.FingerRepository.ProgressChanged += _downloadTemplateProgressChangedEventHandler;
                Application.DoEvents();
                // Clocks are processed one at a time, in the order of the destination list. A
                // failure on one clock is reported and the loop moves on to the next.
                foreach (ClockSetting clock in DestinationclockSettingCollectionViewer.BindingSource)
                {
                    _clock = clock;

                    // Sets _device, and for modem clocks it may show dialogs. Because _device is
                    // reset to null inside, a failed build cannot reuse the previous clock's
                    // device.
                    CreateDevice(clock); //// Create a device to connection with clock

                    if (_device == null)
                        continue;

                    ViewCurrentDevice();

                    // The first attempt passes false. Only when it fails and the user agrees to
                    // retry is a second attempt made with true.
                    if (_device.ConnectToSensor(false))// Connect To Sensor
                    {
                        AddDownloadTemplateProgress();

                        AddFingerprintsToClock(clock);

                        _device.DisconnectFromSensor();
                    }// if connetc to sensor failed and user select yes to try agine
                    else if (BRIRARIAMessageBoxYesNo.Show(MainResource.ConnectionFailedDoYouWantTryAgain,
                                    string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        ViewCurrentDevice();

                        if (_device.ConnectToSensor(true))// Connect To Sensor
                        {
                            AddDownloadTemplateProgress();

                            AddFingerprintsToClock(clock);

                            _device.DisconnectFromSensor();
                        }
                        else
                            BRIRARIAMessageBoxOk.Show(MainResource.Clock + ":" + _clock.Name + " - " + MainResource.ConnectToSensorFailed,
                                 string.Empty, MessageBoxButtons.OK);
                    }
                    else
                        BRIRARIAMessageBoxOk.Show(MainResource.Clock + ":" + _clock.Name + " - " + MainResource.ConnectToSensorFailed,
                                 string.Empty, MessageBoxButtons.OK);

                    // Detaches the handler and hides the progress widgets after each clock, so the
                    // next clock starts with a hidden bar.
                    Program.FingerRepository.ProgressChanged -= _downloadTemplateProgressChangedEventHandler;
                    toolStripProgressBar1.Visible = false;
                    toolStripStatusLabel1.Visible = false;
                }

                // The handler is detached once more after the loop. The selection buttons and
                // Transfer stay disabled, so only Close is usable afterwards.
                Program.FingerRepository.ProgressChanged -= _downloadTemplateProgressChangedEventHandler;
                toolStripProgressBar1.Visible = false;
                toolStripStatusLabel1.Visible = false;
                toolStripStatusLabel2.Text = MainResource.EndOfOperationYouCanCloseWindow;
                CloseButton.Enabled = true;
                StopButton.Enabled = false;
            }
            else
            {
                // Reached when the user declines. StopButton is not covered by EnableComponents,
                // so it is set here separately.
                StopButton.Enabled = false;
                EnableComponents(true);
            }
        }

        /// <summary>
        /// Enable or Disable Clock setting components
        /// </summary>
        /// <param name="p"></param>
        private void EnableComponents(bool p)
        {
            // Toggles the five action buttons together. StopButton is left out, and
            // TransferButtonClick manages it itself.
            CloseButton.Enabled = p;
            TransferButton.Enabled = p;
            SelectAllButton.Enabled = p;
            SelectClockButton.Enabled = p;
            DeleteClockButton.Enabled = p;
        }

        /// <summary>
        /// Depends on _clock being set, and shows "Clock:&lt;name&gt; - loading settings" while the
        /// connection is attempted.
        /// </summary>
        private void ViewCurrentDevice()
        {
            toolStripStatusLabel2.Visible = true;
            Application.DoEvents();
            toolStripStatusLabel2.Text = string.Format("{0}:{1} - {2}", MainResource.Clock, _clock.Name,
                                                       MainResource.SystemLoadingSettingPleaseWait);
        }

        /// <summary>
        /// Setting display bar at down of form
        /// </summary>
        private void AddDownloadTemplateProgress()
        {
            // Clears the loading message so that progress updates replace it, then subscribes the
            // handler to repository progress.
            toolStripStatusLabel2.Text = string.Empty;
            toolStripStatusLabel2.Visible = false;
            Application.DoEvents();
            Program.FingerRepository.ProgressChanged += _downloadTemplateProgressChangedEventHandler;
            Application.DoEvents();
        }

        /// <summary>
        /// Create a device to connect to clock
        /// </summary>
        /// <param name="clock"></param>
        private void CreateDevice(ClockSetting clock)
        {
            _device = null;
            // FVP6000 maps to the FVP6000 protocol, and any other fingerprint type falls through
            // to FVP9000.
            var fingerPrintType = clock.FingerprintType1 == FingerprintType.FVP6000
                                      ? BrirariaClocks.ProtocolType.FVP6000
                                      : BrirariaClocks.ProtocolType.FVP9000;

            // Only TcpIp, RS232 and Modem build a device. Any other connection type leaves _device
            // null, and the transfer loop then skips the clock.
            switch (clock.ConnectionType)
            {
                case ConnectionType.TcpIp:
                    {
                        // TCP/IP connection using the clock's address, port, timing and protection
                        // settings. The network module type is fixed at BRD_BASE2, and an empty
                        // string is passed before the Tibbo password.
                        _device = new Clock(ConnectionFactory.CreateTCPIPConnection(clock.Ip, clock.IpPort, clock.WaitBeforeRead,
                                                                                    clock.ReadTimeout,
                        //Does a clock use tibbo network module?
                                                                                    clock.WriteTimeout, clock.IsProtected, string.Empty,
                                                                                    clock.TibboPassword,
                        //What is the type of tibbo network module (BRD_BASE2 v.s TTP224v1)?
                                                                                    NetworkModuleType.BRD_BASE2),
                                            clock.ProtocolType1,
                                            clock.TrtAddress,
                        //Which fingerprint reader type is connected to the clock (FVP9000 v.s FVP6000 )        
                                            fingerPrintType)
                                        {
                                            //Does system change default baud rate for high speed data transmition when loadig data from clock?
                                            ClockSensor265AutoBaudRate = clock.ChangeBaudrate
                                        };

                        break;

                    }
                case ConnectionType.RS232:
                    {
                        // Serial connection on the clock's COM port and baud rate, with no parity.
                        _device = new Clock(ConnectionFactory.CreateSerialConnection(clock.ComPort, clock.BaudRate, Parity.None),
                                            clock.ProtocolType1,
                                            clock.TrtAddress,
                        //Which fingerprint reader type is connected to the clock (FVP9000 v.s FVP6000 )        
                                            fingerPrintType)
                                        {
                                            //Does system change default baud rate for high speed data transmition when loadig data from clock?
                                            ClockSensor265AutoBaudRate = clock.ChangeBaudrate
                                        };
                        break;
                    }
                case ConnectionType.Modem:
                    {
                        // The user must confirm before dialing. Answering No shows
                        // ClockCanNotConnect and leaves _device null.
                        if (BRIRARIAMessageBoxYesNo.Show(MainResource.DialingForConnectToClock, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            _device = new Clock(ConnectionFactory.CreateModemConnection(clock.ComPort, clock.BaudRate, Parity.None,
                                                                                        clock.Tel, clock.IsTone),
                                                clock.ProtocolType1,
                                                clock.TrtAddress,
                                fingerPrintType);// FVP9000 or FVP6000
                            var connectToModem = new ConnectToModemForm
                                                     {
                                                         Clock = clock,
                                                         Device = _device
                                                     };
                            // Modal, so the loop waits until the modem dialog closes.
                            // ClockSensor265AutoBaudRate is assigned afterwards, whereas the other
                            // cases set it in the object initializer.
                            connectToModem.ShowDialog();
                            _device.ClockSensor265AutoBaudRate = clock.ChangeBaudrate;
                        }
                        else
                            BRIRARIAMessageBoxOk.Show(MainResource.ClockCanNotConnect, MainResource.Alert, MessageBoxButtons.OK);
                        break;
                    }
            }
        }

        /// <summary>
        /// Add Fingerprints finger print that selected to clock
        /// </summary>
        /// <param name="clock"></param>
        private void AddFingerprintsToClock(ClockSetting clock)
        {
            // Any exception, from recording or from sending, is shown as a message and swallowed.
            // Fingerprints after the failing one are not recorded, and the caller still
            // disconnects and continues with the next clock.
            try
            {
                //Fill new fingerprint templates in clock table
                foreach (FingerPrintEntity item in _fingerprintsList)
                {
                    // Each fingerprint is first recorded against this clock in the repository. The
                    // following call then sends the new templates to the clock through _device.
                    Program.FingerRepository.AddFingerprint(clock, item);
                }

                //Send new fingerprint templates to clock
                Program.FingerRepository.AddNewFingerprintsToClock(clock, _device);
            }
            catch (Exception err)
            {
                BRIRARIAMessageBoxOk.Show(err.Message, string.Empty, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// set a progress bar  at down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FingerRepositoryDownloadTemplateProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on each repository progress report. The repeated DoEvents calls let the status
            // strip repaint during the long send.
            toolStripProgressBar1.Visible = true;
            toolStripStatusLabel1.Visible = true;
            toolStripStatusLabel2.Visible = true;
            Application.DoEvents();
            // The percentage is copied straight to the bar and the label. For example, a report of
            // 40 shows "40%".
            toolStripProgressBar1.Value = e.ProgressPercentage;
            Application.DoEvents();
            toolStripStatusLabel1.Text = string.Format("{0}%", e.ProgressPercentage);
            Application.DoEvents();
            // The transfer text changes only when UserState is a fingerprint entity. Other reports
            // update just the bar and the percentage.
            if (e.UserState is FingerPrintEntity)
                toolStripStatusLabel2.Text = string.Format("{0}:{1} - {2}", MainResource.Clock, _clock.Name,
                                                           MainResource.TemplatesAreBeingTransferedToSensors);
            Application.DoEvents();
        }

        private void DeleteClockButtonClick(object sender, EventArgs e)
        {
            // Removes the highlighted destination rows. Transfer is turned off only when the
            // viewer's DataSource is null afterwards.
            DestinationclockSettingCollectionViewer.RemoveSelectedItems();
            DestinationclockSettingCollectionViewer.Refresh();
            if (DestinationclockSettingCollectionViewer.DataSource == null)
                TransferButton.Enabled = false;
        }

        private void StopButtonClick(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Only sets the repository's cancel flag. Whether a running send stops depends on the
            // repository checking this flag.
            Program.FingerRepository.IsCancelProccess = true;
            Application.DoEvents();
        }

        private void CloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void SendToAllClocksFormLeave(object sender, EventArgs e)
        {
            // Disposes the context created in the constructor when the form's Leave event is
            // raised.
            _fingerInternalModel.Dispose();
        }
    }
}
