/*
 * Keeps, for each clock, a "current" list of the fingerprints the clock is believed to hold and a
 * "target" list of the fingerprints it should hold. Downloads from a device fill both lists.
 * Callers then change the target list, CheckConflict compares the two, and
 * AddNewFingerprintsToClock and DeleteFingerprintsFromClock push the difference to the device and
 * update current. ResetTargetLists makes target equal to current again, discarding edits that were
 * not pushed. Long operations raise ProgressChanged and stop between items once IsCancelProccess
 * is set. _totalWork and _completedWork are shared by all operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.ComponentModel;
using BrirariaClocks;
using Timer = System.Windows.Forms.Timer;

namespace BRIRARIA.FingerDataAccess.Other
{
    using BRIRARIA.FingerDataAccess.Models;

    public class FingerRepository
    {
        #region Write Fingerprint's Database
        /// <summary>
        /// Progress counters shared across operations; each bulk add, delete or list download
        /// resets them before its loop, and the other download overloads read whatever values are
        /// left.
        /// </summary>
        private int _totalWork = 1,
                    _completedWork = 0;

        private List<SensorUser> _userIDs = null;
        /// <summary>
        /// Collects fingers the device refused because its finger limit was reached; this class
        /// only adds to it and never clears it.
        /// </summary>
        private List<FingerPrint> _fingerLimited= new List<FingerPrint>();
        public List<FingerPrint> FingerLimited
        {
            get { return _fingerLimited; }
            set { _fingerLimited = value; }
        }

        /// <summary>
        /// Flat list kept apart from the per-clock dictionaries; AddFingerprint(finger),
        /// DeleteFingerprint and RemoveFingerprints are the only methods that touch it.
        /// </summary>
        private List<FingerPrint> _fingerprints = new List<FingerPrint>();
        private bool _isCancelProccess = false;
        /// <summary>
        /// Per-clock lists: current is what the device holds as far as this object knows, and
        /// target is what it should hold.
        /// </summary>
        private Dictionary<ClockDevice, List<FingerPrint>> _clockCurrentFingerprints = new Dictionary<ClockDevice, List<FingerPrint>>();
        private Dictionary<ClockDevice, List<FingerPrint>> _clockTargetFingerprints = new Dictionary<ClockDevice, List<FingerPrint>>();

        public List<FingerPrint> Fingerprints
        {
            get { return _fingerprints; }
        }

        public bool IsCancelProccess
        {
            get { return _isCancelProccess; }
            set { _isCancelProccess = value; }
        }

        public event ProgressChangedEventHandler ProgressChanged;
        #endregion

        #region Private Methods
        private bool IsDuplicateFingerprint(ClockDevice clock, FingerPrint finger)
        {
            // Compares templates with TemplatesEquals, so a different object with the same
            // template counts as a duplicate. Only the current list is searched.
            if (_clockCurrentFingerprints.ContainsKey(clock))
                foreach (FingerPrint existing in _clockCurrentFingerprints[clock])
                    if (existing.TemplatesEquals(finger))
                        return true;

            return false;
        }

        private ClockDeviceControl CreateClock(ClockDevice clock)
        {
            if (clock == null)
                return null;

            ProtocolType protocolType;
            // Any sensor type other than Bio is given the hand-punch protocol.
            if (clock.SensorType == Enums.SensorType.Bio)
                protocolType = ProtocolType.Protocol_FingerBiometric;
            else
                protocolType = ProtocolType.Protocol_HandPunch;

            BrirariaClocks.Connection connection;
            // A connection type not handled below makes the method return null without building a
            // device.
            switch (clock.ConnectionType)
            {
                case Enums.ConnectionType.IP:
                    connection = ConnectionFactory.CreateTCPIPConnection(clock.Ip, clock.TcpPort, clock.WaitBeforeRead, clock.ReadTimeout, clock.WriteTimeout, clock.IsProtected, string.Empty, clock.TibboPassword);
                    break;
                case Enums.ConnectionType.Serial:
                    connection = ConnectionFactory.CreateSerialConnection(clock.SerialPort, clock.BaudRate, System.IO.Ports.Parity.None);
                    break;
                case Enums.ConnectionType.Modem:
                    connection = ConnectionFactory.CreateModemConnection(clock.SerialPort, clock.BaudRate, Parity.None, clock.Tel, clock.IsTone);
                    break;
                default:
                    return null;
            }

            switch (clock.Model)
            {
                case Enums.ClockDeviceType.NetworkModuleOnClock:
                    // BRIRARIA models take the protocol-based constructor; all others are built from
                    // model and sensor type alone.
                    return new ClockDeviceControl(connection, clock.ProtocolType, clock.TrtAddress, protocolType, clock.ChangeBaudrate);

                default:
                    return new ClockDeviceControl(connection, clock.Model, clock.SensorType);
            }
        }

        private void ReportProgress(int percentage, object userState)
        {
            // The handlers run synchronously on the caller's thread, in the middle of the device
            // loop.
            if (ProgressChanged != null)
                ProgressChanged(this, new ProgressChangedEventArgs(percentage, userState));
        }

        private List<FingerPrint> FindAddedFingerprints(ClockDevice clock)
        {
            List<FingerPrint> result = new List<FingerPrint>();

            // Target minus current, using the list's own equality and not TemplatesEquals. For
            // example, target {A, B, B} and current {A} give {B}, because result.Contains drops
            // the repeated B.
            if (_clockTargetFingerprints.ContainsKey(clock))
                foreach (FingerPrint finger in _clockTargetFingerprints[clock])
                    if (!_clockCurrentFingerprints.ContainsKey(clock) || !_clockCurrentFingerprints[clock].Contains(finger))
                        if (!result.Contains(finger))
                            result.Add(finger);

            return result;
        }

        private List<FingerPrint> FindRemovedFingerprints(ClockDevice clock)
        {
            List<FingerPrint> result = new List<FingerPrint>();

            // Current minus target: fingers the device holds that are no longer wanted.
            if (_clockCurrentFingerprints.ContainsKey(clock))
                foreach (FingerPrint finger in _clockCurrentFingerprints[clock])
                    if (!_clockTargetFingerprints[clock].Contains(finger))                    
                        result.Add(finger);                    

            return result;
        }
        #endregion

        #region Functions for management fingerprints (Adding , Removing and Searching for Duplicate's Fingers)
        public void AddFingerprint(FingerPrint finger)
        {
            _fingerprints.Add(finger);
        }

        public void AddFingerprint(ClockDevice clock, FingerPrint finger)
        {
            if (!_clockTargetFingerprints.ContainsKey(clock))
                _clockTargetFingerprints.Add(clock, new List<FingerPrint>());

            _clockTargetFingerprints[clock].Add(finger);
        }

        public void AddFingerprintToCurrentList(ClockDevice clock, FingerPrint finger)
        {
            // A finger whose template is already in current is skipped in both lists.
            if (IsDuplicateFingerprint(clock, finger))
                return;

            if (!_clockCurrentFingerprints.ContainsKey(clock))
                _clockCurrentFingerprints.Add(clock, new List<FingerPrint>());

            _clockCurrentFingerprints[clock].Add(finger);
            // Adding the finger to target as well keeps a freshly loaded finger from showing up as
            // added or removed in CheckConflict.
            AddFingerprint(clock, finger);
        }

        public void AddFingerprintsToCurrentList(ClockDevice clock, List<FingerPrint> fingerList)
        {
            foreach (FingerPrint finger in fingerList)
                AddFingerprintToCurrentList(clock, finger);
        }

        public void DeleteFingerprint(FingerPrint finger)
        {
            _fingerprints.Remove(finger);
        }
        #endregion

        #region Functions for downloading
        public List<FingerPrint> DownloadFingerprints(ClockDevice clock, Clock device)
        {
            ReportProgress(0, null);
            // Tries the ID list up to three times; the first two failures are swallowed, and the
            // third is rethrown.
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    _userIDs = device.Sensor.GetUserIDList();
                    break;
                }
                catch
                {
                    if (i == 2)
                        throw;
                }
            }

            List<FingerPrint> result = new List<FingerPrint>();
            FingerPrint currentFingerprint = new FingerPrint();
            // With no users the loop does not run, so the division below never meets a zero
            // _totalWork here.
            _totalWork = _userIDs.Count;
            _completedWork = 0;
            int value = 0;
            foreach (SensorUser item in _userIDs)
            {
                if (IsCancelProccess)
                {
                    break;
                }
                var finger = new FingerPrint();

                if (IsCancelProccess)
                {
                    break;
                }
                // Each Person is a new stub that carries only Perno, not a stored entity.
                finger.Template = device.Sensor.GetUserTemplate(item.UserId, (int)item.SubID);
                finger.Person = new Person { Perno = item.UserId };
                finger.FingerIndex = item.SubID;
                finger.SensorType = Enums.SensorType.Suprema;

                result.Add(finger);
                currentFingerprint = finger;
                // Progress is computed before the counter is increased, so four users report 0,
                // 25, 50 and 75; value equals the index of the finger just added.
                ReportProgress(100 * _completedWork / _totalWork, result[value]);

                _completedWork++;
                if (value <= _userIDs.Count)
                    value++;
            }

            // Runs after a cancel as well, so the fingers read so far are recorded as current and
            // target.
            AddFingerprintsToCurrentList(clock, result);
            return result;
        }

        public List<FingerPrint> DownloadFingerprints(ClockDevice clock, Clock device, int id)
        {
            // Forwards to the next overload, which neither reads nor changes the per-clock lists.
            return DownloadFingerprints(device, id);
        }

        public List<FingerPrint> DownloadFingerprints(Clock device, int id)
        {
            List<byte[]> values = null;
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    values = device.Sensor.GetUserTemplates(id);
                    break;
                }
                catch
                {
                    if (i == 2)
                        throw;
                }
            }
            // FingerIndex below is the template's position in the returned list, not a sub-ID from
            // the device.
            List<FingerPrint> result = new List<FingerPrint>(values.Count);

            for (int fingerCounter = 0; fingerCounter < values.Count; fingerCounter++)
            {
                if (IsCancelProccess)
                {
                    break;
                }
                FingerPrint finger = new FingerPrint();
                finger.Template = values[fingerCounter];
                finger.Person = new Person { Perno = id };
                finger.FingerIndex = fingerCounter;
                finger.SensorType = Enums.SensorType.Suprema;
                result.Add(finger);
                // Uses _totalWork from an earlier operation; if that was 0, progress reports 0.
                ReportProgress(_totalWork == 0 ? 0 : 100 * _completedWork / _totalWork, result[fingerCounter]);
            }
            // The counter rises once per call, not once per template.
            _completedWork++;
            return result;
        }

        /// <summary>
        /// Every template is written into the passed-in object, which ends with the last template;
        /// the result holds a separate instance per template.
        /// </summary>
        public List<FingerPrint> DownloadFingerprints(Clock device, int id, int SubID, FingerPrint currentFingerprint)
        {
            List<byte[]> values = null;
            // currentFingerprint.Person must already be set, because the loop writes its Perno.
            currentFingerprint.FingerIndex = SubID;
            for (int i = 0; i < 3; i++)
            {
                try
                {
                    values = device.Sensor.GetUserTemplates(id);
                    break;
                }
                catch
                {
                    if (i == 2)
                        throw;
                }
            }
            List<FingerPrint> result = new List<FingerPrint>(values.Count);

            for (int fingerCounter = 0; fingerCounter < values.Count; fingerCounter++)
            {
                if (IsCancelProccess)
                {
                    break;
                }
                currentFingerprint.Template = values[fingerCounter];
                currentFingerprint.Person.Perno = id;
                currentFingerprint.SensorType = Enums.SensorType.Suprema;
                FingerPrint finger = new FingerPrint();
                finger.Template = values[fingerCounter];
                finger.Person = new Person { Perno = id };
                finger.FingerIndex = SubID;
                finger.SensorType = Enums.SensorType.Suprema;
                result.Add(finger);
                ReportProgress(_totalWork == 0 ? 0 : 100 * _completedWork / _totalWork, result[fingerCounter]);
            }
            _completedWork++;
            return result;
        }
        #endregion

        #region Functions for individual clocks
        public void RemoveFingerprintFromClock(ClockDevice clock, FingerPrint finger)
        {
            // Only target changes, so CheckConflict then reports the finger as removed and
            // DeleteFingerprintsFromClock deletes it from the device.
            if (_clockTargetFingerprints.ContainsKey(clock))
                if (_clockTargetFingerprints[clock].Contains(finger))
                    _clockTargetFingerprints[clock].Remove(finger);
        }

        public void RemoveFingerprintsFromClock(ClockDevice clock, List<FingerPrint> list)
        {
            foreach (FingerPrint item in list)
                RemoveFingerprintFromClock(clock, item);
        }

        public List<FingerPrint> GetFingerprints(ClockDevice clock)
        {
            // Returns the stored target list itself, so changes made by the caller change target.
            // An unknown clock gets a new empty list that is not stored.
            if (_clockTargetFingerprints.ContainsKey(clock))
                return _clockTargetFingerprints[clock];
            else
                return new List<FingerPrint>();
        }
        #endregion

        #region Function for setting connection (forClocks)
        public void RemoveFingerprints(List<FingerPrint> list)
        {
            foreach (FingerPrint item in list)
                Fingerprints.Remove(item);
        }

        public int CheckConflict(ClockDevice clock, out List<FingerPrint> addedList, out List<FingerPrint> removedList)
        {
            addedList = FindAddedFingerprints(clock);
            removedList = FindRemovedFingerprints(clock);
            // The sum of both counts, so 0 means the clock is in sync; for example 2 added and 1
            // removed give 3.
            return addedList.Count + removedList.Count;
        }
        #endregion

        #region Add, Delete and Reset
        public void AddNewFingerprintsToClock(ClockDevice clock, Clock device)
        {
            List<FingerPrint> addedFingerprints = FindAddedFingerprints(clock);
            ReportProgress(0, null);
            _totalWork = addedFingerprints.Count;
            _completedWork = 0;
            int i = 0;
            int v = 0;
            List<FingerPrint> enrolledFingerprints = new List<FingerPrint>();
            foreach (FingerPrint finger in addedFingerprints)
            {
                if (IsCancelProccess)
                {
                    break;
                }
                try
                {
                    // The Perno is cast to int for the device call.
                    var result =
                        device.Sensor.EnrollByTemplate((int)finger.Person.Perno, finger.Template);

                    // The else binds to the inner if, so v counts outcomes other than Enrolled and
                    // FingerLimitReached. Both i and v are only counted locally.
                    if (result.ScanState == ScanState.Enrolled)
                    {
                        i++;
                        enrolledFingerprints.Add(finger);
                    }
                    else
                        if (result.ScanState == ScanState.FingerLimitReached)
                            FingerLimited.Add(finger);
                    else
                        v++;
                }
                catch (ConnectionSendCommandException)
                {
                    // A send failure ends the whole loop, and then the fingers already enrolled in
                    // this call are not added to current. Other exceptions are swallowed, and that
                    // finger still counts as completed work.
                    throw;
                }
                catch
                {
                }
                _completedWork++;
                ReportProgress(100 * _completedWork / _totalWork, finger);
            }

            if (!_clockCurrentFingerprints.ContainsKey(clock))
                _clockCurrentFingerprints.Add(clock, new List<FingerPrint>());

            // Only fingers the clock reported as enrolled are added to current, so the others are
            // retried on the next sync.
            _clockCurrentFingerprints[clock].AddRange(enrolledFingerprints);
        }

        public void DeleteFingerprintFromClock(ClockDevice clock, ClockDeviceControl device, FingerPrint fingerprint)
        {
            try
            {
                // Changes the lists only. Removing the finger from both lists means the next
                // comparison sees it as neither added nor removed.
                if (_clockCurrentFingerprints.ContainsKey(clock))
                    if (_clockCurrentFingerprints[clock].Contains(fingerprint))
                        _clockCurrentFingerprints[clock].Remove(fingerprint);

                if (_clockTargetFingerprints.ContainsKey(clock))
                    if (_clockTargetFingerprints[clock].Contains(fingerprint))
                        _clockTargetFingerprints[clock].Remove(fingerprint);
            }
            catch (ConnectionSendCommandException)
            {
                throw;
            }
            catch
            {
            }
        }

        /// <summary>
        /// A finger leaves current only when its delete did not throw, so a failed delete is
        /// retried on the next sync.
        /// </summary>
        public void DeleteFingerprintsFromClock(ClockDevice clock, Clock device)
        {
            // The loop walks this separate list, so removing fingers from current inside the loop
            // does not disturb the iteration.
            List<FingerPrint> removedFingerprints = FindRemovedFingerprints(clock);
            ReportProgress(0, null);
            _totalWork = removedFingerprints.Count;
            _completedWork = 0;
            foreach (FingerPrint finger in removedFingerprints)
            {
                if (IsCancelProccess)
                {
                    break;
                }
                var deleted = false;
                try
                {
                    // Like the enroll step, a send failure is rethrown and ends the loop, and any
                    // other exception leaves the finger in current.
                    SensorRecord result = device.Sensor.DeleteTemplate((int)finger.Person.Perno, finger.Template);                               
                    deleted = true;
                }
                catch (ConnectionSendCommandException)
                {
                    throw;
                }
                catch
                {
                }
                _completedWork++;
                ReportProgress(100 * _completedWork / _totalWork, finger);

                if (deleted && _clockCurrentFingerprints.ContainsKey(clock))
                {
                    _clockCurrentFingerprints[clock].Remove(finger);                    
                }
            }
        }

        public void ResetTargetLists()
        {
            // Only clocks that already have a target entry are reset; a clock found only in
            // current gets no target list here.
            foreach (ClockDevice item in _clockTargetFingerprints.Keys)
            {
                _clockTargetFingerprints[item].Clear();
                if (_clockCurrentFingerprints.ContainsKey(item))
                    _clockTargetFingerprints[item].AddRange(_clockCurrentFingerprints[item]);
            }
        }


        public void ClearFingerprints(ClockDevice clock)
        {
            // The current entry stays as an empty list, while the target entry is removed, so
            // GetFingerprints then returns a new empty list for this clock.
            if (_clockCurrentFingerprints.ContainsKey(clock))
                _clockCurrentFingerprints[clock].Clear();

            if (_clockTargetFingerprints.ContainsKey(clock))
            {
                _clockTargetFingerprints[clock].Clear();
                _clockTargetFingerprints.Remove(clock);
            }
        }
        #endregion
    }
}
