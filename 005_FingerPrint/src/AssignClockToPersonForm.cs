/*
 * Lets the user edit the many-to-many links between people and clock settings from two sides: the
 * first tab shows the current person's clocks, and the second tab shows the current clock's
 * people. One context is created in the constructor and shared by every grid and by the clock
 * picker, so all link edits land on the same tracked entities. The add and remove handlers change
 * links through DataAccess on that context, then set _isSaved to false and enable SaveButton.
 * SaveChanges commits through DataAccess.Update. The Cancel button and FormClosing both offer to
 * save, and a flag keeps them from asking twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using BRIRARIA.FingerPrint;
using BRIRARIA.FingerprintManagement.Controls;
using BRIRARIA.FingerControls;
using BRIRARIA.InformationControls;
using BRIRARIA.NotificationControls;
using BRIRARIA.Information.Controls;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using FingerPrint.Classes;


namespace FingerPrint
{
    public partial class AssignClockToPersonForm : Form
    {
        /// <summary>
        /// Kept after SelectClockButton_Click so SaveButton_Click can apply the same picked clocks
        /// to every selected person. It is set back to null only after a successful save.
        /// </summary>
        ClockListForm _clockListForm;
        /// <summary>
        /// Set inside the SelectPersonButton_Click loop and read by the Perno lookup lambda there.
        /// </summary>
        Person _person;
        bool _isSaved = false;
        /// <summary>
        /// Set by DeleteButton_Click. While true, SaveButton_Click skips re-adding the last picked
        /// clocks, so a removal is not undone by the save itself.
        /// </summary>
        bool _isDeleted = false;
        /// <summary>
        /// Set by SaveOnClosing before it calls Close, so AssignClockToPersonForm_FormClosing does
        /// not show a second save prompt.
        /// </summary>
        bool _isClickOnCancel = false;
        /// <summary>
        /// Shared by every grid and by ClockListForm, and disposed in
        /// AssignClockToPersonForm_FormClosing whatever the user answers there.
        /// </summary>
        FingerPrintCodeFirstContext fingerInternalModel;

        /// <summary>
        /// SetModel and RefreshData run after InitializeComponent because the grids exist only from
        /// then on. _isSaved is set to true last, because the initial load is not a pending change.
        /// </summary>
        public AssignClockToPersonForm()
        {
            fingerInternalModel = ConnectionClass.CreateDataModel();
            InitializeComponent();
            PersonCollectionViewer.SetModel(fingerInternalModel);
            RefreshData();
            _isSaved = true;
        }


        #region Events

        private void PersonCollectionViewer_SelectionChanged(object sender, EventArgs e)
        {
            PersonCollectionViewerUpdateRecords();
        }

        private void ClockCollectionViewer_SelectionChanged(object sender, EventArgs e)
        {
            ClockCollectionViewerUpdateRecords();
        }

        /// <summary>
        /// Text is cleared before the mask changes, and the empty text makes
        /// FindTextBox_TextChanged skip its search. Index 0 gets a ten-position mask where each '0'
        /// accepts a digit, while the other indexes search free text.
        /// </summary>
        private void SelectNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            FindTextBox.Text = string.Empty;
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                FindTextBox.Mask = "0000000000";
                FindTextBox.Focus();
                FindTextBox.SelectAll();
                
            }
            else if (SelectNameComboBox.SelectedIndex >= 1)
            {
                FindTextBox.Mask = string.Empty;
                FindTextBox.Focus();
            }
        }

        /// <summary>
        /// The tab index picks which grids are searched and the combo index picks the column. Empty
        /// text is skipped, so clearing the box never starts a Find.
        /// </summary>
        private void FindTextBox_TextChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 0)
            {
                if (SelectNameComboBox.SelectedIndex == 0)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text);

                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 1)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 2)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonCollectionViewer.Find("firstNameDataGridViewTextBoxColumn", FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 3)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonClocksCollectionViewer.Find("nameDataGridViewTextBoxColumn", FindTextBox.Text);
                    }
                }
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                if (SelectNameComboBox.SelectedIndex == 0)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockPersonsCollectionViewer.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text);

                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 1)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockPersonsCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 2)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockPersonsCollectionViewer.Find("firstNameDataGridViewTextBoxColumn", FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 3)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockCollectionViewer.Find("nameDataGridViewTextBoxColumn", FindTextBox.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Both detail grids are rebuilt on a tab switch, so each tab shows links for the row
        /// currently selected on that side.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClockCollectionViewerUpdateRecords();
            PersonCollectionViewerUpdateRecords();
        }

        /// <summary>
        /// RefreshData has already bound both master grids in the constructor; this step fills the
        /// first tab's detail grid for the current person.
        /// </summary>
        private void AssignClockToPersonForm_Load(object sender, EventArgs e)
        {
            PersonCollectionViewerUpdateRecords();

            // With no people or no clocks there is nothing to link, so the four add and remove
            // buttons are disabled. The select-all buttons stay enabled.
            if (PersonCollectionViewer.BindingSource.Count == 0 || ClockCollectionViewer.BindingSource.Count == 0)
            {
                SelectClockButton.Enabled = false;
                DeleteClockButton.Enabled = false;
                DeletePersonButton.Enabled = false;
                SelectPersonButton.Enabled = false;
                return;
            }

            if (PersonCollectionViewer.BindingSource.Count != 0 && ClockCollectionViewer.BindingSource.Count != 0)
            {
                SelectClockButton.Enabled = true;
                DeleteClockButton.Enabled = true;
                DeletePersonButton.Enabled = true;
                SelectPersonButton.Enabled = true;
            }
        }

        /// <summary>
        /// Reached on any close. After the Cancel button path, _isClickOnCancel is true and this
        /// handler asks nothing.
        /// </summary>
        private void AssignClockToPersonForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_isClickOnCancel)
            {
                if (!_isSaved && SaveButton.Enabled)
                {
                    if (BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantSaveChanges, MainResource.Alert,MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SaveChanges();
                        _isSaved = true;
                    }
                }
            }
            // Disposal happens after the optional save, so SaveChanges still has a live context.
            if (fingerInternalModel != null)
            {
                fingerInternalModel.Dispose();
            }
        }

        #endregion

        #region Create Controls
        /// <summary>
        /// Include loads the related collections eagerly, so the detail grids can read
        /// Current.ClockSettings or Current.People directly. ToList binds a snapshot, so this is
        /// called again after a save to rebind.
        /// </summary>
        private void RefreshData()
        {
            PersonCollectionViewer.DataSource = fingerInternalModel.People.Include("ClockSettings").ToList();
            ClockCollectionViewer.DataSource = fingerInternalModel.ClockSettings.Include("People").ToList();
        }
        #endregion

        #region SelectClock
        /// <summary>
        /// ClockListForm is given this form's context and set to multi-select. Each clock picked is
        /// linked to the current person, and the person's clock grid is rebuilt after every link.
        /// </summary>
        private void SelectClockButton_Click(object sender, EventArgs e)
        {
            _clockListForm = new ClockListForm(fingerInternalModel);
            _clockListForm.clockSettingCollectionViewer1.MultiSelect = true;
            if (_clockListForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    foreach (ClockSetting clockSetting in _clockListForm.clockSettingCollectionViewer1.SelectedItems)
                    {
                        DataAccess.AssignClockToPerson(clockSetting, PersonCollectionViewer.Current);
                        PersonCollectionViewerUpdateRecords();
                        _isSaved = false;
                        SaveButton.Enabled = true;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                return;
            }
        }

        #endregion SelectClock

        /// <summary>
        /// Reapplies the clocks last picked in ClockListForm to every person selected in the first
        /// tab. For example, if clocks A and B were picked and persons P and Q are selected, Q also
        /// gets whichever of A and B it lacks. This step is skipped after a deletion.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            List<ClockSetting> clocks = new List<ClockSetting>();
            if(_clockListForm!=null)
            {
                clocks = _clockListForm.clockSettingCollectionViewer1.SelectedItems;
            }
            foreach (Person person in PersonCollectionViewer.SelectedItems)
            {
                foreach (ClockSetting clock in clocks)
                {
                    if(!person.ClockSettings.Contains(clock) && !_isDeleted)
                    {

                        DataAccess.AssignClockToPerson(clock, person);
                    }
                }
            }      
            // A failed save returns here, leaving _isSaved, _isDeleted and _clockListForm
            // unchanged so the work stays pending.
            if (!SaveChanges()) return;
            _isSaved = true;
            _isDeleted = false;
            _clockListForm = null;
            SaveButton.Enabled = false;
            RefreshData();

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
                // GetBaseException shows the innermost exception's message instead of the message
                // of a wrapping exception.
                BRIRARIAMessageBoxOk.Show(ex.GetBaseException().Message, MainResource.Alert, MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Binds a fresh list of the current person's clocks. With no current person the grid keeps
        /// whatever it showed before.
        /// </summary>
        private void PersonCollectionViewerUpdateRecords()
        {
            if (PersonCollectionViewer.Current != null)
            {
                PersonClocksCollectionViewer.DataSource =PersonCollectionViewer.Current.ClockSettings.ToList();
                PersonClocksCollectionViewer.Refresh();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// After a confirmation, removes every selected clock from the current person. _isDeleted
        /// is set to true so the next SaveButton_Click does not put those links back.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if (PersonClocksCollectionViewer.SelectedItems.Count >= 1)
            {
                if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    foreach (ClockSetting clock in PersonClocksCollectionViewer.SelectedItems)
                    {
                        DataAccess.RemoveAssignedClock(clock, PersonCollectionViewer.Current);
                    }
                    PersonClocksCollectionViewer.Refresh();
                    PersonCollectionViewerUpdateRecords();
                    SaveButton.Enabled = true;
                    _isSaved = false;
                    _isDeleted = true;
                }
            }
        }

        /// <summary>
        /// The picked persons are matched by Perno against this form's context, and that instance
        /// is the one linked. Adding it to Current.People as well makes the rebuilt person grid
        /// show it at once.
        /// </summary>
        private void SelectPersonButton_Click(object sender, EventArgs e)
        {
            ArrayList persons = new ArrayList();
            List<Person> people = new List<Person>();
            people.AddRange(fingerInternalModel.People);
            PersonListForm PersonListForm = new PersonListForm();
            if (PersonListForm.ShowDialog() == DialogResult.OK)
            {

                foreach (Person person in PersonListForm.personCollectionViewer1.SelectedItems)
                {
                    _person = person;
                    try
                    {
                        if (!person.ClockSettings.Contains(ClockCollectionViewer.Current))
                        {
                            var newPerson = fingerInternalModel.People.Where(q => q.Perno == _person.Perno).FirstOrDefault();
                            if(newPerson != null)
                            {
                                DataAccess.AssignClockToPerson(ClockCollectionViewer.Current, newPerson);
                                ClockCollectionViewer.Current.People.Add(newPerson);
                                ClockCollectionViewerUpdateRecords();
                            }
                        }
                        else
                        {
                            persons.Add(person);
                        }
                        SaveButton.Enabled = true;
                        _isSaved = false;
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Rebinds the second tab's person grid to a snapshot of the current clock's People.
        /// Nothing changes when no clock is current.
        /// </summary>
        private void ClockCollectionViewerUpdateRecords()
        {
            if (ClockCollectionViewer.Current != null)
            {
                ClockPersonsCollectionViewer.DataSource = ClockCollectionViewer.Current.People.ToList();
                ClockPersonsCollectionViewer.Refresh();
            }
        }

        /// <summary>
        /// Each selected person is unlinked through DataAccess and also removed from
        /// Current.People, so the rebuilt grid matches. This handler does not set _isDeleted.
        /// </summary>
        private void DeletePersonButton_Click(object sender, EventArgs e)
        {
            if (ClockCollectionViewer.SelectedItems.Count >= 1)
            {
                if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert,MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    foreach (Person person in ClockPersonsCollectionViewer.SelectedItems)
                    {
                        DataAccess.RemoveAssignedClock(ClockCollectionViewer.Current, person);
                        ClockCollectionViewer.Current.People.Remove(person);
                    }

                    ClockPersonsCollectionViewer.Refresh();
                    _isSaved = false;
                    SaveButton.Enabled = true;
                    ClockCollectionViewerUpdateRecords();
                }
            }
        }

        private void CancelmButton_Click(object sender, EventArgs e)
        {
            SaveOnClosing();
        }

        /// <summary>
        /// The flag is raised first so the Close calls below skip the prompt in FormClosing.
        /// Choosing Cancel lowers it again, so a later close from the title bar still asks.
        /// </summary>
        private void SaveOnClosing()
        {
            _isClickOnCancel = true;
            if (!_isSaved || SaveButton.Enabled)
            {
                DialogResult save = BRIRARIAMessageBoxYesNoCancel.Show(MainResource.DoYouWantSaveChanges, MainResource.Alert, MessageBoxButtons.YesNoCancel);

                if (save==DialogResult.Cancel)
                {
                    _isClickOnCancel = false;
                    return;
                }
                else if (save == DialogResult.Yes)
                {
                    SaveChanges();
                    BRIRARIAMessageBoxOk.Show(MainResource.EndOfOperationYouCanCloseWindow, string.Empty, MessageBoxButtons.OK);
                    this.Close();
                }
                else if (save == DialogResult.No)
                {
                    this.Close();
                }
            }
            else if (!_isSaved || !SaveButton.Enabled)
            {
                this.Close();
            }

            return;
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
                ClockPersonsCollectionViewer.SelectAll();
        }

        /// <summary>
        /// Selects every row of the second tab's person grid, ready for DeletePersonButton_Click.
        /// </summary>
        private void SelectAllButton2_Click(object sender, EventArgs e)
        {
                ClockPersonsCollectionViewer.SelectAll();
        }




    }
}
