/*
 * Links clocks and persons in both directions, working on one data context that the constructor
 * creates and the closing handler disposes. The first tab pairs a person grid with that person's
 * clocks, and the second pairs a clock grid with that clock's people. Each selection change
 * rebinds the detail grid to the selected entity's navigation collection. Adds and removes change
 * those collections in memory, through DataAccess calls or direct edits, and nothing is written
 * until SaveChanges calls DataAccess.Update. The flags _isSaved, _isDeleted and _isClickOnCancel
 * tie together the Save button, the Cancel prompt and the closing prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BRIRARIA.FingerprintManagement.Controls;
using Person = BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel.Person;

namespace FingerPrint.Tabs
{
    /// <summary>
    /// This control assigns a clock to a person or vice versa.
    /// </summary>
    public partial class AssignClockToPerson : UserControl
    {
        //---------------------------------------------------------------------
        //-----------------------------MEMBERS---------------------------------
        //---------------------------------------------------------------------
        private ClockListForm _clockListForm;
        /// <summary>
        /// Holds the person the SelectPersonButton_Click loop is currently handling, and its lookup
        /// lambda reads it.
        /// </summary>
        private Person _person;
        /// <summary>
        /// False while in-memory assignment changes have not been written. It is set true only by a
        /// successful Save, or by the closing-prompt path.
        /// </summary>
        private bool _isSaved;
        /// <summary>
        /// Set by either remove button and cleared by a successful Save. While it is true,
        /// SaveButton_Click adds no clocks to the selected persons.
        /// </summary>
        private bool _isDeleted;
        /// <summary>
        /// True once SaveOnClosing has asked the user, so the closing handler does not ask a second
        /// time.
        /// </summary>
        private bool _isClickOnCancel;
        /// <summary>
        /// Shared context for every grid, dialog binding and DataAccess call here, so all entities
        /// and changes belong to one unit of work.
        /// </summary>
        private FingerPrintCodeFirstContext fingerInternalModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="AssignClockToPerson"/> class.
        /// </summary>
        public AssignClockToPerson()
        {
            // The context must exist before the viewers are bound. The bindings come after
            // InitializeComponent because it creates the viewers and sets each DataSource to null.
            fingerInternalModel = Classes.ConnectionClass.CreateDataModel();
            InitializeComponent();
            PersonCollectionViewer.SetModel(fingerInternalModel);
            // Include eager-loads ClockSettings and People, the navigation collections that the
            // detail grids bind to directly.
            PersonCollectionViewer.DataSource =
                fingerInternalModel.People.Include("ClockSettings");
            ClockCollectionViewer.DataSource =
                fingerInternalModel.ClockSettings.Include("People");
        }


        //----------------------------------------------------------------------
        //---------------------EVENTS---------------------------------------
        //----------------------------------------------------------------------
        
        private void PersonCollectionViewer_SelectionChanged(object sender, EventArgs e)
        {
            // Rebinds the first tab's clock grid to the newly current person.
            PersonCollectionViewerUpdateRecords();
        }

        private void ClockCollectionViewer_SelectionChanged(object sender, EventArgs e)
        {
            // Rebinds the second tab's person grid to the newly current clock.
            ClockCollectionViewerUpdateRecords();
        }

        //-------------------------------------------------
        //---------------SELECT TAB------------------------
        //-------------------------------------------------
        private void SelectNameComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, but the empty-text checks there skip the
            // search.
            FindTextBox.Text = string.Empty;
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                // Index 0 is the perno search in FindTextBox_TextChanged, so the mask allows only
                // ten digit places.
                FindTextBox.Mask = "0000000000";
                FindTextBox.Focus();
                FindTextBox.SelectAll();
            }
            else if (SelectNameComboBox.SelectedIndex >= 1)
            {
                // The other indices search name columns, so the mask is removed to allow free
                // text.
                FindTextBox.Mask = string.Empty;
                FindTextBox.Focus();
            }
        }

        private void FindTextBox_TextChanged(object sender, EventArgs e)
        {
            // The tab picks the grids and the combo index picks the column. Indices 0 to 2 search
            // the tab's person grid, and index 3 searches the tab's clock grid by name. For
            // example, tab 1 with index 1 and text "Sm" calls Find on ClockPersonsCollectionViewer
            // with the lastName column.
            if (tabControl1.SelectedIndex == 0)
            {
                if (SelectNameComboBox.SelectedIndex == 0)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn",
                                                    FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 1)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonCollectionViewer.Find("lastNameDataGridViewTextBoxColumn",
                                                    FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 2)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonCollectionViewer.Find("firstNameDataGridViewTextBoxColumn",
                                                    FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 3)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        PersonClocksCollectionViewer.Find("nameDataGridViewTextBoxColumn",
                                                          FindTextBox.Text);
                    }
                }
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                if (SelectNameComboBox.SelectedIndex == 0)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockPersonsCollectionViewer.Find("pernoDataGridViewTextBoxColumn",
                                                          FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 1)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockPersonsCollectionViewer.Find("lastNameDataGridViewTextBoxColumn",
                                                          FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 2)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockPersonsCollectionViewer.Find("firstNameDataGridViewTextBoxColumn",
                                                          FindTextBox.Text);
                    }
                }
                else if (SelectNameComboBox.SelectedIndex == 3)
                {
                    if (FindTextBox.Text != string.Empty)
                    {
                        ClockCollectionViewer.Find("nameDataGridViewTextBoxColumn",
                                                   FindTextBox.Text);
                    }
                }
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both detail grids are rebound, because each one only rebinds when its master grid
            // has a current item.
            ClockCollectionViewerUpdateRecords();
            PersonCollectionViewerUpdateRecords();
        }

        private void AssignClockToPersonForm_Load(object sender, EventArgs e)
        {
            PersonCollectionViewerUpdateRecords();
            // An assignment needs at least one person and one clock. If either list is empty, the
            // add and remove buttons on both tabs are disabled. The select-all buttons are not
            // changed.
            if (PersonCollectionViewer.BindingSource.Count == 0 ||
                ClockCollectionViewer.BindingSource.Count == 0)
            {
                SelectClockButton.Enabled = false;
                DeleteClockButton.Enabled = false;
                DeletePersonButton.Enabled = false;
                SelectPersonButton.Enabled = false;
            }
            else if (PersonCollectionViewer.BindingSource.Count != 0 &&
                       ClockCollectionViewer.BindingSource.Count != 0)
            {
                SelectClockButton.Enabled = true;
                DeleteClockButton.Enabled = true;
                DeletePersonButton.Enabled = true;
                SelectPersonButton.Enabled = true;
            }
        }

        private void AssignClockToPersonForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks only if Cancel has not already prompted and nothing is saved. The Save button
            // must also be enabled, which marks pending edits.
            if (!_isClickOnCancel && !_isSaved)
                if(SaveButton.Enabled && BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantSaveChanges, MainResource.Alert, MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    SaveChanges();
                    _isSaved = true;
                }
            // The context is disposed after the optional save, because SaveChanges still needs it.
            if (null != fingerInternalModel)
            {
                fingerInternalModel.Dispose();
            }
        }

        //----------------------------------------------------------------
        //--------------------1st TAB------------------------------------
        //----------------------------------------------------------------
        private void SelectClockButton_Click(object sender, EventArgs e)
        {
            ArrayList arrayListClock = new ArrayList();
            // The dialog gets this control's context, so its selected ClockSetting entities are
            // tracked by the same context. The form is kept so SaveButton_Click can reuse its
            // selection.
            _clockListForm = new ClockListForm(fingerInternalModel);
            _clockListForm.clockSettingCollectionViewer1.MultiSelect = true;
            if (_clockListForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    foreach (ClockSetting o in _clockListForm.clockSettingCollectionViewer1.SelectedItems)
                    {
                        // Each chosen clock is added to the current person in memory only. The
                        // database changes when Save succeeds.
                        DataAccess.AssignClockToPerson(o, PersonCollectionViewer.Current);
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

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // If no clock dialog has been shown since the last save, the list stays empty and the
            // loop below adds nothing.
            List<ClockSetting> clocks = new List<ClockSetting>();
            if (null != _clockListForm)
            {
                clocks = _clockListForm.clockSettingCollectionViewer1.SelectedItems;
            }

            // Applies the dialog's clocks to every selected person, not just the current one. For
            // example, with persons A (current) and B selected and clocks X and Y picked, A
            // already has X and Y, so only B gains them here.
            foreach (Person pe in PersonCollectionViewer.SelectedItems)
            {
                foreach (ClockSetting c in clocks)
                {
                    // Without the _isDeleted check, a clock that was picked and then removed from
                    // a person would be added back here, because Contains would be false again.
                    if (!pe.ClockSettings.Contains(c) && !_isDeleted)
                    {
                        DataAccess.AssignClockToPerson(c, pe);
                    }
                }
            }

            // On failure the flags, the kept dialog and the enabled Save button stay as they are,
            // so the user can retry.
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
                // Writes every change the shared context tracks, from both tabs.
                DataAccess.Update(fingerInternalModel);
                return true;
            }
            catch (Exception ex)
            {
                // GetBaseException shows the innermost exception's message instead of the outer
                // wrapper's.
                BRIRARIAMessageBoxOk.Show(ex.GetBaseException().Message, MainResource.Alert, MessageBoxButtons.OK);
                return false;
            }
        }

        private new void PersonCollectionViewerUpdateRecords()
        {
            // With no current person, the clock grid keeps its previous binding.
            if (null != PersonCollectionViewer.Current)
            {
                // The grid shows the live navigation collection, so later DataAccess edits to this
                // person appear after a Refresh without rebinding.
                PersonClocksCollectionViewer.DataSource =
                    PersonCollectionViewer.Current.ClockSettings;
                PersonClocksCollectionViewer.Refresh();
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // With no clocks selected in the person's clock grid, nothing happens and no prompt is
            // shown.
            if (PersonClocksCollectionViewer.SelectedItems.Count >= 1)
            {
                if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert,
                                         MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    foreach (ClockSetting c in PersonClocksCollectionViewer.SelectedItems)
                    {
                        DataAccess.RemoveAssignedClock(c,PersonCollectionViewer.Current);
                    }
                    
                    PersonClocksCollectionViewer.Refresh();
                    SaveButton.Enabled = true;
                    _isSaved = false;
                    // Makes the next Save skip its bulk assignment, so the removals are not
                    // undone.
                    _isDeleted = true;
                }
                else
                {
                    return;
                }
            }
        }

        //---------------------------------------------------------------------
        //---------------------2nd TAB-----------------------------------------
        //---------------------------------------------------------------------
        private void SelectPersonButton_Click(object sender, EventArgs e)
        {
            ArrayList arrayListPerson = new ArrayList();
            List<Person> persons = new List<Person>();
            // PersonListForm is built without this context. That is why the lookup below finds the
            // matching entity by Perno in fingerInternalModel.
            persons.AddRange(fingerInternalModel.People);
            PersonListForm form = new PersonListForm();
            if (form.ShowDialog() == DialogResult.OK)
            {
                foreach (Person v in form.personCollectionViewer1.SelectedItems)
                {
                    _person = v;
                    try
                    {
                        // Contains checks the dialog's Person object, but the clock is added to
                        // the matching entity in this context, which Save writes. If no Perno
                        // matches, nothing is added. Save is enabled even when the person already
                        // had the clock.
                        if (!v.ClockSettings.Contains(ClockCollectionViewer.Current))
                        {
                            Person pers =
                                fingerInternalModel.People.Where(q => q.Perno == _person.Perno).FirstOrDefault();
                            if (null != pers)
                            {
                                pers.ClockSettings.Add(ClockCollectionViewer.Current);
                            }
                        }
                        else
                        {
                            arrayListPerson.Add(v);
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

        private new void ClockCollectionViewerUpdateRecords()
        {
            // With no current clock, the person grid keeps its previous binding.
            if (null != ClockCollectionViewer.Current)
            {
                // Bound to the clock's live People collection, so later removals show after a
                // Refresh.
                ClockPersonsCollectionViewer.DataSource =
                    ClockCollectionViewer.Current.People;
                ClockPersonsCollectionViewer.Refresh();
            }
        }

        private void DeletePersonButton_Click(object sender, EventArgs e)
        {
            // Goes ahead when the clock grid has a selection. It removes the persons selected in
            // ClockPersonsCollectionViewer, so with none selected the prompt still appears but
            // nothing is removed.
            if (ClockCollectionViewer.SelectedItems.Count >= 1)
            {
                if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert,
                                         MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    foreach (Person p in ClockPersonsCollectionViewer.SelectedItems)
                    {
                        DataAccess.RemoveAssignedClock(ClockCollectionViewer.Current,p);
                    }
                    
                    ClockPersonsCollectionViewer.Refresh();
                    _isSaved = false;
                    _isDeleted = true;
                    SaveButton.Enabled = true;
                }
                else
                {
                    return;
                }
            }
        }

        private void CancelmButton_Click(object sender, EventArgs e)
        {
            SaveOnClosing();
        }

             private void SaveOnClosing()
        {
            // Set first so the closing handler will not prompt again. Choosing Cancel resets it,
            // so closing prompts once more. Choosing No leaves it set, so the changes are neither
            // saved nor asked about on close.
            _isClickOnCancel = true;
            if (!_isSaved || SaveButton.Enabled)
            {
                // Prompts only while something is unsaved or the Save button is enabled.
                switch (BRIRARIAMessageBoxYesNoCancel.Show(MainResource.DoYouWantSaveChanges, MainResource.Alert,
                                                   MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Cancel:
                        _isClickOnCancel = false;
                        break;
                    case DialogResult.Yes:
                        SaveChanges();
                        BRIRARIAMessageBoxOk.Show(MainResource.EndOfOperationYouCanCloseWindow, "",
                                            MessageBoxButtons.OK);
                        break;
                }
            }
        }
        //----------------------------------------------------
        //----------------BUTTONS FOR SELECTION---------------
        //----------------------------------------------------
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            // Both select-all handlers select every row of ClockPersonsCollectionViewer, the
            // current clock's person grid on the second tab.
            ClockPersonsCollectionViewer.SelectAll();
        }

        private void SelectAllButton2_Click(object sender, EventArgs e)
        {
            ClockPersonsCollectionViewer.SelectAll();
        }
    }
}
