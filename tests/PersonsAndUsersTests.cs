/*
 * Drives the persons, clock-assignment, back-up, message-box and users-and-permissions screens as
 * a user would, using FormDriver's reflection helpers, each test on its own temporary database
 * file. The constructor points the static settings at that file, logs in a user holding every
 * permission bit and seeds two sections; Dispose disposes every form opened through Open and then
 * deletes the file. Any handler call that may show a modal box is wrapped in Answering, whose
 * returned box texts are asserted. Several tests add a database trigger that aborts inserts or
 * updates, to check that a refused save is reported and not shown as done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.Information.Controls;
using DeviceManagement.Classes;
using DeviceManagement.Controls;
using DeviceManagement.Tools;
using DeviceManagement.Properties;
using DeviceManagement.UserAndPermission;
using DeviceManagement.UserAndPermission.Classes;
using DeviceManagement.UserAndPermission.UserAccount;
using DeviceManagement.UserAndPermission.Utility;
using DeviceManagement.UserAndPermission.Variables;
using Xunit;
using static DeviceManagement.Tests.FormDriver;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// Persons, clock assignment, back-up and users/permissions screens, driven as frmMain opens
    /// them, on a database file of the SQL Server Compact stand-in.
    /// </summary>
    public class PersonsAndUsersTests : IDisposable
    {
        /// <summary>
        /// Add, edit and delete person bits together; the user test grants them to its group.
        /// </summary>
        private const ulong AllPersonFlags = (ulong)(PermissionsEnum.AddDefinePerson | PermissionsEnum.EditDefinePerson | PermissionsEnum.DeleteDefinePerson);
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own file name, created by the
        /// constructor and removed by Dispose.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), "dm-persons-" + Guid.NewGuid().ToString("N") + ".sdf");
        private readonly List<Form> _forms = new List<Form>();

        public PersonsAndUsersTests()
        {
            // These settings are static, so each test rewrites them to its own file before
            // creating any model.
            Settings.Default.DBMSType = "SQLCompact";
            ALLSetting.MainDbName = _dbPath;
            ALLSetting.DBPassword = CL_Tools.Encrypt2(string.Empty);
            // ulong.MaxValue sets every permission bit, so no screen is gated for this user unless
            // a test replaces it.
            CL_Variable.MainUser = new CL_UserAccount { Id = 1, Username = "tester", UserPermission = ulong.MaxValue };
            frmMain.HasST_Vision = false;
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Section 1, "none", is the one new persons end up in when no section is picked.
                model.Sections.Add(new Section { Id = 1, Name = "none" });
                model.Sections.Add(new Section { Id = 2, Name = "north" });
                model.SaveChanges();
            }
        }

        public void Dispose()
        {
            // Forms are disposed first and the file after; File.Delete does not throw if the file
            // is already gone.
            foreach (var form in _forms)
            {
                form.Dispose();
            }
            File.Delete(_dbPath);
        }

        /// <summary>
        /// Showing the form runs its Load handler, and DoEvents lets its bindings fill before the
        /// test reads controls; the form is recorded so Dispose can close it.
        /// </summary>
        private T Open<T>(T form) where T : Form
        {
            _forms.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static void Type(object owner, string field, string text)
        {
            // Setting Text raises TextChanged as typing would, which is what runs the find boxes'
            // search.
            Get<Control>(owner, field).Text = text;
        }

        /// <summary>
        /// Two persons, Perno 1 and 2 with cards 11 and 22, and two clocks, Gate and Office, all in
        /// the first section.
        /// </summary>
        private static void SeedPersonsAndClocks()
        {
            using (var model = ConnectionClass.CreateDataModel())
            {
                var section = model.Sections.First();
                model.Persons.Add(new Person { Perno = 1, FirstName = "A", LastName = "One", CardNumber = "11", Section = section });
                model.Persons.Add(new Person { Perno = 2, FirstName = "B", LastName = "Two", CardNumber = "22", Section = section });
                model.ClockDevices.Add(new ClockDevice { Name = "Gate", Ip = "127.0.0.2", TcpPort = 5005 });
                model.ClockDevices.Add(new ClockDevice { Name = "Office", Ip = "127.0.0.3", TcpPort = 5005 });
                model.SaveChanges();
            }
        }

        [Fact]
        public void AssignClocks_ToAPersonAndPersonsToAClock_RemoveFindSaveAndCancelWithSave()
        {
            SeedPersonsAndClocks();
            var form = Open(new FrmAssignClockToPerson());
            var persons = Get<PersonCollectionViewer>(form, "PersonCollectionViewer");
            var personClocks = Get<ClockSettingCollectionViewer>(form, "PersonClocksCollectionViewer");
            // On open the first person in the list is current.
            Assert.Equal(1, persons.Current.Perno);

            // Person 1 gets both clocks picked in the clock list.
            Answering(DialogResult.OK, () => Call(form, "SelectClockButton_Click"),
                box => ((ClockListForm)box).clockSettingCollectionViewer1.SelectAll());
            // Selecting every row of the person's clock list shows the two clocks just picked.
            Call(form, "SelectAllButton_Click");
            Assert.Equal(2, personClocks.SelectedItems.Count);

            // Find the clock by name, and remove it (confirmed).
            Get<ComboBox>(form, "SelectNameComboBox").SelectedIndex = 3;
            // With search index 3 the find box matches clock names, so typing makes Office current
            // and the only selected clock.
            Type(form, "FindTextBox", "Office");
            Assert.Equal("Office", personClocks.Current.Name);
            Assert.Equal("Office", Assert.Single(personClocks.SelectedItems).Name);
            // Yes confirms the removal; the save then shows no box, which means it succeeded.
            Answering(DialogResult.Yes, () => Call(form, "DeleteButton_Click"));
            Assert.Empty(Answering(DialogResult.OK, () => Call(form, "SaveButton_Click")));

            // Find the second person by card number; a name search then starts in an emptied box.
            var select = Get<ComboBox>(form, "SelectNameComboBox");
            // Index 0 searches by card number, so "22" finds person 2.
            select.SelectedIndex = 0;
            Type(form, "FindTextBox", "22");
            Assert.Equal(2, persons.Current.Perno);
            select.SelectedIndex = 1;
            Assert.Equal("", Get<MaskedTextBox>(form, "FindTextBox").Text);

            // Clock "Gate" gets both persons picked (person 1 already has it), then cancel saves.
            Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
            var clocks = Get<ClockSettingCollectionViewer>(form, "ClockCollectionViewer");
            Assert.Equal("Gate", clocks.Current.Name);
            // Picking all persons for Gate includes person 1, who already has it from the first
            // tab, yet the list holds two, not three.
            Answering(DialogResult.OK, () => Call(form, "SelectPersonButton_Click"),
                box => ((FrmPersonList)box).personCollectionViewer1.SelectAll());
            var clockPersons = Get<PersonCollectionViewer>(form, "ClockPersonsCollectionViewer");
            Assert.Equal(2, clockPersons.BindingSource.Count);
            select.SelectedIndex = 0;
            Type(form, "FindTextBox", "22");
            // On this tab the find box moves within the clock's own person list.
            Assert.Equal(2, clockPersons.Current.Perno);
            // Cancel with unsaved changes asks to save; Yes saves, and a second box follows,
            // giving two texts.
            var shown = Answering(DialogResult.Yes, () => Call(form, "CancelmButton_Click"));
            Assert.Equal(2, shown.Count);
            Assert.Contains(MainResource.DoYouWantSaveChanges, shown[0]);
            // Either outcome is accepted: the form disposed, or only hidden.
            Assert.True(form.IsDisposed || !form.Visible);

            using (var model = ConnectionClass.CreateDataModel())
            {
                // Gate's two persons and Office's removal both reached the database.
                Assert.Equal(new long[] { 1, 2 }, model.ClockDevices.Single(c => c.Name == "Gate").Persons.Select(p => p.Perno).OrderBy(p => p));
                Assert.Empty(model.ClockDevices.Single(c => c.Name == "Office").Persons);
            }
        }

        [Fact]
        public void AssignClocks_RemovalAnsweredNoThenCancelAnsweredCancel_ClosingStillAsksToSave()
        {
            SeedPersonsAndClocks();
            var form = Open(new FrmAssignClockToPerson());
            // Clock "Gate" gets both persons picked; a removal is then started and answered No.
            Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Answering(DialogResult.OK, () => Call(form, "SelectPersonButton_Click"),
                box => ((FrmPersonList)box).personCollectionViewer1.SelectAll());
            // Selects every person in the clock's person list, so the removal below covers both.
            Call(form, "SelectAllButton2_Click");
            // No leaves both assignments in place and still unsaved.
            Answering(DialogResult.No, () => Call(form, "DeletePersonButton_Click"));

            // Cancel answered Cancel keeps the screen open; closing it then asks, and Yes saves.
            Answering(DialogResult.Cancel, () => Call(form, "CancelmButton_Click"));
            // Exactly one box appears on closing: the save prompt, answered Yes.
            Assert.Contains(MainResource.DoYouWantSaveChanges, Assert.Single(Answering(DialogResult.Yes, () => form.Close())));
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Yes on closing saved both of Gate's persons.
                Assert.Equal(2, model.ClockDevices.Single(c => c.Name == "Gate").Persons.Count);
            }
        }

        [Fact]
        public void AssignClocks_ASavedClockListIsNotAppliedToTheNextPersonSaved()
        {
            SeedPersonsAndClocks();
            var form = Open(new FrmAssignClockToPerson());
            // Person 1 gets both clocks picked in the clock list, and is saved.
            Answering(DialogResult.OK, () => Call(form, "SelectClockButton_Click"),
                box => ((ClockListForm)box).clockSettingCollectionViewer1.SelectAll());
            // No box on save means it succeeded.
            Assert.Empty(Answering(DialogResult.OK, () => Call(form, "SaveButton_Click")));

            // Person 2 is found, then put on clock "Gate" from the clock tab, and saved.
            Get<ComboBox>(form, "SelectNameComboBox").SelectedIndex = 0;
            Type(form, "FindTextBox", "22");
            Assert.Equal(2, Get<PersonCollectionViewer>(form, "PersonCollectionViewer").Current.Perno);
            Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Answering(DialogResult.OK, () => Call(form, "SelectPersonButton_Click"),
                box => ((FrmPersonList)box).personCollectionViewer1.SelectAll());
            // Saving person 2 from the clock tab must not reapply the clock list saved for person
            // 1.
            Assert.Empty(Answering(DialogResult.OK, () => Call(form, "SaveButton_Click")));
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Person 2 has only Gate, while person 1 keeps both clocks.
                Assert.Equal(new[] { "Gate" }, model.Persons.Single(p => p.Perno == 2).ClockDevices.Select(c => c.Name).ToArray());
                Assert.Equal(2, model.Persons.Single(p => p.Perno == 1).ClockDevices.Count);
                // The trigger aborts every insert into the person-to-clock link table, so the next
                // assignment save fails with "refused".
                model.Database.ExecuteSqlCommand("create trigger refuse before insert on PersonClockDevices begin select raise(abort, 'refused'); end");
            }

            // A save the database refuses is shown, and Save stays on with the change pending.
            Answering(DialogResult.OK, () => Call(form, "SelectClockButton_Click"),
                box => ((ClockListForm)box).clockSettingCollectionViewer1.SelectAll());
            // The database's error text is in the single box shown.
            Assert.Contains("refused", Assert.Single(Answering(DialogResult.OK, () => Call(form, "SaveButton_Click"))));
            // Save stays enabled, so the pending change can be saved again.
            Assert.True(Get<Button>(form, "SaveButton").Enabled);
        }

        private static void SelectRow(DataGridView grid, Func<DataGridViewRow, bool> match)
        {
            // Clearing first leaves only the matched row selected; First throws if no row matches.
            grid.ClearSelection();
            var row = grid.Rows.Cast<DataGridViewRow>().First(match);
            // Setting CurrentCell needs a visible cell and moves the grid's position as a mouse
            // click would.
            grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            row.Selected = true;
        }

        private static List<string> Accept(Form form)
        {
            // Every accept on the permission screen runs acceptButton_Click with OK answering its
            // boxes.
            return Answering(DialogResult.OK, () => Call(form, "acceptButton_Click"));
        }

        [Fact]
        public void UserPermission_GroupsUsersAndPermissions_NewUserLogsInWithTheTickedPermissions()
        {
            const ulong groupMask = AllPersonFlags;
            using (var model = ConnectionClass.CreateDataModel())
            {
                // The group mask is stored as its decimal text passed through CL_Tools.Encrypt
                // with "1"; the later login reads the permissions back from it.
                model.UserGroup.Add(new UserGroup { UserGroupId = 1, UserGroupCode = 1, UserGroupName = "operators", GroupPermission = CL_Tools.Encrypt(groupMask.ToString(), "1") });
                model.SaveChanges();
            }
            var form = Open(new UserAndPermission.FrmUserPermission());
            var tabs = Get<TabControl>(form, "userAndPermisionTabControl");
            var groups = Get<DataGridView>(form, "groupsDataGridViewer");

            // Groups: new, rename, delete.
            tabs.SelectedIndex = 1;
            // Tab 1 holds groups; the same New, Edit and accept handlers serve whichever tab is
            // shown.
            Call(form, "newButton_Click");
            Type(form, "newGroupNameTextBox", "clerks");
            Assert.Contains(MainResource.UpdateComplete, Assert.Single(Accept(form)));
            // Column 1 of the groups grid holds the group name.
            SelectRow(groups, r => (string)r.Cells[1].Value == "clerks");
            Call(form, "editButton_Click");
            Type(form, "newGroupNameTextBox", "cashiers");
            Assert.Contains(MainResource.UpdateComplete, Assert.Single(Accept(form)));
            SelectRow(groups, r => (string)r.Cells[1].Value == "cashiers");
            // Yes confirms the delete, so only "operators" remains.
            Answering(DialogResult.Yes, () => Call(form, "deleteButton_Click"));

            // Users: new member of "operators".
            tabs.SelectedIndex = 2;
            // Tab 2 holds users.
            Call(form, "newButton_Click");
            Type(form, "userNameTextBox", "sara");
            // Index 0 is "operators", the only group left after the delete.
            Get<ComboBox>(form, "groupNameComboBox").SelectedIndex = 0;
            Type(form, "firstNameTextBox", "Sara");
            Type(form, "lastNameTextBox", "Rad");
            Type(form, "passwordTextBox", "pw 1");
            Type(form, "confirmPasswordTextBox", "pw 1");
            // One box with UpdateComplete means the user was saved.
            Assert.Contains(MainResource.UpdateComplete, Assert.Single(Accept(form)));

            // Permissions: pick the user, untick "delete persons", accept.
            tabs.SelectedIndex = 0;
            var users = Get<DataGridView>(form, "usersShortdataGridView");
            // Picking sara's row loads her permissions, which she has from "operators".
            SelectRow(users, r => (string)r.Cells[0].Value == "sara");
            var permissions = Get<DataGridView>(form, "permissionsDataGridView");
            // Column 3 holds each permission's flag, cell 0 its resource text and cell 1 its tick.
            var deleteRow = permissions.Rows.Cast<DataGridViewRow>().Single(r => (ulong)r.Cells[3].Value == (ulong)PermissionsEnum.DeleteDefinePerson);
            Assert.Equal(MainResource.ResourceManager.GetString("DeleteDefinePerson"), deleteRow.Cells[0].Value);
            // Ticked, because the group grants it.
            Assert.True((bool)deleteRow.Cells[1].Value);
            // Changing the value alone records nothing; the content-click handler is invoked for
            // column 1 of that row, as a click would.
            deleteRow.Cells[1].Value = false;
            form.GetType().GetMethod("PermissionsDataGridViewCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { null, new DataGridViewCellEventArgs(1, deleteRow.Index) });
            Assert.Contains(MainResource.UpdateComplete, Assert.Single(Accept(form)));
            Answering(DialogResult.OK, () => form.Close());

            using (var model = ConnectionClass.CreateDataModel())
            {
                Assert.Equal(new[] { "operators" }, model.UserGroup.Select(g => g.UserGroupName).ToArray());
                CL_Variable.MainUser = new CL_UserAccount { Username = "sara", Password = "pw 1" };
                // Logging in as sara with her password fills MainUser's permissions from the
                // stored data.
                Assert.True(ConnectionClass.Login(CL_Variable.MainUser, model));
            }
            // The group had add, edit and delete person bits; with delete unticked, add and edit
            // are left.
            Assert.Equal(groupMask & ~(ulong)PermissionsEnum.DeleteDefinePerson, CL_Variable.MainUser.UserPermission);
            Assert.True(PermissionClass.IsValidUser(PermissionsEnum.AddDefinePerson));
            Assert.False(PermissionClass.IsValidUser(PermissionsEnum.DeleteDefinePerson));
            // EditAccess was never granted to the group.
            Assert.False(PermissionClass.IsValidUser(PermissionsEnum.EditAccess));

            // The screens gate on it: FrmDefinePerson's delete is off, frmMain's users item too.
            var persons = Open(new FrmDefinePerson());
            // Delete is off because sara lacks DeleteDefinePerson, while Save stays on through the
            // add and edit bits.
            Assert.False(Get<Button>(persons, "DeleteButton").Enabled);
            Assert.True(Get<Button>(persons, "SaveButton").Enabled);
            // frmMain is built but never shown, so its menu gating happens at construction; it is
            // recorded for Dispose.
            var main = new frmMain();
            _forms.Add(main);
            // The items checked are those of the first top-level menu.
            var items = ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems.OfType<ToolStripMenuItem>().ToList();
            Assert.False(items.Single(i => i.Text == "Users and permissions").Enabled);
            Assert.True(items.Single(i => i.Text == "Define persons").Enabled);

            // A permission save the database refuses is reported, and not as done.
            CL_Variable.MainUser = new CL_UserAccount { Id = 1, Username = "tester", UserPermission = ulong.MaxValue };
            // Reopened as the full-permission user, so the accept itself is allowed.
            form = Open(new UserAndPermission.FrmUserPermission());
            tabs = Get<TabControl>(form, "userAndPermisionTabControl");
            tabs.SelectedIndex = 2;
            tabs.SelectedIndex = 0;
            SelectRow(Get<DataGridView>(form, "usersShortdataGridView"), r => (string)r.Cells[0].Value == "sara");
            var first = Get<DataGridView>(form, "permissionsDataGridView").Rows[0];
            // Flipping the first permission gives the accept something to save.
            first.Cells[1].Value = !(bool)first.Cells[1].Value;
            form.GetType().GetMethod("PermissionsDataGridViewCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { null, new DataGridViewCellEventArgs(1, 0) });
            using (var model = ConnectionClass.CreateDataModel())
                model.Database.ExecuteSqlCommand("create trigger refuse before update on Users begin select raise(abort, 'refused'); end");
            var rejected = Accept(form);
            // Two boxes appear, the failure and its details, and neither claims the update
            // completed.
            Assert.Equal(2, rejected.Count); // the failure and its details
            Assert.DoesNotContain(rejected, text => text.Contains(MainResource.UpdateComplete));
        }

        [Fact]
        public void BackUp_CopiesTheDatabaseFileToTheChosenPath()
        {
            // The success text below is checked in English.
            Settings.Default.Language = "en-US";
            var form = Open(new FrmBackUp());
            string name = Get<TextBox>(form, "backupNameTextBox").Text;
            // The proposed name is the database file name followed by "_db_".
            Assert.StartsWith(Path.GetFileName(_dbPath) + "_db_", name);
            // The default path is the root of C: with the name and ".bak".
            Assert.Equal(@"C:\" + name + ".bak", Get<TextBox>(form, "BackupPathTextBox").Text);
            Type(form, "BackupPathTextBox", @"D:\Backups");
            // Leaving the box with only a folder appends the name and ".bak".
            Call(form, "BackupPathTextBoxLeave");
            Assert.Equal(@"D:\Backups\" + name + ".bak", Get<TextBox>(form, "BackupPathTextBox").Text);

            string target = Path.Combine(Path.GetTempPath(), name + ".bak");
            try
            {
                // A full file path is typed and Leave is not called, so it is used as it stands.
                Type(form, "BackupPathTextBox", target);
                var shown = Answering(DialogResult.OK, () => Call(form, "AcceptButtonClick"));
                Assert.Contains("Backup file Successfuly create", Assert.Single(shown));
                // The backup is a byte-for-byte copy of the database file.
                Assert.Equal(File.ReadAllBytes(_dbPath), File.ReadAllBytes(target));
            }
            finally
            {
                File.Delete(target);
            }
        }

        /// <summary>
        /// Shows the box modally with a 1500 ms timer: with a button name the timer clicks it; with
        /// null it closes the box and marks it forced. Returns false only when the timer had to
        /// close the box.
        /// </summary>
        private static bool ShowGenMessage(FrmGenMessage message, string button)
        {
            bool forced = false;
            var timer = new Timer { Interval = 1500 };
            timer.Tick += (s, e) =>
            {
                if (button != null) Get<Button>(message, button).PerformClick();
                else { forced = true; message.Close(); }
            };
            timer.Start();
            try
            {
                // ShowDialog blocks in its own message loop, which is where the timer ticks.
                message.ShowDialog();
            }
            finally
            {
                timer.Dispose();
                message.Dispose();
            }
            return !forced;
        }

        [Fact]
        public void GenMessage_OkClosesOnItsTimerAndYesNoAnswers()
        {
            // Given 100, the OK box closes itself before the 1500 ms timer; without it the box
            // stays open and the timer has to close it.
            Assert.True(ShowGenMessage(new FrmGenMessage("saved", 100, UserAndPermission.Enums.CL_Enums.DialogResultType.Ok), null));
            Assert.False(ShowGenMessage(new FrmGenMessage("saved", UserAndPermission.Enums.CL_Enums.DialogResultType.Ok), null));
            var yes = new FrmGenMessage("sure?", UserAndPermission.Enums.CL_Enums.DialogResultType.YesNo);
            ShowGenMessage(yes, "BTNYes");
            // Clicking BTNYes sets IsYes.
            Assert.True(yes.IsYes);
            var no = new FrmGenMessage("sure?", UserAndPermission.Enums.CL_Enums.DialogResultType.YesNo);
            ShowGenMessage(no, "BTNNo");
            Assert.False(no.IsYes);
        }

        [Fact]
        public void Rules_DuplicateChecksAssignmentAndPermissionMask()
        {
            SeedPersonsAndClocks();
            var form = new FrmDefinePerson();
            _forms.Add(form);
            using (var model = ConnectionClass.CreateDataModel())
            {
                var one = model.Persons.Single(p => p.Perno == 1);
                // " 22 " matches the stored "22", so surrounding spaces are ignored.
                Assert.True(form.IsDuplicatePersonWithCardNumber(new Person { CardNumber = " 22 " }, model));
                Assert.False(form.IsDuplicatePersonWithCardNumber(new Person { CardNumber = "33" }, model));
                // Perno 2 is already taken.
                Assert.True(form.IsDuplicatePersonWithPerno(new Person { Perno = 2 }, model));
                // A card equal to another person's Perno conflicts, but not the person's own.
                Assert.True(form.IsDuplicatePersonPernoWithAnotherPersonCardNumber(new Person { CardNumber = "2" }, model));
                // Person 1's own Perno is 1, so a card of "1" for that same person is no conflict.
                one.CardNumber = "1";
                Assert.False(form.IsDuplicatePersonPernoWithAnotherPersonCardNumber(one, model));

                var gate = model.ClockDevices.Single(c => c.Name == "Gate");
                BRIRARIA.FingerDataAccess.Other.DataAccess.AssignClockToPerson(gate, one);
                BRIRARIA.FingerDataAccess.Other.DataAccess.AssignClockToPerson(gate, one);
                // Assigning the same clock twice keeps a single link.
                Assert.Single(one.ClockDevices);
                BRIRARIA.FingerDataAccess.Other.DataAccess.RemoveAssignedClock(gate, one);
                // Removing the clock leaves the person with none.
                Assert.Empty(one.ClockDevices);
            }

            // Only EditAccess and DeviceManagement are granted from here on.
            CL_Variable.MainUser.UserPermission = (ulong)(PermissionsEnum.EditAccess | PermissionsEnum.DeviceManagement);
            Assert.True(PermissionClass.IsValidUser(PermissionsEnum.DeviceManagement));
            // The combined mask passes because EditAccess is granted, though AddUsers alone fails.
            Assert.True(PermissionClass.IsValidUser(PermissionsEnum.EditAccess | PermissionsEnum.AddUsers));
            Assert.False(PermissionClass.IsValidUser(PermissionsEnum.AddUsers));
        }

        [Fact]
        public void DefinePerson_OnAnEmptyListThenReopened_RowsShowTheirValuesAndStoredPersonsStay()
        {
            foreach (var entry in new[] { new[] { "1", "11", "One", "A" }, new[] { "2", "22", "Two", "B" } })
            {
                // Opened anew each time; the second time the editor holds the first row, and
                // clicking Add New takes the focus from it.
                var form = Open(new FrmDefinePerson());
                var editor = Get<PersonBasicInformationEditor>(form, "personBasicInformationEditor1");
                form.ActiveControl = Get<Button>(form, "AddNewButton");
                // Each round adds one person to the list saved so far: Perno, card, last name and
                // first name, in the grid's column order.
                Call(form, "AddNewButtonClick");
                Type(editor, "txtPerno", entry[0]);
                Type(editor, "txtCardNumber", entry[1]);
                Type(editor, "txtLastName", entry[2]);
                Type(editor, "txtFirstName", entry[3]);
                // No box on save means it succeeded.
                Assert.Empty(Answering(DialogResult.OK, () => Call(form, "SaveButtonClick")));
                var rows = Get<DataGridView>(Get<PersonCollectionViewer>(form, "personCollectionViewer1"), "PeopleDataGridView").Rows;
                // The newest row shows the four typed values as formatted cells.
                Assert.Equal(entry, rows[rows.Count - 1].Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue));
            }
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Both persons were stored, each in section "none", the default when none is
                // picked.
                Assert.Equal(new[] { "1 11 One A none", "2 22 Two B none" },
                    model.Persons.Include("Section").OrderBy(p => p.Perno).AsEnumerable().Select(p => string.Join(" ", p.Perno, p.CardNumber, p.LastName, p.FirstName, p.Section?.Name)));
            }
        }

        [Fact]
        public void DefinePerson_DeleteTheLastRow_TheListStaysClickable()
        {
            SeedPersonsAndClocks();
            var form = Open(new FrmDefinePerson());
            var editor = Get<PersonBasicInformationEditor>(form, "personBasicInformationEditor1");
            var viewer = Get<PersonCollectionViewer>(form, "personCollectionViewer1");
            var grid = Get<DataGridView>(viewer, "PeopleDataGridView");
            // Row 1 is person 2, the last row.
            grid.CurrentCell = grid.Rows[1].Cells[0];
            Answering(DialogResult.Yes, () => Call(form, "DeleteButtonClick"));
            // The editor moves to the row left, and a click on the list (as the mouse sets the
            // current cell) finds its position.
            Assert.Equal(1, editor.Value.Perno);
            // Setting the current cell as a click would.
            grid.CurrentCell = grid.Rows[0].Cells[0];
            // The viewer follows the grid to person 1.
            Assert.Equal(1, viewer.Current.Perno);
        }

        [Fact]
        public void DefinePerson_AddSaveFindSelectAllAndDeleteWithPrints()
        {
            using (var model = ConnectionClass.CreateDataModel())
            {
                // The holder has a fingerprint and face-print data, so the delete later must
                // remove those rows as well.
                var holder = new Person { Perno = 7, FirstName = "Old", LastName = "Holder", CardNumber = "700", Section = model.Sections.First() };
                holder.FingerPrints = new List<FingerPrint> { new FingerPrint { FingerNumber = 1, Template = new byte[] { 1, 2 } } };
                model.Persons.Add(holder);
                model.FacePrints.Add(new FacePrint { Person = holder, FaceprintDatas = new List<FacePrintData> { new FacePrintData() } });
                model.SaveChanges();
            }
            var form = Open(new FrmDefinePerson());
            var editor = Get<PersonBasicInformationEditor>(form, "personBasicInformationEditor1");
            var viewer = Get<PersonCollectionViewer>(form, "personCollectionViewer1");
            // The two sections seeded by the constructor.
            Assert.Equal(2, editor.CmBoxSection.Items.Count);

            // New person: created, and the editor is cleared.
            Call(form, "AddNewButtonClick");
            Type(editor, "txtPerno", "101");
            Type(editor, "txtCardNumber", "5001");
            Type(editor, "txtFirstName", "Sara");
            Type(editor, "txtLastName", "Rad");
            // No box means person 101 was saved and the editor cleared.
            Assert.Empty(Answering(DialogResult.OK, () => Call(form, "SaveButtonClick")));

            // Duplicate personnel number, duplicate card, card equal to another's Perno, no Perno.
            foreach (var entry in new[] { new[] { "101", "9", MainResource.PernoIsDuplicate }, new[] { "102", "5001", MainResource.DuplicateCardNumber },
                                          new[] { "103", "7", MainResource.ConflictCardNumberWithAnotherPersonsPerno }, new[] { "", "9", MainResource.PersonalNumberIsNotCorrect } })
            {
                Call(form, "AddNewButtonClick");
                Type(editor, "txtPerno", entry[0]);
                Type(editor, "txtCardNumber", entry[1]);
                var shown = Answering(DialogResult.OK, () => Call(form, "SaveButtonClick"));
                // Each invalid save shows exactly one box, carrying its message.
                Assert.Contains(entry[2], Assert.Single(shown));
            }

            // Find by card number, then update that person; an empty card is stored as zero.
            Call(form, "RefreshData");
            // The find runs inside Answering so any box it showed would be caught; none is
            // expected.
            Assert.Empty(Answering(DialogResult.OK, () =>
            {
                Get<ComboBox>(form, "SelectNameComboBox").SelectedIndex = 0;
                Type(form, "FindTextBox", "5001");
            }));
            Assert.Equal(101, viewer.Current.Perno);
            // The selection handler loads the found person into the editor before the edit.
            Call(form, "PersonCollectionViewer1SelectionChanged");
            Type(editor, "txtLastName", "Radi");
            Type(editor, "txtCardNumber", "");
            Assert.Empty(Answering(DialogResult.OK, () => Call(form, "SaveButtonClick")));

            // Select all, then delete the holder (confirmed) with its fingerprint and face data.
            Call(form, "SelectAllButtonClick");
            // Two persons: the holder and 101; none of the rejected entries was saved.
            Assert.Equal("2", Get<Label>(form, "lblCount").Text);
            // Find by personnel number, in a box emptied of the card mask.
            Get<ComboBox>(form, "SelectNameComboBox").SelectedIndex = 2;
            // Switching to the Perno search empties the box of the card mask's text.
            Assert.Equal("", Get<MaskedTextBox>(form, "FindTextBox").Text);
            Type(form, "FindTextBox", "7");
            Assert.Equal(7, viewer.Current.Perno);
            // Clearing the selection and selecting only Perno 7 makes the delete hit the holder
            // alone.
            viewer.ClearSelection();
            viewer.SelectItem(7);
            Answering(DialogResult.Yes, () => Call(form, "DeleteButtonClick"));
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Only person 101 remains, with its edited last name, a card of "0" and section
                // "none".
                var saved = model.Persons.Include("Section").Single();
                Assert.Equal("Radi", saved.LastName);
                Assert.Equal("0", saved.CardNumber);
                Assert.Equal("none", saved.Section.Name);
                // The holder's fingerprint, face print and face-print data went with it.
                Assert.Empty(model.FingerPrints);
                Assert.Empty(model.FacePrints);
                Assert.Empty(model.FacePrintDatas);
            }
        }
    }
}
