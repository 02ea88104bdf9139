/*
 * Copies the fingerprint rows selected in the grid into the PC database, matching, creating or
 * updating Person records along the way, and also holds the control's in-panel message box and
 * disconnect logic. CopySelectedUserTemplatesToPc first widens the selection through
 * ChangeSelected when the enroll mode needs it. It then walks the selected rows in PersonID and
 * FingerIndex order, reconciles each row's Person with the _fingerprintModel context according to
 * the clock type and ClockSetting.ExportType, and hands each fingerprint to CopyUserTemplateToPc.
 * Card-number clashes in export type 1 are recorded in _virtualPersonsList. Disconnect and
 * CheckBackgroundWorker share the backgroundWorker and the _bkWorkerErrorMsg and _isDeviceIoError
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using BrirariaClocks;
using BRIRARIA.FingerprintManagement.DataLayer.HelperClasses;
using System.Data.Entity;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
        #region Page Methods
        /// <summary>
        /// Shows the in-control message panel in place of a modal dialog and sets NeedAttention.
        /// Off the UI thread it marshals the same steps through Invoke, because WinForms controls
        /// may only be touched from the thread that created them. Only Hand and Question get
        /// special colours. MessageBoxIcon.Error, Stop and Hand share one enum value, so Error
        /// messages also appear in red. Any button set other than OK or YesNo leaves all three
        /// buttons hidden.
        /// </summary>
        private void ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                {
                    NeedAttention = true;
                    // Centres the panel over the fingerprint grid. For example, a grid 800 wide
                    // and a panel 300 wide give Left = (800 - 300) / 2 = 250.
                    panelMessage.Left = (sensorFingerprintCollectionViewer1.Width - panelMessage.Width) / 2;
                    panelMessage.Top = (sensorFingerprintCollectionViewer1.Height - panelMessage.Height) / 2;
                    lblMsg.Text = message;
                    switch (icon)
                    {
                        case MessageBoxIcon.Hand:
                            lblMsg.ForeColor = Color.Red;
                            break;
                        case MessageBoxIcon.Question:
                            lblMsg.ForeColor = Color.Green;
                            break;
                        default:
                            lblMsg.ForeColor = Color.Black;
                            break;
                    }
                    // All buttons are hidden first so that none stays visible from an earlier
                    // message that used a different button set.
                    btnOk.Visible = false;
                    btnYes.Visible = false;
                    btnNo.Visible = false;
                    switch (buttons)
                    {
                        case MessageBoxButtons.OK:
                            btnOk.Visible = true;
                            break;
                        case MessageBoxButtons.YesNo:
                            btnYes.Visible = true;
                            btnNo.Visible = true;
                            break;
                    }
                    panelMessage.Visible = true;
                }));
            }
            else
            {
                NeedAttention = true;
                // This branch runs the same steps directly because the caller is already on the UI
                // thread.
                panelMessage.Left = (sensorFingerprintCollectionViewer1.Width - panelMessage.Width) / 2;
                panelMessage.Top = (sensorFingerprintCollectionViewer1.Height - panelMessage.Height) / 2;
                lblMsg.Text = message;
                switch (icon)
                {
                    case MessageBoxIcon.Hand:
                        lblMsg.ForeColor = Color.Red;
                        break;
                    case MessageBoxIcon.Question:
                        lblMsg.ForeColor = Color.Green;
                        break;
                    default:
                        lblMsg.ForeColor = Color.Black;
                        break;
                }
                btnOk.Visible = false;
                btnYes.Visible = false;
                btnNo.Visible = false;
                switch (buttons)
                {
                    case MessageBoxButtons.OK:
                        btnOk.Visible = true;
                        break;
                    case MessageBoxButtons.YesNo:
                        btnYes.Visible = true;
                        btnNo.Visible = true;
                        break;
                }
                panelMessage.Visible = true;
            }
        }


        /// <summary>
        /// Cancels pending jobs and blocks until the background worker has finished. It returns at
        /// once when the worker is idle.
        /// </summary>
        private void CheckBackgroundWorker()
        {
            if (!backgroundWorker.IsBusy)
                return;
            CancelPendingJobs();
            // The worker's completion is posted back to this UI thread, and IsBusy clears only
            // when that posted completion runs. Application.DoEvents pumps messages so the
            // completion can run. Without it this loop would never end. The 100 ms sleep keeps the
            // wait from spinning the CPU.
            while (backgroundWorker.IsBusy)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }

        public ClockSetting ClockSetting
        {
            get { return _clockSetting; }
        }

        public bool NeedAttention { get; private set; }

        public ClockState ClockState { get; private set; }


        public bool Busy { get; private set; }

        /// <summary>
        /// True while any of the three pending lists for copy-to-PC, copy-to-device and delete
        /// holds an entry, or while delete-all is flagged. An empty state therefore reads as
        /// unchanged.
        /// </summary>
        public bool Changed
        {
            get { return _mustCopy2PcFingerprints.Count > 0 || _mustCopy2DeviceFingerprints.Count > 0 || _mustDeleteFingerprints.Count > 0 || _deleteAllFingerprints; }
        }

        /// <summary>
        /// Sets the error message and the I/O error flag before waiting, so they are in place while
        /// the worker finishes. It cancels an active modem dial, waits for the worker, then
        /// disconnects the device. Any exception is swallowed, and the finally block always clears
        /// the message and flag, whether or not the disconnect succeeds.
        /// </summary>
        public void Disconnect()
        {
            _mustClose = true;
            try
            {
                // The waiting and dial cancellation must run on the UI thread, because
                // CheckBackgroundWorker pumps the UI message loop. Only this marshalled branch
                // also disables the control.
                if (InvokeRequired)
                    Invoke((MethodInvoker)(() =>
                                               {
                                                   Enabled = false;
                                                   _bkWorkerErrorMsg = "درحال خروج و قطع ارتباط...";
                                                   _isDeviceIoError = true;
                                                   Application.DoEvents();
                                                   if(_inDialModem)
                                                   {
                                                       CancelDialModemClick(null,null);
                                                   }
                                                   CheckBackgroundWorker();

                                               }));
                else
                {
                    _bkWorkerErrorMsg = "درحال خروج و قطع ارتباط...";
                    _isDeviceIoError = true;
                    Application.DoEvents();
                    if (_inDialModem)
                    {
                        CancelDialModemClick(null, null);
                    }
                    CheckBackgroundWorker();
                }
                // Runs after the worker has stopped, so the device is not closed while a job may
                // still be using it.
                ClockDevice.Disconnect();
            }
            catch
            {

            }
            finally
            {
                _bkWorkerErrorMsg = "";
                _isDeviceIoError = false;
            }
        }
        #endregion

        #region Local Methods


        /// <summary>
        /// Processes the selected grid rows one fingerprint at a time on the calling thread.
        /// Progress is driven through Invoke and Application.DoEvents. Per-fingerprint failures
        /// inside the finger-copy step are swallowed. Other exceptions, including the deliberate
        /// throws for card-number clashes, leave the loop and end the whole batch. Those are shown
        /// in the message panel, and the progress bar is always reset afterwards.
        /// </summary>
        public void CopySelectedUserTemplatesToPc()
        {

            #region Validation

            // A busy control refuses the copy with a modal message. A visible enroll-mode panel
            // makes the method return silently instead.
            if (Busy)
            {
                MessageBox.Show(MainResource.ApplyingChangesPleaseWaitStr, ClockSetting.Name,
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (ChangeEnrollModeTableLayoutPanel.Visible)
                return;
            #endregion
            try
            {
                #region setuping Fingerclocks to accept namly acsept many user or 2 fingerprints from 1 user
                // Since && binds tighter than ||, this is true for Mode20 only when the protocol
                // is not ProtocolControlId, and true for Mode21 whatever the protocol. The same
                // test guards the per-finger branch further down.
                if (ClockDevice.SensorProtocolType != ProtocolType.ProtocolControlId && (_enrollMode == SensorEnrollMode.Mode20) || (_enrollMode == SensorEnrollMode.Mode21))
                {
                    // Widens the selection so that neighbouring rows of a pair are copied
                    // together.
                    ChangeSelected();
                }
                #endregion

                #region convert data to device then put it in progressbar

                SensorFingerprint copyFingerprint = new SensorFingerprint();
                // Carries the highest stored finger number for the current person. It is reset to
                // 0 before each copy.
                int fingerNo = 0;

                // This query is deferred. Both Count() and the foreach re-read SelectedItems, so
                // the selection must not change between them. Rows are sorted by PersonID and then
                // FingerIndex, so all fingers of one person arrive together.
                IEnumerable<SensorFingerprint> newMustCopyFingerprintIEnumerable = sensorFingerprintCollectionViewer1.SelectedItems.Cast<DataGridViewRow>()
                    .OrderBy(item => (item.DataBoundItem as SensorFingerprint).PersonID).
                    ThenBy(item => (item.DataBoundItem as SensorFingerprint).FingerIndex).
                    Select(item => (item.DataBoundItem as SensorFingerprint));


                // Read once as the default section for Garmin rows that have none. It is null when
                // the Section table is empty.
                Section section = _fingerprintModel.Section.FirstOrDefault();

                progressBar.Maximum = newMustCopyFingerprintIEnumerable.Count();
                progressBar.Value = 0;
                foreach (SensorFingerprint fingerprint in newMustCopyFingerprintIEnumerable)
                {

                    #region progressBar controller based on item counts

                    // Invoke runs synchronously even when the caller is already on the UI thread.
                    // The bound check keeps Value from going past Maximum, which would throw.
                    this.Invoke(new MethodInvoker(() =>
                                                      {
                                                          if (progressBar.Value + 1 <= progressBar.Maximum)
                                                              progressBar.Value = progressBar.Value + 1;
                                                          lblStatusMsg.Text = @"درحال آماده سازی کاربران : " + fingerprint.PersonID;
                                                      }));

                    Application.DoEvents();

                    #endregion


                    // Rows whose PersonID is 0 are skipped entirely, though they still advance the
                    // progress bar.
                    if (fingerprint.PersonID == 0)
                    { continue; }
                    else
                    {
                        #region arrange dat and irganize user

                        // A row read from the device may have no Person. A minimal one is built
                        // from the row's card number and PersonID so the code below can always
                        // dereference fingerprint.Person.
                        if (fingerprint.Person == null)
                        {
                            fingerprint.Person = new Person
                            {
                                CardNumber = fingerprint.CardNum,
                                Perno = fingerprint.PersonID,
                            };
                        }
                        if (ClockDevice.ClockType == ClockDeviceType.Suprema)
                        {
                            #region For Suprema i should save new user in database
                            // Replaces the row's section with the tracked database section of the
                            // same name (ordinal comparison), so Entity Framework links to the
                            // existing row. When no match is found, the row keeps its section. A
                            // row without a section gets the first section in the table.
                            if (fingerprint.Person.Section != null)
                            {
                                var find = _fingerprintModel.Section.Where(x => string.Compare(x.SectionName, fingerprint.Person.Section.SectionName) == 0).ToList();
                                if (find.Count > 0)
                                {
                                    fingerprint.Person.Section = find[0];
                                }
                            }
                            else
                            {
                                fingerprint.Person.Section = _fingerprintModel.Section.FirstOrDefault();
                            }
                            #endregion
                        }
                        else if (ClockDevice.ClockType == ClockDeviceType.Garmin)
                        {
                            #region For Garmin should save new user after  reading fingerprint
                            if (fingerprint.Person.Section == null && section != null)
                            {
                                fingerprint.Person.Section = section;
                            }


                            #endregion
                        }

                        // ExportType 0 keys people by personnel number, and ExportType 1 keys them
                        // by card number. Any other value skips the person reconciliation and goes
                        // straight to reading the fingerprint.
                        if (ClockSetting.ExportType == 0)
                        {
                            if (ClockDevice.ClockType != ClockDeviceType.Personnel)
                            {

                                #region check if there is new user we must add it to database

                                // A new person is inserted only when the Perno is absent both from
                                // the database and from entities the context already tracks but
                                // has not saved.
                                if (!(_fingerprintModel.People.Any(x => x.Perno == fingerprint.PersonID)))
                                {
                                    //    حتما مجدد چک کنم که شماره پرسنلی که میخواهیم اضافه کنیم در دیتابیس وجود نداشته باشد.
                                    if ((_fingerprintModel.People.Local.All(x => x.Perno != fingerprint.PersonID)))
                                    {
                                        try
                                        {
                                            // Keeps the Person's Perno consistent with the row's
                                            // PersonID before insertion.
                                            if (fingerprint.Person.Perno != fingerprint.PersonID)
                                            {
                                                fingerprint.Person.Perno = (long)fingerprint.PersonID;
                                            }
                                            _fingerprintModel.People.Add(fingerprint.Person);
                                            _fingerprintModel.SaveChanges();
                                        }
                                        catch (Exception)
                                        {
                                            // A failed save would otherwise leave this entity in
                                            // the Added state, and every later SaveChanges on the
                                            // shared context would retry it and fail again.
                                            _fingerprintModel.Entry(fingerprint.Person).State = EntityState.Detached;
                                        }
                                    }
                                }
                                #endregion

                                #region  check if we sould update card number of user
                                else
                                {
                                    try
                                    {
                                        Person person =
                                            _fingerprintModel.People.FirstOrDefault(
                                                person1 => person1.Perno == fingerprint.PersonID);

                                        // When the stored card number differs (ordinal
                                        // comparison), the new card number is written to the
                                        // person and to every stored fingerprint of that person,
                                        // then saved. Errors here are ignored.
                                        if (person != null && String.CompareOrdinal(person.CardNumber, fingerprint.CardNum) != 0)
                                        {
                                            person.CardNumber = fingerprint.CardNum;

                                            var fingerprintsForSinglePerson =
                                                _fingerprintModel.FingerPrints.Where(
                                                    x => x.PersonRef.Perno == fingerprint.PersonID).ToList();
                                            foreach (FingerPrint item in
                                                fingerprintsForSinglePerson)
                                            {
                                                item.CardNum = fingerprint.CardNum;
                                            }
                                            _fingerprintModel.SaveChanges();
                                        }


                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                #endregion

                            }
                        }
                        else if (ClockSetting.ExportType == 1)
                        {

                            #region If CardNumber is not specified we should we assinge Perno to card number
                            // An empty, null or "0" card number is replaced by the Perno. For
                            // example, Perno 125 with card "0" becomes card "125".
                            if (String.CompareOrdinal(fingerprint.Person.CardNumber, "") == 0 ||
                            fingerprint.Person.CardNumber == null ||
                            String.CompareOrdinal(fingerprint.Person.CardNumber, "0") == 0)
                            {
                                fingerprint.Person.CardNumber = (fingerprint.Person.Perno).ToString();
                                fingerprint.CardNum = (fingerprint.Person.Perno).ToString();
                            }
                            // remove 0from left if CardNumber Has 0 in the Begining. e.g int.Parse("022") = "22"
                            try
                            {
                                // A card number that is not numeric keeps its text here. The
                                // conversion without a catch just below then throws and ends the
                                // batch.
                                long tempCardNum = Convert.ToInt64(fingerprint.Person.CardNumber);
                                fingerprint.Person.CardNumber = tempCardNum.ToString();
                                fingerprint.CardNum = tempCardNum.ToString();
                            }
                            catch (Exception)
                            {

                            }
                            var newPerson = new Person();


                            // This second conversion has no catch here. A non-numeric card number
                            // throws and is handled by the outer catch, which shows the error and
                            // ends the whole copy.
                            long helpCarNumber = Convert.ToInt64(fingerprint.Person.CardNumber);
                            fingerprint.Person.CardNumber = helpCarNumber.ToString();
                            // Looks for a person whose personnel number equals this card number.
                            // For example, card "500" matches the person with Perno 500.
                            var p = _fingerprintModel.People.FirstOrDefault(person => person.Perno == helpCarNumber);
                            if (p != null)
                            {
                                // The clash is accepted only when that person's own card number
                                // equals their Perno. Otherwise a modal warning is shown and the
                                // throw ends the whole copy. The empty exception message is what
                                // the outer catch then displays.
                                if (p.Perno != Convert.ToInt64(p.CardNumber))
                                {
                                    MessageBox.Show(" شماره کارت" + helpCarNumber +
                                                    " در سیستم به عنوان شماره پرسنلی فرد دیگری تعریف شده است ");
                                    throw new Exception();
                                }
                            }





                            // to Handle Personnel numbers and Card numbers

                            if (_fingerprintModel.People.Any(x => x.CardNumber == fingerprint.Person.CardNumber))
                            {
                                // SingleOrDefault throws if more than one stored person shares
                                // this card number. That throw also ends the batch through the
                                // outer catch, which shows it.
                                var fp = _fingerprintModel.People.SingleOrDefault(x => x.CardNumber == fingerprint.Person.CardNumber);
                                // Copies the incoming identity into a detached Person kept in
                                // _virtualPersonsList, so the device-side identity is not lost.
                                // For example, an incoming Perno 500 with card "1234", when stored
                                // person 77 already owns card "1234", is recorded virtually as
                                // 500/"1234".
                                newPerson.CardNumber = fingerprint.Person.CardNumber;
                                newPerson.Perno = fingerprint.Person.Perno;
                                newPerson.ClockSettings = fingerprint.Person.ClockSettings;
                                newPerson.Description = fingerprint.Person.Description;
                                newPerson.FirstName = fingerprint.Person.FirstName;
                                newPerson.GetIoImage = fingerprint.Person.GetIoImage;
                                newPerson.IsIoAllowed = fingerprint.Person.IsIoAllowed;
                                newPerson.IsRelayAllowed = fingerprint.Person.IsRelayAllowed;
                                newPerson.LastName = fingerprint.Person.LastName;
                                newPerson.Manager = fingerprint.Person.Manager;
                                newPerson.ManagerPassword = fingerprint.Person.ManagerPassword;
                                newPerson.Section = fingerprint.Person.Section;
                                newPerson.PersonelImage = fingerprint.Person.PersonelImage;
                                newPerson.SensorUserId = fingerprint.SensorUserID;

                                _virtualPersonsList.Add(newPerson);

                                // Overwrites the row's Person with the stored owner's data and
                                // sets PersonID to the owner's Perno. The fingerprint is then
                                // copied under that stored person, 77 in the example.
                                fingerprint.Person.CardNumber = fp.CardNumber;
                                fingerprint.Person.Perno = fp.Perno;
                                fingerprint.Person.ClockSettings = fp.ClockSettings;
                                fingerprint.Person.Description = fp.Description;
                                fingerprint.Person.FirstName = fp.FirstName;
                                fingerprint.Person.GetIoImage = fp.GetIoImage;
                                fingerprint.Person.IsIoAllowed = fp.IsIoAllowed;
                                fingerprint.Person.IsRelayAllowed = fp.IsRelayAllowed;
                                fingerprint.Person.LastName = fp.LastName;
                                fingerprint.Person.Manager = fp.Manager;
                                fingerprint.Person.ManagerPassword = fp.ManagerPassword;
                                fingerprint.Person.Section = fp.Section;
                                fingerprint.Person.PersonelImage = fp.PersonelImage;
                                fingerprint.SensorUserID = fingerprint.SensorUserID;
                                fingerprint.PersonID = fp.Perno;
                            }
                            else
                            {
                                // Here only entities tracked by the context are searched. This
                                // catches people added earlier in the same batch whose save has
                                // not happened or has failed.
                                if ((_fingerprintModel.People.Local.Any(person => person.CardNumber == fingerprint.Person.CardNumber)))
                                {
                                    var fp =
                                       _fingerprintModel.People.Local.SingleOrDefault(
                                           person => String.CompareOrdinal(person.CardNumber, fingerprint.Person.CardNumber) == 0);

                                    newPerson.CardNumber = fingerprint.Person.CardNumber;
                                    newPerson.Perno = fingerprint.Person.Perno;
                                    newPerson.ClockSettings = fingerprint.Person.ClockSettings;
                                    newPerson.Description = fingerprint.Person.Description;
                                    newPerson.FirstName = fingerprint.Person.FirstName;
                                    newPerson.GetIoImage = fingerprint.Person.GetIoImage;
                                    newPerson.IsIoAllowed = fingerprint.Person.IsIoAllowed;
                                    newPerson.IsRelayAllowed = fingerprint.Person.IsRelayAllowed;
                                    newPerson.LastName = fingerprint.Person.LastName;
                                    newPerson.Manager = fingerprint.Person.Manager;
                                    newPerson.ManagerPassword = fingerprint.Person.ManagerPassword;
                                    newPerson.Section = fingerprint.Person.Section;
                                    newPerson.PersonelImage = fingerprint.Person.PersonelImage;

                                    // Same two steps as the database branch: keep the incoming
                                    // identity virtually, then point the row at the tracked owner
                                    // of the card.
                                    _virtualPersonsList.Add(newPerson);

                                    fingerprint.Person.CardNumber = fp.CardNumber;
                                    fingerprint.Person.Perno = fp.Perno;
                                    fingerprint.Person.ClockSettings = fp.ClockSettings;
                                    fingerprint.Person.Description = fp.Description;
                                    fingerprint.Person.FirstName = fp.FirstName;
                                    fingerprint.Person.GetIoImage = fp.GetIoImage;
                                    fingerprint.Person.IsIoAllowed = fp.IsIoAllowed;
                                    fingerprint.Person.IsRelayAllowed = fp.IsRelayAllowed;
                                    fingerprint.Person.LastName = fp.LastName;
                                    fingerprint.Person.Manager = fp.Manager;
                                    fingerprint.Person.ManagerPassword = fp.ManagerPassword;
                                    fingerprint.Person.Section = fp.Section;
                                    fingerprint.Person.PersonelImage = fp.PersonelImage;
                                    fingerprint.PersonID = fp.Perno;
                                }
                                else // Person not exits in context
                                {
                                    // With no owner of the card number, the person is looked up by
                                    // personnel number instead. In the shine finger-and-card mode
                                    // the row's PersonID is used in place of Person.Perno.
                                    var query = _fingerprintModel.People.Where(q => q.Perno == fingerprint.Person.Perno);

                                    if (_IsShineFingerAndCardMode)
                                        query = _fingerprintModel.People.Where(q => q.Perno == fingerprint.PersonID);

                                    // An existing person gets the new card number, and gets names
                                    // only when the incoming names are non-empty. These edits are
                                    // only tracked, and they are persisted by the next SaveChanges
                                    // on this context.
                                    if (query.Any())
                                    {
                                        var findedPerson = query.FirstOrDefault();
                                        findedPerson.CardNumber = fingerprint.Person.CardNumber;
                                        if (!String.IsNullOrEmpty(fingerprint.Person.FirstName))
                                        {
                                            findedPerson.FirstName = fingerprint.Person.FirstName;
                                        }
                                        if (!String.IsNullOrEmpty(fingerprint.Person.LastName))
                                        {
                                            findedPerson.LastName = fingerprint.Person.LastName;
                                        }
                                    }
                                    else
                                    {

                                        // A person not found at all is inserted, saved at once and
                                        // also added to _virtualPersonsList.
                                        if (_IsShineFingerAndCardMode)
                                            fingerprint.Person.Perno = fingerprint.PersonID;
                                        _fingerprintModel.People.Add(fingerprint.Person);
                                        _virtualPersonsList.Add(fingerprint.Person);
                                        _fingerprintModel.SaveChanges();
                                    }

                                }
                            }

                            #endregion
                        }

                        #endregion

                        #region  After arrange users and process to Read fingerprint this code will Read it

                        copyFingerprint = new SensorFingerprint();

                        // Rows with FingerNo -1 go through the person reconciliation above but are
                        // not copied as fingerprints.
                        if (fingerprint.FingerNo != -1)
                        {
                            // A missing or "0" card number on the row becomes the PersonID. The
                            // Person's card number is filled the same way when it is empty or "0".
                            if (fingerprint.CardNum == null || String.Compare(fingerprint.CardNum, "0") == 0)
                            {
                                fingerprint.CardNum = fingerprint.PersonID.ToString();
                                try
                                {
                                    if (string.IsNullOrEmpty(fingerprint.Person.CardNumber) ||
                                    String.CompareOrdinal(fingerprint.Person.CardNumber, "0") == 0)
                                    {
                                        fingerprint.Person.CardNumber = fingerprint.PersonID.ToString();
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                            // Fill this finger number
                            var fps = _fingerprintModel.FingerPrints.Where(x => x.Person == fingerprint.PersonID)
                                .OrderBy(x => x.FingerNo).ToList();
                            // fps holds this person's stored fingerprints sorted by FingerNo, so
                            // the last entry has the highest finger number. A person who already
                            // has 10 or more stored fingerprints gets no copy in either branch.
                            if (ClockDevice.SensorProtocolType != ProtocolType.ProtocolControlId && (_enrollMode == SensorEnrollMode.Mode20) || (_enrollMode == SensorEnrollMode.Mode21))
                            {
                                try
                                {
                                    fingerNo = 0;
                                    // For example, stored finger numbers 1, 2 and 4 give fingerNo
                                    // 4, and the count of 3 allows the copy.
                                    if (fps.Count > 0)
                                        fingerNo = fps[fps.Count - 1].FingerNo;
                                    if (fps.Count < 10)
                                    {
                                        if (fingerprint.Person != null)
                                        {
                                            copyFingerprint.Person = fingerprint.Person;
                                        }

                                        // In pair mode a fresh SensorFingerprint is filled from
                                        // the row and passed on in place of the grid's bound
                                        // object.
                                        copyFingerprint.PersonID = fingerprint.PersonID;
                                        copyFingerprint.CardNum = fingerprint.CardNum;
                                        copyFingerprint.FingerIndex = fingerprint.FingerIndex;
                                        copyFingerprint.FingerNo = fingerprint.FingerNo;
                                        copyFingerprint.FingerprintType = fingerprint.FingerprintType;
                                        copyFingerprint.ErrorMsg = fingerprint.ErrorMsg;
                                        copyFingerprint.Image = fingerprint.Image;
                                        copyFingerprint.LastScanErrorState = fingerprint.LastScanErrorState;
                                        copyFingerprint.Quality = fingerprint.Quality;
                                        copyFingerprint.Template = fingerprint.Template;
                                        copyFingerprint.SensorUserID = fingerprint.SensorUserID;
                                        // In the shine mode, the grid row's Person is aligned with
                                        // PersonID before the copy.
                                        if (_IsShineFingerAndCardMode)
                                            fingerprint.Person.Perno = fingerprint.PersonID;
                                        CopyUserTemplateToPc(copyFingerprint, fingerNo);
                                        try
                                        {
                                            // Looks up the virtual person whose Perno equals this
                                            // card number. A card number that does not fit in an
                                            // int throws, and the catch then parses it as long and
                                            // warns when a stored person has that value as a
                                            // personnel number.
                                            if (ClockSetting.ExportType == 1)
                                            {
                                                int help = Convert.ToInt32(fingerprint.Person.CardNumber);
                                                copyFingerprint.Person =
                                             _virtualPersonsList.FirstOrDefault(person => person.Perno == help);
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            // long is not suportted for part Identity

                                            long helpCarNumber = Convert.ToInt64(fingerprint.Person.CardNumber);
                                            if (_fingerprintModel.People.Any(person => person.Perno == helpCarNumber))
                                            {
                                                MessageBox.Show(" شماره کارت" + helpCarNumber +
                                                                "در سیستم به عنوان شماره پرسنلی فرد دیگری تعریف شده است");
                                            }
                                        }
                                    }

                                }
                                catch (Exception)
                                {
                                    // Any failure in pair mode skips to the next selected
                                    // fingerprint.
                                    continue;
                                }

                            }
                            else
                            {
                                // Outside pair mode the bound grid object itself is passed, and
                                // any exception from the copy is ignored.
                                try
                                {
                                    fingerNo = 0;
                                    if (fps.Count > 0)
                                        fingerNo = fps[fps.Count - 1].FingerNo;
                                    if (fps.Count < 10)
                                        CopyUserTemplateToPc(fingerprint, fingerNo);
                                }
                                catch (Exception)
                                {

                                }
                            }

                            #endregion


                        }
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                // Catches anything that left the loop, including the deliberate throws for
                // card-number clashes, and shows it in the message panel. The rest of the
                // selection is not processed.
                ShowMessage(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            // then delete progress bar
            this.Invoke(new MethodInvoker(() =>
            {
                // Always runs, after success or failure, to hide and reset the progress display.
                progressBar.Value = 0;
                progressBar.Visible = false;
                lblStatusMsg.Text = "";
            }));

            UpdateControlButtonsAbility(personAll: true);
        }

        /// <summary>
        /// Extends the grid selection to the adjacent rows of finger pairs. A selected row with an
        /// odd column-1 value pulls in the row above when that row has equal column-0 and column-2
        /// values and a column-1 value one lower. Any selected row pulls in the row below under the
        /// same match with a column-1 value one higher. For example, two rows for the same person
        /// with column-1 values 4 and 5 end up selected together when either is selected.
        /// </summary>
        private void ChangeSelected()
        {
            if (ClockDevice.SensorProtocolType != ProtocolType.ProtocolControlId && (_enrollMode == SensorEnrollMode.Mode20) || (_enrollMode == SensorEnrollMode.Mode21))
            {
                // When every row is already selected there is nothing to add.
                if (sensorFingerprintCollectionViewer1.SelectedItems.Count ==
                sensorFingerprintCollectionViewer1.Rows.Count)
                    return;
                // Indices are gathered first and selected afterwards. Setting Selected inside the
                // loop would change SelectedItems while it is being indexed.
                var listofIndex = new List<int>();
                for (int i = 0; i < sensorFingerprintCollectionViewer1.SelectedItems.Count; i++)
                {

                    int Index = sensorFingerprintCollectionViewer1.SelectedItems[i].Index;

                    // Convert.ToInt32 and Convert.ToInt64 turn a null cell into 0, but text that
                    // is not numeric throws to the caller. The Index > 0 check keeps the lookup of
                    // Rows[Index - 1] in range.
                    if ((Convert.ToInt32(sensorFingerprintCollectionViewer1.SelectedItems[i].Cells[1].Value) % 2) != 0 &&
                        (Index > 0) &&
                        (Convert.ToInt32(sensorFingerprintCollectionViewer1.Rows[Index - 1].Cells[2].Value) == Convert.ToInt32(sensorFingerprintCollectionViewer1.SelectedItems[i].Cells[2].Value)) &&
                        (Convert.ToInt64(sensorFingerprintCollectionViewer1.Rows[Index - 1].Cells[0].Value) == Convert.ToInt64(sensorFingerprintCollectionViewer1.SelectedItems[i].Cells[0].Value)) &&
                        (Convert.ToInt32(sensorFingerprintCollectionViewer1.Rows[Index - 1].Cells[1].Value) == (Convert.ToInt32(sensorFingerprintCollectionViewer1.SelectedItems[i].Cells[1].Value) - 1)))
                    {
                        listofIndex.Add(Index - 1);
                    }

                    // The upper-bound check keeps the lookup of Rows[Index + 1] within range for
                    // the last row.
                    if ((Index < sensorFingerprintCollectionViewer1.Rows.Count - 1) &&
                        (Convert.ToInt32(sensorFingerprintCollectionViewer1.Rows[Index + 1].Cells[2].Value) == Convert.ToInt32(sensorFingerprintCollectionViewer1.SelectedItems[i].Cells[2].Value)) &&
                        (Convert.ToInt64(sensorFingerprintCollectionViewer1.Rows[Index + 1].Cells[0].Value) == Convert.ToInt64(sensorFingerprintCollectionViewer1.SelectedItems[i].Cells[0].Value)) &&
                        (Convert.ToInt32(sensorFingerprintCollectionViewer1.Rows[Index + 1].Cells[1].Value) == (Convert.ToInt32(sensorFingerprintCollectionViewer1.SelectedItems[i].Cells[1].Value)) + 1))
                    {
                        listofIndex.Add(Index + 1);
                    }

                }
                // One pass only: rows added here do not pull in their own neighbours. A duplicate
                // index just sets Selected twice.
                foreach (int index in listofIndex)
                {
                    sensorFingerprintCollectionViewer1.Rows[index].Selected = true;
                }
            }



            return;
        }

        #endregion
    }
}
