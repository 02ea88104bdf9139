/*
 * Gates entry to the application: construction may copy and register the device DLLs once, and
 * Load builds the static data context, loops until a database connection opens (offering a
 * server-settings dialog or exiting), and copies the connection-string parts into ALLSetting. A
 * login attempt from the OK button or Enter first seeds a default section, user group and admin
 * when those tables are empty. It then checks the fields and calls ConnectionClass.Login, and for
 * server DBMS types it marks the user online unless another session already holds the login.
 * Success sets DialogResult to OK, a BRIRARIA_Exception clears CL_Variable.MainUser, and closing
 * the form disposes the shared context.
 */
using System;
using System.Data.Entity;
using System.Security.Cryptography;
using System.Windows.Forms;
using DeviceManagement.UserAndPermission.Classes;
using DeviceManagement.UserAndPermission.Enums;
using System.Linq;
using BRIRARIA.FingerDataAccess.Models;
using System.IO;
using System.Diagnostics;

using DeviceManagement.UserAndPermission.Variables;
using System.ComponentModel;

using DeviceManagement.Classes;
using DeviceManagement.UserAndPermission;
using System.Windows.Forms.Design;
using BRIRARIA.FingerDataAccess;
using DeviceManagement.UserAndPermission.UserAccount;
using DeviceManagement.UserAndPermission.Utility;
using DeviceManagement.UserAndPermission.BRIRARIA_Exception;
using System.Data.SqlClient;
using System.Data.Common;
using DeviceManagement.MessageBoxes;
using DeviceManagement.Properties;
namespace DeviceManagement
{
    public partial class FrmLogin : Form
    {
        /// <summary>
        /// Counts login attempts, including ones stopped by empty fields; the exception handler
        /// resets it on SQL Server login failures and ends the process once it reaches 3.
        /// </summary>
        private short _counterLogin = 0;
        /// <summary>
        /// Holds the logged-in user's PersonCode when their group code is not 1; otherwise stays
        /// -1.
        /// </summary>
        private long _prsCode = -1;
        public BackgroundWorker DisconnectDeviceBackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Static context created in LoginForm_Load and disposed in LoginForm_FormClosing; every
        /// login handler passes it to DoLogin, so logins rely on Load having run first.
        /// </summary>
        private static FingFaceContext _fingerInternalModel;

        public FrmLogin()
        {
            InitializeComponent();
            // Runs before the form is shown, so any registration message boxes appear ahead of the
            // login window.
            RegisterFacectiveX();
        }

        #region Event Handlers
        private void CancelButtonClick(object sender, EventArgs e)
        {
            // Ends the whole process instead of just closing the dialog, so the caller never
            // receives the Cancel result.
            Environment.Exit(Environment.ExitCode);
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            DoLogin(_fingerInternalModel);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Focuses the first visible empty field, username before password, and returns false; only
        /// when neither visible field is empty does it focus OK and return true. Example: username
        /// filled, password empty, so the password box gets focus and the result is false.
        /// </summary>
        private bool SetLoginFocus()
        {
            bool docontinue = false;
            if (UserNameTextBox.Visible && UserNameTextBox.Text.Equals(String.Empty))
            {
                UserNameTextBox.Focus();
            }
            else if (PasswordTextBox.Visible && PasswordTextBox.Text.Equals(String.Empty))
            {
                PasswordTextBox.Focus();
            }
            else
            {
                if (OKButton.Visible)
                {
                    OKButton.Focus();
                }
                docontinue = true;
            }
            return docontinue;

        }

        private void DoLogin(FingFaceContext fingerModel)
        {
            // Seeding runs on every attempt, before validation, and each step inserts only into an
            // empty table. The group comes before the admin, whose UserGroupCode 1 matches the
            // seeded group's code.
            AddOneSectionIfNotExisted(fingerModel);
            AddOneUserGroupIfNotExisted(fingerModel);
            AddOneAdminIfNotExisted(fingerModel);

            bool doLoginresult = false;
            _counterLogin += 1;
            try
            {
                // Only one error is flagged per attempt: an empty username is checked first, so an
                // empty password is not marked in the same attempt.
                if (UserNameTextBox.Text.Equals(String.Empty))
                {
                    errorProvider1.SetError(UserNameTextBox, MainResource.InsertUsername);
                }
                else if (PasswordTextBox.Text.Equals(String.Empty))
                {
                    errorProvider1.SetError(PasswordTextBox, MainResource.InsertPassword);
                }
                // Returns early while either visible field is empty, leaving MainUser untouched.
                if (!(SetLoginFocus()))
                {
                    return;
                }
                // A fresh account object replaces MainUser on each attempt, so values from a
                // failed try do not carry over.
                CL_Variable.MainUser = new CL_UserAccount();
                CL_Variable.MainUser.Username = UserNameTextBox.Text;
                CL_Variable.MainUser.Password = PasswordTextBox.Text;

                // A false result without an exception clears the password and keeps the form open;
                // DialogResult stays unset because doLoginresult is false.
                doLoginresult = ConnectionClass.Login(CL_Variable.MainUser, fingerModel);
                if (!doLoginresult)
                {

                    PasswordTextBox.Text = string.Empty;
                    PasswordTextBox.Focus();
                    return;
                }

                CL_Variable.MainUser.HostName = ConnectionClass.GetHostName(fingerModel);
                if (CL_Variable.MainUser.MyGroup.GroupCode != 1)
                {
                    _prsCode = CL_Variable.MainUser.PersonCode;
                }

                // Online tracking applies only to server DBMS types; with SQLCompact a successful
                // Login goes straight to DialogResult OK.
                if (Settings.Default.DBMSType != "SQLCompact")
                {
                    // Any exception in this block is swallowed and doLoginresult remains true, so
                    // the dialog still closes with OK. Only a false result from
                    // CheckAnotherUserWithThisUsernameIsOnline returns early and keeps the form
                    // open.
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
            catch (BRIRARIA_Exception exp)
            {
                // Clears the shared user so no half-filled account stays visible to the rest of
                // the program after a failure.
                CL_Variable.MainUser = null;
                // A SQL Server "Login failed for user" message resets the count, so such failures
                // never reach the three-try exit. Other BRIRARIA_Exception failures accumulate.
                if (exp.Message.IndexOf("Login failed for user") > -1)
                {
                    _counterLogin = 0;
                }
                // Example: two failures with other messages leave the counter at 2, and a third
                // such failure brings it to 3, which shows the message, clears
                // ALLSetting.UserPassword and exits.
                if (_counterLogin >= 3)
                {
                    new FrmGenMessage(MainResource.TryPassMoreThan3, ALLSetting.MessageDelay, CL_Enums.DialogResultType.Ok).ShowDialog();
                    ALLSetting.UserPassword = null;
                    Environment.Exit(Environment.ExitCode);
                }
                else
                {
                    // The connection-failed message appears only when a password was typed; the
                    // field is cleared either way.
                    if (!PasswordTextBox.Text.Equals(string.Empty))
                    {
                        new FrmGenMessage(MainResource.ConnectionFailed, ALLSetting.MessageDelay, CL_Enums.DialogResultType.Ok).ShowDialog();
                    }
                    PasswordTextBox.Text = string.Empty;
                    if (PasswordTextBox.Visible)
                    {
                        PasswordTextBox.Focus();
                    }
                }
            }
            if (doLoginresult)
            {
                // Setting DialogResult on a modal form closes it and hands OK to whoever called
                // ShowDialog.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// This wrapper and the two below pass MainUser.Id to the matching ConnectionClass call and
        /// turn any exception into false; they read MainUser, so they need a successful Login
        /// first.
        /// </summary>
        private bool SetUserIsOnline()
        {
            try
            {
                return ConnectionClass.SetUserOnLine(CL_Variable.MainUser.Id);
            }
            catch
            {
                return false;
            }
        }
        private bool SetUserOffline()
        {
            try
            {
                return ConnectionClass.SetUserOffLine(CL_Variable.MainUser.Id);
            }
            catch
            {
                return false;
            }
        }
        private bool ResetWhoAreConnectWithSameHostName()
        {
            try
            {
                return ConnectionClass.ResetWhoAreConnectWithSameHostName(CL_Variable.MainUser.Id);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true when GetCurrentLoginById yields an empty string. Otherwise it shows the
        /// already-logged-in message, clears both fields and returns false, which makes DoLogin
        /// return before DialogResult is set.
        /// </summary>
        private bool CheckAnotherUserWithThisUsernameIsOnline()
        {
            bool HasOnline = false;
            if (!ConnectionClass.GetCurrentLoginById().Equals(string.Empty))
            {
                new FrmGenMessage(MainResource.ThisUserHasAlreadyLoggedInSystem, CL_Enums.DialogResultType.Ok).ShowDialog();
                HasOnline = false;
                UserNameTextBox.Text = string.Empty;
                PasswordTextBox.Text = string.Empty;
                UserNameTextBox.Focus();
            }
            else
            {
                HasOnline = true;
            }
            return HasOnline;
        }
        /// <summary>
        /// Calls SetCurrnetLoginState and reports only whether it threw; DoLogin ignores the
        /// result.
        /// </summary>
        private bool DeleteUsersWhoAreNotConnect()
        {
            try
            {
                ConnectionClass.SetCurrnetLoginState();
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        private void LoginForm_Load(object sender, EventArgs e)
        {
            // The context must exist before the connection loop, because DoLogin and FormClosing
            // both use it.
            _fingerInternalModel = ConnectionClass.CreateDataModel();
            // May show the server-settings dialog repeatedly or end the process before the form
            // appears.
            InitializeActiveRecord();
            // Lets pending window messages run after the possibly long connection loop.
            Application.DoEvents();

            // Runs after the connection test, so TestConnection in InitializeActiveRecord uses the
            // ALLSetting values present before this refresh.
            FillUserAndPermissionDatabaseItems(CreateConnectionString());
            PasswordTextBox.Focus();

            // Prefills the username from ALLSetting, so focus lands on the password box.
            if (ALLSetting.UserName.Trim() != null)
            {
                UserNameTextBox.Text = ALLSetting.UserName.Trim();
            }

            this.ActiveControl = PasswordTextBox;
            PasswordTextBox.Text = string.Empty;
            if (PasswordTextBox.Enabled)
            {
                PasswordTextBox.Focus();
            }

            // When either the database name or the decrypted password is empty, both fall back to
            // the compact database file name and an encrypted default password.
            if (string.IsNullOrEmpty(ALLSetting.MainDbName) || string.IsNullOrEmpty(CL_Tools.Decrypt2(ALLSetting.DBPassword)))
            {
                ALLSetting.MainDbName = "DeviceManagementDb.sdf";
                ALLSetting.DBPassword = CL_Tools.Encrypt2("111111");
            }
        }

        /// <summary>
        /// اگر هیچ کاربری تهیه نشده باشد کاربر کاربری که کلیه حقوق و مزایا را دارد تولید می کنیم
        /// ولی غیرفعال است این کاربر در آینده می تواند در صورت نیاز فعال شود 
        /// اگر رمز موردنظر رو فراموش کردیم همانی که تعریف کردیم باید استفاده کنیم
        /// </summary>
        /// <param name="fingerModel"></param>
        private void AddOneAdminIfNotExisted(FingFaceContext fingerModel)
        {
            // Runs only when the Users table has no rows at all, so it never overwrites or
            // duplicates an existing account.
            if (fingerModel.Users.Any() == false)
            {
                var sysAdmin = new User
                {
                    UserAccountId = 1,
                    UserGroupCode = 1,
                    UserName = "admin",
                    Password = "2*99",
                    IfEntryToSystem = false,
                    Status = true,
                    Name = "sysAdmin",
                    PersonCode = 0,
                    Jensiat = 0,
                    RollCallPermission = false,
                    IsOnline = false,
                    HostName = "",
                    IEPwd = "123",
                    UserPermission = "98 105 98 102 105 104 105 103 100 105 97 103 97 99 100 100 102 101 99 101 "
                };

                fingerModel.Users.Add(sysAdmin);
                fingerModel.SaveChanges();
            }
        }
        private void AddOneUserGroupIfNotExisted(FingFaceContext fingerModel)
        {
            // Seeds group code 1, the code that DoLogin treats specially when deciding whether to
            // store the person code.
            if (fingerModel.UserGroup.Any() == false)
            {
                var userGroups = new UserGroup()
                {
                    ShobeCode = 1,
                    UserGroupName = "admin",
                    UserGroupCode = 1,
                    UserGroupId = 1,
                    GroupPermission = "98 105 98 102 105 104 105 103 100 105 97 103 97 99 100 100 102 101 99 101 "
                };

                fingerModel.UserGroup.Add(userGroups);
                fingerModel.SaveChanges();
            }
        }

        private void AddOneSectionIfNotExisted(FingFaceContext fingerModel)
        {
            // Guarantees a section with Id 1 exists whenever the Sections table is empty.
            if (fingerModel.Sections.Any() == false)
            {
                var sectionNotDefined = new Section
                {
                    Name = "نامشخص",
                    Id = 1
                };
                fingerModel.Sections.Add(sectionNotDefined);
                fingerModel.SaveChanges();
            }
        }

        private void PasswordTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the password box logs in only while OK is enabled, the same rule as the
            // form-level key handler.
            if (e.KeyCode == Keys.Return)
            {
                if (OKButton.Enabled)
                {
                    DoLogin(_fingerInternalModel);
                }
            }
        }

        private void InitializeActiveRecord()
        {
            var isConnected = true;
            // Repeats until a connection opens. Each OK in the dialog saves the entered server,
            // database, user and encrypted password to Settings.Default before the next try;
            // Cancel leaves the loop with isConnected false.
            while (TestConnection() == false)
            {
                var serverSetting = new ServerSettingForm();
                if (serverSetting.ShowDialog() == DialogResult.OK)
                {
                    Settings.Default.ServerName = serverSetting.ServerName;
                    Settings.Default.DatabaseName = serverSetting.DatabaseName;
                    Settings.Default.UserName = serverSetting.UserName;
                    Settings.Default.Password = CL_Tools.Encrypt2(serverSetting.Password);
                    Settings.Default.Save();
                }
                else
                {
                    isConnected = false;
                    break;
                }
            }
            if (isConnected == false)
            {
                // Ending the process here means the login form is never shown without a working
                // connection.
                Environment.Exit(Environment.ExitCode);
            }
        }

        private static string CreateConnectionString()
        {
            var connectionString = string.Empty;
            // Any DBMSType outside these cases leaves the string empty, so
            // FillUserAndPermissionDatabaseItems then changes nothing.
            switch (Settings.Default.DBMSType)
            {
                case "SQLCompact":
                    {
                        // Example: database X and password Y give "data source = X ; password =
                        // Y", a layout that FillUserAndPermissionDatabaseItems splits back apart.
                        connectionString = string.Format
                            ("data source = {0} ; password = {1}",
                            Settings.Default.DatabaseName,
                            CL_Tools.Decrypt2(Settings.Default.Password));
                        break;
                    }
                case "SQL2000":
                case "SQL2005":
                case "SQL2008":
                case "SQLExpress2005":
                case "SQLExpress2008":
                    {
                        var builder = new SqlConnectionStringBuilder
                        {
                            DataSource = Settings.Default.ServerName,
                            InitialCatalog = Settings.Default.DatabaseName,
                            UserID = Settings.Default.UserName.ToString(),
                            Password = CL_Tools.Decrypt2(Settings.Default.Password),
                            IntegratedSecurity = false,
                            MultipleActiveResultSets = true
                        };
                        // Strips double quotes the builder may place around values, so the later
                        // Replace calls see bare values.
                        connectionString = builder.ConnectionString.Replace("\"", "");
                        break;
                    }
            }
            return connectionString;
        }
        private static void FillUserAndPermissionDatabaseItems(string _connectionString)
        {
            // Reads fields by position after splitting on ';'. For compact: "data source = X ;
            // password = Y" gives " password = Y" at index 1, and after Replace and Trim that
            // leaves "Y".
            if (!_connectionString.Trim().Equals(string.Empty))
            {
                var strAtom = _connectionString.Split(';');
                switch (Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        {
                            ALLSetting.MainDbName = strAtom[0].Replace("data source =", string.Empty).Trim();
                            ALLSetting.DBPassword = CL_Tools.Encrypt2(strAtom[1].Replace("password =", string.Empty).Trim());
                            break;
                        }
                    case "SQL2000":
                    case "SQL2005":
                    case "SQL2008":
                    case "SQLExpress2005":
                    case "SQLExpress2008":
                        {
                            // Expects the order Data Source, Initial Catalog, Integrated Security,
                            // User ID, Password, MultipleActiveResultSets. The IntegratedSecurity
                            // and MultipleActiveResultSets entries keep whatever text remains
                            // after removing the whole key=value pair, so they are empty when the
                            // values are False and True.
                            ALLSetting.DBServerName = strAtom[0].Replace("Data Source=", string.Empty);
                            ALLSetting.MainDbName = strAtom[1].Replace("Initial Catalog=", string.Empty);
                            ALLSetting.IntegratedSecurity = strAtom[2].Replace("Integrated Security=False", string.Empty);
                            ALLSetting.DBUserName = strAtom[3].Replace("User ID=", string.Empty);
                            ALLSetting.DBPassword = CL_Tools.Encrypt2(strAtom[4].Replace("Password=", string.Empty).Trim());
                            ALLSetting.MultipleActiveResultSets = strAtom[5].Replace("MultipleActiveResultSets=True", string.Empty);
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Returns true only if the public connection opens after being prepared from ALLSetting;
        /// any exception counts as false. The finally block restores the cursor whatever the
        /// outcome.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                ConnectionClass.PrepareConnection(ALLSetting.DBServerName,
                                                     ALLSetting.MainDbName,
                                                     ALLSetting.IntegratedSecurity,
                                                     ALLSetting.DBUserName,
                                                     CL_Tools.Decrypt2(ALLSetting.DBPassword),
                                                     ALLSetting.MultipleActiveResultSets);
                // Closes any connection left open from an earlier attempt before opening it again
                // with the new settings.
                ConnectionClass.CloseConection(ConnectionClass.SqlConnectionPublic);
                if (ConnectionClass.OpenConection(ConnectionClass.SqlConnectionPublic))
                {
                    // The connection is closed again right away, because this only tests
                    // reachability.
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
                Cursor = Cursors.Default;
                Application.DoEvents();
            }
        }

        private void ServerSettingButton_Click(object sender, EventArgs e)
        {
            // Saved settings take effect only after a restart, so after saving the form disposes
            // itself and ends the process; Cancel leaves everything unchanged.
            var serverSetting = new ServerSettingForm();
            if (serverSetting.ShowDialog() == DialogResult.OK)
            {
                Settings.Default.ServerName = serverSetting.ServerName;
                Settings.Default.DatabaseName = serverSetting.DatabaseName;
                Settings.Default.UserName = serverSetting.UserName;
                Settings.Default.Password = CL_Tools.Encrypt2(serverSetting.Password);
                Settings.Default.Save();
                BRIRARIAMessageBoxOk.Show(MainResource.StartApplicationAgain, string.Empty, MessageBoxButtons.OK);
                Dispose();
                Environment.Exit(Environment.ExitCode);
            }
        }

        private void LoginForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Close raises FormClosing, which disposes the shared context.
            if (e.KeyData == Keys.Escape)
            {
                Close();
            }
            if (e.KeyData == Keys.Return)
            {
                if (OKButton.Enabled)
                {
                    DoLogin(_fingerInternalModel);
                }
            }
        }

        private void disconnectDeviceBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var result = from q in _fingerInternalModel.Users
                         select q;
        }

        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After this the static context is disposed, and nothing in this form creates it again
            // except another Load.
            _fingerInternalModel.Dispose();
        }

        private static void RegisterFacectiveX()
        {
            try
            {
                // One-time setup: the flag is cleared and saved before copying, so a failed copy
                // or registration is not retried on the next start.
                if (Settings.Default.DoRegistrationForZkDlls == true)
                {
                    Settings.Default["DoRegistrationForZkDlls"] = false;
                    Settings.Default.Save();
                    string[] dlllist = { "zkemkeeper.dll", "commpro.dll", "comms.dll", "plcommpro.dll", "plcomms.dll", "plrscagent.dll", "plrscomm.dll", "pltcpcomm.dll", "rscagent.dll", "rscomm.dll", "tcpcomm.dll", "usbcomm.dll", "zkemsdk.dll" };
                    //get source dir
                    string sourceFolder = Path.GetDirectoryName(Application.ExecutablePath) + @"\FaceAx\";
                    //get system dir
                    string destFolder = (Environment.SystemDirectory + @"\");
                    // Copies each listed DLL from the FaceAx folder beside the executable into the
                    // system directory, overwriting existing files; a missing source file throws
                    // to the catch below.
                    foreach (string dllname in dlllist)
                    {
                        //copy DLL from source to destination
                        File.Copy(sourceFolder + dllname, destFolder + dllname, true);
                    }
                    //argument to regsiter facetiveX
                    string arg = "\"" + destFolder + dlllist[0] + "\" /s";
                    //name of regsvr32.exe
                    string regfile = "regsvr32.exe";
                    //process to register
                    Process p = new Process();
                    //red regsvr32.exe output
                    p.StartInfo.RedirectStandardOutput = true;
                    //arguments(arg) that include path+file.dll
                    p.StartInfo.Arguments = arg;
                    //default name of file(file.exe)
                    p.StartInfo.FileName = regfile;
                    // Redirecting standard output requires UseShellExecute to be false.
                    p.StartInfo.UseShellExecute = false;
                    //run regsvr32.exe silently
                    p.StartInfo.CreateNoWindow = true;
                    //start regsvr32
                    p.Start();
                    // wait to exit from regsvr
                    p.WaitForExit();
                    // return 0 on success
                    int returnvalue = p.ExitCode;
                    //release
                    p.Close();
                    // regsvr32 runs only for the first DLL in the list; a nonzero exit code is
                    // shown beside the error text, and zero shows the success message.
                    if (returnvalue != 0)
                        MessageBox.Show("خطا در رجیستر کردن فایل های FacectiveX" + Environment.NewLine + "Error Code" + returnvalue);
                    else
                        MessageBox.Show(" با موفقیت انجام شد FacectiveX ریجستر کردن فایل های");
                }
            }
            catch (Exception exp)
            {
                // Any failure in copying or starting the process ends up here and shows the full
                // exception text.
                MessageBox.Show("خطا در رجیستر کردن فایل های FacectiveX" + Environment.NewLine + exp);
            }
        }
    }
}
