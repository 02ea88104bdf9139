/*
 * Copies fingerprint templates between the clock and the database, and closes the clock
 * connection. CopySelectedUserTemplatesToPcFinger makes two passes over the grid rows selected in
 * order of person and finger index. The first pass matches each row's person to a stored person,
 * following the clock model and the DumpingBasedOn setting. The second pass sends each usable
 * template, with the highest finger number stored for its person, to CopyUserTemplateToPc.
 * CopyUserTemplatesToDevice copies the given fingerprints, reshapes their card numbers and person
 * numbers for the device, and passes them one by one to CopyUserTemplateToDevice. Both copy
 * methods return early while Busy is set or while the enroll-mode panel is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using DeviceManagement.Controls.Clocks;
using DeviceManagement.Controls.Messages;
using BRIRARIA.FingerDataAccess;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Validation;
namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        /// <summary>
        /// True when any pending copy or delete list has entries, or when delete-all is requested
        /// (also the lists ApplyChanges sends to the clock).
        /// </summary>
        public bool Changed
        {
            get
            {
                // Only reads the pending lists and the two delete-all flags, so it can be polled
                // at any time without side effects.
                return _mustCopy2PcFingerprints.Count > 0 || _mustCopy2DeviceFingerprints.Count > 0 || _mustDeleteFingerprints.Count > 0 || _deleteAllFingerprints
                    || _mustCopyToClock.Count > 0 || _mustDeleteFromClock.Count > 0 || _deleteAll;
            }
        }

        /// <summary>
        /// Tears down the clock session: running tasks first, then the face device, then the
        /// background worker.
        /// </summary>
        public void Disconnect()
        {
            // Raised before anything is torn down, ahead of the tasks, the device and the worker.
            _mustClose = true;

            DisposeAllRunningTasks();
            // Disconnect is only called on a connected device, but Dispose runs either way, so
            // after this call _faceDevice must not be used again.
            if (_faceDevice.Connected)
                _faceDevice.Disconnect();
            _faceDevice.Dispose();

            // CancelAsync only requests cancellation. The worker is disposed right after, without
            // waiting for its work to stop.
            backgroundWorker.CancelAsync();
            backgroundWorker.Dispose();
        }

        /// <summary>
        /// Hands the whole job to CopyTemplateToPcStartTask. Unlike
        /// CopySelectedUserTemplatesToPcFinger, it does no checks of its own first.
        /// </summary>
        public void CopySelectedUserTemplatesToPc()
        {
            CopyTemplateToPcStartTask();
        }



        /// <summary>
        /// The first pass fixes up each selected row's person against the database. The second pass
        /// copies the templates. An exception that reaches the outer catch stops both passes and is
        /// shown as a message box, and the control buttons are refreshed afterwards in every case.
        /// </summary>
        public void CopySelectedUserTemplatesToPcFinger()
        {
            var fgpcount = 0;
            long userId1 = 0;

            // Refuses to start while other changes are still being applied, and tells the user to
            // wait.
            if (Busy)
            {
                MessageBox.Show(MainResource.ApplyingChangesPleaseWaitStr, ClockSetting.Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // While the enroll-mode panel is visible, the method returns without a message.
            if (ChangeEnrollModeTableLayoutPanel.Visible)
                return;
            try
            {
                // In these two modes the partner template of each selected row is added to the
                // selection first, so both loops below also see the added rows.
                if (_enrollMode == SensorEnrollMode.EnrollOneTemplate || _enrollMode == SensorEnrollMode.EnrollTwoTemplates)
                {
                    ChangeSelected();
                }
                // Rows are visited ordered by PersonId and then FingerIndex, so all templates of
                // one person are handled together and in index order.
                foreach (InTransferingFormatTemplate fingerprint in from DataGridViewRow item in InTransferingFormatTemplateCollectionViewer1.SelectedItems orderby (item.DataBoundItem as InTransferingFormatTemplate).PersonId, (item.DataBoundItem as InTransferingFormatTemplate).FingerIndex select item.DataBoundItem as InTransferingFormatTemplate)
                {
                    if (ClockDeviceControl.ClockType == ClockDeviceType.Buyobar_2016)
                    {
                        // For this model the person's section is replaced by the first stored
                        // section with the same name, which ties the person to a section entity
                        // the context already knows. If no name matches, the section stays as it
                        // is.
                        var sectionList =
                           _fingerprintModel.Sections.Where(x => String.Compare(x.Name, fingerprint.Person.Section.Name) == 0).ToList();
                        if (sectionList.Count > 0)
                        {
                            fingerprint.Person.Section = sectionList[0];
                        }
                    }


                    else if (ClockDeviceControl.ClockType == ClockDeviceType.ZK_ENCO)
                    {
                        // For this model a person with no section gets the first stored section.
                        // If the database holds no sections, it stays null.
                        if (fingerprint.Person.Section == null)
                        {
                            var section = _fingerprintModel.Sections.FirstOrDefault();
                            if (section != null)
                                fingerprint.Person.Section = section;
                        }

                    }
                    // In card-number mode the person number decides identity: a new person is
                    // inserted, and a known one only has its card number synced.
                    if (ClockSetting.DumpingBasedOn == DumpingBasedOn.CardNumber)
                    {
                        // Person is new
                        if (!_fingerprintModel.Persons.Any(x => x.Perno == fingerprint.PersonId))
                        {
                            // Also checks entities the context already tracks, so a person added
                            // earlier in this loop is not added a second time.
                            if (!_fingerprintModel.Persons.Local.Any(x => x.Perno == fingerprint.PersonId))
                            {
                                if (fingerprint.Person == null)
                                {
                                    var person = new Person()
                                    {
                                        Perno = fingerprint.PersonId,
                                        CardNumber = fingerprint.CardNumber
                                    };
                                    fingerprint.Person = person;
                                }

                                // Saved at once rather than at the end, so the next row of the
                                // same person finds it in the database query above.
                                _fingerprintModel.Persons.Add(fingerprint.Person);
                                try
                                {
                                    _fingerprintModel.SaveChanges();
                                }
                                catch
                                {
                                    // A failed insert is detached, so the next SaveChanges does
                                    // not try it again. It is then rethrown to the outer catch,
                                    // which ends both passes.
                                    _fingerprintModel.Entry(fingerprint.Person).State = EntityState.Detached;
                                    throw;
                                }
                            }

                        }
                        else
                        {
                            try
                            {
                                // For a stored person whose card number differs from the row's,
                                // the new card number is written to the person and to the person
                                // reached through each of their stored fingerprints, then saved.
                                // Any exception in this block is ignored, and the loop goes on
                                // with the next row.
                                var person1 =
                                    _fingerprintModel.Persons.FirstOrDefault(x => x.Perno == fingerprint.PersonId);
                                if (person1 != null)
                                    if (string.Compare(person1.CardNumber, fingerprint.CardNumber) != 0)
                                    {
                                        person1.CardNumber = fingerprint.CardNumber;

                                        var tempFingersFromDbCollection =
                                            _fingerprintModel.FingerPrints.Where(
                                                x => x.Person.Perno == fingerprint.PersonId).ToList();
                                        foreach (var fingerPrint in tempFingersFromDbCollection)
                                        {
                                            fingerPrint.Person.CardNumber = fingerprint.CardNumber;
                                        }
                                        _fingerprintModel.SaveChanges();
                                    }


                            }
                            catch (Exception)
                            {
                            }

                        }

                    }
                    else if (ClockSetting.DumpingBasedOn == DumpingBasedOn.PersonalCode)
                    {
                        // In personal-code mode the card number becomes the identity. An empty,
                        // null or "0" card number is replaced by the person number, on both the
                        // person and the template.
                        if (string.Compare(fingerprint.Person.CardNumber, "") == 0 ||
                            fingerprint.Person.CardNumber == null || string.Compare(fingerprint.Person.CardNumber, "0") == 0)
                        {
                            fingerprint.Person.CardNumber = fingerprint.Person.Perno.ToString();
                            fingerprint.CardNumber = fingerprint.Person.Perno.ToString();
                        }
                        try
                        {
                            // Normalizes a numeric card number, for example "00123" to 123 and
                            // back to "123". A non-numeric one is left unchanged here, but the
                            // unguarded conversion just below throws on it and ends the whole
                            // operation through the outer catch.
                            var helpCarNumber = Convert.ToInt64(fingerprint.Person.CardNumber);
                            fingerprint.Person.CardNumber = helpCarNumber.ToString();
                            fingerprint.CardNumber = helpCarNumber.ToString();
                        }
                        catch (Exception)
                        {

                        }


                        var person = new Person();
                        var helpCarNumber1 = Convert.ToInt64(fingerprint.Person.CardNumber);
                        fingerprint.Person.CardNumber = helpCarNumber1.ToString();
                        // Looks for a stored person whose person number equals this card number,
                        // for example 123 for card "123".
                        var finddedPerson =
                            _fingerprintModel.Persons.FirstOrDefault(x => x.Perno == helpCarNumber1);


                        if (finddedPerson != null)
                        {
                            // If that person's own card number does not convert to its person
                            // number (card "456" on person 123, for instance), the card number is
                            // taken by someone else. A message naming it is shown, and the
                            // exception ends both passes through the outer catch. A null card
                            // converts to 0 here.
                            if (finddedPerson.Perno != Convert.ToInt64(finddedPerson.CardNumber))
                            {
                                MessageBox.Show(" شماره کارت" + helpCarNumber1 + " در سیستم به عنوان شماره پرسنلی فرد دیگری تعریف شده است ");
                                throw new Exception();
                            }
                        }



                        // A stored person already holds this card number. SingleOrDefault throws
                        // if more than one does, which also ends both passes.
                        if (_fingerprintModel.Persons.Any(x => string.Compare(x.CardNumber, fingerprint.Person.CardNumber) == 0))
                        {

                            var item =
                                _fingerprintModel.Persons.SingleOrDefault(
                                    x => string.Compare(x.CardNumber, fingerprint.Person.CardNumber) == 0);

                            // Keeps a detached copy of the row's person as it came from the clock
                            // before its fields are overwritten. The second pass looks this copy
                            // up again by person number.
                            person.CardNumber = fingerprint.Person.CardNumber;
                            person.Perno = fingerprint.Person.Perno;
                            person.ClockDevices = fingerprint.Person.ClockDevices;
                            person.Description = fingerprint.Person.Description;
                            person.FirstName = fingerprint.Person.FirstName;
                            person.GetIoImage = fingerprint.Person.GetIoImage;
                            person.IsIoAllowed = fingerprint.Person.IsIoAllowed;
                            person.IsRelayAllowed = fingerprint.Person.IsRelayAllowed;
                            person.LastName = fingerprint.Person.LastName;
                            person.Manager = fingerprint.Person.Manager;
                            person.ManagerPassword = fingerprint.Person.ManagerPassword;
                            person.Section = fingerprint.Person.Section;
                            person.PersonelImage = fingerprint.Person.PersonelImage;

                            VirtualPersonsList.Add(person);

                            // The row's person takes every field of the stored person, and
                            // PersonId follows its person number, so the template is filed under
                            // the person who already owns the card.
                            fingerprint.Person.CardNumber = item.CardNumber;
                            fingerprint.Person.Perno = item.Perno;
                            fingerprint.Person.ClockDevices = item.ClockDevices;
                            fingerprint.Person.Description = item.Description;
                            fingerprint.Person.FirstName = item.FirstName;
                            fingerprint.Person.GetIoImage = item.GetIoImage;
                            fingerprint.Person.IsIoAllowed = item.IsIoAllowed;
                            fingerprint.Person.IsRelayAllowed = item.IsRelayAllowed;
                            fingerprint.Person.LastName = item.LastName;
                            fingerprint.Person.Manager = item.Manager;
                            fingerprint.Person.ManagerPassword = item.ManagerPassword;
                            fingerprint.Person.Section = item.Section;
                            fingerprint.Person.PersonelImage = item.PersonelImage;
                            fingerprint.PersonId = item.Perno;
                        }
                        else
                        {
                            // Same handling for a person with this card number who is tracked by
                            // the context but not yet saved, such as one added earlier in this
                            // loop.
                            if (_fingerprintModel.Persons.Local.Any(x => string.Compare(x.CardNumber, fingerprint.Person.CardNumber) == 0))
                            {
                                var item =
                                    _fingerprintModel.Persons.Local.SingleOrDefault(
                                        x => string.Compare(x.CardNumber, fingerprint.Person.CardNumber) == 0);

                                person.CardNumber = fingerprint.Person.CardNumber;
                                person.Perno = fingerprint.Person.Perno;
                                person.ClockDevices = fingerprint.Person.ClockDevices;
                                person.Description = fingerprint.Person.Description;
                                person.FirstName = fingerprint.Person.FirstName;
                                person.GetIoImage = fingerprint.Person.GetIoImage;
                                person.IsIoAllowed = fingerprint.Person.IsIoAllowed;
                                person.IsRelayAllowed = fingerprint.Person.IsRelayAllowed;
                                person.LastName = fingerprint.Person.LastName;
                                person.Manager = fingerprint.Person.Manager;
                                person.ManagerPassword = fingerprint.Person.ManagerPassword;
                                person.Section = fingerprint.Person.Section;
                                person.PersonelImage = fingerprint.Person.PersonelImage;

                                VirtualPersonsList.Add(person);

                                fingerprint.Person.CardNumber = item.CardNumber;
                                fingerprint.Person.Perno = item.Perno;
                                fingerprint.Person.ClockDevices = item.ClockDevices;
                                fingerprint.Person.Description = item.Description;
                                fingerprint.Person.FirstName = item.FirstName;
                                fingerprint.Person.GetIoImage = item.GetIoImage;
                                fingerprint.Person.IsIoAllowed = item.IsIoAllowed;
                                fingerprint.Person.IsRelayAllowed = item.IsRelayAllowed;
                                fingerprint.Person.LastName = item.LastName;
                                fingerprint.Person.Manager = item.Manager;
                                fingerprint.Person.ManagerPassword = item.ManagerPassword;
                                fingerprint.Person.Section = item.Section;
                                fingerprint.Person.PersonelImage = item.PersonelImage;
                                fingerprint.PersonId = item.Perno;
                            }
                            else
                            {
                                // Nobody holds this card number, so the row's own person is queued
                                // for insert but not saved here. The same instance is also put in
                                // VirtualPersonsList.
                                _fingerprintModel.Persons.Add(fingerprint.Person);
                                VirtualPersonsList.Add(fingerprint.Person);
                            }
                        }
                    }

                }

                // helpSection is recreated for each row, so no values carry over from the previous
                // template.
                var helpSection = new InTransferingFormatTemplate();
                var fingerNumber = 0;
                foreach (InTransferingFormatTemplate fingerprint in from DataGridViewRow item in InTransferingFormatTemplateCollectionViewer1.SelectedItems orderby (item.DataBoundItem as InTransferingFormatTemplate).PersonId, (item.DataBoundItem as InTransferingFormatTemplate).FingerIndex select item.DataBoundItem as InTransferingFormatTemplate)
                {
                    helpSection = new InTransferingFormatTemplate();
                    // Rows with a finger number of -1 are skipped entirely.
                    if (fingerprint.FingerNumber != -1)
                    {
                        if (_enrollMode == SensorEnrollMode.EnrollOneTemplate || _enrollMode == SensorEnrollMode.EnrollTwoTemplates)
                        {

                            // The PersonId is kept as a 64-bit value.
                            userId1 = Convert.ToInt64(fingerprint.PersonId);
                            // A missing or "0" card number falls back to the person id, on the
                            // template and on its person. If Person is null, the exception is
                            // ignored and only the template's card number changes.
                            if (fingerprint.CardNumber == null || string.Compare(fingerprint.CardNumber, "0") == 0)
                            {
                                fingerprint.CardNumber = fingerprint.PersonId.ToString();
                                try
                                {
                                    if (fingerprint.Person.CardNumber == null || string.Compare(fingerprint.Person.CardNumber, "0") == 0)
                                    {
                                        fingerprint.Person.CardNumber = fingerprint.PersonId.ToString();
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                            try
                            {
                                fingerNumber = 0;
                                // Stored templates of this person are sorted by finger number, and
                                // the highest one is passed on. For example, stored numbers 0, 1
                                // and 3 give a count of 3 and fingerNumber 3.
                                var countTemplates = _fingerprintModel.FingerPrints.Where(x => x.Person.Perno == fingerprint.PersonId).OrderBy(x => x.FingerNumber).ToList();
                                if (countTemplates.Count > 0)
                                {
                                    fingerNumber = countTemplates[countTemplates.Count - 1].FingerNumber;
                                }
                                // A person who already has 10 or more stored templates gets no
                                // more, and the row is skipped without a message.
                                if (countTemplates.Count < 10)
                                {
                                    fgpcount++;
                                    counter++;

                                    // Person is copied only when present, so a row without a
                                    // person leaves helpSection.Person at its default.
                                    if (fingerprint.Person != null) helpSection.Person = fingerprint.Person;
                                    helpSection.PersonId = fingerprint.PersonId;
                                    helpSection.CardNumber = fingerprint.CardNumber;
                                    helpSection.FingerIndex = fingerprint.FingerIndex;
                                    helpSection.FingerNumber = fingerprint.FingerNumber;
                                    helpSection.SensorType = fingerprint.SensorType;
                                    helpSection.Message = fingerprint.Message;
                                    helpSection.Image = fingerprint.Image;
                                    helpSection.LastScanErrorState = fingerprint.LastScanErrorState;
                                    helpSection.Quality = fingerprint.Quality;
                                    helpSection.TemplateFing = fingerprint.TemplateFing;
                                    // The object handed to CopyUserTemplateToPc carries only the
                                    // Person and FingerPrint values of helpSection.
                                    var inTransferingFormatTemplate = new InTransferingFormatTemplate()
                                    {
                                        Person = helpSection.Person,
                                        FingerPrint = helpSection.FingerPrint
                                    };
                                    CopyUserTemplateToPc(inTransferingFormatTemplate, fingerNumber);
                                    try
                                    {
                                        // In personal-code mode the row's person is swapped after
                                        // the copy for the first VirtualPersonsList entry whose
                                        // person number equals the card number, or for null if
                                        // there is none.
                                        if (ClockSetting.DumpingBasedOn == DumpingBasedOn.PersonalCode)
                                        {
                                            var help = Convert.ToInt32(fingerprint.Person.CardNumber);
                                            fingerprint.Person =
                                                VirtualPersonsList.FirstOrDefault(person => person.Perno == help);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // Reached when the card number does not fit an Int32, for
                                        // example "3000000000" is above 2147483647, or is not
                                        // numeric. If a stored person has that number as their
                                        // person number, a message naming the card number is
                                        // shown.
                                        var helpCarNumber = Convert.ToInt64(fingerprint.Person.CardNumber);
                                        if (
                                            _fingerprintModel.Persons.Any(
                                                person => person.Perno == helpCarNumber))
                                        {
                                            MessageBox.Show(" شماره کارت" + helpCarNumber + "در سیستم به عنوان شماره پرسنلی فرد دیگری تعریف شده است");
                                        }

                                    }

                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else
                        {
                            // Modes other than the two enroll modes pass the row's own Person and
                            // FingerPrint straight through, with no helpSection copy and no person
                            // swap afterwards.
                            userId1 = Convert.ToInt64(fingerprint.PersonId);
                            if (fingerprint.FingerNumber != -1)
                            {
                                if (fingerprint.CardNumber == null || string.Compare(fingerprint.CardNumber, "0") == 0)
                                {
                                    fingerprint.CardNumber = fingerprint.PersonId.ToString();
                                    try
                                    {
                                        if (fingerprint.Person.CardNumber == null || string.Compare(fingerprint.Person.CardNumber, "0") == 0)
                                        {
                                            fingerprint.Person.CardNumber = fingerprint.PersonId.ToString();
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                try
                                {
                                    fingerNumber = 0;
                                    var countTemplates = _fingerprintModel.FingerPrints.Where(x => x.Person.Perno == fingerprint.PersonId).OrderBy(x => x.FingerNumber).ToList();
                                    if (countTemplates.Count > 0)
                                    {
                                        fingerNumber = countTemplates[countTemplates.Count - 1].FingerNumber;
                                    }
                                    // The same limit of fewer than 10 stored templates per person
                                    // applies here.
                                    if (countTemplates.Count < 10)
                                    {
                                        fgpcount++;
                                        counter++;
                                        var inTransferingFormatTemplate = new InTransferingFormatTemplate()
                                        {
                                            Person = fingerprint.Person,
                                            FingerPrint = fingerprint.FingerPrint
                                        };
                                        CopyUserTemplateToPc(inTransferingFormatTemplate, fingerNumber);

                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception that escapes the per-row handlers, including the ones thrown on
                // purpose above, is shown with its message, and the remaining rows are not
                // processed.
                MessageBox.Show(ex.Message, ClockSetting.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs after success and after a shown error alike, but not after the early returns at
            // the top of the method.
            UpdateControlButtonsAbility(null, null, null, true);
        }

        /// <summary>
        /// In the two-template enroll modes a finger's templates are kept in pairs, so the partner
        /// row of each selected row is selected too: the row above when the selected row's finger
        /// index is odd, the row below otherwise, when it holds the same person and finger number
        /// and its finger index differs by exactly one. Row order in the grid therefore decides
        /// which partner rows are found.
        /// </summary>
        private void ChangeSelected()
        {
            // Example: a selected row at index 7 with FingerIndex 3 looks at row 6, and one with
            // FingerIndex 2 looks at row 8.
            var rows = InTransferingFormatTemplateCollectionViewer1.Rows;
            var selected = InTransferingFormatTemplateCollectionViewer1.SelectedItems;
            // When every row is already selected there is nothing to add.
            if (selected.Count == rows.Count)
                return;
            // Partner rows are collected first and selected only after the scan, so the scan sees
            // just the original selection.
            var listofIndex = new List<int>();
            foreach (DataGridViewRow row in selected)
            {
                var template = row.DataBoundItem as InTransferingFormatTemplate;
                if (template == null) continue;
                int partner = template.FingerIndex % 2 != 0 ? row.Index - 1 : row.Index + 1;
                // A partner index outside the grid, such as row -1 for an odd index in the first
                // row, is skipped.
                if (partner < 0 || partner >= rows.Count) continue;
                var other = rows[partner].DataBoundItem as InTransferingFormatTemplate;
                if (other != null && other.PersonId == template.PersonId && other.FingerNumber == template.FingerNumber &&
                    Math.Abs(other.FingerIndex - template.FingerIndex) == 1)
                    listofIndex.Add(partner);
            }
            // Rows that are already selected may be listed again. Setting Selected to true again
            // leaves them selected.
            foreach (int index in listofIndex)
                rows[index].Selected = true;
        }

        /// <summary>
        /// Builds a separate list of fingerprints to send, dropping any that clash with a template
        /// already on the device or that fail to prepare. After the checks it sends the rest to
        /// CopyUserTemplateToDevice, person by person in the enroll modes.
        /// </summary>
        public void CopyUserTemplatesToDevice(List<FingerPrint> fingerprintsFromFrmFManagement)
        {
            var fingerprintsToCopyInDevice = new List<FingerPrint>();

            foreach (var f in fingerprintsFromFrmFManagement)
            {
                // A new FingerPrint is filled for each entry, so the device-side changes to
                // FingerIndex below do not touch the caller's fingerprint objects.
                var fingerPrintToCopy = new FingerPrint();
                try
                {
                    // For these two models in personal-code mode, a new Person is built so the
                    // device gets the card number as its person number, while the stored person
                    // keeps its own.
                    if ((ClockSetting.Model == ClockDeviceType.Buyobar_2016 || ClockSetting.Model == ClockDeviceType.ZK_ENCO) && ClockSetting.DumpingBasedOn == DumpingBasedOn.PersonalCode)
                    {
                        // An empty or "0" card number is replaced by the person number. This
                        // change is made on the caller's person itself, not on the copy.
                        if (string.Compare(f.Person.CardNumber, "0") == 0 ||
                            string.Compare(f.Person.CardNumber, string.Empty) == 0)
                        {
                            f.Person.CardNumber = f.Person.Perno.ToString();
                        }
                        var person = new Person();
                        person.CardNumber = f.Person.CardNumber;
                        person.ClockDevices = f.Person.ClockDevices;
                        person.Description = f.Person.Description;
                        person.FirstName = f.Person.FirstName;
                        person.GetIoImage = f.Person.GetIoImage;
                        person.IsIoAllowed = f.Person.IsIoAllowed;
                        person.IsRelayAllowed = f.Person.IsRelayAllowed;
                        person.LastName = f.Person.LastName;
                        person.Manager = f.Person.Manager;
                        person.ManagerPassword = f.Person.ManagerPassword;
                        person.FingerPrints = null;
                        // In PersonID mode on these two models, the person sent to the device
                        // takes its card number as its Perno. A card number that is not numeric
                        // throws here, and the catch below drops this template with a message.
                        person.Perno = Convert.ToInt64(f.Person.CardNumber);
                        person.Section = f.Person.Section;
                        person.PersonelImage = f.Person.PersonelImage;
                        // Sets person number from card again when a card number is present. The
                        // person sent is the new copy in either case.
                        if (f.Person.CardNumber != null && string.Compare(f.Person.CardNumber, "") != 0)
                        {
                            person.Perno = Convert.ToInt64(f.Person.CardNumber);
                        }
                        else
                        {
                            fingerPrintToCopy.Person = f.Person;
                        }
                        fingerPrintToCopy.Person = person;

                    }
                    else
                        fingerPrintToCopy.Person = f.Person;

                    fingerPrintToCopy.FingerIndex = f.FingerIndex;
                    fingerPrintToCopy.FingerNumber = f.FingerNumber;
                    fingerPrintToCopy.SensorType = f.SensorType;
                    fingerPrintToCopy.Image = f.Image;
                    fingerPrintToCopy.Quality = f.Quality;
                    fingerPrintToCopy.Template = f.Template;
                    // Skips the template if a device template already has the same card number
                    // under a different person number, because one card cannot belong to two
                    // people on the device.
                    if (
                        !InDeviceInTransferingFormatTemplates.Any(
                            x => string.Compare(x.Person.CardNumber, fingerPrintToCopy.Person.CardNumber) == 0 && x.Person.Perno != fingerPrintToCopy.Person.Perno))
                    {
                        // Card numbers shorter than 10 characters are left-padded with zeros, for
                        // example "123" becomes "0000000123". Longer ones are kept as they are.
                        if (fingerPrintToCopy.Person.CardNumber != null && fingerPrintToCopy.Person.CardNumber.Length < 10)
                        {
                            var help = string.Empty;
                            for (var j = 0; j < 10 - fingerPrintToCopy.Person.CardNumber.Length; j++)
                            {
                                help += "0";
                            }
                            help += fingerPrintToCopy.Person.CardNumber;
                            fingerPrintToCopy.Person.CardNumber = help;
                        }
                        fingerprintsToCopyInDevice.Add(fingerPrintToCopy);
                    }
                }
                catch (Exception)
                {
                    // Any failure while preparing one template is recorded with its person number
                    // and an error type, and the loop goes on with the next one.
                    MessageBoxManager.Messages.Add(new KeyValuePair<long, MessageType>(f.Perno, MessageType.ErrorCanNotAddFingerPrintToThisDevice));
                }
            }
            // Templates that could not be prepared are named in one box.
            MessageBoxManager.CopyTemplatesToDevice();
            // This check comes after preparation, so the collected errors are already shown even
            // when the copy is then refused.
            if (Busy)
            {
                MessageBox.Show(MainResource.ApplyingChangesPleaseWaitStr, ClockSetting.Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Waits in a loop until loading ends. Application.DoEvents lets queued UI messages run
            // meanwhile, so other handlers can run during the wait.
            while (_isLoading)
            {
                Application.DoEvents();
            }
            if (ChangeEnrollModeTableLayoutPanel.Visible)
                return;
            if (_enrollMode == SensorEnrollMode.EnrollOneTemplate || _enrollMode == SensorEnrollMode.EnrollTwoTemplates)
            {
                // Templates are grouped per person after sorting by person number, finger number
                // and finger index. Each group is then renumbered 0, 1, 2 and so on. For example
                // finger 2 index 5, finger 2 index 4 and finger 6 index 0 become indices 0, 1 and
                // 2, in the order finger 2 index 4, finger 2 index 5, finger 6 index 0.
                foreach (var fingerGroup in fingerprintsToCopyInDevice.OrderBy(o => o.Person.Perno).ThenBy(o => o.FingerNumber).ThenBy(o => o.FingerIndex).GroupBy(g => g.Person.Perno))
                {
                    var counterPerno = 0;

                    foreach (var o in fingerGroup)
                    {
                        o.FingerIndex = counterPerno;
                        counterPerno++;
                        if (string.Compare(o.Person.CardNumber, "0") == 0)
                        {
                            o.Person.CardNumber = o.Person.Perno.ToString();
                        }
                        if (_clockSetting.Model.Equals(ClockDeviceType.Buyobar_2016) ||
                            _clockSetting.Model.Equals(ClockDeviceType.ZK_ENCO))
                        {
                            // The person number is taken from the padded card number, for example
                            // "0000000123" gives 123. A null or empty card number instead takes
                            // the person number as text.
                            if (_clockSetting.DumpingBasedOn == DumpingBasedOn.PersonalCode)
                            {
                                if (string.Compare(o.Person.CardNumber, string.Empty) != 0 &&
                                    o.Person.CardNumber != null)
                                {
                                    o.Person.Perno = Convert.ToInt64(o.Person.CardNumber);
                                    o.Person.Perno = o.Person.Perno;
                                }
                                else
                                {
                                    o.Person.CardNumber = o.Person.Perno.ToString();
                                }
                            }
                        }
                        // Each template is sent on its own, in the renumbered order within its
                        // person group.
                        CopyUserTemplateToDevice(o, true);
                    }

                }
            }
            else
            {
                // Outside the two enroll modes, templates are sent in list order and keep their
                // finger index.
                foreach (var fingerPrint in fingerprintsToCopyInDevice)
                {
                    if (string.Compare(fingerPrint.Person.CardNumber, "0") == 0)
                    {
                        fingerPrint.Person.CardNumber = fingerPrint.Person.Perno.ToString();
                    }
                    if (_clockSetting.Model.Equals(ClockDeviceType.Buyobar_2016) ||
                        _clockSetting.Model.Equals(ClockDeviceType.ZK_ENCO))
                    {
                        if (_clockSetting.DumpingBasedOn == DumpingBasedOn.PersonalCode)
                        {
                            // For these models in personal-code mode the padded card number
                            // becomes the person number, for example "0000000045" gives 45.
                            fingerPrint.Person.Perno = Convert.ToInt64(fingerPrint.Person.CardNumber);
                            fingerPrint.Person.Perno = fingerPrint.Person.Perno;
                        }
                    }

                    CopyUserTemplateToDevice(fingerPrint, true);
                }

            }

        }
    }
}
