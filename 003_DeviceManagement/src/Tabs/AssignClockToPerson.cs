/*
 * Lets the user link clock devices and persons in both directions, using one shared data context.
 * The first tab lists persons and shows the clocks of the selected person; the second lists clocks
 * and shows the persons of the selected clock. The add and remove buttons change these links in
 * memory on the shared entities, either through DataAccess or by adding to a navigation
 * collection. Each change sets _isSaved to false and enables SaveButton. SaveChanges writes the
 * pending state through DataAccess.Update, and the Cancel and closing handlers ask whether to save
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DeviceManagement.Classes;
using DeviceManagement.Tools;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using DataAccess = BRIRARIA.FingerDataAccess.Other.DataAccess;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BRIRARIA.Information.Controls;

namespace DeviceManagement.Tabs
{
    public partial class AssignClockToPerson : UserControl
    {
        /// <summary>
        /// _clockListForm is kept after its dialog closes because SaveButton_Click reads its
        /// selection again; the save drops it.
        /// </summary>
        private ClockListForm _clockListForm;
        /// <summary>
        /// Holds the last person returned by the person dialog; its Perno is used to find the
        /// matching person in fingerInternalModel.
        /// </summary>
        private Person _person;

        /// <summary>
        /// False after any add or remove until a save succeeds; the closing prompt depends on it.
        /// </summary>
        private bool _isSaved;
        /// <summary>
        /// Set by either remove button and cleared only by a successful save; while it is set,
        /// SaveButton_Click adds no clocks.
        /// </summary>
        private bool _isDeleted;
        /// <summary>
        /// Set when Cancel starts and cleared again if the user picks Cancel in the prompt; while
        /// it is set, the closing handler does not ask to save.
        /// </summary>
        private bool _isClickOnCancel;

        /// <summary>
        /// The one context that all edits go through; ClockListForm receives it, and the closing
        /// handler disposes it.
        /// </summary>
        private FingFaceContext fingerInternalModel;

        public AssignClockToPerson()
        {
            // The context must exist before binding. Include loads each navigation collection up
            // front, so the detail grids can bind straight to Current.ClockDevices or
            // Current.Persons. ToList takes a snapshot, so the master lists do not pick up rows
            // added elsewhere.
            fingerInternalModel = ConnectionClass.CreateDataModel();

            InitializeComponent();
            PersonCollectionViewer.SetModel(fingerInternalModel);
            PersonCollectionViewer.DataSource = fingerInternalModel.Persons.Include("ClockDevices").ToList();
            ClockCollectionViewer.DataSource = fingerInternalModel.ClockDevices.Include("Persons").ToList();
        }

        private void PersonCollectionViewer_SelectionChanged(object sender, EventArgs e)
        {
            PersonCollectionViewerUpdateRecords();
        }

        private void ClockCollectionViewer_SelectionChanged(object sender, EventArgs e)
        {
            ClockCollectionViewerUpdateRecords();
        }

        private void SelectNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged with an empty string, which the search skips.
            FindTextBox.Text = string.Empty;

            if (SelectNameComboBox.SelectedIndex == 0)
            {
                // Index 0 searches by number, so the mask accepts up to ten digits; the other
                // indexes remove the mask for free text.
                FindTextBox.Mask = "0000000000";
                FindTextBox.Focus();
                FindTextBox.SelectAll();
            }
            if (SelectNameComboBox.SelectedIndex >= 1)
            {
                FindTextBox.Mask = string.Empty;
                FindTextBox.Focus();
            }
        }

        /// <summary>
        /// Picks the grid by tab and the column by combo index. Example: tab 1, index 2, text "Ann"
        /// searches the first-name column of ClockPersonsCollectionViewer. Index 3 searches the
        /// clock grid on that tab. Empty text does nothing.
        /// </summary>
        private void FindTextBox_TextChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                if (SelectNameComboBox.SelectedIndex == 0)
                {
                    if (FindTextBox.Text != string.Empty) PersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn", int.Parse(FindTextBox.Text));
                }

                else if (SelectNameComboBox.SelectedIndex == 1)
                {
                    if (FindTextBox.Text != string.Empty) PersonCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text);
                }
                else if (SelectNameComboBox.SelectedIndex == 2)
                {
                    if (FindTextBox.Text != string.Empty) PersonCollectionViewer.Find("firstNameDataGridViewTextBoxColumn", FindTextBox.Text);
                }
                else if (SelectNameComboBox.SelectedIndex == 3) if (FindTextBox.Text != string.Empty) PersonClocksCollectionViewer.Find("ClockName", FindTextBox.Text);
            }

            else if (tabControl1.SelectedIndex == 1)
            {
                if (SelectNameComboBox.SelectedIndex == 0)
                {
                    if (FindTextBox.Text != string.Empty) ClockPersonsCollectionViewer.Find("pernoDataGridViewTextBoxColumn", int.Parse(FindTextBox.Text));
                }

                else if (SelectNameComboBox.SelectedIndex == 1)
                {
                    if (FindTextBox.Text != string.Empty) ClockPersonsCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text);
                }
                else if (SelectNameComboBox.SelectedIndex == 2)
                {
                    if (FindTextBox.Text != string.Empty) ClockPersonsCollectionViewer.Find("firstNameDataGridViewTextBoxColumn", FindTextBox.Text);
                }
                else if (SelectNameComboBox.SelectedIndex == 3) if (FindTextBox.Text != string.Empty) ClockCollectionViewer.Find("ClockName", FindTextBox.Text);
            }
        }

        /// <summary>
        /// Rebinds both detail grids, so each tab shows link changes made on the other tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClockCollectionViewerUpdateRecords();
            PersonCollectionViewerUpdateRecords();
        }

        private void AssignClockToPersonForm_Load(object sender, EventArgs e)
        {
            // Only the person-side detail grid is filled here; the clock side fills on selection
            // or a tab switch.
            PersonCollectionViewerUpdateRecords();
            // The four add and remove buttons are enabled only if both lists have rows; with no
            // clocks, for example, all four stay disabled. The select-all buttons are not
            // affected.
            if (PersonCollectionViewer.BindingSource.Count == 0 || ClockCollectionViewer.BindingSource.Count == 0)
            {
                SelectClockButton.Enabled = false;
                DeleteClockButton.Enabled = false;
                DeletePersonButton.Enabled = false;
                SelectPersonButton.Enabled = false;
            }
            else if(PersonCollectionViewer.BindingSource.Count != 0 && ClockCollectionViewer.BindingSource.Count != 0)
            {
                SelectClockButton.Enabled = true;
                DeleteClockButton.Enabled = true;
                DeletePersonButton.Enabled = true;
                SelectPersonButton.Enabled = true;
            }
        }

        private void AssignClockToPersonForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks only when Cancel and Save have not already dealt with the changes and
            // SaveButton is still enabled.
            if (!_isClickOnCancel && !_isSaved && SaveButton.Enabled)
            {
                if (MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantSaveChanges, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    SaveChanges();
                    _isSaved = true;
                }
            }
            // The context is disposed whatever the answer, so no entity can be edited after this.
            if (fingerInternalModel != null) fingerInternalModel.Dispose();
        }

        private void SelectClockButton_Click(object sender, EventArgs e)
        {
            _clockListForm = new ClockListForm(fingerInternalModel);
            // Several clocks can be picked at once, and each is linked to the current person.
            _clockListForm.clockSettingCollectionViewer1.MultiSelect = true;
            if (_clockListForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    foreach (ClockDevice clock in _clockListForm.clockSettingCollectionViewer1.SelectedItems)
                    {
                        // Links in memory only; nothing is stored until SaveChanges runs.
                        DataAccess.AssignClockToPerson(clock, PersonCollectionViewer.Current);
                        _isSaved = false;
                        SaveButton.Enabled = true;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            var selectedClocks = new List<ClockDevice>();

            // If no clock dialog was opened since the last save, selectedClocks stays empty and
            // only the pending changes are saved.
            if (_clockListForm != null)
            {
                selectedClocks = _clockListForm.clockSettingCollectionViewer1.SelectedItems;
            }

            // Applies the dialog's clocks to every selected person and skips clocks a person
            // already has. Example: persons A and B, clocks X and Y, where A already has X, adds
            // A–Y, B–X and B–Y.
            foreach (Person person in PersonCollectionViewer.SelectedItems)
            {
                foreach (ClockDevice clock in selectedClocks)
                {
                    if (!person.ClockDevices.Contains(clock) && !_isDeleted)
                    {
                        DataAccess.AssignClockToPerson(clock, person);
                    }
                }
            }
            
            // On failure the method returns early and keeps the flags and the dialog, so the same
            // selection is applied again on the next try.
            if (!SaveChanges()) return;
            _isSaved = true;
            _isDeleted = false;
            _clockListForm = null;
            SaveButton.Enabled = false;
        }

        /// <summary>A refused save is shown, and false keeps the changes pending.</summary>
        private bool SaveChanges()
        {
            try
            {
                DataAccess.Update(fingerInternalModel);
                return true;
            }
            catch (Exception ex)
            {
                // GetBaseException gives the innermost exception, so the message shows its cause
                // rather than a wrapper message.
                MessageBoxes.BRIRARIAMessageBoxOk.Show(ex.GetBaseException().Message, MainResource.Alert, MessageBoxButtons.OK);
                return false;
            }
        }

        private void PersonCollectionViewerUpdateRecords()
        {
            // With no current person the grid keeps its previous binding.
            if (PersonCollectionViewer.Current != null)
            {
                {
                    // Binds to the live collection, so the changes made by DataAccess show up
                    // after Refresh.
                    PersonClocksCollectionViewer.DataSource = PersonCollectionViewer.Current.ClockDevices;
                    PersonClocksCollectionViewer.Refresh();
                }
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (PersonClocksCollectionViewer.SelectedItems.Count >= 1)
            {
                if (MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    foreach (ClockDevice clock in PersonClocksCollectionViewer.SelectedItems)
                    {
                        // Removes each selected clock from the current person in memory; Save is
                        // still needed to store the change.
                        DataAccess.RemoveAssignedClock(clock, PersonCollectionViewer.Current);
                    }
                    PersonClocksCollectionViewer.Refresh();
                    SaveButton.Enabled = true;
                    _isSaved = false;
                    _isDeleted = true;
                }
            }
        }

        private void SelectPersonButton_Click(object sender, EventArgs e)
        {
            var persons = new ArrayList();
            List<Person> people = new List<Person>();
            
            people.AddRange(fingerInternalModel.Persons);

            var personList = new FrmPersonList();

            if (personList.ShowDialog() == DialogResult.OK)
            {
                // Each chosen person is found in fingerInternalModel by Perno, and the clock is
                // added to that copy, so the change belongs to the context that Save writes. A
                // person that already has the clock gets no new link.
                foreach (Person person in personList.personCollectionViewer1.SelectedItems)
                {
                    _person = person;

                    try
                    {
                        if (!person.ClockDevices.Contains(ClockCollectionViewer.Current))
                        {
                            Person choosePerson = fingerInternalModel.Persons.Where(q => q.Perno == _person.Perno).FirstOrDefault();

                            if (choosePerson != null)
                            {
                                choosePerson.ClockDevices.Add(ClockCollectionViewer.Current);
                            }
                            
                        }
                        else persons.Add(person);
                        
                        // An exception for one person is caught, and the loop moves on to the next
                        // person.
                        SaveButton.Enabled = true;
                        _isSaved = false;
                    }
                    catch (Exception)
                    {
                    }
                }
             }
        }

        private void ClockCollectionViewerUpdateRecords()
        {
            // Mirrors PersonCollectionViewerUpdateRecords for the clock-to-persons side.
            if (ClockCollectionViewer.Current != null)
            {
                {
                    ClockPersonsCollectionViewer.DataSource = ClockCollectionViewer.Current.Persons;
                    ClockPersonsCollectionViewer.Refresh();
                }
            }
        }

        private void DeletePersonButton_Click(object sender, EventArgs e)
        {
            if (ClockCollectionViewer.SelectedItems.Count >= 1)
            {
                if (MessageBoxes.BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    foreach (Person person in ClockPersonsCollectionViewer.SelectedItems)
                    {
                        // Unlinks each selected person from the current clock in memory; Save is
                        // still needed to store the change.
                        DataAccess.RemoveAssignedClock(ClockCollectionViewer.Current, person);
                    }
                    ClockPersonsCollectionViewer.Refresh();
                    _isSaved = false;
                    SaveButton.Enabled = true;
                    _isDeleted = true;
                }
            }
        }

        private void CancelmButton_Click(object sender, EventArgs e)
        {
            SaveOnClosing();
        }

        private void SaveOnClosing()
        {
            _isClickOnCancel = true;

            // Asks whenever changes may be pending. Yes saves and then says the window can be
            // closed. No keeps the changes pending and leaves _isClickOnCancel set, so closing
            // will not ask again. Cancel clears the flag, so closing asks again later.
            if (_isSaved == false || SaveButton.Enabled)
            {
                DialogResult dialogResult = MessageBoxes.BRIRARIAMessageBoxYesNoCancel.Show(MainResource.DoYouWantSaveChanges,
                    MainResource.Alert, MessageBoxButtons.YesNoCancel);

           
                switch (dialogResult)
                {
                    case DialogResult.Yes:
                        SaveChanges();
                        MessageBoxes.BRIRARIAMessageBoxOk.Show(MainResource.EndOfOperationYouCanCloseWindow, string.Empty,
                        MessageBoxButtons.OK);
                        break;

                    case DialogResult.Cancel:
                        _isClickOnCancel = false;
                        break;
                }
            }
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            // Only selects rows; removing them still takes the delete button.
            PersonClocksCollectionViewer.SelectAll();
        }

        private void SelectAllButton2_Click(object sender, EventArgs e)
        {
            ClockPersonsCollectionViewer.SelectAll();
        }
    }
}
