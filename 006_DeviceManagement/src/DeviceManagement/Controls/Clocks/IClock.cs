/*
 * Defines what the device-management code needs from a clock: connection control, device
 * information, listing people and their templates, moving templates between device and database,
 * and deleting users or templates. Reading a device works in stages: GetUserListAsync yields
 * transfer rows, GetFingerPrintTemplate fills in one row's template data, and SendToDevice uploads
 * one row. The bulk methods ReciveTemplatesFromDataBase and SendTemplatesToDataBase loop over a
 * list and report progress through the handler properties at the end of the interface, which the
 * caller sets before a bulk run.
 */
using System;
using System.Collections.Generic;
using DeviceManagement.Controls.Other;
using System.Threading;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using BRIRARIA.FingerDataAccess.Other;
using BRIRARIA.FingerDataAccess.Models;
using BrirariaClocks;

namespace DeviceManagement.Controls.Clocks
{
    public interface IClock
    {
        #region Memeber
        DeviceType DeviceType { get; }
        bool Connected { get; }
        ClockStates ClockState { get; set; }
       
        int TotalCapacity { get; set; }
        int AvailableCapacity { get; set; }
        int EnrolledFingerPrintCount { get; set; }
        string FirmWareVersion { get; set; }
        string Model { get; set; }
        int ClockSensorAvailableCount { get; set; }
        BrirariaClocks.SensorType ClockSensorType { get; set; }
        RotateImageMode RotateTemplateMode { get; set; }
        SensorEnrollMode SensorEnrollMode { get; set; }

        #endregion

        #region Methods
        void Disconnect();
        bool TestConnection();

        void GetDeviceInfo();
        void Dispose();
        

        #region Delete User

        bool DeleteUser(long personId);
        bool DeleteAll();
        bool DeleteFingerTemplate(long personId,int fingerIndex);
        bool DeleteFaceTemplate(long personId, int faceIndex);
        #endregion
        #region Get Template

        /// <summary>
        /// Rows are added to the caller's users list; StVisionClock adds them under a lock on that
        /// list, without template bytes.
        /// </summary>
        bool GetUserListAsync(ref List<InTransferingFormatTemplate> users, ref bool isEnded, DumpingBasedOn dumpingBasedOn, FingFaceContext fingFaceContext, ClockDeviceType clockModel);

        byte[] GetPersonelImage(long personelNumber);
       
        /// <summary>
        /// Fills the given row from the device and returns false when its template cannot be read.
        /// </summary>
        bool GetFingerPrintTemplate(ref InTransferingFormatTemplate inTransferingFormatTemplate);
        #endregion

        #region  Send Template




        bool SendToDevice(InTransferingFormatTemplate inTransferingFormatTemplate);
        #endregion
        #region UI Method

        void ReciveTemplatesFromDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token);
        void SendTemplatesToDataBase(List<InTransferingFormatTemplate> templatesList, CancellationToken token);

        void SendTemplatesToDataBaseStartTask(List<InTransferingFormatTemplate> templatesList);

        #endregion
        #endregion


        #region tmp
        EventHandler<ProgressBarEventArgs> SetProgressBarEventHandler { get; set; }
        EventHandler IncreaseProgressBarEventHandler { get; set; }
        EventHandler EndProgressBarEventHandler { get; set; }
        EventHandler<ClockControlButtonsAbilityEventArgs> ClockControlButtonsAbilityEventHandler { get; set; }
        #endregion

    }
}
