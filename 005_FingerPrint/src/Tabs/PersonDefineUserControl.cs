/*
 * Lets the user list, search, create, edit and delete Person records through one Entity Framework
 * context that the control creates for itself and disposes with itself. The collection viewer is
 * bound to that context's People set. Selecting or double-clicking a row loads that person into
 * the editor. Save either validates and creates a new person or saves edits to the tracked one.
 * Delete removes the selected persons together with their fingerprints and clock assignments after
 * confirmation. The search box finds rows in the column picked in the combo box, and Next steps
 * through further matches using the counter _i.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BRIRARIA.Information.Controls;
using FingerPrint.Classes;

#endregion

namespace FingerPrint.Tabs
{
    public partial class PersonDefineUserControl : UserControl
    {
        /// <summary>
        /// Set by Add New and cleared by selection change, double click and a successful create;
        /// SaveButtonClick uses it to reject a new entry that carries the same Perno as the
        /// selected person.
        /// </summary>
        private bool _isNewPerson;
        /// <summary>
        /// Every handler reads, tracks and saves through this single context, so edits made in the
        /// editor are saved by any later SaveChanges call.
        /// </summary>
        private readonly FingerPrintCodeFirstContext _fingerInternalModel = ConnectionClass.CreateDataModel();
        /// <summary>
        /// Match index for Next: reset to 0 whenever the search text changes and incremented after
        /// each Next click, so successive clicks pass 0, 1, 2 and so on to Find.
        /// </summary>
        private int _i;

        public PersonDefineUserControl()
        {
            InitializeComponent();
            // Assigned after InitializeComponent because the designer code sets DataSource to
            // null.
            personCollectionViewer.DataSource = _fingerInternalModel.People;
            // The context is a field owned by this control, so its lifetime is tied to the
            // control's Disposed event.
            Disposed += (sender, e) => _fingerInternalModel.Dispose();
        }

        private void AddNewButtonClick(object sender, EventArgs e)
        {
            // Starts a blank Person with an editable, focused Perno; the editor is enabled even if
            // a multi-row selection had disabled it.
            _isNewPerson = true;
            personBasicInformationEditor.Enabled = true;
            personBasicInformationEditor.FocusPerno = true;
            personBasicInformationEditor.Value = new Person();
            personBasicInformationEditor.ReadOnlyPerno = false;
        }

        private void SaveButtonClick(object sender, EventArgs e)
        {
            // Value is null while several rows are selected, so there is nothing to save.
            if (personBasicInformationEditor.Value == null)
            {
                return;
            }
            try
            {
                // A save counts as a create when no row is current or the editor's Perno differs
                // from it; for example, current Perno 15 with editor Perno 16 goes to
                // CreatePerson.
                if (personCollectionViewer.Current == null)
                {
                    CreatePerson();
                }
                else if (personCollectionViewer.Current.Perno != personBasicInformationEditor.Value.Perno)
                {
                    CreatePerson();
                }
                else
                {
                    // Same Perno as the current row: if Add New was pressed, the user typed an
                    // existing person's number, so the duplicate message is shown and nothing is
                    // saved.
                    if (_isNewPerson)
                    {
                        BRIRARIAMessageBoxOk.Show(MainResource.DuplicateCardNumber, MainResource.Alert, MessageBoxButtons.OK);

                        return;
                    }
                    // Otherwise the editor holds the tracked current entity, so SaveChanges stores
                    // the edits and the Perno is locked afterwards.
                    personBasicInformationEditor.ReadOnlyPerno = true;
                    _fingerInternalModel.SaveChanges();
                    personCollectionViewer.Refresh();
                }
            }
            catch (Exception exception)
            {
                // Failures from validation or SaveChanges are reported in a message box and the
                // editor keeps its contents.
                BRIRARIAMessageBoxOk.Show(exception.Message, MainResource.Alert, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first failing one with its message, adding
        /// nothing: Perno 0, Perno already used, card number already used, then Perno colliding
        /// with another person's card number.
        /// </summary>
        private void CreatePerson()
        {
            if (personBasicInformationEditor.Value.Perno == 0)
            {
                BRIRARIAMessageBoxOk.Show(MainResource.CardNumberIsWorngType, MainResource.Alert, MessageBoxButtons.OK);

                return;
            }
            if (personBasicInformationEditor.Value.IsDuplicatePersonWithPerno(_fingerInternalModel))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.PernoIsDuplicate, MainResource.Alert, MessageBoxButtons.OK);

                return;
            }
            if (personBasicInformationEditor.Value.IsDuplicatePersonWithCardNumber(_fingerInternalModel))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.DuplicateCardNumber, MainResource.Alert, MessageBoxButtons.OK);

                return;
            }
            if (personBasicInformationEditor.Value.IsDuplicatePersonPernoWithAnotherPersonCardNumber(_fingerInternalModel))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.ConflictCardNumberWithAnotherPersonsPerno, MainResource.Alert, MessageBoxButtons.OK);

                return;
            }
            // The person is added and saved before fingerprints are linked, so the lookup below
            // can find the stored row.
            personCollectionViewer.Add(personBasicInformationEditor.Value);
            _fingerInternalModel.SaveChanges();
            // Fingerprints in Program.FingerRepository whose Person number equals the new Perno
            // get PersonRef pointed at the stored person, then a second SaveChanges persists those
            // links.
            foreach (BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.FingerPrint fingerprint in Program.FingerRepository.Fingerprints)
            {
                if (fingerprint.Person == personBasicInformationEditor.Value.Perno)
                {
                    fingerprint.PersonRef = fingerprint.Person.Value.FindPersonById(_fingerInternalModel);
                }
            }
            _fingerInternalModel.SaveChanges();

            // Resets the editor to a fresh blank Person and clears the flag, so the next Save
            // begins a new entry.
            personBasicInformationEditor.Value = new Person();
            personCollectionViewer.Refresh();
            _isNewPerson = false;
        }

        private void CancelmButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// More than one selected row clears and disables the editor and disables Save and Add; a
        /// single current row is loaded with Perno read-only; no current row leaves the editor
        /// disabled.
        /// </summary>
        private void PersonCollectionViewer1SelectionChanged(object sender, EventArgs e)
        {
            _isNewPerson = false;
            personBasicInformationEditor.Enabled = true;
            if (personCollectionViewer.SelectedItems.Count > 1)
            {
                personBasicInformationEditor.Value = null;
                SaveButton.Enabled = false;
                AddNewButton.Enabled = false;
                personBasicInformationEditor.Enabled = false;
            }
            else if (personCollectionViewer.Current != null)
            {
                personBasicInformationEditor.Enabled = true;
                SaveButton.Enabled = true;
                AddNewButton.Enabled = true;
                personBasicInformationEditor.Value = personCollectionViewer.Current;
                personBasicInformationEditor.ReadOnlyPerno = true;
            }
            else
            {
                personBasicInformationEditor.Enabled = false;
            }
        }

        private void DeleteButtonClick(object sender, EventArgs e)
        {
            // Stays true until the user agrees once to remove an assigned person; after that,
            // later assigned persons in the same selection are removed without asking.
            var askAssigned = true;
            try
            {
                // A single confirmation covers the whole selection, and the loop runs only when a
                // row is current.
                if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreSureDeleteThisPerson, MainResource.Alert, MessageBoxButtons.YesNo) ==
                    DialogResult.Yes && personCollectionViewer.Current != null)
                {
                    // Refresh is suspended during the loop and re-enabled both after it and in the
                    // catch block, so the viewer is not left frozen.
                    personCollectionViewer.DisableRefresh();
                    foreach (var item in personCollectionViewer.SelectedItems)
                    {
                        if (item.ClockSettings.Count > 0 & askAssigned)
                        {
                            if (item.ClockSettings == null || !askAssigned)
                            {
                                continue;
                            }
                            // Answering No ends the loop with break; persons already removed
                            // earlier in the loop stay deleted because each removal was saved on
                            // its own.
                            if (
                                BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantPersonRemoveFromAssign, MainResource.Alert,
                                                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                // Fingerprints referencing the person are removed and saved before
                                // RemovePersons deletes the person row.
                                IQueryable<BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.FingerPrint> fingerPrints =
                                    _fingerInternalModel.FingerPrints.Where(q => q.PersonRef.Perno == item.Perno);
                                if (fingerPrints != null)
                                {
                                    foreach (var fingerPrint in fingerPrints)
                                    {
                                        _fingerInternalModel.FingerPrints.Remove(fingerPrint);
                                    }
                                    _fingerInternalModel.SaveChanges();
                                }

                                RemovePersons(item);
                                askAssigned = false;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else if (item.ClockSettings.Count > 0 && !askAssigned)
                        {
                            // ToList loads the matching fingerprints before any are removed from
                            // the set.
                            foreach (var fingerPrint in _fingerInternalModel.FingerPrints.Where(q => q.PersonRef.Perno == item.Perno).ToList())
                            {
                                _fingerInternalModel.FingerPrints.Remove(fingerPrint);
                            }
                            _fingerInternalModel.SaveChanges();
                            RemovePersons(item);
                        }
                        else if (item.FingerPrints.Count > 0)
                        {
                            IQueryable<BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.FingerPrint> fingerPrints =
                                _fingerInternalModel.FingerPrints.Where(q => q.PersonRef.Perno == item.Perno);
                            if (fingerPrints != null)
                            {
                                foreach (var fingerPrint in fingerPrints)
                                {
                                    _fingerInternalModel.FingerPrints.Remove(fingerPrint);
                                }
                                _fingerInternalModel.SaveChanges();
                            }
                            RemovePersons(item);
                        }
                        else
                        {
                            // A person with neither clock settings nor fingerprints is removed
                            // directly, without the clock-detaching step.
                            _fingerInternalModel.People.Remove(item);
                            _fingerInternalModel.SaveChanges();
                            personBasicInformationEditor.Value = personCollectionViewer.Current;
                        }
                    }
                    personCollectionViewer.EnableRefresh();
                }
            }
            catch (Exception exception)
            {
                personCollectionViewer.EnableRefresh();
                BRIRARIAMessageBoxOk.Show(exception.Message, MainResource.Alert, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Detaches the person from each clock setting, deletes and saves the person, then shows
        /// whichever row is now current. It loops over a ToList copy, so changes
        /// RemoveAssignedClock makes to the collection do not disturb the loop.
        /// </summary>
        private void RemovePersons(Person item)
        {
            foreach (ClockSetting cs in item.ClockSettings.ToList())
            {
                cs.RemoveAssignedClock(item);
            }
            _fingerInternalModel.People.Remove(item);
            _fingerInternalModel.SaveChanges();

            personBasicInformationEditor.Value = personCollectionViewer.Current;
            personCollectionViewer.Refresh();
        }

        /// <summary>
        /// Enables buttons from the user's permissions: Save uses the Add permission and Cancel
        /// uses the Edit one. The viewer then receives the shared context, and the editor is
        /// enabled only if a row is selected.
        /// </summary>
        private void DefinePersonFormLoad(object sender, EventArgs e)
        {
            
            DeleteButton.Enabled = PermissionClass.IsValidUser(PermissionsEnum.DeleteDefinePerson);
              AddNewButton.Enabled = PermissionClass.IsValidUser(PermissionsEnum.AddDefinePerson);

              CancelmButton.Enabled = PermissionClass.IsValidUser(PermissionsEnum.EditDefinePerson);
              SaveButton.Enabled = PermissionClass.IsValidUser(PermissionsEnum.AddDefinePerson);

              personCollectionViewer.SetModel(_fingerInternalModel);
            if (personCollectionViewer.SelectedItem == null)
            {
                personBasicInformationEditor.Enabled = false;
            }
            else
            {
                personBasicInformationEditor.Enabled = true;
            }
        }

        /// <summary>
        /// Combo index 0 searches the Perno column, 1 last name and 2 first name; any other index,
        /// including -1 when nothing is chosen, does nothing. Each change resets _i and IsFind so
        /// Next restarts from the first match, and empty text runs no search.
        /// </summary>
        private void FindTextBoxTextChanged(object sender, EventArgs e)
        {
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                _i = 0;
                personCollectionViewer.IsFind = false;
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text);
                }
            }
            else if (SelectNameComboBox.SelectedIndex == 1)
            {
                _i = 0;
                personCollectionViewer.IsFind = false;
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer.Find("lastNameDataGridViewTextBoxColumn",
                        FindTextBox.Text);
                }
            }
            else if (SelectNameComboBox.SelectedIndex == 2)
            {
                _i = 0;
                personCollectionViewer.IsFind = false;
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer.Find("firstNameDataGridViewTextBoxColumn", FindTextBox.Text);
                }
            }
        }

        private void SelectNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the text first means the TextChanged search triggered by this change finds
            // empty text and searches nothing.
            FindTextBox.Text = string.Empty;
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                // In Perno mode the mask accepts up to ten digits; the other modes take free text.
                FindTextBox.Mask = "0000000000";
                FindTextBox.Focus();
                FindTextBox.SelectAll();
            }
            else
            {
                FindTextBox.Mask = string.Empty;
            }
        }

        private void SelectAllButtonClick(object sender, EventArgs e)
        {
            personCollectionViewer.SelectAll();
        }

        /// <summary>
        /// Loads the current row like the single-selection branch of the selection handler, without
        /// checking for a multi-row selection.
        /// </summary>
        private void PersonCollectionViewer1DoubleClick(object sender, EventArgs e)
        {
            _isNewPerson = false;
            personBasicInformationEditor.Enabled = true;
            if (personCollectionViewer.Current != null)
            {
                personBasicInformationEditor.Enabled = true;
                SaveButton.Enabled = true;
                AddNewButton.Enabled = true;
                personBasicInformationEditor.Value = personCollectionViewer.Current;
                personBasicInformationEditor.ReadOnlyPerno = true;
            }
            else
            {
                personBasicInformationEditor.Enabled = false;
            }
        }

        /// <summary>
        /// Passes the current _i to Find and then increments it. For example, after typing, clicks
        /// ask for matches 0, 1 and 2. _i also grows when the text is empty.
        /// </summary>
        private void NextButtonClick(object sender, EventArgs e)
        {
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text, _i);
                }
                _i++;
            }
            else if (SelectNameComboBox.SelectedIndex == 1)
            {
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text,
                                                _i);
                }
                _i++;
            }
            else if (SelectNameComboBox.SelectedIndex == 2)
            {
                if (FindTextBox.Text != string.Empty)
                {
                    personCollectionViewer.Find("firstNameDataGridViewTextBoxColumn", FindTextBox.Text,
                                                _i);
                }
                _i++;
            }
        }

        private void DefinePersonFormLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds a person with Perno 200 that copies the current person's names and description,
        /// and stops if that Perno already exists. It then moves the clock settings and
        /// fingerprints onto the new person, adds and saves it, and finally removes and saves away
        /// the old person.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var persons = new Person
            {
                Perno = 200,
                FirstName = personCollectionViewer.Current.FirstName,
                LastName = personCollectionViewer.Current.LastName,
                Description = personCollectionViewer.Current.Description
            };
            if (persons.IsDuplicatePersonWithPerno(_fingerInternalModel))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.PernoIsDuplicate, MainResource.Alert, MessageBoxButtons.OK);
                return;
            }
            try
            {
                var oldPerson = personCollectionViewer.Current;
                foreach (var clockSetting in personCollectionViewer.Current.ClockSettings)
                {
                    persons.ClockSettings.Add(clockSetting);
                }
                foreach (var fingerprint in personCollectionViewer.Current.FingerPrints)
                {
                    persons.FingerPrints.Add(fingerprint);
                }
                personCollectionViewer.Add(persons);
                var oldPersons = new List<Person>() { oldPerson };
                _fingerInternalModel.SaveChanges();

                personCollectionViewer.Remove(oldPersons);
                _fingerInternalModel.SaveChanges();
            }
            catch (Exception exception)
            {
                // Shows the full exception text with the standard MessageBox rather than the
                // custom alert box.
                MessageBox.Show(exception.ToString());
            }
        }
    }
}
