/*
 * Adapts a networked face-and-finger clock to the IClock contract by wrapping a StClockZ device
 * built over the TCP/IP connection in the clock parameters. Reading runs from GetUserListAsync
 * through StFaceFingerUserInfoToInTransferingFormatTemplate and the identification-mode mappings,
 * turning each device user into one or more transfer rows. Writing runs from SendToDevice through
 * SetUserInfo, which can also push the person's image. ReciveTemplatesFromDataBase clones database
 * rows and stages them in _inDeviceInTransferingFormatTemplates after
 * CheckCanAddToDeviceAndProduceNewMessage. SendTemplatesToDataBase passes device rows through
 * CheckExistedTemplatesAndSetIndex before queuing them on DataBaseTemplates' save list. Rejections
 * are added per person to MessageBoxManager.Messages, and each batch ends with a MessageBoxManager
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeviceManagement.Controls.Messages;
using DeviceManagement.Controls.Other;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;

namespace DeviceManagement.Controls.Clocks
{
    public partial class FingFaceZkClock : IClock
    {
        /// <summary>
        /// Rows staged for this clock from the database. ReciveTemplatesFromDataBase continues
        /// numbering after the highest Id here and appends accepted rows, and
        /// CheckCanAddToDeviceAndProduceNewMessage searches it for duplicates. Being a BindingList,
        /// it can raise change notifications to anything bound to it.
        /// </summary>
        private BindingList<InTransferingFormatTemplate> _inDeviceInTransferingFormatTemplates = new BindingList<InTransferingFormatTemplate>();
        /// <summary>
        /// Every row that ReciveTemplatesFromDataBase accepts is appended here as well as to
        /// _inDeviceInTransferingFormatTemplates.
        /// </summary>
        private List<InTransferingFormatTemplate> _mustCopyToClock = new List<InTransferingFormatTemplate>();
        /// <summary>
        /// Set by Dispose. GetUserListAsync checks it before converting each buffered user and
        /// returns early once it is true.
        /// </summary>
        private bool _mustClose = false;
        private bool _deleteAll = false;
        /// <summary>
        /// Every device operation in this class goes through this wrapper. The constructor creates
        /// it as a StClockZ over _connection.
        /// </summary>
        private FaceFingerDevice _faceFingerDevice;
        private TCPIPConnection _connection;
        private FingFaceContext _fingFaceContext;
        private List<InTransferingFormatTemplate> _mustDeleteFromClock = new List<InTransferingFormatTemplate>();
        /// <summary>
        /// Settings for this clock. The code reads MoveEmployeeImage, DumpingBasedOn, DetectionType
        /// and Model from it to decide image transfer, identity mapping and template restrictions.
        /// </summary>
        private readonly ClockDevice _clockSetting;
        /// <summary>
        /// clockPararmeter.Connection must be a TCPIPConnection, because the explicit cast throws
        /// InvalidCastException for any other connection type.
        /// </summary>
        public FingFaceZkClock(ClockPararmeter clockPararmeter)
        {
            _connection = (TCPIPConnection)clockPararmeter.Connection;
            _faceFingerDevice = new StClockZ(_connection);
            _fingFaceContext = new FingFaceContext();
            _clockSetting = clockPararmeter.ClockDevice;
        }

        public DeviceType DeviceType => DeviceType.FingFaceZk;
        /// <summary>
        /// Reports the wrapper's live state rather than a cached value.
        /// </summary>
        public bool Connected => _faceFingerDevice.Connected;
        public ClockStates ClockState { get; set; }
        public ClockStates ClockStates { get; set; }
        /// <summary>
        /// Of the capacity and info properties, only TotalCapacity, FirmWareVersion and Model are
        /// assigned in this class, all by GetDeviceInfo. The others keep whatever callers set.
        /// </summary>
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
        public void Disconnect()
        {
            _faceFingerDevice.Disconnect();
        }
        public bool TestConnection()
        {
            return _faceFingerDevice.TestConnection();
        }

        /// <summary>
        /// Makes three separate device queries in sequence. If one throws, the properties after it
        /// keep their previous values.
        /// </summary>
        public void GetDeviceInfo()
        {
            TotalCapacity = _faceFingerDevice.GetDeviceCapacity();
            FirmWareVersion = _faceFingerDevice.GetFirmwareVersion();
            Model = _faceFingerDevice.GetModel();
        }

        /// <summary>
        /// The flag is raised before the device is disposed, so a draining GetUserListAsync loop
        /// returns at its next check instead of continuing to convert users.
        /// </summary>
        public void Dispose()
        {
            _mustClose = true;
            _faceFingerDevice.Dispose();
        }

        /// <summary>
        /// The image is sent only after the user record is accepted and only when MoveEmployeeImage
        /// is set. The return value reflects the user write alone, not the image send.
        /// </summary>
        public bool SetUserInfo(StFaceFingerUserInfo faceFingerUserInfo)
        {
            if (_faceFingerDevice.SetUserInfo(faceFingerUserInfo))
            {
                if (_clockSetting.MoveEmployeeImage)
                {
                    // This is the same startup-relative folder that GetPersonelImage reads from.
                    // The trailing backslash lets a file name be appended directly.
                    var imagePath = Application.StartupPath + "\\PersonelImages\\";
                    _faceFingerDevice.SendImageToDevice(faceFingerUserInfo.Id.ToString(CultureInfo.InvariantCulture), imagePath);

                }
                return true;
            }
            return false;
        }

        public bool DeleteUser(long userId)
        {
            return _faceFingerDevice.DeleteUser(userId);
        }

        public bool DeleteFingerTemplate(long userId, int fingerIndex)
        {
            return _faceFingerDevice.DeleteUserFingerTemplate(userId, fingerIndex);
        }

        public bool DeleteFaceTemplate(long userId, int faceIndex)
        {
            return _faceFingerDevice.DeleteUserFaceTemplate(userId, faceIndex);
        }

        /// <summary>
        /// A background task fills stFaceUserInfoList from the device while this thread takes
        /// entries from its front. Each entry is converted into rows using dumpingBasedOn and
        /// clockModel, and the rows are added to users.
        /// </summary>
        public bool GetUserListAsync(ref List<InTransferingFormatTemplate> users, ref bool isEndedFaceZkClock, DumpingBasedOn dumpingBasedOn, FingFaceContext fingFaceContext, ClockDeviceType clockModel)
        {
            List<StFaceFingerUserInfo> stFaceUserInfoList = new List<StFaceFingerUserInfo>();
            bool isEndedFaceDevice = false;
            var readTask = Task.Factory.StartNew(() => isEndedFaceDevice = _faceFingerDevice.GetUserListAsync(ref stFaceUserInfoList));
            // Keeps looping while the reader has neither finished nor faulted, or while entries
            // are still buffered. Once the reader ends, the remaining entries are still drained
            // before the loop exits.
            while (!(isEndedFaceDevice || readTask.IsFaulted) || (stFaceUserInfoList != null && stFaceUserInfoList.Count > 0))
            {
                if (stFaceUserInfoList != null && stFaceUserInfoList.Count > 0)
                {
                    // Entries are always taken from the front. A null entry is dropped with
                    // RemoveAt(0) so it cannot stall the loop.
                    var oToCopyStFace = stFaceUserInfoList.First();
                    if (oToCopyStFace != null)
                    {
                        // Returns true without waiting for the read task when Dispose has been
                        // called.
                        if (_mustClose) return true;
                        stFaceUserInfoList.Remove(oToCopyStFace);
                        var list = (StFaceFingerUserInfoToInTransferingFormatTemplate(oToCopyStFace, dumpingBasedOn, clockModel));
                        foreach (var inTransferingFormatTemplate in list)
                        {
                            // Locks the users list object, so any code locking the same list never
                            // sees a partial addition.
                            lock (users) users.Add(inTransferingFormatTemplate);
                        }
                    }
                    else stFaceUserInfoList.RemoveAt(0);
                }
            }
            // If the device read faulted, Wait rethrows its exception wrapped in an
            // AggregateException, so a failed read surfaces here rather than returning true.
            readTask.Wait();
            return true;
        }

        /// <summary>
        /// Returns true when any character code is above 255, meaning outside the single-byte
        /// Latin-1 range. For example, "Ali" gives false and an empty string gives false. A null
        /// input throws from Any.
        /// </summary>
        public bool ContainsUnicodeCharacter(string input)
        {
            return input.Any(c => c > 255);
        }


        /// <summary>
        /// Asks the device to write the person's image into the folder, then reads
        /// "&lt;personelNumber&gt;.jpg" back; for example, 1234 reads PersonelImages\1234.jpg. Any
        /// failure, from the device or a missing file, returns null.
        /// </summary>
        public byte[] GetPersonelImage(long personelNumber)
        {
            try
            {
                var imagePath = Application.StartupPath + "\\PersonelImages\\";
                _faceFingerDevice.GetImageFromDevice(personelNumber.ToString(CultureInfo.InvariantCulture),
                    imagePath);
                return File.ReadAllBytes(imagePath + personelNumber + ".jpg");
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a device user record with normal authority, using Perno as the device Id and the
        /// card number and password from the row. Returns false on any exception, otherwise the
        /// result of SetUserInfo.
        /// </summary>
        public bool SendToDevice(InTransferingFormatTemplate mustCopyTemplate)
        {
            try
            {
                StFaceFingerUserInfo stFaceUserInfo = new StFaceFingerUserInfo
                {
                    Authority = FaceIdAuthority.FaceIdAuthorityNormalUser,
                    CardNumber = mustCopyTemplate.CardNumber,
                    Id = mustCopyTemplate.Person.Perno,
                    Password = mustCopyTemplate.Person.Password,

                };
                // FaceData is always non-null, so a finger-only or info-only row is sent with an
                // empty face list.
                stFaceUserInfo.FaceData = new List<string>();
                // Face templates take precedence over the finger template. If TemplateFace is set,
                // every face template is copied and TemplateFing is not sent.
                if (mustCopyTemplate.TemplateFace != null)
                {
                    stFaceUserInfo.FaceData = new List<string>();
                    foreach (var face in mustCopyTemplate.TemplateFace)
                    {
                        stFaceUserInfo.FaceData.Add(face.Template);
                    }
                }
                else if (mustCopyTemplate.TemplateFing != null)
                {
                    // Only the row's single finger is sent, stored under the row's FingerIndex,
                    // with its bytes turned into the device's string form.
                    StFaceFingerUserInfo.Finger finger = new StFaceFingerUserInfo.Finger
                    {
                        Template = InTransferingFormatTemplate.GetString(mustCopyTemplate.TemplateFing),
                        FingerIndex = mustCopyTemplate.FingerIndex
                    };
                    stFaceUserInfo.FingerData.Add(finger);
                }

                // A null or whitespace-only in-clock name falls back to the person's name.
                string name = mustCopyTemplate.InClockName;
                if (name == null || name.Trim() == string.Empty)
                    name = mustCopyTemplate.PersonName;
                // Padding with 11 spaces keeps Substring(0, 11) from throwing on short names, and
                // Trim removes the padding again. For example, "Ali" becomes "Ali" and
                // "Christopher Lee" becomes "Christopher". If both names are null, the
                // concatenation yields only spaces, which trim to an empty name.
                name = name + "           ";
                stFaceUserInfo.UserName = name.Substring(0, 11).Trim();
                stFaceUserInfo.PersonalNumber = mustCopyTemplate.Person.Perno.ToString(CultureInfo.InvariantCulture);
                stFaceUserInfo.VerifyStyle = IdentificationModeToZkVerfiyStyle(mustCopyTemplate.Identification);
                // Goes through SetUserInfo rather than the device directly, so the image push
                // applies here too.
                return SetUserInfo(stFaceUserInfo);
            }
            catch (Exception)
            {
                return false;

            }

        }

        /// <summary>
        /// For each given row, finds the database row with the same Id and clones it with a fresh
        /// Id, HaveToBeSaved true and HaveToBeDeleted false. When dumping by card number, it
        /// rebases the person on the card number. Clones that pass the add checks are staged in the
        /// in-device and copy lists.
        /// </summary>
        public void ReciveTemplatesFromDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            List<InTransferingFormatTemplate> ReservedTemplatesList = new List<InTransferingFormatTemplate>();
            // Seeds numbering from the highest staged Id, or 0 when nothing is staged. For
            // example, staged Ids 3, 7 and 5 give new rows 8, 9 and so on. The counter advances
            // even for clones that are later rejected.
            int id = 0;
            if (_inDeviceInTransferingFormatTemplates.Count > 0)
                id = _inDeviceInTransferingFormatTemplates.OrderBy(transferingFormatTemplate => transferingFormatTemplate.Id).Last().Id;
            for (int i = 0; i < templatesList.Count; i++)
            {
                var inGridData = templatesList[i];
                // Rows whose Id has no match in the database list are skipped without any message.
                var iGot =
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.FirstOrDefault(
                        transferingFormatTemplate => transferingFormatTemplate.Id == inGridData.Id);
                if (iGot != null)
                {
                    InTransferingFormatTemplate newInTransferingFormatTemplate = new InTransferingFormatTemplate
                    {
                        Person = iGot.Person,
                        CardNumber = iGot.CardNumber,
                        FingerNumber = iGot.FingerNumber,
                        Id = ++id,
                        FingerPrint = iGot.FingerPrint,
                        SensorType = iGot.SensorType,
                        Identification = iGot.Identification,
                        TemplateFing = iGot.TemplateFing,
                        FingerIndex = iGot.FingerIndex,
                        TemplateFace = iGot.TemplateFace,
                        PersonName = iGot.PersonName,
                        DeviceModel = iGot.DeviceModel,
                        Quality = iGot.Quality,
                        PersonId = iGot.PersonId,
                        InClockName = iGot.InClockName,
                        TemplateType = iGot.TemplateType,
                        Image = iGot.Image,
                        FaceDataId = iGot.FaceDataId,
                        Message = iGot.Message,
                        HaveToBeDeleted = false,
                        TemplateFingString = iGot.TemplateFingString,
                        SetImageButton = iGot.SetImageButton,
                        GetImageButton = iGot.GetImageButton,
                        HasError = iGot.HasError,
                        HaveToBeSaved = true,
                        Status = iGot.Status,
                        PersonalCode = iGot.PersonalCode,
                        StatusImage = iGot.StatusImage,
                        SetNameButton = iGot.SetNameButton,
                        LastScanErrorState = iGot.LastScanErrorState
                    };
                    // When dumping by card number, a non-empty card number that differs from the
                    // Perno text replaces the Person with a new one whose Perno is the parsed card
                    // number. For example, Perno 1001 with card "55012" becomes Perno 55012. The
                    // card text must parse as a long, since Convert.ToInt64 throws otherwise and
                    // nothing here catches it.
                    if (_clockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
                    {
                        if (newInTransferingFormatTemplate.Person.Perno.ToString() != newInTransferingFormatTemplate.Person.CardNumber
                            && newInTransferingFormatTemplate.Person.CardNumber != string.Empty)
                        {
                            Person p = new Person()
                            {
                                Perno = Convert.ToInt64(newInTransferingFormatTemplate.Person.CardNumber),
                                CardNumber = newInTransferingFormatTemplate.Person.CardNumber,
                                Authority = newInTransferingFormatTemplate.Person.Authority,
                                CheckMethodType = newInTransferingFormatTemplate.Person.CheckMethodType,
                                Description = newInTransferingFormatTemplate.Person.Description,
                                FirstName = newInTransferingFormatTemplate.Person.FirstName,
                                FullName = newInTransferingFormatTemplate.Person.FullName,
                                GetIoImage = newInTransferingFormatTemplate.Person.GetIoImage,
                                IdentificationMode = newInTransferingFormatTemplate.Person.IdentificationMode,
                                InClockName = newInTransferingFormatTemplate.Person.InClockName,
                                IsIoAllowed = newInTransferingFormatTemplate.Person.IsIoAllowed,
                                IsRelayAllowed = newInTransferingFormatTemplate.Person.IsRelayAllowed,
                                LastName = newInTransferingFormatTemplate.Person.LastName,
                                Manager = newInTransferingFormatTemplate.Person.Manager,
                                ManagerPassword = newInTransferingFormatTemplate.Person.ManagerPassword,
                                Password = newInTransferingFormatTemplate.Person.Password,
                                PersonelImage = newInTransferingFormatTemplate.Person.PersonelImage,
                                TempraryCheckMethodType = newInTransferingFormatTemplate.Person.TempraryCheckMethodType,
                                TempraryIdentificationMode = newInTransferingFormatTemplate.Person.TempraryIdentificationMode,
                                TempraryOpenDoorType = newInTransferingFormatTemplate.Person.TempraryOpenDoorType,

                            };
                            // Assigning a new Person leaves the database row's Person object
                            // unchanged.
                            newInTransferingFormatTemplate.Person = p;
                        }
                    }
                    // The check takes the row by ref and may downgrade a finger row to personal
                    // info, so the staged row is the possibly rewritten one.
                    if (CheckCanAddToDeviceAndProduceNewMessage(ref newInTransferingFormatTemplate))
                    {
                        ReservedTemplatesList.Add(newInTransferingFormatTemplate);
                        _inDeviceInTransferingFormatTemplates.Add(newInTransferingFormatTemplate);
                        _mustCopyToClock.Add(newInTransferingFormatTemplate);
                    }
                }
            }
            // Called once per batch, after every row's messages have been added.
            MessageBoxManager.CopyTemplatesToDevice();
        }

        /// <summary>
        /// Each row is turned into a fresh copy by CheckExistedTemplatesAndSetIndex, which also
        /// sets the finger index. Rows it rejects come back null and are skipped. Accepted rows are
        /// enriched from the clock and queued on DataBaseTemplates' save list.
        /// </summary>
        public void SendTemplatesToDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            var list = new List<InTransferingFormatTemplate>();
            foreach (var inTransferingFormatTemplate in templatesList)
            {
                var newInTransferingFormatTemplate = CheckExistedTemplatesAndSetIndex(inTransferingFormatTemplate);
                
                if (newInTransferingFormatTemplate != null)
                {
                    if (_clockSetting.MoveEmployeeImage)
                    {
                        // GetPersonelImage returns null on any failure, so PersonelImage can end
                        // up null here.
                        byte[] imageBytes = GetPersonelImage(newInTransferingFormatTemplate.Person.Perno);
                        newInTransferingFormatTemplate.Person.PersonelImage = (imageBytes);
                    }
                    // A finger row without template bytes is refilled from the clock. Each such
                    // row re-reads the whole user list, and the row is queued whether or not a
                    // template was found.
                    if (newInTransferingFormatTemplate.TemplateType == TemplateType.Finger && newInTransferingFormatTemplate.TemplateFing == null)
                    {
                        bool b = GetFingerPrintTemplate(ref newInTransferingFormatTemplate);
                    }
                    // Adds under DataBaseTemplatesLock, so any other code taking the same lock
                    // cannot interleave with this addition.
                    lock ((DataBaseTemplates.DataBaseTemplatesLock))
                    {
                        DataBaseTemplates.AddToSaveList(newInTransferingFormatTemplate);
                    }
                }
            }
            // Called once after the whole list has been processed.
            MessageBoxManager.CopyTemplatesToPcError();
        }

        /// <summary>
        /// Deletes every user the clock lists.
        /// </summary>
        public bool DeleteAll()
        {
            var users = new List<StFaceFingerUserInfo>();
            // The whole user list is read before any delete starts.
            _faceFingerDevice.GetUserListAsync(ref users);
            // All stops at the first failed delete and returns false, leaving the later users on
            // the clock. An empty user list returns true.
            return users.All(user => _faceFingerDevice.DeleteUser(user.Id));
        }

        /// <summary>
        /// Reads the person's template for the row's finger number back from the clock's user list.
        /// </summary>
        public bool GetFingerPrintTemplate(ref InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            var users = new List<StFaceFingerUserInfo>();
            _faceFingerDevice.GetUserListAsync(ref users);
            // The row's FingerNumber holds the device's finger index, because the converter stores
            // the device index there and sets FingerIndex to 0.
            var perno = inTransferingFormatTemplate.Person.Perno;
            var fingerNumber = inTransferingFormatTemplate.FingerNumber;
            // Matches a device user whose Id equals Perno and whose finger has FingerIndex equal
            // to the row's FingerNumber. For example, Perno 42 with FingerNumber 3 takes user 42's
            // finger at index 3. With no match, the row is left unchanged and false is returned.
            var finger = users.Where(user => user.Id == perno && user.FingerData != null)
                .SelectMany(user => user.FingerData).FirstOrDefault(f => f.FingerIndex == fingerNumber);
            if (finger == null)
                return false;
            inTransferingFormatTemplate.TemplateFingString = finger.Template;
            inTransferingFormatTemplate.TemplateFing = InTransferingFormatTemplate.GetBytes(finger.Template);
            return true;
        }

        /// <summary>
        /// Returns as soon as the task is queued. The caller gets no completion signal, result or
        /// exception from it.
        /// </summary>
        public void SendTemplatesToDataBaseStartTask(List<InTransferingFormatTemplate> templatesList)
        {
            Task.Factory.StartNew(() => SendTemplatesToDataBase(templatesList, CancellationToken.None));
        }

        public EventHandler<ProgressBarEventArgs> ProgressBarChangEventHandler { get; set; }

        private void Add(InTransferingFormatTemplate temp,
            ref BindingList<InTransferingFormatTemplate> list)
        {
            list.Add(temp);
        }

        /// <summary>
        /// Converts one device user into rows: a single Face row carrying all face templates if
        /// there are any, one Finger row per finger, and a single PersonalInfo row only when there
        /// are neither. First and last names come from a database person matched by card-number
        /// text equal to the device Id when dumping by card, or by Perno otherwise. With no match,
        /// both names are empty.
        /// </summary>
        private List<InTransferingFormatTemplate> StFaceFingerUserInfoToInTransferingFormatTemplate(StFaceFingerUserInfo stFaceUserInfo, DumpingBasedOn dumpingBasedOn, ClockDeviceType ClockModel)
        {
            var inTransferingFormatTemplateList = new List<InTransferingFormatTemplate>();
            // A new context is created for each converted user, so each call queries the persons
            // store afresh.
            FingFaceContext FingFaceContext = new FingFaceContext();
            bool haveFace = false;
            bool haveFing = false;
            // haveCard is never set to true here. As a result, DetectIdentificationMode can only
            // return FingerPrintOrFace, FingerPrintOnly, FaceOnly or, with no templates, CardOnly.
            bool haveCard = false;
            Person personToTransfer;
            if (dumpingBasedOn == DumpingBasedOn.CardNumber)
                personToTransfer = FingFaceContext.Persons.FirstOrDefault(p => p.CardNumber == stFaceUserInfo.Id.ToString());
            else
                personToTransfer = FingFaceContext.Persons.FirstOrDefault(p => p.Perno == stFaceUserInfo.Id);
            string firstName = string.Empty;
            string lastName = string.Empty;
            if (personToTransfer != null)
            {
                firstName = personToTransfer.FirstName;
                lastName = personToTransfer.LastName;
            }
            // Rows take their device model from _clockSetting, not from the clockModel argument.
            ClockDeviceType deviceModel = _clockSetting.Model;
            // Device fields fill the identity, while IdentificationMode comes from the device's
            // verify style. This is separate from each row's Identification, which is derived from
            // the templates present.
            Person person = new Person()
            {
                Perno = Convert.ToInt64(stFaceUserInfo.Id),
                CardNumber = stFaceUserInfo.CardNumber,
                Password = stFaceUserInfo.Password,
                InClockName = stFaceUserInfo.UserName,
                FirstName = firstName,
                LastName = lastName,
                FullName = firstName + " " + lastName,
                IsIoAllowed = true,
                IsRelayAllowed = true,
                IdentificationMode = ZkVerifyStyleToIdentificationMode(stFaceUserInfo.VerifyStyle)
            };
            // Every row built below shares this one Person instance, so a change to one row's
            // Person shows on all of that user's rows.
            personToTransfer = person;

            if (stFaceUserInfo.FaceData != null && stFaceUserInfo.FaceData.Count > 0)
            {
                haveFace = true;
            }
            if (stFaceUserInfo.FingerData != null && stFaceUserInfo.FingerData.Count > 0)
            {
                haveFing = true;
            }
            // All face templates go into one row, with TemplateType Face and SensorType
            // FaceDevice.
            if (stFaceUserInfo.FaceData != null)
                if (stFaceUserInfo.FaceData.Count > 0)
                {
                    InTransferingFormatTemplate inTransferingFormatTemplate = new InTransferingFormatTemplate
                    {
                        Person = personToTransfer,
                        CardNumber = stFaceUserInfo.CardNumber,
                        DeviceModel = deviceModel
                    };

                    inTransferingFormatTemplate.TemplateFace = new List<FacePrintData>();
                    foreach (var faceData in stFaceUserInfo.FaceData)
                    {
                        FacePrintData fData = new FacePrintData()
                        {
                            Template = faceData
                        };

                        inTransferingFormatTemplate.TemplateFace.Add(fData);
                    }
                    inTransferingFormatTemplate.TemplateType = TemplateType.Face;
                    inTransferingFormatTemplate.Identification = DetectIdentificationMode(haveFace, haveFing, haveCard);
                    inTransferingFormatTemplate.SensorType = BRIRARIA.FingerDataAccess.Enums.SensorType.FaceDevice;
                    inTransferingFormatTemplateList.Add(inTransferingFormatTemplate);
                }

            if (stFaceUserInfo.FingerData != null)
                if (stFaceUserInfo.FingerData.Count > 0)
                {
                    // Each finger becomes its own row carrying the template both as text and as
                    // bytes.
                    foreach (var stUserInfoFingerData in stFaceUserInfo.FingerData)
                    {
                        InTransferingFormatTemplate newTemplate = new InTransferingFormatTemplate
                        {
                            Person = personToTransfer,
                            CardNumber = stFaceUserInfo.CardNumber,
                            DeviceModel = deviceModel
                        };
                        newTemplate.TemplateType = TemplateType.Finger;
                        newTemplate.TemplateFingString = stUserInfoFingerData.Template;
                        newTemplate.TemplateFing = InTransferingFormatTemplate.GetBytes(stUserInfoFingerData.Template);
                        // The device's finger index is kept in FingerNumber, and FingerIndex
                        // starts at 0. CheckExistedTemplatesAndSetIndex later sets FingerIndex
                        // from the database when the finger already exists there.
                        newTemplate.FingerNumber = stUserInfoFingerData.FingerIndex;
                        newTemplate.FingerIndex = 0;
                        newTemplate.Identification = DetectIdentificationMode(haveFace, haveFing, haveCard);
                        // SensorType is set only for the Muprox model. Finger rows from other
                        // models keep the type's default.
                        if (_clockSetting.Model == ClockDeviceType.Muprox)
                        {
                            newTemplate.SensorType = BRIRARIA.FingerDataAccess.Enums.SensorType.MuproxDevice;
                        }
                        inTransferingFormatTemplateList.Add(newTemplate);
                    }
                }

            // A user with neither face nor finger data still yields one row, marked by the same -1
            // finger values that the SmartCardOnly downgrade uses.
            if (!haveFace && !haveFing)
            {
                InTransferingFormatTemplate newTemplate = new InTransferingFormatTemplate
                {
                    Person = personToTransfer,
                    CardNumber = stFaceUserInfo.CardNumber,
                    DeviceModel = deviceModel
                };
                newTemplate.TemplateType = TemplateType.PersonalInfo;
                newTemplate.FingerIndex = -1;
                newTemplate.FingerNumber = -1;
                newTemplate.Identification = DetectIdentificationMode(haveFace, haveFing, haveCard);
                inTransferingFormatTemplateList.Add(newTemplate);
            }
            return inTransferingFormatTemplateList;
        }

        /// <summary>
        /// The first matching branch wins, so order matters. For example, finger and face without
        /// card give FingerPrintOrFace, finger alone gives FingerPrintOnly, and no flags give
        /// CardOnly.
        /// </summary>
        private IdentificationMode DetectIdentificationMode(bool haveFace, bool haveFing, bool haveCard)
        {
            if (haveCard && haveFace && haveFing)
                return IdentificationMode.FingerPrintOrFaceOrCardOrPassword;
            else if (haveFing && haveCard)
                return IdentificationMode.FingerPrintOrCard;
            else if (haveFace && haveCard)
                return IdentificationMode.FaceOrCard;
            else if (haveFing && haveFace)
                return IdentificationMode.FingerPrintOrFace;
            else if (haveFing)
                return IdentificationMode.FingerPrintOnly;
            else if (haveFace)
                return IdentificationMode.FaceOnly;
            else
                return IdentificationMode.CardOnly;
        }

        /// <summary>
        /// Maps the device's verify style to the application's mode. Both Open and any unlisted
        /// style map to None, so the two cannot be told apart afterwards.
        /// </summary>
        private IdentificationMode ZkVerifyStyleToIdentificationMode(ZkVerifyStyle verifyStyle)
        {
            switch (verifyStyle)
            {
                case ZkVerifyStyle.CardOnly:
                    return IdentificationMode.CardOnly;
                case ZkVerifyStyle.CardAndFingerAndPassword:
                    return IdentificationMode.FingerPrintAndPasswordAndCard;
                case ZkVerifyStyle.CardAndFingerOrPasswordAndFaceOrPalm:
                    return IdentificationMode.CardAndFingerPrintOrPasswordAndFaceOrPalm;
                case ZkVerifyStyle.CardAndFingerAndPasswordAndFaceOrPalm:
                    return IdentificationMode.CardAndFingerPrintAndPasswordAndFaceOrPalm;
                case ZkVerifyStyle.FaceOrPalm:
                    return IdentificationMode.FaceOnly;
                case ZkVerifyStyle.FingerOrFace:
                    return IdentificationMode.FingerPrintOrFace;
                case ZkVerifyStyle.FingerAndPasswordAndFace:
                    return IdentificationMode.FingerPrintAndFaceAndPassword;
                case ZkVerifyStyle.FaceOrCard:
                    return IdentificationMode.FaceOrCard;
                case ZkVerifyStyle.CardOrFingerOrPasswordOrFaceOrPalm:
                    return IdentificationMode.FingerPrintOrFaceOrCardOrPassword;
                case ZkVerifyStyle.CardOrFingerOrPasswordOrFaceOrPalmOrIris:
                    return IdentificationMode.CardOrFingerPrintOrFaceOrPalmOrIrisOrPassword;
                case ZkVerifyStyle.FingerOrPalm:
                    return IdentificationMode.FingerPrintOrPalm;
                case ZkVerifyStyle.FaceAndPalm:
                    return IdentificationMode.FaceAndPalm;
                case ZkVerifyStyle.FaceAndPassword:
                    return IdentificationMode.FaceAndPassword;
                case ZkVerifyStyle.FingerAndFace:
                    return IdentificationMode.FingerPrintAndFace;
                case ZkVerifyStyle.FingerAndPalm:
                    return IdentificationMode.FingerPrintAndPalm;
                case ZkVerifyStyle.FingerAndPasswordAndPalm:
                    return IdentificationMode.FingerPrintAndPasswordAndPalm;
                case ZkVerifyStyle.FingerAndPassword:
                    return IdentificationMode.FingerPrintAndPassword;
                case ZkVerifyStyle.CardOrPassword:
                    return IdentificationMode.CardOrPassword;
                case ZkVerifyStyle.FingerOnly:
                    return IdentificationMode.FingerPrintOnly;
                case ZkVerifyStyle.CardAndFingerOrPasswordAndFaceOrPalmOrIris:
                    return IdentificationMode.CardAndFingerPrintOrIrisOrPasswordAndFaceOrPalm;
                case ZkVerifyStyle.Open:
                    return IdentificationMode.None;
                case ZkVerifyStyle.FingerOrCard:
                    return IdentificationMode.FingerPrintOrCard;
                default:
                    return IdentificationMode.None;
            }
        }

        /// <summary>
        /// Reverse mapping used by SendToDevice. Round trips are not always exact. For example,
        /// FaceOnly becomes FaceOrPalm and comes back as FaceOnly, while None becomes Open and
        /// comes back as None.
        /// </summary>
        private ZkVerifyStyle IdentificationModeToZkVerfiyStyle(IdentificationMode identificationMode)
        {
            switch (identificationMode)
            {
                case IdentificationMode.CardOrFingerPrintOrFaceOrPalmOrIrisOrPassword: return ZkVerifyStyle.CardOrFingerOrPasswordOrFaceOrPalmOrIris;
                case IdentificationMode.FingerPrintOnly: return ZkVerifyStyle.FingerOnly;
                case IdentificationMode.FingerPrintAndPassword: return ZkVerifyStyle.FingerAndPassword;
                case IdentificationMode.CardOrPassword: return ZkVerifyStyle.CardOrPassword;
                case IdentificationMode.CardOnly: return ZkVerifyStyle.CardOnly;
                case IdentificationMode.FaceOnly: return ZkVerifyStyle.FaceOrPalm;
                case IdentificationMode.FaceAndPassword: return ZkVerifyStyle.FaceAndPassword;
                case IdentificationMode.FingerPrintOrCard: return ZkVerifyStyle.FingerOrCard;
                case IdentificationMode.FingerPrintOrPalm: return ZkVerifyStyle.FingerOrPalm;
                case IdentificationMode.FaceAndPalm: return ZkVerifyStyle.FaceAndPalm;
                case IdentificationMode.FingerPrintAndFace: return ZkVerifyStyle.FingerAndFace;
                case IdentificationMode.FingerPrintAndPalm: return ZkVerifyStyle.FingerAndPalm;
                case IdentificationMode.FingerPrintAndPasswordAndPalm: return ZkVerifyStyle.FingerAndPasswordAndPalm;
                case IdentificationMode.FingerPrintAndPasswordAndCard: return ZkVerifyStyle.CardAndFingerAndPassword;
                case IdentificationMode.CardAndFingerPrintOrPasswordAndFaceOrPalm: return ZkVerifyStyle.CardAndFingerOrPasswordAndFaceOrPalm;
                case IdentificationMode.CardAndFingerPrintAndPasswordAndFaceOrPalm: return ZkVerifyStyle.CardAndFingerAndPasswordAndFaceOrPalm;
                case IdentificationMode.FingerPrintOrFace: return ZkVerifyStyle.FingerOrFace;
                case IdentificationMode.FingerPrintAndFaceAndPassword: return ZkVerifyStyle.FingerAndPasswordAndFace;
                case IdentificationMode.FaceOrCard: return ZkVerifyStyle.FaceOrCard;
                case IdentificationMode.FingerPrintOrFaceOrCardOrPassword: return ZkVerifyStyle.CardOrFingerOrPasswordOrFaceOrPalm;
                case IdentificationMode.None: return ZkVerifyStyle.Open;
                case IdentificationMode.CardAndFingerPrintOrIrisOrPasswordAndFaceOrPalm: return ZkVerifyStyle.CardAndFingerOrPasswordAndFaceOrPalmOrIris;
                // Any mode not listed falls back to CardOrFingerOrPasswordOrFaceOrPalmOrIris.
                default: return ZkVerifyStyle.CardOrFingerOrPasswordOrFaceOrPalmOrIris;
            }
        }

        /// <summary>
        /// Applies three rules in order and adds a per-person message to MessageBoxManager.Messages
        /// for each one that fires. Returns false to reject the row, and may rewrite the row
        /// through the ref parameter.
        /// </summary>
        private bool CheckCanAddToDeviceAndProduceNewMessage(
            ref InTransferingFormatTemplate newInTransferingFormatTemplate)
        {
            // Card-number dumping rejects a card of "0" or an empty string. A null card number
            // does not match either test and passes this rule.
            if (_clockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber && (newInTransferingFormatTemplate.CardNumber == "0"
                || newInTransferingFormatTemplate.CardNumber == string.Empty))
            {
                var message = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                    MessageType.ErrorCanNotTransferToDevicePersonHasNoCardNumberWhenDumpingBasedOnCardNumber);
                MessageBoxManager.Messages.Add(message);
                return false;
            }
            // On a SmartCardOnly clock, a finger row without a card is rejected. A finger row with
            // a card is kept but reduced to personal info with CardOnly identification, and a
            // message is still added.
            if (newInTransferingFormatTemplate.TemplateType == TemplateType.Finger
                && _clockSetting.DetectionType == DetectionType.SmartCardOnly)
            {
                if (newInTransferingFormatTemplate.CardNumber == "0"
                    || newInTransferingFormatTemplate.CardNumber == string.Empty)
                {
                    var message = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                        MessageType.ErrorCanNotAddFingerPrintToThisDevice);
                    MessageBoxManager.Messages.Add(message);
                    return false;
                }
                else
                {
                    var message = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                        MessageType.ErrorCanNotAddFingerPrintToThisDeviceJustCanAddPersonInfoAndCardNumber);
                    MessageBoxManager.Messages.Add(message);
                    newInTransferingFormatTemplate.TemplateType = TemplateType.PersonalInfo;
                    newInTransferingFormatTemplate.FingerIndex = -1;
                    newInTransferingFormatTemplate.FingerNumber = -1;
                    newInTransferingFormatTemplate.TemplateFing = null;
                    newInTransferingFormatTemplate.TemplateFingString = null;
                    newInTransferingFormatTemplate.Quality = 0;
                    newInTransferingFormatTemplate.Identification = IdentificationMode.CardOnly;
                }
            }
            // A ref parameter cannot be captured by a lambda, so the row is copied to a local
            // before the Any query.
            var template = newInTransferingFormatTemplate;
            // Rejects a row when a staged, still-unsaved row exists for the same PersonId and
            // TemplateType. Because every row staged by ReciveTemplatesFromDataBase has
            // HaveToBeSaved true, a second finger row for the same person in one batch is
            // rejected.
            if (_inDeviceInTransferingFormatTemplates.Any(
                temp => temp.HaveToBeSaved && temp.PersonId == template.PersonId && temp.TemplateType == template.TemplateType))
            {
                var message = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                    MessageType.ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet);
                MessageBoxManager.Messages.Add(message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a fresh copy with Id 0, HaveToBeSaved true and HaveToBeDeleted false, then checks
        /// it against the database list by template type. Returns null, after adding a message,
        /// when the database already holds a conflicting template.
        /// </summary>
        private InTransferingFormatTemplate CheckExistedTemplatesAndSetIndex(
            InTransferingFormatTemplate tempraryRecordInTransferingFormatTemplate)
        {
            InTransferingFormatTemplate recordInTransferingFormatTemplate = new InTransferingFormatTemplate
            {
                Person = tempraryRecordInTransferingFormatTemplate.Person,
                CardNumber = tempraryRecordInTransferingFormatTemplate.CardNumber,
                FingerNumber = tempraryRecordInTransferingFormatTemplate.FingerNumber,
                Id = 0,
                Identification = tempraryRecordInTransferingFormatTemplate.Identification,
                TemplateFing = tempraryRecordInTransferingFormatTemplate.TemplateFing,
                TemplateFace = tempraryRecordInTransferingFormatTemplate.TemplateFace,
                FingerIndex = tempraryRecordInTransferingFormatTemplate.FingerIndex,
                PersonName = tempraryRecordInTransferingFormatTemplate.PersonName,
                DeviceModel = tempraryRecordInTransferingFormatTemplate.DeviceModel,
                PersonId = tempraryRecordInTransferingFormatTemplate.PersonId,
                Quality = tempraryRecordInTransferingFormatTemplate.Quality,
                InClockName = tempraryRecordInTransferingFormatTemplate.InClockName,
                FaceDataId = tempraryRecordInTransferingFormatTemplate.FaceDataId,
                TemplateType = tempraryRecordInTransferingFormatTemplate.TemplateType,
                Image = tempraryRecordInTransferingFormatTemplate.Image,
                HaveToBeDeleted = false,
                HaveToBeSaved = true
            ,
                Message = tempraryRecordInTransferingFormatTemplate.Message,
                TemplateFingString = tempraryRecordInTransferingFormatTemplate.TemplateFingString,
                SetImageButton = tempraryRecordInTransferingFormatTemplate.SetImageButton,
                GetImageButton = tempraryRecordInTransferingFormatTemplate.GetImageButton,
                PersonalCode = tempraryRecordInTransferingFormatTemplate.PersonalCode,
                HasError = tempraryRecordInTransferingFormatTemplate.HasError,
                Status = tempraryRecordInTransferingFormatTemplate.Status,
                StatusImage = tempraryRecordInTransferingFormatTemplate.StatusImage,
                SetNameButton = tempraryRecordInTransferingFormatTemplate.SetNameButton,
                LastScanErrorState = tempraryRecordInTransferingFormatTemplate.LastScanErrorState,
                SensorType = tempraryRecordInTransferingFormatTemplate.SensorType
            };

            if (recordInTransferingFormatTemplate.TemplateType == TemplateType.Finger)
            {
                // Finds the database finger rows for this person and finger number. Since they
                // share one FingerNumber, the last row after ordering is the one with the highest
                // FingerIndex.
                var iGot = DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Where(t => t.PersonId == recordInTransferingFormatTemplate.PersonId && t.TemplateType == TemplateType.Finger && t.FingerNumber == recordInTransferingFormatTemplate.FingerNumber).OrderBy(c => c.FingerNumber).ThenBy(n => n.FingerIndex).LastOrDefault();
                if (iGot != null)
                {
                    // A highest index above 8 rejects the row. Otherwise the copy gets the next
                    // index; for example, indexes 0, 1 and 2 in the database give 3. With no
                    // database match, the copied FingerIndex is kept.
                    if (iGot.FingerIndex > 8)
                    {
                        var anError = new KeyValuePair<long, MessageType>(recordInTransferingFormatTemplate.PersonId,
                            MessageType.ErrorOutNumberedFingerPrintOnDatabase);
                        MessageBoxManager.Messages.Add(anError);
                        return null;
                    }
                    else
                        recordInTransferingFormatTemplate.FingerIndex = iGot.FingerIndex + 1;
                }
            }
            else if (recordInTransferingFormatTemplate.TemplateType == TemplateType.Face)
            {
                // Looks for a face row for the same person and device model. An existing one
                // rejects the copy only for StClockZ and Muprox models, and other models pass
                // unchanged.
                var iGotFace =
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.LastOrDefault(
                        inTransferingFormatTemplate =>
                        inTransferingFormatTemplate.PersonId == recordInTransferingFormatTemplate.PersonId
                        && inTransferingFormatTemplate.DeviceModel ==
                        recordInTransferingFormatTemplate.DeviceModel && inTransferingFormatTemplate.TemplateType == TemplateType.Face);
                if (iGotFace != null)
                {
                    if (recordInTransferingFormatTemplate.DeviceModel == ClockDeviceType.StClockZ || recordInTransferingFormatTemplate.DeviceModel == ClockDeviceType.Muprox)
                    {
                        var anError = new KeyValuePair<long, MessageType>(recordInTransferingFormatTemplate.PersonId,
                            MessageType.ErrorExistedFaceOnDatabase);
                        MessageBoxManager.Messages.Add(anError);
                        return null;
                    }
                }
            }
            else if (recordInTransferingFormatTemplate.TemplateType == TemplateType.PersonalInfo)
            {
                // A personal-info row is rejected when the database holds any row of any type for
                // the same PersonId.
                var iGotAccessCard =
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Any(
                        t => t.PersonId == recordInTransferingFormatTemplate.PersonId);
                if (iGotAccessCard)
                {
                    var anError = new KeyValuePair<long, MessageType>(recordInTransferingFormatTemplate.PersonId,
                        MessageType.ErrorExistedPersonInfoOnDatabase);
                    MessageBoxManager.Messages.Add(anError);
                    return null;
                }

            }

            return recordInTransferingFormatTemplate;
        }

        public EventHandler<ProgressBarEventArgs> SetProgressBarEventHandler { get; set; }
        public EventHandler IncreaseProgressBarEventHandler { get; set; }
        public EventHandler EndProgressBarEventHandler { get; set; }
        public EventHandler<ClockControlButtonsAbilityEventArgs> ClockControlButtonsAbilityEventHandler { get; set; }
        /// <summary>
        /// The progress helpers raise their event only when a handler is set, and they always pass
        /// a null sender.
        /// </summary>
        private void SetProgressBar(int totalCount)
        {
            var value = new ProgressBarEventArgs();
            value.TotalCount = totalCount;
            if (SetProgressBarEventHandler != null) SetProgressBarEventHandler(null, value);
        }

        private void IncreaseProgressBar()
        {
            if (IncreaseProgressBarEventHandler != null) IncreaseProgressBarEventHandler(null, EventArgs.Empty);
        }

        private void ProgressBarEnd()
        {
            if (EndProgressBarEventHandler != null) EndProgressBarEventHandler(null, EventArgs.Empty);
        }
    }
}
