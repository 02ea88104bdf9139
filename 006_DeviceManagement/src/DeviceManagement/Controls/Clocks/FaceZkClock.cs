/*
 * Connects to a face-recognition time clock over TCP/IP and moves user records between that clock,
 * an in-memory list of device rows and the shared database template list. Device calls go through
 * one FaceDevice wrapper built in the constructor, and the clock settings decide whether records
 * are matched by card number or personnel number, whether employee images move too, and which
 * template types are accepted. Reading the clock converts each device user into face or
 * personal-info rows. Writing to the clock validates database rows before queuing them, and
 * writing to the database validates device rows before queuing them for save. ClockState is set at
 * the start of each operation, and the two copy methods set it back to ReadyToWork at the end.
 */
using BrirariaClocks;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using System;
using DeviceManagement.Controls.Messages;
using DeviceManagement.Controls.Other;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace DeviceManagement.Controls.Clocks
{
    public partial class FaceZkClock : IClock
    {
        /// <summary>
        /// Wrapper that every device call in this class goes through; the constructor builds it as
        /// an StFaceZ over the same TCP connection.
        /// </summary>
        private FaceDevice _faceDevice;
        private TCPIPConnection _connection;
        /// <summary>
        /// Clock settings read for MoveEmployeeImage, DumpingBasedOn and DetectionType; they steer
        /// image transfer, the record key and which template types may be sent.
        /// </summary>
        private readonly BRIRARIA.FingerDataAccess.Models.ClockDevice _clockSetting;
        public DeviceManagement.Controls.Clocks.DeviceType DeviceType => DeviceType.FaceZk;
        /// <summary>
        /// Delegates directly to the device wrapper, so it can differ from ClockState, which is
        /// only updated by this class's own methods.
        /// </summary>
        public bool Connected => _faceDevice.Connected;
        public ClockStates ClockState { get; set; }
        /// <summary>
        /// Of the capacity and count properties, only TotalCapacity is assigned in this class, in
        /// GetDeviceInfo; the others keep whatever value is set from outside.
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
        /// <summary>
        /// Rows accepted by ReciveTemplatesFromDataBase are appended here; if it holds any row when
        /// that method finishes, MessageBoxManager.CopyTemplatesToDevice is called.
        /// </summary>
        private readonly List<InTransferingFormatTemplate> _mustCopyToClock = new List<InTransferingFormatTemplate>();

        /// <summary>
        /// Device-side rows, bindable for display. Its highest Id seeds the Ids of newly accepted
        /// rows, and rows with HaveToBeSaved set block a second row of the same person and template
        /// type.
        /// </summary>
        public BindingList<InTransferingFormatTemplate> InDeviceInTransferingFormatTemplates =
            new BindingList<InTransferingFormatTemplate>();
        /// <summary>
        /// Set by Dispose; GetUserListAsync checks it before taking each entry and returns early
        /// once it is true.
        /// </summary>
        private bool _mustClose;

        /// <summary>
        /// The cast requires the parameter's connection to be a TCPIPConnection; any other
        /// connection type throws InvalidCastException here.
        /// </summary>
        public FaceZkClock(ClockPararmeter clockPararmeter)
        {
            _connection = (TCPIPConnection)clockPararmeter.Connection;
            _faceDevice = new StFaceZ(_connection);
            _clockSetting = clockPararmeter.ClockDevice;
        }
      
        public void Disconnect()
        {
            // The state is set to Disconnected after the wrapper call returns; if that call
            // throws, ClockState keeps its previous value.
            _faceDevice.Disconnect();
            ClockState = ClockStates.Disconnected;
        }

        public bool TestConnection()
        {
            // ClockState mirrors the test result, so a failed test also marks the clock as
            // disconnected.
            if (_faceDevice.TestConnection())
            {
                ClockState = ClockStates.Connected;
                return true;
            }
            else
            {
                ClockState = ClockStates.Disconnected;
                return false;
            }
        }

        public void GetDeviceInfo()
        {
            // The state is not changed back after the three reads, which run in order; an
            // exception in one leaves the later properties unchanged.
            ClockState = ClockStates.GettingDeviceInoes;
            TotalCapacity = _faceDevice.GetDeviceCapacity();
            FirmWareVersion = _faceDevice.GetFirmwareVersion();
            Model = _faceDevice.GetModel();
        }

        public void Dispose()
        {
            // The flag is raised before the wrapper is disposed, so a running GetUserListAsync
            // loop stops taking entries at its next check.
            _mustClose = true;
            _faceDevice.Dispose();
        }

        public bool SetUserInfo(StFaceFingerUserInfo faceFingerUserInfo)
        {
            // Only the listed fields are copied; FingerData is not among them, so finger entries
            // on the input do not reach the device through this method.
            var userInfo = new StFaceUserInfo()
            {
                CardNumber = faceFingerUserInfo.CardNumber,
                Id = faceFingerUserInfo.Id,
                FaceData = faceFingerUserInfo.FaceData,
                Password = faceFingerUserInfo.Password,
                Authority = faceFingerUserInfo.Authority,
                UserName = faceFingerUserInfo.UserName,
                PersonalNumber = faceFingerUserInfo.PersonalNumber,
                FaceImage = faceFingerUserInfo.FaceImage,
                Privilege = faceFingerUserInfo.Privilege,
                VerifyStyle = faceFingerUserInfo.VerifyStyle
            };

            if (_faceDevice.SetUserInfo(userInfo))
            {
                // The image is sent only after the user write succeeds. The return value of
                // SendImageToDevice is not checked, so the result reflects only the user write.
                if (_clockSetting.MoveEmployeeImage)
                {
                    var imageDirectory = Application.StartupPath + "\\PersonelImages\\";
                    _faceDevice.SendImageToDevice(userInfo.Id.ToString(), imageDirectory);
                }
                return true;
            }
            else
                return false;
        }

        public bool DeleteUser(long userId)
        {
            // Returns the wrapper's result unchanged.
            return _faceDevice.DeleteUser(userId);
        }

        public bool DeleteFingerTemplate(long userId, int fingerIndex)
        {
            // Returns false for every input; no device call is made.
            return false;
        }

        public bool DeleteFaceTemplate(long userId, int faceIndex)
        {
            // Returns the wrapper's result unchanged.
            return _faceDevice.DeleteUserFaceTemplate(userId, faceIndex);
        }

        /// <summary>
        /// The device read runs on a worker task that fills stFaceUserInfoList, while this thread
        /// polls that list. It takes the first entry, removes it and converts it into one or more
        /// template rows. The loop ends when the worker's call has returned or failed and the list
        /// is drained; a failed device read is then raised to the caller.
        /// </summary>
        public bool GetUserListAsync(
            ref List<InTransferingFormatTemplate> users,
            ref bool isEndedFaceZkClock,
            DumpingBasedOn dumpingBasedOn,
            FingFaceContext fingFaceContext,
            ClockDeviceType clockModel)
        {
            // The fingFaceContext and isEndedFaceZkClock parameters are not read here; conversion
            // builds its own context per user.
            ClockState = ClockStates.LoadingUserList;
            var stFaceUserInfoList = new List<StFaceUserInfo>();
            var isEndedFaceDevice = false;
            // Completion is seen through isEndedFaceDevice, which the worker sets, or through the
            // worker's fault, which is raised to the caller once the list is drained.
            var readTask = Task.Factory.StartNew(() =>
            {
                isEndedFaceDevice = _faceDevice.GetUserListAsync(ref stFaceUserInfoList);
            });
            // The loop keeps going while the worker is still running or entries remain. Example:
            // the worker returns after adding 3 users, so the flag is true, but the loop runs
            // until all 3 are removed.
            while (!(isEndedFaceDevice || readTask.IsFaulted) || (stFaceUserInfoList != null && stFaceUserInfoList.Count > 0))
            {

                if (stFaceUserInfoList != null)
                    if (stFaceUserInfoList.Count > 0)
                    {
                        // Entries are taken from the front, so users are converted in the order
                        // the worker added them. A null entry is dropped by RemoveAt(0) without
                        // conversion.
                        var rangeStFaceUserInfo = stFaceUserInfoList.First();
                        if (rangeStFaceUserInfo != null)
                        {
                            // Returning here leaves the current and any later entries unconverted
                            // and does not wait for the worker task.
                            if (_mustClose) return true;

                            stFaceUserInfoList.Remove(rangeStFaceUserInfo);

                            // One device user can yield zero, one or more rows (see
                            // StFaceUserInfoToInTransferingFormatTemplate).
                            var transferingFormatTemplateList = StFaceUserInfoToInTransferingFormatTemplate(
                                rangeStFaceUserInfo, dumpingBasedOn, clockModel);
                            foreach (var transferingFormatTemplate in transferingFormatTemplateList)
                            {
                                // Each add locks the users list object, so other code that locks
                                // the same list sees whole additions.
                                lock (users) users.Add(transferingFormatTemplate);
                            }
                        }
                        else stFaceUserInfoList.RemoveAt(0);
                    }
            }
            // If the worker faulted, Task.Wait rethrows its exception wrapped in an
            // AggregateException; otherwise the method returns true.
            readTask.Wait();

            return true;
        }

        /// <summary>
        /// Asks the device to write the person's image into the PersonelImages folder under the
        /// startup path, then reads "&lt;personNumber&gt;.jpg" from it; for 1024 that is
        /// "...\PersonelImages\1024.jpg". Any exception, including a missing file, gives null.
        /// </summary>
        public byte[] GetPersonelImage(long personNumber)
        {
            try
            {
                var imageDirectory = Application.StartupPath + "\\PersonelImages\\";

                _faceDevice.GetImageFromDevice(personNumber.ToString(), imageDirectory);
                return File.ReadAllBytes(imageDirectory + personNumber + ".jpg");
            }
            catch (Exception)
            {
                return null;
            }

        }

        public bool SendToDevice(InTransferingFormatTemplate mustCopyTemplate)
        {
            try
            {
                // The device user Id and PersonalNumber both come from Person.Perno. When dumping
                // by card number, ReciveTemplatesFromDataBase has already replaced Person with a
                // copy whose Perno is the card number.
                var stFaceFingerUserInfo = new StFaceFingerUserInfo
                {
                    Authority = default(FaceIdAuthority),
                    CardNumber = mustCopyTemplate.CardNumber,
                    Id = mustCopyTemplate.Person.Perno,
                    Password = mustCopyTemplate.Person.Password
                };

                // When the face list is non-empty and its first entry is null, or its count is
                // neither 16 nor 18, the shared Person gets CheckMethodType 4. That value is not
                // read again in this method.
                if (mustCopyTemplate.TemplateFace != null)
                    if (mustCopyTemplate.TemplateFace.Count > 0)
                        if (mustCopyTemplate.TemplateFace[0] == null || mustCopyTemplate.TemplateFace.Count != 18 && mustCopyTemplate.TemplateFace.Count != 16)
                            mustCopyTemplate.Person.CheckMethodType = 4;

                // Converted through IdentificationModeToZkVerfiyStyle; several modes share one
                // code there, so the device may not keep the exact mode.
                stFaceFingerUserInfo.VerifyStyle = IdentificationModeToZkVerfiyStyle(mustCopyTemplate.Identification);
                stFaceFingerUserInfo.FaceData = new List<string>();

                // Face data takes precedence: the finger template is used only when TemplateFace
                // is null. A null face entry makes facePrintData.Template throw, and the catch
                // turns that into false.
                if (mustCopyTemplate.TemplateFace != null)
                {
                    stFaceFingerUserInfo.FaceData = new List<string>();
                    foreach (var facePrintData in mustCopyTemplate.TemplateFace)
                    {
                        stFaceFingerUserInfo.FaceData.Add(facePrintData.Template);
                    }
                }
                else if (mustCopyTemplate.TemplateFing != null)
                {
                    var fingerTemplate = new StFaceFingerUserInfo.Finger()
                    {
                        Template = InTransferingFormatTemplate.GetString(mustCopyTemplate.TemplateFing),
                        FingerIndex = mustCopyTemplate.FingerIndex
                    };

                    // SetUserInfo copies no FingerData, so this entry stays on the intermediate
                    // object and is not written to the device.
                    stFaceFingerUserInfo.FingerData.Add(fingerTemplate);
                }

                var userName = mustCopyTemplate.InClockName;
                // A null or whitespace clock name falls back to PersonName.
                if (userName == null || userName.Trim() == string.Empty)
                    userName = mustCopyTemplate.PersonName;
                // Padding with 11 spaces keeps Substring(0, 11) from throwing on short names.
                // Example: "Night Shift Lead" becomes "Night Shift"; "Ann" becomes "Ann" after
                // Trim; a null PersonName gives an empty name.
                userName = userName + "           ";
                stFaceFingerUserInfo.UserName = userName.Substring(0, 11).Trim();
                stFaceFingerUserInfo.PersonalNumber = mustCopyTemplate.Person.Perno.ToString();

                // Any exception while building the record, such as a null Person, is caught below
                // and returns false.
                return SetUserInfo(stFaceFingerUserInfo);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies database rows into the device list, validating each one, and queues the accepted
        /// rows for the clock. It does not talk to the device itself; the queued rows are handed on
        /// through MessageBoxManager.CopyTemplatesToDevice.
        /// </summary>
        public void ReciveTemplatesFromDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            ClockState = ClockStates.CopyingTemplateToDevice;

            var transferingFormatTemplateId = 0;
            // New Ids continue from the highest Id already in the device list. Example: existing
            // Ids 3, 7 and 5 give a seed of 7, so the next rows get 8, 9 and so on.
            if (InDeviceInTransferingFormatTemplates.Count > 0)
                transferingFormatTemplateId = InDeviceInTransferingFormatTemplates.OrderBy(transferingFormatTemplate => transferingFormatTemplate.Id).Last().Id;
            for (var i = 0; i < templatesList.Count; i++)
            {
                // On cancellation an OperationCanceledException leaves the loop. Rows already
                // accepted stay in both lists, and ClockState remains CopyingTemplateToDevice.
                token.ThrowIfCancellationRequested();

                // The input row is used only for its Id. Data comes from the database list, and an
                // Id not found there is skipped with no message.
                var rangeTransferingFormatTemplate =
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.FirstOrDefault(transferingFormatTemplate => transferingFormatTemplate.Id == templatesList[i].Id);
                if (rangeTransferingFormatTemplate != null)
                {
                    // The copy shares the Person object and template lists with the database row.
                    // Its flags are reset so it counts as pending save and not pending delete.
                    var newRangeTransferingFormatTemplate = new InTransferingFormatTemplate
                    {
                        Person = rangeTransferingFormatTemplate.Person,
                        CardNumber = rangeTransferingFormatTemplate.CardNumber,
                        FingerNumber = rangeTransferingFormatTemplate.FingerNumber,
                        Id = ++transferingFormatTemplateId,
                        FingerPrint = rangeTransferingFormatTemplate.FingerPrint,
                        SensorType = rangeTransferingFormatTemplate.SensorType,
                        Identification = rangeTransferingFormatTemplate.Identification,
                        TemplateFing = rangeTransferingFormatTemplate.TemplateFing,
                        FingerIndex = rangeTransferingFormatTemplate.FingerIndex,
                        TemplateFace = rangeTransferingFormatTemplate.TemplateFace,
                        PersonName = rangeTransferingFormatTemplate.PersonName,
                        DeviceModel = rangeTransferingFormatTemplate.DeviceModel,
                        Quality = rangeTransferingFormatTemplate.Quality,
                        PersonId = rangeTransferingFormatTemplate.PersonId,
                        InClockName = rangeTransferingFormatTemplate.InClockName,
                        TemplateType = rangeTransferingFormatTemplate.TemplateType,
                        Image = rangeTransferingFormatTemplate.Image,
                        FaceDataId = rangeTransferingFormatTemplate.FaceDataId,
                        Message = rangeTransferingFormatTemplate.Message,
                        HaveToBeDeleted = false,
                        TemplateFingString = rangeTransferingFormatTemplate.TemplateFingString,
                        SetImageButton = rangeTransferingFormatTemplate.SetImageButton,
                        GetImageButton = rangeTransferingFormatTemplate.GetImageButton,
                        HasError = rangeTransferingFormatTemplate.HasError,
                        HaveToBeSaved = true,
                        Status = rangeTransferingFormatTemplate.Status,
                        PersonalCode = rangeTransferingFormatTemplate.PersonalCode,
                        StatusImage = rangeTransferingFormatTemplate.StatusImage,
                        SetNameButton = rangeTransferingFormatTemplate.SetNameButton,
                        LastScanErrorState = rangeTransferingFormatTemplate.LastScanErrorState
                    };
                    // When dumping by card number, the clock user Id must be the card number. The
                    // Person is replaced by a copy whose Perno is the parsed card number, leaving
                    // the database Person unchanged. Convert.ToInt64 throws on a non-numeric card.
                    // A null card gives 0; an empty one is left to the no-card check.
                    if (_clockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
                    {
                        // The swap happens only when the card differs from Perno and is not empty.
                        // Example: Perno 15 with card "4410" makes the clock user 4410; Perno 4410
                        // with card "4410" keeps the original Person.
                        if (newRangeTransferingFormatTemplate.Person.Perno.ToString() != newRangeTransferingFormatTemplate.Person.CardNumber
                            && newRangeTransferingFormatTemplate.Person.CardNumber != string.Empty)
                        {
                            var tempPerson = new Person
                            {
                                Perno = Convert.ToInt64(newRangeTransferingFormatTemplate.Person.CardNumber),
                                CardNumber = newRangeTransferingFormatTemplate.Person.CardNumber,
                                Authority = newRangeTransferingFormatTemplate.Person.Authority,
                                CheckMethodType = newRangeTransferingFormatTemplate.Person.CheckMethodType,
                                Description = newRangeTransferingFormatTemplate.Person.Description,
                                FirstName = newRangeTransferingFormatTemplate.Person.FirstName,
                                FullName = newRangeTransferingFormatTemplate.Person.FullName,
                                GetIoImage = newRangeTransferingFormatTemplate.Person.GetIoImage,
                                IdentificationMode = newRangeTransferingFormatTemplate.Person.IdentificationMode,
                                InClockName = newRangeTransferingFormatTemplate.Person.InClockName,
                                IsIoAllowed = newRangeTransferingFormatTemplate.Person.IsIoAllowed,
                                IsRelayAllowed = newRangeTransferingFormatTemplate.Person.IsRelayAllowed,
                                LastName = newRangeTransferingFormatTemplate.Person.LastName,
                                Manager = newRangeTransferingFormatTemplate.Person.Manager,
                                ManagerPassword = newRangeTransferingFormatTemplate.Person.ManagerPassword,
                                Password = newRangeTransferingFormatTemplate.Person.Password,
                                PersonelImage = newRangeTransferingFormatTemplate.Person.PersonelImage,
                                TempraryCheckMethodType = newRangeTransferingFormatTemplate.Person.TempraryCheckMethodType,
                                TempraryIdentificationMode = newRangeTransferingFormatTemplate.Person.TempraryIdentificationMode,
                                TempraryOpenDoorType = newRangeTransferingFormatTemplate.Person.TempraryOpenDoorType
                            };

                            newRangeTransferingFormatTemplate.Person = tempPerson;
                        }

                    }
                    // The check can rewrite the row through ref, for example turning a finger row
                    // into a personal-info row. A rejected row has already used up its Id, so
                    // accepted Ids can skip numbers.
                    if (CheckCanAddToDeviceAndProduceNewMessage(ref newRangeTransferingFormatTemplate))
                    {
                        InDeviceInTransferingFormatTemplates.Add(newRangeTransferingFormatTemplate);
                        _mustCopyToClock.Add(newRangeTransferingFormatTemplate);
                    }
                }
            }
            // This is decided from the whole list, which can include rows from earlier calls.
            if (_mustCopyToClock.Count > 0) MessageBoxManager.CopyTemplatesToDevice();
            ClockState = ClockStates.ReadyToWork;
        }

        public void SendTemplatesToDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            ClockState = ClockStates.CopyingTemplateToDataBase;

            // The progress total is the input count. Rejected rows still advance the bar, so it
            // always reaches the total unless the run is cancelled.
            SetProgressBar(templatesList.Count);

            var copyToClockNotSuccessed = new List<InTransferingFormatTemplate>();
            foreach (var tempraryRecordInTransferingFormatTemplate in templatesList)
            {
                token.ThrowIfCancellationRequested();

                // Returns a re-indexed copy, or null after queuing an error message when the
                // database already holds a conflicting row.
                var record = CheckExistedTemplatesAndSetIndex(tempraryRecordInTransferingFormatTemplate);

                if (record != null)
                {
                    if (_clockSetting.MoveEmployeeImage)
                    {
                        // When the image fetch fails, GetPersonelImage returns null, and that null
                        // replaces any image already on the Person.
                        var image = GetPersonelImage(record.Person.Perno);
                        record.Person.PersonelImage = image;
                    }
                    if (record.TemplateType == TemplateType.Finger && record.TemplateFing == null)
                    {
                        // For this device the call returns false in this branch because
                        // TemplateFing is null, and the record is still queued for save.
                        var result = GetFingerPrintTemplate(ref record);
                    }

                    // The shared lock serialises queue additions with other code that locks
                    // DataBaseTemplates.DataBaseTemplatesLock.
                    lock (DataBaseTemplates.DataBaseTemplatesLock)
                    {
                        DataBaseTemplates.AddToSaveList(record);
                    }
                }

                token.ThrowIfCancellationRequested();

                IncreaseProgressBar();
            }
            // Called after every run that is not cancelled, whether or not any row was rejected.
            MessageBoxManager.CopyTemplatesToPcError();

            ProgressBarEnd();

            ClockState = ClockStates.ReadyToWork;
        }

        /// <summary>
        /// Rules are applied in order, and the first failing one queues one message keyed by
        /// PersonId and rejects the row. A finger row on a face-only device is never rejected by
        /// the type rule when it has a card; it is downgraded in place instead, and then still
        /// faces the duplicate check.
        /// </summary>
        private bool CheckCanAddToDeviceAndProduceNewMessage(ref InTransferingFormatTemplate newInTransferingFormatTemplate)
        {
            // Only "0" and the empty string count as no card; a null card passes this check.
            if (_clockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber && (newInTransferingFormatTemplate.CardNumber == "0" || newInTransferingFormatTemplate.CardNumber == string.Empty))
            {
                var tempKeyValuePair = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                    MessageType.ErrorCanNotTransferToDevicePersonHasNoCardNumberWhenDumpingBasedOnCardNumber);
                MessageBoxManager.Messages.Add(tempKeyValuePair);

                return false;
            }

            if (newInTransferingFormatTemplate.TemplateType == TemplateType.Face && _clockSetting.DetectionType == DetectionType.FingerPrint)
            {
                var tempKeyValuePair = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                           MessageType.ErrorCanNotAddFacePrintToThisDevice);
                MessageBoxManager.Messages.Add(tempKeyValuePair);

                return false;
            }
            // A finger row on a face-only device without a card is rejected. With a card it is
            // kept as card-only personal info, with its finger data cleared and finger index and
            // number set to -1, and a notice is still queued.
            if (newInTransferingFormatTemplate.TemplateType == TemplateType.Finger && _clockSetting.DetectionType == DetectionType.FacePrint)
            {
                KeyValuePair<long, MessageType> tempKeyValuePair;
                if (newInTransferingFormatTemplate.CardNumber == "0" || newInTransferingFormatTemplate.CardNumber == string.Empty)
                {
                    tempKeyValuePair = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                        MessageType.ErrorCanNotAddFingerPrintToThisDevice);
                    MessageBoxManager.Messages.Add(tempKeyValuePair);

                    return false;
                }
                tempKeyValuePair = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                    MessageType.ErrorCanNotAddFingerPrintToThisDeviceJustCanAddPersonInfoAndCardNumber);
                MessageBoxManager.Messages.Add(tempKeyValuePair);
                newInTransferingFormatTemplate.TemplateType = TemplateType.PersonalInfo;
                newInTransferingFormatTemplate.FingerIndex = -1;
                newInTransferingFormatTemplate.FingerNumber = -1;
                newInTransferingFormatTemplate.TemplateFing = null;
                newInTransferingFormatTemplate.TemplateFingString = null;
                newInTransferingFormatTemplate.Quality = 0;
                newInTransferingFormatTemplate.Identification = IdentificationMode.CardOnly;
            }


            // A ref parameter cannot be used inside a lambda, so the row is copied to a local
            // before the Any call.
            var localTempTemplate = newInTransferingFormatTemplate;
            // This blocks a second row for the same person and template type while an earlier one
            // in the device list is still waiting to be saved.
            if (InDeviceInTransferingFormatTemplates.Any(temp => temp.HaveToBeSaved && temp.PersonId == localTempTemplate.PersonId && temp.TemplateType == localTempTemplate.TemplateType))
            {
                var tempKeyValuePair = new KeyValuePair<long, MessageType>(newInTransferingFormatTemplate.PersonId,
                    MessageType.ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet);
                MessageBoxManager.Messages.Add(tempKeyValuePair);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds rows from one device user: a face row when face data exists, otherwise a
        /// personal-info row. A fresh FingFaceContext is created on each call and used only to look
        /// up the person's names.
        /// </summary>
        private List<InTransferingFormatTemplate> StFaceUserInfoToInTransferingFormatTemplate(
            StFaceUserInfo stFaceUserInfo,
            DumpingBasedOn dumpingBasedOn,
            ClockDeviceType ClockModel)
        {
            var transferingFormatTemplateList = new List<InTransferingFormatTemplate>();

            var fingFaceContext = new FingFaceContext();

            var findByCardNumber = false;

            var findByPersonNumber = false;
            var personellFirstname = string.Empty;
            var personellLastname = string.Empty;

            var isFoundPerson = false;

            Person person;
            // The device user Id is matched against the card number or the personnel number,
            // depending on the dumping mode.
            if (dumpingBasedOn == DumpingBasedOn.CardNumber)
            {
                person = fingFaceContext.Persons.FirstOrDefault(p => p.CardNumber == stFaceUserInfo.Id.ToString());
            }
            else
            {
                person = fingFaceContext.Persons.FirstOrDefault(p => p.Perno == stFaceUserInfo.Id);
            }

            if (person != null)
            {
                personellFirstname = person.FirstName;
                personellLastname = person.LastName;
            }

            var tempClockDeviceType = ClockModel;

            // The Person is always rebuilt from device data; the database match only supplies
            // names. With no match, first and last names are empty and FullName is a single space.
            person = new Person
            {
                Perno = Convert.ToInt64(stFaceUserInfo.Id),
                CardNumber = stFaceUserInfo.CardNumber,
                Password = stFaceUserInfo.Password,
                InClockName = stFaceUserInfo.UserName,
                FirstName = personellFirstname,
                LastName = personellLastname,
                FullName = personellFirstname + " " + personellLastname,
                IsIoAllowed = true,
                IsRelayAllowed = true,
                IdentificationMode = ZkVerifyStyleToIdentificationMode(stFaceUserInfo.VerifyStyle)
            };

            // Any face data marks the user as covered, so the card-only row below is added only
            // for users with no faces.
            if (stFaceUserInfo.FaceData != null && stFaceUserInfo.FaceData.Count > 0)
            {
                findByCardNumber = true;
            }


            // An exception while building the face row is swallowed. Because the face-data flag is
            // already set, that user then yields an empty list.
            try
            {
                if (stFaceUserInfo.FaceData != null)
                    if (stFaceUserInfo.FaceData.Count > 0)
                    {
                        var faceTransferingFormatTemplate = new InTransferingFormatTemplate
                        {
                            Person = person,
                            CardNumber = stFaceUserInfo.CardNumber,
                            DeviceModel = tempClockDeviceType
                        };

                        faceTransferingFormatTemplate.TemplateFace = new List<FacePrintData>();
                        foreach (var faceData in stFaceUserInfo.FaceData)
                        {
                            var facePrintData = new FacePrintData()
                            {
                                Template = faceData
                            };
                            faceTransferingFormatTemplate.TemplateFace.Add(facePrintData);
                        }

                        faceTransferingFormatTemplate.TemplateType = TemplateType.Face;

                        transferingFormatTemplateList.Add(faceTransferingFormatTemplate);
                    }
            }
            catch (Exception)
            {
            }

            if (!findByCardNumber && !findByPersonNumber)
            {
                // The -1 finger index and number are the same markers
                // CheckCanAddToDeviceAndProduceNewMessage writes when it downgrades a finger row
                // to personal info.
                var jusInfoTransferingFormatTemplate = new InTransferingFormatTemplate
                {
                    Person = person,
                    CardNumber = stFaceUserInfo.CardNumber,
                    DeviceModel = tempClockDeviceType,
                    TemplateType = TemplateType.PersonalInfo,
                    FingerIndex = -1,
                    FingerNumber = -1
                };


                transferingFormatTemplateList.Add(jusInfoTransferingFormatTemplate);
            }

            return transferingFormatTemplateList;
        }

        /// <summary>
        /// Several device codes collapse onto one mode. Code 0, and any code not listed, gives
        /// FaceOrCardOrPassword, so the mapping never fails.
        /// </summary>
        private IdentificationMode ZkVerifyStyleToIdentificationMode(ZkVerifyStyle verifyStyle)
        {
            switch (verifyStyle)
            {
                case (ZkVerifyStyle)132:
                    return IdentificationMode.CardOnly;
                case (ZkVerifyStyle)140:
                    return IdentificationMode.CardAndPassword;
                case (ZkVerifyStyle)141:
                    return IdentificationMode.Password;
                case (ZkVerifyStyle)142:
                    return IdentificationMode.CardOnly;
                case (ZkVerifyStyle)143:
                    return IdentificationMode.FaceOnly;
                case (ZkVerifyStyle)144:
                    return IdentificationMode.FaceOnly;
                case (ZkVerifyStyle)145:
                    return IdentificationMode.FaceAndPassword;
                case (ZkVerifyStyle)146:
                    return IdentificationMode.FaceAndCard;
                case (ZkVerifyStyle)147:
                    return IdentificationMode.FaceAndCard;
                case (ZkVerifyStyle)128:
                    return IdentificationMode.FaceOrCardOrPassword;
                case (ZkVerifyStyle)133:
                    return IdentificationMode.Password;
                case (ZkVerifyStyle)134:
                    return IdentificationMode.CardOnly;
                case (ZkVerifyStyle)136:
                    return IdentificationMode.UserId;
                case (ZkVerifyStyle)137:
                    return IdentificationMode.Password;
                case (ZkVerifyStyle)139:
                    return IdentificationMode.CardAndPassword;
                case (ZkVerifyStyle)130:
                    return IdentificationMode.UserId;
                case (ZkVerifyStyle)131:
                    return IdentificationMode.Password;
                case (ZkVerifyStyle)129:
                    return IdentificationMode.CardOnly;
                case (ZkVerifyStyle)135:
                    return IdentificationMode.FaceAndPasswordAndCard;
                case (ZkVerifyStyle)0:
                    return IdentificationMode.FaceOrCardOrPassword;
                default:
                    return IdentificationMode.FaceOrCardOrPassword;
            }
        }

        /// <summary>
        /// Finger modes share codes with the card, password and face modes, and unlisted modes give
        /// 128. Round trips are therefore not exact: FingerPrintOnly gives 132, which reads back as
        /// CardOnly, and 142 reads as CardOnly but is written back as 132.
        /// </summary>
        private ZkVerifyStyle IdentificationModeToZkVerfiyStyle(IdentificationMode identificationMode)
        {
            switch (identificationMode)
            {
                case IdentificationMode.FingerPrintOrFaceOrCardOrPassword:
                    return (ZkVerifyStyle)0;
                case IdentificationMode.FingerPrintOnly:
                    return (ZkVerifyStyle)132;
                case IdentificationMode.UserId:
                    return (ZkVerifyStyle)130;
                case IdentificationMode.Password:
                    return (ZkVerifyStyle)131;
                case IdentificationMode.CardOnly:
                    return (ZkVerifyStyle)132;
                case IdentificationMode.FaceOnly:
                    return (ZkVerifyStyle)143;
                case IdentificationMode.FingerPrintAndCard:
                    return (ZkVerifyStyle)132;
                case IdentificationMode.FingerPrintOrPassword:
                    return (ZkVerifyStyle)131;
                case IdentificationMode.FingerPrintOrCard:
                    return (ZkVerifyStyle)132;
                case IdentificationMode.FingerPrintAndUserId:
                    return (ZkVerifyStyle)130;
                case IdentificationMode.FingerPrintAndPassword:
                    return (ZkVerifyStyle)131;
                case IdentificationMode.CardAndPassword:
                    return (ZkVerifyStyle)139;
                case IdentificationMode.FingerPrintAndPasswordAndCard:
                    return (ZkVerifyStyle)139;
                case IdentificationMode.FingerPrintAndPasswordAndUserId:
                    return (ZkVerifyStyle)131;
                case IdentificationMode.FingerPrintAndCarNumberOrUserId:
                    return (ZkVerifyStyle)132;
                case IdentificationMode.FingerPrintAndFace:
                    return (ZkVerifyStyle)143;
                case IdentificationMode.FaceAndPassword:
                    return (ZkVerifyStyle)145;
                case IdentificationMode.FaceAndCard:
                    return (ZkVerifyStyle)146;
                case IdentificationMode.FingerPrintAndFaceAndCard:
                    return (ZkVerifyStyle)146;
                case IdentificationMode.FaceOrCardOrPassword:
                    return (ZkVerifyStyle)0;
                default:
                    return (ZkVerifyStyle)128;
            }
        }

        /// <summary>
        /// Works on a copy with Id 0, HaveToBeSaved set and HaveToBeDeleted cleared. It returns
        /// null after queuing an error message when the database already holds a conflicting row
        /// for the person.
        /// </summary>
        private InTransferingFormatTemplate CheckExistedTemplatesAndSetIndex(InTransferingFormatTemplate tempraryRecordInTransferingFormatTemplate)
        {
            var recordInTransferingFormatTemplate = new InTransferingFormatTemplate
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
                HaveToBeSaved = true,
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
                // The filter fixes FingerNumber, so the order is effectively by FingerIndex and
                // LastOrDefault picks the highest. Example: stored indexes 0, 1 and 2 give the new
                // row index 3; with no match, the incoming index is kept.
                var maxFingerIndex =
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Where(t =>
                            t.PersonId == recordInTransferingFormatTemplate.PersonId &&
                            t.TemplateType == TemplateType.Finger &&
                            t.FingerNumber == recordInTransferingFormatTemplate.FingerNumber)
                        .OrderBy(c => c.FingerNumber)
                        .ThenBy(n => n.FingerIndex).LastOrDefault();

                if (maxFingerIndex != null)
                {
                    // A highest stored index of 9 or more rejects the row, so an accepted finger
                    // row never gets an index above 9.
                    if (maxFingerIndex.FingerIndex > 8)
                    {
                        var tempKeyValuePair = new KeyValuePair<long, MessageType>(recordInTransferingFormatTemplate.PersonId,
                            MessageType.ErrorOutNumberedFingerPrintOnDatabase);
                        MessageBoxManager.Messages.Add(tempKeyValuePair);

                        return null;
                    }
                    recordInTransferingFormatTemplate.FingerIndex = maxFingerIndex.FingerIndex + 1;
                }
            }
            else if (recordInTransferingFormatTemplate.TemplateType == TemplateType.Face)
            {
                var rangeTransferingFormatTemplate =
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.LastOrDefault(
                        inTransferingFormatTemplate =>
                            inTransferingFormatTemplate.PersonId == recordInTransferingFormatTemplate.PersonId &&
                            inTransferingFormatTemplate.DeviceModel ==
                            recordInTransferingFormatTemplate.DeviceModel &&
                            inTransferingFormatTemplate.TemplateType == TemplateType.Face);

                if (rangeTransferingFormatTemplate != null)
                {
                    // An existing face for the same person and model blocks the row only for the
                    // FaceT5 and FaceTe9 models; for other models it passes unchanged.
                    if (recordInTransferingFormatTemplate.DeviceModel == ClockDeviceType.FaceT5 || recordInTransferingFormatTemplate.DeviceModel == ClockDeviceType.FaceTe9)
                    {
                        var tempKeyValuePair =
                            new KeyValuePair<long, MessageType>(
                                recordInTransferingFormatTemplate.PersonId, MessageType.ErrorExistedFaceOnDatabase);
                        MessageBoxManager.Messages.Add(tempKeyValuePair);

                        return null;
                    }
                }
            }
            else if (recordInTransferingFormatTemplate.TemplateType == TemplateType.PersonalInfo)
            {
                // A personal-info row is rejected if the database holds any row at all for that
                // person, whatever its type.
                if (DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Any(t => t.PersonId == recordInTransferingFormatTemplate.PersonId))
                {
                    var tempKeyValuePair =
                        new KeyValuePair<long, MessageType>(
                            recordInTransferingFormatTemplate.PersonId, MessageType.ErrorExistedPersonInfoOnDatabase);
                    MessageBoxManager.Messages.Add(tempKeyValuePair);


                    return null;
                }
            }

            return recordInTransferingFormatTemplate;
        }


        /// <summary>
        /// Deletes every user the clock lists.
        /// </summary>
        public bool DeleteAll()
        {
            var users = new List<StFaceUserInfo>();
            // The result of the read is not checked; deletion works on whatever the list holds
            // after the call.
            _faceDevice.GetUserListAsync(ref users);
            // All stops at the first failed delete, so later users stay on the clock and the
            // result is false. An empty list gives true.
            return users.All(user => _faceDevice.DeleteUser(user.Id));
        }

        /// <summary>
        /// This device keeps no finger templates, so only a row that already holds one succeeds.
        /// </summary>
        public bool GetFingerPrintTemplate(ref InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            return inTransferingFormatTemplate.TemplateFing != null;
        }

        public void SendTemplatesToDataBaseStartTask(List<InTransferingFormatTemplate> templatesList)
        {
            // The task is not returned and uses no cancellation token. Callers follow it only
            // through the progress-bar handlers and ClockState.
            Task.Factory.StartNew(() => SendTemplatesToDataBase(templatesList, CancellationToken.None));
        }

        /// <summary>
        /// These handlers are raised with a null sender. Each one may be unset, in which case the
        /// raise is skipped.
        /// </summary>
        public EventHandler<ProgressBarEventArgs> SetProgressBarEventHandler { get; set; }
        public EventHandler IncreaseProgressBarEventHandler { get; set; }
        public EventHandler EndProgressBarEventHandler { get; set; }
        public EventHandler<ClockControlButtonsAbilityEventArgs> ClockControlButtonsAbilityEventHandler { get; set; }


        private void SetProgressBar(int totalCount)
        {
            var progressBarEventArgs = new ProgressBarEventArgs();
            progressBarEventArgs.TotalCount = totalCount;
            // Passes the total row count so the handler can size the bar before any increments
            // arrive.
            SetProgressBarEventHandler?.Invoke(null, progressBarEventArgs);
        }
        private void IncreaseProgressBar()
        {
            IncreaseProgressBarEventHandler?.Invoke(null, EventArgs.Empty);
        }
        private void ProgressBarEnd()
        {
            EndProgressBarEventHandler?.Invoke(null, EventArgs.Empty);
        }


    }
}
