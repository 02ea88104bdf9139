// Stand-in for the maker's clock device library (BrirariaClocks): the clock, answered by the simulated device at
// its connection's address. There is no finger on a simulated sensor, so scans end in ScanState.TimeOut.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BrirariaClocks
{
    public abstract class Hardware : IDisposable
    {
        private protected readonly Connection _connection;

        protected Hardware(Connection connection)
        {
            _connection = connection;
        }

        public bool Connected { get { return _connection != null && _connection.Connected; } }

        public void Connect()
        {
            _connection.Send();
            _connection.Connected = true;
        }

        public void Disconnect()
        {
            _connection.Connected = false;
        }

        public virtual void CancelOperation() { }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>Runs a probe: false instead of an exception when the device does not answer.</summary>
        private protected bool Probe(Action<SimulatedDevice> action)
        {
            var device = _connection.Device;
            if (device == null)
            {
                _connection.Connected = false;
                return false;
            }
            lock (device)
                action(device);
            return true;
        }

        private protected T Run<T>(Func<SimulatedDevice, T> action)
        {
            var device = _connection.Send();
            lock (device)
                return action(device);
        }

        private protected void Run(Action<SimulatedDevice> action)
        {
            var device = _connection.Send();
            lock (device)
                action(device);
        }
    }

    public class Clock : Hardware
    {
        readonly Sensor _sensor;

        public Clock(Connection connection, ProtocolType protocolType, int trtNumber, ProtocolType sensorProtocolType)
            : base(connection)
        {
            _sensor = new Sensor(connection);
        }

        public Clock(Connection connection, ProtocolType protocolType, int trtNumber, int clockNumber, EncryptionMode encryptionMode, ProtocolType sensorProtocolType)
            : this(connection, protocolType, trtNumber, sensorProtocolType)
        {
        }

        public bool ClockSensor265AutoBaudRate { get; set; }
        public Sensor Sensor { get { return _sensor; } }
        public int RetryCount { get { return 3; } }

        public event EventHandler<EnrollFingerprintEventArgs> EnrollFingerprintCompleted;
        public event EventHandler<EnrollFingerprintEventArgs> EnrollFingerprintChangedProgress;
        public event EventHandler<VerifyFingerprintEventArgs> VerifyFingerprintCompleted;
        public event EventHandler<IdentifyFingerprintEventArgs> IdentifyFingerprintCompleted;

        #region connection and control
        public bool TestConnection() { return Probe(d => { }); }
        public bool TestConnection(bool openSession, bool closeSession, bool retry) { return TestConnection(); }
        public bool ConnectToSensor(bool reconnect = false) { return Probe(d => { _connection.Connected = true; _sensor.Connected = true; }); }
        public bool DisconnectFromSensor() { return Probe(d => _sensor.Connected = false); }
        public bool StartSensorManagement() { return ConnectToSensor(); }
        public bool StopSensorManagement() { return DisconnectFromSensor(); }
        public bool WaitForPcControl(bool enter) { return Run(d => true); }
        public bool WaitForPcControlStShine(bool enter, bool openSession, bool closeSession) { return Run(d => true); }
        public bool WaitForPcControlStShine(bool enter) { return Run(d => true); }
        public void WaitForPcControlStShineWithoutOpenSession() { Run(d => { }); }
        public bool GoToConnectToSensorModeStShine(bool enter) { return Run(d => true); }
        public void SwitchFPMBetweenMainboardAndPC(bool toPc) { Run(d => { }); }
        public bool IsElectricityAdapterConnected() { return Run(d => true); }
        #endregion

        #region clock information
        /// <summary>Read as 96 both where the program takes characters 4-5 and where it takes all after the third.</summary>
        public string GetFirmwareVersion() { return Run(d => "SIM 96.1"); }
        public string GetModel() { return Run(d => "Simulated clock"); }
        public string GetSerial() { return Run(d => "SIM-" + d.Address); }
        public DateTime GetDateTime() { return Run(d => DateTime.Now); }
        public int GetBaudRate() { return Run(d => d.BaudRate); }
        public void SetBaudRate(int baudRate) { Run(d => d.BaudRate = baudRate); }
        public bool SetAndSaveSensorEnrollMode(SensorEnrollMode mode) { return Run(d => { d.EnrollMode = mode; return true; }); }
        public int ReadSensorCapacity() { return Run(d => SimulatedDevice.Capacity); }
        public int ReadSensorFreeCapacity() { return Run(d => SimulatedDevice.Capacity - d.TemplateCount); }

        /// <summary>Users, stored templates, and free template places.</summary>
        public void GetCountOfUsersAndTemplatesStShine(out int usersCount, out int templatesCount, out int freeTemplatesCount)
        {
            int users = 0, templates = 0;
            Run(d => { users = d.Users.Count; templates = d.TemplateCount; });
            usersCount = users;
            templatesCount = templates;
            freeTemplatesCount = SimulatedDevice.Capacity - templates;
        }
        #endregion

        #region users and sections
        public List<long> GetUserList() { return Run(d => d.Users.Keys.ToList()); }

        public bool GetUserInfo(long userId, out EmployeeRecord employee)
        {
            EmployeeRecord found = null;
            Run(d => { EmployeeRecord user; if (d.Users.TryGetValue(userId, out user)) found = user.Copy(); });
            employee = found ?? new EmployeeRecord();
            return found != null;
        }

        public bool GetUserInfoStShine(long userId, ref EmployeeRecord employee)
        {
            EmployeeRecord found;
            if (!GetUserInfo(userId, out found))
                return false;
            employee = found;
            return true;
        }

        public bool GetAllUsersInfo(ref List<EmployeeRecord> employees, long fromUserId)
        {
            var list = Run(d => d.Users.Values.Where(u => u.EmployeeId >= fromUserId).Select(u =>
            {
                var copy = u.Copy();
                copy.Templates = d.TemplatesOf(u.EmployeeId).ToList();
                byte[] picture;
                if (d.Pictures.TryGetValue(u.EmployeeId, out picture))
                    copy.PersonalImage = picture;
                return copy;
            }).ToList());
            if (employees == null)
                employees = new List<EmployeeRecord>();
            employees.AddRange(list);
            return true;
        }

        public HdlcResults AddUpdateUser(EmployeeRecord employee)
        {
            return Run(d =>
            {
                if (!d.Users.ContainsKey(employee.EmployeeId) && d.Users.Count >= SimulatedDevice.Capacity)
                    return HdlcResults.ERROR_MEMORYFULL;
                d.Users[employee.EmployeeId] = employee.Copy();
                return HdlcResults.ERROR_OK;
            });
        }

        public HdlcResults AddUpdateUserStShine(EmployeeRecord employee) { return AddUpdateUser(employee); }

        public bool DeleteUser(long userId) { return Run(d => { bool had = d.Users.ContainsKey(userId); d.RemoveUser(userId); return had; }); }
        public bool DeleteUserStShine(long userId) { return DeleteUser(userId); }
        public bool DeleteUserAllTemplatesStShine(long userId) { return Run(d => d.Templates.Remove(userId)); }

        public List<int> GetSectionList() { return Run(d => d.Sections.Keys.ToList()); }

        public bool GetSectionInfo(int sectionId, ref SectionRecord section)
        {
            SectionRecord found = null;
            Run(d => d.Sections.TryGetValue(sectionId, out found));
            if (found == null)
                return false;
            section = new SectionRecord { Id = found.Id, Name = found.Name };
            return true;
        }

        public HdlcResults AddUpdateSection(SectionRecord section)
        {
            return Run(d =>
            {
                d.Sections[section.Id] = new SectionRecord { Id = section.Id, Name = section.Name };
                return HdlcResults.ERROR_OK;
            });
        }

        public HdlcFullPersonItemResults AddFullPersonItem(SectionRecord section, EmployeeRecord employee, bool moveEmployeeImage, bool moveFingerprintImage)
        {
            if (section != null && AddUpdateSection(section) != HdlcResults.ERROR_OK)
                return HdlcFullPersonItemResults.UnknownCommand;
            if (AddUpdateUser(employee) != HdlcResults.ERROR_OK)
                return HdlcFullPersonItemResults.UnknownCommand;
            Run(d =>
            {
                if (moveEmployeeImage && employee.PersonalImage != null)
                    d.Pictures[employee.EmployeeId] = employee.PersonalImage;
                foreach (var record in employee.Templates ?? new List<TemplateRecord>())
                    foreach (var template in new[] { record.Template1, record.Template2 }.Where(t => t != null))
                        d.AddTemplate(employee.EmployeeId, record.FingerIndex, template, record.Quality, moveFingerprintImage ? record.TemplateImage : null);
            });
            return HdlcFullPersonItemResults.Success;
        }
        #endregion

        #region pictures
        public bool SendUserPicture(long userId, MemoryStream picture)
        {
            return Run(d => { d.Pictures[userId] = picture.ToArray(); return true; });
        }

        public bool GetUserPicture(long userId, ref MemoryStream picture)
        {
            byte[] found = null;
            Run(d => d.Pictures.TryGetValue(userId, out found));
            if (found == null)
                return false;
            picture = new MemoryStream(found);
            return true;
        }

        public bool GetFingerprintImage(long userId, int fingerNumber, out MemoryStream image)
        {
            var found = Run(d => d.TemplatesOf(userId).FirstOrDefault(t => t.FingerIndex == fingerNumber && t.TemplateImage != null));
            image = found == null ? null : new MemoryStream(found.TemplateImage);
            return found != null;
        }
        #endregion

        #region templates
        public void AddTemplate(long userId, int fingerNumber, int templateNumber, byte[] template, ref ScanState scanState)
        {
            scanState = Run(d => d.AddTemplate(userId, fingerNumber, template, 0, null));
        }

        public void AddTemplateStVision(long userId, int fingerNumber, int templateNumber, byte[] template, out ScanState scanState)
        {
            ScanState state = ScanState.OK;
            AddTemplate(userId, fingerNumber, templateNumber, template, ref state);
            scanState = state;
        }

        public HdlcResults EnrollUserByTemplateStShine(byte[] template, long userId, int fingerNumber)
        {
            var state = Run(d => d.AddTemplate(userId, fingerNumber, template, 0, null));
            return state == ScanState.OK ? HdlcResults.OK : HdlcResults.CapacityExceed;
        }

        /// <summary>The template at the given index of the user's templates.</summary>
        public HdlcResults GetTemplate(long userId, int templateIndex, ref int fingerNumber, ref byte[] template, ref int quality)
        {
            var found = Run(d => d.TemplatesOf(userId).ElementAtOrDefault(templateIndex));
            if (found == null)
                return HdlcResults.ERROR_NOFINGERTEMPLATE;
            fingerNumber = found.FingerIndex;
            template = found.Template1;
            quality = found.Quality;
            return HdlcResults.ERROR_OK;
        }

        /// <summary>All templates of one finger of the user.</summary>
        public HdlcResults GetTemplateStVision(long userId, int fingerNumber, out int foundFingerNumber, out List<byte[]> templates, out List<int> qualities)
        {
            var found = Run(d => d.TemplatesOf(userId).Where(t => t.FingerIndex == fingerNumber).ToList());
            foundFingerNumber = fingerNumber;
            templates = found.Select(t => t.Template1).ToList();
            qualities = found.Select(t => (int)t.Quality).ToList();
            return found.Count == 0 ? HdlcResults.ERROR_NOFINGERTEMPLATE : HdlcResults.OK;
        }

        public byte[] GetTemplateStShine(long userId, int templateIndex)
        {
            return Run(d => d.TemplatesOf(userId).ElementAtOrDefault(templateIndex)?.Template1);
        }

        public void GetUserListAndUserTemplateCountStShine(out Dictionary<long, int> userTemplateCounts, int templatesCount)
        {
            userTemplateCounts = Run(d => d.Templates.Where(t => t.Value.Count > 0).ToDictionary(t => t.Key, t => t.Value.Count));
        }

        /// <summary>Deletes every template of one finger of the user.</summary>
        public HdlcResults DeleteTemplate(long userId, int fingerNumber, ref ScanState scanState)
        {
            int removed = Run(d => d.TemplatesOf(userId).RemoveAll(t => t.FingerIndex == fingerNumber));
            scanState = removed > 0 ? ScanState.Deleted : ScanState.Failure;
            return removed > 0 ? HdlcResults.OK : HdlcResults.ERROR_NOFINGERTEMPLATE;
        }

        /// <summary>Deletes the user's templates, or every template when userId is 0.</summary>
        public HdlcResults DeleteAllTemplates(long userId, ref ScanState scanState)
        {
            Run(d => { if (userId == 0) d.Templates.Clear(); else d.Templates.Remove(userId); });
            scanState = ScanState.Deleted;
            return HdlcResults.OK;
        }
        #endregion

        #region scans (no finger on a simulated sensor)
        public bool EnrollByScanStShine(long userId) { return Run(d => false); }

        public void EnrollFingerprintAsync(long userId, int fingerNumber)
        {
            Run(d => { });
            EnrollFingerprintCompleted?.Invoke(this, new EnrollFingerprintEventArgs { SensorResult = new SensorRecord { ID = userId, ScanState = ScanState.TimeOut, DateTime = DateTime.Now } });
        }

        public void EnrollFingerprintShineZkAsync(long userId, int fingerNumber)
        {
            Run(d => { });
            EnrollFingerprintChangedProgress?.Invoke(this, new EnrollFingerprintEventArgs { SensorResult = new SensorRecord { ID = userId, Size = 0 } });
            EnrollFingerprintCompleted?.Invoke(this, new EnrollFingerprintEventArgs { SensorResult = new SensorRecord { ID = userId, ScanState = ScanState.TimeOut, DateTime = DateTime.Now } });
        }

        public void VerifyFingerprintAsync(long userId)
        {
            Run(d => { });
            VerifyFingerprintCompleted?.Invoke(this, new VerifyFingerprintEventArgs { SensorResult = ScanState.TimeOut });
        }

        public void IdentifyFingerprintAsync()
        {
            Run(d => { });
            IdentifyFingerprintCompleted?.Invoke(this, new IdentifyFingerprintEventArgs { SensorResult = new SensorRecord { ScanState = ScanState.TimeOut, DateTime = DateTime.Now } });
        }

        public void CancelAsync() { }
        #endregion
    }
}
