/*
 * Drives an ST Pro clock's fingerprint sensor. GetDeviceInfo connects to the sensor and caches the
 * model, sensor type and rotation mode, and later template reads and writes depend on those cached
 * values: ShouldTemplateRotate uses them to decide whether bytes are rotated on the way out of or
 * into the sensor. Copying to the PC runs in two steps. First GetUserListAsync lists one row per
 * sensor slot without template bytes. Then SendTemplatesToDataBase checks each row against the
 * shared DataBaseTemplates lists, reads the missing template and queues the record for saving.
 * Copying back goes through SendToDevice one record at a time, and both directions report progress
 * through the three progress-bar handlers.
 */
using BrirariaClocks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Concurrent;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using BRIRARIA.FingerDataAccess.Other;
using DeviceManagement.Controls.Messages;
using DeviceManagement.Controls.Other;
using Suprema;
using System.Threading.Tasks;
using System.Threading;

namespace DeviceManagement.Controls.Clocks
{
    public partial class StProClock : IClock
    {
        /// <summary>
        /// The vendor clock object that every device call goes through. It is built once in the
        /// constructor over the shared connection.
        /// </summary>
        private Clock _clock;
        /// <summary>
        /// Read by Connected, and by CleareBuffer to drop unread input after a failed template
        /// read.
        /// </summary>
        private Connection _connection;
        /// <summary>
        /// A data context of its own, used in this class only by DeleteFingerTemplate to look up
        /// the stored templates of a finger.
        /// </summary>
        private FingFaceContext _fingFaceContext;
        public DeviceType DeviceType => DeviceType.StPro;
        public bool Connected => _connection.Connected;
        public ClockStates ClockState { get; set; }

        public int TotalCapacity { get; set; }
        public int AvailableCapacity { get; set; }
        /// <summary>
        /// Filled by GetDeviceInfo from the sensor. Enrolls and deletes done later through this
        /// class do not update it.
        /// </summary>
        public int EnrolledFingerPrintCount { get; set; }
        public string FirmWareVersion { get; set; }
        public string Model { get; set; }
        public int ClockSensorAvailableCount { get; set; }

        public BrirariaClocks.SensorType ClockSensorType { get; set; }
        /// <summary>
        /// Cached by GetDeviceInfo. ShouldTemplateRotate reads it together with Model and
        /// ClockSensorType, so GetDeviceInfo must run before templates are read or sent.
        /// </summary>
        public RotateImageMode RotateTemplateMode { get; set; }
        public SensorEnrollMode SensorEnrollMode { get; set; }

        private readonly ClockDevice _clockSetting;
        /// <summary>
        /// Set by Dispose and checked before each row in GetUserListAsync, so a listing in progress
        /// stops at the next row and returns the rows built so far.
        /// </summary>
        private bool _mustClose = false;

        /// <summary>
        /// Holds one task per TaskType. Starting a new copy to the PC overwrites the
        /// CopyTemplatesToPc entry.
        /// </summary>
        Dictionary<TaskType, Task> _taskList = new Dictionary<TaskType, Task>();
        /// <summary>
        /// Keyed by task id; each task is handed its own token.
        /// </summary>
        Dictionary<int, CancellationTokenSource> _cancellationTokenList = new Dictionary<int, CancellationTokenSource>();

        /// <summary>
        /// Takes the connection and device settings from the parameter and builds the Clock with
        /// the configured protocol, TrtAddress and ST_PROTOCOL_TYPE_AUTO. The sensor itself is not
        /// connected until GetDeviceInfo runs.
        /// </summary>
        public StProClock(ClockPararmeter clockPararmeter)
        {
            _connection = clockPararmeter.Connection;
            _fingFaceContext = new FingFaceContext();
            _clockSetting = clockPararmeter.ClockDevice;
            _clock = new Clock(
                this._connection,
                this._clockSetting.ProtocolType,
                this._clockSetting.TrtAddress,
                ProtocolType.ST_PROTOCOL_TYPE_AUTO)
            {
                ClockSensor265AutoBaudRate = _clockSetting.ChangeBaudrate,
            };
        }

        public void Disconnect()
        {
            try
            {
                // Pending work is cancelled first; then the sensor and the clock link are closed
                // in that order, with one-second pauses between the three steps.
                _clock.CancelOperation();
                System.Threading.Thread.Sleep(1000);
                _clock.DisconnectFromSensor();
                System.Threading.Thread.Sleep(1000);
                _clock.Disconnect();
            }
            catch
            {
                // A failure at any step is swallowed after a short pause. Disconnect never throws,
                // and the steps after the failing one are skipped.
                System.Threading.Thread.Sleep(100);
            }
        }

        public bool TestConnection()
        {
            return _clock.TestConnection();
        }

        /// <summary>
        /// Reads the model and firmware first, then connects to the sensor and caches its settings
        /// and counts. If both attempts inside PrepareSensor fail, a third, forced connect is made
        /// with no catch, so its exception reaches the caller.
        /// </summary>
        public void GetDeviceInfo()
        {
            // Retrieve clock model.
            Model = _clock.GetModel();
            // Retrieve clock firmware version.
            FirmWareVersion = _clock.GetFirmwareVersion();

            // Connect to the sensor.
            if (!PrepareSensor())
            {
                // Connecting failed. Retry forcing auto configuration.
                _clock.ConnectToSensor(true);
            }

            // These sensor reads only work once one of the connection attempts above has
            // succeeded.
            RotateTemplateMode = _clock.Sensor.GetRotateImageMode();
            SensorEnrollMode = _clock.Sensor.GetEnrollMode();
            ClockSensorType = _clock.Sensor.SensorType;

            EnrolledFingerPrintCount = _clock.Sensor.GetEnrolledFingerprintTemplatesCount();
            ClockSensorAvailableCount = _clock.Sensor.GetAvailableFingerprintTemplatesCount();
        }

        /// <summary>
        /// Tries a normal sensor connection, then a forced-auto one. An exception in either attempt
        /// counts as failure, so this method returns false instead of throwing.
        /// </summary>
        private bool PrepareSensor()
        {
            bool ret;

            try
            {
                ret = _clock.ConnectToSensor();
            }
            catch
            {
                ret = false;
            }

            if (!ret)
            {
                try
                {
                    ret = _clock.ConnectToSensor(true);
                }
                catch
                {
                    return false;
                }
            }

            return ret;
        }

        public void Dispose()
        {
            // The flag is set before the clock is disposed, so a running GetUserListAsync sees it
            // on its next row.
            this._mustClose = true;
            _clock.Dispose();
        }

        /// <summary>
        /// Builds one row per sensor slot, keyed by user id and sub id. Each row has finger number
        /// 0 and no template bytes; GetFingerPrintTemplate fetches the bytes later, one row at a
        /// time.
        /// </summary>
        public bool GetUserListAsync(ref List<InTransferingFormatTemplate> users, ref bool isEnded, DumpingBasedOn dumpingBasedOn, FingFaceContext fingFaceContext, ClockDeviceType clockModel)
        {
            users = new List<InTransferingFormatTemplate>();
            // The whole id list is read in one call before the loop, so _mustClose only cuts short
            // the building of rows, not the sensor read.
            var t = _clock.Sensor.GetUserIDList();
            foreach (var item in t)
            {
                if (this._mustClose)
                    return true;

                // The sensor's user id serves both as the personnel number and as the card number.
                var person = new Person { Perno = item.UserId, CardNumber = item.UserId.ToString(), IdentificationMode = IdentificationMode.FingerPrintOnly };
                var inTransferingFormatTemplate = new InTransferingFormatTemplate
                {
                    Person = person,
                    FingerIndex = item.SubID,
                    FingerNumber = 0,
                    TemplateFing = null,
                    DeviceModel = 0,
                    Quality = 0,
                    TemplateType = 0
                };

                lock (users) users.Add(inTransferingFormatTemplate);
            }

            return true;
        }

        /// <summary>
        /// Fills TemplateFing from the sensor slot named by FingerIndex. Any failure, including the
        /// third failed read in GetUserTemplate, returns false and leaves TemplateFing as it was,
        /// because the assignment happens only after the read returns.
        /// </summary>
        public bool GetFingerPrintTemplate(ref InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            try
            {
                inTransferingFormatTemplate.TemplateFing =
              GetUserTemplate(inTransferingFormatTemplate.PersonId, inTransferingFormatTemplate.FingerIndex);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Makes up to three attempts. After each failure it clears the input buffer before
        /// retrying, and the third failure rethrows. Example: two failures then a success return
        /// after about four seconds spent in CleareBuffer.
        /// </summary>
        private byte[] GetUserTemplate(long id, int templateIndex)
        {
            int errorCount = 0;

            while (true)
            {
                try
                {
                    var dataBuffer = _clock.Sensor.GetUserTemplate((int)id, templateIndex);

                    // Rotation works on the read buffer itself, and that same buffer is returned.
                    // Templates therefore leave here in the orientation ShouldTemplateRotate
                    // chose.
                    if (ShouldTemplateRotate(RotateTemplateMode, Model, ClockSensorType.ToString()))
                    {
                        new Suprema.UFMatcher().RotateTemplate(dataBuffer, dataBuffer.Length);
                    }

                    return dataBuffer;
                }
                catch (Exception)
                {
                    errorCount++;
                    CleareBuffer();
                    if (errorCount == 3)
                        throw;
                }
            }
        }

        /// <summary>
        /// Checks model and sensor families in a fixed order. The first family whose name matches
        /// and whose mode is ON or OFF decides; otherwise the closing expression decides. Matching
        /// is a lowercase substring test. Example: Model "R2-X" with mode ON gives false, and with
        /// mode OFF gives true.
        /// </summary>
        public bool ShouldTemplateRotate(RotateImageMode rotateImageMode, string clockType, string sensorType)
        {
            // st_shine or st_vision
            if (clockType.ToLower().Contains("st_shine") || clockType.ToLower().Contains("st_vision"))
            {
                // For st_shine or st_vision models, rotate exactly when the mode is ON. This block
                // runs first, so it also decides for any model name that contains one of these
                // words and "r2".
                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_ON)
                    return true;

                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_OFF)
                    return false;
            }

            // model is R2
            if (clockType.ToLower().Contains("r2"))
            {
                // R2 models take the opposite rule: rotate when the mode is OFF.
                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_ON)
                    return false;

                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_OFF)
                    return true;
            }

            // sensor type is stmicrotouchchip
            if (sensorType.ToLower().Contains("stmicrotouchchip"))
            {
                // The sensor-type rule is reached only when the model matched none of the earlier
                // names, or matched one while the mode was neither ON nor OFF.
                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_ON)
                    return true;

                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_OFF)
                    return false;
            }

            // clock type is st-pro and sensor type is optical
            if (clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical"))
            {
                // For an st-pro model with an optical sensor, rotate when the mode is OFF.
                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_ON)
                    return false;

                if (rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_OFF)
                    return true;
            }

            // Covers unmatched models and modes other than ON or OFF. Since && binds tighter than
            // ||, this is four alternatives. Example: Model "X" with an unmatched sensor type
            // gives true for OFF (the model is not st-pro) and false for ON.
            return (clockType.ToLower().Equals("st_vision") || rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_ON && clockType.ToLower().Contains("st-pro") && sensorType.ToLower().Contains("optical")
                || rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_OFF && !clockType.ToLower().Contains("st-pro")
                || rotateImageMode == RotateImageMode.ST_IMAGE_ROTATE_MODE_OFF && clockType.ToLower().Contains("st-pro") && !sensorType.ToLower().Contains("optical"));
        }

        /// <summary>
        /// Waits two seconds, then clears the input buffer only if the connection is still up. The
        /// flag passed is false only for RS485 links.
        /// </summary>
        private void CleareBuffer()
        {
            System.Threading.Thread.Sleep(2000);
            if (this._connection.Connected)
                this._connection.ClearInputBuffer(this._clockSetting.ConnectionType != ConnectionType.RS485);
        }

        public void SendTemplatesToDataBaseStartTask(List<InTransferingFormatTemplate> templatesList)
        {
            // The task is created unstarted, so it and its token source are registered before its
            // body runs. Cancelling the registered source makes SendTemplatesToDataBase throw
            // OperationCanceledException at its next check.
            CancellationTokenSource cancelTokenSource = new System.Threading.CancellationTokenSource();
            CancellationToken _cancellationToken = cancelTokenSource.Token;
            var task = new Task(() => SendTemplatesToDataBase(templatesList, _cancellationToken));
            _taskList[TaskType.CopyTemplatesToPc] = task;
            // Each call adds a new token source under the new task's id.
            _cancellationTokenList.Add(task.Id, cancelTokenSource);
            task.Start();
        }

        /// <summary>
        /// For each record: check for duplicates and pick a database index, attach the personnel
        /// image if configured, read the template from the sensor if it is absent, then queue the
        /// record for saving. Rejected records are skipped but still advance the progress bar.
        /// </summary>
        public void SendTemplatesToDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token)
        {
            SetProgressBar(templatesList.Count);

            var recordsAllreadyExist = new List<InTransferingFormatTemplate>();

            foreach (var tempraryRecordInTransferingFormatTemplate in templatesList)
            {
                token.ThrowIfCancellationRequested();

                var recordInTransferingFormatTemplate = CheckExistedTemplatesAndSetIndex(tempraryRecordInTransferingFormatTemplate);

                if (recordInTransferingFormatTemplate != null)
                {
                    var answer = true;
                    // The picture is requested once per record, so a person with several fingers
                    // has it fetched once per finger.
                    if (_clockSetting.MoveEmployeeImage)
                    {
                        var personelImage = GetPersonelImage(recordInTransferingFormatTemplate.Person.Perno);
                        recordInTransferingFormatTemplate.Person.PersonelImage = personelImage;
                    }

                    if (recordInTransferingFormatTemplate.TemplateType == TemplateType.Finger && recordInTransferingFormatTemplate.TemplateFing == null)
                    {
                        // Read at the clock's own index, not the database index the check gave.
                        var databaseIndex = recordInTransferingFormatTemplate.FingerIndex;
                        recordInTransferingFormatTemplate.FingerIndex = tempraryRecordInTransferingFormatTemplate.FingerIndex;
                        answer = GetFingerPrintTemplate(ref recordInTransferingFormatTemplate);
                        // The database index chosen by CheckExistedTemplatesAndSetIndex is put
                        // back, so the saved record carries that index rather than the sensor
                        // slot.
                        recordInTransferingFormatTemplate.FingerIndex = databaseIndex;
                    }

                    // Both lists change together under the shared lock. Later duplicate checks
                    // read the in-database list, so records added in this run count as existing.
                    // A finger whose template could not be read is not saved.
                    if (answer)
                        lock (DataBaseTemplates.DataBaseTemplatesLock)
                        {
                            // A record whose template read failed is left out of both lists.
                            recordInTransferingFormatTemplate.HaveToBeSaved = true;
                            DataBaseTemplates.SaveToDataBaseList.Add(recordInTransferingFormatTemplate);
                            DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(recordInTransferingFormatTemplate);
                        }
                }

                // This second check follows the possibly slow sensor read. A cancelled run throws
                // here or above, so it skips ProgressBarEnd and the CopyTemplatesToPcError call.
                token.ThrowIfCancellationRequested();
                IncreaseProgressBar();
            }
            // Reached only after every record is handled, when all rejection messages from
            // CheckExistedTemplatesAndSetIndex have been added to MessageBoxManager.Messages.
            MessageBoxManager.CopyTemplatesToPcError();

            ProgressBarEnd();
        }

        private void DisposeAllRunningTasks()
        {
            var cancellationTokenList = _cancellationTokenList.ToList();
            foreach (var cancellationTokenItem in cancellationTokenList)
            {
                cancellationTokenItem.Value.Cancel();
            }

            var runningTasks = _taskList.ToList();

            foreach (var runningTaskItem in runningTasks)
            {
                try
                {
                    Task.WaitAll(runningTaskItem.Value);
                }
                catch (AggregateException ae)
                {
                    ae.Handle((inner) =>
                    {
                        if (inner is OperationCanceledException)
                        {
                            return true;
                        }
                        else
                        {
                            MessageBox.Show(inner.ToString());
                            return true;
                        }
                    });
                    runningTaskItem.Value.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns a copy of the record ready to save, or null after adding a message to
        /// MessageBoxManager.Messages when the record would duplicate data already in the
        /// in-database list. The input record is not changed.
        /// </summary>
        private InTransferingFormatTemplate CheckExistedTemplatesAndSetIndex(InTransferingFormatTemplate tempraryRecordInTransferingFormatTemplate)
        {
            // The copy starts with Id 0, HaveToBeSaved true and HaveToBeDeleted false, whatever
            // the source record had.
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
                // Among templates of the same person and finger number, ordered by index, the last
                // one has the highest FingerIndex.
                var templatesAllreadyExist = (from t in DataBaseTemplates.InTransferingFormatTemplatesInDataBase
                                              where t.PersonId == recordInTransferingFormatTemplate.PersonId && t.TemplateType == TemplateType.Finger
                                              && t.FingerNumber == recordInTransferingFormatTemplate.FingerNumber
                                              orderby t.FingerNumber, t.FingerIndex
                                              select t).LastOrDefault();

                if (templatesAllreadyExist != null)
                {
                    // An existing index of 9 or more rejects the record. An existing 8 still lets
                    // a new one through, with index 9.
                    if (templatesAllreadyExist.FingerIndex > 8)
                    {
                        var messageItem = new KeyValuePair<long, MessageType>(recordInTransferingFormatTemplate.PersonId, MessageType.ErrorOutNumberedFingerPrintOnDatabase);
                        MessageBoxManager.Messages.Add(messageItem);

                        return null;
                    }

                    // The new index is one past the highest existing one. Example: existing
                    // indexes 0 and 3 give 4. With no match, the sensor's sub id is kept.
                    recordInTransferingFormatTemplate.FingerIndex = templatesAllreadyExist.FingerIndex + 1;
                }
            }
            else if (recordInTransferingFormatTemplate.TemplateType == TemplateType.Face)
            {
                var templatesAllreadyExist = (from inTransferingFormatTemplate
                                              in DataBaseTemplates.InTransferingFormatTemplatesInDataBase
                                              where inTransferingFormatTemplate.PersonId == recordInTransferingFormatTemplate.PersonId
                                              && inTransferingFormatTemplate.DeviceModel == recordInTransferingFormatTemplate.DeviceModel
                                              && inTransferingFormatTemplate.TemplateType == TemplateType.Face
                                              select inTransferingFormatTemplate).LastOrDefault();

                if (templatesAllreadyExist != null)
                {
                    // A duplicate face is rejected only for StProW and ST_Vision device models.
                    // Other models pass with their data unchanged.
                    if (recordInTransferingFormatTemplate.DeviceModel == ClockDeviceType.StProW ||
                    recordInTransferingFormatTemplate.DeviceModel == ClockDeviceType.ST_Vision)
                    {
                        var messageItem = new KeyValuePair<long, MessageType>(recordInTransferingFormatTemplate.PersonId, MessageType.ErrorExistedFaceOnDatabase);
                        MessageBoxManager.Messages.Add(messageItem);

                        return null;
                    }
                }
            }
            else if (recordInTransferingFormatTemplate.TemplateType == TemplateType.PersonalInfo)
            {
                // Personal info is rejected if the person has any record of any type in the list.
                if (DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Any(t => t.PersonId == recordInTransferingFormatTemplate.PersonId))
                {
                    var messageItem = new KeyValuePair<long, MessageType>(recordInTransferingFormatTemplate.PersonId, MessageType.ErrorExistedPersonInfoOnDatabase);
                    MessageBoxManager.Messages.Add(messageItem);
                    return null;
                }
            }

            // Other template types pass through as the plain copy.
            return recordInTransferingFormatTemplate;
        }

        public bool DeleteAll()
        {
            ScanState scanState = default(ScanState);
            // Succeeds only on HdlcResults.Success. The scan state filled in by the call is not
            // examined.
            return _clock.DeleteAllTemplates(0, ref scanState) == HdlcResults.Success;
        }

        /// <summary>
        /// Deletes every template the sensor holds for the user.
        /// </summary>
        public bool DeleteUser(long personId)
        {
            // From the last index down, so the indexes still to delete do not move.
            foreach (var userId in _clock.Sensor.GetUserIDList().Where(u => u.UserId == personId).OrderByDescending(u => u.SubID).ToList())
                _clock.Sensor.DeleteTemplate(personId, userId.SubID);
            // Returns true whatever DeleteTemplate reported, and also when the person has no
            // slots.
            return true;
        }

        /// <summary>
        /// Callers pass the finger number, which the sensor does not keep: the finger's slot is the
        /// one whose template, read back as GetFingerPrintTemplate reads it, is stored for that
        /// finger in the database. Rows read from the sensor carry finger 0 (GetUserListAsync); when
        /// no stored template of the finger is on the sensor, the number is taken as the slot.
        /// </summary>
        public bool DeleteFingerTemplate(long personId, int fingerNumber)
        {
            // Stored templates for this person and finger number, matched through the person's
            // Perno.
            var stored = _fingFaceContext.FingerPrints
                .Where(f => f.Person.Perno == personId && f.FingerNumber == fingerNumber)
                .Select(f => f.Template).ToList();
            // Each of the person's slots is read back through GetUserTemplate, with its retries
            // and rotation, and compared byte for byte with the stored templates. A slot is
            // re-read for every stored template it is compared with, and a read that fails three
            // times throws out of this method. The first matching slot in list order wins.
            var slot = _clock.Sensor.GetUserIDList()
                .Where(u => u.UserId == personId && stored.Any(t => t.SequenceEqual(GetUserTemplate(personId, u.SubID))))
                .Select(u => u.SubID).DefaultIfEmpty(fingerNumber).First();
            // Reports success only when the sensor answers ScanState.Deleted.
            return _clock.Sensor.DeleteTemplate(personId, slot).ScanState == ScanState.Deleted;
        }

        /// <summary>
        /// The sensor keeps no face templates, so deleting one always reports failure.
        /// </summary>
        public bool DeleteFaceTemplate(long personId, int faceIndex)
        {
            return false;
        }

        /// <summary>
        /// Null when the clock holds no picture for the person.
        /// </summary>
        public byte[] GetPersonelImage(long personelNumber)
        {
            var stream = new System.IO.MemoryStream();
            // The stream is passed by reference, so the bytes returned are taken from whatever
            // stream the call leaves in it.
            return _clock.GetUserPicture(personelNumber, ref stream) ? stream.ToArray() : null;
        }

        /// <summary>
        /// Enrolls one finger template on the sensor under the person id, rotated the same way
        /// GetUserTemplate rotates what it reads. Other template types have nothing to enroll.
        /// </summary>
        public bool SendToDevice(InTransferingFormatTemplate inTransferingFormatTemplate)
        {
            // A non-finger record, or a finger record without bytes, returns false without
            // touching the sensor.
            if (inTransferingFormatTemplate.TemplateType != TemplateType.Finger || inTransferingFormatTemplate.TemplateFing == null)
                return false;
            // Cloned so the rotation below works on a copy, leaving the record's TemplateFing as
            // given.
            var template = (byte[])inTransferingFormatTemplate.TemplateFing.Clone();
            if (ShouldTemplateRotate(RotateTemplateMode, Model, ClockSensorType.ToString()))
                new Suprema.UFMatcher().RotateTemplate(template, template.Length);
            var scanState = _clock.Sensor.EnrollByTemplate(inTransferingFormatTemplate.PersonId, template, EnrollOptions.SaveTemplateHigh).ScanState;
            // Only ScanState.Scanned counts as a successful enroll.
            return scanState == ScanState.Scanned;
        }

        /// <summary>
        /// Sends the records in list order. SendToDevice's result is not checked, so the progress
        /// bar advances for every record. A cancellation throws before ProgressBarEnd.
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

        /// <summary>
        /// The handlers below are invoked with a null sender, and any that is unset is skipped.
        /// </summary>
        public EventHandler<ProgressBarEventArgs> SetProgressBarEventHandler { get; set; }
        public EventHandler IncreaseProgressBarEventHandler { get; set; }
        public EventHandler EndProgressBarEventHandler { get; set; }
        public EventHandler<ClockControlButtonsAbilityEventArgs> ClockControlButtonsAbilityEventHandler { get; set; }

        void SetProgressBar(int totalCount)
        {
            ProgressBarEventArgs args = new ProgressBarEventArgs();
            args.TotalCount = totalCount;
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
