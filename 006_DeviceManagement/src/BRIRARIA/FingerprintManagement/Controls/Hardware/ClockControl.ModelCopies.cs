/*
 * Copies fingerprint templates read from a clock device into the entity context
 * `_fingerprintModel` and the UI-bound list `_dbfingerprints`, with one routine per clock family
 * (StVision, StPro, StShine). Each routine first finds or creates the owning person, looking in
 * the database set and in the context's `Local` cache so people added earlier in the same pass are
 * reused. New fingerprint and section IDs are the larger of the stored and `Local` maximums plus
 * one. Rows are only added or edited in the context here; no save is made in these methods.
 */
using System;
using System.Data.Entity;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BrirariaClocks;
using Suprema;
using Person = BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.Person;
using Section = BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.Section;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        /// <summary>
        /// Reads one finger from an StVision clock when the sensor record carries no template,
        /// rotates it if the clock needs that, and then inserts it or updates the stored templates
        /// that differ. Any exception, including one from a lookup or the device, ends in false;
        /// true only means no exception occurred, even when nothing was copied. The `fingerprint2`
        /// argument is not read.
        /// </summary>
        private bool CopyTemplateToPcForStVision(SensorFingerprint mainFingerprint, SensorFingerprint fingerprint2)
        {
            try
            {
                // `AddSection` returns the matching section already known to the context, or gives
                // the incoming section a new ID and adds it.
                var section = AddSection(mainFingerprint.Person.Section);
                // A query against `People` reaches only the database and not entities added but
                // not yet saved, so `Local` is checked second to find a person created for an
                // earlier finger in the same pass.
                var person = _fingerprintModel.People.FirstOrDefault(p => p.Perno.Equals(mainFingerprint.Person.Perno)) ??
                             _fingerprintModel.People.Local.FirstOrDefault(p => p.Perno.Equals(mainFingerprint.Person.Perno));

                if (person == null)
                {
                    person = new Person { FirstName = mainFingerprint.Person.FirstName, LastName = mainFingerprint.Person.LastName, GetIoImage = mainFingerprint.Person.GetIoImage, IsIoAllowed = mainFingerprint.Person.IsIoAllowed, Manager = mainFingerprint.Person.Manager, Perno = mainFingerprint.Person.Perno, Section = section, CardNumber = mainFingerprint.CardNum };
                    // The new person is linked to this clock and added to People here, so the
                    // Local fallback finds it for the next finger.
                    person.ClockSettings.Add(this._clockSetting);
                    _fingerprintModel.People.Add(person);
                }

                // The picture is copied only when the clock setting asks for it and the device
                // call reports success; otherwise `PersonelImage` keeps its current value.
                if (_clockSetting.MoveEmployeeImage)
                {
                    // Odczyt i zapis
                    var image = new MemoryStream();
                    if (ClockDevice.Clock.GetUserPicture(person.Perno, out image))
                    {
                        person.PersonelImage = image.GetBuffer();
                    }

                }

                // `fingerPrint` stays null when the sensor record already holds a template, and
                // then every block below is skipped and the method returns true without copying.
                FingerPrint fingerPrint = null;

                if (mainFingerprint.Template == null)
                {
                    try
                    {
                        var realFinger = new FingerPrint();
                        // Export type 0 reads the finger by personnel number and type 1 by card
                        // number. Any other value keeps the empty `FingerPrint` created above,
                        // which the template check further down then filters.
                        if (ClockSetting.ExportType == 0)
                        {
                            realFinger = ClockDevice.GetFingerPrintForStVision(mainFingerprint.Person.Perno, mainFingerprint.FingerNo, _clockSetting.MoveFingerprintImage);
                        }
                        else if(ClockSetting.ExportType == 1)
                        {
                            // A card number that cannot convert to `Int64` throws, and the outer
                            // catch turns that into false.
                            var number = Convert.ToInt64(mainFingerprint.Person.CardNumber);
                            realFinger = ClockDevice.GetFingerPrintForStVision(number, mainFingerprint.FingerNo, _clockSetting.MoveFingerprintImage);
                        }

                        if (realFinger != null)
                            fingerPrint = realFinger;
                    }
                    catch (Exception)
                    {
                        throw;
                    }

                }

                // `RotateTemplate` is given each array and its length and works on the same
                // arrays, so the later insert or compare uses the rotated bytes. `Template` and
                // `Template2` are each handled only when present.
                if (fingerPrint != null && ClockDevice.ShouldTemplateRotate(_rotateImageMode, _clockType, _sensorType))
                {
                    UFMatcher matcher = new UFMatcher();
                    if (fingerPrint.Template != null)
                        matcher.RotateTemplate(fingerPrint.Template, fingerPrint.Template.Length);
                    if (fingerPrint.Template2 != null)
                        matcher.RotateTemplate(fingerPrint.Template2, fingerPrint.Template2.Length);

                }

                if (fingerPrint != null && fingerPrint.Template != null)
                {
                    FingerPrint localFingerPrint = null;
                    // Matches by personnel number and finger number. If more than one row matches,
                    // `SingleOrDefault` throws and the method returns false.
                    if (_dbfingerprints != null)
                        localFingerPrint =
                            _dbfingerprints.SingleOrDefault(
                                f => ((f.Person == person.Perno) && (f.FingerNo == fingerPrint.FingerNo)));

                    if (localFingerPrint == null)
                    {
                        fingerPrint.Person = person.Perno;
                        // This swaps in the instance already tracked in `Local` for that personnel
                        // number.
                        if (_fingerprintModel.People.Local.Count(f => f.Perno == person.Perno) > 0)
                        {
                            person = _fingerprintModel.People.Local.FirstOrDefault(f => f.Perno == person.Perno);
                        }
                        fingerPrint.CardNum = mainFingerprint.CardNum;
                        // _dbfingerprints is bound to the UI, so it must be changed on the UI
                        // thread. Invoke waits for the add, so it has run when this method
                        // returns true.
                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                this.AddFingerprintToDb(fingerPrint);

                            }));
                        }
                        else
                            this.AddFingerprintToDb(fingerPrint);
                    }
                    else
                    {
                        if (fingerPrint.Template != null)
                        {
                            // The stored row is overwritten only when it has no template or its
                            // bytes differ, so an unchanged finger leaves the entity unmodified.
                            // The context entity and the list entry are set separately.
                            if (localFingerPrint.Template == null || !fingerPrint.Template.SequenceEqual(localFingerPrint.Template))
                            {
                                // This `SingleOrDefault` queries the database. If it finds no row
                                // for a fingerprint that exists only in the list, the property
                                // access throws, and the method returns false.
                                this._fingerprintModel.FingerPrints.SingleOrDefault(f => (f.FingerNo == fingerPrint.FingerNo) && (f.Person == person.Perno)).Template = fingerPrint.Template;
                                this._dbfingerprints.SingleOrDefault(
                                    f =>
                                    (f.FingerNo == fingerPrint.FingerNo) && (f.Person == person.Perno)).
                                    Template = fingerPrint.Template;
                            }
                        }

                        if (fingerPrint.Template2 != null)
                        {
                            if (localFingerPrint.Template2 == null || !fingerPrint.Template2.SequenceEqual(localFingerPrint.Template2))
                            {
                                this._fingerprintModel.FingerPrints.SingleOrDefault(f => (f.FingerNo == fingerPrint.FingerNo) && (f.Person == person.Perno)).Template2 = fingerPrint.Template2;
                                this._dbfingerprints.SingleOrDefault(
                                    f =>
                                    (f.FingerNo == fingerPrint.FingerNo) && (f.Person == person.Perno)).
                                    Template2 = fingerPrint.Template2;
                            }
                        }
                    }

                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds one new fingerprint row from two sensor records, with the first giving `Template`
        /// and the second giving `Template2`, and attaches a person to it. It returns false only
        /// when either template cannot be read from the device. An exception from the person lookup
        /// or the section fallback is not caught here.
        /// </summary>
        private bool CopyTemplateToPcForStPro(SensorFingerprint mainFingerprint, SensorFingerprint fingerprint2)
        {
            if (mainFingerprint.Template == null)
            {
                // A missing finger index is read as index 0.
                mainFingerprint.Template = GetUserTemplate(mainFingerprint.PersonID, mainFingerprint.FingerIndex ?? 0);
            }

            if (fingerprint2.Template == null)
            {
                fingerprint2.Template = GetUserTemplate(fingerprint2.PersonID, fingerprint2.FingerIndex ?? 0);
            }


            if (mainFingerprint.Template == null || fingerprint2.Template == null)
            {
                // The warning is modal. For a culture name containing "en" it uses the default
                // desktop; for any other culture it is shown right-aligned with right-to-left
                // reading.
                MessageBox.Show(MainResource.ClockTemplateIsNull, MainResource.Alert, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1,
                                System.Globalization.CultureInfo.CurrentCulture.ToString().ToLower().Contains("en")
                                    ? MessageBoxOptions.DefaultDesktopOnly
                                    : MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                return false;
            }


            // Only the `Local` cache is searched, not the database. The lookup uses the card
            // number when there is one, and otherwise the personnel number. If more than one
            // cached person matches, `SingleOrDefault` throws to the caller.
            if (mainFingerprint.Person == null)
            {
                Person person = null;
                if (mainFingerprint.CardNum != null)
                {
                    if (person == null)
                    {
                        if (_fingerprintModel.People.Local.Count() > 0)
                            person = _fingerprintModel.People.Local.SingleOrDefault(f => f.CardNumber == mainFingerprint.CardNum);
                    }
                }
                else
                {
                    if (person == null)
                    {
                        if (_fingerprintModel.People.Local.Count() > 0)
                            person = _fingerprintModel.People.Local.SingleOrDefault(f => f.Perno == mainFingerprint.PersonID);
                    }
                }

                if (person == null)
                {
                    // The placeholder person has empty names, default flags and the first section.
                    // `First()` throws if the context has no sections.
                    person = new Person { FirstName = "", LastName = "", GetIoImage = false, IsIoAllowed = true, Manager = false, Perno = mainFingerprint.PersonID, Section = _fingerprintModel.Section.First(), CardNumber = mainFingerprint.CardNum };
                    _fingerprintModel.People.Add(person);
                }

                mainFingerprint.Person = person;
                mainFingerprint.PersonID = person.Perno;
            }

            //Set temp number from existing fingerprints
            int id = 0;
            // Example: stored IDs up to 40 and `Local` IDs up to 42 give `id` 42, which becomes
            // 43. With neither, the new ID is 1. `Local` also holds rows loaded from the database,
            // so the two maximums overlap.
            if (_fingerprintModel.FingerPrints.Any())
            {
                id = _fingerprintModel.FingerPrints.Max(f => f.ID);
            }
            if (_fingerprintModel.FingerPrints.Local.Count > 0)
            {
                if (_fingerprintModel.FingerPrints.Local.Max(f => f.ID) > id)
                {
                    id = _fingerprintModel.FingerPrints.Local.Max(f => f.ID);
                }
            }

            id++;

            // `FingerPrintType` is always stored as `FpData`. `FingerprintType1` keeps `Cr` when
            // the clock is set to it and falls back to `FpData` for every other setting.
            var newFingerprint = new FingerPrint { ID = id, FingerIndex = mainFingerprint.FingerIndex, Template = mainFingerprint.Template, Template2 = fingerprint2.Template, FingerNo = mainFingerprint.FingerNo, FingerPrintType = (int)FingerprintType.FpData, Image = null, Person = mainFingerprint.PersonID, CardNum = mainFingerprint.CardNum, FingerprintType1 = ClockSetting.FingerprintType1.Equals(FingerprintType.Cr) ? FingerprintType.Cr : FingerprintType.FpData };

            try
            {
                // If the add does not link `PersonRef`, the person resolved above is linked
                // directly. A `NullReferenceException` is shown in full, and the add is tried once
                // more without that link.
                _fingerprintModel.FingerPrints.Add(newFingerprint);
                if (newFingerprint.PersonRef == null)
                {
                    newFingerprint.PersonRef = mainFingerprint.Person;
                }
            }
            catch (NullReferenceException ex)
            {
                ShowMessage(ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    _fingerprintModel.FingerPrints.Add(newFingerprint);
                }
                catch (Exception e)
                {

                    ShowMessage(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (InvokeRequired)
            {
                // `BeginInvoke` queues the add on the UI thread without waiting, so the method can
                // return true before the row reaches the list. The count check turns an add that
                // did not grow the list into an error message.
                BeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        var count = _dbfingerprints.Count;
                        _dbfingerprints.Add(newFingerprint);
                        if (_dbfingerprints.Count <= count)
                            throw new Exception();
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }


                }));
            }
            else
                _dbfingerprints.Add(newFingerprint);

            return true;
        }

        /// <summary>
        /// Reads up to two templates from an StShine clock and adds one fingerprint row holding
        /// both. With `isOneTemplate`, the single template read is stored in both `Template` and
        /// `Template2`. It returns false, with no message, when a template cannot be read.
        /// </summary>
        private bool CopyTemplateToPcForStShine(SensorFingerprint mainFingerprint, SensorFingerprint fingerprint2, bool isOneTemplate = false)
        {

            if (mainFingerprint.Template == null)
            {
                // The sensor user ID is used when it is positive, and the personnel number
                // otherwise. For a finger-and-card record with a positive finger number, that
                // number is passed as the index. For example, `FpCard` with `FingerNo` 3 reads
                // index 3, while `FingerNo` 0 falls back to `FingerIndex` or 0.
                mainFingerprint.Template = GetUserTemplate(mainFingerprint.SensorUserID > 0 ? mainFingerprint.SensorUserID : mainFingerprint.PersonID, mainFingerprint.FingerprintType == FingerprintType.FpCard && mainFingerprint.FingerNo > 0 ? mainFingerprint.FingerNo : (mainFingerprint.FingerIndex ?? 0));
            }

            // Pauses 50 ms between the two device reads.
            System.Threading.Thread.Sleep(50);
            if (!isOneTemplate)
            {
                // In finger-and-card mode, the second template is read by its positive sensor user
                // ID; otherwise it is read by personnel number.
                fingerprint2.Template = GetUserTemplate(_IsShineFingerAndCardMode && fingerprint2.SensorUserID > 0 ? fingerprint2.SensorUserID : fingerprint2.PersonID, fingerprint2.FingerIndex ?? 0);
            }
            else
            {
                if (mainFingerprint.Template == null)
                {
                    // A second attempt at the main template, using the second record's user ID.
                    // The result is then copied into `fingerprint2`.
                    mainFingerprint.Template = GetUserTemplate(_IsShineFingerAndCardMode && fingerprint2.SensorUserID > 0 ? fingerprint2.SensorUserID : fingerprint2.PersonID, mainFingerprint.FingerprintType == FingerprintType.FpCard && mainFingerprint.FingerNo > 0 ? mainFingerprint.FingerNo : (mainFingerprint.FingerIndex ?? 0));
                }
                fingerprint2.Template = mainFingerprint.Template;
            }


            if (mainFingerprint.Template == null || fingerprint2.Template == null)
            {
                return false;
            }

            // Same `Local`-only person resolution as the StPro path, with the same placeholder
            // person when nothing matches.
            if (mainFingerprint.Person == null)
            {
                Person person = null;
                if (mainFingerprint.CardNum != null)
                {
                    if (person == null)
                    {
                        if (_fingerprintModel.People.Local.Count() > 0)
                            person = _fingerprintModel.People.Local.SingleOrDefault(f => f.CardNumber == mainFingerprint.CardNum);
                    }
                }
                else
                {
                    if (person == null)
                    {
                        if (_fingerprintModel.People.Local.Count() > 0)
                            person = _fingerprintModel.People.Local.SingleOrDefault(f => f.Perno == mainFingerprint.PersonID);
                    }
                }

                if (person == null)
                {
                    person = new Person { FirstName = "", LastName = "", GetIoImage = false, IsIoAllowed = true, Manager = false, Perno = mainFingerprint.PersonID, Section = _fingerprintModel.Section.First(), CardNumber = mainFingerprint.CardNum };
                    _fingerprintModel.People.Add(person);
                }

                mainFingerprint.Person = person;
                mainFingerprint.PersonID = person.Perno;
            }

            // With export type 1, a person found in the database by card number replaces whatever
            // was resolved above, and the fingerprint takes that person's personnel number.
            if (ClockSetting.ExportType == 1)
            {
                var foundPerson = _fingerprintModel.People.Where(q => q.CardNumber == mainFingerprint.CardNum).FirstOrDefault();
                if (foundPerson != null)
                {
                    mainFingerprint.Person = foundPerson;
                    if (mainFingerprint.PersonID != foundPerson.Perno)
                    {
                        mainFingerprint.PersonID = foundPerson.Perno;
                    }
                }
            }

            //Set temp number from existing fingerprints
            int id = 0;
            // Same new-ID rule as the StPro path: the higher of the stored and cached maximums,
            // plus one.
            if (_fingerprintModel.FingerPrints.Any())
            {
                id = _fingerprintModel.FingerPrints.Max(f => f.ID);
            }
            if (_fingerprintModel.FingerPrints.Local.Count > 0)
            {
                if (_fingerprintModel.FingerPrints.Local.Max(f => f.ID) > id)
                {
                    id = _fingerprintModel.FingerPrints.Local.Max(f => f.ID);
                }
            }

            id++;

            // `FingerprintType1` keeps `Cr` or `FpCard` when the clock is set to one of them, and
            // falls back to `FpData` for every other setting. `PersonRef` is not set here; only
            // the personnel number links the row.
            var newFingerprint = new FingerPrint { ID = id, FingerIndex = mainFingerprint.FingerIndex, Template = mainFingerprint.Template, Template2 = fingerprint2.Template, FingerNo = mainFingerprint.FingerNo, FingerPrintType = (int)FingerprintType.FpData, Image = null, Person = mainFingerprint.PersonID, CardNum = mainFingerprint.CardNum, FingerprintType1 = ClockSetting.FingerprintType1.Equals(FingerprintType.Cr) ? FingerprintType.Cr : ClockSetting.FingerprintType1.Equals(FingerprintType.FpCard) ? FingerprintType.FpCard : FingerprintType.FpData };

            try
            {
                _fingerprintModel.FingerPrints.Add(newFingerprint);
            }
            catch (NullReferenceException ex)
            {
                ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    _fingerprintModel.FingerPrints.Add(newFingerprint);
                }
                catch (Exception e)
                {

                    ShowMessage(e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Queued to the UI thread without waiting, as in the StPro path. A failed add here
            // also asks the user to restart the move.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        var count = _dbfingerprints.Count;
                        _dbfingerprints.Add(newFingerprint);
                        if (_dbfingerprints.Count <= count)
                            throw new Exception();
                    }
                    catch (Exception ex)
                    {
                        ShowMessage(MainResource.MovingHasSomeProblemRestart + Environment.NewLine + ex, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }));
            }
            else
                _dbfingerprints.Add(newFingerprint);

            return true;
        }

        /// <summary>
        /// The name is matched against the database first and then against cached sections, using
        /// trimmed, case-insensitive text. For example, " hr " matches a pending "HR". When nothing
        /// matches, the incoming `Section` object itself is given the new ID and added.
        /// </summary>
        private Section AddSection(Section section)
        {
            var sectionTemp = _fingerprintModel.Section.FirstOrDefault(s => string.Compare(s.SectionName, section.SectionName) == 0);

            if (sectionTemp == null)
            {
                if (_fingerprintModel.Section.Local.Count > 0)
                {
                    sectionTemp = _fingerprintModel.Section.Local.SingleOrDefault(
                        f => f.SectionName.Trim().ToUpper().Equals(section.SectionName.Trim().ToUpper()));
                }
            }

            if (sectionTemp == null)
            {
                // `Max` over an empty section table throws. Inside the StVision routine, that ends
                // in false.
                int id = _fingerprintModel.Section.Max(s => s.SectionId);
                if (_fingerprintModel.Section.Local.Count > 0)
                {
                    if (_fingerprintModel.Section.Local.Max(s => s.SectionId) > id)
                    {
                        id = _fingerprintModel.Section.Local.Max(s => s.SectionId);
                    }
                }

                id++;
                // Example: stored maximum 5 and cached maximum 7 give the new section ID 8.
                section.SectionId = id;

                _fingerprintModel.Section.Add(section);
                return section;
            }
            else
            {
                return sectionTemp;
            }
        }
    }

}
