/*
 * Copies person records from an external attendance source into the fingerprint database context,
 * where the user can review them before saving. SelectTasSystemButtonClick asks for the source and
 * fills one of three grids: a Winkart person list, a list returned by the ETS SOAP service, or a
 * WinTas person table read from MySQL or Access. DownloadButtonClick then reads the same selection
 * to pick a loader. Each loader checks the selected rows against stored and pending persons, adds
 * new Person entities to both the viewer and _fingerInternalModel or updates names on matches, and
 * reports duplicates in message boxes. Nothing reaches the database until SavePersonsButtonClick
 * calls SaveChanges, and RemovePersonButtonClick drops pending adds.
 */
namespace DeviceManagement
{
    using BRIRARIA.Common;
    using BRIRARIA.FingerDataAccess;
    using BRIRARIA.FingerDataAccess.Models;
    using MessageBoxes;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.Drawing;
    using System.Linq;
    using System.Resources;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Windows.Forms;
    using DeviceManagement.EtsGeneralDataProviderServiceSoapClient;
    using BRIRARIA.Information.Controls;
    using DeviceManagement.Classes;
    using DeviceManagement.Tools;
    using DeviceManagement.TasDb_87DataSetTableAdapters;
    using MySql.Data.MySqlClient;

    public class TransferPersonForm : Form
    {
        /// <summary>
        /// Created again by each SelectTasSystemButtonClick. DownloadButtonClick reads its
        /// IsWinkart and IsEts flags, so a source must be chosen before any download.
        /// </summary>
        private SelectTasSystemForm _selectTasSystemForm;

        #region Fields

        /// <summary>
        /// The one context shared by every loader, the remove and select handlers and Save.
        /// Additions and edits stay pending here across several downloads until SaveChanges runs.
        /// </summary>
        private readonly FingFaceContext _fingerInternalModel;
        /// <summary>
        /// Replaced on every Winkart fill, so it always points at the connection string of the last
        /// selection.
        /// </summary>
        private AccessToWinKart _accesswinkart;
        /// <summary>
        /// Snapshot of the stored sections taken at construction. Sections that AddSection creates
        /// later do not appear in it.
        /// </summary>
        public List<Section> _sectionList;

        #endregion

        #region Constructors

        public TransferPersonForm()
        {
            InitializeComponent();
            _fingerInternalModel = ConnectionClass.CreateDataModel();
            // Plain entities, not EF proxies: Mono's BindingSource takes the first item's runtime
            // type as the list's item type and then refuses the plain Persons a download adds.
            _fingerInternalModel.Configuration.ProxyCreationEnabled = false;
            // The viewer gets a list copy of the stored persons. From here on, each loader must
            // add a new Person both to the viewer and to _fingerInternalModel.Persons to keep the
            // two in step.
            FingerprintPersonCollectionViewer.DataSource = _fingerInternalModel.Persons.ToList();
            _sectionList = _fingerInternalModel.Sections.ToList();
        }

        #endregion

        #region Controls Events

        /// <summary>
        /// Each loader reads only the SelectedRows of its own grid. Selecting rows in a hidden grid
        /// is harmless, so the Winkart grid is selected unconditionally.
        /// </summary>
        private void SelectAllButtonClick(object sender, EventArgs e)
        {
            WinkartDataGridView.SelectAll();
            if (WinTasDataGridView.Visible == true)
                WinTasDataGridView.SelectAll();
            if (etsDgv.Visible == true)
                etsDgv.SelectAll();
        }

        #region DownloadButtonClick

        /// <summary>
        /// The three lists are created fresh on each click and filled by the chosen loader. Only
        /// the Winkart path receives the conflict list.
        /// </summary>
        private void DownloadButtonClick(object sender, EventArgs e)
        {
            var duplicatePersons = new ArrayList();
            var nullCardNumber = new ArrayList();
            var conflictedCardNumberAndPernoPersons = new ArrayList();
            try
            {
                // Every exception from the three loaders is shown here. Persons added before a
                // failure stay pending in the context, and that loader's message boxes are
                // skipped.
                if (_selectTasSystemForm.IsWinkart == true)
                {
                    GetWinkartPersons(duplicatePersons, nullCardNumber, conflictedCardNumberAndPernoPersons);
                }
                else if (_selectTasSystemForm.IsEts == true)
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
                MessageBox.Show(ex.ToString());
            }

            // The viewer count after loading decides whether Save, Select All and the finder are
            // usable, so an empty list leaves Save disabled.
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

        #endregion

        #region Others function

        /// <summary>
        /// Looks the name up first among stored sections, then among sections added to the context
        /// but not yet saved (Local). Both comparisons use trimmed names. This way, two persons in
        /// one download with the new section " Sales " share a single new Section named "Sales"
        /// instead of creating two.
        /// </summary>
        private Section AddSection(string Name)
        {
            var section = _fingerInternalModel.Sections.FirstOrDefault(f => f.Name.Trim().Equals(Name.Trim())) ?? _fingerInternalModel.Sections.Local.FirstOrDefault(f => f.Name.Trim().Equals(Name.Trim()));
            // Sections.Add returns the entity it starts tracking, so callers get a section that
            // SaveChanges will insert once.
            return section ?? _fingerInternalModel.Sections.Add(new Section { Name = Name.Trim() });
        }

        /// <summary>
        /// Walks the selected WinTas rows from last to first. Grid cells 0, 1 and 2 are Perno,
        /// first name and last name, in the column order Column5, Column1, Column2 set by the
        /// designer.
        /// </summary>
        private void GetWintasPersons(ArrayList duplicatePersons, ArrayList nullCardNumber)
        {
            for (var i = WinTasDataGridView.SelectedRows.Count - 1; i >= 0; i--)
            {
                var duplicated = false;
                // Stays -1 unless the row matches a stored person whose first or last name is
                // empty. In that case it holds that Perno, and the row later fills in the missing
                // names instead of being skipped.
                long duplicatedPersonPersonalNumber = -1;

                #region Validate Data

                try
                {
                    // Any stored person with the row's Perno, or an empty cell 0, marks the row as
                    // a duplicate and lists it for the message. The break keeps only the first
                    // match.
                    foreach (var p in _fingerInternalModel.Persons)
                    {
                        if (String.Compare(WinTasDataGridView.SelectedRows[i].Cells[0].Value.ToString(), "") == 0 || WinTasDataGridView.SelectedRows[i].Cells[0].Value.ToString() == null || p.Perno == Convert.ToInt64(WinTasDataGridView.SelectedRows[i].Cells[0].Value))
                        {
                            duplicatePersons.Add(String.Format("{0} : {1}-{2}", WinTasDataGridView.SelectedRows[i].Cells[0].Value,
                                                               WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString().
                                                                   Trim(),
                                                               WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString()
                                                                   .Trim()));

                            duplicated = true;

                            // Example: stored Perno 12 with FirstName "" sets
                            // duplicatedPersonPersonalNumber to 12. The row then still appears in
                            // the duplicate message, but its names are copied onto the stored
                            // person below.
                            if (string.Compare(p.FirstName, string.Empty) == 0 || string.Compare(p.LastName, string.Empty) == 0)
                            {
                                duplicatedPersonPersonalNumber = Convert.ToInt64(WinTasDataGridView.SelectedRows[i].Cells[0].Value);
                            }

                            break;

                        }
                    }

                    // Rows not found in storage are also checked against the viewer, which holds
                    // pending adds from earlier downloads. This stops the same Perno being added
                    // twice before a save.
                    if (duplicated == false)
                    {
                        foreach (Person p in FingerprintPersonCollectionViewer.BindingSource)
                        {
                            if (p.Perno == Convert.ToInt64(WinTasDataGridView.SelectedRows[i].Cells[0].Value))
                            {
                                duplicatePersons.Add(WinTasDataGridView.SelectedRows[i].Cells[0].Value + " : " +
                                                     WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString().
                                                         Trim() + "-" +
                                                     WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString().
                                                         Trim());
                                duplicated = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                #endregion

                // Runs for new rows and for stored duplicates that have blank names. Exceptions
                // below are swallowed, so a failing row is skipped and the loop continues with the
                // next one.
                if (duplicated == false || duplicatedPersonPersonalNumber != -1)
                {
                    try
                    {
                        // The MySQL path binds the grid to a List<Person>, so rows carry Person
                        // objects. The Access path binds it to a DataTable, so rows carry
                        // DataRowView.
                        if (WinTasDataGridView.SelectedRows[i].DataBoundItem.GetType() == typeof (Person))
                        {
                            //پر کردن شماره کارت خالی با شماره پرسنلی
                            if (((Person)WinTasDataGridView.SelectedRows[i].DataBoundItem).CardNumber == string.Empty)
                            {
                                // The grid's own Person object is modified and then added
                                // directly, so the grid, the viewer and the context all share that
                                // one instance.
                                var funForCast = WinTasDataGridView.SelectedRows[i].DataBoundItem as Person;
                                funForCast.CardNumber = funForCast.Perno.ToString();
                            }

                            if (duplicatedPersonPersonalNumber == -1)
                            {
                                FingerprintPersonCollectionViewer.Add(WinTasDataGridView.SelectedRows[i].DataBoundItem as Person);
                                _fingerInternalModel.Persons.Add(WinTasDataGridView.SelectedRows[i].DataBoundItem as Person);
                            }
                            else
                            {
                                // Only the names are changed on the stored entity; its card number
                                // and section stay as they are.
                                var helpDuplicatedPerson = _fingerInternalModel.Persons.FirstOrDefault(x => x.Perno == duplicatedPersonPersonalNumber);
                                if (helpDuplicatedPerson != null)
                                {
                                    helpDuplicatedPerson.FirstName = WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString();
                                    helpDuplicatedPerson.LastName = WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString();

                                }
                                // The matching viewer row gets the same names, so the list on
                                // screen shows what SaveChanges will write.
                                var helpRowIndex = FingerprintPersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn",
                                                                                          duplicatedPersonPersonalNumber);
                                FingerprintPersonCollectionViewer.Rows[helpRowIndex].FirstName = WinTasDataGridView.SelectedRows[i].Cells[1].Value.ToString();
                                FingerprintPersonCollectionViewer.Rows[helpRowIndex].LastName = WinTasDataGridView.SelectedRows[i].Cells[2].Value.ToString();

                            }
                        }
                        else if (WinTasDataGridView.SelectedRows[i].DataBoundItem.GetType() == typeof (DataRowView))
                        {
                            //پر کردن شماره کارت خالی با شماره پرسنلی
                            if (((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).CardNo == string.Empty)
                            {
                                ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).CardNo = ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Perno.ToString();
                            }

                            // Built from the Access row after an empty CardNo has been replaced by
                            // the Perno text. That replacement changes only the in-memory dataset
                            // row.
                            Person funForFill = new Person()
                                                    {
                                                        Perno = ((TasDb_87DataSet.PersonRow) ((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Perno,
                                                        CardNumber = ((TasDb_87DataSet.PersonRow) ((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).CardNo,
                                                        FirstName = ((TasDb_87DataSet.PersonRow) ((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Name,
                                                        LastName = ((TasDb_87DataSet.PersonRow)((DataRowView)WinTasDataGridView.SelectedRows[i].DataBoundItem).Row).Family
                                                    };

                            if (duplicatedPersonPersonalNumber == -1)
                            {
                                FingerprintPersonCollectionViewer.Add(funForFill);
                                _fingerInternalModel.Persons.Add(funForFill);
                            }
                            else
                            {
                                var helpDuplicatedPerson = _fingerInternalModel.Persons.FirstOrDefault(x => x.Perno == duplicatedPersonPersonalNumber);
                                if (helpDuplicatedPerson != null)
                                {
                                    helpDuplicatedPerson.FirstName = funForFill.FirstName;
                                    helpDuplicatedPerson.LastName = funForFill.LastName;
                                }
                                var helpRowIndex = FingerprintPersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn",duplicatedPersonPersonalNumber);
                                FingerprintPersonCollectionViewer.Rows[helpRowIndex].FirstName = funForFill.FirstName;
                                FingerprintPersonCollectionViewer.Rows[helpRowIndex].LastName = funForFill.LastName;

                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }

            #region MessageBox

            //Null Card Number Notification
            if (nullCardNumber.Count != 0)
            {
                var nullCardNumbers = "\r\n";

                foreach (var t in nullCardNumber)
                {
                    nullCardNumbers += t + "\r\n";
                }
                // Displays the collected entries one per line under the CardNumberIsNull heading.
                BRIRARIAMessageBoxListOfConfilict.Show(String.Format("{0} : {1}", MainResource.CardNumberIsNull, nullCardNumbers), MainResource.Alert, MessageBoxButtons.OK);

            }

            //DuplicateNoif
            if (duplicatePersons.Count == 1)
            {
                // A single duplicate uses the plain OK box. With two or more, the entries are
                // joined with CRLF, so "5 : A-B" and "7 : C-D" become "\r\n5 : A-B\r\n7 : C-D\r\n"
                // in the list box.
                BRIRARIAMessageBoxOk.Show(String.Format("{0}{1}", MainResource.DuplicatePerson, duplicatePersons[0]), MainResource.Alert, MessageBoxButtons.OK);
            }
            else if (duplicatePersons.Count > 1)
            {
                var allDuplicatePersons = "\r\n";
                allDuplicatePersons = duplicatePersons.Cast<object>().Aggregate(allDuplicatePersons, (current, fp) => current + (fp + ("\r\n")));
                if (duplicatePersons.Count > 0)
                {
                    BRIRARIAMessageBoxListOfConfilict.Show(
                        MainResource.DuplicatePerson + allDuplicatePersons, MainResource.Alert, MessageBoxButtons.OK);
                }
            }

            #endregion
        }

        /// <summary>
        /// دریافت اطلاعات از دایتابیس وین کارت
        /// </summary>
        /// <param name="duplicatePersons">لیست پرسنل تکراری</param>
        /// <param name="nullCardNumber">لیست پرسنل با شماره کارت خالی</param>
        private void GetWinkartPersons(ArrayList duplicatePersons, ArrayList nullCardNumber, ArrayList conflictedCardNumberAndPernoPersons)
        {
            //فراخوانی لیست پرسنل از دیتابیس فینگر
            var tmpPeople = _fingerInternalModel.Persons.ToList();
            //فراخوانی لیست پرسنل اضافه شده به جدول فینگر
            var awaitPersons = FingerprintPersonCollectionViewer.BindingSource.Cast<Person>().Where(item => !tmpPeople.Contains(item));
            // tmpPeople is the stored persons plus viewer items it does not already contain, so
            // the checks below also see persons added by earlier downloads that are not yet saved.
            foreach (var i in awaitPersons)
                tmpPeople.Add(i);

            #region بررسی همه یک به یک سطر های انتخاب شده دیتا گرید در دستور فور یچ
            // Rows whose bound item is not a Person are skipped without any message.
            foreach (DataGridViewRow t in WinkartDataGridView.SelectedRows)
            {
                var duplicated = false;
                var winkartPerson = t.DataBoundItem as Person;
                if (winkartPerson != null)
                {
                    // در صورتی که شماره پرسنلی شخص تصادف داشت
                    if (tmpPeople.Any(person => person.Perno == winkartPerson.Perno))
                    {
                        // A Perno match alone does not decide the outcome, because the conflict
                        // test below takes priority over the duplicate update.
                        duplicated = true;
                    }

                    /* در صورتی که شماره پرسنلی عدد استفاده شده توسط ب نام شخص دیگری که قبلا در فینگر وجود داشت،تصادف داشت،
                     * یا رشته شماره پرسنلی مشابه شماره پرسنلی شخص دیگر بود
                     */
                    if (
                        tmpPeople.Any(
                            person =>
                            (person.CardNumber == winkartPerson.CardNumber && person.Perno != winkartPerson.Perno) ||
                            (person.Perno.ToString() == winkartPerson.CardNumber && person.Perno != winkartPerson.Perno) ||
                            (person.CardNumber == winkartPerson.Perno.ToString() && person.Perno != winkartPerson.Perno)))
                    {
                        // A conflict means another person with a different Perno has the same card
                        // number, has a Perno equal to this card number, or has a card number
                        // equal to this Perno. Example: stored Perno 100 with card "200" conflicts
                        // with incoming Perno 200. Conflicting rows are neither added nor updated.
                        conflictedCardNumberAndPernoPersons.Add(winkartPerson.Perno + " : " +
                                                                            winkartPerson.FirstName + "-" +
                                                                            winkartPerson.LastName);
                    }
                    else if (duplicated)
                    {
                        // SingleOrDefault throws if two stored persons share this Perno. The
                        // exception leaves this method, so the messages below are not shown.
                        // DownloadButtonClick then shows it.
                        var helpDuplicatedPerson = _fingerInternalModel.Persons.SingleOrDefault(f => f.Perno == winkartPerson.Perno);
                        // The query reads only stored persons. A Perno that matched just a pending
                        // person in tmpPeople returns null here, and the row is skipped without
                        // any message.
                        if (helpDuplicatedPerson != null)
                        {
                            helpDuplicatedPerson.FirstName = winkartPerson.FirstName;
                            helpDuplicatedPerson.LastName = winkartPerson.LastName;
                            // Requires winkartPerson.Section to be non-null here and at the add
                            // below. The stored person's section changes only when a stored
                            // section has exactly that name; no new section is created.
                            if (!string.IsNullOrEmpty(winkartPerson.Section.Name))
                            {
                                var section = _fingerInternalModel.Sections.FirstOrDefault(f => f.Name.Equals(winkartPerson.Section.Name));
                                if (section != null)
                                    helpDuplicatedPerson.Section = section;
                            }
                        }
                    }
                    else if (winkartPerson.Perno != 0)
                    {
                        // A Perno of 0 is treated as missing. New persons are allowed I/O, and
                        // their Winkart Section is swapped for the context's section of the same
                        // name, so one section row per name is saved.
                        winkartPerson.IsIoAllowed = true;
                        winkartPerson.Section = AddSection(winkartPerson.Section.Name);
                        FingerprintPersonCollectionViewer.Add(winkartPerson);
                        _fingerInternalModel.Persons.Add(winkartPerson);
                        // Adding to tmpPeople makes a second selected row with the same Perno in
                        // this batch count as a duplicate.
                        tmpPeople.Add(winkartPerson);
                    }
                    else
                    {
                        // Rows with Perno 0 go to the list shown under the CardNumberIsNull
                        // heading.
                        nullCardNumber.Add(winkartPerson.Perno + " : " + winkartPerson.FirstName + "-" + winkartPerson.LastName);
                    }
                }
            }
            #endregion

            #region MessageBox

            //Null Card Number Notification
            if (nullCardNumber.Count != 0)
            {
                var nullCardNumbers = "\r\n";

                foreach (var t in nullCardNumber)
                {
                    nullCardNumbers += String.Format("{0}\r\n", t);
                }
                BRIRARIAMessageBoxOk.Show(String.Format("{0} : {1}", MainResource.CardNumberIsNull, nullCardNumbers), MainResource.Alert, MessageBoxButtons.OK);

            }

            //Duplicate cardnumber notification
            if (conflictedCardNumberAndPernoPersons.Count != 0)
            {
                var conflictedPernoCardNumber = "\r\n";

                foreach (var t in conflictedCardNumberAndPernoPersons)
                {
                    conflictedPernoCardNumber += String.Format("{0}\r\n", t);
                }
                // Conflicts are reported under the DuplicatePerson heading, one entry per line.
                BRIRARIAMessageBoxOk.Show(String.Format("{0} : {1}", MainResource.DuplicatePerson, conflictedPernoCardNumber), MainResource.Alert, MessageBoxButtons.OK);

            }

            //DuplicateNoif
            if (duplicatePersons.Count == 1)
            {
                BRIRARIAMessageBoxOk.Show(String.Format("{0}{1}", MainResource.DuplicatePerson, duplicatePersons[0]), MainResource.Alert, MessageBoxButtons.OK);
            }
            else
            {
                var allDuplicatePersons = "\r\n";

                foreach (var t in duplicatePersons)
                {
                    allDuplicatePersons += string.Format("{0}\r\n", t);
                }
                if (duplicatePersons.Count != 0)
                {
                    BRIRARIAMessageBoxListOfConfilict.Show(
                        MainResource.DuplicatePerson + allDuplicatePersons, MainResource.Alert, MessageBoxButtons.OK);
                }
            }

            #endregion
        }

        /// <summary>
        /// Walks the selected ETS rows from last to first. The grid generates its columns from the
        /// service data, and cells 0 to 4 are read as Perno, first name, last name, card number and
        /// section name.
        /// </summary>
        private void GetEtsPersons(ArrayList duplicatePersons, ArrayList nullCardNumber)
        {
            for (var i = etsDgv.SelectedRows.Count - 1; i >= 0; i--)
            {
                var duplicated = false;

                #region Validate Data

                try
                {
                    // Holds the Perno of the stored person the row matched. It is used to fill
                    // that person's blank fields below.
                    long helpDuplicatedPerson = 0;
                    foreach (var p in _fingerInternalModel.Persons)
                    {
                        if (String.Compare(etsDgv.SelectedRows[i].Cells[0].Value.ToString(), "") == 0 || etsDgv.SelectedRows[i].Cells[0].Value.ToString() == null || p.Perno == Convert.ToInt64(etsDgv.SelectedRows[i].Cells[0].Value))
                        {
                            helpDuplicatedPerson = Convert.ToInt64(etsDgv.SelectedRows[i].Cells[0].Value);
                            duplicatePersons.Add(String.Format("{0} : {1}-{2}", etsDgv.SelectedRows[i].Cells[0].Value,
                                                               etsDgv.SelectedRows[i].Cells[1].Value.ToString().
                                                                   Trim(),
                                                               etsDgv.SelectedRows[i].Cells[2].Value.ToString()
                                                                   .Trim()));

                            duplicated = true;
                            break;
                        }
                    }

                    if (duplicated == false)
                    {
                        foreach (Person p in FingerprintPersonCollectionViewer.BindingSource)
                        {
                            // This comparison parses the cell as a string, while the stored-person
                            // scan uses Convert.ToInt64.
                            if (p.Perno == long.Parse((string)etsDgv.SelectedRows[i].Cells[0].Value))
                            {
                                duplicatePersons.Add(etsDgv.SelectedRows[i].Cells[0].Value + " : " +
                                                     etsDgv.SelectedRows[i].Cells[1].Value.ToString().
                                                         Trim() + "-" +
                                                     etsDgv.SelectedRows[i].Cells[2].Value.ToString().
                                                         Trim());
                                duplicated = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        //اگر شخص تکراری وجود داشت، مشخصات خالی شخص در فینگر پر میشوند
                        var helper = _fingerInternalModel.Persons.FirstOrDefault(x => x.Perno == helpDuplicatedPerson);
                        if (string.Compare(helper.FirstName, string.Empty) == 0)
                        {
                            helper.FirstName = etsDgv.SelectedRows[i].Cells[1].Value.ToString();
                        }
                        if (string.Compare(helper.LastName, string.Empty) == 0)
                        {
                            helper.LastName = etsDgv.SelectedRows[i].Cells[2].Value.ToString();
                        }
                        if (string.Compare(helper.CardNumber, string.Empty) == 0)
                        {
                            helper.CardNumber = etsDgv.SelectedRows[i].Cells[3].Value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }

                #endregion

                // Exceptions while building the Person are swallowed, so that row is skipped
                // without a message.
                if (duplicated == false)
                {
                    try
                    {
                        var selectRow = new Person();
                        selectRow.Perno = Convert.ToInt64(etsDgv.SelectedRows[i].Cells[0].Value);
                        selectRow.FirstName = etsDgv.SelectedRows[i].Cells[1].Value.ToString();
                        selectRow.LastName = etsDgv.SelectedRows[i].Cells[2].Value.ToString();
                        
                        if (Convert.ToString(etsDgv.SelectedRows[i].Cells[3].Value) != string.Empty)
                        {
                            selectRow.CardNumber = etsDgv.SelectedRows[i].Cells[3].Value.ToString();
                        }
                        else
                        {
                            // The Perno text becomes the card number when cell 3 is empty, as on
                            // the other source paths.
                            selectRow.CardNumber = etsDgv.SelectedRows[i].Cells[0].Value.ToString();
                        }


                        // Fixed defaults for every ETS import: no I/O image, I/O allowed, not a
                        // manager.
                        selectRow.GetIoImage = false;
                        selectRow.IsIoAllowed = true;
                        selectRow.Manager = false;



                        try
                        {
                            // If cell 4 is empty or null, ToString throws and the catch assigns
                            // the first stored section instead. If no sections are stored, that
                            // also throws and the outer catch skips the row.
                            var helpGrid = etsDgv.SelectedRows[i].Cells[4].Value.ToString();
                            // A section is created only when no section, stored or added in
                            // this session, has this name; otherwise the existing one is assigned.
                            selectRow.Section = AddSection(helpGrid);

                        }
                        catch (Exception)
                        {
                            var section = _fingerInternalModel.Sections.Where(s => true).ToList();
                            selectRow.Section = section[0];
                        }

                        FingerprintPersonCollectionViewer.Add(selectRow);
                        _fingerInternalModel.Persons.Add(selectRow);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            #region MessageBox

            //Null Card Number Notification
            if (nullCardNumber.Count != 0)
            {
                var nullCardNumbers = "\r\n";

                foreach (var t in nullCardNumber)
                {
                    nullCardNumbers += t + "\r\n";
                }
                // Displays the collected entries one per line under the CardNumberIsNull heading.
                BRIRARIAMessageBoxListOfConfilict.Show(String.Format("{0} : {1}", MainResource.CardNumberIsNull, nullCardNumbers), MainResource.Alert, MessageBoxButtons.OK);

            }

            //DuplicateNoif
            if (duplicatePersons.Count == 1)
            {
                // One duplicate goes in an OK box; two or more are listed one per line in the list
                // box.
                BRIRARIAMessageBoxOk.Show(String.Format("{0}{1}", MainResource.DuplicatePerson, duplicatePersons[0]), MainResource.Alert, MessageBoxButtons.OK);
            }
            else if (duplicatePersons.Count > 1)
            {
                var allDuplicatePersons = "\r\n";
                allDuplicatePersons = duplicatePersons.Cast<object>().Aggregate(allDuplicatePersons, (current, fp) => current + (fp + ("\r\n")));
                if (duplicatePersons.Count > 0)
                {
                    BRIRARIAMessageBoxListOfConfilict.Show(
                        MainResource.DuplicatePerson + allDuplicatePersons, MainResource.Alert, MessageBoxButtons.OK);
                }
            }

            #endregion
        }
        #endregion

        private void SelectTasSystemButtonClick(object sender, EventArgs e)
        {
            // A new dialog on each click replaces the previous selection. Cancelling disables
            // Download at the end of this method.
            _selectTasSystemForm = new SelectTasSystemForm();
            if (_selectTasSystemForm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    #region Winkart
                    if (_selectTasSystemForm.IsWinkart == true)
                    {
                        WinkartDataGridView.Visible = true;
                        WinTasDataGridView.Visible = false;
                        etsDgv.Visible = false;
                        FillWinkartData(_selectTasSystemForm.DatabaseName, _selectTasSystemForm.ConnectionString);
                    }
                    #endregion
                    #region Ets
                    else if (_selectTasSystemForm.IsEts == true)
                    {
                        WinkartDataGridView.Visible = false;
                        WinTasDataGridView.Visible = false;

                        // The default BasicHttpBinding rejects responses larger than 65,536 bytes.
                        // Raising the limits to int.MaxValue lets a large person list arrive in a
                        // single response.
                        BasicHttpBinding binding = new BasicHttpBinding();
                        binding.MaxReceivedMessageSize = int.MaxValue;
                        binding.MaxBufferPoolSize = int.MaxValue;
                        binding.MaxBufferSize = int.MaxValue;
                        
                        etsDgv.Visible = true;
                        // The endpoint comes from application settings. The using block disposes
                        // the client after the single GetDevicePersons call.
                        using (EtsGeneralDataProviderServiceSoapClient.EtsGeneralDataProviderServiceSoapClient Ets =
                        new EtsGeneralDataProviderServiceSoapClient.EtsGeneralDataProviderServiceSoapClient(binding,
                        new EndpointAddress(new Uri(DeviceManagement.Properties.Settings.Default.EtsDataProviderAddress), new AddressHeader[0])))
                        {
                            try
                            {

                                etsDgv.DataSource = Ets.GetDevicePersons(DeviceManagement.EtsGeneralDataProviderServiceSoapClient.DeviceModuleType.Fing);
                            }
                            catch (Exception ex)
                            {
                                // A failed fetch only shows a message. Execution then continues,
                                // so Download is still enabled with an empty or earlier grid.
                                BRIRARIAMessageBoxOk.Show(
                                    MainResource.ErrorInFetchingDataFromAnotherSystem + Environment.NewLine + ex.Message,
                                    MainResource.Alert,
                                    MessageBoxButtons.OK);
                            }

                        };
                    }
                    #endregion
                    #region WindTas
                    else
                    {
                        WinkartDataGridView.Visible = false;
                        WinTasDataGridView.Visible = true;
                        etsDgv.Visible = false;

                        #region MySql
                        if (_selectTasSystemForm.IsMysqlDb == true)
                        {
                            // The same four grid columns serve both WinTas sources. Here they are
                            // pointed at Person property names because the grid is bound to a
                            // List<Person>.
                            Column1.DataPropertyName = "FirstName";
                            Column2.DataPropertyName = "LastName";
                            Column3.DataPropertyName = "CardNumber";
                            Column5.DataPropertyName = "Perno";

                            MySqlConnection conn = new MySqlConnection(_selectTasSystemForm.ConnectionString);
                            string strForMySql = string.Empty;
                            try
                            {
                                WinTasDataGridView.DataSource = null;

                                WinTasDataGridView.Rows.Clear();

                                conn.Open();

                                strForMySql = "SELECT * FROM Person";

                                MySqlCommand cmd = new MySqlCommand(strForMySql, conn);
                                MySqlDataReader dataReader = cmd.ExecuteReader();

                                // Every row of the Person table becomes a Person, with Perno,
                                // CardNo, Name and Family mapped to Perno, CardNumber, FirstName
                                // and LastName. A Perno that is not numeric throws and is handled
                                // by the outer catch, which returns before Download is enabled.
                                WinkartData = new List<Person>();
                                while (dataReader.Read())
                                {
                                    WinkartData.Add(new Person()
                                    {
                                        Perno = Convert.ToInt64(dataReader["Perno"].ToString()),
                                        CardNumber = dataReader["CardNo"].ToString(),
                                        FirstName = dataReader["Name"].ToString(),
                                        LastName = dataReader["Family"].ToString()

                                    });

                                }
                                dataReader.Close();

                                // Reuses WinkartData and view1BindingSource, the same list and
                                // binding used by the Winkart path.
                                view1BindingSource.DataSource = WinkartData;
                                WinTasDataGridView.DataSource = view1BindingSource;
                                conn.Close();
                            }
                            catch (MySqlException ex)
                            {
                                // MySQL error 0 is reported as a connection failure and 1045 as
                                // bad credentials; other numbers show the full exception. Only
                                // MySqlException is handled here.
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
                        #endregion

                        #region Access

                        else
                        {
                            // For Access, the columns are pointed at the dataset's own column
                            // names.
                            Column1.DataPropertyName = "Name";
                            Column2.DataPropertyName = "Family";
                            Column3.DataPropertyName = "CardNo";
                            Column5.DataPropertyName = "Perno";
                            RefreshWintasConnectionString();
                            WinkartDataGridView.Visible = false;
                            WinTasDataGridView.Visible = true;
                            WintaspersonTableAdapter = new PersonTableAdapter();
                            // Overrides the adapter's connection string with the Jet 4.0 OLE DB
                            // provider and the Access file path stored in settings.
                            WintaspersonTableAdapter.Connection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DeviceManagement.Properties.Settings.Default.WinTasAccess;
                            WintaspersonTableAdapter.Fill(tasDb_87DataSet.Person);

                            // Binds the grid directly to the filled table, replacing the binding
                            // source that RefreshWintasConnectionString set.
                            WinTasDataGridView.DataSource = tasDb_87DataSet.Person;
                        }
                        #endregion
                    }

                    #endregion
                }
                catch (Exception ex)
                {
                    // Any other load failure is shown twice, once briefly and once as the full
                    // exception. The return skips enabling Download.
                    BRIRARIAMessageBoxOk.Show(
                                    MainResource.ErrorInFetchingDataFromAnotherSystem + Environment.NewLine + ex.Message,
                                    MainResource.Alert,
                                    MessageBoxButtons.OK);
                    MessageBox.Show(ex.ToString());
                    return;
                }

                

                DownloadButton.Enabled = true;
                // The TAS finder stays enabled if either the Winkart or the WinTas grid has no
                // rows, and is disabled only when both have rows.
                if (WinkartDataGridView.Rows.Count == 0 || WinTasDataGridView.Rows.Count == 0)
                    TASFindPersonTableLayoutPanel.Enabled = true;
                else
                    TASFindPersonTableLayoutPanel.Enabled = false;
                //در صورتی که جدول اشخاص در دیتابیس فینگر خالی باشد،فرم یافتن شخص در فینگر را غیرفعال نماید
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
                DownloadButton.Enabled = false;
            }
        }

        /// <summary>
        /// Creates a new, empty WinTas dataset and binds it through WintasPersonBindingSource,
        /// whose DataMember is "Person". When the Access path setting is empty it only warns and
        /// returns, and the caller goes on to fill the existing dataset.
        /// </summary>
        private void RefreshWintasConnectionString()
        {
            if (string.IsNullOrEmpty(DeviceManagement.Properties.Settings.Default.WinTasAccess))
            {
                BRIRARIAMessageBoxOk.Show(MainResource.TasDBNotSelected, MainResource.Alert, MessageBoxButtons.OK);
                return;
            }
            tasDb_87DataSet = new TasDb_87DataSet();
            ((System.ComponentModel.ISupportInitialize)(this.tasDb_87DataSet)).BeginInit();
            // The dataset name is set to the Access path from settings.
            this.tasDb_87DataSet.DataSetName = DeviceManagement.Properties.Settings.Default.WinTasAccess;
            this.tasDb_87DataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            this.WintasPersonBindingSource.DataSource = tasDb_87DataSet;
            this.WinTasDataGridView.DataSource = this.WintasPersonBindingSource;
            ((System.ComponentModel.ISupportInitialize)(this.tasDb_87DataSet)).EndInit();
        }

        private void FillWinkartData(string databaseName, string connectionString)
        {
            // databaseName is not read here; only the connection string reaches AccessToWinKart.
            _accesswinkart = new AccessToWinKart(connectionString);
            // The current date string from BRIRARIADateTime has its slashes removed and is parsed
            // as one integer, which is passed to the Winkart query. Any other non-digit character
            // left in the string makes int.Parse throw.
            WinkartData = _accesswinkart.GetPersonsListFromWinkart(int.Parse(BRIRARIA.Common.BRIRARIADateTime.DateToString(DateTime.Now, false, false, false, true).Replace("/", "")));
            view1BindingSource.DataSource = WinkartData;
            WinkartDataGridView.DataSource = view1BindingSource; 
        }
        /// <summary>
        /// The source list for view1BindingSource, shared by the Winkart and MySQL paths.
        /// </summary>
        public List<Person> WinkartData { get; set; }

        private void SavePersonsButtonClick(object sender, EventArgs e)
        {
            try
            {
                // A single SaveChanges writes every pending add and every name, card or section
                // edit from all downloads since the last save. On failure the exception is shown
                // and the changes stay pending.
                _fingerInternalModel.SaveChanges();
                BRIRARIAMessageBoxOk.Show(
                    MainResource.EndOfOperationYouCanCloseWindow, string.Empty, MessageBoxButtons.OK);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void RemovePersonButtonClick(object sender, EventArgs e)
        {
            // Removed persons that are not stored yet are dropped from the pending adds too, so
            // Save does not write them.
            foreach (var person in FingerprintPersonCollectionViewer.SelectedItems.Where(p => _fingerInternalModel.Entry(p).State == System.Data.Entity.EntityState.Added))
                _fingerInternalModel.Persons.Remove(person);
            // Removing items from the viewer does not delete stored persons. The Remove button is
            // enabled only when the current person is not stored.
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

        #endregion

        private void TransferPersonFormLoad(object sender, EventArgs e)
        {
            // Remove stays disabled until a selection change finds a person that is not yet
            // stored.
            RemovePersonButton.Enabled = false;
        }

        /// <summary>
        /// انتخاب تمام افرادی که به جدول اضافه شده اند اما در دیتا بیس فینگر نیستند
        /// </summary>
        /// <param name="sender">منبع رخداد</param>
        /// <param name="e">اطلاعات رخداد</param>
        private void FingSelectAllButtonClick(object sender, EventArgs e)
        {
            // Selects every viewer row whose Perno is not in the database, which covers the
            // pending downloads. Each row runs its own Any query against the database.
            foreach (var personRow in FingerprintPersonCollectionViewer.Rows.Where(person => !_fingerInternalModel.Persons.Any(f => f.Perno == person.Perno)))
            {
                FingerprintPersonCollectionViewer.SelectItem(personRow);
            }
        }

        private void FingerprintPersonCollectionViewerSelectionChanged(object sender, EventArgs e)
        {
            // Only the current item is checked, not every selected item. Remove is enabled when
            // that person's Perno is not stored.
            if(FingerprintPersonCollectionViewer.Current==null)
            {
                RemovePersonButton.Enabled = false;
            }
            else
                RemovePersonButton.Enabled = !(_fingerInternalModel.Persons.Any(f => f.Perno == FingerprintPersonCollectionViewer.Current.Perno));
        }

        private void FindTextBoxTextChanged(object sender, EventArgs e)
        {
            // Combo index 0 searches by Perno, 1 by card number, 2 by last name and 3 by first
            // name, using the viewer's column names.
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                // Mono raises TextChanged while Text still holds the mask's prompt characters,
                // so they are trimmed before the digits are read.
                if (FindTextBox.Text.Trim(FindTextBox.PromptChar) != string.Empty)
                                FingerprintPersonCollectionViewer.Find("pernoDataGridViewTextBoxColumn", int.Parse(FindTextBox.Text.Trim(FindTextBox.PromptChar)));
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

        private void SelectNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectNameComboBox.SelectedIndex == 0)
            {
                // Ten zeros in the mask allow only digits, up to ten of them, for the Perno
                // search.
                FindTextBox.Mask = "0000000000";
                FindTextBox.Focus();
                FindTextBox.SelectAll();
            }
            else
            {
                FindTextBox.Mask = string.Empty;
            }
            // Cleared after the mask changes (Mono keeps the prompt characters in Text when the
            // mask is removed); clearing raises TextChanged, and the empty-text checks in the
            // finder skip the search.
            FindTextBox.Text = string.Empty;
        }

        private void SelectNameTasComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the text first raises TextChanged with an empty string, which every search
            // branch skips. Both branches leave the mask empty, so TAS searches accept any text.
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

        private void FindTasTextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                // Searches only the Winkart or WinTas grid, whichever is visible; the ETS grid has
                // no search. Exceptions are swallowed, such as int.Parse on non-numeric text in a
                // WinTas Perno search.
                if (WinkartDataGridView.Visible == true)
                    WinkartGridSearch();
                else if (WinTasDataGridView.Visible == true)
                    WintasGridSearch();
            }
            catch (Exception)
            {

            }
        }

        private void WinkartGridSearch()
        {
            // Index 0 searches by Perno, 1 by last name and 2 by first name, using the Winkart
            // grid's column names.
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

        private void WintasGridSearch()
        {
            if (SelectNameTASComboBox.SelectedIndex == 0)
            {
                // Column5 holds Perno, Column2 the last name and Column1 the first name. The Perno
                // text is parsed first, so "0123" is searched as 123 and matches a cell showing
                // "123".
                if (FindTASTextBox.Text != string.Empty)
                    FindWintasPerson("Column5", int.Parse(FindTASTextBox.Text));
            }
            else if (SelectNameTASComboBox.SelectedIndex == 1)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWintasPerson("Column2", FindTASTextBox.Text);
            }
            else if (SelectNameTASComboBox.SelectedIndex == 2)
            {
                if (FindTASTextBox.Text != string.Empty)
                    FindWintasPerson("Column1", FindTASTextBox.Text);
            }
        }

        /// <summary>
        /// Moves the current cell to the first row whose trimmed value equals the search text and
        /// returns that row index. Otherwise it selects the first row that contains the text and
        /// still returns -1. For the contains test, both sides fold the two variant forms of ye and
        /// kaf onto one form, so either spelling matches.
        /// </summary>
        public int FindWinkartPerson(string name, object value)
        {
            var similarCell = -1;
            for (var i = 0; i < WinkartDataGridView.Rows.Count; i++)
            {
                // A null cell value throws here; FindTasTextBoxTextChanged swallows the exception.
                if (WinkartDataGridView.Rows[i].Cells[name].Value.ToString().Trim() == value.ToString().Trim())
                {
                    WinkartDataGridView.CurrentCell = WinkartDataGridView.Rows[i].Cells[name];
                    return i;
                }
                else if(WinkartDataGridView.Rows[i].Cells[name].Value.ToString().Trim().Replace("ی", "ي").Replace("ک", "ك").
                    Contains(value.ToString().Replace("ی", "ي").Replace("ک", "ك").Trim()))
                {
                    if (similarCell == -1)
                    {
                        similarCell = i;
                    }
                }
            }
            if (similarCell!=-1)
            {
                WinkartDataGridView.CurrentCell = WinkartDataGridView.Rows[similarCell].Cells[name];

            }
            return -1;
        }

        /// <summary>
        /// Like FindWinkartPerson, but without trimming or letter folding. The fallback is the
        /// first row whose value starts with the text, and the method returns -1 when only that
        /// prefix match was found.
        /// </summary>
        public int FindWintasPerson(string name, object value)
        {
            var similarCell = -1;
            for (int i = 0; i < WinTasDataGridView.Rows.Count; i++)
            {
                if (WinTasDataGridView.Rows[i].Cells[name].Value.ToString() == value.ToString())
                {
                    WinTasDataGridView.CurrentCell = WinTasDataGridView.Rows[i].Cells[name];
                    return i;
                }
                else if (WinTasDataGridView.Rows[i].Cells[name].Value.ToString().StartsWith(value.ToString()))
                {
                    if (similarCell == -1)
                    {
                        similarCell = i;
                    }
                }
            }
            if (similarCell != -1)
            {
                WinTasDataGridView.CurrentCell = WinTasDataGridView.Rows[similarCell].Cells[name];

            }
            return -1;
        }

        private void TransferPersonFormLeave(object sender, EventArgs e)
        {
            // Disposes the context shared by every handler. Download, Save, Remove and the select
            // handlers all need it, so they only work before this event.
            _fingerInternalModel.Dispose();
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
        }

        private void WinkartDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes only the designer container; the data context is disposed in the Leave handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the three source grids in panel1, and SelectTasSystemButtonClick shows one at a
        /// time. The Winkart and WinTas grids use fixed columns, while etsDgv builds its columns
        /// from the service data, which fixes the cell indexes GetEtsPersons reads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferPersonForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.FingerFindPersonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SelectNameComboBox = new System.Windows.Forms.ComboBox();
            this.FindTextBox = new System.Windows.Forms.MaskedTextBox();
            this.SavePersonsButton = new System.Windows.Forms.Button();
            this.FingSelectAllButton = new System.Windows.Forms.Button();
            this.FingerprintPersonCollectionViewer = new BRIRARIA.Information.Controls.PersonCollectionViewer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.TASFindPersonTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.SelectNameTASComboBox = new System.Windows.Forms.ComboBox();
            this.FindTASTextBox = new System.Windows.Forms.MaskedTextBox();
            this.RefreshButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.etsDgv = new System.Windows.Forms.DataGridView();
            this.WinkartDataGridView = new System.Windows.Forms.DataGridView();
            this.FirstName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Perno = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Section = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.view1BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.WinTasDataGridView = new System.Windows.Forms.DataGridView();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WintasPersonBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DownloadButton = new System.Windows.Forms.Button();
            this.SelectTASSystemButton = new System.Windows.Forms.Button();
            this.RemovePersonButton = new System.Windows.Forms.Button();
            this.briraRiaDataSet = new DeviceManagement.BRIRARIADataSet();
            this.view1TableAdapter = new DeviceManagement.BRIRARIADataSetTableAdapters.View1TableAdapter();
            this.tableLayoutPanel7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.FingerFindPersonTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.TASFindPersonTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.etsDgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinkartDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.view1BindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinTasDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.WintasPersonBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.briraRiaDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.groupBox6, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.DownloadButton, 2, 1);
            this.tableLayoutPanel7.Controls.Add(this.SelectTASSystemButton, 2, 5);
            this.tableLayoutPanel7.Controls.Add(this.RemovePersonButton, 2, 3);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.tableLayoutPanel7.SetColumnSpan(this.groupBox6, 2);
            this.groupBox6.Controls.Add(this.tableLayoutPanel8);
            this.groupBox6.ForeColor = System.Drawing.Color.Black;
            this.groupBox6.Name = "groupBox6";
            this.tableLayoutPanel7.SetRowSpan(this.groupBox6, 7);
            this.groupBox6.TabStop = false;
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.FingerFindPersonTableLayoutPanel, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.SavePersonsButton, 3, 2);
            this.tableLayoutPanel8.Controls.Add(this.FingSelectAllButton, 1, 2);
            this.tableLayoutPanel8.Controls.Add(this.FingerprintPersonCollectionViewer, 0, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            // 
            // FingerFindPersonTableLayoutPanel
            // 
            resources.ApplyResources(this.FingerFindPersonTableLayoutPanel, "FingerFindPersonTableLayoutPanel");
            this.tableLayoutPanel8.SetColumnSpan(this.FingerFindPersonTableLayoutPanel, 5);
            this.FingerFindPersonTableLayoutPanel.Controls.Add(this.pictureBox1, 0, 0);
            this.FingerFindPersonTableLayoutPanel.Controls.Add(this.SelectNameComboBox, 1, 0);
            this.FingerFindPersonTableLayoutPanel.Controls.Add(this.FindTextBox, 2, 0);
            this.FingerFindPersonTableLayoutPanel.Name = "FingerFindPersonTableLayoutPanel";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SelectNameComboBox
            // 
            resources.ApplyResources(this.SelectNameComboBox, "SelectNameComboBox");
            this.SelectNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectNameComboBox.FormattingEnabled = true;
            this.SelectNameComboBox.Items.AddRange(new object[] {
            resources.GetString("SelectNameComboBox.Items"),
            resources.GetString("SelectNameComboBox.Items1"),
            resources.GetString("SelectNameComboBox.Items2"),
            resources.GetString("SelectNameComboBox.Items3")});
            this.SelectNameComboBox.Name = "SelectNameComboBox";
            this.SelectNameComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectNameComboBoxSelectedIndexChanged);
            // 
            // FindTextBox
            // 
            resources.ApplyResources(this.FindTextBox, "FindTextBox");
            this.FindTextBox.Name = "FindTextBox";
            this.FindTextBox.TextChanged += new System.EventHandler(this.FindTextBoxTextChanged);
            // 
            // SavePersonsButton
            // 
            resources.ApplyResources(this.SavePersonsButton, "SavePersonsButton");
            this.SavePersonsButton.ForeColor = System.Drawing.Color.Black;
            this.SavePersonsButton.Image = global::DeviceManagement.Properties.Resources.saveandnew36x36_copy1;
            this.SavePersonsButton.Name = "SavePersonsButton";
            this.SavePersonsButton.UseVisualStyleBackColor = true;
            this.SavePersonsButton.Click += new System.EventHandler(this.SavePersonsButtonClick);
            // 
            // FingSelectAllButton
            // 
            resources.ApplyResources(this.FingSelectAllButton, "FingSelectAllButton");
            this.FingSelectAllButton.ForeColor = System.Drawing.Color.Black;
            this.FingSelectAllButton.Name = "FingSelectAllButton";
            this.FingSelectAllButton.UseVisualStyleBackColor = true;
            this.FingSelectAllButton.Click += new System.EventHandler(this.FingSelectAllButtonClick);
            // 
            // FingerprintPersonCollectionViewer
            // 
            resources.ApplyResources(this.FingerprintPersonCollectionViewer, "FingerprintPersonCollectionViewer");
            this.FingerprintPersonCollectionViewer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tableLayoutPanel8.SetColumnSpan(this.FingerprintPersonCollectionViewer, 5);
            this.FingerprintPersonCollectionViewer.DataSource = null;
            this.FingerprintPersonCollectionViewer.ForeColor = System.Drawing.Color.Black;
            this.FingerprintPersonCollectionViewer.IsFind = false;
            this.FingerprintPersonCollectionViewer.Name = "FingerprintPersonCollectionViewer";
            this.FingerprintPersonCollectionViewer.SelectionChanged += new System.EventHandler(this.FingerprintPersonCollectionViewerSelectionChanged);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.tableLayoutPanel7.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Name = "groupBox1";
            this.tableLayoutPanel7.SetRowSpan(this.groupBox1, 7);
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.TASFindPersonTableLayoutPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.RefreshButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.SelectAllButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // TASFindPersonTableLayoutPanel
            // 
            resources.ApplyResources(this.TASFindPersonTableLayoutPanel, "TASFindPersonTableLayoutPanel");
            this.tableLayoutPanel1.SetColumnSpan(this.TASFindPersonTableLayoutPanel, 5);
            this.TASFindPersonTableLayoutPanel.Controls.Add(this.pictureBox2, 0, 0);
            this.TASFindPersonTableLayoutPanel.Controls.Add(this.SelectNameTASComboBox, 1, 0);
            this.TASFindPersonTableLayoutPanel.Controls.Add(this.FindTASTextBox, 2, 0);
            this.TASFindPersonTableLayoutPanel.Name = "TASFindPersonTableLayoutPanel";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // SelectNameTASComboBox
            // 
            resources.ApplyResources(this.SelectNameTASComboBox, "SelectNameTASComboBox");
            this.SelectNameTASComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SelectNameTASComboBox.FormattingEnabled = true;
            this.SelectNameTASComboBox.Items.AddRange(new object[] {
            resources.GetString("SelectNameTASComboBox.Items"),
            resources.GetString("SelectNameTASComboBox.Items1"),
            resources.GetString("SelectNameTASComboBox.Items2")});
            this.SelectNameTASComboBox.Name = "SelectNameTASComboBox";
            this.SelectNameTASComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectNameTasComboBoxSelectedIndexChanged);
            // 
            // FindTASTextBox
            // 
            resources.ApplyResources(this.FindTASTextBox, "FindTASTextBox");
            this.FindTASTextBox.Name = "FindTASTextBox";
            this.FindTASTextBox.TextChanged += new System.EventHandler(this.FindTasTextBoxTextChanged);
            // 
            // RefreshButton
            // 
            resources.ApplyResources(this.RefreshButton, "RefreshButton");
            this.RefreshButton.ForeColor = System.Drawing.Color.Black;
            this.RefreshButton.Image = global::DeviceManagement.Properties.Resources.refresh36x361;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.UseVisualStyleBackColor = true;
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // SelectAllButton
            // 
            resources.ApplyResources(this.SelectAllButton, "SelectAllButton");
            this.SelectAllButton.ForeColor = System.Drawing.Color.Black;
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.UseVisualStyleBackColor = true;
            this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButtonClick);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 5);
            this.panel1.Controls.Add(this.etsDgv);
            this.panel1.Controls.Add(this.WinkartDataGridView);
            this.panel1.Controls.Add(this.WinTasDataGridView);
            this.panel1.Name = "panel1";
            // 
            // etsDgv
            // 
            resources.ApplyResources(this.etsDgv, "etsDgv");
            this.etsDgv.AllowUserToAddRows = false;
            this.etsDgv.AllowUserToDeleteRows = false;
            this.etsDgv.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.etsDgv.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.etsDgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.etsDgv.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.etsDgv.Name = "etsDgv";
            this.etsDgv.ReadOnly = true;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Teal;
            this.etsDgv.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.etsDgv.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.etsDgv.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.etsDgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // WinkartDataGridView
            // 
            resources.ApplyResources(this.WinkartDataGridView, "WinkartDataGridView");
            this.WinkartDataGridView.AllowUserToAddRows = false;
            this.WinkartDataGridView.AllowUserToDeleteRows = false;
            this.WinkartDataGridView.AutoGenerateColumns = false;
            this.WinkartDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.WinkartDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.WinkartDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.WinkartDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FirstName,
            this.LastName,
            this.Perno,
            this.Section});
            this.WinkartDataGridView.DataSource = this.view1BindingSource;
            this.WinkartDataGridView.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.WinkartDataGridView.Name = "WinkartDataGridView";
            this.WinkartDataGridView.ReadOnly = true;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Teal;
            this.WinkartDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.WinkartDataGridView.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.WinkartDataGridView.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.WinkartDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.WinkartDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.WinkartDataGridView_CellContentClick);
            // 
            // FirstName
            // 
            this.FirstName.DataPropertyName = "FirstName";
            resources.ApplyResources(this.FirstName, "FirstName");
            this.FirstName.Name = "FirstName";
            this.FirstName.ReadOnly = true;
            // 
            // LastName
            // 
            this.LastName.DataPropertyName = "LastName";
            resources.ApplyResources(this.LastName, "LastName");
            this.LastName.Name = "LastName";
            this.LastName.ReadOnly = true;
            // 
            // Perno
            // 
            this.Perno.DataPropertyName = "Perno";
            resources.ApplyResources(this.Perno, "Perno");
            this.Perno.Name = "Perno";
            this.Perno.ReadOnly = true;
            // 
            // Section
            // 
            this.Section.DataPropertyName = "Section";
            resources.ApplyResources(this.Section, "Section");
            this.Section.Name = "Section";
            this.Section.ReadOnly = true;
            // 
            // WinTasDataGridView
            // 
            resources.ApplyResources(this.WinTasDataGridView, "WinTasDataGridView");
            this.WinTasDataGridView.AllowUserToAddRows = false;
            this.WinTasDataGridView.AllowUserToDeleteRows = false;
            this.WinTasDataGridView.AutoGenerateColumns = false;
            this.WinTasDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(225)))), ((int)(((byte)(232)))));
            this.WinTasDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.WinTasDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.WinTasDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column5,
            this.Column1,
            this.Column2,
            this.Column3});
            this.WinTasDataGridView.DataSource = this.WintasPersonBindingSource;
            this.WinTasDataGridView.GridColor = System.Drawing.SystemColors.AppWorkspace;
            this.WinTasDataGridView.Name = "WinTasDataGridView";
            this.WinTasDataGridView.ReadOnly = true;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Teal;
            this.WinTasDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.WinTasDataGridView.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.WinTasDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "Perno";
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "FirstName";
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "LastName";
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "CardNumber";
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // WintasPersonBindingSource
            // 
            this.WintasPersonBindingSource.DataMember = "Person";
            // 
            // DownloadButton
            // 
            resources.ApplyResources(this.DownloadButton, "DownloadButton");
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.UseVisualStyleBackColor = true;
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButtonClick);
            // 
            // SelectTASSystemButton
            // 
            resources.ApplyResources(this.SelectTASSystemButton, "SelectTASSystemButton");
            this.SelectTASSystemButton.Image = global::DeviceManagement.Properties.Resources.tick42x423;
            this.SelectTASSystemButton.Name = "SelectTASSystemButton";
            this.SelectTASSystemButton.UseVisualStyleBackColor = true;
            this.SelectTASSystemButton.Click += new System.EventHandler(this.SelectTasSystemButtonClick);
            // 
            // RemovePersonButton
            // 
            resources.ApplyResources(this.RemovePersonButton, "RemovePersonButton");
            this.RemovePersonButton.Name = "RemovePersonButton";
            this.RemovePersonButton.UseVisualStyleBackColor = true;
            this.RemovePersonButton.Click += new System.EventHandler(this.RemovePersonButtonClick);
            // 
            // briraRiaDataSet
            // 
            this.briraRiaDataSet.DataSetName = "BRIRARIADataSet";
            this.briraRiaDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // view1TableAdapter
            // 
            this.view1TableAdapter.ClearBeforeFill = true;
            // 
            // TransferPersonForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
            this.Controls.Add(this.tableLayoutPanel7);
            this.Name = "TransferPersonForm";
            this.Load += new System.EventHandler(this.TransferPersonFormLoad);
            this.Leave += new System.EventHandler(this.TransferPersonFormLeave);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.FingerFindPersonTableLayoutPanel.ResumeLayout(false);
            this.FingerFindPersonTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.TASFindPersonTableLayoutPanel.ResumeLayout(false);
            this.TASFindPersonTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.etsDgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinkartDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.view1BindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WinTasDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.WintasPersonBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.briraRiaDataSet)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.Button SavePersonsButton;
        private System.Windows.Forms.Button FingSelectAllButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button RefreshButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.Button DownloadButton;
        private BRIRARIA.Information.Controls.PersonCollectionViewer FingerprintPersonCollectionViewer;
        private System.Windows.Forms.DataGridView WinTasDataGridView;
        private System.Windows.Forms.Button SelectTASSystemButton;
        /// <summary>
        /// Not created by the designer; RefreshWintasConnectionString replaces it on each Access
        /// selection.
        /// </summary>
        private TasDb_87DataSet tasDb_87DataSet;
        private System.Windows.Forms.BindingSource WintasPersonBindingSource;
        /// <summary>
        /// Created in the Access branch of SelectTasSystemButtonClick, which then fills
        /// tasDb_87DataSet.Person with it.
        /// </summary>
        private DeviceManagement.TasDb_87DataSetTableAdapters.PersonTableAdapter WintaspersonTableAdapter;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView WinkartDataGridView;
        private System.Windows.Forms.Button RemovePersonButton;
        private System.Windows.Forms.TableLayoutPanel FingerFindPersonTableLayoutPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox SelectNameComboBox;
        private System.Windows.Forms.MaskedTextBox FindTextBox;
        private System.Windows.Forms.TableLayoutPanel TASFindPersonTableLayoutPanel;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ComboBox SelectNameTASComboBox;
        private System.Windows.Forms.MaskedTextBox FindTASTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn pERNODataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn fIRSTNAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lASTNAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kARTNODataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pERNODataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private BRIRARIADataSet briraRiaDataSet;
        /// <summary>
        /// Bound to WinkartData. Both the Winkart grid and, for MySQL, the WinTas grid read from
        /// it.
        /// </summary>
        private System.Windows.Forms.BindingSource view1BindingSource;
        private DeviceManagement.BRIRARIADataSetTableAdapters.View1TableAdapter view1TableAdapter;
        private System.Windows.Forms.DataGridViewTextBoxColumn cardNoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn familyDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FirstName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Perno;
        private System.Windows.Forms.DataGridViewTextBoxColumn Section;
        /// <summary>
        /// This column and Column1 to Column3 have their DataPropertyName rewritten at runtime:
        /// Person property names for MySQL, table column names for Access.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        /// <summary>
        /// Shown only for ETS. Its rows come straight from GetDevicePersons.
        /// </summary>
        private System.Windows.Forms.DataGridView etsDgv;

        #endregion
    }
}
