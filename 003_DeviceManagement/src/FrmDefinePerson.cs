/*
 * Lets a user list, search, add, edit and delete person records held in one Entity Framework
 * context that the form creates in its constructor and disposes when it loses focus. The grid
 * viewer and the editor control share entity instances: selecting a row puts that row's Person
 * object into the editor, so edits land on a tracked entity and Save only has to call SaveChanges.
 * Saving chooses between creating a person and updating the selected one by comparing the editor's
 * Perno with the selected row's. Search reads the combo box index to pick a column, and the Next
 * button walks through further matches using a shared counter.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using DeviceManagement.Classes;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using BRIRARIA.FingerDataAccess.Models;

namespace DeviceManagement
{
    public partial class FrmDefinePerson : Form
    {
        /// <summary>
        /// Set by Add New and cleared by selection, double-click and a successful create; Save uses
        /// it to reject a new entry whose Perno equals the selected row's.
        /// </summary>
        private bool _isNewPerson;
        /// <summary>
        /// Single context shared by every handler; entities shown in the grid are tracked by it, so
        /// their edits reach the database on the next SaveChanges.
        /// </summary>
        private readonly FingFaceContext _fingerInternalModel;

        public FrmDefinePerson()
        {
            // The context must exist before Load's RefreshData reads from it.
            _fingerInternalModel = ConnectionClass.CreateDataModel();
            // Plain entities, not EF proxies: Mono's grid reads each column by its property's index
            // in the first row's type, so proxies added to a list bound empty (typed Person) showed
            // other properties.
            _fingerInternalModel.Configuration.ProxyCreationEnabled = false;
            InitializeComponent();
        }

        /// <summary>
        /// Rebinds the grid to a fresh in-memory list of all persons read through the shared
        /// context.
        /// </summary>
        private void RefreshData()
        {
            try
            {
                personCollectionViewer1.DataSource = _fingerInternalModel.Persons.ToList();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Puts a blank Person into the editor with IsIoAllowed and IsRelayAllowed already set, and
        /// unlocks the Perno field so a new number can be typed.
        /// </summary>
        private void AddNewButtonClick(object sender, EventArgs e)
        {

            _isNewPerson = true;
            personBasicInformationEditor1.Enabled = true;
            personBasicInformationEditor1.FocusPerno = true;
            personBasicInformationEditor1.Value = new Person
            {
                IsIoAllowed = true,
                IsRelayAllowed = true
            };
            personBasicInformationEditor1.ReadOnlyPerno = false;
        }

        /// <summary>
        /// Returns at once when the editor is empty, which is the case while several rows are
        /// selected.
        /// </summary>
        private void SaveButtonClick(object sender, EventArgs e)
        {
            if (personBasicInformationEditor1.Value == null) return;
            // A card number such as "12a" fails long.TryParse and stops the save; an empty or null
            // card number passes and is handled further down.
            long x;
            if (!string.IsNullOrEmpty(personBasicInformationEditor1.Value.CardNumber) && !long.TryParse(personBasicInformationEditor1.Value.CardNumber, out x))
            {

                MessageBox.Show("شماره کارت فقط باید شامل اعداد باشد");
                return;
            }


            try
            {
                // With no selected row, or a typed Perno different from the selected row's, the
                // input is treated as a new person.
                if (personCollectionViewer1.Current == null)
                {
                    CreatePerson();
                }
                else if (personCollectionViewer1.Current.Perno != personBasicInformationEditor1.Value.Perno)
                {
                    CreatePerson();
                }
                else
                {
                    // Same Perno as the selected row while in Add New mode means the new entry
                    // would duplicate an existing person.
                    if (_isNewPerson == true)
                    {
                        DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.DuplicateCardNumber
                             , MainResource.Alert, MessageBoxButtons.OK);
                        return;
                    }
                    // A null card number also enters this branch, because only string.Empty is
                    // compared here.
                    if (personBasicInformationEditor1.Value.CardNumber != string.Empty)
                    {
                        if (IsDuplicatePersonPernoWithAnotherPersonCardNumber(personBasicInformationEditor1.Value, _fingerInternalModel))
                        {
                            DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.ConflictCardNumberWithAnotherPersonsPerno
                               , MainResource.Alert, MessageBoxButtons.OK);
                            return;
                        }
                    }
                    else { personBasicInformationEditor1.SetZeroForCardNumber(); }

                    // Locks Perno once an existing person has been saved, since Perno is what
                    // links the person to its fingerprints.
                    personBasicInformationEditor1.ReadOnlyPerno = true;
                    // Must run before SaveChanges so the copied card numbers are written in the
                    // same save.
                    UpdateCardNumberInFingerPrints(personBasicInformationEditor1.Value);
                    _fingerInternalModel.SaveChanges();
                    personCollectionViewer1.Refresh();

                }



            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            }





        }

        /// <summary>
        /// Converts the card number to a long and reports whether any other Person object has that
        /// value as its Perno; for example card "1234" conflicts with a different person whose
        /// Perno is 1234. The check "person != item" compares references, so the edited person
        /// itself is excluded. All persons are loaded and compared in memory.
        /// </summary>
        public bool IsDuplicatePersonPernoWithAnotherPersonCardNumber(Person person, FingFaceContext fingerDbModel)
        {
            var helpCarNumber = Convert.ToInt64(person.CardNumber);
            return fingerDbModel.Persons.AsEnumerable().Any(item => helpCarNumber == item.Perno && person != item);
        }

        /// <summary>
        /// Finds every fingerprint whose owner has the given Perno and writes the card number
        /// through each one's Person navigation property; nothing is saved here, the caller's
        /// SaveChanges persists it.
        /// </summary>
        private void UpdateCardNumberInFingerPrints(Person person)
        {

            var fingerPrints = _fingerInternalModel
                .FingerPrints
                .Where(x => x.Person.Perno == person.Perno)
                .ToList();

            foreach (var fingerPrint in fingerPrints)
            {
                fingerPrint.Person.CardNumber = person.CardNumber;
            }

        }

        /// <summary>
        /// Each failed check shows its message and returns without adding anything; the order is
        /// Perno not zero, Perno unused, then card number unused and not equal to another person's
        /// Perno.
        /// </summary>
        private void CreatePerson()
        {
            #region Validation

            if (personBasicInformationEditor1.Value.Perno == 0)
            {
                DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.PersonalNumberIsNotCorrect
                 , MainResource.Alert, MessageBoxButtons.OK);
                return;

            };

            if (IsDuplicatePersonWithPerno(personBasicInformationEditor1.Value, _fingerInternalModel))
            {
                DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.PernoIsDuplicate
                   , MainResource.Alert, MessageBoxButtons.OK);
                return;
            }
            // The card checks run only when a card number was entered;
            // IsDuplicatePersonWithCardNumber calls Trim on it and needs it non-null.
            if (!string.IsNullOrEmpty(personBasicInformationEditor1.Value.CardNumber))
            {
                if (IsDuplicatePersonWithCardNumber(personBasicInformationEditor1.Value, _fingerInternalModel))
                {
                    DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.DuplicateCardNumber
                        , MainResource.Alert, MessageBoxButtons.OK);
                    return;
                }
                if (IsDuplicatePersonPernoWithAnotherPersonCardNumber(personBasicInformationEditor1.Value, _fingerInternalModel))
                {
                    DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.ConflictCardNumberWithAnotherPersonsPerno
                        , MainResource.Alert, MessageBoxButtons.OK);
                    return;
                }
            }
            #endregion


            try
            {
                // An empty or null card number is replaced by the editor's zero value before the
                // entity is added.
                if (string.Compare(personBasicInformationEditor1.Value.CardNumber, "") == 0 || personBasicInformationEditor1.Value.CardNumber == null)
                {
                    personBasicInformationEditor1.SetZeroForCardNumber();

                }

                var per = new Person();
                // The entity added is the editor's own Value object, so the editor and the grid
                // hold the same instance.
                per = personBasicInformationEditor1.Value;
                if (per.Section == null)
                {
                    // A person without a section gets the first section; with no sections First
                    // throws and the outer catch shows the generic save error.
                    per.Section = _fingerInternalModel.Sections.First();
                }


                _fingerInternalModel.Persons.Add(per);
                personCollectionViewer1.Add(per);
                // If the insert fails, the person is taken out of the grid and detached from the
                // context so the next SaveChanges does not try to insert it again; the error is
                // then rethrown to the outer catch.
                try
                {
                    _fingerInternalModel.SaveChanges();
                }
                catch
                {
                    personCollectionViewer1.Remove(new List<Person> { per });
                    _fingerInternalModel.Entry(per).State = EntityState.Detached;
                    throw;
                }

                // A fresh empty Person clears the editor so the saved instance is no longer edited
                // through it.
                personBasicInformationEditor1.Value = new Person();
                personCollectionViewer1.Refresh();
                _isNewPerson = false;
            }

            catch
            {
                DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show("خطا در ذخیره اطلاعات");
            }
        }

        /// <summary>
        /// Enumerates every person row through the context and returns true at the first equal
        /// Perno, false when none matches or the table is empty.
        /// </summary>
        public bool IsDuplicatePersonWithPerno(Person person, FingFaceContext fingerDBModel)
        {
            foreach (Person p in fingerDBModel.Persons)
            {
                if (person.Perno == p.Perno)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads all persons and compares card numbers after trimming both sides, so "123 " matches
        /// "123"; rows with a null card number are skipped.
        /// </summary>
        public bool IsDuplicatePersonWithCardNumber(Person person, FingFaceContext fingerDBModel)
        {

            return fingerDBModel.Persons.AsEnumerable().Any(item => item.CardNumber != null && person.CardNumber.Trim() == item.CardNumber.Trim());
        }

        /// <summary>
        /// Eager-loads FingerPrints and ClockSettings, filters by Perno in memory, and returns null
        /// both when no person matches and when the query throws.
        /// </summary>
        public Person FindPersonById(long id, FingFaceContext fingerDBModel)
        {
            try
            {
                return fingerDBModel.Persons.Include("FingerPrints").Include("ClockSettings").AsEnumerable().FirstOrDefault(person => person.Perno == id);
            }
            catch
            {
                return null;
            }
        }

        private void CancelmButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Any selection change leaves Add New mode and shows the number of selected rows.
        /// </summary>
        private void PersonCollectionViewer1SelectionChanged(object sender, EventArgs e)
        {
            _isNewPerson = false;
            personBasicInformationEditor1.Enabled = true;
            lblCount.Text = this.personCollectionViewer1.SelectedItems.Count.ToString();
            // With more than one row selected the editor is cleared and editing is blocked, so
            // Save and Add New stay disabled until a single row is selected again.
            if (personCollectionViewer1.SelectedItems.Count > 1)
            {
                personBasicInformationEditor1.Value = null;
                SaveButton.Enabled = false;
                AddNewButton.Enabled = false;
                personBasicInformationEditor1.Enabled = false;
            }
            else
            {
                if (personCollectionViewer1.Current != null)
                {
                    personBasicInformationEditor1.Enabled = true;
                    SaveButton.Enabled = true;
                    AddNewButton.Enabled = true;

                    if (personCollectionViewer1.Current != null)
                    {
                        var person = personCollectionViewer1.Current;

                        // When the grid's object has no image, the image is copied from the
                        // context's row with the same Perno; SingleOrDefault throws if two rows
                        // share that Perno.
                        if (person != null && person.PersonelImage == null)
                        {
                            var p = _fingerInternalModel.Persons.SingleOrDefault(f => f.Perno == person.Perno);
                            if (p != null)
                            {
                                person.PersonelImage = p.PersonelImage;
                            }
                        }

                        personBasicInformationEditor1.Value = person;
                    }

                    // An existing person's Perno cannot be changed through the editor.
                    personBasicInformationEditor1.ReadOnlyPerno = true;
                }
                else
                {
                    personBasicInformationEditor1.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation first; a No answer or an empty selection leaves everything
        /// untouched.
        /// </summary>
        private void DeleteButtonClick(object sender, EventArgs e)
        {
            try
            {
                if (DeviceManagement.MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.AreSureDeleteThisPerson
                    , MainResource.Alert, MessageBoxButtons.YesNo) != DialogResult.Yes) return;

                if (personCollectionViewer1.Current == null) return;
                // Grid refreshing is paused while entities are removed from the context and
                // resumed after the save or in the catch.
                personCollectionViewer1.DisableRefresh();
                foreach (var item in personCollectionViewer1.SelectedItems)
                {
                    // Dependent rows are removed before the person that owns them: fingerprints,
                    // then each face print's data rows before the face print itself, then the
                    // person.
                    var fingers = _fingerInternalModel.FingerPrints
                                .Where(fingerPrint => fingerPrint.Person.Perno == item.Perno).ToList();
                    foreach (var finger in fingers)
                    {                                               
                        _fingerInternalModel.FingerPrints.Remove(finger);
                    }

                    foreach (var personFacePrint in _fingerInternalModel.FacePrints.Where(facePrint => facePrint.Person.Perno == item.Perno).ToList())
                    {
                        foreach (var facePrintData in _fingerInternalModel.FacePrintDatas.Where(facePrintData => facePrintData.FacePrint.Id == personFacePrint.Id).ToList())
                        {
                            _fingerInternalModel.FacePrintDatas.Remove(facePrintData);
                        }

                        _fingerInternalModel.FacePrints.Remove(personFacePrint);
                    }
                    _fingerInternalModel.Persons.Remove(item);
                }
                // One SaveChanges deletes all selected persons together, so an error leaves every
                // one of them in place.
                _fingerInternalModel.SaveChanges();
                personCollectionViewer1.EnableRefresh();

                RefreshData();

                personBasicInformationEditor1.Value = personCollectionViewer1.Current;



            }
            catch (Exception ex)
            {
                // Deleted entries are set back to Unchanged so a later SaveChanges from another
                // handler does not retry these deletes.
                foreach (var entry in _fingerInternalModel.ChangeTracker.Entries().Where(en => en.State == EntityState.Deleted).ToList())
                {
                    entry.State = EntityState.Unchanged;
                }
                personCollectionViewer1.EnableRefresh();
                DeviceManagement.MessageBoxes.BRIRARIAMessageBoxOk.Show(ex.Message, MainResource.Alert, MessageBoxButtons.OK);
            }
        }

        private void RemovePersons(Person item)
        {
            foreach (ClockDevice d in item.ClockDevices.ToList())
            {
                item.ClockDevices.Remove(d);
            }
            _fingerInternalModel.Persons.Remove(item);
            personBasicInformationEditor1.Value = personCollectionViewer1.Current;
            personCollectionViewer1.Refresh();
        }

        /// <summary>
        /// Button availability comes from the current user's permissions; Cancel follows the edit
        /// permission and Save follows the add permission.
        /// </summary>
        private void DefinePersonFormLoad(object sender, EventArgs e)
        {
            DeleteButton.Enabled = Classes.PermissionClass.IsValidUser(PermissionsEnum.DeleteDefinePerson);
            AddNewButton.Enabled = Classes.PermissionClass.IsValidUser(PermissionsEnum.AddDefinePerson);
            CancelmButton.Enabled = Classes.PermissionClass.IsValidUser(PermissionsEnum.EditDefinePerson);
            SaveButton.Enabled =Classes.PermissionClass.IsValidUser(PermissionsEnum.AddDefinePerson);
            // Each section object becomes a combo item shown by Name with Id as its value.
            foreach (var item in _fingerInternalModel.Sections.ToList())
            {
                personBasicInformationEditor1.CmBoxSection.Items.Add(item);
                personBasicInformationEditor1.CmBoxSection.ValueMember = "Id";
                personBasicInformationEditor1.CmBoxSection.DisplayMember = "Name";

            }
            // The list is filled after the sections, so the first row's person is shown in full.
            RefreshData();

            try
            {
                personCollectionViewer1.SetModel(_fingerInternalModel);
            }
            catch (Exception)
            {


            }




            // The editor starts disabled when the grid has no selected row.
            if (personCollectionViewer1.SelectedItem == null)
            {
                personBasicInformationEditor1.Enabled = false;
            }
            else
            {
                personBasicInformationEditor1.Enabled = true;
            }

            // The section combo and its label are shown only when frmMain.HasST_Vision is true.
            personBasicInformationEditor1.CmBoxSection.Visible = frmMain.HasST_Vision;
            personBasicInformationEditor1.label2.Visible = frmMain.HasST_Vision;
        }

        /// <summary>
        /// Every branch resets the match counter and IsFind so the Next button starts again from
        /// the first match of the new text.
        /// </summary>
        private void FindTextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {


                if (SelectNameComboBox.SelectedIndex == 0)
                {
                    i = 0;
                    personCollectionViewer1.IsFind = false;

                    // Mono raises TextChanged while Text still holds the mask's prompt characters,
                    // so they are trimmed before the digits are read.
                    if (FindTextBox.Text.Trim(FindTextBox.PromptChar) != string.Empty)

                    {
                        // The trimmed digits go through int.Parse, so a ten-digit value above
                        // 2147483647 throws and lands in the catch that reports invalid search
                        // input.
                        personCollectionViewer1.Find("CardNumber", int.Parse(FindTextBox.Text.Trim(FindTextBox.PromptChar)));

                    }
                }

                else if (SelectNameComboBox.SelectedIndex == 1)
                {
                    i = 0;
                    personCollectionViewer1.IsFind = false;
                    if (FindTextBox.Text != string.Empty)
                    {

                        // Persian yeh and keheh are replaced with Arabic yeh and kaf so typed text
                        // matches names stored with the Arabic letter forms.
                        personCollectionViewer1.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"));
                    }
                }

                else if (SelectNameComboBox.SelectedIndex == 2)
                {
                    i = 0;
                    personCollectionViewer1.IsFind = false;
                    if (FindTextBox.Text != string.Empty)
                    {

                        personCollectionViewer1.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"));
                    }
                }


            }
            catch (Exception)
            {
                MessageBox.Show("اطلاعات ورودی برای جستجو نامعتبر است");
            }
        }

        /// <summary>
        /// Index 0 searches by card number and gets a ten-digit numeric mask; the other indexes
        /// search by text and have no mask.
        /// </summary>
        private void SelectNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                FindTextBox.Mask = "0000000000";
                FindTextBox.Focus();
                FindTextBox.SelectAll();
            }
            else
            {
                FindTextBox.Mask = string.Empty;
            }
            // Cleared after the mask changes: Mono keeps the prompt characters in Text when the
            // mask is removed.
            FindTextBox.Text = string.Empty;

        }

        /// <summary>
        /// Selects every row; the SelectionChanged handler then disables editing when more than one
        /// row ends up selected.
        /// </summary>
        private void SelectAllButtonClick(object sender, EventArgs e)
        {
            personCollectionViewer1.SelectAll();
            lblCount.Text = this.personCollectionViewer1.SelectedItems.Count.ToString();

        }

        /// <summary>
        /// Loads the current row into the editor like a single selection does, with Perno locked,
        /// but without the image lookup.
        /// </summary>
        private void PersonCollectionViewer1DoubleClick(object sender, EventArgs e)
        {
            _isNewPerson = false;
            personBasicInformationEditor1.Enabled = true;
            if (personCollectionViewer1.Current != null)
            {
                personBasicInformationEditor1.Enabled = true;
                SaveButton.Enabled = true;
                AddNewButton.Enabled = true;
                personBasicInformationEditor1.Value = personCollectionViewer1.Current;
                personBasicInformationEditor1.ReadOnlyPerno = true;
            }
            else
            {
                personBasicInformationEditor1.Enabled = false;
            }
        }

        /// <summary>
        /// Passes the counter to Find so each click asks for the next occurrence; the counter is
        /// incremented even when the search box is empty.
        /// </summary>
        private void NextButtonClick(object sender, EventArgs e)
        {
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer1.Find("CardNumber", int.Parse(FindTextBox.Text), i);
                }

                i++;
            }
            else if (SelectNameComboBox.SelectedIndex == 1)
            {
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer1.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text.Replace("ی", "ي").Replace("ک", "ك"), i);

                }

                i++;
            }
            else if (SelectNameComboBox.SelectedIndex == 2)
            {
                if (FindTextBox.Text != string.Empty)
                {
                    // Perno text is passed unchanged, since it holds only digits and needs no
                    // letter replacement.
                    personCollectionViewer1.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text, i);
                }

                i++;
            }
        }

        /// <summary>
        /// Match counter shared by the search handlers: text or column changes reset it to zero and
        /// each Next click increments it.
        /// </summary>
        private int i = 0;




        /// <summary>
        /// Disposes the context that all handlers share; it is created only in the constructor.
        /// </summary>
        private void DefinePersonFormLeave(object sender, EventArgs e)
        {
            _fingerInternalModel.Dispose();

        }

        private void button1_Click(object sender, EventArgs e)
        {
            Person per = new Person
            {
                Perno = 200,
                FirstName = personCollectionViewer1.Current.FirstName,
                LastName = personCollectionViewer1.Current.LastName,
                Description = personCollectionViewer1.Current.Description
            };
            try
            {
                Person prop = personCollectionViewer1.Current;

                foreach (var item in personCollectionViewer1.Current.ClockDevices)
                {
                    per.ClockDevices.Add(item);
                }

                #region fingerPrints

                foreach (var item in personCollectionViewer1.Current.FingerPrints)
                {
                    per.FingerPrints.Add(item);
                }
                #endregion

                personCollectionViewer1.Add(per);

                var prsn = new List<Person>();
                prsn.Add(prop);
                _fingerInternalModel.SaveChanges();


                personCollectionViewer1.Remove(prsn);

                _fingerInternalModel.SaveChanges();

            }
            catch (Exception q)
            {
                MessageBox.Show(q.ToString());

            }

        }

        private void personBasicInformationEditor1_Load(object sender, EventArgs e)
        {

        }

        private void personCollectionViewer1_Load(object sender, EventArgs e)
        {

        }
    }
}
