/*
 * Edits the many-to-many links between persons and clock devices, all held in one shared data
 * context, from two directions. The first tab picks a person and lists its clocks; the second
 * picks a clock and lists its persons. Selection changes and tab switches rebuild each right-hand
 * list from the current item's in-memory navigation collection. Add and remove buttons change
 * links through DataAccess and mark the form unsaved, and nothing is written until SaveChanges
 * calls DataAccess.Update. FormClosing disposes the context after any final save prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DeviceManagement.Classes;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using DataAccess = BRIRARIA.FingerDataAccess.Other.DataAccess;
using BRIRARIA.FingerDataAccess.Other;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.Information.Controls;
using BRIRARIA.Information.Controls.Classes;
using Enums = BRIRARIA.Information.Controls.Classes.Enums.eSearchPerson;
using DeviceManagement.MessageBoxes;
using DeviceManagement;
using DeviceManagement.Tools;
using Microsoft.Win32;

namespace DeviceManagement
{
	public partial class FrmAssignClockToPerson : Form
	{
		/// <summary>
		/// Kept after the clock dialog closes so SaveButton_Click can read the selection left in
		/// it; set back to null after a successful save.
		/// </summary>
		ClockListForm _clockListForm;
		/// <summary>
		/// Set for each person picked in SelectPersonButton_Click and used only for the Perno
		/// lookup there.
		/// </summary>
		Person _person;
		/// <summary>
		/// Set to false by every add or remove; FormClosing and SaveOnClosing read it to decide
		/// whether to ask about saving.
		/// </summary>
		bool _isSaved;
		/// <summary>
		/// Set by either delete button; while it is true, SaveButton_Click adds no links from the
		/// clock dialog selection.
		/// </summary>
		private bool _isDeleted;
		/// <summary>
		/// Set by the cancel path before it calls Close, so FormClosing does not ask the save
		/// question a second time.
		/// </summary>
		private bool _isClickOnCancel;
		/// <summary>
		/// The one context shared by this form, the clock dialog and every DataAccess call; all
		/// links changed through its entities are saved together by DataAccess.Update.
		/// </summary>
		private FingFaceContext fingerInternalModel;

		public FrmAssignClockToPerson()
		{
            fingerInternalModel = ConnectionClass.CreateDataModel();
            
            
            
            // The context is created first because SetModel and RefreshData below need both the
            // context and the controls.
            InitializeComponent();
			PersonCollectionViewer.SetModel(fingerInternalModel);
			RefreshData();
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
			// The text is cleared after each mask change (Mono keeps the prompt characters in Text
			// when the mask is removed). Clearing fires TextChanged, but every search branch skips
			// empty text, so no search runs.
			if (SelectNameComboBox.SelectedIndex == (int)Enums.ByCardNumber)
			{
				// Ten digit positions; the search below trims PromptChar from Text before parsing,
				// so a partly filled mask still yields a number, e.g. 123.
				FindTextBox.Mask = "0000000000";
				FindTextBox.Text = string.Empty;
				FindTextBox.Focus();
				FindTextBox.SelectAll();
				return;
			}

			// Every mode whose index is at least ByName searches free text, so the mask is
			// removed.
			if (SelectNameComboBox.SelectedIndex >= (int)Enums.ByName)
			{
				FindTextBox.Mask = string.Empty;
				FindTextBox.Text = string.Empty;
				FindTextBox.Focus();
			}
		}

		private void FindTextBox_TextChanged(object sender, EventArgs e)
		{
			// Tab 0 searches the person list, or that person's clocks in ward-name mode. Tab 1
			// searches the clock's persons, or the clock list in ward-name mode.
			if (tabControl1.SelectedIndex == 0)
			{
				if (SelectNameComboBox.SelectedIndex == (int)Enums.ByCardNumber)
				{
					if (FindTextBox.Text.Trim(FindTextBox.PromptChar) != string.Empty)
					{
						PersonCollectionViewer.Find("CardNumber", int.Parse(FindTextBox.Text.Trim(FindTextBox.PromptChar)));
					}
				}
				else if (SelectNameComboBox.SelectedIndex == (int)Enums.ByName)
				{
					if (FindTextBox.Text != string.Empty)
					{
						PersonCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text);
					}
				}
				else if (SelectNameComboBox.SelectedIndex == (int)Enums.ByPersonel)
				{
					if (FindTextBox.Text != string.Empty)
					{
						PersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text);
					}
				}
				else if (SelectNameComboBox.SelectedIndex == (int)Enums.ByWardName)
				{
					if (FindTextBox.Text != string.Empty)
					{
						PersonClocksCollectionViewer.Find("ClockName", FindTextBox.Text);
					}
				}
			}
			else if (tabControl1.SelectedIndex == 1)
			{
				if (SelectNameComboBox.SelectedIndex == (int)Enums.ByCardNumber)
				{
					if (FindTextBox.Text.Trim(FindTextBox.PromptChar) != string.Empty)
					{
						ClockPersonsCollectionViewer.Find("CardNumber", int.Parse(FindTextBox.Text.Trim(FindTextBox.PromptChar)));
					}
				}
				else if (SelectNameComboBox.SelectedIndex == (int)Enums.ByName)
				{
					if (FindTextBox.Text != string.Empty)
					{
						ClockPersonsCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text);
					}
				}
				else if (SelectNameComboBox.SelectedIndex == (int)Enums.ByPersonel)
				{
					if (FindTextBox.Text != string.Empty)
					{
						ClockPersonsCollectionViewer.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text);
					}
				}
				else if (SelectNameComboBox.SelectedIndex == (int)Enums.ByWardName)
				{
					if (FindTextBox.Text != string.Empty)
					{
						ClockCollectionViewer.Find("ClockName", FindTextBox.Text);
					}
				}
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both detail lists are rebuilt so each tab shows links that were changed on the other
			// tab.
			ClockCollectionViewerUpdateRecords();
			PersonCollectionViewerUpdateRecords();
		}

		private void AssignClockToPersonForm_Load(object sender, EventArgs e)
		{
			PersonCollectionViewerUpdateRecords();

			// The two conditions are exact opposites, so exactly one block runs. For example, 5
			// persons and 0 clocks disables all four buttons.
			if (PersonCollectionViewer.BindingSource.Count == 0 || ClockCollectionViewer.BindingSource.Count == 0)
			{
				SelectClockButton.Enabled = false;
				DeleteClockButton.Enabled = false;
				DeletePersonButton.Enabled = false;
				SelectPersonButton.Enabled = false;
			}

			if (PersonCollectionViewer.BindingSource.Count != 0 && ClockCollectionViewer.BindingSource.Count != 0)
			{
				SelectClockButton.Enabled = true;
				DeleteClockButton.Enabled = true;
				DeletePersonButton.Enabled = true;
				SelectPersonButton.Enabled = true;
			}
		}

		private void AssignClockToPersonForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Asks only when the cancel path has not already asked, nothing is saved yet and Save
			// is still enabled; the context is disposed in every case.
			if (!_isClickOnCancel && !_isSaved && SaveButton.Enabled)
			{
				if (BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantSaveChanges, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					SaveChanges();
					_isSaved = true;
				}
			}
            if (fingerInternalModel != null)
                fingerInternalModel.Dispose(); 
		}

		private void RefreshData()
		{
			// Include loads each entity's link collection with it, so the detail lists built from
			// Current.ClockDevices and Current.Persons show links without further queries.
			PersonCollectionViewer.DataSource = fingerInternalModel.Persons.Include("ClockDevices").ToList();
			ClockCollectionViewer.DataSource = fingerInternalModel.ClockDevices.Include("Persons").ToList();
		}

		private void SelectClockButton_Click(object sender, EventArgs e)
		{
			var selectedClocks = new ArrayList();
			_clockListForm = new ClockListForm(fingerInternalModel);
			_clockListForm.clockSettingCollectionViewer1.MultiSelect = true;

			if (_clockListForm.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Each chosen clock is linked to the current person at once, and the detail
					// list is rebuilt after every link; the links stay pending until saved.
					foreach (ClockDevice selectedItem in _clockListForm.clockSettingCollectionViewer1.SelectedItems)
					{
						DataAccess.AssignClockToPerson(selectedItem, PersonCollectionViewer.Current);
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
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			// Links every clock left selected in the clock dialog to every selected person,
			// skipping links that already exist. For example, persons A and B with clocks C1 and
			// C2, where A already has C1, adds A–C2, B–C1 and B–C2.
			var clockList = new List<ClockDevice>();
		    if (_clockListForm != null)
		    {
                // clockList holds the selection left in the most recent clock dialog since the
                // last save. If none was opened since, the list stays empty and the loop adds
                // nothing.
                clockList = _clockListForm.clockSettingCollectionViewer1.SelectedItems;

            }

            #region AddedMethodToPerson
            foreach (var person in PersonCollectionViewer.SelectedItems)
			{
				foreach (var clock in clockList)
				{
					if (!person.ClockDevices.Contains(clock) && !_isDeleted)
					{
						DataAccess.AssignClockToPerson(clock, person);
					}
				}
			}
			#endregion

			// Save first, then reset the flags and reload both lists from the context. A refused
			// save leaves them as they are.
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
				// DataAccess.Update writes every pending change tracked by the shared context, not
				// only the links from this click.
				DataAccess.Update(fingerInternalModel);
				return true;
			}
			catch (Exception ex)
			{
				// GetBaseException gives the innermost exception's message, which is the one
				// shown.
				BRIRARIAMessageBoxOk.Show(ex.GetBaseException().Message, MainResource.Alert, MessageBoxButtons.OK);
				return false;
			}
		}

		private void PersonCollectionViewerUpdateRecords()
		{
			// With no current person the previous clock list stays. ToList takes a copy, so later
			// changes to the collection appear only after this runs again.
			if (PersonCollectionViewer.Current != null)
			{
				PersonClocksCollectionViewer.DataSource = PersonCollectionViewer.Current.ClockDevices.ToList(); // personal clocks
				PersonClocksCollectionViewer.Refresh();
			}
		}

		private void DeleteButton_Click(object sender, EventArgs e)
		{
			// Works only when at least one clock is selected; each one is unlinked from the
			// current person, and _isDeleted then blocks the dialog-based adds in
			// SaveButton_Click.
			if (PersonClocksCollectionViewer.SelectedItems.Count >= 1)
			{
				if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					foreach (ClockDevice clockDevice in PersonClocksCollectionViewer.SelectedItems)
					{
						DataAccess.RemoveAssignedClock(clockDevice, PersonCollectionViewer.Current);
					}

					PersonClocksCollectionViewer.Refresh();
					PersonCollectionViewerUpdateRecords();
					SaveButton.Enabled = true;
					_isSaved = false;
					_isDeleted = true;
				}
			}
		}

		private void SelectPersonButton_Click(object sender, EventArgs e)
		{
			var selectedPerson = new ArrayList();
			var models = new List<Person>();
			models.AddRange(fingerInternalModel.Persons);
		    FrmPersonList _personListForm = new FrmPersonList();
			if (_personListForm.ShowDialog() == DialogResult.OK)
			{
				// Persons already linked to the current clock are collected in selectedPerson and
				// are not added again.
				foreach (Person person in _personListForm.personCollectionViewer1.SelectedItems)
				{
					_person = person;

					try
					{
						if (!person.ClockDevices.Contains(ClockCollectionViewer.Current))
						{
							// The dialog's Person is not linked directly. The same Perno is looked
							// up in this form's context so that the link joins entities which that
							// context tracks.
							Person findPerson = fingerInternalModel.Persons.Where(q => q.Perno == _person.Perno).FirstOrDefault();
							if (findPerson != null)
							{
								DataAccess.AssignClockToPerson(ClockCollectionViewer.Current, findPerson);
								// Adding to the in-memory collection lets the person list below
								// show the new link before saving, unless EF has already put it there.
								if (!ClockCollectionViewer.Current.Persons.Contains(findPerson))
									ClockCollectionViewer.Current.Persons.Add(findPerson);
								ClockCollectionViewerUpdateRecords();
							}
						}
						else
						{
							selectedPerson.Add(person);
						}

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
			if (ClockCollectionViewer.Current != null)
			{
				// Mirrors PersonCollectionViewerUpdateRecords for the second tab, copying the
				// current clock's persons.
				ClockPersonsCollectionViewer.DataSource = ClockCollectionViewer.Current.Persons.ToList();
				ClockPersonsCollectionViewer.Refresh();
			}
		}

		private void DeletePersonButton_Click(object sender, EventArgs e)
		{
			if (ClockCollectionViewer.SelectedItems.Count >= 1)
			{
				if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					foreach (Person person in ClockPersonsCollectionViewer.SelectedItems)
					{
						// The person is also removed from the in-memory Persons collection so the
						// list rebuilt at the end leaves them out.
						DataAccess.RemoveAssignedClock(ClockCollectionViewer.Current, person);
						ClockCollectionViewer.Current.Persons.Remove(person);
					}

					ClockPersonsCollectionViewer.Refresh();
					_isSaved = false;
					_isDeleted = true;
					SaveButton.Enabled = true;
					ClockCollectionViewerUpdateRecords();
				}
			}
		}

        private void CancelmButton_Click(object sender, EventArgs e)
        {
            SaveOnClosing();
        }

        private void SaveOnClosing()
        {
            // Set before any Close call so FormClosing skips its own prompt. Yes saves, shows a
            // message and closes; No closes without saving; Cancel clears the flag and keeps the
            // form open.
            _isClickOnCancel = true;
            if (!_isSaved || SaveButton.Enabled)
            {
                DialogResult result = BRIRARIAMessageBoxYesNoCancel.Show(MainResource.DoYouWantSaveChanges, MainResource.Alert, MessageBoxButtons.YesNoCancel);

                switch (result)
                {
                    case DialogResult.Cancel:
                        _isClickOnCancel = false;
                        return;
                    case DialogResult.Yes:
                        SaveChanges();
                        BRIRARIAMessageBoxOk.Show(MainResource.EndOfOperationYouCanCloseWindow, string.Empty, MessageBoxButtons.OK);
                        Close();
                        return;
                }

                if (result == DialogResult.No)
                {
                    Close();
                }
            }
            else
                if (!_isSaved || !SaveButton.Enabled)
                {
                    Close();
                }
        }



		private void SelectAllButton_Click(object sender, EventArgs e)
		{
			// Selects every clock of the current person, e.g. before removing them all with the
			// delete button.
			PersonClocksCollectionViewer.SelectAll();
		}

        private void SelectAllButton2_Click(object sender, EventArgs e)
        {
            // Selects every person linked to the current clock, e.g. before removing them all.
            ClockPersonsCollectionViewer.SelectAll();
        }

        
    }
}
