/*
 * Supports the hardware clock control's grid and action buttons. It switches chosen buttons on or
 * off, disposes the designer's components, and sizes the status-bar progress bar to the queue of
 * pending fingerprint deletions. It also rewrites grid cells as they are formatted, using the
 * shared _fingerprintModel, ClockSetting and ClockDevice. FingerNo cells are filled from the
 * model, FingerIndex cells show a parity digit, and PersonID cells show a card number. Any lookup
 * failure is swallowed and the cell keeps its default value.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BrirariaClocks;
using Timer = System.Windows.Forms.Timer;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region Clear Datas

        /// <summary>
        /// A null argument leaves that button as it is, and true or false sets its Enabled. For
        /// example, (null, false, null, true, null) disables delete, enables apply and leaves the
        /// other three buttons unchanged.
        /// </summary>
        private void UpdateControlButtonsAbility(bool? deviceSelectAllButtonState, bool? deviceDeleteButtonState, bool? deleteAllButtonState, bool? deviceApplyButtonState, bool? stopButtonState)
        {
            if (deviceSelectAllButtonState != null)
                DeviceSelectAllButton.Enabled = (bool)deviceSelectAllButtonState;
            if (deviceDeleteButtonState != null)
                DeviceDeleteButton.Enabled = (bool)deviceDeleteButtonState;
            if (deleteAllButtonState != null)
                DeleteAllButton.Enabled = (bool)deleteAllButtonState;
            if (deviceApplyButtonState != null)
                DeviceApplyButton.Enabled = (bool)deviceApplyButtonState;
            if (stopButtonState != null)
                StopButton.Enabled = (bool)stopButtonState;
        }


        #endregion Clear Datas

        protected override void Dispose(bool disposing)
        {
            // The designer's components are released only on an explicit dispose, not on the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region CardNumber

        private void ShowDeleteProgressBar()
        {
            progressBar.Visible = true;
            // _mustDeleteFingerprints must be filled before this is called, so that the bar holds
            // one step per fingerprint to delete. An empty queue gives a maximum of 0.
            progressBar.Maximum = _mustDeleteFingerprints.Count;
        }
        #endregion CardNumber

        private void sensorFingerprintCollectionViewer1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Runs on every cell paint but only changes the header of column 0, and only in this
            // mode.
            if (_IsShineFingerAndCardMode)
                if (e.ColumnIndex == 0)
                    sensorFingerprintCollectionViewer1.Collemn[e.ColumnIndex].HeaderText = @"شماره سنسور";
        }

        private void sensorFingerprintCollectionViewer1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // With no model loaded, no lookup is possible, so the cell keeps its bound value.
            if (_fingerprintModel == null)
                return;
            try
            {
                if (sensorFingerprintCollectionViewer1.Collemn[e.ColumnIndex].DataPropertyName == "FingerNo")
                {
                  
                    try
                    {
                        var model = _fingerprintModel;
                        // With export type 0, rows match the model by numeric Person and the raw
                        // FingerIndex. Other export types match by the CardNum string and the
                        // index halved.
                        if (ClockSetting.ExportType == 0)
                        {
                            if (ClockDevice.SensorProtocolType == ProtocolType.Protocol3)
                            {
                                var perno = (long) sensorFingerprintCollectionViewer1.Rows[e.RowIndex].Cells[@"CardNumber"].Value;
                                var fingIndex =
                                    (int) sensorFingerprintCollectionViewer1.Rows[e.RowIndex].Cells[@"FingerIndexColumn"].Value;
                                // Grid rows come in pairs that share one model finger: an odd
                                // index uses the even index just below it. For example, index 5
                                // looks up 4. In the other branch, (5-1)/2 = 2, and 4/2 = 2 as
                                // well.
                                if (fingIndex%2 == 0)
                                    e.Value =
                                        model.FingerPrints.Where(q => q.Person == perno && q.FingerIndex == fingIndex)
                                            .FirstOrDefault()
                                            .FingerNo.ToString();
                                else
                                    e.Value =
                                        model.FingerPrints.Where(q => q.Person == perno && q.FingerIndex == fingIndex - 1)
                                            .FirstOrDefault()
                                            .FingerNo.ToString();

                            }
                            else
                            {
                                // Protocols other than Protocol3 show the row's own FingerNo value
                                // as text.
                                e.Value =
                           sensorFingerprintCollectionViewer1.Rows[e.RowIndex].Cells["FingerNo"].Value.
                               ToString();

                            }
                            // If FirstOrDefault finds no match, the dereference throws before this
                            // line, so the empty catch leaves formatting unapplied.
                            e.FormattingApplied = true;
                        }
                        else
                        {
                            if (ClockDevice.SensorProtocolType == ProtocolType.Protocol3)
                            {
                                var perno = sensorFingerprintCollectionViewer1.Rows[e.RowIndex].Cells[@"CardNumber"].Value.ToString();
                                var fingIndex = (int) sensorFingerprintCollectionViewer1.Rows[e.RowIndex].Cells[@"FingerIndexColumn"].Value;
                                if (fingIndex%2==0)
                                  e.Value =
                                   model.FingerPrints.Where(q => q.CardNum == perno && q.FingerIndex == fingIndex / 2)
                                       .FirstOrDefault()
                                       .FingerNo.ToString();
                                else
                                    e.Value =
                                        model.FingerPrints.Where(q => q.CardNum == perno && q.FingerIndex == (fingIndex-1) / 2)
                                            .FirstOrDefault()
                                            .FingerNo.ToString();
                            }
                            else
                            {
                                e.Value =
                           sensorFingerprintCollectionViewer1.Rows[e.RowIndex].Cells["FingerNo"].Value.
                               ToString();

                            }
                            e.FormattingApplied = true;
                        }

                    }
                    catch 
                    {
                    }
                }
                else if (sensorFingerprintCollectionViewer1.Collemn[e.ColumnIndex].DataPropertyName == "FingerIndex")
                {
                    try
                    {
                        // Shows only the parity of the index: 4 becomes "0" and 5 becomes "1".
                        e.Value = ((int) e.Value%2).ToString();
                        e.FormattingApplied = true;
                    }
                    catch 
                    {
                    }
                }
                else if (sensorFingerprintCollectionViewer1.Collemn[e.ColumnIndex].DataPropertyName == "PersonID")
                {
                    try
                    {
                        // The card-number substitution applies only to a terminal on Protocol9
                        // with export type 1. Otherwise the PersonID cell is untouched.
                        if (ClockSetting.ExportType == 1 && ClockDevice.ClockType == ClockDeviceType.Terminal && ClockDevice.SensorProtocolType==ProtocolType.Protocol9)
                        {
                            sensorFingerprintCollectionViewer1.Collemn[e.ColumnIndex].HeaderText = @"شماره کارت";
                            var o =sensorFingerprintCollectionViewer1.Rows[e.RowIndex].Cells[@"CardNumber"].Value.ToString();
                            // The CardNumber cell must hold a number, and the person whose Perno
                            // equals it is looked up.
                            var cardno =long.Parse(o);
                                var person =_fingerprintModel.People.Where(q => q.Perno == cardno).FirstOrDefault();
                            // Falls back to the cell's own value when no person or no card number
                            // is found. Either text goes through long.Parse, so "007" shows as
                            // "7", and text that is not numeric throws and is swallowed.
                            e.Value =long.Parse(person ==null || person.CardNumber == null?e.Value.ToString():person.CardNumber).ToString();
                            e.FormattingApplied = true;

                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            { }
        }
    }
}
