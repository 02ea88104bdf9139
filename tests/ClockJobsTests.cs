/*
 * Drives the device management program through its own forms and clock classes, with a fresh
 * database file for each test. The constructor points the static settings at that file and logs in
 * a user. Each test then seeds persons and clocks, opens FrmDeviceManagement and fires its button
 * handlers by name through FormDriver's Get and Call helpers. It checks the database, the shared
 * DataBaseTemplates lists and the clock's user list, which it reads back through StProClock.
 * WaitFor pumps the message loop while the screen's tasks run, so each assertion reads state only
 * after that work has ended. Dispose closes every opened form, resets the management form's clock
 * ownership and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BrirariaClocks;
using BRIRARIA.FingerDataAccess.Other;
using DeviceManagement.Classes;
using DeviceManagement.Controls.Clocks;
using DeviceManagement.Controls.Hardware;
using DeviceManagement.Controls.Messages;
using DeviceManagement.Controls.Other;
using DeviceManagement.Properties;
using DeviceManagement.UserAndPermission.Classes;
using DeviceManagement.UserAndPermission.UserAccount;
using DeviceManagement.UserAndPermission.Utility;
using DeviceManagement.UserAndPermission.Variables;
using Xunit;
using static DeviceManagement.Tests.FormDriver;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using Timer = System.Windows.Forms.Timer;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// Clock jobs as the program runs them: define clocks (frmMain's clock editor), open them in
    /// FrmDeviceManagement and move templates between the database and the simulated clocks at
    /// 127.0.0.x.
    /// </summary>
    public class ClockJobsTests : IDisposable
    {
        /// <summary>
        /// A new Guid per instance gives each test its own file name. xUnit builds a new instance
        /// for every test, so each test starts on an empty database and never sees another test's
        /// persons or clocks.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), "dm-clocks-" + Guid.NewGuid().ToString("N") + ".sdf");
        /// <summary>
        /// Every form opened through Open is kept here so that Dispose can dispose it, even when an
        /// assertion fails partway through a test.
        /// </summary>
        private readonly List<Form> _forms = new List<Form>();

        /// <summary>
        /// ALLSetting, Settings.Default and CL_Variable are static and read by the program's forms
        /// and by ConnectionClass. They must therefore hold this test's file and user before the
        /// first CreateDataModel call.
        /// </summary>
        public ClockJobsTests()
        {
            Settings.Default.DBMSType = "SQLCompact";
            ALLSetting.MainDbName = _dbPath;
            ALLSetting.DBPassword = CL_Tools.Encrypt2(string.Empty);
            // UserPermission has every bit set (ulong.MaxValue), so any permission the program
            // tests as a bit of this value is granted.
            CL_Variable.MainUser = new CL_UserAccount { Id = 1, Username = "tester", UserPermission = ulong.MaxValue };
            ConnectionClass.CreateDataModel().Dispose();
        }

        /// <summary>
        /// The forms are disposed first, then clock ownership is reset and the file deleted.
        /// ClockOwnerList is static and outlives this instance, so its management-form entries must
        /// be cleared before the next test's constructor runs.
        /// </summary>
        public void Dispose()
        {
            foreach (var form in _forms)
            {
                form.Dispose();
            }
            ClockOwnerList.ResetAll(Enumes.OwnerType.ManagementForm);
            // File.Delete does nothing when the file is absent.
            File.Delete(_dbPath);
        }

        /// <summary>
        /// Show raises the form's Load. DoEvents then handles the messages that showing queued, so
        /// the controls are laid out before the test reads or sets them.
        /// </summary>
        private T Open<T>(T form) where T : Form
        {
            _forms.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Polls done every 20 ms and pumps messages in between, so work the forms post to the UI
        /// thread can run while the test waits. It gives up after 30 seconds of wall-clock time.
        /// The final done() call lets a condition that turns true right at the deadline still
        /// count. For example, a condition met after 1.3 s returns true after about 65 rounds.
        /// </summary>
        private static bool WaitFor(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>Defines a clock through frmMain's "Define clocks" form.</summary>
        private ClockDevice DefineClock(string name, string model, string ip)
        {
            // The clock is entered as a user would enter it. The model is picked by its display
            // string, such as "ST_PRO" or "Face". Connection index 2 is the entry the first test
            // later finds stored as ConnectionType.IP.
            var form = Open(new ClockDefinitionForm());
            var editor = form.Editor;
            Get<TextBox>(editor, "ClockNameTextBox").Text = name;
            Get<ComboBox>(editor, "ClockDeviceTypeCMBox").SelectedItem = model;
            Get<ComboBox>(editor, "ConnectionTypeComboBox").SelectedIndex = 2;
            Get<TextBox>(editor, "IPTextBox").Text = ip;
            Call(form, "OkButtonClick");
            // Fails the test here if the form did not accept the entered values, before the
            // database is searched for the row.
            Assert.Equal(DialogResult.OK, form.DialogResult);
            // The row is read back through a new model, so the caller gets what was stored rather
            // than the editor's object. Single fails if two clocks share the name.
            using (var model2 = ConnectionClass.CreateDataModel())
            {
                return model2.ClockDevices.Single(c => c.Name == name);
            }
        }

        [Fact]
        public void DefineClocks_StoresAFingerprintAndAFaceClock()
        {
            // The two clocks differ only in model, name and address. The asserts show that the
            // model decides the detection type: ST_PRO gives FingerPrint and Face gives FacePrint.
            // They also show that port 1001 and the active flag are stored even though the test
            // never sets them.
            var st = DefineClock("Gate", "ST_PRO", "127.0.0.71");
            var face = DefineClock("Hall", "Face", "127.0.0.72");
            Assert.Equal(ClockDeviceType.ST_PRO, st.Model);
            Assert.Equal(DetectionType.FingerPrint, st.DetectionType);
            Assert.Equal(ConnectionType.IP, st.ConnectionType);
            Assert.Equal("127.0.0.71", st.Ip);
            Assert.Equal(1001, st.TcpPort);
            Assert.True(st.IsActive);
            Assert.Equal(ClockDeviceType.Face, face.Model);
            Assert.Equal(DetectionType.FacePrint, face.DetectionType);
            // An editor with no clock set takes a tone choice without failing.
            var empty = new DeviceManagement.Controls.ClockSettingEditor { Value = null };
            // This editor was never opened through Open, so it is not in _forms and is disposed
            // here directly.
            Get<ComboBox>(empty, "IsToneComboBox").SelectedIndex = 1;
            empty.Dispose();
        }

        [Fact]
        public void ClockDetails_ShowsTheTimeoutsAndOkStoresAChangedOneInTheClockRow()
        {
            // No model is picked, so the editor's default model is kept. Only name, connection and
            // address are set before the details dialog opens.
            var form = Open(new ClockDefinitionForm());
            Get<TextBox>(form.Editor, "ClockNameTextBox").Text = "Gate";
            Get<ComboBox>(form.Editor, "ConnectionTypeComboBox").SelectedIndex = 2;
            Get<TextBox>(form.Editor, "IPTextBox").Text = "127.0.0.87";
            DeviceManagement.Controls.ClockSettingDetailsForm details = null;
            string shown = null;
            Answering(DialogResult.OK, () => Call(form.Editor, "DetailsButtonClick"), f =>
            {
                // The callback can run for more than one form while the click is handled. Only the
                // first form is taken as the details dialog.
                if (details != null) return;
                details = (DeviceManagement.Controls.ClockSettingDetailsForm)f;
                shown = Get<TextBox>(f, "WriteTimeoutTextbox").Text + " " + Get<TextBox>(f, "ReadTimeoutTextbox").Text;
                // Changes the read timeout from its shown default of 5000 to 7000 before OK. The
                // stored row can then show that the dialog's value reached the clock definition.
                Get<TextBox>(f, "ReadTimeoutTextbox").Text = "7000";
                Call(f, "OkmButtonClick");
            });
            // The text is the write timeout, then the read timeout, as the dialog first shows
            // them.
            Assert.Equal("1000 5000", shown);
            // The dialog is handed the address as typed, which its Auto Detect connects to.
            Assert.Equal("127.0.0.87", details.Clock.Ip);
            // The row is written only when the definition form's OK runs. The ReadTimeout of 7000
            // in it therefore came through the details dialog.
            Call(form, "OkButtonClick");
            using (var model = ConnectionClass.CreateDataModel())
            {
                Assert.Equal(7000, model.ClockDevices.Single(c => c.Name == "Gate").ReadTimeout);
            }
        }

        /// <summary>
        /// Stores one person with a single print: finger 1, index 0, holding the given bytes.
        /// Because the bytes are params, a call such as SeedPerson(34, "", 1) seeds a one-byte
        /// template.
        /// </summary>
        private static void SeedPerson(long perno, string card, params byte[] template)
        {
            using (var model = ConnectionClass.CreateDataModel())
            {
                var person = new Person { Perno = perno, CardNumber = card, FirstName = "P" + perno, LastName = "L" };
                person.FingerPrints = new List<FingerPrint> { new FingerPrint { FingerNumber = 1, FingerIndex = 0, Template = template } };
                model.Persons.Add(person);
                model.SaveChanges();
            }
        }

        /// <summary>The clock as the program's own clock class sees it.</summary>
        private static IClock Device(string ip)
        {
            // Builds the program's own clock object outside any form: an IP connection on port
            // 1001 with 1000 ms timeouts, auto protocol and address 1. It asserts that the
            // connection test passes and reads the device info before handing the clock back for
            // direct sends and reads.
            var setting = new ClockDevice { Ip = ip, ConnectionType = ConnectionType.IP, ProtocolType = ProtocolType.ST_PROTOCOL_TYPE_AUTO, TrtAddress = 1 };
            IClock clock = new StProClock(new ClockPararmeter { Connection = new TCPIPConnection(ip, 1001, 1000, 1000), ClockDevice = setting });
            Assert.True(clock.TestConnection());
            clock.GetDeviceInfo();
            return clock;
        }

        /// <summary>
        /// The list and the end flag are passed by ref and rows are keyed by personal code. The
        /// flag is not read here, and the list is returned as it stands when the call returns.
        /// </summary>
        private static List<InTransferingFormatTemplate> Users(IClock clock)
        {
            var users = new List<InTransferingFormatTemplate>();
            var ended = false;
            clock.GetUserListAsync(ref users, ref ended, DumpingBasedOn.PersonalCode, null, ClockDeviceType.ST_PRO);
            return users;
        }

        /// <summary>
        /// Waits until the screen has filled the shared in-database list with exactly rows
        /// templates. Rows count templates, not persons, so one person with two prints counts as 2.
        /// Any other count fails after the 30 second wait.
        /// </summary>
        private FrmDeviceManagement OpenDevices(int rows)
        {
            var form = Open(new FrmDeviceManagement());
            Assert.True(WaitFor(() => DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Count == rows));
            return form;
        }

        /// <summary>Waits until every task the screen has started has ended.</summary>
        private static void WaitForTasks(FrmDeviceManagement form)
        {
            // Values is a live view of the screen's task dictionary, so tasks added while this
            // waits are waited for as well.
            var tasks = Get<Dictionary<TaskType, System.Threading.Tasks.Task>>(form, "_taskList").Values;
            Assert.True(WaitFor(() => tasks.All(task => task.IsCompleted)));
        }

        /// <summary>Add clock: picks the named clock in the clock list and waits for its tab.</summary>
        private static ClockControl AddClock(FrmDeviceManagement form, string name, ClockState state = ClockState.Connected)
        {
            // Only the list form is handled: every other form returns early. In the list, only the
            // named clock's row is selected before the dialog is answered with OK.
            Answering(DialogResult.OK, () => Call(form, "AddClockButtonClick"), f =>
            {
                var list = f as Tools.ClockListForm;
                if (list == null) return;
                var grid = Get<DataGridView>(list.clockSettingCollectionViewer1, "ClocksDataGridView");
                grid.ClearSelection();
                foreach (DataGridViewRow row in grid.Rows)
                    row.Selected = ((ClockDevice)row.DataBoundItem).Name == name;
            });
            // Finds the tab whose first control shows the named clock. Single fails if no tab, or
            // more than one tab, shows that clock.
            var clock = Get<TabControl>(Get<ClockManagerControl>(form, "clockManagerControl"), "tabControlClocks").TabPages.Cast<TabPage>()
                .Select(page => (ClockControl)page.Controls[0]).Single(c => c.ClockSetting.Name == name);
            // Connected is the default target state. The failure message carries the state the
            // clock did reach.
            Assert.True(WaitFor(() => clock.ClockState == state), "state " + clock.ClockState);
            return clock;
        }

        /// <summary>
        /// The handler is attached before ApplyChanges, so a completion raised during the call
        /// itself is not missed. The handler stays attached to the clock afterwards.
        /// </summary>
        private static void Apply(ClockControl clock)
        {
            var applied = false;
            clock.ApplyingChangesCompleted += (sender, e) => applied = true;
            clock.ApplyChanges();
            Assert.True(WaitFor(() => applied));
        }

        /// <summary>
        /// Selects every row of the person or, when finger is given, only that finger's rows. For
        /// example, perno 50 with finger 2 selects one of that person's two rows.
        /// </summary>
        private static void SelectClockRows(ClockControl clock, long perno, int? finger = null)
        {
            var grid = Get<DataGridView>(Get<Control>(clock, "InTransferingFormatTemplateCollectionViewer1"), "DataGridView");
            grid.ClearSelection();
            foreach (DataGridViewRow row in grid.Rows)
            {
                var template = (InTransferingFormatTemplate)row.DataBoundItem;
                row.Selected = template.PersonId == perno && (finger == null || template.FingerNumber == finger);
            }
        }

        [Fact]
        public void DeviceManagement_LoadsTheDatabaseTemplatesAndOpensAClock()
        {
            // Person 11 exists only in the database and person 12 only on the clock at .81. The
            // asserts show that the screen's database list and the clock tab each hold just their
            // own side.
            SeedPerson(11, "1100", 1, 2, 3);
            Device("127.0.0.81").SendToDevice(new InTransferingFormatTemplate { Person = new Person { Perno = 12, CardNumber = "12" }, TemplateType = TemplateType.Finger, FingerNumber = 1, TemplateFing = new byte[] { 9 } });
            DefineClock("Gate", "ST_PRO", "127.0.0.81");
            var form = OpenDevices(1);
            var row = DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Single();
            Assert.Equal(11, row.PersonId);
            Assert.Equal(new byte[] { 1, 2, 3 }, row.TemplateFing);
            // Upload stays disabled until a clock tab is open, then becomes enabled together with
            // download.
            Assert.False(Get<Button>(form, "btnUploadClock").Enabled);

            var clock = AddClock(form, "Gate");
            Assert.Equal(12, Assert.Single(clock.InDeviceInTransferingFormatTemplates).PersonId);
            Assert.True(Get<Button>(form, "btnUploadClock").Enabled);
            Assert.True(Get<Button>(form, "btnDownloadClock").Enabled);
        }

        [Fact]
        public void Download_SendsAPersonsTemplatesToTheClockAndTheTabReadsThemBack()
        {
            SeedPerson(31, "3100", 4, 5, 6);
            DefineClock("Gate", "ST_PRO", "127.0.0.82");
            var form = OpenDevices(1);
            var clock = AddClock(form, "Gate");
            // Card rows (none here), then finger rows: the grid shows what the template type filter picks.
            Func<int, int, bool> filter = (index, rows) =>
            {
                Get<ComboBox>(form, "comboFilterByTemplateType").SelectedIndex = index;
                return WaitFor(() => DataBaseTemplates.InTransferingFormatTemplatesToShow.Count == rows);
            };
            // The && only tries finger rows (index 1, one row expected) after the card rows (index
            // 3, none expected) came out at 0.
            Assert.True(filter(3, 0) && filter(1, 1));
            Get<DeviceManagement.Controls.FingerprintCollectionViewer>(form, "PCfingerPrintCollectionViewer1").SelectPerson(31);
            Call(form, "DownloadClockButtonClick");
            Assert.True(WaitFor(() => clock.InDeviceInTransferingFormatTemplates.Any(t => t.PersonId == 31)));
            // Download fills the tab's list, but the clock is only written when the changes are
            // applied.
            Apply(clock);
            // Cancel pending cancels the tasks that ran; a filter chosen after it runs on its own token.
            Call(form, "btnCancel_Click");
            // The same filters still give 0 and 1 rows after the cancel.
            Assert.True(filter(3, 0) && filter(1, 1));
            // The screen is closed and reopened, so the new tab reads the clock afresh instead of
            // reusing the earlier list.
            form.Close();

            var again = AddClock(OpenDevices(1), "Gate");
            var read = Assert.Single(again.InDeviceInTransferingFormatTemplates);
            Assert.Equal(31, read.PersonId);
            var users = Users(Device("127.0.0.82"));
            var onDevice = Assert.Single(users);
            // The row is passed by ref, and its TemplateFing is checked on that same row after the
            // read, against the seeded bytes 4, 5, 6.
            Assert.True(Device("127.0.0.82").GetFingerPrintTemplate(ref onDevice));
            Assert.Equal(new byte[] { 4, 5, 6 }, onDevice.TemplateFing);
        }

        [Fact]
        public void Download_ToAClockKeyedByCardRefusesAPersonWithoutACardAndSendsTheOthers()
        {
            // Person 34 has an empty card, 35 has card "3500" and 36 has "X6". The clock is
            // switched to card keying through the model, after the editor has stored it.
            SeedPerson(34, "", 1);
            SeedPerson(35, "3500", 2);
            SeedPerson(36, "X6", 3);
            DefineClock("Door", "ST_PRO", "127.0.0.89");
            using (var model = ConnectionClass.CreateDataModel())
            {
                model.ClockDevices.Single(c => c.Name == "Door").DumpingBasedOn = DumpingBasedOn.CardNumber;
                model.SaveChanges();
            }
            var form = OpenDevices(3);
            var clock = AddClock(form, "Door");
            var viewer = Get<DeviceManagement.Controls.FingerprintCollectionViewer>(form, "PCfingerPrintCollectionViewer1");
            viewer.SelectPerson(34);
            viewer.SelectPerson(35);
            var refusals = new List<string>();
            Answering(DialogResult.OK, () =>
            {
                Call(form, "DownloadClockButtonClick");
                // The wait is on PersonId 3500, not 35: on this card-keyed clock the row carries
                // the card number where a personal-code clock carries the perno.
                Assert.True(WaitFor(() => clock.InDeviceInTransferingFormatTemplates.Any(t => t.PersonId == 3500)));
                WaitForTasks(form);
            }, box => refusals.AddRange(MessageLines(box)));
            Assert.DoesNotContain(clock.InDeviceInTransferingFormatTemplates, t => t.CardNumber == string.Empty);
            // Exactly one refusal is collected, and it names person 34, the one without a card.
            Assert.StartsWith("34 : ", Assert.Single(refusals));

            // A card that is no number ends the copy, and the error is shown.
            Get<DataGridView>(viewer, "FingerprintsDataGridView").ClearSelection();
            // Only person 36, whose card "X6" is not a number, is selected. The assertion expects
            // exactly one box.
            viewer.SelectPerson(36);
            Assert.Single(Answering(DialogResult.OK, () =>
            {
                Call(form, "DownloadClockButtonClick");
                WaitForTasks(form);
            }));
        }

        [Fact]
        public void Closing_WithADownloadWaitingAsksWhetherToApplyIt()
        {
            // One person, one print, one clock. The download helper is run twice because the first
            // tab is closed in between.
            SeedPerson(32, "3200", 1);
            DefineClock("Gate", "ST_PRO", "127.0.0.88");
            var form = OpenDevices(1);
            var manager = Get<ClockManagerControl>(form, "clockManagerControl");
            Func<ClockControl> download = () =>
            {
                var clock = AddClock(form, "Gate");
                Get<DeviceManagement.Controls.FingerprintCollectionViewer>(form, "PCfingerPrintCollectionViewer1").SelectPerson(32);
                Call(form, "DownloadClockButtonClick");
                Assert.True(WaitFor(() => clock.InDeviceInTransferingFormatTemplates.Any(t => t.PersonId == 32)));
                return clock;
            };
            var first = download();
            // The question text is read from MainResource by reflection, the same property the
            // program reads. The check therefore follows whatever text the current culture gives.
            var question = (string)typeof(ClockControl).Assembly.GetType("DeviceManagement.Controls.MainResource")
                .GetProperty("DoYouWantApplyClockChanges", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
            // Closing the tab asks; No drops the download.
            Assert.Contains(Answering(DialogResult.No, () => Call(manager, "CloseCurrentPageButtonClick")), text => text.Contains(question));
            // Answering No removes the tab: ClocksCount is 0. The clock has no users because
            // nothing was applied.
            Assert.Equal(0, manager.ClocksCount);
            first.Dispose(); // the removed tab's control, so no finalizer of it runs at exit
            Assert.Empty(Users(Device("127.0.0.88")));
            // Closing the screen asks too; Yes sends the download, then the screen closes.
            download();
            // Closing and the wait for disposal both run inside Answering, so the question is
            // answered while the close is under way. Yes applies the download and then lets the
            // form close.
            Assert.Single(Answering(DialogResult.Yes, () => { form.Close(); WaitFor(() => form.IsDisposed); }));
            Assert.True(form.IsDisposed);
            Assert.Equal(32, Assert.Single(Users(Device("127.0.0.88"))).PersonId);
        }

        [Fact]
        public void Upload_CopiesAClockUsersTemplatesIntoTheDatabase()
        {
            // Person 40 is in the database only. Person 41 is on the clock at .83 only, as finger
            // 2 with the bytes 7, 7.
            SeedPerson(40, "4000", 1);
            Device("127.0.0.83").SendToDevice(new InTransferingFormatTemplate { Person = new Person { Perno = 41, CardNumber = "41" }, TemplateType = TemplateType.Finger, FingerNumber = 2, TemplateFing = new byte[] { 7, 7 } });
            DefineClock("Gate", "ST_PRO", "127.0.0.83");
            var form = OpenDevices(1);
            var clock = AddClock(form, "Gate");
            // Uploaded twice: the second copy goes to the next free index, with the template the
            // clock holds at its own index.
            foreach (var count in new[] { 1, 2 })
            {
                SelectClockRows(clock, 41);
                Answering(DialogResult.OK, () =>
                {
                    Call(form, "UploadClockButtonClick");
                    // An upload puts the clock's rows into SaveToDataBaseList, and
                    // BtnApplyChangesClick writes them. Count is 1 after the first pass and 2
                    // after the second.
                    Assert.True(WaitFor(() => DataBaseTemplates.SaveToDataBaseList.Any(t => t.PersonId == 41)));
                    Call(form, "BtnApplyChangesClick");
                    // The save task reloads the grid after saving; the next upload starts after it ends.
                    WaitForTasks(form);
                    Application.DoEvents();
                    using (var model = ConnectionClass.CreateDataModel())
                        Assert.Equal(count, model.FingerPrints.Count(f => f.Person.Perno == 41));
                });
            }
            using (var model = ConnectionClass.CreateDataModel())
            {
                var stored = model.FingerPrints.Include("Person").Where(f => f.Person.Perno == 41).OrderBy(f => f.FingerIndex).ToList();
                // The two copies take indexes 0 and 1, and both hold the bytes 7, 7.
                Assert.Equal(new[] { 0, 1 }, stored.Select(f => f.FingerIndex));
                Assert.All(stored, f => Assert.Equal(new byte[] { 7, 7 }, f.Template));
                // A save the database refuses is shown, not passed over.
                model.Database.ExecuteSqlCommand("create trigger refuse before insert on FingerPrints begin select raise(abort, 'refused'); end");
            }
            SelectClockRows(clock, 41);
            var shown = Answering(DialogResult.OK, () =>
            {
                Call(form, "UploadClockButtonClick");
                Assert.True(WaitFor(() => DataBaseTemplates.SaveToDataBaseList.Any(t => t.PersonId == 41)));
                Get<DeviceManagement.Controls.FingerprintCollectionViewer>(form, "PCfingerPrintCollectionViewer1").SelectPerson(40);
                Call(form, "PcDeleteButtonClick");
                Call(form, "BtnApplyChangesClick");
                WaitForTasks(form);
            });
            Assert.Single(shown);
            // The refused copy and removal are not left in the screen's context: the reloaded list
            // still holds the print, and the screen's next save writes neither.
            Application.DoEvents();
            Assert.Contains(DataBaseTemplates.InTransferingFormatTemplatesInDataBase, t => t.PersonId == 40 && t.FingerNumber == 1);
            using (var model = ConnectionClass.CreateDataModel())
                model.Database.ExecuteSqlCommand("drop trigger refuse");
            // The trigger has been dropped, so saving the screen's own context now would write
            // anything still pending in it. The counts that follow (2 prints for 41 and 1 for 40)
            // show that nothing was pending.
            Get<BRIRARIA.FingerDataAccess.FingFaceContext>(form, "_fingFaceContext").SaveChanges();
            using (var model = ConnectionClass.CreateDataModel())
            {
                Assert.Equal(2, model.FingerPrints.Count(f => f.Person.Perno == 41));
                Assert.Equal(1, model.FingerPrints.Count(f => f.Person.Perno == 40));
            }
        }

        [Fact]
        public void DeleteOnClock_RemovesTheSelectedUserFromTheClock()
        {
            SeedPerson(50, "5000", 1);
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Person 50 now has two prints, fingers 1 and 2, so the screen's list holds two
                // rows and OpenDevices waits for 2.
                model.Persons.Include("FingerPrints").Single().FingerPrints.Add(new FingerPrint { FingerNumber = 2, FingerIndex = 0, Template = new byte[] { 2 } });
                model.SaveChanges();
            }
            var device = Device("127.0.0.84");
            // Persons 51 and 52 are put on the clock, each with finger 1.
            foreach (var perno in new long[] { 51, 52 })
                device.SendToDevice(new InTransferingFormatTemplate { Person = new Person { Perno = perno, CardNumber = perno.ToString() }, TemplateType = TemplateType.Finger, FingerNumber = 1, TemplateFing = new byte[] { 1 } });
            DefineClock("Gate", "ST_PRO", "127.0.0.84");
            var form = OpenDevices(2);
            var clock = AddClock(form, "Gate");
            SelectClockRows(clock, 51);
            // Deleting person 51's row and applying leaves only person 52 on the clock.
            Call(clock, "DeviceDeleteButtonClick");
            Apply(clock);
            Assert.Equal(new long[] { 52 }, Users(Device("127.0.0.84")).Select(u => u.PersonId));
            // A row downloaded in this session names its finger, not the slot it took.
            Get<DeviceManagement.Controls.FingerprintCollectionViewer>(form, "PCfingerPrintCollectionViewer1").SelectPerson(50);
            Call(form, "DownloadClockButtonClick");
            // Both of person 50's prints must reach the tab before applying, since one finger is
            // deleted next.
            Assert.True(WaitFor(() => clock.InDeviceInTransferingFormatTemplates.Count(t => t.PersonId == 50) == 2));
            Apply(clock);
            SelectClockRows(clock, 50, 2);
            Call(clock, "DeviceDeleteButtonClick");
            Apply(clock);
            var left = Assert.Single(Users(Device("127.0.0.84")).Where(u => u.PersonId == 50).ToList());
            Assert.True(Device("127.0.0.84").GetFingerPrintTemplate(ref left));
            // The remaining row holds the bytes {1}, which belong to finger 1. This shows that the
            // row chosen as finger 2 deleted finger 2's template and not the other one.
            Assert.Equal(new byte[] { 1 }, left.TemplateFing);
            // Delete all, on a fingerprint clock too.
            Call(clock, "DeleteAllButtonClick");
            Apply(clock);
            Assert.Empty(Users(Device("127.0.0.84")));
        }

        [Fact]
        public void ChangeCardNumber_MovesThePersonItsTemplatesAndClocksToTheNewNumber()
        {
            // Person 61 has the template 3, 3 both in the database and on the clock at .85. The
            // model links the person to the clock, so the card change lists that clock.
            SeedPerson(61, "6100", 3, 3);
            DefineClock("Gate", "ST_PRO", "127.0.0.85");
            Device("127.0.0.85").SendToDevice(new InTransferingFormatTemplate { Person = new Person { Perno = 61, CardNumber = "6100" }, TemplateType = TemplateType.Finger, FingerNumber = 1, TemplateFing = new byte[] { 3, 3 } });
            using (var model = ConnectionClass.CreateDataModel())
            {
                model.Persons.Include("ClockDevices").Single(p => p.Perno == 61).ClockDevices.Add(model.ClockDevices.Single());
                model.SaveChanges();
            }
            var form = OpenDevices(1);
            Get<DeviceManagement.Controls.FingerprintCollectionViewer>(form, "PCfingerPrintCollectionViewer1").SelectPerson(61);
            // The assertion expects exactly one question after the change is started. The message
            // lists what was asked.
            var asked = Answering(DialogResult.Yes, () => Call(form, "ChangeCardNumberButtonClick"));
            Assert.True(asked.Count == 1, string.Join(" / ", asked));
            var boxes = Get<FlowLayoutPanel>(form, "ClocksListFlowLayoutPanel").Controls.Cast<CheckBox>().ToList();
            Assert.True(boxes.Count == 2, string.Join(" / ", asked));
            // Two check boxes are shown. The second is already checked, and the test checks the
            // first as well.
            boxes[0].Checked = true;
            Assert.True(boxes[1].Checked);
            Get<TextBox>(form, "NewCardNumberTextBox").Text = "62";
            Answering(DialogResult.OK, () => Call(form, "ApplyChangeCardNumberButtonClick"));

            using (var model = ConnectionClass.CreateDataModel())
            {
                // The value typed as the new card number becomes the person's new Perno, 62: perno
                // 61 is gone, while CardNumber keeps "6100". The print and the clock link move to
                // person 62.
                Assert.False(model.Persons.Any(p => p.Perno == 61));
                var moved = model.FingerPrints.Include("Person").Single();
                Assert.Equal(62, moved.Person.Perno);
                Assert.Equal("6100", moved.Person.CardNumber);
                Assert.Equal("Gate", model.Persons.Include("ClockDevices").Single(p => p.Perno == 62).ClockDevices.Single().Name);
            }
            // The checked clock is opened in a tab to take the change; applied, it holds the
            // templates under the new number only.
            var clock = Get<ClockManagerControl>(form, "clockManagerControl").SelectedClock;
            Assert.Equal("Gate", clock.ClockSetting.Name);
            Assert.True(WaitFor(() => clock.InDeviceInTransferingFormatTemplates.Any(t => t.PersonId == 62)));
            Apply(clock);
            var onDevice = Assert.Single(Users(Device("127.0.0.85")));
            Assert.Equal(62, onDevice.PersonId);
            Assert.True(Device("127.0.0.85").GetFingerPrintTemplate(ref onDevice));
            // After applying, the clock holds a single user, 62, with the original bytes 3, 3.
            Assert.Equal(new byte[] { 3, 3 }, onDevice.TemplateFing);
        }

        [Fact]
        public void AddClock_AnUnansweredAddressShowsTheConnectionErrorAndTheTabStaysUsable()
        {
            SeedPerson(70, "7000", 1);
            DefineClock("Far", "ST_PRO", "192.0.2.10");
            DefineClock("Near", "ST_PRO", "127.0.0.86");
            var form = OpenDevices(1);
            // Far is expected to end up Disconnected rather than Connected. NeedAttention then
            // turns true, and the label carries the resource's connection error text.
            var far = AddClock(form, "Far", ClockState.Disconnected);
            Assert.True(WaitFor(() => far.NeedAttention), far.ClockState + " " + Get<Label>(far, "lblMsg").Text);
            var error = (string)typeof(ClockControl).Assembly.GetType("DeviceManagement.Controls.MainResource")
                .GetProperty("ErrorInConnectingClockStr", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
            Assert.Contains(error, Get<Label>(far, "lblMsg").Text);
            // The message button clears the attention flag. The test then checks that a second tab
            // still opens and connects while the failed one stays open.
            Call(far, "MessageBoxButtonClick");
            Assert.False(far.NeedAttention);
            var near = AddClock(form, "Near");
            Assert.Equal(2, Get<ClockManagerControl>(form, "clockManagerControl").ClocksCount);
            Assert.Equal(ClockState.Connected, near.ClockState);
        }

        [Fact]
        public void CopyTemplatesToDevice_RefusesWhatTheClockCannotTake()
        {
            // Calls the private check by reflection with an argument array. check creates a new
            // array for each call and never reads it back.
            var form = Open(new FrmDeviceManagement());
            Func<ClockControl, InTransferingFormatTemplate, bool> check = (clock, template) =>
            {
                var args = new object[] { template, clock };
                return (bool)typeof(FrmDeviceManagement).GetMethod("CheckCanAddToDeviceAndProduceNewMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
            };
            Func<long, string, TemplateType, InTransferingFormatTemplate> template = (perno, card, type) => new InTransferingFormatTemplate
            {
                Person = new Person { Perno = perno, CardNumber = card },
                PersonId = perno,
                CardNumber = card,
                TemplateType = type,
                FingerNumber = 1,
                TemplateFing = new byte[] { 1 }
            };
            // The three clock controls are built straight from clock settings and are never shown
            // or connected. They differ in detection type and key: card-keyed fingerprint,
            // fingerprint and face.
            var byCard = new ClockControl(new ClockDevice { Name = "c", DetectionType = DetectionType.FingerPrint, DumpingBasedOn = DumpingBasedOn.CardNumber }, new System.ComponentModel.BindingList<InTransferingFormatTemplate>());
            var finger = new ClockControl(new ClockDevice { Name = "f", DetectionType = DetectionType.FingerPrint }, new System.ComponentModel.BindingList<InTransferingFormatTemplate>());
            var face = new ClockControl(new ClockDevice { Name = "p", DetectionType = DetectionType.FacePrint }, new System.ComponentModel.BindingList<InTransferingFormatTemplate>());
            // MessageBoxManager.Messages is static, so it is emptied before the checks that fill
            // it.
            MessageBoxManager.Messages.Clear();

            // A card of "0" counts as no card on a card-keyed clock, so the template is refused.
            Assert.False(check(byCard, template(1, "0", TemplateType.Finger)));
            Assert.False(check(finger, template(2, "20", TemplateType.Face)));
            // A finger template on a face clock, from a person with an empty card, is refused.
            Assert.False(check(face, template(3, "", TemplateType.Finger)));
            var cardOnly = template(4, "40", TemplateType.Finger);
            var args4 = new object[] { cardOnly, face };
            // The array is kept in args4 because the check can replace its first element. Here, a
            // finger template with card "40" sent to a face clock is accepted and comes back as
            // PersonalInfo.
            Assert.True((bool)typeof(FrmDeviceManagement).GetMethod("CheckCanAddToDeviceAndProduceNewMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args4));
            Assert.Equal(TemplateType.PersonalInfo, ((InTransferingFormatTemplate)args4[0]).TemplateType);
            var pending = template(5, "50", TemplateType.Face);
            pending.HaveToBeSaved = true;
            face.InDeviceInTransferingFormatTemplates.Add(pending);
            // A face template of person 5 that is already on the clock and waiting to be saved
            // (HaveToBeSaved) blocks a second copy of it.
            Assert.False(check(face, template(5, "50", TemplateType.Face)));
            Assert.True(check(finger, template(6, "60", TemplateType.Finger)));

            Assert.Equal(new[]
            {
                "ErrorCanNotTransferToDevicePersonHasNoCardNumberWhenDumpingBasedOnCardNumber",
                "ErrorCanNotAddFacePrintToThisDevice",
                "ErrorCanNotAddFingerPrintToThisDevice",
                "ErrorCanNotAddFingerPrintToThisDeviceJustCanAddPersonInfoAndCardNumber",
                "ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet"
            }, MessageBoxManager.Messages.Select(m => m.Value.ToString()));
            // Messages are keyed by perno. Persons 1 to 5 each left one refusal, and the accepted
            // person 6 left none.
            Assert.Equal(new long[] { 1, 2, 3, 4, 5 }, MessageBoxManager.Messages.Select(m => m.Key));

            // All refusals are shown together in one box, then forgotten.
            Assert.Single(Answering(DialogResult.OK, MessageBoxManager.CopyTemplatesToDevice));
            Assert.Empty(MessageBoxManager.Messages);
        }
    }
}
