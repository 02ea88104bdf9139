/*
 * Handles three jobs for the clock tab: moving a person's templates on the clock to a new card
 * number, switching the clock's sensor enroll mode and re-enrolling every loaded template, and
 * copying templates between the clock and the database for two clock families. A card-number
 * change starts a background worker that only waits for the clock to stop being busy. Its
 * completion handler, back on the UI thread, queues the old templates for deletion and the new
 * ones for copying. InDeviceInTransferingFormatTemplates backs
 * InTransferingFormatTemplateCollectionViewer1, so a template's list index is also its grid row
 * index, which the row highlighting relies on.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DeviceManagement.Controls.Other;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;
using BRIRARIA.FingerDataAccess;
using System.IO;
using BRIRARIA.FingerDataAccess.Enums;
using System.Linq;
using Suprema;

#endregion

namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region Changing Enroll Mode

        /// <summary>
        /// در بعضی مواقع بازنگاری با خطا مواجه می شوند و برگشت داده ها
        /// بدین منظور استفاده میگردد
        /// لذا در صورتی که بازنگاری با خطا مواجه گردید به شخص مذکور دوباره تغییر می نماید
        /// </summary>
        public void ChangeCardNumber(long CardNumber, List<FingerPrint> fingerprints)
        {
            // Both fields are read only by the completion handler, so they must be set before the
            // worker starts. A second call before that handler has run overwrites them.
            _changeCardNumberFingerprints = fingerprints;
            _oldCardNumber = CardNumber;
            // Unbinding and then rebinding the grid makes it pick up the list again.
            // RunWorkerAsync returns at once, so the rebind below happens before the completion
            // handler edits the list.
            InTransferingFormatTemplateCollectionViewer1.DataSource = null;

            ChangeCardNumberBackgroundWorker.RunWorkerAsync();
            InTransferingFormatTemplateCollectionViewer1.DataSource = InDeviceInTransferingFormatTemplates;
        }
        /// <summary>
        /// در بعضی مواقع بازنگاری با خطا مواجه می شوند و برگشت داده ها
        /// بدین منظور استفاده میگردد
        /// لذا در صورتی که بازنگاری با خطا مواجه گردید به شخص مذکور دوباره تغییر می نماید
        /// </summary>
        private void ChangeCardNumberBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // This only waits, pumping messages, until the clock is no longer busy. All
                // device work is left to RunWorkerCompleted, which runs back on the UI thread.
                while (ClockState == ClockState.Busy)
                {
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // The result is discarded, so any exception is ignored and the worker still
                // completes, which means the completion handler runs anyway.
                ex.ToString();
            }
        }
        /// <summary>
        /// در بعضی مواقع بازنگاری با خطا مواجه می شوند و برگشت داده ها
        /// بدین منظور استفاده میگردد
        /// لذا در صورتی که بازنگاری با خطا مواجه گردید به شخص مذکور دوباره تغییر می نماید
        /// </summary>
        private void ChangeCardNumberBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The stored card number is matched against Person.Perno, not against
            // Person.CardNumber.
            List<InTransferingFormatTemplate> itfl = InDeviceInTransferingFormatTemplates.Where(q => q.Person.Perno == _oldCardNumber).ToList();

            for (int i = 0; i < itfl.Count; i++)
            {
                // Each match leaves the on-device list and goes into the delete queue, so it
                // disappears from the grid but is still removed from the clock later.
                InDeviceInTransferingFormatTemplates.Remove(itfl[i]);
                _mustDeleteFromClock.Add(itfl[i]);
            }
            // The new fingerprints are listed and queued like the form's copies to the clock;
            // applying the changes deletes the old card number's templates before the copies.
            var id = InDeviceInTransferingFormatTemplates.Select(t => t.Id).DefaultIfEmpty().Max();
            // Ids continue from the largest Id left in the list, or from 0 when it is empty. For
            // example, if the remaining Ids are 3 and 7, two new fingerprints get 8 and 9.
            var copies = _changeCardNumberFingerprints.Select(f => new InTransferingFormatTemplate(f) { Id = ++id, HaveToBeSaved = true }).ToList();
            copies.ForEach(InDeviceInTransferingFormatTemplates.Add);
            CopyTemplatesToDevice(copies);
        }

        /// <summary>
        /// رخداد برای ورود به محیط تغییر روش نمونه گیری
        /// </summary>
        private void ChangeEnrollModeButtonClick(object sender, EventArgs e)
        {
            // The panel is shown before the wait below so the user sees it while the fingers are
            // still loading.
            ChangeEnrollModeTableLayoutPanel.Visible = true;
            ChangeEnrollModeTableLayoutPanel.BringToFront();

            try
            {
                // This busy-waits on the UI thread, pumping messages so the form stays responsive.
                // If _fingersLoaded is never set, the start button stays disabled and the loop
                // never ends.
                while (!_fingersLoaded)
                {
                    Application.DoEvents();
                }
                StartChangeEnrollModeButton.Enabled = true;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// رخداد زدن راز برای تغییر روش مردمک
        /// </summary>
        private void StartChangeEnrollModeButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Each re-enrolled fingerprint adds one to Value. The bar throws once Value passes
                // Maximum, so the loaded list must not hold more templates than
                // _clockSensorEnrolledCount, or the catch below ends the run.
                ChangeEnrollModeProgressBar.Maximum = _clockSensorEnrolledCount;
                ChangeEnrollModeProgressBar.Value = 0;

                // Hiding these controls means the run cannot be restarted, cancelled or switched
                // to mode-only once it has begun.
                JustChangeModeCheckBox.Visible = false;
                ChangeEnrollModeProgressBar.Visible = true;

                StartChangeEnrollModeButton.Visible = false;
                CancelChangeEnrollModeButton.Visible = false;

                // The mode is switched before any template is touched. On failure the method
                // disconnects and returns, leaving the templates on the clock unchanged.
                if (!ClockDeviceControl.SetAndSaveEnrollMode(SensorEnrollMode.SSensorEnrollModeFingerprintFast))
                {
                    MessageBox.Show(MainResource.ErrorInConnectingClockStr);
                    Disconnect();
                    return;
                }

                // When JustChangeModeCheckBox is checked, only the mode is switched and the stored
                // templates are left as they are.
                if (!JustChangeModeCheckBox.Checked)
                {
                    // The log sits in the current working directory and is deleted and rewritten
                    // on each run, so it only ever holds the latest conversion.
                    string logPath = Directory.GetCurrentDirectory() + "\\ConvertEnrollMode.log";
                    if (File.Exists(logPath))
                    {
                        File.Delete(logPath);
                    }
                    StreamWriter sw = new StreamWriter(logPath);
                    sw.WriteLine(string.Format("Convert log for clock : {0} - {1}", _clockSetting.Name, _clockSetting.Id));
                    sw.WriteLine(string.Format("start time : {0}", DateTime.Now));

                    // Grouping by Perno lets the log record one line per person. The inner query
                    // selects the same items as the group.
                    var usefps = _bkWorkerTempfingerprintList.GroupBy(fing => fing.Person.Perno);

                    foreach (var id in usefps)
                    {
                        var users = _bkWorkerTempfingerprintList.Where(q => q.Person.Perno == id.Key);
                        foreach (var fingerprint_ in users)
                        {
                            // The old template is deleted first, so each finger is enrolled again
                            // under the new mode rather than added alongside its old copy.
                            ClockDeviceControl.DeleteTemplate(fingerprint_.FingerIndex, fingerprint_.FingerPrint.FingerNumber, Convert.ToInt64(fingerprint_.Person.Perno));
                            ChangeEnrollModeProgressBar.Value++;

                            // ToArray makes a new array, so rotating it leaves the stored
                            // FingerPrint.Template untouched.
                            byte[] template = fingerprint_.FingerPrint.Template.ToArray();
                            if (ClockDeviceControl.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
                            {
                                UFMatcher matcher = new UFMatcher();
                                matcher.RotateTemplate(template, template.Length);
                            }

                            // The Perno is used as the clock user id, and the template is enrolled
                            // with the mode held in _enrollMode.
                            ClockDeviceControl.EnrollByTemplate(Convert.ToInt64(fingerprint_.Person.Perno),
                                   fingerprint_.FingerPrint.FingerNumber,
                                    template, 0, _enrollMode);
                        }
                        sw.WriteLine(string.Format("person {0} changed successfuully {1}", id.Key, DateTime.Now));
                    }
                    sw.WriteLine(string.Format("End time : {0}", DateTime.Now));
                    sw.Close();
                    sw.Dispose();
                }

                // Success is reported only after every person has been re-enrolled and the clock
                // has been disconnected. The tab is then closed.
                Disconnect();
                MessageBox.Show(MainResource.SuccessMessage);

                ChangeEnrollModeButton.Visible = false;
                ChangeEnrollModeTableLayoutPanel.Visible = false;
                CloseTab(this, e);
            }
            catch
            {
                // Any failure, including a progress-bar overflow or a log-file error, ends here.
                // The tab is closed with no partial result reported.
                MessageBox.Show(MainResource.UnknownError);
                ChangeEnrollModeButton.Visible = false;
                ChangeEnrollModeTableLayoutPanel.Visible = false;
                CloseTab(this, e);
            }
        }
        /// <summary>
        /// Cancelling also hides ChangeEnrollModeButton, so the mode change cannot be reopened from
        /// this tab.
        /// </summary>
        private void CancelChangeEnrollModeButtonClick(object sender, EventArgs e)
        {
            ChangeEnrollModeButton.Visible = false;
            ChangeEnrollModeTableLayoutPanel.Visible = false;
        }

        #endregion

        #region Methods(Inportant)
        /// <summary>
        /// Sends one person, with all of their successfully scanned fingers, to the clock as a
        /// single record, and returns how many queue entries were used up. Entries are sorted by
        /// finger number, so the two samples of each finger sit next to each other and are paired.
        /// </summary>
        private int CopyUserToDeviceForStVision2(InTransferingFormatTemplate fingerprint)
        {
            var Fingers = _mustCopy2DeviceFingerprints.Where(f => f.Person.Perno == fingerprint.PersonId && f.LastScanErrorState == ScanState.SScanStateSuccess).OrderBy(f => f.FingerNumber).ThenBy(f => f.FingerIndex).ToList();
            SectionRecord
                sr = new SectionRecord
                    {
                        Name = fingerprint.Person.Section.Name
                    };

            // FingerprintCount uses integer division: five entries give 2. An empty card number is
            // sent as "0".
            EmployeeRecord
                em = new EmployeeRecord
                    {
                        EmployeeId = fingerprint.PersonId,
                        FingerprintCount = Fingers.Count() / 2,
                        FirstName = fingerprint.Person.FirstName.Trim(),
                        GetIoImage = fingerprint.Person.GetIoImage,
                        IsIoAllowed = fingerprint.Person.IsIoAllowed,
                        LastName = fingerprint.Person.LastName.Replace("\b", string.Empty).Trim(),
                        Manager = fingerprint.Person.Manager,
                        CardId = string.IsNullOrEmpty(fingerprint.Person.CardNumber) ? "0" : fingerprint.Person.CardNumber,
                        ManagerPassword = fingerprint.Person.ManagerPassword,
                        PersonalImage = fingerprint.Person.PersonelImage,
                        IsRelayAllowed = fingerprint.Person.IsRelayAllowed,
                        Templates = new List<TemplateRecord>()
                    };

            int i = 0;
            // With no entries, or a negative first finger number, a single placeholder record is
            // sent instead of real templates.
            if (Fingers.Count > 0 && Fingers[0].FingerNumber >= 0)
            {
                // Entries are taken in pairs (0,1), (2,3) and so on. With five entries the fifth
                // has no partner and is skipped, but it is still removed from the queue below.
                for (i = 0; i + 1 < Fingers.Count(); i += 2)
                {
                    byte quality = 0;
                    byte[] templateImage = new byte[0];
                    try
                    {
                        // If no stored fingerprint matches, the exception is swallowed and the
                        // record is sent with quality 0 and no image.
                        var fpr = fingerprint.Person.FingerPrints.FirstOrDefault(f => f.FingerNumber == Fingers.ElementAt(i).FingerNumber);
                        quality = Convert.ToByte(fpr.Quality);

                        if (ClockSetting.MoveFingerprintImage)
                            templateImage = fpr.Image;
                    }
                    catch (Exception) { }
                    // The finger number, not FingerIndex, becomes the record's FingerIndex. The
                    // first sample fills Template1 and the second fills Template2.
                    var tr = new TemplateRecord
                    {
                        FingerIndex = (short)Fingers.ElementAt(i).FingerNumber,
                        Template1 = Fingers.ElementAt(i).TemplateFing.ToArray(),
                        Template2 = Fingers.ElementAt(i + 1).TemplateFing.ToArray(),
                        TemplateImage = templateImage,
                        Quality = quality
                    };

                    if (ClockDeviceControl.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
                    {
                        UFMatcher matcher = new UFMatcher();
                        if (tr.Template1 != null)
                            matcher.RotateTemplate(tr.Template1, tr.Template1.Length);
                        if (tr.Template2 != null)
                            matcher.RotateTemplate(tr.Template2, tr.Template2.Length);
                    }

                    em.Templates.Add(tr);
                }
            }
            else
            {
                // 255 marks a person sent without fingers: both templates are empty and there is
                // no image.
                em.Templates.Add(new TemplateRecord { FingerIndex = 255, Template1 = new byte[0], Template2 = new byte[0], Quality = 0, TemplateImage = null });
            }

            HdlcFullPersonItemResults result;
            try
            {
                // Any result other than SUCCESS, and any exception, colors the person's rows
                // orange-red with the message as the row error text. Success resets the rows to
                // the default color.
                result = ClockDeviceControl.AddFullPersonItem(sr, em, _clockSetting.MoveEmployeeImage, _clockSetting.MoveFingerprintImage);
                if (result != HdlcFullPersonItemResults.SUCCESS)
                    HighlightRows(Fingers, result.ToString(), Color.OrangeRed);
                else
                    HighlightRows(Fingers, string.Empty, Control.DefaultBackColor);
            }
            catch (Exception ex)
            {
                HighlightRows(Fingers, ex.Message, Color.OrangeRed);
            }

            // Entries leave the copy queue whatever the outcome, so a failed person is not retried
            // automatically.
            foreach (InTransferingFormatTemplate mfg in Fingers)
                _mustCopy2DeviceFingerprints.Remove(mfg);

            return Fingers.Count;
        }
        /// <summary>
        /// Colors the grid row of each given template and the row right after it, because the two
        /// samples of a finger sit on adjacent rows.
        /// </summary>
        private void HighlightRows(List<InTransferingFormatTemplate> Rows, string Message, Color color)
        {
            try
            {
                foreach (InTransferingFormatTemplate sf in Rows)
                {
                    // The index of the matching template in InDeviceInTransferingFormatTemplates
                    // is used directly as the grid row index.
                    InTransferingFormatTemplate finger = InDeviceInTransferingFormatTemplates.FirstOrDefault(fp => fp.Id == sf.Id);
                    int intx = InDeviceInTransferingFormatTemplates.IndexOf(finger);
                    if (intx >= 0)
                    {
                        InTransferingFormatTemplateCollectionViewer1.Rows[intx].DefaultCellStyle.BackColor = color;
                        InTransferingFormatTemplateCollectionViewer1.Rows[intx].ErrorText = Message;

                        // If the match is the last row, this access throws. The empty catch then
                        // stops coloring the remaining rows without any message.
                        InTransferingFormatTemplateCollectionViewer1.Rows[intx + 1].DefaultCellStyle.BackColor = color;
                        InTransferingFormatTemplateCollectionViewer1.Rows[intx + 1].ErrorText = Message;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Pulls one template from the StVision clock into the database model, creating the person
        /// and reading their image when needed.
        /// </summary>
        private void CopyTemplateToPcForStVision(InTransferingFormatTemplate mainFingerprint)
        {
            Section section = AddSection(mainFingerprint.Person.Section);

            // The database is searched first, then entities added to the context but not yet
            // saved, so a person created earlier in the same transfer is reused.
            var person = _fingerprintModel.Persons.FirstOrDefault(p => p.Perno.Equals(mainFingerprint.Person.Perno)) ??
                                             _fingerprintModel.Persons.Local.FirstOrDefault(p => p.Perno.Equals(mainFingerprint.Person.Perno));

            // A new person is linked to this clock but not added to Persons here. It reaches the
            // model only through the fingerprint saved below.
            if (person == null)
            {
                person = new Person
                {
                    FirstName = mainFingerprint.Person.FirstName,
                    LastName = mainFingerprint.Person.LastName,
                    GetIoImage = mainFingerprint.Person.GetIoImage,
                    IsIoAllowed = mainFingerprint.Person.IsIoAllowed,
                    Manager = mainFingerprint.Person.Manager,
                    Perno = mainFingerprint.Person.Perno,
                    Section = section,
                    CardNumber = mainFingerprint.CardNumber
                };
                person.ClockDevices.Add(_clockSetting);
            }

            // The picture is kept only when the clock reports success. Otherwise the person's
            // image is left as it was.
            if (_clockSetting.MoveEmployeeImage)
            {
                MemoryStream outStream = new MemoryStream();
                if (ClockDeviceControl.Clock.GetUserPicture(person.Perno, ref outStream))
                {
                    person.PersonelImage = outStream.GetBuffer();
                }
            }

            FingerPrint fingerPrint = new FingerPrint();
            // Only when the template was not already read is it fetched from the clock. If
            // TemplateFing is set, fingerPrint stays the freshly constructed object.
            if (mainFingerprint.TemplateFing == null)
            {
                try
                {
                    FingerPrint fn = new FingerPrint();
                    // The clock is queried by Perno or by card number, depending on the setting. A
                    // non-numeric card number throws, and the exception is swallowed, leaving
                    // fingerPrint empty.
                    if (ClockSetting.DumpingBasedOn == DumpingBasedOn.PersonalCode)
                    {
                        fn = ClockDeviceControl.GetFingerPrintForStVision(mainFingerprint.Person.Perno, mainFingerprint.FingerNumber, _clockSetting.MoveFingerprintImage);
                    }
                    else if (ClockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
                    {
                        long ln = Convert.ToInt64(mainFingerprint.Person.CardNumber);
                        fn = ClockDeviceControl.GetFingerPrintForStVision(ln, mainFingerprint.FingerNumber, _clockSetting.MoveFingerprintImage);
                    }

                    if (fn != null)
                    {
                        fingerPrint = fn;
                        if (fingerPrint.Person == null)
                            fingerPrint.Person = person;
                    }
                }
                catch (Exception) { }

            }

            if (fingerPrint != null)
            {
                if (ClockDeviceControl.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
                {
                    UFMatcher matcher = new UFMatcher();
                    if (fingerPrint.Template != null)
                        matcher.RotateTemplate(fingerPrint.Template, fingerPrint.Template.Length);
                }
            }

            if (fingerPrint.Template != null)
            {
                FingerPrint existFinger = null;
                // SingleOrDefault throws if two stored fingerprints share the same person and
                // finger number, and nothing here catches it.
                if (_dbfingerprints != null)
                    existFinger = _dbfingerprints.SingleOrDefault(
                                                            f => f.Person.Perno == person.Perno && f.FingerNumber == fingerPrint.FingerNumber);

                if (existFinger == null)
                {
                    fingerPrint.Person.Perno = person.Perno;
                    if (_fingerprintModel.Persons.Local.Count(f => f.Perno == person.Perno) > 0)
                        person = _fingerprintModel.Persons.Local.FirstOrDefault(f => f.Perno == person.Perno);

                    fingerPrint.Person.CardNumber = mainFingerprint.CardNumber;



                    var tr = FingerPrintToInTransferingFormatTemplate(fingerPrint);
                    // Off the UI thread the save is posted with BeginInvoke, so it runs later and
                    // this method returns before the save happens.
                    if (InvokeRequired)
                        BeginInvoke(new MethodInvoker(() => AddFingerprintToDb(tr)));
                    else
                        AddFingerprintToDb(tr);


                }
                else if (fingerPrint.Template != null)
                {
                    // An existing finger is overwritten only when the template bytes differ, and
                    // the change is applied both to the model entity and to the cached
                    // _dbfingerprints entry.
                    if (existFinger.Template == null || !fingerPrint.Template.SequenceEqual(existFinger.Template))
                    {
                        _fingerprintModel.FingerPrints.SingleOrDefault(f => f.FingerNumber == fingerPrint.FingerNumber && f.Person.Perno == person.Perno).Template = fingerPrint.Template;
                        _dbfingerprints.SingleOrDefault(f => f.FingerNumber == fingerPrint.FingerNumber && f.Person.Perno == person.Perno).Template = fingerPrint.Template;
                    }
                }
            }
        }
        /// <summary>
        /// Stores one StPro clock template in the database model and in the on-screen database
        /// list. Returns false only when no template could be read from the clock.
        /// </summary>
        private bool CopyTemplateToPcForStPro(InTransferingFormatTemplate mainFingerprint)
        {
            InTransferingFormatTemplate tr;
            // A template missing from the transfer record is read from the clock by person id and
            // finger index.
            if (mainFingerprint.TemplateFing == null)
                mainFingerprint.TemplateFing = GetUserTemplate(mainFingerprint.PersonId, mainFingerprint.FingerIndex);

            if (mainFingerprint.TemplateFing == null)
            {
                // Outside English cultures the warning is shown right-to-left. English cultures
                // get a desktop-only box.
                MessageBox.Show(MainResource.ClockTemplateIsNull, MainResource.Alert,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
                        System.Globalization.CultureInfo.CurrentCulture.ToString().ToLower().Contains("en") ?
                        MessageBoxOptions.DefaultDesktopOnly : MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                return false;
            }

            // Saved and pending fingerprints are both searched for identical template bytes. A
            // duplicate counts as success without adding anything.
            List<FingerPrint> fls = _fingerprintModel.FingerPrints.ToList();
            fls.AddRange(_fingerprintModel.FingerPrints.Local);
            foreach (FingerPrint fing in fls)
            {
                if (fing.Template != null && fing.Template.SequenceEqual(mainFingerprint.TemplateFing))
                    return true;
            }

            if (mainFingerprint.Person == null)
            {
                Person person = null;
                // A known card number is matched against pending persons only. Otherwise the
                // PersonId is used. In both cases SingleOrDefault throws if several persons match.
                if (mainFingerprint.CardNumber != null)
                {
                    if (person == null && _fingerprintModel.Persons.Local.Count > 0)
                        person = _fingerprintModel.Persons.Local.SingleOrDefault(f => f.CardNumber == mainFingerprint.CardNumber);
                }
                else
                {
                    if (person == null && _fingerprintModel.Persons.Local.Count > 0)
                        person = _fingerprintModel.Persons.Local.SingleOrDefault(f => f.Perno == mainFingerprint.PersonId);
                }

                if (person == null)
                {
                    // A placeholder person with empty names is created in the first section. First
                    // throws if the model has no sections.
                    person = new Person
                    {
                        FirstName = "",
                        LastName = "",
                        GetIoImage = false,
                        IsIoAllowed = true,
                        Manager = false,
                        Perno = mainFingerprint.PersonId,
                        Section = _fingerprintModel.Sections.First(),
                        CardNumber = mainFingerprint.CardNumber
                    };
                    _fingerprintModel.Persons.Add(person);
                }
                mainFingerprint.Person = person;
                mainFingerprint.PersonId = person.Perno;
            }

            // The new Id is one above the largest Id among saved and pending fingerprints. For
            // example, saved max 40 and pending max 42 give 43, and an empty table gives 1.
            int fpid = 0;
            if (_fingerprintModel.FingerPrints.Any())
                fpid = _fingerprintModel.FingerPrints.Max(f => f.Id);

            if (_fingerprintModel.FingerPrints.Local.Count > 0)
                if (_fingerprintModel.FingerPrints.Local.Max(f => f.Id) > fpid)
                    fpid = _fingerprintModel.FingerPrints.Local.Max(f => f.Id);

            fpid++;

            // Any sensor setting other than Iris is stored as Fingerprint.
            FingerPrint Fingerprint = new FingerPrint
            {
                Id = fpid,
                FingerIndex = mainFingerprint.FingerIndex,
                Template = mainFingerprint.TemplateFing,
                FingerNumber = mainFingerprint.FingerNumber,
                Image = null,
                Person = mainFingerprint.Person,
                SensorType = ClockSetting.SensorType.Equals(BRIRARIA.FingerDataAccess.Enums.SensorType.Iris) ? BRIRARIA.FingerDataAccess.Enums.SensorType.Iris : BRIRARIA.FingerDataAccess.Enums.SensorType.Fingerprint,
            };

            tr = FingerPrintToInTransferingFormatTemplate(Fingerprint);
            try
            {
                // Invoke runs the list change synchronously on the UI thread, so the list is
                // updated before the model add that follows.
                if (InvokeRequired)
                    Invoke(new MethodInvoker(delegate
                    {
                        DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(tr);
                    }));
                else
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(tr);
                _fingerprintModel.FingerPrints.Add(Fingerprint);
            }
            catch (Exception)
            {
                // The retry repeats both additions on the current thread. If it fails too, the
                // user is told to restart.
                try
                {
                    DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(tr);
                    _fingerprintModel.FingerPrints.Add(Fingerprint);
                }
                catch (Exception)
                {
                    ShowMessage(MainResource.MovingHasSomeProblemRestart,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // True is returned even when both attempts failed and only the restart message was
            // shown.
            return true;
        }
        #endregion
    }
}
