/*
 * Every sensor operation here goes through PcSensor, which asks the clock for its sensor and
 * remembers the outcome in _inPcMode. Disconnect asks the clock to take the sensor back before
 * closing the link. Templates pass between sensor and database with no rotation or retry. A number
 * given to DeleteFingerTemplate is used directly as the sensor slot. Copying to the PC lists the
 * slots with GetUserListAsync, then SendTemplatesToDataBase reads each missing template and hands
 * the record to DataBaseTemplates.AddToSaveList under the shared lock, without the
 * CheckExistedTemplatesAndSetIndex step StProClock uses. Progress goes out through the three
 * progress-bar handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using BrirariaClocks;
using DeviceManagement.Controls.Other;
using DeviceManagement.Controls.Messages;
using Suprema;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using System.Windows.Forms;

namespace DeviceManagement.Controls.Clocks
{
    /// <summary>
    /// An ST Shine clock driven through its fingerprint sensor, which it hands to the PC on
    /// request; the device properties are filled by GetDeviceInfo.
    /// </summary>
    public class StShineClock : IClock
    {
        private readonly Clock _clock;
        private readonly ClockDevice _clockSetting;
        /// <summary>
        /// True while the clock has handed its sensor to the PC; taken before the first sensor
        /// command, as for the other ST clocks.
        /// </summary>
        private bool _inPcMode;

        public StShineClock(ClockPararmeter clockPararmeter)
        {
            _clockSetting = clockPararmeter.ClockDevice;
            // Built over the given connection with ST_PROTOCOL_TYPE_AUTO. Nothing is sent to the
            // clock until the first call that needs it.
            _clock = new Clock(clockPararmeter.Connection, _clockSetting.ProtocolType, _clockSetting.TrtAddress, ProtocolType.ST_PROTOCOL_TYPE_AUTO);
        }

        public DeviceType DeviceType => DeviceType.StShine;
        public bool Connected => _clock.Connected;
        public ClockStates ClockState { get; set; }
        public ClockStates ClockStates { get; set; }
        public int TotalCapacity { get; set; }
        public int AvailableCapacity { get; set; }
        public int FreeCapacity { get; set; }
        public int EnrolledFingerPrintCount { get; set; }
        public string FirmWareVersion { get; set; }
        public string Model { get; set; }
        public int ClockSensorAvailableCount { get; set; }
        public BrirariaClocks.SensorType ClockSensorType { get; set; }
        public RotateImageMode RotateTemplateMode { get; set; }
        public SensorEnrollMode SensorEnrollMode { get; set; }

        public EventHandler<ProgressBarEventArgs> ProgressBarChangEventHandler { get; set; }

        public EventHandler<ProgressBarEventArgs> SetProgressBarEventHandler { get; set; }
        public EventHandler IncreaseProgressBarEventHandler { get; set; }
        public EventHandler EndProgressBarEventHandler { get; set; }
        public EventHandler<ClockControlButtonsAbilityEventArgs> ClockControlButtonsAbilityEventHandler { get; set; }

        public void Disconnect()
        {
            // A true result clears the flag, so the next sensor command asks for the sensor again.
            // A false result leaves the flag set.
            _inPcMode = !_clock.WaitForPcControlStShine(false);
            _clock.Disconnect();
        }

        public bool TestConnection()
        {
            return _clock.TestConnection();
        }

        /// <summary>
        /// PcSensor runs before any sensor read. RotateTemplateMode is stored here, but no template
        /// transfer in this class reads it.
        /// </summary>
        public void GetDeviceInfo()
        {
            Model = _clock.GetModel();
            FirmWareVersion = _clock.GetFirmwareVersion();
            PcSensor();
            RotateTemplateMode = _clock.Sensor.GetRotateImageMode();
            SensorEnrollMode = _clock.Sensor.GetEnrollMode();
            ClockSensorType = _clock.Sensor.SensorType;
            EnrolledFingerPrintCount = _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
            ClockSensorAvailableCount = _clock.Sensor.GetAvailableFingerprintTemplatesCount();
        }

        public void Dispose()
        {
            _clock.Dispose();
        }

        /// <summary>
        /// Asks for the sensor only while the flag is false, and a refused request leaves it false,
        /// so the next call asks again. The sensor object is returned either way.
        /// </summary>
        private Sensor PcSensor()
        {
            if (!_inPcMode)
                _inPcMode = _clock.WaitForPcControlStShine(true, true, false);
            return _clock.Sensor;
        }

        public bool DeleteUser(long personId)
        {
            // From the last index down, so the indexes still to delete do not move.
            foreach (var user in PcSensor().GetUserIDList().Where(u => u.UserId == personId).OrderByDescending(u => u.SubID).ToList())
                _clock.Sensor.DeleteTemplate(personId, user.SubID);
            // Returns true whatever the individual deletes reported.
            return true;
        }

        public bool DeleteAll()
        {
            ScanState scanState = default(ScanState);
            // Called only for its side effect: the sensor is taken before the clock-level delete.
            PcSensor();
            return _clock.DeleteAllTemplates(0, ref scanState) == HdlcResults.Success;
        }

        public bool DeleteFingerTemplate(long personId, int fingerIndex)
        {
            // The given number is passed straight through as the sensor slot. Only
            // ScanState.Deleted counts as success.
            return PcSensor().DeleteTemplate(personId, fingerIndex).ScanState == ScanState.Deleted;
        }

        /// <summary>
        /// The sensor keeps no face templates, so deleting one always reports failure.
        /// </summary>
        public bool DeleteFaceTemplate(long personId, int faceIndex)
        {
            return false;
        }

        /// <summary>
        /// One row per template on the sensor; the template bytes are read later, one at a time.
        /// </summary>
        public bool GetUserListAsync(ref List<InTransferingFormatTemplate> users, ref bool isEnded, DumpingBasedOn dumpingBasedOn, FingFaceContext fingFaceContext, ClockDeviceType clockModel)
        {
            // Only users is written, and the list it held is replaced. Each sensor slot becomes
            // one finger row of model ST_Shine with no template bytes.
            users = PcSensor().GetUserIDList().Select(user => new InTransferingFormatTemplate
            {
                Person = new Person { Perno = user.UserId, CardNumber = user.UserId.ToString(), IdentificationMode = IdentificationMode.FingerPrintOnly },
                FingerIndex = user.SubID,
                TemplateType = TemplateType.Finger,
                DeviceModel = ClockDeviceType.ST_Shine
            }).ToList();
            return true;
        }

        public byte[] GetPersonelImage(long personelNumber)
        {
            var stream = new System.IO.MemoryStream();
            return _clock.GetUserPicture(personelNumber, ref stream) ? stream.ToArray() : null;
        }

        public bool GetFingerPrintTemplate(ref InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            // Reads without retry; an exception from the sensor reaches the caller. Returns true
            // only when bytes came back.
            inTransferingFormatTemplate.TemplateFing = PcSensor().GetUserTemplate((int)inTransferingFormatTemplate.PersonId, inTransferingFormatTemplate.FingerIndex);
            return inTransferingFormatTemplate.TemplateFing != null;
        }

        public bool SendToDevice(InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            if (inTransferingFormatTemplate.TemplateType != TemplateType.Finger || inTransferingFormatTemplate.TemplateFing == null)
                return false;
            // The template is enrolled exactly as stored. Success means ScanState.Scanned.
            return PcSensor().EnrollByTemplate(inTransferingFormatTemplate.PersonId, inTransferingFormatTemplate.TemplateFing, EnrollOptions.SaveTemplateHigh).ScanState == ScanState.Scanned;
        }

        /// <summary>
        /// Sends every record in order and advances the bar whether or not SendToDevice succeeded.
        /// A cancellation throws before ProgressBarEnd.
        /// </summary>
        public void ReciveTemplatesFromDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            SetProgressBar(templatesList.Count);
            foreach (var inTransferingFormatTemplate in templatesList)
            {
                token.ThrowIfCancellationRequested();
                SendToDevice(inTransferingFormatTemplate);
                IncreaseProgressBar();
            }
            ProgressBarEnd();
        }

        public void SendTemplatesToDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            SetProgressBar(templatesList.Count);
            foreach (var item in templatesList)
            {
                token.ThrowIfCancellationRequested();
                // record refers to the list item itself, so the template read fills in the
                // caller's list entry.
                var record = item;
                if (record.TemplateFing == null)
                    GetFingerPrintTemplate(ref record);
                // The picture is requested once per record, so a person with several fingers has
                // it fetched once per finger.
                if (_clockSetting.MoveEmployeeImage)
                    record.Person.PersonelImage = GetPersonelImage(record.Person.Perno);
                lock (DataBaseTemplates.DataBaseTemplatesLock)
                {
                    DataBaseTemplates.AddToSaveList(record);
                }
                IncreaseProgressBar();
            }
            ProgressBarEnd();
        }

        public void SendTemplatesToDataBaseStartTask(List<InTransferingFormatTemplate> templatesList)
        {
            // Started with CancellationToken.None and not kept, so the token checks in
            // SendTemplatesToDataBase never fire for this run.
            Task.Factory.StartNew(() => SendTemplatesToDataBase(templatesList, CancellationToken.None));
        }

        void SetProgressBar(int totalCount)
        {
            ProgressBarEventArgs args = new ProgressBarEventArgs();
            args.TotalCount = totalCount;
            // Invoked with a null sender. With no handler set, nothing happens.
            SetProgressBarEventHandler?.Invoke(null, args);
        }
        void IncreaseProgressBar()
        {
            IncreaseProgressBarEventHandler?.Invoke(null, EventArgs.Empty);
        }
        void ProgressBarEnd()
        {
            EndProgressBarEventHandler?.Invoke(null, EventArgs.Empty);
        }
    }
}
