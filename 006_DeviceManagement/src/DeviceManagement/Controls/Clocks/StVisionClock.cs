/*
 * Drives an ST Vision clock through the BrirariaClocks Clock object and maps its employee records
 * to InTransferingFormatTemplate rows and back. Most clock operations first take PC control with
 * WaitForPcControl(true) and remember it in InPcMode, so later calls skip the request until
 * Disconnect or TestConnection releases control. Reading from the clock is two-step:
 * GetUserListAsync lists people and finger slots without template bytes, then
 * SendTemplatesToDataBase fetches each missing template with GetFingerPrintTemplate and queues the
 * row in DataBaseTemplates. ReciveTemplatesFromDataBase goes the other way through SendToDevice.
 * Bulk methods report progress through the three progress-bar handler properties the caller sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceManagement.Controls.Other;
using System.Threading;
using BrirariaClocks;
using System.Threading.Tasks;
using BRIRARIA.FingerDataAccess.Other;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using Suprema;

namespace DeviceManagement.Controls.Clocks
{
    public partial class StVisionClock : IClock
    {
        /// <summary>
        /// Wraps the BrirariaClocks Clock for an ST Vision fingerprint clock, mapping its staff records
        /// and finger slots to the transfer format used by the attendance system.
        /// </summary>
        Clock _clock;
        /// <summary>
        /// Connection settings taken from ClockPararmeter and passed to the Clock constructor.
        /// </summary>
        Connection _connection;
        FingFaceContext _fingFaceContext;
        /// <summary>
        /// Device settings; MoveFingerprintImage and MoveEmployeeImage decide whether fingerprint
        /// images and personnel pictures travel with a transfer.
        /// </summary>
        readonly BRIRARIA.FingerDataAccess.Models.ClockDevice _clockSetting;
        private bool _mustClose = false;
        /// <summary>
        /// True while this object believes it holds PC control of the clock; operations request
        /// control only when it is false.
        /// </summary>
        public bool InPcMode = false;



        public StVisionClock(ClockPararmeter clockPararmeter)
        {
            _connection = clockPararmeter.Connection;
            _fingFaceContext = new BRIRARIA.FingerDataAccess.FingFaceContext();
            _clockSetting = clockPararmeter.ClockDevice;
            // Builds the clock wrapper for direct TCP with no encryption; the remaining arguments
            // are passed as they stand.
            _clock = new Clock(_connection, ProtocolType.TcpDirect, 1, 1, EncryptionMode.None, ProtocolType.HTTP);
        }

        public DeviceType DeviceType { get { return DeviceType.StVision; } }
        public bool Connected { get { return _clock.Connected; } }


        #region Member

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

        #endregion

        #region Mehtod
        public void Disconnect()
        {
            
            // Stops the sensor management that GetDeviceInfo starts before PC control is handed
            // back.
            bool res = _clock.StopSensorManagement();
            // InPcMode becomes false only when the release succeeds, so after a failed release the
            // next operation does not request control again.
            InPcMode = !_clock.WaitForPcControl(false);
            Thread.Sleep(500);
        }

        public bool TestConnection()
        {
            try
            {
                // Releases PC control first; on success InPcMode is cleared, so the next operation
                // asks for control again.
                if (_clock.WaitForPcControl(false))
                    InPcMode = false;

                return _clock.TestConnection();
            }
            catch (Exception)
            {
                // Any exception, from the release or from the test itself, becomes false.
                return false;
            }
        }

        public void GetDeviceInfo()
        {

            // The sensor is put under management before its capacities are read; the helper also
            // waits 500 ms.
            StartSensorManagement();
            ClockSensorType = BrirariaClocks.SensorType.ST_Vision;
            TotalCapacity = _clock.ReadSensorCapacity();
            AvailableCapacity = _clock.ReadSensorFreeCapacity();
            // Enrolled count is derived: for example a capacity of 3000 with 2800 free gives 200.
            EnrolledFingerPrintCount = TotalCapacity - AvailableCapacity;
            Model = "ST_Vision";
            // The firmware version is not read from this clock and is left empty.
            FirmWareVersion = string.Empty;
            RotateTemplateMode = RotateImageMode.Normal;
        }

        public void Dispose()
        {
            _clock.Dispose();
        }

        #region Delete User

        public bool DeleteAll()
        {
            
            // Asks for PC control only when it is not already held; the delete runs whatever the
            // request returns.
            if (!InPcMode)
                InPcMode = _clock.WaitForPcControl(true);

            ScanState scanState = default(ScanState);
            
            // Only HdlcResults.Success counts as done; the scan state filled in by the call is not
            // consulted.
            var result = _clock.DeleteAllTemplates(0, ref scanState);

            if (result != HdlcResults.Success)
                return false;
            return true;
            
        }
        #endregion

        #region Get Template


        public bool GetUserListAsync(ref List<InTransferingFormatTemplate> users, ref bool isEnded,
            DumpingBasedOn dumpingBasedOn, FingFaceContext fingFaceContext, ClockDeviceType clockModel)
        {
            try
            {
                if (!InPcMode)
                    InPcMode = _clock.WaitForPcControl(true);


                // Sections are read first so each employee's SectionId can be turned into a
                // Section object.
                List<int> sections = _clock.GetSectionList();
                List<Section> sec = new List<Section>();
                // One record is reused for every section; a section whose info cannot be read is
                // left out of sec.
                SectionRecord secRec = default(SectionRecord);
                foreach (int sectionIndex in sections)
                {
                    bool b = _clock.GetSectionInfo(sectionIndex, ref secRec);
                    if (b)
                    {
                        Section section = new Section { Id = secRec.Id, Name = secRec.Name };
                        sec.Add(section);
                    }
                }

                // isEndedFaceDevice is written by the background task and read by the loop below.
                bool isEndedFaceDevice = false;
                bool isContinueLop = true;
                List<EmployeeRecord> employeeRecList = new List<EmployeeRecord>();


                // The clock fills employeeRecList on a background task while this loop drains it
                // from the front; isEndedFaceDevice turns true once the download call returns or fails.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        _clock.GetAllUsersInfo(ref employeeRecList, 0);
                    }
                    finally
                    {
                        isEndedFaceDevice = true;
                    }
                });




                // The loop spins without waiting while the list is empty and the download still
                // runs; it ends only once the download has finished and every record has been
                // consumed.
                while (isContinueLop)
                {
                    
                    if (isEndedFaceDevice && employeeRecList.Count<1)
                    {
                        break;
                    }

                    int fingerIndex = 0;
                    
                    if (employeeRecList.Count < 1)
                        continue;

                    // Records are always taken from the head and removed after use, so they are
                    // handled in download order.
                    EmployeeRecord employeeRecc = employeeRecList.FirstOrDefault();
                    if (employeeRecc==null)
                    {
                        // A null head entry is dropped so it does not hold up the loop.
                        if (employeeRecList.Count > 0)
                            employeeRecList.RemoveAt(0);
                        continue;
                    }
                    
                    {
                        // Blank card ids become "0", and both name fields join first and last name
                        // with one space; a null CardId throws on Trim, which the outer catch
                        // turns into the end of the whole listing.
                        Person person = new Person
                        {
                            FirstName = employeeRecc.FirstName,
                            LastName = employeeRecc.LastName,
                            Perno = employeeRecc.EmployeeId,
                            GetIoImage = employeeRecc.GetIoImage,
                            IsIoAllowed = employeeRecc.IsIoAllowed,
                            Manager = employeeRecc.Manager,
                            ManagerPassword = employeeRecc.ManagerPassword,
                            CardNumber = string.IsNullOrEmpty(employeeRecc.CardId.Trim()) ? "0" : employeeRecc.CardId.Trim(),
                            InClockName = employeeRecc.FirstName + " " + employeeRecc.LastName,
                            FullName = employeeRecc.FirstName + " " + employeeRecc.LastName,
                            CheckMethodType = 0,
                            IdentificationMode = BRIRARIA.FingerDataAccess.Enums.IdentificationMode.FingerPrintOrFaceOrCardOrPassword,
                            Section = sec.FirstOrDefault(section => section.Id == employeeRecc.SectionId),
                            Authority = 0,
                            CardNumberHex = string.Empty,
                            Description = string.Empty,
                            Faceprints = null,
                            FingerPrints = null,
                            IsRelayAllowed = employeeRecc.IsRelayAllowed
                        };
                        // A SectionId of 0 is treated as section 1, and the section is looked up
                        // again, replacing the match made in the initializer.
                        if (employeeRecc.SectionId == 0)
                            employeeRecc.SectionId = 1;
                        person.Section = sec.FirstOrDefault(x=>x.Id== employeeRecc.SectionId);

                        int validFpNumber = 0;
                        // Fingerprints holds one flag per finger slot; each set flag gives one
                        // Finger row without template bytes, FingerNumber being the 1-based slot
                        // and FingerIndex counting only set flags. For example flags false, true,
                        // true give FingerNumber 2 with index 0 and FingerNumber 3 with index 1.
                        for (int j = 0; j < employeeRecc.Fingerprints.Count(); j++)
                        {
                            if (employeeRecc.Fingerprints[j])
                            {
                                InTransferingFormatTemplate inTransferingFormatTemplatereciveTemplate = new InTransferingFormatTemplate
                                {
                                    Person = person,
                                    Id = 0,
                                    TemplateType = TemplateType.Finger,
                                    FingerNumber = j + 1,
                                    FingerIndex = fingerIndex,
                                    
                                    DeviceModel = ClockDeviceType.ST_PROR2,
                                    TemplateFingString = string.Empty,
                                    TemplateFing = null,
                                    HasError = false,
                                    HaveToBeDeleted = false,
                                    HaveToBeSaved = false,
                                    PersonName = person.FirstName + " " + person.LastName,
                                    Quality = 0,
                                    Identification = IdentificationMode.FingerPrintOrFaceOrCardOrPassword,
                                    Image = null,
                                    TemplateFace = null
                                };
                                // Each addition takes the list's own lock, so any reader that also
                                // locks users sees whole additions.
                                lock (users) users.Add(inTransferingFormatTemplatereciveTemplate);
                                fingerIndex++;
                                validFpNumber++;


                            }

                        }
                        // A person with no enrolled finger still gets one PersonalInfo row, with
                        // -1 as finger number and index, so name and card data are kept.
                        if (validFpNumber == 0)
                        {
                            InTransferingFormatTemplate inTransferingFormatTemplatereciveTemplate = new InTransferingFormatTemplate
                            {
                                Person = person,
                                Id = 0,
                                TemplateType = TemplateType.PersonalInfo,
                                PersonId = person.Perno,
                                CardNumber = person.CardNumber,
                                FingerNumber = -1,
                                FingerIndex = -1,
                                
                                DeviceModel = ClockDeviceType.ST_PROR2,
                                TemplateFingString = string.Empty,
                                TemplateFing = null,
                                HasError = false,
                                HaveToBeDeleted = false,
                                HaveToBeSaved = false,
                                PersonName = person.FirstName + " " + person.LastName,
                                Quality = 0,
                                Identification = IdentificationMode.FingerPrintOrFaceOrCardOrPassword
                            };
                            lock (users) users.Add(inTransferingFormatTemplatereciveTemplate);
                            fingerIndex++;
                        }

                        if(employeeRecList.Count > 0)
                            employeeRecList.RemoveAt(0);
                    }

                }
            }
            catch (Exception)
            {

            }

            // Any exception above ends the listing with the rows added so far, and true is
            // returned either way.
            return true;

        }

        private bool StartSensorManagement()
        {
            bool result = _clock.StartSensorManagement();
            // Waits half a second after starting sensor management, whatever its result.
            Thread.Sleep(500);
            return result;
        }

        public bool GetFingerPrintTemplate(ref InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            FingerPrint fingerPrint = null;

            int i;
            var finNumber = -1;
            byte[] fp = null;
            int fingerQuality = 101;
            // Scans the person's ten template positions, 0 to 9, for the one whose finger number
            // equals the requested FingerNumber.
            for (i = 0; i < 10; i++)
            {
                var res = (HdlcResults)_clock.GetTemplate(inTransferingFormatTemplate.PersonId, i, ref finNumber, ref fp, ref fingerQuality);
                // Any failed read stops the search with false, even if a later position holds the
                // finger.
                if (res != HdlcResults.Success)
                    return false;
                if (finNumber != inTransferingFormatTemplate.FingerNumber)
                    continue;
                // Data is copied only for a match at an even position, though the first match at
                // any position ends the search with true.
                if (i % 2 == 0)
                {
                    fingerPrint = new FingerPrint();
                    inTransferingFormatTemplate.FingerNumber = finNumber;
                    inTransferingFormatTemplate.FingerIndex = i;
                    inTransferingFormatTemplate.TemplateFing = fp;
                    inTransferingFormatTemplate.Quality = fingerQuality;
                    inTransferingFormatTemplate.SensorType = BRIRARIA.FingerDataAccess.Enums.SensorType.OpticalUMiTouch;
                }

                if (i % 2 == 1)
                {
                }

                return true;
            }


            // False when all ten positions were read and none matched.
            return false;
        }
        #endregion



        #region Send Template

        public bool SendToDevice(InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            // Takes PC control if it is not held; the upload goes ahead whatever the request
            // returns.
            if (!InPcMode)
                InPcMode = _clock.WaitForPcControl(true);

            SectionRecord sectionRec = new SectionRecord();
            // Only the section name is sent; a person without a section sends a null name.
            sectionRec.Name = inTransferingFormatTemplate.Person.Section?.Name;

            EmployeeRecord employeeRec = new EmployeeRecord();
            employeeRec.EmployeeId = inTransferingFormatTemplate.PersonId;
            employeeRec.FingerprintCount = 1;
            employeeRec.FirstName = inTransferingFormatTemplate.Person.FirstName.Trim();
            employeeRec.GetIoImage = inTransferingFormatTemplate.Person.GetIoImage;
            employeeRec.IsIoAllowed = inTransferingFormatTemplate.Person.IsIoAllowed;
            // Backspace characters are removed from the last name before trimming; a null
            // FirstName or LastName throws here, outside any catch.
            employeeRec.LastName = inTransferingFormatTemplate.Person.LastName.Replace("\u0008", string.Empty).Trim();
            employeeRec.Manager = inTransferingFormatTemplate.Person.Manager;
            // An empty or null card number is sent as "0", the same value GetUserListAsync uses
            // for blank cards.
            employeeRec.CardId = string.IsNullOrEmpty(inTransferingFormatTemplate.Person.CardNumber) ? "0" : inTransferingFormatTemplate.Person.CardNumber;
            employeeRec.ManagerPassword = inTransferingFormatTemplate.Person.ManagerPassword;
            employeeRec.PersonalImage = inTransferingFormatTemplate.Person.PersonelImage;
            employeeRec.IsRelayAllowed = inTransferingFormatTemplate.Person.IsRelayAllowed;
            employeeRec.Templates = new List<TemplateRecord>();
            var fingerIndex = 0;

            if (inTransferingFormatTemplate.TemplateType == TemplateType.Finger && inTransferingFormatTemplate.TemplateFing != null)
            {
                byte quality = 0;
                byte[] image = new byte[0];
                try
                {
                    // Quality must fit a byte; a value above 255 or below 0 throws, leaving
                    // quality 0 and the image empty because the image step is skipped.
                    quality = Convert.ToByte(inTransferingFormatTemplate.Quality);
                    // The fingerprint image is sent only when the settings move fingerprint
                    // images; otherwise an empty array goes.
                    if (_clockSetting.MoveFingerprintImage)
                    {
                        image = inTransferingFormatTemplate.Image;
                    }

                }
                catch (Exception)
                {


                }

                // Both template slots get the same bytes, and FingerIndex carries the 1-based
                // finger number rather than a position.
                TemplateRecord templateRecord = new TemplateRecord
                {
                    FingerIndex = (short)inTransferingFormatTemplate.FingerNumber,
                    Template1 = inTransferingFormatTemplate.TemplateFing,
                    Template2 = inTransferingFormatTemplate.TemplateFing,
                    TemplateImage = image,
                    Quality = quality
                };
                // With these fixed arguments the first rule of ShouldTemplateRotate applies: clock
                // type "st_vision" in Normal mode gives false, so no rotation happens.
                if (ShouldTemplateRotate(RotateImageMode.Normal, "st_vision",
                        ClockSensorType.ToString()))
                {
                    Suprema.UFMatcher matcher = new UFMatcher();
                    if (templateRecord.Template1 != null)
                        matcher.RotateTemplate(templateRecord.Template1, templateRecord.Template1.Length);

                    if (templateRecord.Template2 != null)
                        matcher.RotateTemplate(templateRecord.Template2, templateRecord.Template2.Length);
                }

                employeeRec.Templates.Add(templateRecord);

            }
            else
            {
                // Rows without finger bytes, such as person-info rows or finger rows whose bytes
                // were never loaded, send one placeholder with finger index 0xff and empty data,
                // so only the person and card are stored.
                employeeRec.Templates.Add(new TemplateRecord
                {
                    FingerIndex = (byte)0xff,
                    Template1 = new byte[0],
                    Template2 = new byte[0],
                    Quality = (byte)0,
                    TemplateImage = null
                });
            }

            try
            {
                // The employee picture and fingerprint image go according to the device settings;
                // any result other than Success, or an exception, gives false.
                var result = _clock.AddFullPersonItem(sectionRec, employeeRec, _clockSetting.MoveEmployeeImage, _clockSetting.MoveFingerprintImage);
                if (result == HdlcFullPersonItemResults.Success)
                    return true;
                return false;
            }
            catch (Exception)
            {

                return false;
            }
        }
        #endregion

        #region Delete Template

        /// <summary>
        /// Deletes each of the clock's ten template positions of the person, from the last down.
        /// </summary>
        public bool DeleteUser(long personId)
        {
            // Results of the ten deletes are not collected, so true comes back however many
            // positions held a template.
            if (!InPcMode)
                InPcMode = _clock.WaitForPcControl(true);
            for (int i = 9; i >= 0; i--)
                _clock.Sensor.DeleteTemplate(personId, i);
            return true;
        }

        public bool DeleteFingerTemplate(long personId, int fingerIndex)
        {
            if (!InPcMode)
                InPcMode = _clock.WaitForPcControl(true);
            // True only when the sensor reports the template's scan state as Deleted.
            return _clock.Sensor.DeleteTemplate(personId, fingerIndex).ScanState == ScanState.Deleted;
        }

        /// <summary>
        /// This clock keeps no face templates, so deleting one always reports failure.
        /// </summary>
        public bool DeleteFaceTemplate(long personId, int faceIndex)
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Null when the clock holds no picture for the person.
        /// </summary>
        public byte[] GetPersonelImage(long personelNumber)
        {
            // The stream is passed by reference, so the array comes from whatever stream
            // GetUserPicture leaves in the variable.
            var stream = new System.IO.MemoryStream();
            return _clock.GetUserPicture(personelNumber, ref stream) ? stream.ToArray() : null;
        }

        public void ReciveTemplatesFromDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            // The bar's total is the full list count, raised before the first send.
            SetProgressBar(templatesList.Count);
            foreach (var inTransferingFormatTemplate in templatesList)
            {
                // Cancellation throws out of the loop, so the end event is not raised in that
                // case.
                token.ThrowIfCancellationRequested();
                // The send result is not checked, so a person whose upload fails still advances
                // the progress bar.
                SendToDevice(inTransferingFormatTemplate);
                IncreaseProgressBar();
            }
            ProgressBarEnd();
        }

        /// <summary>
        /// Fills in the template bytes (and the picture when the settings move it) of each clock
        /// row and queues it for saving to the database.
        /// </summary>
        public void SendTemplatesToDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            SetProgressBar(templatesList.Count);
            foreach (var item in templatesList)
            {
                token.ThrowIfCancellationRequested();
                var record = item;
                // Only finger rows without bytes, as GetUserListAsync produces them, are read from
                // the clock; a row whose read fails is still queued.
                if (record.TemplateType == TemplateType.Finger && record.TemplateFing == null)
                    GetFingerPrintTemplate(ref record);
                // When the settings move employee pictures, the person's image is replaced and
                // becomes null if the clock has none.
                if (_clockSetting.MoveEmployeeImage)
                    record.Person.PersonelImage = GetPersonelImage(record.Person.Perno);
                // The add runs under DataBaseTemplates.DataBaseTemplatesLock so it does not
                // interleave with other code holding that lock.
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
            // Runs the copy on a thread-pool task with no cancellation and returns at once;
            // exceptions in the task do not reach the caller.
            Task.Factory.StartNew(() => SendTemplatesToDataBase(templatesList, CancellationToken.None));
        }

        #region Event

        public EventHandler<ProgressBarEventArgs> ProgressBarChangEventHandler { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rules are checked in order and the first match decides, and all string tests are on
        /// lowercase text. For example ("st_vision", Normal) stops at the first rule with false,
        /// ("st_pror2", Normal) passes it and returns true at the "r2" rule, and an "st-pro" clock
        /// with an "optical" sensor in Mirror mode returns false at the fourth rule.
        /// </summary>
        public bool ShouldTemplateRotate(RotateImageMode rotateImageMode, string clockType, string sensorType)
        {
            if (clockType.ToLower().Contains("st_shine") || clockType.ToLower().Contains("st_vision"))
            {

                if (rotateImageMode == RotateImageMode.Mirror)
                    return true;
                if (rotateImageMode == RotateImageMode.Normal)
                    return false;
            }

            if (clockType.ToLower().Contains("r2"))
            {
                if (rotateImageMode == RotateImageMode.Mirror)
                    return false;
                if (rotateImageMode == RotateImageMode.Normal)
                    return true;
            }

            if (sensorType.ToLower().Contains("stmicrotouchchip"))
            {

                if (rotateImageMode == RotateImageMode.Mirror)
                    return true;
                if (rotateImageMode == RotateImageMode.Normal)
                    return false;

            }

            if (clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical"))
            {
                if (rotateImageMode == RotateImageMode.Mirror)
                    return false;
                if (rotateImageMode == RotateImageMode.Normal)
                    return true;
            }



            // Reached when no earlier rule returned, as for a clock type matching none of the
            // names; for example ("other", Normal) returns true through the third clause.
            return (clockType.ToLower().Equals("st_vision") ||

                    (rotateImageMode == RotateImageMode.Mirror && clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical"))
                    || (rotateImageMode == RotateImageMode.Normal && !clockType.ToLower().Contains("st-pro"))
                    || (rotateImageMode == RotateImageMode.Normal && clockType.ToLower().Contains("st-pro") && !(sensorType.ToLower().Contains("optical")))
                    );
        }

        #endregion
        #endregion





        #region tmp
        public EventHandler<ProgressBarEventArgs> SetProgressBarEventHandler { get; set; }
        public EventHandler IncreaseProgressBarEventHandler { get; set; }
        public EventHandler EndProgressBarEventHandler { get; set; }
        #endregion
        #region SetProgressBar

        private void SetProgressBar(int totalCount)
        {
            ProgressBarEventArgs args = new ProgressBarEventArgs();
            args.TotalCount = totalCount;
            // Raised with a null sender; with no handler set, nothing happens, and the same holds
            // for the two helpers below.
            SetProgressBarEventHandler?.Invoke(null, args);
        }

        private void IncreaseProgressBar()
        {
            IncreaseProgressBarEventHandler?.Invoke(null, new EventArgs());
        }

        private void ProgressBarEnd()
        {
            EndProgressBarEventHandler?.Invoke(null, new EventArgs());
        }

        #endregion

        public EventHandler<ClockControlButtonsAbilityEventArgs> ClockControlButtonsAbilityEventHandler { get; set; }
    }
}
