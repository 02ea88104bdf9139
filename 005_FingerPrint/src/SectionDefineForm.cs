/*
 * Maintains Section records: one data context, created on load, feeds the viewer's list, and the
 * editor shows either the viewer's current section or a new one. The _isNewSection flag decides
 * what Save does: insert through CreateSection, or just save the context's tracked changes. Add
 * New sets the flag, while a selection change or a successful insert clears it. Delete removes the
 * selected sections from both the context and the viewer, and refuses when any of them has people.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FingerPrint.Classes;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;

namespace FingerPrint
{
    public partial class SectionDefineForm : Form
    {
        /// <summary>
        /// Created in the Load handler and reused by every handler, so sections shown in the viewer
        /// stay tracked and later SaveChanges calls write edits made to them.
        /// </summary>
        private FingerPrintCodeFirstContext _fingerInternalModel;
        public SectionDefineForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True means the next Save inserts the editor's section; it starts true, so a Save before
        /// any selection or Add New also takes the insert path.
        /// </summary>
        private bool _isNewSection = true;

        void SectionDefineFormLoad(object sender, EventArgs e)
        {
            _fingerInternalModel = ConnectionClass.CreateDataModel();
            // People is loaded with each section so the delete handler's People check sees each
            // section's people.
            sectionCollectionViewer1.DaraSource = _fingerInternalModel.Section.Include("People").ToList();
        }

        void SaveButtonClick(object sender, EventArgs e)
        {
            if (_isNewSection)
            {
                CreateSection();
                // CreateSection clears the flag only after a successful insert, so a flag still
                // true here means validation failed and its message was already shown.
                if (_isNewSection)
                {
                    return;
                }
            }
            // This persists edits made to existing tracked sections.
            _fingerInternalModel.SaveChanges();
            sectionCollectionViewer1.Refresh();
            sectionInformationEditor1.ReadOnlySection = true;
            sectionInformationEditor1.Value = sectionCollectionViewer1.Current;
        }

        void AddNewButtonClick(object sender, EventArgs e)
        {
            _isNewSection = true;
            sectionInformationEditor1.Value = new Section();
            sectionInformationEditor1.ReadOnlySection = false;
        }

        private void CreateSection()
        {
            // Trim makes a name of only spaces count as empty, so "   " is rejected here.
            if (String.IsNullOrEmpty(sectionInformationEditor1.Value.SectionName.Trim()))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.SectionNameIsEmpty, MainResource.Alert,
                    MessageBoxButtons.OK);

                return;
            }


            if (DataAccess.IsDuplicateSection(_fingerInternalModel, sectionInformationEditor1.Value))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.DuplicateSection, MainResource.Alert,
                   MessageBoxButtons.OK);

                return;
            }

            // Adding to both the context and the viewer keeps the list in step with what
            // SaveChanges writes.
            _fingerInternalModel.Section.Add(sectionInformationEditor1.Value);
            sectionCollectionViewer1.Add(sectionInformationEditor1.Value);
            _fingerInternalModel.SaveChanges();
            sectionCollectionViewer1.Refresh();


            _isNewSection = false;

        }

        private void SectionCollectionViewer1SelectionChanged(object sender, EventArgs e)
        {
            _isNewSection = false;
            // Several selected sections can't be edited at once: Save and Add New are disabled and
            // the editor is emptied until a single selection returns.
            if (sectionCollectionViewer1.SelectedItems.Count > 1)
            {
                SaveButton.Enabled = false;
                AddNewButton.Enabled = false;
                sectionInformationEditor1.Value = null;
                return;
            }
            // With no current item and at most one selected, the buttons and editor keep their
            // previous state.
            if (sectionCollectionViewer1.Current != null)
            {

                AddNewButton.Enabled = true;

                SaveButton.Enabled = true;
                sectionInformationEditor1.Value = sectionCollectionViewer1.Current;
                sectionInformationEditor1.ReadOnlySection = true;
            }
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (BRIRARIAMessageBoxYesNo.Show(MainResource.AreYouSureToDeleteRecord, MainResource.Alert,
                    MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {

                    if (sectionCollectionViewer1.Current != null)
                    {
                        // One selected section with people blocks the whole delete, so with three
                        // selected and one in use, nothing is removed.
                        if (sectionCollectionViewer1.SelectedItems.Any(s => s.People != null
                                                                            && s.People.Count > 0))
                        {
                            BRIRARIAMessageBoxOk.Show(MainResource.InvalidSectionRemove,
                                MainResource.Alert,
                                MessageBoxButtons.OK);

                            return;
                        }

                        // Refresh stays off while items are removed and is turned back on after
                        // saving, and in the catch block too, so a failure does not leave the
                        // viewer frozen.
                        sectionCollectionViewer1.DisableRefresh();
                        foreach (Section item in sectionCollectionViewer1.SelectedItems)
                        {
                            _fingerInternalModel.Section.Remove(item);
                            sectionInformationEditor1.Value = sectionCollectionViewer1.Current;
                        }
                    }

                    // This runs even when Current is null, since it sits outside the check above.
                    sectionCollectionViewer1.RemoveSelectedItems();
                    _fingerInternalModel.SaveChanges();
                    sectionCollectionViewer1.EnableRefresh();
                }
            }
            catch (Exception ex)
            {
                sectionCollectionViewer1.EnableRefresh();
                BRIRARIAMessageBoxOk.Show(ex.Message, MainResource.Alert,
                    MessageBoxButtons.OK);
            }
        }

        private void sectionCollectionViewer1_Load(object sender, EventArgs e)
        {

        }

        private void CancelmButton_Click(object sender, EventArgs e)
        {
            // Closing does not call SaveChanges, so unsaved edits in the editor are not written.
            Close();
        }

    }
}
