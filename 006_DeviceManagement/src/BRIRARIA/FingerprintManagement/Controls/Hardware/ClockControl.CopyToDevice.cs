/*
 * Copies fingerprint templates from the management form to the clock, changes a person's card
 * number on the clock, converts the sensor to the new enroll mode, and uploads whole person
 * records to StVision devices. CopyUserTemplatesToDevice builds detached copies of the input
 * fingerprints and filters them. It then sends each one through CopyUserTemplateToDevice, either
 * as paired records or one by one. ChangeCardNumber removes the old entries from _fingerprints and
 * the device, then reuses CopyUserTemplatesToDevice. The enroll-mode panel is shared state: while
 * it is visible, copying is refused. The StVision upload consumes _mustCopy2DeviceFingerprints and
 * colours the matching grid rows through HighlightRows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BrirariaClocks;
using Suprema;
using FingerPrint;
using System.Drawing;
using FingerprintControls.Properties;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;

    public partial class ClockControl
    {
        /// <summary>
        /// Runs in two phases: it first builds filtered copies of the input into
        /// fingerPrintsToCopy, then sends them to the clock unless the control is busy, loading or
        /// showing the enroll-mode panel. Persons whose fingerprint type does not suit the sensor
        /// protocol are collected and reported at the end.
        /// </summary>
        public void CopyUserTemplatesToDevice(List<FingerPrint> fingerprintsFromFrmFManagement)
        {
            // Person numbers whose templates could not be sent because the fingerprint type does
            // not match the sensor protocol; each number is stored once.
            List<long> deniedPersonNumbers = new List<long>();


            var fingerPrintsToCopy = new List<FingerPrint>();

            foreach (var fingerPrint in fingerprintsFromFrmFManagement)
            {
                var fingerPrintToCopy = new FingerPrint();
                // Any exception while building a copy silently drops that fingerprint from the
                // transfer.
                try
                {
                    // Only Virdi or Atrin clocks with ExportType 1 use the card number as the
                    // person number; other devices keep the original person number and Person
                    // reference.
                    if (ClockSetting.ClockDeviceType == ClockDeviceType.Virdi || ClockSetting.ClockDeviceType == ClockDeviceType.Atrin)
                    {
                        if (ClockSetting.ExportType == 1)
                        {
                            // If either card number is "0" or empty, both are replaced by Perno,
                            // so the conversion below has a number to parse.
                            if (string.CompareOrdinal(fingerPrint.CardNum, "0") == 0 ||
                                string.IsNullOrEmpty(fingerPrint.CardNum) ||
                                string.CompareOrdinal(fingerPrint.PersonRef.CardNumber, "0") == 0 ||
                                string.IsNullOrEmpty(fingerPrint.PersonRef.CardNumber))
                            {
                                fingerPrint.CardNum = fingerPrint.PersonRef.Perno.ToString();
                                fingerPrint.PersonRef.CardNumber = fingerPrint.PersonRef.Perno.ToString();
                            }

                            // Builds a detached Person whose Perno is the parsed card number. A
                            // non-numeric card number throws here, and the catch below drops this
                            // fingerprint.
                            var personRefTmp = new Person()
                            {
                                CardNumber = fingerPrint.PersonRef.CardNumber,
                                ClockSettings = fingerPrint.PersonRef.ClockSettings,
                                Description = fingerPrint.PersonRef.Description,
                                FirstName = fingerPrint.PersonRef.FirstName,
                                GetIoImage = fingerPrint.PersonRef.GetIoImage,
                                IsIoAllowed = fingerPrint.PersonRef.IsIoAllowed,
                                IsRelayAllowed = fingerPrint.PersonRef.IsRelayAllowed,
                                LastName = fingerPrint.PersonRef.LastName,
                                Manager = fingerPrint.PersonRef.Manager,
                                ManagerPassword = fingerPrint.PersonRef.ManagerPassword,
                                FingerPrints = null,
                                Perno = Convert.ToInt64(fingerPrint.PersonRef.CardNumber),
                                Section = fingerPrint.PersonRef.Section,
                                PersonelImage = fingerPrint.PersonRef.PersonelImage
                            };
                            // The copy's person number follows the card number when one exists,
                            // e.g. CardNum "1234" gives Person 1234.
                            if (!string.IsNullOrEmpty(fingerPrint.CardNum))
                            {
                                fingerPrintToCopy.Person = Convert.ToInt64(fingerPrint.CardNum);
                            }
                            else
                            {
                                fingerPrintToCopy.Person = fingerPrint.Person;
                            }
                            fingerPrintToCopy.PersonRef = personRefTmp;
                        }
                        else
                        {
                            // Here PersonRef is the caller's own object, so the card-number
                            // padding further down also writes into it.
                            fingerPrintToCopy.Person = fingerPrint.Person;
                            fingerPrintToCopy.PersonRef = fingerPrint.PersonRef;
                        }
                    }
                    else
                    {
                        fingerPrintToCopy.Person = fingerPrint.Person;
                        fingerPrintToCopy.PersonRef = fingerPrint.PersonRef;
                    }

                    fingerPrintToCopy.CardNum = fingerPrint.CardNum;
                    fingerPrintToCopy.FingerIndex = fingerPrint.FingerIndex;
                    fingerPrintToCopy.FingerNo = fingerPrint.FingerNo;
                    fingerPrintToCopy.FingerPrintType = fingerPrint.FingerPrintType;
                    fingerPrintToCopy.FingerprintType1 = fingerPrint.FingerprintType1;
                    fingerPrintToCopy.Image = fingerPrint.Image;
                    fingerPrintToCopy.Quality = fingerPrint.Quality;

                    //finding correct template
                    if ((fingerPrintToCopy.FingerprintType1 == FingerprintType.Fingerprint && ClockDevice.SensorProtocolType == ProtocolType.UFirstCard) ||
                        (fingerPrintToCopy.FingerprintType1 == FingerprintType.SecondFinger && ClockDevice.SensorProtocolType == ProtocolType.SecondFinger) ||
                        (fingerPrintToCopy.FingerprintType1 == FingerprintType.Template2 && ClockDevice.SensorProtocolType == ProtocolType.UFirstQuadrofont))
                    {
                        // Templates are kept only when the fingerprint type matches the sensor
                        // protocol, for example Template2 with UFirstQuadrofont.
                        fingerPrintToCopy.Template = fingerPrint.Template;
                        fingerPrintToCopy.Template2 = fingerPrint.Template2;
                    }
                    else
                    {
                        //Add to secondary fingers
                        fingerPrintToCopy.FingerIndex = -1;
                        // FingerNo -1 marks the entry as template-less. The grouped send below
                        // leaves its FingerIndex alone and never sends its second record.
                        fingerPrintToCopy.FingerNo = -1;
                        if (fingerPrintToCopy.PersonRef != null && !deniedPersonNumbers.Contains(fingerPrintToCopy.PersonRef.Perno))
                        {
                            deniedPersonNumbers.Add(fingerPrintToCopy.PersonRef.Perno);
                        }
                    }


                    // Skips any fingerprint whose card number is already on the sensor under a
                    // different person, so one card never maps to two people.
                    if (!_fingerprints.Any(sensorFingerprint => string.CompareOrdinal(sensorFingerprint.CardNum, fingerPrintToCopy.CardNum) == 0 &&
                                                                sensorFingerprint.PersonID != fingerPrintToCopy.Person))
                    {
                        // Left-pads the card number with zeros to 10 characters, e.g. "1234"
                        // becomes "0000001234". Longer numbers are left unchanged.
                        if (fingerPrintToCopy.CardNum != null && fingerPrintToCopy.CardNum.Length < 10)
                        {
                            var tmp = string.Empty;
                            for (int i = 0; i < 10 - fingerPrintToCopy.CardNum.Length; i++)
                            {
                                tmp += "0";
                            }
                            tmp += fingerPrintToCopy.CardNum;

                            fingerPrintToCopy.CardNum = tmp;
                            fingerPrintToCopy.PersonRef.CardNumber = tmp;
                        }
                        fingerPrintsToCopy.Add(fingerPrintToCopy);
                    }
                }
                catch (Exception)
                {
                }
            }


            // Acts as a single check: the wait message is shown once and the method returns
            // without sending anything.
            while (Busy)
            {
                MessageBox.Show(MainResource.ApplyingChangesPleaseWaitStr, ClockSetting.Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Pumps UI messages until the device data has finished loading.
            while (_isLoading)
            {
                Application.DoEvents();
            }

            // The enroll-mode conversion panel is open, so nothing is copied.
            if (ChangeEnrollModeTableLayoutPanel.Visible)
            {
                return;
            }

            // && binds tighter than ||, so this branch runs for OldEnrollType on any protocol. It
            // also runs for NewEnrollType when the protocol is neither UFirstQuadrofont nor
            // SecondFinger.
            if (ClockDevice.SensorProtocolType != ProtocolType.UFirstQuadrofont && ClockDevice.SensorProtocolType != ProtocolType.SecondFinger && _enrollMode == SensorEnrollMode.NewEnrollType || _enrollMode == SensorEnrollMode.OldEnrollType)
            {
                // Ordering by Perno, FingerNo and FingerIndex makes each person's fingers arrive
                // in a stable order for the index numbering below.
                var personsFingerprintsToCopyGroupedByPerno = fingerPrintsToCopy.OrderBy(o => o.PersonRef.Perno).ThenBy(o => o.FingerNo)
                    .ThenBy(o => o.FingerIndex)
                    .GroupBy(g => g.PersonRef.Perno);

                foreach (var fingerprintsToCopyGroupedByPerno in personsFingerprintsToCopyGroupedByPerno)
                {
                    // Each fingerprint consumes two slots: the first finger gets index 0 and its
                    // paired record 1, the second gets 2 and 3, and so on.
                    int i = 0;
                    foreach (var items in fingerprintsToCopyGroupedByPerno)
                    {
                        if (items.FingerNo != -1)
                        {
                            items.FingerIndex = i;
                        }
                        ++i;
                        // Second record for the same finger, carrying Template2 when present and
                        // otherwise the same Template.
                        var item2 = new FingerPrint()
                        {
                            FingerIndex = i,
                            FingerNo = items.FingerNo,
                            PersonRef = items.PersonRef,
                            Template = items.Template2 ?? items.Template,
                            Person = items.Person,
                            FingerPrintType = items.FingerPrintType,
                            CardNum = items.PersonRef.CardNumber,
                            Image = items.Image,
                            Quality = items.Quality
                        };
                        ++i;
                        // A card number of "0" is replaced by the person number.
                        if (string.CompareOrdinal(item2.CardNum, "0") == 0)
                        {
                            item2.CardNum = item2.Person.ToString();
                        }
                        if (string.CompareOrdinal(items.CardNum, "0") == 0)
                        {
                            items.CardNum = items.Person.ToString();
                        }
                        // item2 shares the same PersonRef object as items, so both writes to Perno
                        // land on one Person.
                        if (_clockSetting.ClockDeviceType.Equals(ClockDeviceType.Atrin) || _clockSetting.ClockDeviceType.Equals(ClockDeviceType.Virdi))
                        {
                            if (_clockSetting.ExportType == 1)
                            {
                                if (!string.IsNullOrEmpty(items.CardNum))
                                {
                                    items.Person = Convert.ToInt64(items.CardNum);
                                    items.PersonRef.Perno = (long)items.Person;
                                }
                                else
                                {
                                    items.CardNum = items.Person.ToString();
                                }
                                if (!string.IsNullOrEmpty(item2.CardNum))
                                {
                                    item2.Person = Convert.ToInt64(item2.CardNum);
                                    item2.PersonRef.Perno = (long)item2.Person;
                                }
                                else
                                {
                                    item2.CardNum = item2.Person.ToString();
                                }
                            }
                        }

                        // The paired record is sent only if the first one succeeded and the finger
                        // has a real number.
                        if (CopyUserTemplateToDevice(items, true))
                        {
                            if (items.FingerNo > -1)
                            {
                                CopyUserTemplateToDevice(item2, false);
                            }
                        }
                    }
                }
            }
            else
            {
                // Other protocol/mode combinations send each fingerprint once, without a paired
                // record.
                foreach (var fingerPrint in fingerPrintsToCopy)
                {
                    if (string.CompareOrdinal(fingerPrint.CardNum, "0") == 0)
                    {
                        fingerPrint.CardNum = fingerPrint.Person.ToString();
                    }

                    if (_clockSetting.ClockDeviceType.Equals(ClockDeviceType.Atrin) || _clockSetting.ClockDeviceType.Equals(ClockDeviceType.Virdi))
                    {
                        if (_clockSetting.ExportType == 1)
                        {
                            // This sits outside any try, so a non-numeric card number throws out
                            // of the method here.
                            fingerPrint.Person = Convert.ToInt64(fingerPrint.CardNum);
                            fingerPrint.PersonRef.Perno = (long)fingerPrint.Person;
                        }
                    }
                    CopyUserTemplateToDevice(fingerPrint, true);
                }
            }
            // Shows one warning listing every denied person number on its own line.
            if (deniedPersonNumbers.Count > 0)
            {
                var message = "شما مجاز به انتقال اثرانگشت های زیر نیستید" + Environment.NewLine + "فقط اطلاعات پرسنلی منتقل می شوند" + Environment.NewLine;
                foreach (var item in deniedPersonNumbers)
                {
                    message += item + Environment.NewLine;

                }
                BRIRARIAMessageBoxYesNo.Show(message, "هشدار", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Stores the new fingerprints and the old number for the worker's completion handler. The
        /// grid is detached while the worker starts.
        /// </summary>
        public void ChangeCardNumber(long cardNumber, List<FingerPrint> fingerprints)
        {
            _changeCardNumberFingerprints = fingerprints;
            _oldCardNumber = cardNumber;
            sensorFingerprintCollectionViewer1.DataSource = null;
            ChangeCardNumberBackgroundWorker.RunWorkerAsync();
            sensorFingerprintCollectionViewer1.DataSource = _fingerprints;
        }

        private void ChangeCardNumberBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Spins until the clock reports NotConnected; the completion handler does the real
                // work afterwards.
                while (ClockState != ClockDeviceState.NotConnected)
                {
                    Application.DoEvents();
                }
            }
            catch (Exception)
            {
            }
        }

        private void ChangeCardNumberBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Removes every entry whose PersonID equals the old card number from both the list and
            // the device, then copies the new fingerprints.
            var tmp = _fingerprints.Where(q => q.PersonID == _oldCardNumber).ToList();
            for (int i = 0; i < tmp.Count; i++)
            {
                _fingerprints.Remove(tmp[i]);
                DeleteUserTemplateFromDevice(tmp[i]);
            }

            // The new set passes through the full copy logic, including padding and the protocol
            // check.
            CopyUserTemplatesToDevice(_changeCardNumberFingerprints);
        }

        private void ChangeEnrollModeButtonClick(object sender, EventArgs e)
        {
            // Showing this panel also blocks CopyUserTemplatesToDevice until the panel is hidden.
            ChangeEnrollModeTableLayoutPanel.Visible = true;

            ChangeEnrollModeTableLayoutPanel.BringToFront();
            try
            {
                // The start button is enabled only once the sensor's fingerprints are loaded,
                // because conversion reads _bkWorkerTempfingerprintList.
                while (!_fingersLoaded)
                {
                    Application.DoEvents();
                }

                StartChangeEnrollModeButton.Enabled = true;
            }
            catch (Exception)
            {

            }
        }

        private void StartChangeEnrollModeButtonClick(object sender, EventArgs e)
        {
            try
            {
                // One progress step is counted per re-enrolled template. If more entries have a
                // FingerIndex than _clockSensorEnrolledCount, the increment throws and ends in the
                // catch below.
                ChangeEnrollModeProgressBar.Maximum = _clockSensorEnrolledCount;
                ChangeEnrollModeProgressBar.Value = 0;

                JustChangeModeCheckBox.Visible = false;
                ChangeEnrollModeProgressBar.Visible = true;
                StartChangeEnrollModeButton.Visible = false;
                CancelChangeEnrollModeButton.Visible = false;

                // The device switches to the new enroll type first; if that fails, the clock is
                // disconnected and nothing is re-enrolled.
                if (!ClockDevice.SetAndSaveEnrollMode(SensorEnrollMode.NewEnrollType))
                {
                    MessageBox.Show(MainResource.ErrorInConnectingClockStr);
                    Disconnect();
                    return;
                }

                // With the checkbox ticked, only the mode changes and existing templates are left
                // as they are.
                if (!JustChangeModeCheckBox.Checked)
                {
                    // The log from any previous run is deleted, so it only describes the latest
                    // conversion.
                    var logPath = Directory.GetCurrentDirectory() + "\\ConvertEnrollMode.log";

                    if (File.Exists(logPath))
                    {
                        File.Delete(logPath);
                    }

                    var logger = new StreamWriter(logPath);

                    logger.WriteLine(string.Format("Convert log for clock : {0} - {1}", _clockSetting.Name, _clockSetting.ID));

                    logger.WriteLine(string.Format("start time : {0}", DateTime.Now));

                    // Works person by person, so the log gets one success line per PersonID after
                    // all of that person's templates are re-enrolled.
                    foreach (var id in _bkWorkerTempfingerprintList.GroupBy(g => g.PersonID))
                    {
                        foreach (var fp in _bkWorkerTempfingerprintList.Where(fp => fp.PersonID == id.Key))
                        {
                            // Entries without a FingerIndex are skipped, since the delete call
                            // needs an index.
                            if (fp.FingerIndex != null)
                            {
                                ClockDevice.DeleteTemplate((int)fp.FingerIndex, fp.FingerNo, Convert.ToInt64(fp.PersonID));
                                ChangeEnrollModeProgressBar.Value++;
                                byte[] tempTmplt = fp.Template.ToArray();

                                // Rotation, when the device needs it, is done on a copy of the
                                // template before it is enrolled again.
                                if (ClockDevice.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
                                {
                                    UFMatcher um = new UFMatcher();
                                    um.RotateTemplate(tempTmplt, tempTmplt.Length);
                                }

                                ClockDevice.EnrollByTemplate(Convert.ToInt64(fp.PersonID), fp.FingerNo, tempTmplt, 0, _enrollMode);
                            }


                        }
                        logger.WriteLine(string.Format("person {0} changed successfuully {1}", id.Key, DateTime.Now));
                    }
                    logger.WriteLine(string.Format("End time : {0}", DateTime.Now));
                    logger.Close();
                    logger.Dispose();

                }

                // On success the clock is disconnected and the tab is closed through CloseTab.
                Disconnect();
                MessageBox.Show(MainResource.SuccessMessage);
                ChangeEnrollModeButton.Visible = false;
                ChangeEnrollModeTableLayoutPanel.Visible = false;
                CloseTab?.Invoke(this, e);
            }
            catch
            {
                // Any failure hides the panel and closes the tab without reporting which step
                // failed.
                MessageBox.Show(MainResource.UnknownError);

                ChangeEnrollModeButton.Visible = false;
                ChangeEnrollModeTableLayoutPanel.Visible = false;
                CloseTab?.Invoke(this, e);
            }
        }

        /// <summary>
        /// Hides the button as well as the panel, so the conversion cannot be reopened from this
        /// control.
        /// </summary>
        private void CancelChangeEnrollModeButtonClick(object sender, EventArgs e)
        {
            ChangeEnrollModeButton.Visible = false;

            ChangeEnrollModeTableLayoutPanel.Visible = false;
        }

        /// <summary>
        /// Sends one person with all their templates as a single StVision record. It returns how
        /// many sensor entries were consumed from _mustCopy2DeviceFingerprints.
        /// </summary>
        private int CopyUserAndTemplatesToDeviceStVision(Person person)
        {
            // Materialised as a list, so removing these entries from _mustCopy2DeviceFingerprints
            // later does not disturb it. Entries must come in pairs per finger.
            IEnumerable<SensorFingerprint> fingers = _mustCopy2DeviceFingerprints
                .Where(f => f.PersonID == person.Perno).OrderBy(f => f.FingerNo).ThenBy(f => f.FingerIndex).ToList();


            SectionRecord section = new SectionRecord
            {
                Name = person.Section.SectionName
            };


            EmployeeRecord empRecord = new EmployeeRecord
            {
                EmployeeId = person.Perno,
                FingerprintCount = fingers.Count() / 2,
                FirstName = person.FirstName.Trim(),
                GetIoImage = person.GetIoImage,
                IsIoAllowed = person.IsIoAllowed,
                LastName = person.LastName.Replace("\u0008", string.Empty).Trim(),
                Manager = person.Manager,
                CardId = string.IsNullOrEmpty(person.CardNumber) ? "0" : person.CardNumber,
                ManagerPassword = person.ManagerPassword,
                PersonalImage = person.PersonelImage,
                IsRelayAllowed = person.IsRelayAllowed,
                Templates = new List<TemplateRecord>()
            };


            // A first entry with FingerNo below zero means the person has no usable finger, so the
            // placeholder record below is sent.
            if (fingers.Count() > 0 && fingers.First().FingerNo >= 0)
            {
                // Steps by two: entry i supplies the finger number and Template1, and entry i+1
                // supplies Template2. An odd count makes ElementAt(i+1) throw out of this method.
                for (int i = 0; i < fingers.Count(); i += 2)
                {
                    byte fingerQuality = 0;
                    byte[] fingerImage = new byte[0];

                    try
                    {
                        // Quality and image come from the person's stored fingerprint with the
                        // same FingerNo. Any failure leaves quality 0 and an empty image.
                        FingerPrint fp = person.FingerPrints.FirstOrDefault(f => f.FingerNo == fingers.ElementAt(i).FingerNo);

                        if (fp != null)
                        {
                            fingerQuality = Convert.ToByte(fp.Quality);

                            if (_clockSetting.MoveFingerprintImage)
                            {
                                fingerImage = fp.Image;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    var templateRecord = new TemplateRecord
                    {
                        FingerIndex = (short)fingers.ElementAt(i).FingerNo,
                        Template1 = fingers.ElementAt(i).Template.ToArray(),
                        Template2 = fingers.ElementAt(i + 1).Template.ToArray(),
                        TemplateImage = fingerImage,
                        Quality = fingerQuality
                    };

                    // RotateTemplate is given each array with its length, and the same arrays are
                    // then kept in the record.
                    if (ClockDevice.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
                    {
                        UFMatcher um = new UFMatcher();

                        if (templateRecord.Template1 != null)
                        {
                            um.RotateTemplate(templateRecord.Template1, templateRecord.Template1.Length);
                        }

                        if (templateRecord.Template2 != null)
                        {
                            um.RotateTemplate(templateRecord.Template2, templateRecord.Template2.Length);
                        }
                    }
                    empRecord.Templates.Add(templateRecord);
                }
            }
            else
            {
                // FingerIndex 255 with empty templates lets the person's details be sent without
                // any fingerprint.
                empRecord.Templates.Add(new TemplateRecord
                {
                    FingerIndex = 255,
                    Template1 = new byte[0],
                    Template2 = new byte[0],
                    Quality = 0,
                    TemplateImage = null,
                });
            }
            try
            {
                // The upload result only decides the row colours: default colour on success,
                // OrangeRed with the result name or exception text otherwise.
                HdlcFullPersonItemResults result =
                    ClockDevice.AddFullPersonItem(section, empRecord, _clockSetting.MoveEmployeeImage,
                        _clockSetting.MoveFingerprintImage);

                if (result == HdlcFullPersonItemResults.Success)
                {
                    HighlightRows(fingers.ToList(), string.Empty, Control.DefaultBackColor);
                }
                else
                {
                    HighlightRows(fingers.ToList(), result.ToString(), Color.OrangeRed);
                }
            }
            catch (Exception exception)
            {
                HighlightRows(fingers.ToList(), exception.Message, Color.OrangeRed);
            }
            // The entries are removed whether or not the upload succeeded, so a failed person is
            // not sent again by the same pass.
            foreach (var sensorFingerprint in fingers)
            {
                _mustCopy2DeviceFingerprints.Remove(sensorFingerprint);
            }
            return fingers.Count();
        }

        /// <summary>
        /// Colours the grid rows for the given fingerprints and sets their error text. Row
        /// positions are taken from their order in _fingerprints.
        /// </summary>
        private void HighlightRows(List<SensorFingerprint> rows, string message, Color color)
        {
            try
            {
                foreach (var sf in rows)
                {
                    // Only a Dirty entry with the same PersonID, FingerNo and FingerIndex is
                    // matched, so rows in other scan states are left as they are.
                    var sensorFingerprint2 = _fingerprints.FirstOrDefault<SensorFingerprint>(fp =>
                    {
                        if (fp.PersonID.Equals(sf.PersonID))
                        {
                            if (fp.FingerNo.Equals(sf.FingerNo))
                            {
                                if (fp.FingerIndex.Equals(sf.FingerIndex))
                                    return fp.LastScanErrorState == ScanState.Dirty;
                            }
                        }
                        return false;
                    });
                    int target = _fingerprints.IndexOf(sensorFingerprint2);
                    if (target >= 0)
                    {
                        sensorFingerprintCollectionViewer1.Rows[target].DefaultCellStyle.BackColor = color;
                        sensorFingerprintCollectionViewer1.Rows[target].ErrorText = message;

                        // The row after the match, presumably the finger's paired template, gets
                        // the same colour. If the match is the last row, the exception is
                        // swallowed and any remaining rows go uncoloured.
                        sensorFingerprintCollectionViewer1.Rows[target + 1].DefaultCellStyle.BackColor = color;
                        sensorFingerprintCollectionViewer1.Rows[target + 1].ErrorText = message;
                    }
                }
            }
            catch
            {

            }
        }

    }
}
