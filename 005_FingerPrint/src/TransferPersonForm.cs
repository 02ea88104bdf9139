/*
 * Imports persons from an external source into the local fingerprint database. The user first
 * picks a source in SelectTasSystemForm, and its flags decide which grid is shown and how it is
 * filled: a list from AccessToWinKart, a SOAP service call, a MySQL query, or an Access table.
 * Download copies the selected grid rows into FingerprintPersonCollectionViewer and adds them to
 * the one context opened in the constructor, after checking for duplicates and conflicts; some
 * existing records only get their names updated. Nothing reaches the database until Save calls
 * SaveChanges, and the context is disposed when the form raises Leave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.Common;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BRIRARIA.Information.Controls;
using FingerPrint.EtsGeneralDataProviderServiceSoapClient;
using FingerPrint.MatcherEngine.Common;
using FingerPrint.Tools;
using Expression = System.Linq.Expressions.Expression;
using FingerPrint.Properties;

namespace FingerPrint
{
    /// <summary>
    /// The Form for transfer person from another system
    /// </summary>
    public partial class TransferPersonForm : Form
    {
        #region Data Members
        /// <summary>
        /// The select tas system form
        /// </summary>
        SelectTasSystemForm _selectTasSystemForm;

        /// <summary>
        /// interval databse
        /// </summary>
        private readonly FingerPrintCodeFirstContext _fingerInternalModel;

        /// <summary>
        /// The accesswinkart
        /// </summary>
        private AccessToWinKart _accesswinkart;

        /// <summary>
        /// کل بخشها 
        /// </summary>
        public List<Section> _sectionList;

        /// <summary>
        /// Gets or sets the winkart personal.
        /// </summary>
        /// <value>The winkart personal.</value>
        public List<Person> WinkartData { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferPersonForm"/> class.
        /// </summary>
        public TransferPersonForm()
        {
            // InitializeComponent must run first because the next line assigns to the viewer's
            // DataSource, and the viewer only exists once the designer code has built it.
            InitializeComponent();
            // This context lives as long as the form. Every person added or updated during
            // downloads is tracked here until SavePersonsButtonClick calls SaveChanges.
            _fingerInternalModel = FingerPrint.Classes.ConnectionClass.CreateDataModel();
            // Loads every stored person together with its FingerPrints and ClockSettings. From
            // then on the viewer's BindingSource holds both the stored persons and those added in
            // this session, and the duplicate checks in the Get*Persons methods rely on that.
            FingerprintPersonCollectionViewer.DataSource = _fingerInternalModel.People.Include(x => x.FingerPrints).Include(x => x.ClockSettings).ToList();
            // A snapshot of the sections at construction time. Sections that AddSection or
            // GetEtsPersons create later are added to the context but never to this list.
            _sectionList = _fingerInternalModel.Section.ToList();
        }
        #endregion

        #region Eventhandling

        /// <summary>
        /// Handles the Click event of the SelectAllButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void SelectAllButtonClick(object sender, EventArgs e)
        {
            // The Winkart grid selects all its rows whether or not it is visible. The other two
            // grids select only when shown, so hidden ones keep their selection.
            WinkartDataGridView.SelectAll();
            if (WinTasDataGridView.Visible) WinTasDataGridView.SelectAll();
            if (etsDgv.Visible) etsDgv.SelectAll();
        }

        /// <summary>
        /// Handles the Click event of the DownloadButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void DownloadButtonClick(object sender, EventArgs e)
        {
            // These three lists gather report lines shaped like "perno : first-last". The chosen
            // Get*Persons method fills them and shows them as alerts before returning.
            var duplicatePersons = new ArrayList();
            var nullCardNumber = new ArrayList();
            var conflictedCardNumberAndPernoPersons = new ArrayList();
            try
            {
                // _selectTasSystemForm is created only by SelectTasSystemButtonClick. If Download
                // runs before a source was chosen, the null access throws and the catch below
                // shows it. Winkart is checked first, then Ets, and any other choice counts as the
                // Wintas path.
                if (_selectTasSystemForm.IsWinkart)
                {
                    GetWinkartPersons(duplicatePersons, nullCardNumber, conflictedCardNumberAndPernoPersons);
                }
                else if (_selectTasSystemForm.IsEts)
                {
                    GetEtsPersons(duplicatePersons, nullCardNumber);
                }
                else
                {
                    GetWintasPersons(duplicatePersons, nullCardNumber);
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes an import method, such as a SingleOrDefault that
                // finds several persons with one Perno, stops the rest of that batch. The rows
                // already added stay in the viewer and the context.
                MessageBox.Show(ex.ToString());
            }

            // This runs even after an error, so the Save, select-all and search controls always
            // match whether the viewer holds any row. For example, an empty database plus a failed
            // import leaves all three disabled.
            if (FingerprintPersonCollectionViewer.BindingSource.Count == 0)
            {
                SavePersonsButton.Enabled = false;
                FingSelectAllButton.Enabled = false;
                FingerFindPersonTableLayoutPanel.Enabled = false;
            }
            else
            {
                SavePersonsButton.Enabled = true;
                FingSelectAllButton.Enabled = true;
                FingerFindPersonTableLayoutPanel.Enabled = true;
            }
        }

        /// <summary>
        /// Adds the section.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <returns></returns>
        private Section AddSection(string sectionName)
        {
            // The database query cannot see sections that were added in this session but not yet
            // saved, so the Local collection is checked next. Several imported persons with the
            // same new section name then share one Section entity. Both lookups compare trimmed
            // names, so " Sales " matches "Sales". A null sectionName throws on Trim.
            var result = _fingerInternalModel.Section.FirstOrDefault(f => f.SectionName.Trim().Equals(sectionName.Trim())) ??
                         _fingerInternalModel.Section.Local.FirstOrDefault(f => f.SectionName.Trim().Equals(sectionName.Trim()));
            if (result != null) return result;

            // When no section matches, a new section with the trimmed name is added to the context
            // in the Added state and returned. It is inserted on the next SaveChanges.
            return _fingerInternalModel.Section.Add(new Section() { SectionName = sectionName.Trim() });
        }

        /// <summary>
        /// Gets the wintas persons.
        /// </summary>
        /// <param name="duplicatePersons">The duplicate persons.</param>
        /// <param name="nullCardNumber">The null card number.</param>
        private void GetWintasPersons(ArrayList duplicatePersons, ArrayList nullCardNumber)
        {
            // Walks the selected rows from the last index down to 0. Column 0 is the Perno column
            // (Column5), and columns 1 and 2 hold first and last name.
            for (int i = WinTasDataGridView.SelectedRows.Count - 1; i >= 0; i--)
            {
                // duplicatedPersonPersonalNumber stays -1 when the row is either new or a full
                // duplicate. It holds the Perno when an existing record's names should be
                // overwritten.
                bool isDuplicate = false;
                long duplicatedPersonPersonalNumber = -1;
                try
                {
                    // Enumerating the DbSet runs a query, so only persons already saved in the
                    // database are checked here. Persons added in this session are checked against
                    // the viewer further down.
                    foreach (Person item in _fingerInternalModel.People)
                    {
                        // An empty Perno cell also counts as a match, so such a row is reported as
                        // a duplicate against the first stored person.
                        if (String.Compare(WinTasDataGridView.SelectedRows[i].Cells[0].Value.ToString(), "") == 0 ||
                            WinTasDataGridView.SelectedRows[i].Cells[0].Value.ToString() == null || item.Perno == System.Convert.ToInt64(WinTasDataGridView.SelectedRows[i].Cells[0].Value))
                        {
                            duplicatePersons.Add(string.Format("{0} : {1}-{2}", WinTasDataGridView.SelectedRows[i].Cells[0].Value, (WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString()).Trim(), (WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString()).Trim()));
                            isDuplicate = true;
                            // String.Compare with String.Empty is non-zero for null as well as for
                            // real text. So the row is a plain duplicate, and is skipped, unless
                            // one of the stored names is exactly the empty string.
                            if (String.Compare(item.FirstName, String.Empty) != 0 && String.Compare(item.LastName, String.Empty) != 0)
                            {
                                break;
                            }
                            // The stored record has an empty name, so the Perno is kept and the
                            // row falls through to the update path below. It is also reported in
                            // the duplicate list.
                            duplicatedPersonPersonalNumber = System.Convert.ToInt64(WinTasDataGridView.SelectedRows[i].Cells[0].Value);
                            break;
                        }
                    }

                    // This second check catches persons that are in the viewer but not yet saved,
                    // such as rows taken in an earlier Download click of the same session.
                    if (!isDuplicate)
                    {
                        foreach (Person item2 in FingerprintPersonCollectionViewer.BindingSource)
                        {
                            if (item2.Perno == System.Convert.ToInt64(WinTasDataGridView.SelectedRows[i].Cells[0].Value))
                            {
                                duplicatePersons.Add(WinTasDataGridView.SelectedRows[i].Cells[0].Value + " : " + (WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString()).Trim() + "-" + (WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString()).Trim());
                                isDuplicate = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // The row goes on when it is new, or when it is a duplicate whose stored names
                // should be filled in from this row.
                if (!isDuplicate || duplicatedPersonPersonalNumber != -1)
                {
                    try
                    {
                        // The bound item is a Person when the grid was filled from MySQL through
                        // view1BindingSource, and a DataRowView when it was filled from the Access
                        // Person table.
                        if (WinTasDataGridView.SelectedRows[i].DataBoundItem.GetType() == typeof(Person))
                        {
                            // Only an exactly empty card number is replaced. Perno 1234 with
                            // CardNumber "" becomes "1234", while a null CardNumber is left as it
                            // is.
                            if (((Person)WinTasDataGridView.SelectedRows[i].DataBoundItem).CardNumber == string.Empty)
                            {
                                var fp = WinTasDataGridView.SelectedRows[i].DataBoundItem as Person;
                                fp.CardNumber = fp.Perno.ToString();
                            }

                            if (duplicatedPersonPersonalNumber == -1)
                            {
                                // The person is added both to the viewer, so it shows, and to the
                                // context, so SaveChanges inserts it. These two lists have to be
                                // kept in step.
                                FingerprintPersonCollectionViewer.Add(WinTasDataGridView.SelectedRows[i].DataBoundItem as Person);
                                _fingerInternalModel.People.Add(WinTasDataGridView.SelectedRows[i].DataBoundItem as Person);
                            }
                            else
                            {
                                // FirstOrDefault queries the database and returns the entity the
                                // context tracks, so setting its names marks it Modified for the
                                // next save.
                                var duplicated = _fingerInternalModel.People.FirstOrDefault(x => x.Perno == duplicatedPersonPersonalNumber);
                                if (duplicated != null)
                                {
                                    duplicated.FirstName = WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString();
                                    duplicated.LastName = WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString();
                                }

                                // Finds the viewer row by Perno, so the grid shows the new names
                                // without a reload.
                                var index = FingerprintPersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn", duplicatedPersonPersonalNumber);

                                FingerprintPersonCollectionViewer.Rows[index].FirstName = (WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString());
                                FingerprintPersonCollectionViewer.Rows[index].LastName = (WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString());
                            }
                        }
                        else if (WinTasDataGridView.SelectedRows[i].DataBoundItem.GetType() ==
                                 typeof(DataRowView))
                        {
                            // An empty CardNo is filled with the Perno text on the source DataRow
                            // itself, before that row is copied into a new Person.
                            if (((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).CardNo == string.Empty)
                                ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).CardNo = ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Perno.ToString();

                            // The Access row is copied field by field: Perno, then CardNo into
                            // CardNumber, Name into FirstName and Family into LastName.
                            Person helpPerson = new Person
                            {
                                Perno = ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Perno,
                                CardNumber = ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).CardNo,
                                FirstName = ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Name,
                                LastName = ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Family
                            };

                            if (duplicatedPersonPersonalNumber == -1)
                            {
                                FingerprintPersonCollectionViewer.Add(helpPerson);
                                _fingerInternalModel.People.Add(helpPerson);
                            }
                            else
                            {
                                var duplicated = _fingerInternalModel.People.FirstOrDefault(x => x.Perno == duplicatedPersonPersonalNumber);
                                if (duplicated != null)
                                {
                                    duplicated.FirstName = helpPerson.FirstName;
                                    duplicated.LastName = helpPerson.LastName;
                                }

                                var index = FingerprintPersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn", duplicatedPersonPersonalNumber);

                                FingerprintPersonCollectionViewer.Rows[index].FirstName = (helpPerson.FirstName);
                                FingerprintPersonCollectionViewer.Rows[index].LastName = (helpPerson.LastName);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Joins every entry on its own line after a leading CRLF and shows them in the list
            // dialog.
            if (nullCardNumber.Count != 0)
            {
                string helpDuplicatePersonForm = "\r\n";
                foreach (object item in nullCardNumber)
                {
                    helpDuplicatePersonForm = helpDuplicatePersonForm + (item + "\r\n");
                }
                BRIRARIAMessageBoxListOfConfilict.Show(string.Format("{0} : {1}", MainResource.CardNumberIsNull, helpDuplicatePersonForm), MainResource.Alert, MessageBoxButtons.OK);
            }
            // One duplicate is shown in the plain OK box as message plus entry. Two or more are
            // shown one per line in the list dialog, and none at all shows nothing.
            if (duplicatePersons.Count == 1)
            {
                BRIRARIAMessageBoxOk.Show(string.Format("{0}{1}", MainResource.DuplicatePerson, duplicatePersons[0]), MainResource.Alert, MessageBoxButtons.OK);
            }
            else if (duplicatePersons.Count > 1)
            {
                string helpDuplicatePersonForm = "\r\n";
                foreach (object item in duplicatePersons)
                {
                    helpDuplicatePersonForm = helpDuplicatePersonForm + (item + "\r\n");
                }
                if (duplicatePersons.Count > 0)
                    BRIRARIAMessageBoxListOfConfilict.Show(MainResource.DuplicatePerson + helpDuplicatePersonForm, MainResource.Alert, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Gets the winkart persons.
        /// </summary>
        /// <param name="duplicatePersons">The duplicate persons.</param>
        /// <param name="nullCardNumber">The null card number.</param>
        /// <param name="conflictedCardNumberAndPernoPersons">The conflicted card number and perno persons.</param>
        private void GetWinkartPersons(ArrayList duplicatePersons, ArrayList nullCardNumber, ArrayList conflictedCardNumberAndPernoPersons)
        {
            // Builds one in-memory list for all checks. The context gives back the instances it
            // already tracks, so Contains adds only viewer persons that are not in the database,
            // which are those imported in this session.
            var tmpPeople = _fingerInternalModel.People.ToList();
            //Gets a items from the binding source and adds the persons on the list to be unique
            foreach (var item in FingerprintPersonCollectionViewer.BindingSource.Cast<Person>().Where(item => !tmpPeople.Contains(item)))
            {
                tmpPeople.Add(item);
            }

            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (DataGridViewRow item in WinkartDataGridView.SelectedRows)
            {
                bool isDuplicatePerno = false;
                // Rows whose bound item is not a Person are skipped without any report.
                var winkartPerson = item.DataBoundItem as Person;
                if (winkartPerson != null)
                {
                    //checks for conflicted cardnumber or perno cases

                    if (tmpPeople.Any(person => person.Perno == winkartPerson.Perno))
                    {
                        isDuplicatePerno = true;
                    }

                    // && binds tighter than ||, so each pair counts only against a person with a
                    // different Perno. There are three cases: same card number; the other person's
                    // Perno text equals this card; or the other's card equals this Perno text. For
                    // example, if a stored person has Perno 5 and card "77", then an incoming
                    // Perno 77 conflicts through the third case.
                    if (tmpPeople.Any(person => person.CardNumber == winkartPerson.CardNumber && person.Perno != winkartPerson.Perno ||
                        person.Perno.ToString() == winkartPerson.CardNumber && person.Perno != winkartPerson.Perno ||
                        person.CardNumber == winkartPerson.Perno.ToString() && person.Perno != winkartPerson.Perno))
                    {
                        // Conflicting rows are only reported and never added or updated.
                        conflictedCardNumberAndPernoPersons.Add(winkartPerson.Perno + " : " + winkartPerson.FirstName + "-" +
                                                                winkartPerson.LastName);
                    }
                    else if (isDuplicatePerno)
                    {
                        // SingleOrDefault queries the database, so a duplicate that exists only as
                        // an unsaved import gives null and is left alone. Two stored rows with the
                        // same Perno make it throw, which ends the whole batch.
                        var p = _fingerInternalModel.People.SingleOrDefault(f => f.Perno == winkartPerson.Perno);
                        if (p != null)
                        {
                            p.FirstName = winkartPerson.FirstName;
                            p.LastName = winkartPerson.LastName;
                            // Section must not be null here. The match is exact and untrimmed and
                            // looks only at saved sections; if nothing matches, the stored section
                            // stays as it is, and no new section is created on this path.
                            if (!String.IsNullOrEmpty(winkartPerson.Section.SectionName))
                            {
                                var section = _fingerInternalModel.Section.FirstOrDefault(f => f.SectionName.Equals(winkartPerson.Section.SectionName));
                                if (section != null)
                                {
                                    p.Section = section;
                                }
                            }
                        }
                    }
                    else if (winkartPerson.Perno != 0)
                    {
                        // A new person with a non-zero Perno gets I/O allowed and a section from
                        // AddSection, which may create one. It is then added to the viewer, the
                        // context and tmpPeople.
                        winkartPerson.IsIoAllowed = true;
                        winkartPerson.Section = AddSection(winkartPerson.Section.SectionName);
                        FingerprintPersonCollectionViewer.Add(winkartPerson);
                        _fingerInternalModel.People.Add(winkartPerson);
                        // Adding to tmpPeople makes a later selected row with the same Perno or
                        // card go through the duplicate or conflict branch. An update on it then
                        // does nothing, because the person is not saved yet.
                        tmpPeople.Add(winkartPerson);
                    }
                    else
                    {
                        // A Perno of 0 is reported under the card-number-is-null message.
                        nullCardNumber.Add(winkartPerson.Perno + " : " + winkartPerson.FirstName + "-" +
                                           winkartPerson.LastName);
                    }
                }
            }
            //displays warnings
            if (nullCardNumber.Count != 0)
            {
                string helpDuplicatePersonForm = "\r\n";
                foreach (object item in nullCardNumber)
                {
                    helpDuplicatePersonForm += string.Format("{0}\r\n", item);
                }
                BRIRARIAMessageBoxOk.Show(string.Format("{0} : {1}", MainResource.CardNumberIsNull, helpDuplicatePersonForm), MainResource.Alert, MessageBoxButtons.OK);
            }

            // Conflicts are joined one per line and shown under the duplicate-person message.
            if (conflictedCardNumberAndPernoPersons.Count != 0)
            {
                string temp = "\r\n";
                foreach (object item in conflictedCardNumberAndPernoPersons)
                {
                    temp += string.Format("{0}\r\n", item);
                }
                BRIRARIAMessageBoxOk.Show(string.Format("{0} : {1}", MainResource.DuplicatePerson, temp), MainResource.Alert,
                    MessageBoxButtons.OK);
            }

            // duplicatePersons is reported like in the other import methods. With a count of zero,
            // the inner count check stops any dialog.
            if (duplicatePersons.Count == 1)
            {
                BRIRARIAMessageBoxOk.Show(MainResource.DuplicatePerson + duplicatePersons[0], MainResource.Alert, MessageBoxButtons.OK);
            }
            else
            {
                string helpDuplicatePersonForm = "\r\n";
                foreach (object item in duplicatePersons)
                {
                    helpDuplicatePersonForm = helpDuplicatePersonForm + (item + "\r\n");
                }
                if (duplicatePersons.Count != 0)
                    BRIRARIAMessageBoxListOfConfilict.Show(MainResource.DuplicatePerson + helpDuplicatePersonForm, MainResource.Alert, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Gets the ets persons.
        /// </summary>
        /// <param name="duplicatePersons">The duplicate persons.</param>
        /// <param name="nullCardNumber">The null card number.</param>
        private void GetEtsPersons(ArrayList duplicatePersons, ArrayList nullCardNumber)
        {
            // Walks the selected ETS rows from last to first. Cells 0 to 4 are read as Perno,
            // first name, last name, card number and section name.
            for (int i = etsDgv.SelectedRows.Count - 1; i >= 0; i--)
            {
                bool isDuplicate = false;
                try
                {
                    long helpDuplicatedPerson = 0;
                    foreach (Person item in _fingerInternalModel.People)
                    {
                        // An empty Perno cell, or a Perno already in the database, marks the row
                        // as a duplicate. The matched Perno is kept so the stored record can be
                        // completed below.
                        if (string.IsNullOrEmpty(etsDgv.SelectedRows[i].Cells[0].Value.ToString()) ||
                            etsDgv.SelectedRows[i].Cells[0].Value.ToString() == null || item.Perno == System.Convert.ToInt64(etsDgv.SelectedRows[i].Cells[0].Value))
                        {
                            helpDuplicatedPerson = System.Convert.ToInt64(etsDgv.SelectedRows[i].Cells[0].Value);
                            duplicatePersons.Add(string.Format("{0} : {1}-{2}", etsDgv.SelectedRows[i].Cells[0].Value, (etsDgv.SelectedRows[i].Cells[1].Value.ToString()).Trim(), (etsDgv.SelectedRows[i].Cells[2].Value.ToString()).Trim()));
                            isDuplicate = true;
                            break;
                        }
                    }

                    if (!isDuplicate)
                    {
                        foreach (Person item2 in FingerprintPersonCollectionViewer.BindingSource)
                        {
                            // Persons added in this session are found through the viewer. The cast
                            // to string requires the cell value to be a string.
                            if (item2.Perno == long.Parse((string)etsDgv.SelectedRows[i].Cells[0].Value))
                            {
                                duplicatePersons.Add(etsDgv.SelectedRows[i].Cells[0].Value + " : " + (etsDgv.SelectedRows[i].Cells[1].Value.ToString()).Trim() + "-" + (etsDgv.SelectedRows[i].Cells[2].Value.ToString()).Trim());
                                isDuplicate = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // For a Perno already stored, only blank fields are filled: first name,
                        // last name and card number are copied only when null or empty. The row is
                        // still listed as a duplicate.
                        var p = _fingerInternalModel.People.FirstOrDefault(x => x.Perno == helpDuplicatedPerson);
                        if (String.IsNullOrEmpty(p.FirstName))
                        {
                            p.FirstName = etsDgv.SelectedRows[i].Cells[1].Value.ToString();
                        }
                        if (String.IsNullOrEmpty(p.LastName))
                        {
                            p.LastName = etsDgv.SelectedRows[i].Cells[2].Value.ToString();
                        }
                        if (String.IsNullOrEmpty(p.CardNumber))
                        {
                            p.CardNumber = etsDgv.SelectedRows[i].Cells[3].Value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (!isDuplicate)
                {
                    try
                    {
                        var helpPerson = new Person();
                        helpPerson.Perno = System.Convert.ToInt64(etsDgv.SelectedRows[i].Cells[0].Value);
                        helpPerson.FirstName = etsDgv.SelectedRows[i].Cells[1].Value.ToString();
                        helpPerson.LastName = etsDgv.SelectedRows[i].Cells[2].Value.ToString();
                        // An empty card cell falls back to the Perno text. A row with Perno "350"
                        // and an empty card gets CardNumber "350".
                        if (!String.IsNullOrEmpty(etsDgv.SelectedRows[i].Cells[3].Value.ToString()))
                        {
                            helpPerson.CardNumber = etsDgv.SelectedRows[i].Cells[3].Value.ToString();
                        }
                        else
                        {
                            helpPerson.CardNumber = etsDgv.SelectedRows[i].Cells[0].Value.ToString();
                        }
                        // Imported persons start with GetIoImage off, I/O allowed and Manager off.
                        helpPerson.GetIoImage = false;
                        helpPerson.IsIoAllowed = true;
                        helpPerson.Manager = false;
                        try
                        {
                            var helpGrid = etsDgv.SelectedRows[i].Cells[4].Value.ToString();
                            // Looks for a saved section whose name is exactly the cell text. If
                            // there is none, a new Section is added to the context and given to
                            // the person.
                            if (_fingerInternalModel.Section.Where(x => String.Compare(x.SectionName, helpGrid) == 0).ToList().Count == 0)
                            {
                                var helpSection = new Section();
                                helpSection.SectionName = etsDgv.SelectedRows[i].Cells[4].Value.ToString();
                                _fingerInternalModel.Section.Add(helpSection);
                                helpPerson.Section = helpSection;
                            }
                            else
                            {
                                helpPerson.Section = _fingerInternalModel.Section.First(x => String.Compare(x.SectionName, helpGrid) == 0);
                            }

                        }
                        catch (Exception)
                        {
                            // If the section step throws, for example on a null cell value, the
                            // person gets the first saved section, or null if none exist.
                            var tmpSection = _fingerInternalModel.Section.FirstOrDefault();
                            helpPerson.Section = tmpSection;
                        }
                        // As in the other paths, the person goes to both the viewer and the
                        // context, and is inserted on the next SaveChanges.
                        FingerprintPersonCollectionViewer.Add(helpPerson);
                        _fingerInternalModel.People.Add(helpPerson);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (nullCardNumber.Count != 0)
            {
                string helpDuplicatePersonForm = "\r\n";
                foreach (object item in nullCardNumber)
                {
                    helpDuplicatePersonForm = helpDuplicatePersonForm + (item + "\r\n");
                }
                BRIRARIAMessageBoxListOfConfilict.Show(string.Format("{0} : {1}", MainResource.CardNumberIsNull, helpDuplicatePersonForm), MainResource.Alert, MessageBoxButtons.OK);
            }
            if (duplicatePersons.Count == 1)
            {
                BRIRARIAMessageBoxOk.Show(string.Format("{0}{1}", MainResource.DuplicatePerson, duplicatePersons[0]), MainResource.Alert, MessageBoxButtons.OK);
            }
            else if (duplicatePersons.Count > 1)
            {
                string helpDuplicatePersonForm = "\r\n";
                foreach (object item in duplicatePersons)
                {
                    helpDuplicatePersonForm = helpDuplicatePersonForm + (item + "\r\n");
                }
                if (duplicatePersons.Count > 0)
                    BRIRARIAMessageBoxListOfConfilict.Show(MainResource.DuplicatePerson + helpDuplicatePersonForm, MainResource.Alert, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Handles the Click event of the SelectTasSystemButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void SelectTasSystemButtonClick(object sender, EventArgs e)
        {
            // A new dialog on each click. Download reads its IsWinkart, IsEts and IsMysqlDb flags
            // later, so it has to stay in this field.
            _selectTasSystemForm = new SelectTasSystemForm();

            if (_selectTasSystemForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (_selectTasSystemForm.IsWinkart)
                    {
                        WinkartDataGridView.Visible = true;
                        WinTasDataGridView.Visible = false;
                        etsDgv.Visible = false;
                        // Only the Winkart grid is shown, and FillWinkartData binds it through
                        // view1BindingSource.
                        FillWinkartData(_selectTasSystemForm.DatabaseName, _selectTasSystemForm.ConnectionString);
                    }
                    else
                    {
                        if (_selectTasSystemForm.IsEts)
                        {
                            WinkartDataGridView.Visible = false;
                            WinTasDataGridView.Visible = false;
                            // The default BasicHttpBinding accepts messages up to 64 KB. All three
                            // limits are raised to Int32.MaxValue so a long person list can
                            // arrive.
                            var binding = new System.ServiceModel.BasicHttpBinding();
                            binding.MaxReceivedMessageSize = Int32.MaxValue;
                            binding.MaxBufferPoolSize = Int32.MaxValue;
                            binding.MaxBufferSize = Int32.MaxValue;
                            etsDgv.Visible = true;
                            // The service address comes from settings. The using block closes the
                            // client right after the one call.
                            using (var serviceProvider = new EtsGeneralDataProviderServiceSoapClient.EtsGeneralDataProviderServiceSoapClient(binding, new System.ServiceModel.EndpointAddress(new Uri(FingerPrint.Properties.Settings.Default.EtsDataProviderAddress))))
                            {

                                try
                                {
                                    // The service result is bound to etsDgv as it is, and
                                    // GetEtsPersons later reads it by cell position. A failed call
                                    // is shown here and not rethrown, so Download is still
                                    // enabled.
                                    etsDgv.DataSource = serviceProvider.GetDevicePersons(DeviceModuleType.Fing);
                                }
                                catch (Exception ex)
                                {
                                    BRIRARIAMessageBoxOk.Show(MainResource.ErrorInFetchingDataFromAnotherSystem +
                               Environment.NewLine + ex.Message, MainResource.Alert, MessageBoxButtons.OK);
                                }
                            }
                        }
                        else
                        {
                            WinkartDataGridView.Visible = false;
                            WinTasDataGridView.Visible = true;
                            etsDgv.Visible = false;
                            if (_selectTasSystemForm.IsMysqlDb)
                            {
                                // The MySQL rows become Person objects, so the Wintas columns are
                                // pointed at Person property names. The Access branch points them
                                // at the DataTable column names.
                                Column1.DataPropertyName = "FirstName";
                                Column2.DataPropertyName = "LastName";
                                Column3.DataPropertyName = "CardNumber";
                                Column5.DataPropertyName = "Perno";
                                var conn = new MySql.Data.MySqlClient.MySqlConnection(
                                    _selectTasSystemForm.ConnectionString);
                                // The DataSource is cleared first, because Rows.Clear is not
                                // allowed on a data-bound grid.
                                WinTasDataGridView.DataSource = null;
                                WinTasDataGridView.Rows.Clear();
                                try
                                {
                                    //open connection
                                    conn.Open();
                                    //create command and assign the query and connection from the constructor

                                    var cmd = new MySql.Data.MySqlClient.MySqlCommand("SELECT * FROM Person", conn);
                                    //Execute command
                                    MySql.Data.MySqlClient.MySqlDataReader dataReader = cmd.ExecuteReader();
                                    WinkartData = new List<Person>();
                                    while (dataReader.Read())
                                    {
                                        // Maps the MySQL columns Perno, CardNo, Name and Family
                                        // onto Person. A non-numeric Perno makes Convert.ToInt64
                                        // throw a FormatException, which skips the MySqlException
                                        // handler and reaches the outer catch.
                                        WinkartData.Add(new Person
                                        {
                                            Perno = Convert.ToInt64(dataReader["Perno"].ToString()),
                                            CardNumber = dataReader["CardNo"].ToString(),
                                            FirstName = dataReader["Name"].ToString(),
                                            LastName = dataReader["Family"].ToString()
                                        });
                                    }
                                    //close Data Reader
                                    dataReader.Close();

                                    // view1BindingSource also feeds WinkartDataGridView, so the
                                    // hidden Winkart grid is bound to this same list.
                                    view1BindingSource.DataSource = WinkartData;
                                    WinTasDataGridView.DataSource = view1BindingSource;
                                    //close connection
                                    conn.Close();
                                }
                                catch (MySql.Data.MySqlClient.MySqlException ex)
                                {
                                    // Only MySQL errors are handled here. Error 0 and error 1045
                                    // get short messages, and anything else shows the full
                                    // exception.
                                    switch (ex.Number)
                                    {
                                        case 0:
                                            MessageBox.Show("Cannot connect to server");
                                            break;

                                        case 1045:
                                            MessageBox.Show("Invalid user name and/or password");
                                            break;

                                        default:
                                            MessageBox.Show(ex.ToString());
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                Column1.DataPropertyName = "Name";
                                Column2.DataPropertyName = "Family";
                                Column3.DataPropertyName = "CardNo";
                                Column5.DataPropertyName = "Perno";
                                // The dataset has to exist before Fill below.
                                // RefreshWintasConnectionString creates it, or shows a message and
                                // leaves it unset when no Access file is configured.
                                RefreshWintasConnectionString();
                                WinkartDataGridView.Visible = false;
                                WinTasDataGridView.Visible = true;
                                WintaspersonTableAdapter = new TasDb_87DataSetTableAdapters.PersonTableAdapter();
                                // The Jet OLE DB provider string is built from the Access file
                                // path in settings and replaces the adapter's default connection.
                                WintaspersonTableAdapter.Connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                                                                                       FingerPrint.Properties.Settings.Default.WinTasAccess;
                                WintaspersonTableAdapter.Fill(tasDb_87DataSet.Person);
                                // Binding straight to the Person DataTable replaces the binding
                                // source that RefreshWintasConnectionString set, so the selected
                                // rows are DataRowView items.
                                WinTasDataGridView.DataSource = tasDb_87DataSet.Person;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    BRIRARIAMessageBoxOk.Show(MainResource.ErrorInFetchingDataFromAnotherSystem +
                                        Environment.NewLine + ex.Message, MainResource.Alert, MessageBoxButtons.OK);
                    MessageBox.Show(ex.ToString());
                    // After a failure, the method returns before Download is enabled, so its
                    // earlier state stays.
                    return;
                }
                DownloadButton.Enabled = true;
                if (WinkartDataGridView.Rows.Count == 0 || WinTasDataGridView.Rows.Count == 0)
                {
                    TASFindPersonTableLayoutPanel.Enabled = true;
                }
                else
                {
                    TASFindPersonTableLayoutPanel.Enabled = false;
                }

                // The fingerprint search panel is usable only while the viewer has at least one
                // row.
                if (FingerprintPersonCollectionViewer.BindingSource.Count == 0)
                {
                    FingerFindPersonTableLayoutPanel.Enabled = false;
                }
                else
                {
                    FingerFindPersonTableLayoutPanel.Enabled = true;
                }
            }
            else
            {
                // Cancelling the dialog disables Download, so it cannot run against a cancelled
                // choice.
                DownloadButton.Enabled = false;
            }
        }

        #region Help functions

        /// <summary>
        /// Refreshes the connection string. 
        /// </summary>
        private void RefreshWintasConnectionString()
        {
            // With no Access path configured, the user is told and the dataset is not created.
            if (string.IsNullOrEmpty(FingerPrint.Properties.Settings.Default.WinTasAccess))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.TasDBNotSelected, MainResource.Alert,
                                   MessageBoxButtons.OK);
                return;
            }

            // A new dataset is created on every call. BeginInit and EndInit bracket its setup, and
            // the binding source's DataMember "Person" from the designer picks the table that the
            // grid shows.
            tasDb_87DataSet = new TasDb_87DataSet();
            ((ISupportInitialize)(tasDb_87DataSet)).BeginInit();
            tasDb_87DataSet.DataSetName = FingerPrint.Properties.Settings.Default.WinTasAccess;
            tasDb_87DataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            WintasPersonBindingSource.DataSource = tasDb_87DataSet;
            WinTasDataGridView.DataSource = WintasPersonBindingSource;
            ((ISupportInitialize)(tasDb_87DataSet)).EndInit();
        }

        /// <summary>
        /// Fills the winkart data.
        /// </summary>
        /// <param name="databaseName">Name of the database.</param>
        /// <param name="connectionString">The connection string.</param>
        private void FillWinkartData(string databaseName, string connectionString)
        {
            _accesswinkart = new AccessToWinKart(connectionString);
            // The current date text has its slashes removed and is parsed as an int. So it must
            // consist only of digits and slashes and fit in an int, or int.Parse throws and the
            // caller's handler reports it.
            WinkartData = _accesswinkart.GetPersonsListFromWinkart(int.Parse(BRIRARIADateTime.DateToString(DateTime.Now, false, false, false, true).Replace("/", "")));
            // view1BindingSource is shared with the MySQL branch, and WinkartData is replaced on
            // each fill.
            view1BindingSource.DataSource = WinkartData;
            WinkartDataGridView.DataSource = view1BindingSource;
        }
        #endregion

        /// <summary>
        /// Handles the Click event of the SavePersonsButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void SavePersonsButtonClick(object sender, EventArgs e)
        {
            try
            {
                // One SaveChanges writes everything queued since the form opened: new persons, new
                // sections and name updates. If it fails, the tracked changes stay in the context,
                // so pressing Save again retries them.
                _fingerInternalModel.SaveChanges();
                BRIRARIAMessageBoxOk.Show(MainResource.EndOfOperationYouCanCloseWindow, String.Empty, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Handles the Click event of the RemovePersonButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void RemovePersonButtonClick(object sender, EventArgs e)
        {
            // The viewer removes its selected rows and is then refreshed. The search panel is
            // enabled again only if rows remain.
            FingerprintPersonCollectionViewer.RemoveSelectedItems();

            FingerprintPersonCollectionViewer.Refresh();
            if (FingerprintPersonCollectionViewer.BindingSource.Count == 0)
            {
                FingerFindPersonTableLayoutPanel.Enabled = false;
            }
            else
            {
                FingerFindPersonTableLayoutPanel.Enabled = true;
            }
        }

        /// <summary>
        /// Handles the Load event of the TransferPersonForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void TransferPersonFormLoad(object sender, EventArgs e)
        {
            // Remove stays disabled until a selection of an unsaved person enables it.
            RemovePersonButton.Enabled = false;
        }

        /// <summary>
        /// Handles the Click event of the FingSelectAllButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void FingSelectAllButtonClick(object sender, EventArgs e)
        {
            //Select all enabled persons(all except the exist ones).
            foreach (Person item in FingerprintPersonCollectionViewer.Rows.Where(person => !_fingerInternalModel.People.Any(f => f.Perno == person.Perno)))
            {
                // Selects only viewer rows whose Perno is not saved in the database, meaning the
                // ones imported in this session. Each row runs its own Any query.
                FingerprintPersonCollectionViewer.SelectItem(item);
            }
        }

        /// <summary>
        /// Fingerprints the person collection viewer_ selection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void FingerprintPersonCollectionViewerSelectionChanged(object sender, EventArgs e)
        {
            // Removal is allowed only for an unsaved person. A person whose Perno is already
            // stored keeps the button disabled.
            RemovePersonButton.Enabled = FingerprintPersonCollectionViewer.Current != null &&
                !_fingerInternalModel.People.Any(f => f.Perno == FingerprintPersonCollectionViewer.Current.Perno);
        }

        #region Find Region

        /// <summary>
        /// Handles the TextChanged event of the FindTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void FindTextBoxTextChanged(object sender, EventArgs e)
        {
            // Combo index 0 to 3 picks the viewer column to search: Perno, CardNumber, last name
            // or first name. An empty text, or no selection, searches nothing.
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                if (FindTextBox.Text != string.Empty)
                    FingerprintPersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn", FindTextBox.Text);
            }

            else if (SelectNameComboBox.SelectedIndex == 1)
            {
                if (FindTextBox.Text != string.Empty)
                    FingerprintPersonCollectionViewer.Find("CardNumber", FindTextBox.Text);
            }
            else if (SelectNameComboBox.SelectedIndex == 2)
            {
                if (FindTextBox.Text != string.Empty)
                    FingerprintPersonCollectionViewer.Find("lastNameDataGridViewTextBoxColumn", FindTextBox.Text);
            }
            else if (SelectNameComboBox.SelectedIndex == 3)
            {
                if (FindTextBox.Text != string.Empty)
                    FingerprintPersonCollectionViewer.Find("firstNameDataGridViewTextBoxColumn", FindTextBox.Text);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the SelectNameComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void SelectNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the text first starts the new search mode empty. The TextChanged handler
            // ignores empty text.
            FindTextBox.Text = string.Empty;
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                // Search by index 0 takes up to ten required digit positions, and focus moves to
                // the box. Other modes take free text with no mask.
                FindTextBox.Mask = "0000000000";
                FindTextBox.Focus();
                FindTextBox.SelectAll();
            }
            else
            {
                FindTextBox.Mask = string.Empty;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the SelectNameTasComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void SelectNameTasComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // For every choice the text is cleared and no mask is set. Only index 0 also moves
            // focus into the box.
            FindTASTextBox.Text = string.Empty;
            if (SelectNameTASComboBox.SelectedIndex == 0)
            {
                FindTASTextBox.Mask = string.Empty;
                FindTASTextBox.Focus();
                FindTASTextBox.SelectAll();
            }
            else
            {
                FindTASTextBox.Mask = string.Empty;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the FindTasTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void FindTasTextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the Winkart and Wintas grids can be searched. With etsDgv shown nothing
                // happens, and any exception from a search, such as int.Parse on letters, is
                // ignored.
                if (WinkartDataGridView.Visible)
                {
                    WinkartGridSearch();
                }
                else if (WinTasDataGridView.Visible)
                {
                    WintasGridSearch();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Winkarts the grid search.
        /// </summary>
        private void WinkartGridSearch()
        {
            // Index 0 to 2 searches the Perno, LastName or FirstName column by their designer
            // column names.
            if (SelectNameTASComboBox.SelectedIndex == 0)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWinkartPerson("Perno", FindTASTextBox.Text);
            }
            else if (SelectNameTASComboBox.SelectedIndex == 1)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWinkartPerson("LastName", FindTASTextBox.Text);
            }
            else if (SelectNameTASComboBox.SelectedIndex == 2)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWinkartPerson("FirstName", FindTASTextBox.Text);
            }
        }

        /// <summary>
        /// Wintases the grid search.
        /// </summary>
        private void WintasGridSearch()
        {
            // Index 0 parses the text as an int before the search, so a non-numeric text throws
            // and the caller ignores it.
            if (SelectNameTASComboBox.SelectedIndex == 0)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWintasPerson("pernoDataGridViewTextBoxColumn", int.Parse(FindTASTextBox.Text));
            }

            else if (SelectNameTASComboBox.SelectedIndex == 1)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWintasPerson("familyDataGridViewTextBoxColumn", FindTASTextBox.Text);
            }
            else if (SelectNameTASComboBox.SelectedIndex == 2)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWintasPerson("nameDataGridViewTextBoxColumn", FindTASTextBox.Text);
            }
        }

        /// <summary>
        /// Finds the winkart person.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int FindWinkartPerson(string name, object value)
        {
            var index = -1;
            for (int i = 0; i < WinkartDataGridView.Rows.Count; i++)
            {
                // Equals compares the cell's value with the typed object, so a numeric cell never
                // equals the typed string. Such cells are found by the substring test below.
                if (WinkartDataGridView.Rows[i].Cells[name].Value.Equals(value))
                {
                    WinkartDataGridView.CurrentCell = WinkartDataGridView.Rows[i].Cells[name];
                    return i;
                }

                // Both sides are trimmed and Persian yeh and keheh are changed to their Arabic
                // forms, so text typed with either keyboard matches. Only the first partial match
                // is kept.
                if (WinkartDataGridView.Rows[i].Cells[name].Value.ToString().Trim().Replace("ی", "ي").Replace("ک", "ك").Contains(value.ToString().Replace("ی", "ي").Replace("ک", "ك").Trim()) && index == -1)
                {
                    index = i;
                }
            }
            // A partial match moves the current cell but still returns -1. Only an exact match
            // returns its row index, and a null cell value throws.
            if (index != -1)
            {
                WinkartDataGridView.CurrentCell = WinkartDataGridView.Rows[index].Cells[name];
                return -1;
            }

            return -1;
        }

        /// <summary>
        /// Finds the wintas person.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public int FindWintasPerson(string name, object value)
        {
            var index = -1;
            for (int i = 0; i < WinTasDataGridView.Rows.Count; i++)
            {
                // Compares the texts for an exact match first. Otherwise the first cell starting
                // with the typed text is kept, so "12" jumps to a row beginning with "12", and the
                // comparison is case-sensitive.
                if (WinTasDataGridView.Rows[i].Cells[name].Value.ToString() == value.ToString())
                {
                    WinTasDataGridView.CurrentCell = WinTasDataGridView.Rows[i].Cells[name];
                    return i;
                }

                if (WinTasDataGridView.Rows[i].Cells[name].Value.ToString().StartsWith(value.ToString()) && index == -1)
                {
                    index = i;
                }
            }
            if (index != -1)
            {
                WinTasDataGridView.CurrentCell = WinTasDataGridView.Rows[index].Cells[name];
                return -1;
            }

            return -1;
        }

        #endregion

        /// <summary>
        /// Handles the Leave event of the TransferPersonForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void TransferPersonFormLeave(object sender, EventArgs e)
        {
            // After Leave, the context is disposed, so any later query, add or save on it throws.
            _fingerInternalModel.Dispose();
        }

        #endregion

        private void RefreshButton_Click(object sender, EventArgs e)
        {

        }

        private void WinkartDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }
    }
}
