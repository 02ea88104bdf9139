/*
 * Drives the clock classes and ClockControl end to end against local addresses. Helpers build
 * finger templates and StPro clocks on port 1001. The constructor opens a database context on a
 * throwaway file, so the clocks find a connection before any test uses them. The tests send, list,
 * read, copy to the database and delete templates. They also run ClockControl inside a shown form
 * and search the template grid. Several tests use the static DataBaseTemplates lists and
 * MessageBoxManager.Messages and clear them after use, because those lists are shared beyond any
 * one test. WaitFor pumps window messages while it polls, so that work posted to the screen thread
 * can run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrirariaClocks;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using DeviceManagement.Controls;
using DeviceManagement.Controls.Clocks;
using DeviceManagement.Controls.Hardware;
using Xunit;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using ConnectionType = BRIRARIA.FingerDataAccess.Enums.ConnectionType;
using ProtocolType = BrirariaClocks.ProtocolType;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// The clock classes against the simulated device at 127.0.0.x, ClockControl's template
    /// conversions and the template grid's find and selection.
    /// </summary>
    public class DeviceControlsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own database file in the temp folder, named with a fresh
        /// GUID so repeated or parallel runs don't collide; Dispose deletes it.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), "dm-controls-" + Guid.NewGuid().ToString("N") + ".sdf");

        public DeviceControlsTests()
        {
            // The clocks build their own FingFaceContext, which takes the connection the program
            // opened first.
            new FingFaceContext("data source=" + _dbPath + ";", "System.Data.SqlServerCe.4.0").Dispose();
        }

        public void Dispose()
        {
            File.Delete(_dbPath);
        }

        /// <summary>
        /// Builds one finger template whose person has a card number equal to the personal number
        /// as text. The params bytes become the template: Finger(15, 1, 1, 2, 3) is finger 1 of
        /// person 15 with bytes 1, 2, 3, and Finger(18, 1) has an empty template.
        /// </summary>
        private static InTransferingFormatTemplate Finger(long perno, int fingerNumber, params byte[] template)
        {
            return new InTransferingFormatTemplate
            {
                Person = new Person { Perno = perno, CardNumber = perno.ToString(), FirstName = "P" + perno, LastName = "L" },
                TemplateType = TemplateType.Finger,
                FingerNumber = fingerNumber,
                TemplateFing = template
            };
        }

        /// <summary>
        /// Builds an StPro clock at the given address on port 1001 with terminal address 1, leaving
        /// the protocol to automatic detection.
        /// </summary>
        private static IClock StPro(string ip)
        {
            var setting = new ClockDevice { Ip = ip, ConnectionType = ConnectionType.IP, ProtocolType = ProtocolType.ST_PROTOCOL_TYPE_AUTO, TrtAddress = 1 };
            return new StProClock(new ClockPararmeter { Connection = new TCPIPConnection(ip, 1001, 1000, 1000), ClockDevice = setting });
        }

        [Fact]
        public void StProClock_SendsReadsBackAndDeletesTemplates()
        {
            IClock clock = StPro("127.0.0.61");
            // DeviceType is only checked after GetDeviceInfo has queried the device.
            Assert.True(clock.TestConnection());
            clock.GetDeviceInfo();
            Assert.Equal(DeviceType.StPro, clock.DeviceType);

            Assert.True(clock.SendToDevice(Finger(15, 1, 1, 2, 3)));
            Assert.True(clock.SendToDevice(Finger(15, 2, 4, 5, 6)));
            Assert.True(clock.SendToDevice(Finger(16, 1, 7, 8)));
            // A personal-info entry carries no finger template, so sending it is expected to fail.
            Assert.False(clock.SendToDevice(new InTransferingFormatTemplate { Person = new Person { Perno = 17 }, TemplateType = TemplateType.PersonalInfo }));

            var users = new List<InTransferingFormatTemplate>();
            var ended = false;
            Assert.True(clock.GetUserListAsync(ref users, ref ended, DumpingBasedOn.PersonalCode, null, ClockDeviceType.ST_PRO));
            // Person 15's two fingers and person 16's one finger give three entries in the list.
            Assert.Equal(new long[] { 15, 15, 16 }, users.Select(u => u.PersonId).OrderBy(id => id));

            // The list carries no template bytes; they are read one at a time.
            var second = users.Single(u => u.PersonId == 15 && u.FingerIndex == 1);
            Assert.Null(second.TemplateFing);
            // Index 1 of person 15 is the second finger sent, with bytes 4, 5, 6, and the read
            // through ref fills those bytes into the same entry.
            Assert.True(clock.GetFingerPrintTemplate(ref second));
            Assert.Equal(new byte[] { 4, 5, 6 }, second.TemplateFing);

            // Copy to PC, run twice: a finger whose person already has index 0 in the database is
            // saved at index 1 with the template the clock holds at its own index 0.
            var inDataBase = DeviceManagement.Controls.Other.DataBaseTemplates.InTransferingFormatTemplatesInDataBase;
            var toSave = DeviceManagement.Controls.Other.DataBaseTemplates.SaveToDataBaseList;
            inDataBase.Add(new InTransferingFormatTemplate { Person = new Person { Perno = 15 }, TemplateType = TemplateType.Finger });
            // Both runs copy the same index-0 entry of person 15, and each run adds a copy, so two
            // entries are awaited in SaveToDataBaseList.
            foreach (var run in new[] { 1, 2 })
                clock.SendTemplatesToDataBaseStartTask(new List<InTransferingFormatTemplate> { users.Single(u => u.PersonId == 15 && u.FingerIndex == 0) });
            // The copy finishes in the background, so the test polls the shared list instead of
            // reading it right away.
            WaitFor(() => toSave.Count == 2);
            Assert.All(toSave, copy => Assert.Equal(new byte[] { 1, 2, 3 }, copy.TemplateFing));
            Assert.Equal(1, toSave[0].FingerIndex);
            // Clearing the static lists keeps this test's entries out of later steps and later
            // tests.
            inDataBase.Clear();
            toSave.Clear();

            // A finger whose template the clock does not give is not saved without one.
            var unread = Finger(18, 1);
            // The template is nulled after Finger, and a clock at an address the local device does
            // not answer supplies the transfer, so no bytes can be found anywhere.
            unread.TemplateFing = null;
            ((StProClock)StPro("10.1.2.3")).SendTemplatesToDataBase(new List<InTransferingFormatTemplate> { unread }, System.Threading.CancellationToken.None);
            Assert.Empty(toSave);
            inDataBase.Clear();

            // Index 0 of person 15 exists and is deleted; index 5 was never sent and is refused.
            Assert.True(clock.DeleteFingerTemplate(15, 0));
            Assert.False(clock.DeleteFingerTemplate(15, 5));
            Assert.True(clock.DeleteUser(16));
            clock.GetUserListAsync(ref users, ref ended, DumpingBasedOn.PersonalCode, null, ClockDeviceType.ST_PRO);
            // After person 16 and finger 0 of person 15 are deleted, one entry remains: index 1 of
            // person 15, which still reads back as 4, 5, 6.
            var left = Assert.Single(users);
            Assert.True(clock.GetFingerPrintTemplate(ref left));
            Assert.Equal(new byte[] { 4, 5, 6 }, left.TemplateFing);
            clock.Dispose();
        }

        [Fact]
        public void StProClock_AwayFromThisMachineDoesNotConnect()
        {
            Assert.False(StPro("10.1.2.3").TestConnection());
        }

        [Fact]
        public void FaceClocks_ListEveryUserOnTheClock()
        {
            // The address ending in 65 is driven by FaceZkClock and the one ending in 66 by
            // FingFaceZkClock, both on port 4370; the same checks run against each.
            foreach (var ip in new[] { "127.0.0.65", "127.0.0.66" })
            {
                var setting = new ClockDevice { Ip = ip, ConnectionType = ConnectionType.IP };
                var parameter = new ClockPararmeter { Connection = new TCPIPConnection(ip, 4370, 1000, 1000), ClockDevice = setting };
                IClock clock = ip.EndsWith("65") ? (IClock)new FaceZkClock(parameter) : new FingFaceZkClock(parameter);
                Assert.True(clock.TestConnection());
                foreach (var perno in new long[] { 1, 2, 3, 4 })
                    Assert.True(clock.SendToDevice(Finger(perno, 1, 5)));

                // The device's whole list arrives at once; every user in it is converted, not just the first.
                var users = new List<InTransferingFormatTemplate>();
                var ended = false;
                Assert.True(clock.GetUserListAsync(ref users, ref ended, DumpingBasedOn.PersonalCode, null, ClockDeviceType.Face));
                // Distinct is applied because a user may come back with more than one entry.
                Assert.Equal(new long[] { 1, 2, 3, 4 }, users.Select(u => u.PersonId).Distinct().OrderBy(id => id));
                // Only the FingFaceZkClock address is checked for keeping the face-and-password
                // mode.
                if (ip.EndsWith("66"))
                {
                    // A user sent for face and password comes back so.
                    var facePassword = Finger(5, 1, 5);
                    facePassword.Person.IdentificationMode = IdentificationMode.FaceAndPassword;
                    Assert.True(clock.SendToDevice(facePassword));
                    users.Clear();
                    clock.GetUserListAsync(ref users, ref ended, DumpingBasedOn.PersonalCode, null, ClockDeviceType.Face);
                    Assert.Equal(IdentificationMode.FaceAndPassword, users.Single(u => u.PersonId == 5).Person.IdentificationMode);
                }

                // Dumping by card number, a user with no card is refused with its message, not
                // with an exception.
                setting.DumpingBasedOn = DumpingBasedOn.CardNumber;
                var noCard = Finger(9, 1, 5);
                // Under card-number dumping, an empty card number leaves this person nothing to be
                // stored under on the clock.
                noCard.Person.CardNumber = string.Empty;
                noCard.Id = 900;
                DeviceManagement.Controls.Other.DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Add(noCard);
                var refusals = new List<string>();
                // The refusal may appear in a message box, answered OK here, or be collected in
                // MessageBoxManager.Messages, so lines from both sources are gathered and exactly
                // one, beginning with person number 9, is expected.
                FormDriver.Answering(DialogResult.OK, () => clock.ReciveTemplatesFromDataBase(new List<InTransferingFormatTemplate> { noCard }, System.Threading.CancellationToken.None),
                    box => refusals.AddRange(FormDriver.MessageLines(box)));
                refusals.AddRange(DeviceManagement.Controls.Messages.MessageBoxManager.Messages.Select(m => m.Key + " : " + m.Value));
                Assert.StartsWith("9 : ", Assert.Single(refusals));
                DeviceManagement.Controls.Messages.MessageBoxManager.Messages.Clear();
                DeviceManagement.Controls.Other.DataBaseTemplates.InTransferingFormatTemplatesInDataBase.Clear();

                // A clock that does not answer fails the read instead of keeping the caller waiting.
                var away = new ClockPararmeter { Connection = new TCPIPConnection("10.1.2.3", 4370, 1000, 1000), ClockDevice = new ClockDevice { Ip = "10.1.2.3", ConnectionType = ConnectionType.IP } };
                IClock awayClock = ip.EndsWith("65") ? (IClock)new FaceZkClock(away) : new FingFaceZkClock(away);
                // Running the read on a pool thread lets the test bound its wait to 20 seconds.
                var read = System.Threading.Tasks.Task.Run(() =>
                {
                    var none = new List<InTransferingFormatTemplate>();
                    var noneEnded = false;
                    return awayClock.GetUserListAsync(ref none, ref noneEnded, DumpingBasedOn.PersonalCode, null, ClockDeviceType.Face);
                });
                // Wait throws AggregateException only when the task faults, so the read must fail
                // within 20 seconds; a read that hangs or returns normally fails the assertion.
                Assert.Throws<AggregateException>(() => read.Wait(TimeSpan.FromSeconds(20)));
            }
        }

        /// <summary>
        /// Polls done every 20 ms for at most 20 seconds and pumps the message loop on each pass,
        /// so that worker completions and calls posted to the screen thread can run. On timeout it
        /// returns silently and leaves the caller's assertion to fail.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void ClockControl_ListsTheClocksTemplatesAndAppliesCopies()
        {
            // The device is loaded with person 5 before the control connects, so the control's
            // first listing holds exactly one entry.
            IClock device = StPro("127.0.0.62");
            device.TestConnection();
            device.GetDeviceInfo();
            device.SendToDevice(Finger(5, 1, 1, 2));
            var setting = new ClockDevice { Name = "st", Ip = "127.0.0.62", Model = ClockDeviceType.ST_PRO, ConnectionType = ConnectionType.IP, ProtocolType = ProtocolType.ST_PROTOCOL_TYPE_AUTO };
            using (var form = new Form())
            {
                var clockControl = new ClockControl(setting, new BindingList<InTransferingFormatTemplate>()) { Dock = DockStyle.Fill };
                form.Controls.Add(clockControl);
                form.Show();
                // The connect worker hands each template's Add to the screen thread, which may run it after Connected is set.
                WaitFor(() => clockControl.ClockState == ClockState.Connected && clockControl.InDeviceInTransferingFormatTemplates.Any());
                Assert.Equal(5, Assert.Single(clockControl.InDeviceInTransferingFormatTemplates).PersonId);

                var applied = false;
                clockControl.ApplyingChangesCompleted += (sender, e) => applied = true;
                // Person 6 is queued for the device and only written by ApplyChanges; the final
                // listing after the form closes shows it arrived.
                clockControl.CopyTemplatesToDevice(new List<InTransferingFormatTemplate> { Finger(6, 2, 7, 7, 7) });
                clockControl.ApplyChanges();
                WaitFor(() => applied);
                Assert.True(applied);

                // Apply while the worker is still busy leaves the screen usable, and nothing of
                // that apply runs when the busy work ends.
                var worker = FormDriver.Get<BackgroundWorker>(clockControl, "backgroundWorker");
                var release = new System.Threading.ManualResetEvent(false);
                DoWorkEventHandler busy = (sender, e) => release.WaitOne();
                worker.DoWork += busy;
                worker.RunWorkerAsync();
                applied = false;
                // ApplyChanges while the worker is busy must return at once and leave the apply
                // button enabled.
                clockControl.ApplyChanges();
                Assert.True(FormDriver.Get<Button>(clockControl, "DeviceApplyButton").Enabled);
                release.Set();
                WaitFor(() => !worker.IsBusy);
                // One more message pump lets any completion posted after IsBusy turned false run
                // before applied is checked.
                Application.DoEvents();
                Assert.False(applied);
                worker.DoWork -= busy;

                // A template that cannot be made ready for the clock is named, not dropped unseen.
                clockControl.ClockSetting.Model = ClockDeviceType.ZK_ENCO;
                var named = new List<string>();
                FormDriver.Answering(DialogResult.OK,
                    () => clockControl.CopyUserTemplatesToDevice(new List<FingerPrint> { new FingerPrint { Person = new Person { Perno = 8, CardNumber = "X8" }, Template = new byte[] { 1 } } }),
                    box => named.AddRange(FormDriver.MessageLines(box)));
                Assert.StartsWith("8 : ", Assert.Single(named));
                clockControl.ClockSetting.Model = ClockDeviceType.ST_PRO;
            }
            // After the form is disposed, the device itself is listed to confirm that person 6
            // arrived alongside person 5.
            var users = new List<InTransferingFormatTemplate>();
            var ended = false;
            device.GetUserListAsync(ref users, ref ended, DumpingBasedOn.PersonalCode, null, ClockDeviceType.ST_PRO);
            Assert.Equal(new long[] { 5, 6 }, users.Select(u => u.PersonId).OrderBy(id => id));
        }

        [Fact]
        public void ClockControl_ConvertsBetweenFingerPrintAndTransferFormat()
        {
            var person = new Person { Perno = 42, CardNumber = "4200", IdentificationMode = IdentificationMode.FingerPrintOnly };
            var fingerPrint = new FingerPrint { Person = person, FingerNumber = 3, FingerIndex = 1, Template = new byte[] { 9, 8 }, Quality = 70, PersonName = "A B" };

            // The conversion keeps the template array itself, as Assert.Same checks, so both
            // objects share one byte array.
            var template = ClockControl.FingerPrintToInTransferingFormatTemplate(fingerPrint);
            Assert.Equal(42, template.PersonId);
            Assert.Equal("4200", template.CardNumber);
            Assert.Equal(3, template.FingerNumber);
            Assert.Equal(1, template.FingerIndex);
            Assert.Equal(IdentificationMode.FingerPrintOnly, template.Identification);
            Assert.Same(fingerPrint.Template, template.TemplateFing);

            var back = ClockControl.InTransferingFormatTemplateToFingerPrint(template);
            // The way back returns the same Person object and takes Perno from it.
            Assert.Same(person, back.Person);
            Assert.Equal(42, back.Perno);
            Assert.Equal(3, back.FingerNumber);
            Assert.Equal(1, back.FingerIndex);
            Assert.Same(fingerPrint.Template, back.Template);

            // A fingerprint without a person, or no template at all, gives null rather than an exception.
            Assert.Null(ClockControl.FingerPrintToInTransferingFormatTemplate(new FingerPrint()));
            Assert.Null(ClockControl.InTransferingFormatTemplateToFingerPrint(null));
        }

        [Fact]
        public void FingerprintCollectionViewer_FindsPageByPageAndSelectsPerson()
        {
            // Person ids 120, 7, 121, 121 and 12 sit in rows 0 to 4 in this order.
            var rows = new BindingList<InTransferingFormatTemplate>
            {
                Finger(120, 1), Finger(7, 1), Finger(121, 2), Finger(121, 3), Finger(12, 1)
            };
            using (var form = new Form())
            {
                var viewer = new FingerprintCollectionViewer { Dock = DockStyle.Fill };
                form.Controls.Add(viewer);
                viewer.DataSource = rows;
                form.Show();

                // Every row whose person id starts with "12" is a match, visited in row order.
                int found = 0;
                // Four ids start with 12, so four calls succeed and the fifth returns -1; found
                // carries the search position from one call to the next.
                Assert.Equal(0, viewer.Find("PersonId", "12", ref found));
                Assert.Equal(1, viewer.Find("PersonId", "12", ref found));
                Assert.Equal(2, viewer.Find("PersonId", "12", ref found));
                Assert.Equal(3, viewer.Find("PersonId", "12", ref found));
                Assert.Equal(-1, viewer.Find("PersonId", "12", ref found));

                // The plain Find returns the row of an exact match only.
                Assert.Equal(4, viewer.Find("PersonId", 12));
                Assert.Equal(-1, viewer.Find("PersonId", 99));

                // Both rows of the person join the selection; rows already selected stay so.
                viewer.SelectPerson(121);
                Assert.Equal(new[] { 2, 3 }, viewer.SelectedItems.Where(t => t.PersonId == 121).Select(t => t.FingerNumber).OrderBy(n => n));
                Assert.DoesNotContain(viewer.SelectedItems, t => t.PersonId == 7);
            }
        }
    }
}
