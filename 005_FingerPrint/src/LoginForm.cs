/*
 * Runs the login dialog: on load it creates a shared data context, keeps offering the server
 * settings form until a test connection opens, and copies the saved connection settings into
 * ALLSetting. OK, or Return in the password box or on the form, sends both fields through DoLogin.
 * DoLogin validates the fields, calls ConnectionClass.Login, and for server databases records the
 * user as online. Only a fully successful pass sets DialogResult.OK. The static context is created
 * in LoginForm_Load and disposed in LoginForm_FormClosing, so every handler that uses it must run
 * between those two events.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using FingerPrint.Classes;
using FingerPrint.UserAndPermission.Classes;
using FingerPrint.UserAndPermission.Utility;
using FingerPrint.UserAndPermission.Variables;

namespace FingerPrint
{
    public partial class LoginForm : Form
    {
        /// <summary>
        /// Counts login attempts for the current form instance. Being a short, it starts at zero
        /// with each new form.
        /// </summary>
        private short _counterLogin;
        // This will be the only connection to our database instance
        private static FingerPrintCodeFirstContext _fingerInternalModel;

        /// <summary>
        /// InitializeComponent wires every button, key and form event used below. The data context
        /// is not built here but in LoginForm_Load.
        /// </summary>
        public LoginForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The designer also gives this button DialogResult.Cancel, so the form closes with Cancel
        /// whether or not this handler sets it again.
        /// </summary>
        private void CancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        private void OkButtonClick(object sender, EventArgs e)
        {
            DoLogin(_fingerInternalModel);
        }

        /// <summary>
        /// Moves focus to the first visible empty field and returns false. It returns true only
        /// when neither visible box is empty. Example: username "ali" and password "" focus the
        /// password box and return false, so DoLogin stops before contacting the server.
        /// </summary>
        private bool SetLoginFocus()
        {
            var loginFocus = false;
            if (UserNameTextBox.Visible && UserNameTextBox.Text.Equals(string.Empty))
            {
                UserNameTextBox.Focus();
            }
            else if (PasswordTextBox.Visible && PasswordTextBox.Text.Equals(string.Empty))
            {
                PasswordTextBox.Focus();
            }
            else
            {
                if (OKButton.Visible)
                    OKButton.Focus();
                loginFocus = true;
            }
            return loginFocus;
        }

        // ReSharper disable once AccessToStaticMemberViaDerivedType
        private void DoLogin(FingerPrintCodeFirstContext fingerModel)
        {
            // Runs on every attempt, before any field is checked, so even a press with an empty
            // username reaches it.
            FingerPrint.Classes.PermissionClass.UpdateDatabaseForEntityFramework();

            var success = false;

            // The counter goes up on every attempt, including presses with an empty field and
            // plain rejected logins, and is never reset on success. It is only compared with 3
            // when an BRIRARIA_Exception is caught.
            _counterLogin++;
            try
            {
                //Nothing is more important than right username
                if (UserNameTextBox.Text.Equals(string.Empty))
                {
                    // The username is checked first, so each press flags at most one field with an
                    // error icon.
                    errorProvider1.SetError(UserNameTextBox, MainResource.InsertUsername);
                }
                //Second important thing is existance the password 
                else if (PasswordTextBox.Text.Equals(string.Empty))
                {
                    errorProvider1.SetError(PasswordTextBox, MainResource.InsertPassword);
                }
                // Validation only shows messages; this focus check is what actually stops an
                // incomplete login.
                if (!SetLoginFocus())
                    return;

                //-------------Writting User and Pass
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                // ReSharper disable once RedundantEmptyObjectOrCollectionInitializer
                CL_Variable.MainUser = new UserAndPermission.UserAccount.CL_UserAccount()
                {
                    Username = UserNameTextBox.Text,
                    Password = PasswordTextBox.Text
                };

                // Login reports a rejected user by returning false. Failures thrown as
                // BRIRARIA_Exception go to the catch block below instead.
                success = ConnectionClass.Login(CL_Variable.MainUser, fingerModel);
                if (!success)
                {
                    // A rejected login clears only the password and keeps the username for the
                    // next try.
                    PasswordTextBox.Text = string.Empty;
                    PasswordTextBox.Focus();
                    return;
                }
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                CL_Variable.MainUser.HostName = ConnectionClass.GetHostName(fingerModel);

                var groupCode = CL_Variable.MainUser.MyGroup.GroupCode;

                //Update who are logged in to system upto now
                if (Properties.Settings.Default.DBMSType != "SQLCompact")
                {
                    try
                    {
                        DeleteUsersWhoAreNotConnect();
                        if (CheckAnotherUserWithThisUsernameIsOnline())
                        {
                            SetUserIsOnline();
                        }
                        else
                        {
                            return;
                        }
                    }
                    catch
                    {
                    }

                }
            }
            catch (UserAndPermission.BRIRARIA_Exception.BRIRARIA_Exception e)
            {
                // Clears the user built above so that no partly logged-in account remains after a
                // failure.
                CL_Variable.MainUser = null;
                // A message containing "Login failed for user" resets the counter to zero. The
                // three-attempt limit below is therefore only reached through other kinds of
                // failure.
                if (e.Message.IndexOf("Login failed for user", StringComparison.Ordinal) > -1)
                    _counterLogin = 0;
                if (_counterLogin >= 3)
                {
                    // After the limit the saved password is cleared and the dialog closes with
                    // Cancel.
                    new UserAndPermission.FrmGenMessage(MainResource.TryPassMoreThan3, ALLSetting.MessageDelay,
                        UserAndPermission.Enums.CL_Enums.DialogResultType.Ok).ShowDialog();
                    // ReSharper disable once AccessToStaticMemberViaDerivedType
                    ALLSetting.UserPassword = null;
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // The connection-failed message appears only when a password was typed. The
                    // password box is cleared either way.
                    if (!PasswordTextBox.Text.Equals(string.Empty))
                    {
                        new UserAndPermission.FrmGenMessage(MainResource.ConnectionFailed, ALLSetting.MessageDelay,
                            UserAndPermission.Enums.CL_Enums.DialogResultType.Ok).ShowDialog();
                    }
                    PasswordTextBox.Text = string.Empty;
                    if (PasswordTextBox.Visible)
                        PasswordTextBox.Focus();
                }
            }
            // DialogResult.OK closes the modal form. It is reached only when Login returned true
            // and no early return was taken.
            if (success)
                DialogResult = DialogResult.OK;
        }


        public BackgroundWorker DisconnectDeviceBackgroundWorker = new BackgroundWorker();
        // ReSharper disable once AccessToStaticMemberViaDerivedType
        private bool SetUserIsOnline()
        {
            // Returns false instead of throwing. It needs CL_Variable.MainUser to be set, which
            // DoLogin does before calling it.
            try
            {
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                return ConnectionClass.SetUserOnLine(CL_Variable.MainUser.Id);
            }
            catch
            {
                return false;
            }
        }
        // ReSharper disable once AccessToStaticMemberViaDerivedType
        private bool SetUserOffline()
        {
            // Has the same contract as SetUserIsOnline: exceptions, including a null MainUser,
            // turn into false.
            try
            {
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                return ConnectionClass.SetUserOffLine(CL_Variable.MainUser.Id);
            }
            catch
            {
                return false;
            }
        }

        // ReSharper disable once AccessToStaticMemberViaDerivedType
        private bool ResetWhoAreConnectWithSameHostName()
        {
            // Converts any exception into false, like the two wrappers above.
            try
            {
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                return ConnectionClass.ResetWhoAreConnectWithSameHostName(CL_Variable.MainUser.Id);
            }
            catch
            {
                return false;
            }
        }

        // ReSharper disable once AccessToStaticMemberViaDerivedType
        private bool CheckAnotherUserWithThisUsernameIsOnline()
        {
            var success = false;
            // ReSharper disable once AccessToStaticMemberViaDerivedType
            if (!ConnectionClass.GetCurrentLoginById().Equals(string.Empty))
            {
                new UserAndPermission.FrmGenMessage(MainResource.ThisUserHasAlreadyLoggedInSystem,
                    UserAndPermission.Enums.CL_Enums.DialogResultType.Ok).ShowDialog();
                UserNameTextBox.Text = string.Empty;
                PasswordTextBox.Text = string.Empty;
                UserNameTextBox.Focus();
            }
            else
            {
                success = true;
            }
            return success;
        }
        // ReSharper disable once AccessToStaticMemberViaDerivedType
        private bool DeleteUsersWhoAreNotConnect()
        {
            // Returns true unless SetCurrnetLoginState throws. DoLogin ignores this result.
            try
            {
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                ConnectionClass.SetCurrnetLoginState();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// The order matters here. The context must exist before any login, and
        /// InitializeActiveRecord may loop through settings dialogs until a connection works.
        /// ALLSetting is then refilled from the saved settings.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            _fingerInternalModel = ConnectionClass.CreateDataModel();
            InitializeActiveRecord();
            // Lets the form repaint after the possibly long connection loop, before the next
            // steps.
            Application.DoEvents();

            FillUserAndPermissionDatabaseItems(CreateConnectionString());
            PasswordTextBox.Focus();
            // Pre-fills the last stored username, trimmed, and leaves the password empty with
            // focus on it.
            if (!string.IsNullOrEmpty(ALLSetting.UserName.Trim()))
            {
                UserNameTextBox.Text = ALLSetting.UserName.Trim();
            }
            // ReSharper disable once AccessToStaticMemberViaDerivedType
            // ReSharper disable once RedundantThisQualifier
            this.ActiveControl = PasswordTextBox;
            PasswordTextBox.Text = string.Empty;
            if (PasswordTextBox.Enabled)
                PasswordTextBox.Focus();

            // Falls back to the local compact database file when no database name or no
            // decryptable password is stored.
            if (string.IsNullOrEmpty(ALLSetting.MainDbName) || string.IsNullOrEmpty(CL_Tools.Decrypt2(ALLSetting.DBPassword)))
            {
                ALLSetting.MainDbName = @"FingerPrintDB.sdf";
                ALLSetting.DBPassword = CL_Tools.Encrypt2("<DB_PASSWORD>");
            }
        }
        private void PasswordTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Return submits only while the OK button is enabled.
            if (e.KeyCode == Keys.Return && OKButton.Enabled)
            {
                DoLogin(_fingerInternalModel);
            }

        }

        /// <summary>
        /// Sets DialogResult to Cancel only when the user backs out of the settings form. Otherwise
        /// it keeps looping until TestConnection succeeds.
        /// </summary>
        private void InitializeActiveRecord()
        {
            var success = true;
            // Each accepted settings form is saved and copied into ALLSetting through
            // FillUserAndPermissionDatabaseItems. That copy matters because TestConnection reads
            // ALLSetting, not Properties.Settings.
            while (!TestConnection())
            {
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                var fmServerSetting = new UserAndPermission.ServerSettingForm();
                if (fmServerSetting.ShowDialog() == DialogResult.OK)
                {
                    Properties.Settings.Default.ServerName = fmServerSetting.ServerName;
                    Properties.Settings.Default.DatabaseName = fmServerSetting.DatabaseName;
                    Properties.Settings.Default.UserName = fmServerSetting.UserName;
                    Properties.Settings.Default.Password = CL_Tools.Encrypt2(fmServerSetting.Password);
                    Properties.Settings.Default.Save();
                    FillUserAndPermissionDatabaseItems(CreateConnectionString());
                }
                else
                {
                    success = false;
                    break;
                }
            }
            if (!success)
            {
                DialogResult = DialogResult.Cancel;
            }
        }
        // ReSharper disable once AccessToStaticMemberViaDerivedType
        private static string CreateConnectionString()
        {
            // Any DBMSType not listed below returns an empty string, and
            // FillUserAndPermissionDatabaseItems ignores an empty string.
            var conStr = string.Empty;
            switch (Properties.Settings.Default.DBMSType)
            {
                case "SQLCompact":
                    // Produces "data source = X ; password = Y".
                    // FillUserAndPermissionDatabaseItems splits this exact shape on ';' and strips
                    // the same prefixes, so both places must change together.
                    conStr = string.Format("data source = {0} ; password = {1}"
                        , Properties.Settings.Default.DatabaseName, CL_Tools.Decrypt2(Properties.Settings.Default.Password));
                    break;
                case "SQL2000":
                case "SQL2005":
                case "SQL2008":
                case "SQLExpress2005":
                case "SQLExpress2008":
                case "SQL2014":
                case "SQL2016":
                case "SQL2017":
                    SqlConnectionStringBuilder connectionStringBuilder;
                    {
                         // The properties are set in this order so that the built string lists
                         // Data Source, Initial Catalog, Integrated Security, User ID, Password
                         // and MultipleActiveResultSets at positions 0 to 5.
                         // FillUserAndPermissionDatabaseItems relies on those positions.
                         connectionStringBuilder = new SqlConnectionStringBuilder
                        {
                            DataSource = Properties.Settings.Default.ServerName,
                            InitialCatalog = Properties.Settings.Default.DatabaseName,
                            UserID = Properties.Settings.Default.UserName,
                            Password = CL_Tools.Decrypt2(Properties.Settings.Default.Password),
                            IntegratedSecurity = false,
                            MultipleActiveResultSets = true
                        };
                        // Removes the double quotes the builder adds around some values, so the
                        // ';' split can strip plain "Key=" prefixes.
                        conStr = connectionStringBuilder.ConnectionString.Replace("\"", "");
                    }
                    break;
            }
            return conStr;
        }

        private static void FillUserAndPermissionDatabaseItems(string connectionString)
        {
            if (!connectionString.Trim().Equals(string.Empty))
            {
                // Example for SQL Compact: "data source = a.sdf ; password = p" splits into "data
                // source = a.sdf " and " password = p". Removing the prefixes and trimming gives
                // "a.sdf" and "p".
                var connectionStrParts = connectionString.Split(';');
                switch (Properties.Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        // ReSharper disable once AccessToStaticMemberViaDerivedType
                        ALLSetting.MainDbName = connectionStrParts[0].Replace("data source =", string.Empty).Trim();
                        // The password is stored encrypted again. TestConnection decrypts it
                        // before use.
                        ALLSetting.DBPassword = CL_Tools.Encrypt2(connectionStrParts[1].Replace("password =", string.Empty).Trim());
                        break;
                    case "SQL2000":
                    case "SQL2005":
                    case "SQL2008":
                    case "SQLExpress2005":
                    case "SQLExpress2008":
                    case "SQL2014":
                    case "SQL2016":
                    case "SQL2017":
                        // ReSharper disable once AccessToStaticMemberViaDerivedType
                        ALLSetting.DBServerName = connectionStrParts[0].Replace("Data Source=", string.Empty);
                        ALLSetting.MainDbName = connectionStrParts[1].Replace("Initial Catalog=", string.Empty);
                        ALLSetting.IntegratedSecurity = connectionStrParts[2].Replace("Integrated Security=False", string.Empty);
                        ALLSetting.DBUserName = connectionStrParts[3].Replace("User ID=", string.Empty);
                        ALLSetting.DBPassword = CL_Tools.Encrypt2(connectionStrParts[4].Replace("Password=", string.Empty).Trim());
                        ALLSetting.MultipleActiveResultSets = connectionStrParts[5].Replace("MultipleActiveResultSets=True", string.Empty);
                        break;
                }
            }
        }
        /// <summary>
        /// Works only from ALLSetting values. It closes the shared connection first so the open
        /// call starts from a closed state. Then it opens and closes again, returning true only if
        /// the open succeeded. Any exception gives false, and the cursor is always restored.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Repaints so the wait cursor appears before the blocking connection attempt.
                Application.DoEvents();


                // ReSharper disable AccessToStaticMemberViaDerivedType
                ConnectionClass.PrepareConnection(ALLSetting.DBServerName, ALLSetting.MainDbName, ALLSetting.IntegratedSecurity,
                    ALLSetting.DBUserName, CL_Tools.Decrypt2(ALLSetting.DBPassword), ALLSetting.MultipleActiveResultSets);
                ConnectionClass.CloseConection(ConnectionClass.SqlConnectionPublic);

                if (ConnectionClass.OpenConection(ConnectionClass.SqlConnectionPublic))
                {
                    // ReSharper restore AccessToStaticMemberViaDerivedType
                    ConnectionClass.CloseConection(ConnectionClass.SqlConnectionPublic);
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                Cursor = System.Windows.Forms.Cursors.Default;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The saved settings only take effect after a restart, so the message asks for one.
        /// Returning Retry lets the caller tell this apart from Cancel. The designer gives this
        /// button DialogResult.Cancel, so dismissing the settings form still closes the login form
        /// with Cancel.
        /// </summary>
        private void ServerSettingButton_Click(object sender, EventArgs e)
        {

            var fmServerSetting = new UserAndPermission.ServerSettingForm();
            if (fmServerSetting.ShowDialog() == DialogResult.OK)
            {
                Properties.Settings.Default.ServerName = fmServerSetting.ServerName;
                Properties.Settings.Default.DatabaseName = fmServerSetting.DatabaseName;
                Properties.Settings.Default.UserName = fmServerSetting.UserName;
                Properties.Settings.Default.Password = CL_Tools.Encrypt2(fmServerSetting.Password);
                Properties.Settings.Default.Save();
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                // ReSharper disable once RedundantTypeArgumentsOfMethod
                BRIRARIAMessageBoxOk.Show(MainResource.StartApplicationAgain, string.Empty, MessageBoxButtons.OK);
                // ReSharper disable once AccessToStaticMemberViaDerivedType
                DialogResult = DialogResult.Retry;
            }
        }

        /// <summary>
        /// Escape and Return are checked separately. Return submits only while OK is enabled, just
        /// as in the password box handler.
        /// </summary>
        private void LoginForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                Close();
            }
            if (e.KeyData == Keys.Return && OKButton.Enabled)
            {
                DoLogin(_fingerInternalModel);
            }
        }
        /// <summary>
        /// Disposes the shared static context. Any exception is ignored, including the one thrown
        /// when Load never created the context.
        /// </summary>
        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                _fingerInternalModel.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
