/*
 * Wraps a Clock connection behind one API for device types such as ST_PRO, ST_PROR2, ST_Shine and
 * ST_Vision. Each call picks, by _clockType and the sensor protocol, between the clock's own
 * commands and commands sent to its Sensor. Constructors fix the device type and protocol and
 * forward sensor notifications outward. Connect and disconnect methods move an ST_Shine between
 * clock control and sensor mode through GoToConnectToSensorModeStShine, which many ST_Shine
 * operations call first. Enroll, Verify and Identify leave their outcome in _sensorRecord and set
 * IsOperationCompleted, either directly or from async completion handlers on ST_Vision;
 * two-template enrollment keeps its progress in private fields between EnrollByTemplate calls,
 * reset by InitialTwoTemplateEnrollFlags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.DeviceException;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BrirariaClocks;
using ProtocolType = BrirariaClocks.ProtocolType;

namespace BRIRARIA.FingerDataAccess
{

    public class ClockDevice : IDisposable
    {
        /// <summary>
        /// Set once in a constructor and read by nearly every method to choose a code path. The
        /// first constructor fixes it to ST_PRO; the others take it from the caller.
        /// </summary>
        private readonly ClockDeviceType _clockType;
        /// <summary>
        /// Owned by this instance: created in the constructor and disposed in Dispose. Its Sensor
        /// property is the channel for sensor-level commands, while methods named *StShine or
        /// *StVision go through the clock itself.
        /// </summary>
        private readonly Clock _clock;
        /// <summary>
        /// Raised by SendNotification each time the clock's Sensor raises its own notification
        /// event, with a null sender.
        /// </summary>
        public EventHandler<SendNotificationEventHandlerEventArgs> SendNotificationEventHandler { get; set; }
        /// <summary>
        /// Result of the last Enroll, Verify or Identify. Verify and Identify set it to null when
        /// they start, so it can still be null after they finish if no attempt returned a record.
        /// </summary>
        private SensorRecord _sensorRecord;
        /// <summary>
        /// Fixed by the constructor. Together with _clockType it decides which ST_Shine branch
        /// runs: ZK and Silk sensors are mostly driven through Sensor calls, while
        /// BrirariaAxOptical on ST_Shine mostly uses the clock's *StShine commands.
        /// </summary>
        private ProtocolType _sensorProtocolType;
        /// <summary>
        /// Cache for the firmware string. FirmWareVersion fills it, and the ST_Vision template
        /// readers parse two characters from it.
        /// </summary>
        private string _clockFirmwareVersion;
        public ClockDeviceType ClockType { get { return _clockType; } }

        public ProtocolType SensorProtocolType { get { return _sensorProtocolType; } }
        public SensorRecord SensorRecrd { get { return _sensorRecord; } }
        public ScanState ScanState { get; private set; }
        /// <summary>
        /// Updated only by GetClockRotateImageMode; until that runs it holds the enum's default
        /// value.
        /// </summary>
        private RotateImageMode _rotateImageMode;
        public RotateImageMode RotateImageMode { get { return _rotateImageMode; } }

        public string FirmWareVersion
        {
            // For every type except ST_Shine the version is fetched from the clock on each read
            // and stored in the cache. For ST_Shine no request is sent, and the cached field,
            // which only this getter fills, stays null.
            get
            {
                if (_clockType != ClockDeviceType.ST_Shine)
                {
                    _clockFirmwareVersion = _clock.GetFirmwareVersion();
                }
                return _clockFirmwareVersion;
            }
        }
        public Clock Clock { get { return _clock; } }
        /// <summary>
        /// Read from the clock on each access. Disconnect and the ZK Verify and Identify loops use
        /// it as their attempt limit, so a value of 0 makes those loops do nothing.
        /// </summary>
        public int RetryCount { get { return _clock.RetryCount; } }
        /// <summary>
        /// Completion flag for Enroll, Verify and Identify. Synchronous paths set it before
        /// returning. On ST_Vision it stays false until a completion handler runs, and
        /// CancelOperation resets it to false.
        /// </summary>
        public bool IsOperationCompleted { get; set; }

        /// <summary>
        /// Builds an ST_PRO device; changeBaudRate is passed to the clock's
        /// ClockSensor265AutoBaudRate setting. The notification hook is attached here, so sensor
        /// messages reach SendNotificationEventHandler from the start.
        /// </summary>
        public ClockDevice(Connection connection, ProtocolType protocolType, int trtNumber, ProtocolType sensorProtocolType, bool changeBaudRate)
        {
            _clockType = ClockDeviceType.ST_PRO;
            _clock = new Clock(connection, protocolType, trtNumber, sensorProtocolType);
            _clock.ClockSensor265AutoBaudRate = changeBaudRate;
            _clock.Sensor.SendNotificationEventHandler += SendNotification;
            _sensorProtocolType = sensorProtocolType;
        }

        /// <summary>
        /// Builds a device of the given type with a BrirariaAxOptical sensor. It uses the Clock
        /// overload that also takes EncryptionMode.ClearData.
        /// </summary>
        public ClockDevice(Connection connection, ClockDeviceType clockType)
        {
            _clockType = clockType;
            _clock = new Clock(connection, ProtocolType.BrirariaBioUpSensBioUsb, 1, 1, EncryptionMode.ClearData, ProtocolType.BrirariaAxOptical);
            _sensorProtocolType = ProtocolType.BrirariaAxOptical;
            _clock.Sensor.SendNotificationEventHandler += SendNotification;
        }
        /// <summary>
        /// Like the previous constructor, except that fingerPrintType picks the sensor protocol.
        /// The ZK path uses the shorter Clock overload, which takes no encryption mode.
        /// </summary>
        public ClockDevice(Connection connection, ClockDeviceType clockType, int fingerPrintType)
        {
            _clockType = clockType;
            // A fingerprint type of 2 selects the ZK protocol. Any other value gives BrirariaAxOptical.
            if (fingerPrintType == 2)
            {
                _clock = new Clock(connection, ProtocolType.BrirariaBioUpSensBioUsb, 1, ProtocolType.BrirariaAxZKOptical);
                _sensorProtocolType = ProtocolType.BrirariaAxZKOptical;
            }
            else
            {
                _clock = new Clock(connection, ProtocolType.BrirariaBioUpSensBioUsb, 1, 1, EncryptionMode.ClearData, ProtocolType.BrirariaAxOptical);
                _sensorProtocolType = ProtocolType.BrirariaAxOptical;
            }

            _clock.Sensor.SendNotificationEventHandler += SendNotification;
        }

        /// <summary>
        /// Like the three-argument constructor but with a TRT number chosen by the caller, and all
        /// three paths use the Clock overload without an encryption mode. For example,
        /// fingerPrintType 3 gives BrirariaAxOpticalSilk and 0 or 1 gives BrirariaAxOptical.
        /// </summary>
        public ClockDevice(Connection connection, ClockDeviceType clockType, int fingerPrintType, int trtNumber)
        {
            _clockType = clockType;

            // A fingerprint type of 2 selects ZK and 3 selects Silk. Anything else gives
            // BrirariaAxOptical.
            if (fingerPrintType == 2)
            {
                _clock = new Clock(connection, ProtocolType.BrirariaBioUpSensBioUsb, trtNumber, ProtocolType.BrirariaAxZKOptical);
                _sensorProtocolType = ProtocolType.BrirariaAxZKOptical;
            }
            else if(fingerPrintType == 3)
            {
                _clock = new Clock(connection, ProtocolType.BrirariaBioUpSensBioUsb, trtNumber, ProtocolType.BrirariaAxOpticalSilk);
                _sensorProtocolType = ProtocolType.BrirariaAxOpticalSilk;
            }
            else
            {
                _clock = new Clock(connection, ProtocolType.BrirariaBioUpSensBioUsb, trtNumber, ProtocolType.BrirariaAxOptical);
                _sensorProtocolType = ProtocolType.BrirariaAxOptical;
            }
            _clock.Sensor.SendNotificationEventHandler += SendNotification;
        }

        /// <summary>
        /// Before the test, an ST_Vision releases PC control (failures ignored) and an ST_Shine is
        /// switched out of sensor mode, so the clock itself answers. The result comes only from
        /// _clock.TestConnection.
        /// </summary>
        public bool TestConnection()
        {
            if (_clockType == ClockDeviceType.ST_Vision)
            {
                try
                {
                    _clock.WaitForPcControl(false);
                }
                catch (Exception)
                {
                }
            }
            else if (_clockType == ClockDeviceType.ST_Shine)
            {
                GoToConnectToSensorModeStShine(false);
            }
            return _clock.TestConnection(true, true, false);
        }

        /// <summary>
        /// Switches an ST_Shine into sensor mode (true) or back to clock control (false) and
        /// returns whether the switch reported success. tryCount starts at 1 against a limit of 2,
        /// so the body runs once: a caught failure increments it and the loop exits with false.
        /// Socket timeouts, refused connections, unavailable addresses and unknown hosts return
        /// false with no recovery. The missing-adapter exception is rethrown. Other errors run a
        /// recovery block, which may still return true, then reconnect and return false.
        /// </summary>
        public bool GoToConnectToSensorModeStShine(bool goToSensorMode)
        {
            int tryCount = 1;
            while (tryCount < 2)
            {
                try
                {
                    // Entering sensor mode starts with a pre-step. ZK and Silk sensors get
                    // WaitForPcControlStShineWithoutOpenSession and other sensors get the clock's
                    // switch with false. Then, after 250 ms, the power-adapter state is read.
                    if (goToSensorMode)
                    {
                        bool hasElecticity = true;
                        try
                        {
                            if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical || SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
                            {
                                Clock.WaitForPcControlStShineWithoutOpenSession();
                            }
                            else
                            {
                                Clock.GoToConnectToSensorModeStShine(false);
                            }
                            Thread.Sleep(250);
                            hasElecticity = Clock.IsElectricityAdapterConnected();
                        }
                        catch (SocketException socketException)
                        {
                            if (socketException.SocketErrorCode == SocketError.TimedOut
                                || socketException.SocketErrorCode == SocketError.ConnectionRefused
                                || socketException.SocketErrorCode == SocketError.AddressNotAvailable
                                || socketException.SocketErrorCode == SocketError.HostNotFound)
                            {
                                throw socketException;
                            }
                        }
                        catch (Exception e)
                        {
                            if (e.Message.ToLower() == "No such host is known")
                            {
                                return true;
                            }
                        }
                        // hasElecticity is false only when the adapter query answered false. The
                        // exception thrown here is passed on by the matching catch below and is
                        // not retried.
                        if (!hasElecticity)
                        {
                            throw new ElectricityAdapterIsNotConnectedException();
                        }
                    }
                    // The switch itself. ZK and Silk sensors use WaitForPcControlStShine with an
                    // open session when entering sensor mode and the session-less call when
                    // leaving. The leaving call's result is not checked, so leaving returns true
                    // unless it throws. AxOptical passes the flag to the clock's own switch
                    // command.
                    bool sensorResult = true;
                    if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        if (goToSensorMode)
                        {
                            sensorResult = Clock.WaitForPcControlStShine(goToSensorMode, true, true);
                        }
                        else
                        {
                            Clock.WaitForPcControlStShineWithoutOpenSession();
                        }
                    }
                    else if (SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
                    {
                        if (goToSensorMode)
                        {
                            sensorResult = Clock.WaitForPcControlStShine(goToSensorMode, true, true);
                        }
                        else
                        {
                            Clock.WaitForPcControlStShineWithoutOpenSession();
                        }
                    }
                    else
                    {
                        sensorResult = Clock.GoToConnectToSensorModeStShine(goToSensorMode);
                    }
                    return sensorResult;
                }
                catch (ElectricityAdapterIsNotConnectedException)
                {
                    throw;
                }
                catch (SocketException socketException)
                {
                    if (socketException.SocketErrorCode == SocketError.TimedOut
                                || socketException.SocketErrorCode == SocketError.ConnectionRefused
                                || socketException.SocketErrorCode == SocketError.AddressNotAvailable
                                || socketException.SocketErrorCode == SocketError.HostNotFound)
                    {
                        return false;
                    }
                    tryCount++;
                    continue;
                }
                catch (Exception e)
                {
                    // Recovery. When entering sensor mode, a GetDateTime that answers counts as
                    // success and returns true at once. On ST_Shine,
                    // SwitchFPMBetweenMainboardAndPC(false) is then sent. Errors inside this block
                    // are ignored.
                    tryCount++;
                    try
                    {
                        if (e.Message.ToLower() != "No such host is known")
                        {
                            if (goToSensorMode)
                            {
                                try
                                {
                                    Clock.Sensor.GetDateTime();
                                    return true;
                                }
                                catch
                                {
                                }
                            }
                            if (_clockType == ClockDeviceType.ST_Shine)
                            {
                                try
                                {
                                    Clock.SwitchFPMBetweenMainboardAndPC(false);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // The connection is reset with a 150 ms pause, but it is not reopened when the
                    // message names an unknown host. The following continue rechecks the loop
                    // bound, which the earlier increment has already reached, so the method
                    // returns false.
                    Clock.Disconnect();
                    Thread.Sleep(150);
                    if (!e.Message.Contains("No such host is known"))
                    {
                        Clock.Connect();
                    }
                    continue;
                }
            }
            return false;
        }

        /// <summary>
        /// Session-based form of the sensor-mode switch for ST_Shine. It uses the
        /// WaitForPcControlStShine calls for every protocol and does not inspect socket error
        /// codes. Unlike GoToConnectToSensorModeStShine it makes two attempts (tryCount from 0 up
        /// to 2), with a disconnect, a 150 ms pause and a reconnect between them.
        /// </summary>
        public bool SwitchPcOrFpmStShine(bool goToSensorMode)
        {
            int tryCount = 0;
            while (tryCount < 2)
            {
                try
                {
                    if (goToSensorMode)
                    {
                        // Failures of this pre-step are ignored; only an explicit false from the
                        // adapter query stops the switch.
                        bool hasElecticity = true;
                        try
                        {
                            Clock.WaitForPcControlStShineWithoutOpenSession();
                            hasElecticity = Clock.IsElectricityAdapterConnected();
                        }
                        catch (Exception)
                        {
                        }
                        if (!hasElecticity)
                        {
                            throw new ElectricityAdapterIsNotConnectedException();
                        }
                    }
                    bool sensorResult = true;
                    if (goToSensorMode)
                    {
                        sensorResult = Clock.WaitForPcControlStShine(goToSensorMode, true, true);
                    }
                    else
                    {
                        Clock.WaitForPcControlStShineWithoutOpenSession();
                    }
                    // Leaving sensor mode returns true once the session-less call comes back
                    // without throwing.
                    return sensorResult;
                }
                catch (ElectricityAdapterIsNotConnectedException)
                {
                    throw;
                }
                catch (Exception)
                {
                    tryCount++;
                    Clock.Disconnect();
                    Thread.Sleep(150);
                    Clock.Connect();
                    continue;
                }
            }
            // Reached only after two failed attempts.
            return false;
        }
        /// <summary>
        /// Opens sensor access in the way each device type needs and returns whether it worked.
        /// </summary>
        public bool ConnectAndPrepareClock()
        {
            switch (_clockType)
            {
                // ST_PRO and ST_PROR2 first try ConnectToSensor with its defaults. If that returns
                // false or throws, they try once more with true, and an exception on that second
                // try returns false.
                case ClockDeviceType.ST_PRO:
                case ClockDeviceType.ST_PROR2:
                    {
                        bool isConnected;
                        try
                        {
                            isConnected = _clock.ConnectToSensor();
                        }
                        catch (Exception)
                        {
                            isConnected = false;
                        }
                        if (!isConnected)
                        {
                            try
                            {
                                isConnected = _clock.ConnectToSensor(true);
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                        }
                        return isConnected;
                    }
                // ST_Shine throws when the power adapter is missing, then enters sensor mode. The
                // switch's own result is ignored, so this case returns true unless something
                // throws.
                case ClockDeviceType.ST_Shine:
                    if (!Clock.IsElectricityAdapterConnected())
                    {
                        throw new ElectricityAdapterIsNotConnectedException();
                    }
                    GoToConnectToSensorModeStShine(true);
                    return true;
                // Other types, such as ST_Vision, start sensor management on the clock and wait
                // 500 ms before returning its result.
                default:
                    {
                        var result = _clock.StartSensorManagement();
                        Thread.Sleep(500);
                        return result;
                    }
            }
        }
        /// <summary>
        /// The ST_Shine case above as a separate method. For any other type it returns false
        /// without contacting the device.
        /// </summary>
        public bool ConnectAndPrepareClockStShine()
        {
            if (ClockType != ClockDeviceType.ST_Shine)
            {
                return false;
            }
            if (!Clock.IsElectricityAdapterConnected())
            {
                throw new ElectricityAdapterIsNotConnectedException();
            }
            GoToConnectToSensorModeStShine(true);
            return true;
        }
        /// <summary>
        /// Ends the sensor session, and for some types the clock connection, using each type's own
        /// sequence. Most failures along the way are swallowed.
        /// </summary>
        public void Disconnect()
        {
            switch (_clockType)
            {
                // ST_PRO: cancel any running sensor operation, pause 1 s, and call
                // DisconnectFromSensor up to RetryCount times until one returns true. Then pause
                // again and close the clock connection. Any exception skips the remaining steps
                // after a 100 ms pause.
                case ClockDeviceType.ST_PRO:
                    {
                        try
                        {
                            _clock.CancelOperation();
                            Thread.Sleep(1000);
                            for (var i = 0; i < RetryCount; i++)
                            {
                                if (_clock.DisconnectFromSensor())
                                {
                                    break;
                                }
                            }
                            Thread.Sleep(1000);
                            _clock.Disconnect();
                        }
                        catch
                        {
                            Thread.Sleep(100);
                        }
                        break;
                    }
                // ST_PROR2 only leaves the sensor; the clock connection is not closed in this
                // case.
                case ClockDeviceType.ST_PROR2:
                    {
                        try
                        {
                            _clock.DisconnectFromSensor();
                        }
                        catch
                        {
                        }
                        break;
                    }
                case ClockDeviceType.ST_Shine:
                    // ZK and Silk sensors first get Sensor.Enable, then the device is switched out
                    // of sensor mode, and then the connection is closed.
                    if ((SensorProtocolType == ProtocolType.BrirariaAxZKOptical || SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk))
                    {
                        SensorRecord sensorResult = null;
                        try
                        {
                            sensorResult = Clock.Sensor.Enable();
                        }
                        catch (SocketException socketException)
                        {
                            if (socketException.SocketErrorCode == SocketError.TimedOut || socketException.SocketErrorCode == SocketError.AddressNotAvailable || socketException.SocketErrorCode == SocketError.HostNotFound)
                            {
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            for (var tryCount = 1; tryCount < 2; tryCount++)
                            {
                                try
                                {
                                    if (GoToConnectToSensorModeStShine(true))
                                    {
                                        for (var i = 0; i < 2; i++)
                                        {
                                            try
                                            {
                                                sensorResult = Clock.Sensor.Enable();
                                                if (sensorResult.ScanState == ScanState.Success || sensorResult.ScanState == ScanState.TimeOut)
                                                {
                                                    break;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        break;
                                    }
                                }
                                catch (SocketException)
                                {
                                    break;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        // Up to two attempts to return the device to clock control. Exceptions are
                        // ignored, and an attempt that returns false is repeated.
                        for (var tryCount = 0; tryCount < 2; tryCount++)
                        {
                            try
                            {
                                if (GoToConnectToSensorModeStShine(false))
                                {
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        GoToConnectToSensorModeStShine(false);
                    }
                    // Only the missing-adapter exception is caught here, and its message is shown
                    // in a message box; other exceptions from Disconnect propagate to the caller.
                    try
                    {
                        Clock.Disconnect();
                    }
                    catch (ElectricityAdapterIsNotConnectedException ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;
                // Other types stop sensor management, trying up to RetryCount times with a 500 ms
                // pause after each attempt, the successful one included.
                default:
                    for (int i = 0; i < RetryCount; i++)
                    {
                        try
                        {
                            if (_clock.StopSensorManagement())
                            {
                                Thread.Sleep(500);
                                break;
                            }
                        }
                        catch
                        {
                        }
                        Thread.Sleep(500);
                    }
                    break;
            }
        }

        /// <summary>
        /// Disconnect for ST_Shine only. Each loop has a bound of 1, so every step runs once and
        /// its exceptions are ignored. For ZK and Silk: enter sensor mode, Enable, then leave
        /// sensor mode. For AxOptical: just leave sensor mode. The final _clock.Disconnect is not
        /// guarded, so its exceptions reach the caller.
        /// </summary>
        public void DisconnectStShine()
        {
            if (ClockType != ClockDeviceType.ST_Shine)
            {
                return;
            }
            if ((SensorProtocolType == ProtocolType.BrirariaAxZKOptical || SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk))
            {
                for (int tryCount = 0; tryCount < 1; tryCount++)
                {
                    try
                    {
                        if (GoToConnectToSensorModeStShine(true))
                        {
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                for (int tryCount = 0; tryCount < 1; tryCount++)
                {
                    try
                    {
                        var sensorResult = Clock.Sensor.Enable();
                        if (sensorResult.ScanState == ScanState.Success || sensorResult.ScanState == ScanState.TimeOut)
                        {
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                for (int tryCount = 0; tryCount < 1; tryCount++)
                {
                    try
                    {
                        if (GoToConnectToSensorModeStShine(false))
                        {
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                for (int tryCount = 0; tryCount < 1; tryCount++)
                {
                    try
                    {
                        if (GoToConnectToSensorModeStShine(false))
                        {
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            _clock.Disconnect();
        }

        /// <summary>
        /// Cancels the current operation, returns the device to clock control by the protocol's own
        /// route, and closes the connection. Nothing is guarded, so any failure propagates and
        /// skips the later steps.
        /// </summary>
        public void DisconnectBeforeConnectStShine()
        {
            CancelOperation();
            if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical || SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
            {
                Clock.WaitForPcControlStShineWithoutOpenSession();
            }
            else
            {
                GoToConnectToSensorModeStShine(false);
            }
            Clock.Disconnect();
        }

        /// <summary>
        /// Picks the connect call per type. ST_Vision starts sensor management. ST_Shine runs
        /// TestConnection, which switches out of sensor mode rather than into it. Other types
        /// connect to the sensor with true.
        /// </summary>
        public bool TryConnectToSensor()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    return _clock.StartSensorManagement();
                case ClockDeviceType.ST_Shine:
                    return TestConnection();
                default:
                    return _clock.ConnectToSensor(true);
            }
        }

        /// <summary>
        /// Only ST_PRO opens the clock connection here; for every other type the call does nothing.
        /// </summary>
        public void ConnectToClock()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_PRO:
                    _clock.Connect();
                    break;
            }
        }

        /// <summary>
        /// ST_Vision reports success without sending anything. Other types set the mode on the
        /// sensor and save it through the clock, returning that result.
        /// </summary>
        public bool SetAndSaveEnrollMode(SensorEnrollMode enrollMode)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    return true;
                default:
                    return _clock.SetAndSaveSensorEnrollMode(enrollMode);
            }
        }

        /// <summary>
        /// Only ST_PRO and ST_PROR2 ask the device. The fixed strings for the others contain
        /// "st_shine" and "st_vision" once lowercased, which are the substrings
        /// ShouldTemplateRotate tests for.
        /// </summary>
        public string GetModel()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_PRO:
                case ClockDeviceType.ST_PROR2:
                    return _clock.GetModel();
                case ClockDeviceType.ST_Shine:
                    return "St_Shine";
                default:
                    return "ST_Vision";
            }
        }

        /// <summary>
        /// Only ST_PRO and ST_PROR2 ask the sensor. ST_Shine reports Silk for ZK and Silk sensors
        /// and TwoTemplate otherwise, and any other type reports TwoTemplate.
        /// </summary>
        public SensorEnrollMode GetClockEnrollMode()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_PRO:
                case ClockDeviceType.ST_PROR2:
                    return _clock.Sensor.GetEnrollMode();
                case ClockDeviceType.ST_Shine:
                    if (_sensorProtocolType == ProtocolType.BrirariaAxZKOptical || _sensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
                    {
                        return SensorEnrollMode.Silk;
                    }
                    return SensorEnrollMode.TwoTemplate;
                default:
                    return SensorEnrollMode.TwoTemplate;
            }
        }

        /// <summary>
        /// Refreshes and returns _rotateImageMode. ST_Vision and an AxOptical ST_Shine set it to
        /// Off. An ST_Shine with a ZK or Silk sensor leaves the previous value unchanged. Other
        /// types read it from the sensor.
        /// </summary>
        public RotateImageMode GetClockRotateImageMode()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    _rotateImageMode = RotateImageMode.Off;
                    break;
                case ClockDeviceType.ST_Shine:
                    if (SensorProtocolType == ProtocolType.BrirariaAxOptical)
                    {
                        _rotateImageMode = RotateImageMode.Off;
                    }
                    break;
                default:
                    _rotateImageMode = _clock.Sensor.GetRotateImageMode();
                    break;
            }
            return _rotateImageMode;
        }

        /// <summary>
        /// ST_Vision and ST_Shine are reported as Optical without asking the device; other types
        /// read the sensor's SensorType.
        /// </summary>
        public SensorType GetSensorType()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                case ClockDeviceType.ST_Shine:
                    return SensorType.Optical;
                default:
                    return _clock.Sensor.SensorType;
            }
        }

        /// <summary>
        /// ST_Vision and ST_Shine get an empty string without any device call.
        /// </summary>
        public string GetSensorVersion()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                case ClockDeviceType.ST_Shine:
                    return String.Empty;
                default:
                    return _clock.Sensor.SensorVersion;
            }
        }

        /// <summary>
        /// Maps the quality setting to the sensor's ImageFormat for types other than ST_Vision and
        /// ST_Shine, which are left alone. A quality outside High, Medium and Low leaves the
        /// current format unchanged.
        /// </summary>
        public void SetClockSensorImageFormat(ClockSetting.FingerprintQuality fingerQuality)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                case ClockDeviceType.ST_Shine:
                    break;
                default:
                    switch (fingerQuality)
                    {
                        case ClockSetting.FingerprintQuality.High:
                            _clock.Sensor.ImageFormat = ImageFormat.HighRes;
                            break;
                        case ClockSetting.FingerprintQuality.Medium:
                            _clock.Sensor.ImageFormat = ImageFormat.MediumRes;
                            break;
                        case ClockSetting.FingerprintQuality.Low:
                            _clock.Sensor.ImageFormat = ImageFormat.LowRes;
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Decides from text descriptions whether a template needs rotating. clockType must not be
        /// null because it is lowercased first. sensorType may be null, which returns false once
        /// the st_shine, st_vision and r2 tests have not decided. Tests run in order and the first
        /// match wins: st_shine and st_vision follow the mode (On gives true), r2 inverts it, and
        /// stmicrotouchchip or an st-pro clock with an optical sensor follow it. Matching is by
        /// substring, and the st-pro test needs the hyphen.
        /// </summary>
        public bool ShouldTemplateRotate(RotateImageMode rotateImageMode, string clockType, string sensorType)
        {
            if (clockType.ToLower().Contains("st_shine") || clockType.ToLower().Contains("st_vision"))
            {
                if (rotateImageMode == RotateImageMode.On)
                {
                    return true;
                }
                if (rotateImageMode == RotateImageMode.Off)
                {
                    return false;
                }
            }
            if (clockType.ToLower().Contains("r2"))
            {
                if (rotateImageMode == RotateImageMode.On)
                {
                    return false;
                }
                if (rotateImageMode == RotateImageMode.Off)
                {
                    return true;
                }
            }
            if (sensorType == null)
            {
                return false;
            }
            if (sensorType.ToLower().Contains("stmicrotouchchip"))
            {
                if (rotateImageMode == RotateImageMode.On)
                {
                    return true;
                }
                if (rotateImageMode == RotateImageMode.Off)
                {
                    return false;
                }
            }
            if (clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical"))
            {
                if (rotateImageMode == RotateImageMode.On)
                {
                    return true;
                }
                if (rotateImageMode == RotateImageMode.Off)
                {
                    return false;
                }
            }
            // Reached only with a mode other than On or Off, since the first test already settled
            // those for st_vision.
            if (clockType.ToLower().Equals("st_vision"))
            {
                return true;
            }
            // Fallback rules. A clockType "st-pro" with sensorType "capacitive" passes every
            // earlier test untouched: Off returns true from the final return and On returns false.
            // A clockType containing none of the keywords returns true for Off and false for On.
            if ((rotateImageMode == RotateImageMode.On && clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical")) || (rotateImageMode == RotateImageMode.Off && !clockType.ToLower().Contains("st-pro")))
            {
                return true;
            }
            return rotateImageMode == RotateImageMode.Off && clockType.ToLower().Contains("st-pro") && !sensorType.ToLower().Contains("optical");
        }



        /// <summary>
        /// ST_Vision derives the count as capacity minus free space; for example, a capacity of
        /// 1000 with 940 free gives 60.
        /// </summary>
        public int GetEnrolledFigerPrintTemplateCount()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    {
                        var allTemplates = _clock.ReadSensorCapacity();
                        var freeSpace = _clock.ReadSensorFreeCapacity();
                        return allTemplates - freeSpace;
                    }
                // ST_Shine with ZK or Silk asks the sensor. On failure it enters sensor mode and
                // asks once more, and if that also fails the outer catch returns 0. AxOptical
                // returns the second output of GetCountOfUsersAndTemplatesStShine. Any error in
                // this case gives 0 rather than an exception.
                case ClockDeviceType.ST_Shine:
                    try
                    {
                        if (SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk || SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                        {
                            try
                            {
                                return _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
                            }
                            catch
                            {
                                GoToConnectToSensorModeStShine(true);
                                return _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
                            }
                        }
                        int allUsers;
                        int allTemplates;
                        int templatesOfUser;
                        _clock.GetCountOfUsersAndTemplatesStShine(out allUsers, out allTemplates, out templatesOfUser);
                        return allTemplates;
                    }
                    catch (Exception)
                    {
                    }
                    return 0;
                // Other types ask the sensor and let exceptions propagate.
                default:
                    return _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
            }
        }
        /// <summary>
        /// ST_PRO and ST_PROR2 ask the sensor and return 0 on any error.
        /// </summary>
        public int GetAvailableFingerPrintTemplatesCount()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_PRO:
                case ClockDeviceType.ST_PROR2:
                    try
                    {
                        return _clock.Sensor.GetAvailableFingerprintTemplatesCount();
                    }
                    catch (Exception)
                    {
                        return 0;
                    }
                // ZK and Silk compute free slots as the sensor's available count minus its
                // enrolled count; for example, 500 and 120 give 380. AxOptical returns the third
                // output of GetCountOfUsersAndTemplatesStShine, where the enrolled-count method
                // above takes the second. Any error returns 0.
                case ClockDeviceType.ST_Shine:
                    try
                    {
                        if (SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk || SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                        {
                            return _clock.Sensor.GetAvailableFingerprintTemplatesCount() - _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
                        }
                        int allUsers;
                        int templatesOfUser;
                        int allTemplatesCount;
                        Clock.GetCountOfUsersAndTemplatesStShine(out allUsers, out templatesOfUser, out allTemplatesCount);
                        return allTemplatesCount;
                    }
                    catch (Exception)
                    {
                    }
                    return 0;
                // Other types, such as ST_Vision, read the clock's free sensor capacity without a
                // guard.
                default:
                    return _clock.ReadSensorFreeCapacity();
            }
        }


        /// <summary>
        /// Enrolls a user into sensor.
        /// </summary>
        public void Enroll(long perno, int fingerNo)
        {
            // The flag is cleared first. The ST_Vision path sets it again only when
            // EnrollCompleted runs, and the synchronous paths set it before returning.
            IsOperationCompleted = false;
            switch (_clockType)
            {
                // ST_Vision looks up the user and reads their record, then starts an asynchronous
                // enrollment. The handler is attached before the async call, so a completion
                // raised during the call is still handled. On any exception the handler is
                // detached, the flag is set to true and the exception is rethrown. Detaching a
                // handler that was never attached has no effect.
                case ClockDeviceType.ST_Vision:
                    try
                    {
                        var userId = _clock.GetUserList().FirstOrDefault(l => l.Equals(perno));
                        EmployeeRecord employee;
                        _clock.GetUserInfo(userId, out employee);
                        _clock.EnrollFingerprintCompleted += EnrollCompleted;
                        _clock.EnrollFingerprintAsync(perno, fingerNo);
                    }
                    catch (Exception)
                    {
                        _clock.EnrollFingerprintCompleted -= EnrollCompleted;
                        IsOperationCompleted = true;
                        throw;
                    }
                    break;
                // ST_Shine enrolls synchronously through the clock and builds _sensorRecord from
                // the boolean result: Success with the current time and the listed field values,
                // or FailureToMatch. AxOptical and Silk first require the power adapter.
                case ClockDeviceType.ST_Shine:
                    if (_sensorProtocolType == ProtocolType.BrirariaAxOptical)
                    {
                        if (!Clock.IsElectricityAdapterConnected())
                        {
                            throw new ElectricityAdapterIsNotConnectedException();
                        }
                        if (_clock.EnrollByScanStShine(perno))
                        {
                            _sensorRecord = new SensorRecord() { ID = perno, ScanState = ScanState.Success, DateTime = DateTime.Now, Quality = 0, Size = 0, Command = 0xeb };
                        }
                        else
                        {
                            _sensorRecord = new SensorRecord() { ID = perno, ScanState = ScanState.FailureToMatch };
                        }
                        IsOperationCompleted = true;
                        return;
                    }
                    // ZK first enters sensor mode, calls Enable, and returns to clock control
                    // before the clock-side enrollment. It does not check the power adapter.
                    if (_sensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        GoToConnectToSensorModeStShine(true);
                        _clock.Sensor.Enable();
                        GoToConnectToSensorModeStShine(false);
                        if (_clock.EnrollByScanStShine(perno))
                        {
                            _sensorRecord = new SensorRecord() { ID = perno, ScanState = ScanState.Success, DateTime = DateTime.Now, Quality = 0, Size = 0, Command = 0xeb };
                        }
                        else
                        {
                            _sensorRecord = new SensorRecord() { ID = perno, ScanState = ScanState.FailureToMatch };
                        }
                        IsOperationCompleted = true;
                        return;
                    }
                    if (_sensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
                    {
                        if (!Clock.IsElectricityAdapterConnected())
                        {
                            throw new ElectricityAdapterIsNotConnectedException();
                        }
                        if (_clock.EnrollByScanStShine(perno))
                        {
                            _sensorRecord = new SensorRecord() { ID = perno, ScanState = ScanState.Success, DateTime = DateTime.Now, Quality = 0, Size = 0, Command = 0xeb };
                        }
                        else
                        {
                            _sensorRecord = new SensorRecord() { ID = perno, ScanState = ScanState.FailureToMatch };
                        }
                        IsOperationCompleted = true;
                        return;
                    }
                    break;
                // Other types enroll on the sensor by scan. Convert.ToInt32 throws
                // OverflowException for a perno outside the int range, so the (int) cast on the
                // non-TwoTemplate path never truncates.
                default:
                    var customerId = Convert.ToInt32(perno);
                    // In TwoTemplate mode a user who already has 10 templates is not scanned;
                    // _sensorRecord reports FingerAlreadyEnrolled instead.
                    if (_clock.Sensor.GetEnrollMode() == SensorEnrollMode.TwoTemplate)
                    {
                        _sensorRecord = _clock.Sensor.GetUserTemplatesCount(customerId) != 10 ? _clock.Sensor.EnrollByScan(customerId, EnrollOptions.NewTemplateAndEmployee) : new SensorRecord() { ScanState = ScanState.FingerAlreadyEnrolled };
                    }
                    else
                    {
                        _sensorRecord = _clock.Sensor.EnrollByScan((int)perno, EnrollOptions.NewTemplateAndEmployee);
                    }
                    IsOperationCompleted = true;
                    break;
            }
        }
        /// <summary>
        /// Detaches itself first, so it runs once per enrollment. A cancelled enrollment sets the
        /// flag and returns without touching _sensorRecord, because the exception thrown for it is
        /// caught by the surrounding handler. Otherwise the event's scan state and quality become
        /// the new _sensorRecord, and only then is the flag set.
        /// </summary>
        private void EnrollCompleted(object sender, EnrollFingerprintEventArgs e)
        {
            _clock.EnrollFingerprintCompleted -= EnrollCompleted;
            try
            {
                if (e.Cancelled)
                {
                    IsOperationCompleted = true;
                    throw new DeviceOperationCancelledException();
                }
            }
            catch (Exception)
            {
                return;
            }
            _sensorRecord = new SensorRecord
            {
                ScanState = e.SensorResult.ScanState,
                Quality = e.SensorResult.Quality
            };
            IsOperationCompleted = true;
        }
        /// <summary>
        /// Same handling as EnrollCompleted but detaches itself. Cancellation sets the flag and
        /// leaves _sensorRecord as it was; otherwise scan state and quality are stored and the flag
        /// is set.
        /// </summary>
        private void ClockOnEnrollFingerprintCompleted(object sender, EnrollFingerprintEventArgs e)
        {
            _clock.EnrollFingerprintCompleted -= ClockOnEnrollFingerprintCompleted;
            try
            {
                if (e.Cancelled)
                {
                    IsOperationCompleted = true;
                    throw new DeviceOperationCancelledException();
                }
            }
            catch (Exception)
            {
                return;
            }
            _sensorRecord = new SensorRecord
            {
                ScanState = e.SensorResult.ScanState,
                Quality = e.SensorResult.Quality
            };
            IsOperationCompleted = true;
        }
        /// <summary>
        /// Progress handler. It replaces _sensorRecord with a new record that carries only the size
        /// reported so far, dropping any earlier fields.
        /// </summary>
        private void ClockOnEnrollFingerprintChangeProgress(object sender, EnrollFingerprintEventArgs e)
        {
            _sensorRecord = new SensorRecord
            {
                Size = 0
            };
            _sensorRecord.Size = e.SensorResult.Size;
        }
        /// <summary>
        /// Two-template enrollment state kept between EnrollByTemplate calls: the option the next
        /// template will use, the result of the last enroll, and the finger and person it belonged
        /// to.
        /// </summary>
        private EnrollOptions _flagEnrollOptionsForEnrollByTemplate;
        private ScanState _lastScanResultForTwoTemplate;
        private int _lastEnrolledFingerNumber;
        private int _lastEnrolledFingerIndex;
        private long _lastEnrolledPersonNumber;

        /// <summary>
        /// Resets that state so the next EnrollByTemplate starts a new user with
        /// NewUserWithTwoTemplates. Call it before each batch of templates.
        /// </summary>
        public void InitialTwoTemplateEnrollFlags()
        {
            _flagEnrollOptionsForEnrollByTemplate = EnrollOptions.NewUserWithTwoTemplates;
            _lastEnrolledFingerNumber = 0;
            _lastScanResultForTwoTemplate = ScanState.Success;
            _lastEnrolledFingerIndex = 0;
            _lastEnrolledPersonNumber = 0;
        }

        /// <summary>
        /// Sends a stored template to the device and returns its scan state. ST_Vision uses the
        /// clock's template command. ST_Shine with ZK or Silk enrolls on the sensor as NewUser.
        /// AxOptical ST_Shine maps the clock's OK to Success and any other result to Failure.
        /// cardNumer is cast to int on the sensor paths.
        /// </summary>
        public ScanState EnrollByTemplate(long cardNumer, int fingerNo, byte[] template, int templateNo, SensorEnrollMode enrollMode)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    {
                        ScanState scanStates;
                        _clock.AddTemplateStVision(cardNumer, fingerNo, templateNo, template, out scanStates);
                        return scanStates;
                    }
                case ClockDeviceType.ST_Shine:
                    if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical || SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
                    {
                        return _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewUser).ScanState;
                    }
                    if (_clock.EnrollUserByTemplateStShine(template, cardNumer, fingerNo) == HdlcResults.OK)
                    {
                        return ScanState.Success;
                    }
                    return ScanState.Failure;
                // Other types: a ZK sensor enrolls each template as NewUser. In TwoTemplate or
                // MultiTemplate mode, templates are taken in pairs for the same person and finger,
                // tracked by the fields above.
                default:
                    if (_sensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        return _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewUser).ScanState;
                    }
                    if (enrollMode == SensorEnrollMode.MultiTemplate || enrollMode == SensorEnrollMode.TwoTemplate)
                    {
                        // First template of a pair: enroll it as a new user with two templates and
                        // expect the second one next.
                        if (_flagEnrollOptionsForEnrollByTemplate == EnrollOptions.NewUserWithTwoTemplates)
                        {
                            _lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewUserWithTwoTemplates).ScanState;
                            _lastEnrolledFingerIndex = 0;
                            _flagEnrollOptionsForEnrollByTemplate = EnrollOptions.NewTemplateAndEmployee;
                        }
                        else if (_flagEnrollOptionsForEnrollByTemplate == EnrollOptions.NewTemplateAndEmployee)
                        {
                            if (_lastEnrolledPersonNumber == cardNumer && fingerNo == _lastEnrolledFingerNumber)
                            {
                                // If the first template failed, the second is not sent. The method
                                // returns the first template's failed state and still rearms for a
                                // new pair.
                                if (_lastScanResultForTwoTemplate == ScanState.Success)
                                {
                                    _lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewTemplateAndEmployee).ScanState;
                                    if (_lastScanResultForTwoTemplate != ScanState.Success)
                                    {
                                        Thread.Sleep(3 * 1000);
                                        _lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewTemplateAndEmployee).ScanState;
                                    }
                                    if (_lastScanResultForTwoTemplate != ScanState.Success)
                                    {
                                        Thread.Sleep(3 * 1000);
                                        _lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewTemplateAndEmployee).ScanState;
                                    }
                                }
                                
                                _flagEnrollOptionsForEnrollByTemplate = EnrollOptions.NewUserWithTwoTemplates;
                                _lastEnrolledFingerIndex++;
                            }
                            else
                            {
                                _lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewUserWithTwoTemplates).ScanState;
                                _flagEnrollOptionsForEnrollByTemplate = EnrollOptions.NewTemplateAndEmployee;
                                _lastEnrolledFingerIndex = 0;
                            }
                        }
                        // Recorded after every paired call, so the next call can tell whether it
                        // completes the pair.
                        _lastEnrolledFingerNumber = fingerNo;
                        _lastEnrolledPersonNumber = cardNumer;
                    }
                    else
                    {
                        // Other enroll modes send each template as its own new two-template user.
                        _lastScanResultForTwoTemplate = _clock.Sensor.EnrollByTemplate((int)cardNumer, template, EnrollOptions.NewUserWithTwoTemplates).ScanState;
                    }
                    // On the paired paths this is the state from the latest enroll call; when a
                    // second template was skipped, it is the first one's state.
                    return _lastScanResultForTwoTemplate;
            }
        }
        /// <summary>
        /// Returns false if Enable or Disable throws and true otherwise, without looking at what
        /// the sensor replied.
        /// </summary>
        public bool EnableDisableZkSensor(bool enable)
        {
            try
            {
                if (enable)
                {
                    _clock.Sensor.Enable();
                }
                else
                {
                    _clock.Sensor.Disable();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only ST_Vision can send a whole person item; other types get NotImplemented with no
        /// device traffic.
        /// </summary>
        public HdlcFullPersonItemResults AddFullPersonItem(SectionRecord section, EmployeeRecord employee, bool moveEmployeeImage, bool moveFingerprintImage)
        {
            if (_clockType != ClockDeviceType.ST_Vision)
            {
                return HdlcFullPersonItemResults.NotImplemented;
            }
            return _clock.AddFullPersonItem(section, employee, moveEmployeeImage, moveFingerprintImage);
        }

        /// <summary>
        /// Matches a finger against perno's templates. _sensorRecord is cleared first, so null
        /// afterwards means no attempt produced a record. ST_Vision runs asynchronously, and
        /// VerifyCompleted fills in the result.
        /// </summary>
        public void Verify(long perno)
        {
            _sensorRecord = null;
            IsOperationCompleted = false;
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    _clock.VerifyFingerprintCompleted += VerifyCompleted;
                    _clock.VerifyFingerprintAsync(perno);
                    break;
                // ST_Shine enters sensor mode first. AxOptical calls Enable and Verify once; if
                // that returns null, a loop waits 200 ms, verifies again and tests the connection
                // between tries. It stops when a record comes back or after Sensor.RetryCount
                // retries: with RetryCount 3 that is 4 Verify calls and 2 connection tests. The
                // exit test uses ==, so it expects a RetryCount of at least 1.
                case ClockDeviceType.ST_Shine:
                    {
                        GoToConnectToSensorModeStShine(true);
                        if (SensorProtocolType == ProtocolType.BrirariaAxOptical)
                        {
                            _clock.Sensor.Enable();
                            _sensorRecord = _clock.Sensor.Verify((int)perno);
                            if (_sensorRecord == null)
                            {
                                var tryCount = 0;
                                while (true)
                                {
                                    Thread.Sleep(200);
                                    _sensorRecord = _clock.Sensor.Verify((int)perno);
                                    if (_sensorRecord != null)
                                    {
                                        break;
                                    }
                                    tryCount++;
                                    if (tryCount == _clock.Sensor.RetryCount)
                                    {
                                        break;
                                    }
                                    _clock.Sensor.TestConnection(true);
                                }
                            }
                        }
                        else if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                        {
                            _clock.Sensor.Enable();
                            for (var i = 0; i < RetryCount; i++)
                            {
                                try
                                {
                                    _sensorRecord = _clock.Sensor.Verify((int)perno);
                                    if (_sensorRecord != null)
                                    {
                                        break;
                                    }
                                }
                                catch (Exception)
                                {
                                    Thread.Sleep(200);
                                }
                            }
                        }
                        IsOperationCompleted = true;
                        break;
                    }
                // Other types use the same retry loop as AxOptical but reconnect to the sensor
                // once before retrying. Every exception is swallowed and the flag is still set, so
                // a failure shows only as a null _sensorRecord.
                default:
                    try
                    {
                        _sensorRecord = _clock.Sensor.Verify((int)perno);
                        if (_sensorRecord == null)
                        {
                            var tryCount = 0;
                            _clock.ConnectToSensor(true);
                            while (true)
                            {
                                Thread.Sleep(200);
                                _sensorRecord = _clock.Sensor.Verify((int)perno);
                                if (_sensorRecord != null)
                                {
                                    break;
                                }
                                tryCount++;
                                if (tryCount == _clock.Sensor.RetryCount)
                                {
                                    break;
                                }
                                _clock.Sensor.TestConnection(true);
                            }
                        }
                    }
                    catch
                    {
                    }
                    IsOperationCompleted = true;
                    break;
            }
        }


        /// <summary>
        /// Detaches itself, stores the event's ScanState as the only field of a new _sensorRecord,
        /// then sets the flag.
        /// </summary>
        private void VerifyCompleted(object sender, VerifyFingerprintEventArgs e)
        {
            _clock.VerifyFingerprintCompleted -= VerifyCompleted;
            _sensorRecord = new SensorRecord
            {
                ScanState = e.SensorResult
            };
            IsOperationCompleted = true;
        }

        /// <summary>
        /// Finds which enrolled user a presented finger belongs to. Like Verify, it clears
        /// _sensorRecord and the flag first. ST_Vision runs asynchronously through
        /// IdentifyCompleted.
        /// </summary>
        public void Identify()
        {
            _sensorRecord = null;
            IsOperationCompleted = false;
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    _clock.IdentifyFingerprintCompleted += IdentifyCompleted;
                    _clock.IdentifyFingerprintAsync();
                    break;
                // ST_Shine calls the clock's switch directly, out of and then into sensor mode,
                // without the retry and recovery of GoToConnectToSensorModeStShine, then calls
                // Enable for every protocol. AxOptical then uses the same retry loop as Verify. ZK
                // makes RetryCount attempts with 200 ms waits after exceptions. Silk leaves
                // _sensorRecord null.
                case ClockDeviceType.ST_Shine:
                    _clock.GoToConnectToSensorModeStShine(false);
                    _clock.GoToConnectToSensorModeStShine(true);
                    _clock.Sensor.Enable();
                    if (SensorProtocolType == ProtocolType.BrirariaAxOptical)
                    {
                        _sensorRecord = _clock.Sensor.Identify();
                        if (_sensorRecord == null)
                        {
                            var tryCount = 0;
                            while (true)
                            {
                                Thread.Sleep(200);
                                _sensorRecord = _clock.Sensor.Identify();
                                if (_sensorRecord != null)
                                {
                                    break;
                                }
                                tryCount++;
                                if (tryCount == _clock.Sensor.RetryCount)
                                {
                                    break;
                                }
                                if (SensorProtocolType == ProtocolType.BrirariaAxOptical)
                                {
                                    _clock.Sensor.TestConnection(true);
                                }
                            }
                        }
                    }
                    else if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        for (var i = 0; i < RetryCount; i++)
                        {
                            try
                            {
                                _sensorRecord = _clock.Sensor.Identify();
                                if (_sensorRecord != null)
                                {
                                    break;
                                }
                            }
                            catch (Exception)
                            {
                                Thread.Sleep(200);
                            }
                        }
                    }
                    IsOperationCompleted = true;
                    break;
                // Other types use the same retry loop as Verify's default path, but without a
                // guard: an exception propagates and IsOperationCompleted stays false.
                default:
                    _sensorRecord = _clock.Sensor.Identify();
                    if (_sensorRecord == null)
                    {
                        var tryCount = 0;
                        _clock.ConnectToSensor(true);
                        while (true)
                        {
                            Thread.Sleep(200);
                            _sensorRecord = _clock.Sensor.Identify();
                            if (_sensorRecord != null)
                            {
                                break;
                            }
                            tryCount++;
                            if (tryCount == _clock.Sensor.RetryCount)
                            {
                                break;
                            }
                            _clock.Sensor.TestConnection(true);
                        }
                    }
                    IsOperationCompleted = true;
                    break;
            }
        }

        /// <summary>
        /// Detaches itself and stores the event's scan state and ID. Any exception here is
        /// swallowed, and because the flag is set last, it then stays false.
        /// </summary>
        private void IdentifyCompleted(object sender, IdentifyFingerprintEventArgs e)
        {
            try
            {
                _clock.IdentifyFingerprintCompleted -= IdentifyCompleted;
                _sensorRecord = new SensorRecord
                {
                    ScanState = e.SensorResult.ScanState,
                    ID = e.SensorResult.ID
                };
                IsOperationCompleted = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends a person's picture only when the clock reports none for that Perno. An existing
        /// picture returns true without being compared or replaced. PersonelImage must not be null,
        /// since MemoryStream rejects a null array.
        /// </summary>
        public bool AddUserPic(Person person)
        {
            MemoryStream pic = null;
            var hasPic = _clock.GetUserPicture(person.Perno, ref pic);
            if (hasPic)
            {
                return true;
            }
            var memoryStream = new MemoryStream(person.PersonelImage);
            return _clock.SendUserPicture(person.Perno, memoryStream);
        }

        /// <summary>
        /// Appends one line to ProcessLog.log in the current working directory. The file is opened
        /// or created, the position moved to its end, and the message written after a yyyy/MM/dd
        /// HH:mm:ss local-time prefix. The text is ASCII-encoded, so other characters become '?'.
        /// Every error, such as a locked file, is swallowed.
        /// </summary>
        public static void WriteLog(string message)
        {
            try
            {
                using (var stream = new FileStream("ProcessLog.log", FileMode.OpenOrCreate))
                {
                    stream.Seek(stream.Length, SeekOrigin.Begin);
                    message = $"{DateTime.Now:yyyy/MM/dd HH:mm:ss} {message}";
                    byte[] bytesToAdd = Encoding.ASCII.GetBytes(message);
                    stream.Write(bytesToAdd, 0, bytesToAdd.Count());
                    // The StreamWriter only adds the line break. Disposing it also closes the
                    // underlying stream, so the Close that follows has nothing left to do.
                    using (var writer = new StreamWriter(stream))
                    {
                        writer.WriteLine();
                    }
                    stream.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates or updates a person on an ST_Vision or ST_Shine clock; for any other type it
        /// does nothing. Clock errors are turned into DeviceUserException with messages built from
        /// resource strings.
        /// </summary>
        public void AddUser(Person person, bool moveEmployeeImage)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                case ClockDeviceType.ST_Shine:
                    {
                        // ST_Vision needs a section on the device. AddSection finds or creates it,
                        // and if that throws, the person's own SectionId is used. ST_Shine sends
                        // section 0.
                        int sectionId = 0;
                        try
                        {
                            if (_clockType == ClockDeviceType.ST_Vision)
                            {
                                sectionId = AddSection(person.Section);
                            }
                        }
                        catch (Exception)
                        {
                            sectionId = person.Section.SectionId;
                        }
                        // A positive sensor user ID takes priority over Perno; for example,
                        // SensorUserId 0 with Perno 1234 sends 1234.
                        var employee = new EmployeeRecord
                        {
                            EmployeeId = person.SensorUserId > 0 ? person.SensorUserId : person.Perno,
                            FirstName = person.FirstName,
                            LastName = person.LastName,
                            GetIoImage = person.GetIoImage,
                            IsIoAllowed = person.IsIoAllowed,
                            Manager = person.Manager,
                            ManagerPassword = person.ManagerPassword,
                            SectionId = sectionId,
                            CardId = person.CardNumber,
                            IsRelayAllowed = person.IsRelayAllowed
                        };
                        // Marks which fingers the person has. FingerNo 1 to 10 maps to slots 0 to
                        // 9, so FingerNo 3 sets slot 2; numbers outside that range are skipped.
                        if (person.FingerPrints != null)
                        {
                            foreach (var fingerPrint in person.FingerPrints)
                            {
                                if (fingerPrint.FingerNo < 1 || fingerPrint.FingerNo > 10)
                                {
                                    continue;
                                }
                                employee.Fingerprints[fingerPrint.FingerNo - 1] = true;
                            }
                        }
                        // Timeout is only a starting value; both types that reach this point
                        // overwrite it.
                        HdlcResults addUserResult = HdlcResults.Timeout;
                        if (_clockType == ClockDeviceType.ST_Vision)
                        {
                            addUserResult = _clock.AddUpdateUser(employee);
                        }
                        else if (_clockType == ClockDeviceType.ST_Shine)
                        {
                            addUserResult = _clock.AddUpdateUserStShine(employee);
                        }
                        switch (addUserResult)
                        {
                            // On ST_Vision the picture is sent when requested and present. If
                            // sending fails, the user just added is deleted again before the
                            // exception is thrown, so the clock is not left holding the person
                            // without their picture.
                            case HdlcResults.OK:
                                if (person.PersonelImage != null && person.PersonelImage.Length > 0 && moveEmployeeImage && _clockType == ClockDeviceType.ST_Vision)
                                {
                                    var imageStream = new MemoryStream(person.PersonelImage, 0, person.PersonelImage.Length, true, true);
                                    if (!_clock.SendUserPicture(person.Perno, imageStream))
                                    {
                                        _clock.DeleteUser(person.Perno);
                                        throw new DeviceUserException(MainResource.ErrorInAddingPersonelToDevice + Environment.NewLine + MainResource.ErrorInAddingPersonelImage);
                                    }
                                }
                                break;
                            case HdlcResults.CapacityExceed:
                                throw new DeviceUserException(MainResource.ErrorInAddingPersonelToDevice + MainResource.ManagerExceed);
                            default:
                                throw new DeviceUserException(MainResource.ErrorInAddingPersonelToDevice);
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// Returns the device ID of the section with the same name, compared ordinally and so
        /// case-sensitively, and creates one if none matches. A new section keeps its own SectionId
        /// unless that ID is taken, in which case it gets the largest existing ID plus one:
        /// existing IDs {1, 2, 5} give 6 for a requested 2 and 3 for a requested 3. With no
        /// sections, Max is never evaluated. A failed add throws DeviceSectionException.
        /// </summary>
        private int AddSection(Section section)
        {
            SectionRecord sect = null;
            var sectionList = _clock.GetSectionList();
            foreach (var s in sectionList)
            {
                _clock.GetSectionInfo(s, ref sect);
                if (string.CompareOrdinal(section.SectionName, sect.Name) == 0)
                {
                    return sect.Id;
                }
            }
            sect = new SectionRecord();
            sect.Id = sectionList.Any(s => s.Equals(section.SectionId)) ? sectionList.Max() + 1 : section.SectionId;
            sect.Name = section.SectionName;
            var res = _clock.AddUpdateSection(sect);
            if (res == HdlcResults.OK)
            {
                return sect.Id;
            }
            throw new DeviceSectionException();
        }

        /// <summary>
        /// One row of a device user listing: user, finger slot and number, and optionally the
        /// person and template. Because it is a struct, rows read from a List are copies.
        /// </summary>
        public struct SensorInfo
        {
            public long UserId;
            public int FingerIndex;
            Person _fingerPerson;
            /// <summary>
            /// Setting a non-null person also overwrites UserId with its Perno. In an object
            /// initializer, whichever of UserId and FingPerson is assigned later wins.
            /// </summary>
            public Person FingPerson
            {
                get { return _fingerPerson; }
                set
                {
                    _fingerPerson = value;
                    if (_fingerPerson != null)
                    {
                        UserId = value.Perno;
                    }
                }
            }
            public int FingerNo;
            public byte[] Template;
        }

        /// <summary>
        /// Lists every user on the device as SensorInfo rows and fills sensorFingerprints with
        /// matching SensorFingerprint rows. On ST_Vision and ST_Shine, users without templates get
        /// placeholder rows with FingerIndex and FingerNo -1. ST_Vision reads user records from the
        /// clock, ST_Shine merges clock users with the sensor's template list, and other types read
        /// the sensor list and look people up in fingerPrintModel.
        /// </summary>
        public List<SensorInfo> GetUserList(FingerPrintCodeFirstContext fingerPrintModel, out List<SensorFingerprint> sensorFingerprints)
        {
            var sensorInfos = new List<SensorInfo>();
            sensorFingerprints = new List<SensorFingerprint>();
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    try
                    {
                        // ST_Vision holds PC control for the whole read; the finally block
                        // releases it even when reading throws.
                        _clock.WaitForPcControl(true);
                        var userIds = _clock.GetUserList();
                        var currentUserIndex = 0;

                        // Section IDs are resolved once, so each person can be linked to a Section
                        // object. Sections whose info cannot be read are left out.
                        var sectionIdList = _clock.GetSectionList();
                        var sectionList = new List<Section>();
                        foreach (var sectionIdItem in sectionIdList)
                        {
                            SectionRecord section = null;
                            if (_clock.GetSectionInfo(sectionIdItem, ref section))
                            {
                                var secion = new Section { SectionId = section.Id, SectionName = section.Name };
                                sectionList.Add(secion);
                            }
                        }
                        bool isAnyEmployeeLeft = true;
                        List<EmployeeRecord> employeeRecList = new List<EmployeeRecord>();
                        // The worker fills employeeRecList while this thread reads it. The loop
                        // takes each record once by position, and a null record is skipped.
                        var bg = new BackgroundWorker();
                        bg.DoWork += delegate
                        {
                            try
                            {
                                _clock.GetAllUsersInfo(ref employeeRecList, 0L);
                            }
                            finally
                            {
                                isAnyEmployeeLeft = false;
                            }
                        };
                        bg.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                            isAnyEmployeeLeft = false;
                        };
                        // Starts the read on a background thread. Both the DoWork finally block
                        // and RunWorkerCompleted clear isAnyEmployeeLeft, so the flag drops even
                        // when the read throws.
                        bg.RunWorkerAsync();
                        // The loop keeps polling until the worker has finished and every record it
                        // read has been consumed.
                        while (isAnyEmployeeLeft || currentUserIndex < employeeRecList.Count)
                        {
                            // Takes the next record once the worker has appended it. While the
                            // list has not grown, the loop spins and checks again.
                            if (employeeRecList.Count >= 1 && employeeRecList.Count > currentUserIndex)
                            {
                                var employeeRec = employeeRecList[currentUserIndex];
                                if (employeeRec != null)
                                {
                                    var fingPerson = new Person
                                    {
                                        FirstName = employeeRec.FirstName,
                                        LastName = employeeRec.LastName,
                                        Perno = employeeRec.EmployeeId,
                                        GetIoImage = employeeRec.GetIoImage,
                                        IsIoAllowed = employeeRec.IsIoAllowed,
                                        Manager = employeeRec.Manager,
                                        ManagerPassword = employeeRec.ManagerPassword,
                                        CardNumber = string.IsNullOrEmpty(employeeRec.CardId.Trim()) ? "0" : employeeRec.CardId.Trim(),
                                    };
                                    int fingerCount = 0;
                                    var fpFingerprintCount = 0;
                                    // A section ID of 0 is treated as section 1 for the lookup; if
                                    // no section matches, Section stays null.
                                    if (employeeRec.SectionId == 0)
                                    {
                                        employeeRec.SectionId = 1;
                                    }
                                    fingPerson.Section = sectionList.FirstOrDefault(x=> x.SectionId == employeeRec.SectionId);
                                    // Each set finger flag adds two rows with the same FingerNo.
                                    // FingerIndex starts at fingerCount, which grows by one per
                                    // finger, so flags at slots 0 and 3 give (index 0, finger 1),
                                    // (1, 1), (1, 4) and (2, 4).
                                    for (int fingerIndex = 0; fingerIndex < employeeRec.Fingerprints.Length; fingerIndex++)
                                    {
                                        if (!employeeRec.Fingerprints[fingerIndex])
                                        {
                                            continue;
                                        }
                                        sensorInfos.Add(
                                            new SensorInfo
                                            {
                                                FingerIndex = fingerCount,
                                                FingPerson = fingPerson,
                                                UserId = employeeRec.EmployeeId,
                                                FingerNo = fingerIndex + 1
                                            });
                                        sensorInfos.Add(
                                            new SensorInfo
                                            {
                                                FingerIndex = fingerCount + 1,
                                                FingPerson = fingPerson,
                                                UserId = employeeRec.EmployeeId,
                                                FingerNo = fingerIndex + 1
                                            });
                                        fingerCount++;
                                        fpFingerprintCount += 2;
                                    }
                                    // A user without fingerprints still gets one row, unless their
                                    // employee ID is 0.
                                    if (fpFingerprintCount == 0 && employeeRec.EmployeeId != 0)
                                    {
                                        sensorInfos.Add(new SensorInfo { FingerIndex = -1, FingPerson = fingPerson, UserId = employeeRec.EmployeeId, FingerNo = -1 });
                                    }
                                    // One SensorFingerprint per employee, with FingerIndex one
                                    // below the finger count and FingerNo -1. currentUserIndex
                                    // advances after this entry is added, or straight away for a
                                    // null record.
                                    try
                                    {
                                        var sensorFingerprint = new SensorFingerprint
                                        {
                                            FingerIndex = fingerCount - 1,
                                            Person = fingPerson,
                                            PersonID = employeeRec.EmployeeId,
                                            FingerNo = -1,
                                            CardNum = fingPerson.CardNumber
                                        };
                                        sensorFingerprints.Add(sensorFingerprint);
                                        currentUserIndex++;
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                else
                                {
                                    currentUserIndex++;
                                }
                            }
                        }
                        // Returned from inside the try, so the finally block below still releases
                        // PC control.
                        return sensorInfos;
                    }
                    finally
                    {
                        _clock.WaitForPcControl(false);
                    }
                // ST_Shine with ZK or Silk first leaves sensor mode before reading the clock's
                // user list.
                case ClockDeviceType.ST_Shine:
                    {
                        var clockPeople = new List<Person>();
                        if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical || SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
                        {
                            GoToConnectToSensorModeStShine(false);
                        }
                        // Reads each clock user's record. Users whose info cannot be read, or
                        // whose read throws, are left out of clockPeople.
                        var clockUserIds = _clock.GetUserList();
                        var defaultSection = fingerPrintModel.Section.FirstOrDefault();
                        Dictionary<long, int> userTemplateCounts;
                        foreach (var clockUserId in clockUserIds)
                        {
                            try
                            {
                                EmployeeRecord employeeRec = null;
                                if (!_clock.GetUserInfoStShine(clockUserId, ref employeeRec))
                                {
                                    continue;
                                }
                                var fingPerson = new Person
                                {
                                    FirstName = employeeRec.FirstName,
                                    LastName = employeeRec.LastName,
                                    Perno = clockUserId,
                                    GetIoImage = employeeRec.GetIoImage,
                                    IsIoAllowed = employeeRec.IsIoAllowed,
                                    Manager = employeeRec.Manager,
                                    ManagerPassword = employeeRec.ManagerPassword,
                                    CardNumber = string.IsNullOrEmpty(employeeRec.CardId.Trim()) ? "0" : employeeRec.CardId.Trim()
                                };
                                // A missing section is set on employeeRec to the first database
                                // section, or to 1 when there is none.
                                if (employeeRec.SectionId == 0)
                                {
                                    if (defaultSection != null)
                                    {
                                        employeeRec.SectionId = defaultSection.SectionId;
                                    }
                                    else
                                    {
                                        employeeRec.SectionId = 1;
                                    }
                                }
                                clockPeople.Add(fingPerson);
                            }
                            catch
                            {
                            }
                        }
                        userTemplateCounts = new Dictionary<long, int>();
                        // ZK and Silk: enter sensor mode, trying once more if the first switch
                        // reports false, then prepare the sensor and wait 200 ms before reading
                        // its user list.
                        if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical || SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk)
                        {
                            if (!GoToConnectToSensorModeStShine(true))
                            {
                                GoToConnectToSensorModeStShine(true);
                            }
                            PrepareSensor();
                            Thread.Sleep(200);
                            var zkUserData = _clock.Sensor.GetUserIDList();
                            // Each sensor entry gives a user ID, a sub ID used as FingerIndex, and
                            // a list of template IDs used as FingerNo; a null list is read as the
                            // single template ID 0. Users found on the sensor but not on the clock
                            // get a blank Person with I/O allowed.
                            var sensorUserData = zkUserData.Select(sensorUser => new { Uid = sensorUser.UserId, Fidx = sensorUser.SubID, TemplateIds = sensorUser.SubIds }).ToList();
                            foreach (var userData in sensorUserData)
                            {
                                var fingPerson = clockPeople.FirstOrDefault(user => user.Perno == userData.Uid);
                                if (fingPerson == null)
                                {
                                    fingPerson = new Person { FirstName = "", LastName = "", Perno = userData.Uid, GetIoImage = true, IsIoAllowed = true };
                                }
                                var templateIds = userData.TemplateIds;
                                if (templateIds == null)
                                {
                                    templateIds = new List<int>();
                                    templateIds.Add(0);
                                }
                                foreach (var templateId in templateIds)
                                {
                                    sensorInfos.Add(new SensorInfo { FingerIndex = userData.Fidx, FingPerson = fingPerson, UserId = fingPerson.Perno, FingerNo = templateId });
                                    var sensorFingerprint = new SensorFingerprint
                                    {
                                        FingerIndex = userData.Fidx,
                                        Person = fingPerson,
                                        PersonID = fingPerson.Perno,
                                        FingerNo = templateId,
                                        CardNum = fingPerson.CardNumber,
                                        FingerprintType = SensorProtocolType == ProtocolType.BrirariaAxOpticalSilk ? FingerprintType.SilkId : FingerprintType.ZK
                                    };
                                    sensorFingerprints.Add(sensorFingerprint);
                                }
                                // Here userTemplateCounts only records which user IDs the sensor
                                // holds, with the first sub ID seen as the value, for the
                                // placeholder step at the end.
                                if (userTemplateCounts.All(user => user.Key != userData.Uid))
                                {
                                    userTemplateCounts.Add(Convert.ToInt64(userData.Uid), userData.Fidx);
                                }
                            }
                        }
                        else
                        {
                            // AxOptical: the clock supplies a map from user to template count.
                            // Each user gets one row per template, with FingerIndex 0 to count-1
                            // and FingerNo 0; for example, a count of 3 gives indexes 0, 1 and 2.
                            int usersCount;
                            int templatesCount;
                            int userTemplatesCount;
                            _clock.GetCountOfUsersAndTemplatesStShine(out usersCount, out templatesCount, out userTemplatesCount);
                            _clock.GetUserListAndUserTemplateCountStShine(out userTemplateCounts, userTemplatesCount);
                            foreach (var userData in userTemplateCounts)
                            {
                                var fingPerson = clockPeople.FirstOrDefault(user => user.Perno == userData.Key);
                                if (fingPerson == null)
                                {
                                    fingPerson = new Person { Perno = userData.Key, GetIoImage = true, IsIoAllowed = true };
                                }
                                for (var fingerIndex = 0; fingerIndex < userData.Value; fingerIndex++)
                                {
                                    sensorInfos.Add(new SensorInfo { FingerIndex = fingerIndex, FingPerson = fingPerson, UserId = fingPerson.Perno, FingerNo = 0 });
                                    var sensorFingerprint = new SensorFingerprint
                                    {
                                        FingerIndex = fingerIndex,
                                        Person = fingPerson,
                                        PersonID = fingPerson.Perno,
                                        FingerNo = 0,
                                        CardNum = fingPerson.CardNumber,
                                        FingerprintType = FingerprintType.Suprema
                                    };
                                    sensorFingerprints.Add(sensorFingerprint);
                                }
                            }
                        }
                        // Clock users with no sensor templates get a placeholder row with -1,
                        // typed Suprema whatever the protocol.
                        foreach (var person in clockPeople)
                        {
                            if (userTemplateCounts.All(user => user.Key != person.Perno))
                            {
                                sensorInfos.Add(new SensorInfo { FingerIndex = -1, FingPerson = person, UserId = person.Perno, FingerNo = -1 });
                                var sensorFingerprint = new SensorFingerprint
                                {
                                    FingerIndex = -1,
                                    Person = person,
                                    PersonID = person.Perno,
                                    FingerNo = -1,
                                    CardNum = person.CardNumber,
                                    FingerprintType = FingerprintType.Suprema
                                };
                                sensorFingerprints.Add(sensorFingerprint);
                            }
                        }
                        return sensorInfos;
                    }
                // Other types left-join sensor users to fingerPrintModel.People on Perno, so a
                // sensor ID with no matching person gets a null FingPerson. Each sensor entry
                // yields one row, with its SubID as FingerIndex and FingerNo 0. FingPerson is
                // assigned after UserId, so a matched person's Perno replaces UserId, and the join
                // makes the two equal.
                default:
                    var sensorUsers = _clock.Sensor.GetUserIDList();
                    FingLogger.Log(TraceEventType.Verbose, "Stporo Get User List");
                    var users =
                        (from sensorUser in sensorUsers
                         join person in fingerPrintModel.People on sensorUser.UserId equals person.Perno into personGroup
                         from fingPerson in personGroup.DefaultIfEmpty()
                         select new { UserId = sensorUser.UserId, SubId = sensorUser.SubID, fingPerson }).ToList();
                    FingLogger.Log(TraceEventType.Verbose, "Stporo Get User information");
                    foreach (var hash in users)
                    {
                        try
                        {
                            sensorInfos.Add(new SensorInfo
                            {
                                UserId = hash.UserId,
                                FingerIndex = hash.SubId,
                                FingPerson = hash.fingPerson
                            });
                            var sensorFingerprint = new SensorFingerprint
                            {
                                FingerIndex = hash.SubId,
                                Template = null,
                                Person = hash.fingPerson,
                                PersonID = hash.UserId,
                                FingerNo = 0,
                            };
                            sensorFingerprints.Add(sensorFingerprint);
                        }
                        catch (Exception exception)
                        {
                            FingLogger.Log(TraceEventType.Error, "Stporo Get User Pro exception:" + exception);
                        }
                        FingLogger.Log(TraceEventType.Verbose, "Stporo Get User Finish");
                    }
                    return sensorInfos;
            }
        }

        /// <summary>
        /// Returns one template by index. ST_Vision returns null. An AxOptical ST_Shine reads
        /// through the clock. Other setups read from the sensor, with both values cast to int.
        /// </summary>
        public byte[] GetUserTemplate(long personNo, long templateIndex)
        {
            if (_clockType == ClockDeviceType.ST_Vision)
            {
                return null;
            }
            if (ClockType == ClockDeviceType.ST_Shine && SensorProtocolType == ProtocolType.BrirariaAxOptical)
            {
                return _clock.GetTemplateStShine(personNo, (int) templateIndex);
            }
            return _clock.Sensor.GetUserTemplate((int)personNo, (int) templateIndex);
        }
        /// <summary>
        /// Convert.ToInt32 throws OverflowException for a personNo outside the int range rather
        /// than truncating it.
        /// </summary>
        public int GetUserTemplateCount(long personNo)
        {
            return _clock.Sensor.GetUserTemplatesCount(Convert.ToInt32(personNo));
        }

        /// <summary>
        /// Returns all templates of perno. ST_Vision first prepares the clock and loads the
        /// firmware version, then parses the characters at positions 4 and 5 as a number. A
        /// non-numeric pair parses as 0 and selects the older reading path, and a version string
        /// shorter than 6 characters makes Substring throw.
        /// </summary>
        public List<byte[]> GetUserTemplate(long perno)
        {
            if (_clockType == ClockDeviceType.ST_Vision)
            {
                var userTemplates = new List<byte[]>();
                ConnectAndPrepareClock();
                if (string.IsNullOrEmpty(_clockFirmwareVersion))
                {
                    _clockFirmwareVersion = FirmWareVersion;
                }
                int firmwareVersionNumber;
                int.TryParse(_clockFirmwareVersion.Substring(4, 2), out firmwareVersionNumber);
                // From 95 upward each call can return several templates, so only slots 0, 2, 4, 6
                // and 8 are asked; a parsed 96, for example, makes five calls. Below 95 each of
                // the 10 slots is read on its own. Slots that don't return OK are skipped.
                if (firmwareVersionNumber >= 95)
                {
                    for (var fingerIndex = 0; fingerIndex < 10; fingerIndex += 2)
                    {
                        int fingerNumber;
                        List<int> fingerQualities;
                        List<byte[]> fingerTemplates;
                        var result = _clock.GetTemplateStVision(perno, fingerIndex, out fingerNumber, out fingerTemplates, out fingerQualities);
                        if (result == HdlcResults.OK)
                        {
                            foreach (var fingerTemplate in fingerTemplates)
                            {
                                userTemplates.Add(fingerTemplate);
                            }
                        }
                    }
                    return userTemplates;
                }
                for (var fingerIndex = 0; fingerIndex < 10; fingerIndex++)
                {
                    int fingerNumber = 0;
                    int quality = 0;
                    byte[] fingerTemplate = null;
                    var result = _clock.GetTemplate(perno, fingerIndex, ref fingerNumber, ref fingerTemplate, ref quality);
                    if (result == HdlcResults.OK)
                    {
                        userTemplates.Add(fingerTemplate);
                    }
                }
                return userTemplates;
            }
            // Other types read the list directly from the sensor.
            return _clock.Sensor.GetUserTemplates((int)perno);
        }

        /// <summary>
        /// Single-finger form of the ST_Vision path above, with the same firmware test; fingerNo is
        /// passed through unchanged. Other types get null.
        /// </summary>
        public List<byte[]> GetUserTemplateVision(long perno, int fingerNo)
        {
            if (_clockType != ClockDeviceType.ST_Vision)
            {
                return null;
            }
            var userTemplates = new List<byte[]>();
            ConnectAndPrepareClock();
            if (string.IsNullOrEmpty(_clockFirmwareVersion))
            {
                _clockFirmwareVersion = FirmWareVersion;
            }
            int firmwareVersionNumber;
            int.TryParse(_clockFirmwareVersion.Substring(4, 2), out firmwareVersionNumber);
            int fingerNumber = 0;
            if (firmwareVersionNumber >= 95)
            {
                List<int> fingerQualities;
                List<byte[]> fingerTemplates;
                var result = _clock.GetTemplateStVision(perno, fingerNo, out fingerNumber, out fingerTemplates, out fingerQualities);
                if (result == HdlcResults.OK)
                {
                    foreach (var fingerTemplate in fingerTemplates)
                    {
                        userTemplates.Add(fingerTemplate);
                    }
                }
                return userTemplates;
            }
            int quality = 0;
            byte[] fingerTemplate2 = null;
            var result2 = _clock.GetTemplate(perno, fingerNo, ref fingerNumber, ref fingerTemplate2, ref quality);
            if (result2 == HdlcResults.OK)
            {
                userTemplates.Add(fingerTemplate2);
            }
            return userTemplates;
        }
        /// <summary>
        /// Reads a fingerprint image. ST_Vision reads it from the clock and returns null if there
        /// is none. ST_Shine enters sensor mode first. Other types read directly from the sensor,
        /// which receives the progress bar.
        /// </summary>
        public byte[] GetFingerPrintImageByte(ProgressBar enrollPrgBox, long perno, int fingerNo)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    MemoryStream image;
                    if (!_clock.GetFingerprintImage(perno, fingerNo, out image))
                    {
                        return null;
                    }
                    return image.GetBuffer();
                case ClockDeviceType.ST_Shine:
                    GoToConnectToSensorModeStShine(true);
                    return _clock.Sensor.GetFingerPrintImage(enrollPrgBox);
                default:
                    return _clock.Sensor.GetFingerPrintImage(enrollPrgBox);
            }
        }

        /// <summary>
        /// Deletes one template by slot. ST_Vision deletes by finger number and reports whether the
        /// clock returned OK; ST_Shine returns false without sending anything.
        /// </summary>
        public bool DeleteTemplate(int index, int fingerNo, long personNo)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    ScanState scanState = default(ScanState);
                    if (_clock.DeleteTemplate(personNo, fingerNo, ref scanState) == HdlcResults.OK)
                    {
                        return true;
                    }
                    return false;
                case ClockDeviceType.ST_Shine:
                    return false;
                // Other types try slots upward from index, wrapping after 9, until one delete
                // succeeds or all ten have been tried; index 7 tries 7, 8, 9, 0 and on to 6. The
                // sensor is reconnected before any attempt where it is not connected. The method
                // returns true in both outcomes.
                default:
                    var fingerIndex = index;
                    SensorRecord sensorRecord;
                    do
                    {
                        if (!_clock.Sensor.Connected)
                        {
                            _clock.ConnectToSensor();
                        }
                        sensorRecord = _clock.Sensor.DeleteTemplate((int)personNo, fingerIndex);
                        fingerIndex = (fingerIndex + 1) % 10;
                    }
                    while (sensorRecord.ScanState != ScanState.Success && fingerIndex != index);
                    return true;
            }
        }

        /// <summary>
        /// Removes the templates of a FingerPrint record. ST_Vision deletes by person and finger
        /// number and does nothing when Person is null.
        /// </summary>
        public void DeleteTemplate(FingerPrint fingerPrint, SensorEnrollMode enrollMode)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    if (fingerPrint.Person != null)
                    {
                        ScanState scanState = default(ScanState);
                        _clock.DeleteTemplate(fingerPrint.Person.Value, fingerPrint.FingerNo, ref scanState);
                    }
                    break;
                case ClockDeviceType.ST_Shine:
                    // ZK: enter sensor mode, then run up to two rounds. Each round makes an
                    // attempt with 1 s pauses and, if that throws, a second attempt with 100 ms
                    // pauses, so there are at most four attempts; the first one that completes
                    // ends the loop. The sensor finds the template's slot from its bytes, and the
                    // user's template count is read before deleting.
                    if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        var userTemplateCount = 0;
                        SensorRecord deleteResult = null;
                        GoToConnectToSensorModeStShine(true);
                        for (var i = 0; i < 2; i++)
                        {
                            try
                            {
                                userTemplateCount = 0;
                                deleteResult = null;
                                var fingerPrintIndex = _clock.Sensor.GetFingerPrintIndex((int)fingerPrint.Person, fingerPrint.Template);
                                Thread.Sleep(1 * 1000);
                                userTemplateCount = _clock.Sensor.GetUserTemplatesCount(Convert.ToInt32(fingerPrint.Person));
                                Thread.Sleep(1 * 1000);
                                deleteResult = _clock.Sensor.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), fingerPrintIndex);
                                break;
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    userTemplateCount = 0;
                                    deleteResult = null;
                                    var fingerPrintIndex = _clock.Sensor.GetFingerPrintIndex((int)fingerPrint.Person, fingerPrint.Template);
                                    Thread.Sleep(1 * 100);
                                    userTemplateCount = _clock.Sensor.GetUserTemplatesCount(Convert.ToInt32(fingerPrint.Person));
                                    Thread.Sleep(1 * 100);
                                    deleteResult = _clock.Sensor.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), fingerPrintIndex);
                                    break;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        // When the deleted template was the user's only one, the clock's user
                        // record is removed as well, after returning to clock control.
                        if (deleteResult != null && deleteResult.ScanState == ScanState.Success && userTemplateCount == 1)
                        {
                            GoToConnectToSensorModeStShine(false);
                            _clock.DeleteUserStShine(Convert.ToInt32(fingerPrint.Person));
                        }
                    }
                    else if (SensorProtocolType == ProtocolType.BrirariaAxOptical)
                    {
                        // AxOptical: probe slots 9 down to 1 for the highest one holding a
                        // template, delete that slot and the one below it on the clock, and
                        // return. With templates in slots 0 to 3, the probe stops at 3 and deletes
                        // slots 3 and 2. Slot 0 is never probed, and with no hit nothing is
                        // deleted.
                        GoToConnectToSensorModeStShine(true);
                        for (var fingerNo = 9; fingerNo > 0; fingerNo--)
                        {
                            if (GetUserTemplate(Convert.ToInt32(fingerPrint.Person), fingerNo) == null)
                            {
                                continue;
                            }
                            GoToConnectToSensorModeStShine(false);
                            ScanState scanState = default(ScanState);
                            _clock.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), fingerNo, ref scanState);
                            _clock.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), fingerNo - 1, ref scanState);
                            return;
                        }
                    }
                    else
                    {
                        // Remaining protocols, such as Silk, delete the last slot, count-1. They
                        // also delete count-2 when the record has a second template and the mode
                        // is MultiTemplate or TwoTemplate, so 4 templates delete slots 3 and 2. If
                        // the final delete succeeded and the user had one template, the clock user
                        // is deleted too.
                        SensorRecord deleteResult;
                        GoToConnectToSensorModeStShine(true);
                        var userTemplateCount = _clock.Sensor.GetUserTemplatesCount(Convert.ToInt32(fingerPrint.Person));
                        deleteResult = _clock.Sensor.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), userTemplateCount - 1);
                        if (fingerPrint.Template2 != null && fingerPrint.Template2.Length > 0)
                        {
                            if (enrollMode == SensorEnrollMode.MultiTemplate || enrollMode == SensorEnrollMode.TwoTemplate)
                            {
                                deleteResult = _clock.Sensor.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), userTemplateCount - 2);
                            }
                        }
                        if (deleteResult.ScanState == ScanState.Success && userTemplateCount == 1)
                        {
                            _clock.DeleteUserStShine(Convert.ToInt32(fingerPrint.Person));
                        }
                    }
                    break;
                // Other types delete the last slot and, in MultiTemplate or TwoTemplate mode, the
                // slot before it, without checking either result.
                default:
                    var userTemplatesCount = _clock.Sensor.GetUserTemplatesCount(Convert.ToInt32(fingerPrint.Person));
                    var fingerResult = _clock.Sensor.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), userTemplatesCount - 1);
                    #region delete second template
                    if (enrollMode == SensorEnrollMode.MultiTemplate || enrollMode == SensorEnrollMode.TwoTemplate)
                    {
                        fingerResult = _clock.Sensor.DeleteTemplate(Convert.ToInt32(fingerPrint.Person), userTemplatesCount - 2);
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Deletes one SensorFingerprint row on ST_Shine only. Silk rows use FingerNo as the slot;
        /// other rows use FingerIndex, or FingerNo when FingerIndex is null. The user ID is
        /// SensorUserID when positive, otherwise PersonID. Success and TimeOut both count as
        /// deleted, and any exception returns false.
        /// </summary>
        public bool DeleteTemplateStShineZk(SensorFingerprint fingerPrint)
        {
            if (ClockType != ClockDeviceType.ST_Shine)
            {
                return false;
            }
            try
            {
                var templateIndex = fingerPrint.FingerprintType != FingerprintType.SilkId
                    ? (fingerPrint.FingerIndex == null ? fingerPrint.FingerNo : (int)fingerPrint.FingerIndex)
                    : fingerPrint.FingerNo;
                var sensorResult = _clock.Sensor.DeleteTemplate(Convert.ToInt32(fingerPrint.SensorUserID > 0 ? fingerPrint.SensorUserID : fingerPrint.PersonID), templateIndex);
                if (sensorResult.ScanState == ScanState.Success || sensorResult.ScanState == ScanState.TimeOut)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// ST_Vision deletes every template while holding PC control, releasing it in the finally
        /// block.
        /// </summary>
        public void DeleteAllTemplate()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    try
                    {
                        Clock.WaitForPcControl(true);
                        ScanState scanState = default(ScanState);
                        _clock.DeleteAllTemplates(0, ref scanState);
                    }
                    finally
                    {
                        Clock.WaitForPcControl(false);
                    }
                    break;
                // ST_Shine deletes nothing for AxOptical. ZK and Silk clear all sensor templates
                // and users in sensor mode, with 250 ms pauses during which Application.DoEvents
                // keeps the UI message loop running. Only if deleting the sensor users succeeds
                // does it return to clock control and delete each clock user.
                case ClockDeviceType.ST_Shine:
                {
                    if (SensorProtocolType == ProtocolType.BrirariaAxOptical)
                    {
                        return;
                    }
                    GoToConnectToSensorModeStShine(true);
                    Thread.Sleep(250);
                    Application.DoEvents();
                    _clock.Sensor.DeleteAllTemplates();
                    Thread.Sleep(250);
                    Application.DoEvents();
                    var sensorResult = _clock.Sensor.DeleteAllUsers();

                    if (sensorResult.ScanState == ScanState.Success)
                    {
                        Thread.Sleep(250);
                        Application.DoEvents();
                        GoToConnectToSensorModeStShine(false);
                        var users = _clock.GetUserList();
                        foreach (var user in users)
                        {
                            _clock.DeleteUser(user);
                        }
                    }
                        break;
                }
                // Other types clear only the sensor's templates.
                default:
                    _clock.Sensor.DeleteAllTemplates();
                    break;
            }
        }

        /// <summary>
        /// On types other than ST_Vision, the same template is enrolled twice for the person, then
        /// templates 0 and 1 of ID 999999999 are deleted; none of the results are checked.
        /// ST_Vision does nothing.
        /// </summary>
        public void SaveEnrolledFingerPrint(FingerPrint fingerPrint)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    break;
                default:
                    _clock.Sensor.EnrollByTemplate(Convert.ToInt32(fingerPrint.Person), fingerPrint.Template, EnrollOptions.NewTemplateAndEmployee);
                    _clock.Sensor.EnrollByTemplate(Convert.ToInt32(fingerPrint.Person), fingerPrint.Template, EnrollOptions.NewTemplateAndEmployee);
                    _clock.Sensor.DeleteTemplate(999999999, 0);
                    _clock.Sensor.DeleteTemplate(999999999, 1);
                    break;
            }
        }

        /// <summary>
        /// Turns stored image bytes into a Bitmap. ST_Vision treats them as an encoded image
        /// through ImageConverter and returns null if that yields nothing. ST_Shine with ZK
        /// converts them at the given size with the THermWater option. Every other case uses the
        /// sensor's default conversion, which ignores width and height.
        /// </summary>
        public Bitmap GetFingerPrintImage(FingerPrint fingerprint, int width = 500, int height = 500)
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    ImageConverter converter = new ImageConverter();
                    var fingerImage = (Image)converter.ConvertFrom(fingerprint.Image);
                    if (fingerImage != null)
                    {
                        return new Bitmap(fingerImage);
                    }
                    break;
                case ClockDeviceType.ST_Shine:
                    if (ClockType == ClockDeviceType.ST_Shine && SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        return Sensor.ConvertToBitmap(fingerprint.Image, width, height, THermType.THermWater);
                    }
                    return Sensor.ConvertToBitmap(fingerprint.Image);   
                default:
                    return Sensor.ConvertToBitmap(fingerprint.Image);
            }
            return null;
        }
        /// <summary>
        /// Reads one finger's templates from an ST_Vision with newer firmware and returns them as
        /// up to two FingerPrint records with FingerIndex 0 and 1. Type fields are set for
        /// AxOptical (0, Suprema) and ZK (2, ZK) and keep their defaults for other protocols. When
        /// requested, the image is attached to the first record only, and a failure to read it is
        /// ignored.
        /// </summary>
        public List<FingerPrint> GetFingerPrintForStVisionNew(long employeeNumber, int neededFingerNumber, bool transferFingerPrintImage)
        {
            var fingerprints = new List<FingerPrint>();
            int fingerNumber;
            List<int> fingerQualities;
            List<byte[]> fingerTemplates;
            // An OK result carries one or two templates (with their qualities); the second is read
            // only when present.
            var result = _clock.GetTemplateStVision(employeeNumber, neededFingerNumber, out fingerNumber, out fingerTemplates, out fingerQualities);
            switch (result)
            {
                case HdlcResults.OK:
                    var firstFingerprint = new FingerPrint();
                    firstFingerprint.FingerNo = neededFingerNumber;
                    firstFingerprint.FingerIndex = 0;
                    firstFingerprint.Template = fingerTemplates[0];
                    firstFingerprint.Quality = fingerQualities[0];
                    if (_sensorProtocolType == ProtocolType.BrirariaAxOptical)
                    {
                        firstFingerprint.FingerPrintType = 0;
                        firstFingerprint.FingerprintType1 = FingerprintType.Suprema;
                    }
                    else if (_sensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        firstFingerprint.FingerPrintType = 2;
                        firstFingerprint.FingerprintType1 = FingerprintType.ZK;
                    }
                    if (_clockType == ClockDeviceType.ST_Vision & transferFingerPrintImage)
                    {
                        try
                        {
                            MemoryStream image;
                            if (_clock.GetFingerprintImage(employeeNumber, neededFingerNumber, out image))
                            {
                                firstFingerprint.Image = image.ToArray();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    fingerprints.Add(firstFingerprint);
                    if (fingerTemplates.Count > 1)
                    {
                        var secondFingerprint = new FingerPrint();
                        secondFingerprint.FingerNo = neededFingerNumber;
                        secondFingerprint.FingerIndex = 1;
                        secondFingerprint.Template = fingerTemplates[1];
                        secondFingerprint.Quality = fingerQualities[1];
                        if (_sensorProtocolType == ProtocolType.BrirariaAxOptical)
                        {
                            secondFingerprint.FingerPrintType = 0;
                            secondFingerprint.FingerprintType1 = FingerprintType.Suprema;
                        }
                        else if (_sensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                        {
                            secondFingerprint.FingerPrintType = 2;
                            secondFingerprint.FingerprintType1 = FingerprintType.ZK;
                        }
                        fingerprints.Add(secondFingerprint);
                    }
                    return fingerprints;
                // Device, I/O and argument errors become SensorNotReadyException; any other non-OK
                // result returns an empty list.
                case HdlcResults.DeviceNotFound:
                case HdlcResults.IOError:
                case HdlcResults.InvalidArgument:
                    throw new SensorNotReadyException();
                default:
                    return fingerprints;
            }
        }
        /// <summary>
        /// Returns one FingerPrint for a finger with both templates attached. With a firmware
        /// number above 94 the newer reader is used, and Template2 is the second template, or a
        /// copy of the first when only one came back; an empty result gives null. Convert.ToInt32
        /// here throws on a non-numeric version, unlike the TryParse used by the other readers.
        /// </summary>
        public FingerPrint GetFingerPrintForStVision(long employeeNumber, int neededFingerNumber, bool transferFingerPrintImage)
        {
            if (string.IsNullOrEmpty(_clockFirmwareVersion))
            {
                _clockFirmwareVersion = FirmWareVersion;
            }
            if (Convert.ToInt32(_clockFirmwareVersion.Substring(4, 2)) > 94)
            {
                var fingerPrintResults = GetFingerPrintForStVisionNew(employeeNumber, neededFingerNumber, transferFingerPrintImage);
                if (fingerPrintResults.Count > 0)
                {
                    var fingerPrintResult = fingerPrintResults[0];
                    fingerPrintResult.Template2 = fingerPrintResults.Count > 1 ? fingerPrintResults[1].Template : fingerPrintResults[0].Template;
                    return fingerPrintResult;
                }
                return null;
            }
            // Older firmware: scan slots 0 to 9 for the requested finger. An even slot starts a
            // record and the next odd slot adds Template2 and returns it. For finger 2 in slots 2
            // and 3, the result has FingerIndex 3 and the second slot's quality. Slots holding
            // other fingers are passed over.
            FingerPrint fingerPrint = null;
            for (var fingerIndex = 0; fingerIndex < 10; fingerIndex++)
            {
                int fingerNumber = 0;
                int quality = 0;
                byte[] fingerTemplate = null;
                var result = _clock.GetTemplate(employeeNumber, fingerIndex, ref fingerNumber, ref fingerTemplate, ref quality);
                switch (result)
                {
                    case HdlcResults.OK:
                        if (fingerNumber == neededFingerNumber)
                        {
                            if (fingerIndex % 2 == 0)
                            {
                                fingerPrint = new FingerPrint();
                                fingerPrint.FingerNo = fingerNumber;
                                fingerPrint.FingerIndex = fingerIndex;
                                fingerPrint.Template = fingerTemplate;
                                fingerPrint.Quality = quality;
                                if (_sensorProtocolType == ProtocolType.BrirariaAxOptical)
                                {
                                    fingerPrint.FingerPrintType = 0;
                                    fingerPrint.FingerprintType1 = FingerprintType.Suprema;
                                }
                                else if (_sensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                                {
                                    fingerPrint.FingerPrintType = 2;
                                    fingerPrint.FingerprintType1 = FingerprintType.ZK;
                                }
                                if (_clockType == ClockDeviceType.ST_Vision && transferFingerPrintImage)
                                {
                                    try
                                    {
                                        MemoryStream image;
                                        if (_clock.GetFingerprintImage(employeeNumber, neededFingerNumber, out image))
                                        {
                                            fingerPrint.Image = image.ToArray();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            if (fingerIndex % 2 == 1)
                            {
                                if (fingerPrint != null)
                                {
                                    fingerPrint.FingerNo = fingerNumber;
                                    fingerPrint.FingerIndex = fingerIndex;
                                    fingerPrint.Template2 = fingerTemplate;
                                    fingerPrint.Quality = quality;
                                    if (_sensorProtocolType == ProtocolType.BrirariaAxOptical)
                                    {
                                        fingerPrint.FingerPrintType = 0;
                                        fingerPrint.FingerprintType1 = FingerprintType.Suprema;
                                    }
                                    else if (_sensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                                    {
                                        fingerPrint.FingerPrintType = 2;
                                        fingerPrint.FingerprintType1 = FingerprintType.ZK;
                                    }
                                }
                                return fingerPrint;
                            }
                        }
                        break;
                    // InvalidArgument ends the scan with whatever was found, possibly null. Device
                    // and I/O errors throw, and any other result moves on to the next slot.
                    case HdlcResults.InvalidArgument:
                        return fingerPrint;
                    case HdlcResults.DeviceNotFound:
                    case HdlcResults.IOError:
                        throw new SensorNotReadyException();
                }
            }
            return fingerPrint;
        }
        /// <summary>
        /// Deletes the user record on the clock; any exception returns false.
        /// </summary>
        public bool DeleteUsersInfo(long userId, int templateCount)
        {
            try
            {
                return _clock.DeleteUserStShine(userId);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes a user from the sensor. Success and TimeOut count as done, while other states
        /// and any exception give false; an ID outside the int range throws inside and also returns
        /// false.
        /// </summary>
        public bool DeleteSensorUsers(long userId)
        {
            try
            {
                var result = _clock.Sensor.DeleteByID(Convert.ToInt32(userId));
                if (result.ScanState == ScanState.Success || result.ScanState == ScanState.TimeOut)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Passes the call to the clock, which deletes the user together with all their templates;
        /// nothing is guarded.
        /// </summary>
        public bool DeleteUserAndTemplatesStShine(long userId)
        {
            return _clock.DeleteUserAllTemplatesStShine(userId);
        }
        /// <summary>
        /// Resets the completion flag to false, then cancels: ST_Vision cancels the clock's async
        /// operation, and other types cancel the sensor's current one.
        /// </summary>
        public void CancelOperation()
        {
            IsOperationCompleted = false;
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                    _clock.CancelAsync();
                    break;
                default:
                    _clock.Sensor.CancelOperation();
                    break;
            }
        }

        /// <summary>
        /// ST_Vision and ST_Shine prepare the sensor only for the ZK protocol; other types always
        /// prepare it.
        /// </summary>
        public void PrepareSensor()
        {
            switch (_clockType)
            {
                case ClockDeviceType.ST_Vision:
                case ClockDeviceType.ST_Shine:
                    if (SensorProtocolType == ProtocolType.BrirariaAxZKOptical)
                    {
                        _clock.Sensor.Prepare();
                    }
                    break;
                default:
                    _clock.Sensor.Prepare();
                    break;
            }
        }

        /// <summary>
        /// Disposes the owned Clock; the instance is not usable afterwards.
        /// </summary>
        public void Dispose()
        {
            _clock.Dispose();
        }

        /// <summary>
        /// Forwards the sensor's notification to subscribers of SendNotificationEventHandler with a
        /// null sender; with no subscriber nothing happens.
        /// </summary>
        private void SendNotification(object sender, SendNotificationEventHandlerEventArgs eventArgs)
        {
            SendNotificationEventHandler?.Invoke(null, eventArgs);
        }
    }
}
