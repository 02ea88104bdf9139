/*
 * Runs the program's login and user-permission code against a temporary SQLCompact database, which
 * the constructor points the settings at and fills with one active and one inactive account, both
 * stored as the user-permission form stores them. Login sets CL_Variable.MainUser and calls
 * ConnectionClass.Login, while a timer closes any form that opens and keeps its control texts so a
 * refusal's message can be asserted. Other tests seed through FrmLogin, add a user through
 * FrmUserPermission with FormDriver, and check CL_Tools' round trips and stored lengths. Settings,
 * ALLSetting and CL_Variable are static state that the constructor and each test write.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using DeviceManagement.Classes;
using DeviceManagement.Properties;
using DeviceManagement.UserAndPermission.Classes;
using DeviceManagement.UserAndPermission.UserAccount;
using DeviceManagement.UserAndPermission.Utility;
using DeviceManagement.UserAndPermission.Variables;
using Xunit;
using static DeviceManagement.Tests.FormDriver;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// Login (ConnectionClass.Login) against a database file made by the SQL Server Compact
    /// stand-in, with accounts written the way FrmUserPermission writes them (CL_Tools).
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// EditAccess and AddDefinePerson combined; the tests expect login to return exactly this
        /// value and IsValidUser to grant these flags and refuse others such as DeleteUsers.
        /// </summary>
        private const ulong Mask = (ulong)(PermissionsEnum.EditAccess | PermissionsEnum.AddDefinePerson);
        private readonly int _operatorId;
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), "dm-login-" + Guid.NewGuid().ToString("N") + ".sdf");

        public ProgramTests()
        {
            // Points the program's store at this test's own file; the database password is kept
            // encrypted, here the encryption of an empty string.
            Settings.Default.DBMSType = "SQLCompact";
            ALLSetting.MainDbName = _dbPath;
            ALLSetting.DBPassword = CL_Tools.Encrypt2(string.Empty);
            using (var model = ConnectionClass.CreateDataModel())
            {
                // The id is kept because the permission mask is encrypted with it and Login must
                // report it back.
                _operatorId = AddUser(model, "operator", "s3cret pass", true);
                AddUser(model, "retired", "old", false);
            }
        }

        public void Dispose()
        {
            File.Delete(_dbPath);
        }

        /// <summary>
        /// An account as FrmUserPermission.AddUser stores it: the one-way part, '*', the password
        /// under that part; once saved, the permission mask encrypted with the new id.
        /// </summary>
        private static int AddUser(BRIRARIA.FingerDataAccess.FingFaceContext model, string name, string password, bool active)
        {
            // The part before '*' is Encrypt1 of the password, which the last test shows is the
            // same for the same input; after '*' comes the password encrypted with that part as
            // the key.
            string rnd = CL_Tools.Encrypt1(password);
            var user = new User
            {
                UserGroupCode = 3,
                UserName = name,
                Password = rnd + "*" + CL_Tools.Encrypt(password, rnd),
                Status = active,
                Name = name + "-user",
                PersonCode = 42,
                HostName = string.Empty,
                IEPwd = string.Empty,
                UserPermission = string.Empty
            };
            model.Users.Add(user);
            // Saved first so the store assigns UserAccountId; the mask can be encrypted with the
            // id only after that, hence a second save.
            model.SaveChanges();
            user.UserPermission = CL_Tools.Encrypt(Mask.ToString(), user.UserAccountId.ToString());
            model.SaveChanges();
            return user.UserAccountId;
        }

        /// <summary>
        /// Logs in as FrmLogin does; a message box the login shows is closed and its text returned.
        /// </summary>
        private static bool Login(string name, string password, out string message)
        {
            // After a successful login, CL_Variable.MainUser carries the id, permissions, group
            // and person code that the tests check.
            CL_Variable.MainUser = new CL_UserAccount { Username = name, Password = password };
            string shown = null;
            // A WinForms timer ticks only while messages are pumped, as they are under a modal
            // box; each tick closes every open form, and shown keeps the control texts of the last
            // one closed, staying null if none opened.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    shown = string.Join("|", form.Controls.Cast<Control>().Select(c => c.Text));
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                using (var model = ConnectionClass.CreateDataModel())
                {
                    bool result = ConnectionClass.Login(CL_Variable.MainUser, model);
                    // Read after Login returns, so it holds whatever box the login showed, or null
                    // when it showed none.
                    message = shown;
                    return result;
                }
            }
            finally
            {
                timer.Dispose();
            }
        }

        [Fact]
        public void RightPassword_LogsInWithTheUsersPermissionsAndGroup()
        {
            string message;
            // The spaces around the password must be ignored: " s3cret pass " logs in although the
            // account was stored without them.
            Assert.True(Login("operator", " s3cret pass ", out message));
            Assert.Null(message);
            Assert.Equal(_operatorId, CL_Variable.MainUser.Id);
            Assert.Equal(Mask, CL_Variable.MainUser.UserPermission);
            Assert.True(PermissionClass.IsValidUser(PermissionsEnum.EditAccess));
            Assert.False(PermissionClass.IsValidUser(PermissionsEnum.DeleteUsers));
            Assert.Equal(3, CL_Variable.MainUser.MyGroup.GroupCode);
            Assert.Equal(42, CL_Variable.MainUser.PersonCode);
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Login also sets IfEntryToSystem on the stored row, read here through a new
                // model.
                Assert.True(model.Users.Single(u => u.UserAccountId == _operatorId).IfEntryToSystem);
            }
        }

        [Fact]
        public void WrongPasswordOrUnknownUser_IsRefused()
        {
            string message;
            // A prefix of the right password and an unknown name must both give the same message.
            Assert.False(Login("operator", "s3cret", out message));
            Assert.Contains(MainResource.userNameOrPasswordIncorrect, message);
            Assert.False(Login("nobody", "s3cret pass", out message));
            Assert.Contains(MainResource.userNameOrPasswordIncorrect, message);
        }

        [Fact]
        public void InactiveUser_IsRefusedAsDeactivated()
        {
            string message;
            // The password is right here, so the refusal must come from the account's Status being
            // false.
            Assert.False(Login("retired", "old", out message));
            Assert.Contains(MainResource.UserIsDeactive, message);
        }

        /// <summary>
        /// FrmLogin seeds the admin group with a permission value CL_Tools did not write: the
        /// Permissions tab opens on it with nothing ticked, a user joins it with no permissions,
        /// and the stored value is left as it was.
        /// </summary>
        [Fact]
        public void UserPermission_OnTheGroupFrmLoginSeeds_OpensUntickedAndTakesNewUsers()
        {
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Emptying Users first puts the database in the state of a first start before
                // DoLogin runs.
                model.Users.RemoveRange(model.Users.ToList());
                model.SaveChanges();
                using (var login = new FrmLogin())
                {
                    // OK with empty fields, as a first start does; the login's refusal is closed.
                    Answering(DialogResult.OK, () => typeof(FrmLogin).GetMethod("DoLogin", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(login, new object[] { model }));
                }
            }
            string seeded;
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Single: exactly one group must exist after seeding; its stored permission value
                // is kept for the last comparison.
                seeded = model.UserGroup.Single().GroupPermission;
            }
            // ulong.MaxValue sets every permission bit for the current user.
            CL_Variable.MainUser = new CL_UserAccount { Id = 1, Username = "tester", UserPermission = ulong.MaxValue };
            using (var form = new UserAndPermission.FrmUserPermission())
            {
                form.Show();
                // Processes the messages queued while the form was shown before its controls are
                // read.
                Application.DoEvents();
                var tabs = Get<TabControl>(form, "userAndPermisionTabControl");
                tabs.SelectedIndex = 0;
                Assert.EndsWith("admin", Get<GroupBox>(form, "permissionsGroupBox").Text);
                // The second column holds the ticks as bool; every row must be unticked.
                Assert.All(Get<DataGridView>(form, "permissionsDataGridView").Rows.Cast<DataGridViewRow>(), r => Assert.False((bool)r.Cells[1].Value));

                tabs.SelectedIndex = 2;
                // The handler is called directly with null and EventArgs.Empty, as the button
                // would raise it.
                Call(form, "newButton_Click");
                Get<TextBox>(form, "userNameTextBox").Text = "clerk";
                Get<TextBox>(form, "lastNameTextBox").Text = "Clerk";
                Get<TextBox>(form, "passwordTextBox").Text = "pw";
                Get<TextBox>(form, "confirmPasswordTextBox").Text = "pw";
                // The group combo box must already show the seeded group, the only one there is.
                Assert.Equal("admin", Get<ComboBox>(form, "groupNameComboBox").Text);
                // Answering closes each box with OK; exactly one box may be shown, and it must
                // report the update.
                Assert.Contains(MainResource.UpdateComplete, Assert.Single(Answering(DialogResult.OK, () => Call(form, "acceptButton_Click"))));
            }
            string message;
            Assert.True(Login("clerk", "pw", out message));
            // The new user gets 0, no permission bits at all.
            Assert.Equal(0UL, CL_Variable.MainUser.UserPermission);
            using (var model = ConnectionClass.CreateDataModel())
            {
                // The group's stored value must equal the one read before the form opened.
                Assert.Equal(seeded, model.UserGroup.Single().GroupPermission);
            }
        }

        [Fact]
        public void CL_Tools_RoundTripsAndFitsTheColumns()
        {
            string mask = ulong.MaxValue.ToString();
            // ulong.MaxValue as text is 20 digits, the longest mask, and 2147483647 is
            // int.MaxValue, the longest id, so this is the largest case; it must stay within 100
            // characters.
            string stored = CL_Tools.Encrypt(mask, "2147483647");
            Assert.True(stored.Length <= 100);
            Assert.Equal(mask, CL_Tools.Decrypt(stored, "2147483647"));
            // A key differing only in its last digit must not give the mask back.
            Assert.NotEqual(mask, CL_Tools.Decrypt(stored, "2147483646"));

            // A 20-character password and its stored form, part, '*' and encrypted password, must
            // stay within 50 characters.
            string password = new string('p', 20);
            Assert.Equal(CL_Tools.Encrypt1(password), CL_Tools.Encrypt1(password));
            Assert.NotEqual(CL_Tools.Encrypt1(password), CL_Tools.Encrypt1(password + "x"));
            Assert.True((CL_Tools.Encrypt1(password) + "*" + CL_Tools.Encrypt(password, CL_Tools.Encrypt1(password))).Length <= 50);
            // Encrypt1 of an empty string must not throw; its result is not checked.
            CL_Tools.Encrypt1(string.Empty);

            Assert.Equal("111111", CL_Tools.Decrypt2(CL_Tools.Encrypt2("111111")));
            // An empty stored value decrypts to an empty string.
            Assert.Equal(string.Empty, CL_Tools.Decrypt2(string.Empty));
        }
    }
}
