/*
 * Exercises the clock wrapper and the fingerprint repository against simulated clocks, each test
 * on its own clock address so no test sees another's stored templates or users. Two helpers build
 * the connection and the wrapper. Each device test connects, enrolls, reads back and deletes,
 * checking the counts and order the clock returns. Repository tests pair a sender with a fresh
 * reader over the same clock setting, so a download shows what really reached the clock and not
 * the sender's own records. The last test points the static data-access helper at a shared context
 * and puts it back to null afterwards, since static state outlives the test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;
using Xunit;
using ClockDeviceType = BRIRARIA.FingerDataAccess.Enums.ClockDeviceType;
using DataAccess = BRIRARIA.FingerDataAccess.Other.DataAccess;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// 004's device wrapper (ClockDeviceControl) and fingerprint-set sync (FingerRepository) against the
    /// simulated clocks of the BrirariaClocks stand-in at 127.0.0.x; each test uses its own address.
    /// </summary>
    public class FingerDataAccessTests
    {
        // TEST-NET address: the stand-in refuses it without touching the network.
        private const string AwayAddress = "192.0.2.10";

        /// <summary>
        /// The port and the two trailing arguments are the same for every clock, so tests differ
        /// only by address.
        /// </summary>
        private static TCPIPConnection At(string ip)
        {
            return new TCPIPConnection(ip, 5005, 1000, 1000);
        }

        /// <summary>
        /// Hdlc, 1, Sonmat and false are the setup the first three tests share; the ST Vision tests
        /// build the wrapper from a device type instead.
        /// </summary>
        private static ClockDeviceControl StPro(string ip)
        {
            return new ClockDeviceControl(At(ip), ProtocolType.Hdlc, 1, ProtocolType.Sonmat, false);
        }

        [Fact]
        public void StPro_SendsATemplatePairReadsItBackAndDeletes()
        {
            var clock = StPro("127.0.0.41");
            // Both checks return true on a reachable clock; the failing-address test shows they
            // return false rather than throw.
            Assert.True(clock.TestConnection());
            Assert.True(clock.ConnectAndPrepareClock());

            byte[] first = { 1, 2, 3 }, second = { 4, 5, 6 };
            // In a two-template mode each half of a pair is its own call with the same user and
            // finger, and each half reports Scanned.
            Assert.Equal(ScanState.Scanned, clock.EnrollByTemplate(7, 1, first, 0, SensorEnrollMode.Save2TemplatesHigh));
            Assert.Equal(ScanState.Scanned, clock.EnrollByTemplate(7, 1, second, 0, SensorEnrollMode.Save2TemplatesHigh));

            // The long overload returns every template of user 7 in the order sent, so first, then
            // second.
            var read = clock.GetUserTemplate(7L);
            Assert.Equal(new[] { first, second }, read);
            Assert.Equal(second, clock.GetUserTemplate(7, 1));
            // The count covers all enrolled templates, here the two of user 7.
            Assert.Equal(2, clock.GetEnrolledFigerPrintTemplateCount());

            // The delete walks the slots from the given index until one is deleted.
            clock.DeleteTemplate(0, 1, 7);
            // Deleting from index 0 removes only first, so second is left as the single template.
            Assert.Equal(new[] { second }, clock.GetUserTemplate(7L));

            clock.EnrollByTemplate(8, 1, first, 0, SensorEnrollMode.Save2TemplatesHigh);
            clock.EnrollByTemplate(8, 1, second, 0, SensorEnrollMode.Save2TemplatesHigh);
            // User 7 has one template and user 8 two, so DeleteAllTemplate takes the count from
            // three to zero.
            clock.DeleteAllTemplate();
            Assert.Equal(0, clock.GetEnrolledFigerPrintTemplateCount());
        }

        [Fact]
        public void StPro_SecondHalfOfAPairIsNotSentWhenTheFirstFailed_AndPairsStayInStep()
        {
            var clock = StPro("127.0.0.42");
            byte[] good = { 9, 9 };

            // An empty template fails the first half of the pair.
            Assert.Equal(ScanState.InvalidTemplate, clock.EnrollByTemplate(3, 1, new byte[0], 0, SensorEnrollMode.Save2TemplatesLow));
            // The second half is refused as well, though its template is valid, because its pair
            // already failed; nothing is stored for user 3.
            Assert.Equal(ScanState.InvalidTemplate, clock.EnrollByTemplate(3, 1, good, 0, SensorEnrollMode.Save2TemplatesLow));
            Assert.Empty(clock.GetUserTemplate(3L));

            // The next pair starts afresh.
            clock.EnrollByTemplate(3, 1, good, 0, SensorEnrollMode.Save2TemplatesLow);
            clock.EnrollByTemplate(3, 1, good, 0, SensorEnrollMode.Save2TemplatesLow);
            // Two good calls make one complete pair, so user 3 now holds two templates.
            Assert.Equal(2, clock.GetUserTemplate(3L).Count);

            // A finger of a two-template mode is deleted as its two slots.
            clock.DeleteTemplate(new FingerPrint { Person = new Person { Perno = 3 } }, SensorEnrollMode.Save2TemplatesLow);
            // Deleting by person and mode removes both slots of the pair, leaving user 3 with
            // none.
            Assert.Empty(clock.GetUserTemplate(3L));
        }

        [Fact]
        public void ClockAwayFromThisMachine_FailsLikeAnUnreachableDevice()
        {
            var clock = StPro(AwayAddress);
            Assert.False(clock.TestConnection());
            Assert.False(clock.ConnectAndPrepareClock());
            // Only the command throws: EnrollByTemplate surfaces the failure as
            // ConnectionSendCommandException, unlike the two checks above.
            Assert.Throws<ConnectionSendCommandException>(() => clock.EnrollByTemplate(1, 1, new byte[] { 1 }, 0, SensorEnrollMode.Save2TemplatesHigh));
        }

        [Fact]
        public void StVision_AddsUsersWithSectionsAndPictures_AndGetUserReadsThemBack()
        {
            // ST Vision takes just the connection and the device type.
            var clock = new ClockDeviceControl(At("127.0.0.43"), ClockDeviceType.ST_Vision);
            var picture = new byte[] { 0x89, 0x50, 0x4E, 0x47 };
            var first = new Person
            {
                Perno = 21, FirstName = "Ali", LastName = "A", CardNumber = "1234", PersonelImage = picture,
                Section = new Section { Id = 3, Name = "Sales" }, FingerPrints = new List<FingerPrint> { new FingerPrint { FingerNumber = 2 } }
            };
            // The second person has no picture and comes with section id 9 but the same name as
            // the first person's section.
            var second = new Person { Perno = 22, FirstName = "Sara", LastName = "B", CardNumber = "99", Section = new Section { Id = 9, Name = "Sales" } };

            // Both persons are sent with true; the first carries its picture and one fingerprint
            // entry.
            clock.AddUser(first, true);
            clock.AddUser(second, true);
            // The clock already holds the picture sent with the user.
            Assert.True(clock.AddUserPic(first));

            List<InTransferingFormatTemplate> got;
            // Null is passed as the first argument; the out list and the return value are the same
            // instance.
            var returned = clock.GetUser(null, out got);
            Assert.Same(got, returned);
            // Users come back in the order they were added.
            Assert.Equal(new long[] { 21, 22 }, got.Select(t => t.Person.Perno));
            Assert.Equal("1234", got[0].Person.CardNumber);
            // A section name the clock already has is reused, whatever the id it came with.
            Assert.All(got, t => Assert.Equal(3, t.Person.Section.Id));
            // Only the id is replaced; the section name is kept.
            Assert.Equal("Sales", got[1].Person.Section.Name);
        }

        [Fact]
        public void StVision_TemplatesGoToTheClock_AndTheLastTwoComeBackNewestFirst()
        {
            var clock = new ClockDeviceControl(At("127.0.0.44"), ClockDeviceType.ST_Vision);
            byte[] a = { 1 }, b = { 2 }, c = { 3 };
            foreach (var template in new[] { a, b, c })
                Assert.Equal(ScanState.OK, clock.EnrollByTemplate(30, 4, template, 0, SensorEnrollMode.Save2TemplatesHigh));

            // Of a, b and c only the two most recent return, newest first, so a is not returned.
            Assert.Equal(new[] { c, b }, clock.GetUserTemplate(30L));
            // With false the call returns the newest template, c, whose index is 2, the third slot
            // counting from zero.
            var stored = clock.GetFingerPrintForStVision(30, 4, false);
            Assert.Equal(c, stored.Template);
            Assert.Equal(2, stored.FingerIndex);
        }

        [Fact]
        public void Repository_SendsDownloadsAndRemovesTheFingerprintSetOfAClock()
        {
            var setting = new ClockDevice { Name = "door", Ip = "127.0.0.45" };
            var device = new Clock(At(setting.Ip), ProtocolType.Hdlc, 1, ProtocolType.Sonmat);
            var sender = new FingerRepository();
            var fingerprint = new FingerPrint { Person = new Person { Perno = 5 }, Template = new byte[] { 5, 5, 5 } };
            // AddFingerprint only records the fingerprint as pending for this clock setting;
            // nothing is sent yet.
            sender.AddFingerprint(setting, fingerprint);

            List<FingerPrint> added, removed;
            // One pending fingerprint counts as one conflict before sending.
            Assert.Equal(1, sender.CheckConflict(setting, out added, out removed));
            sender.AddNewFingerprintsToClock(setting, device);
            // After sending, the records match the clock, so no conflict is left.
            Assert.Equal(0, sender.CheckConflict(setting, out added, out removed));

            // A fresh repository holds none of the sender's records, so whatever it downloads must
            // come from the clock.
            var reader = new FingerRepository();
            var downloaded = reader.DownloadFingerprints(setting, device);
            var read = Assert.Single(downloaded);
            Assert.Equal(5, read.Person.Perno);
            Assert.Equal(fingerprint.Template, read.Template);
            // Downloading records the set as well, so the reader has no conflict.
            Assert.Equal(0, reader.CheckConflict(setting, out added, out removed));
            // The overload taking the device and a Perno reads that one user only.
            Assert.Equal(5, reader.DownloadFingerprints(device, 5).Single().Person.Perno);

            reader.RemoveFingerprintFromClock(setting, read);
            // Marking the fingerprint for removal counts as one conflict until the delete is
            // applied to the clock.
            Assert.Equal(1, reader.CheckConflict(setting, out added, out removed));
            reader.DeleteFingerprintsFromClock(setting, device);
            // Checks the sensor itself, not the repository, so the template is really gone.
            Assert.Empty(device.Sensor.GetUserTemplates(5));
        }

        [Fact]
        public void Repository_KeepsAFingerTheClockRefusesPending_AndDownloadsAUserAfterARunWithNoUsers()
        {
            var setting = new ClockDevice { Name = "gate", Ip = "127.0.0.146" };
            var device = new Clock(At(setting.Ip), ProtocolType.Hdlc, 1, ProtocolType.Sonmat);
            for (byte template = 1; template <= 10; template++)
                device.Sensor.EnrollByTemplate(8, new[] { template });
            var sender = new FingerRepository();
            sender.AddFingerprint(setting, new FingerPrint { Person = new Person { Perno = 8 }, Template = new byte[] { 11 } });

            // The clock refuses an eleventh finger, so it stays to be sent again.
            sender.AddNewFingerprintsToClock(setting, device);
            List<FingerPrint> added, removed;
            Assert.Equal(1, sender.CheckConflict(setting, out added, out removed));

            var reader = new FingerRepository();
            // A clock with no users gives an empty download rather than an error.
            Assert.Empty(reader.DownloadFingerprints(new ClockDevice { Ip = "127.0.0.147" }, new Clock(At("127.0.0.147"), ProtocolType.Hdlc, 1, ProtocolType.Sonmat)));
            // The same reader is still usable after the empty run and reads all ten of user 8's
            // templates.
            Assert.Equal(10, reader.DownloadFingerprints(device, 8).Count);
        }

        [Fact]
        public void Repository_ConnectionFailureAbortsTheSend()
        {
            var setting = new ClockDevice { Ip = AwayAddress };
            var repository = new FingerRepository();
            // The fingerprint is queued first so the send has something to transmit.
            repository.AddFingerprint(setting, new FingerPrint { Person = new Person { Perno = 1 }, Template = new byte[] { 1 } });

            var device = new Clock(At(AwayAddress), ProtocolType.Hdlc, 1, ProtocolType.Sonmat);
            // A connection failure is thrown to the caller instead of being swallowed by the
            // repository.
            Assert.Throws<ConnectionSendCommandException>(() => repository.AddNewFingerprintsToClock(setting, device));
        }

        [Fact]
        public void DataAccessUpdateOfAnItemSavesTheSharedContextAndRaisesARefusedSave()
        {
            // A unique temporary file keeps runs apart; finally deletes it whatever the outcome.
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            try
            {
                // Two contexts on one file: the first writes and the second reads, so the count
                // proves the save reached the file and not only the first context's cache.
                using (var first = new BRIRARIA.FingerDataAccess.FingFaceContext("data source=" + file + ";", "System.Data.SqlServerCe.4.0"))
                using (var second = new BRIRARIA.FingerDataAccess.FingFaceContext("data source=" + file + ";", "System.Data.SqlServerCe.4.0"))
                {
                    first.Persons.Add(new Person { Perno = 3, FirstName = "A", LastName = "B", CardNumber = "3", Section = new Section { Id = 1, Name = "none" } });
                    // Update saves the shared static context, so any item, even a plain object, is
                    // enough to save the person added to first.
                    DataAccess.FingerprintContext = first;
                    DataAccess.Update(new object());
                    // The second context sees the person saved through the first.
                    Assert.Equal(1, second.Persons.Count());

                    // A first name past its 255 characters is refused, and the caller hears of it.
                    second.Persons.Add(new Person { Perno = 4, FirstName = new string('C', 256), LastName = "D", CardNumber = "4", Section = second.Sections.First() });
                    // The over-long person is added to second, and second is passed to Update; the
                    // test expects the failure to surface as an exception.
                    Assert.ThrowsAny<Exception>(() => DataAccess.Update(second));
                }
            }
            finally
            {
                // Resetting the static context keeps later code from using this disposed context.
                DataAccess.FingerprintContext = null;
                System.IO.File.Delete(file);
            }
        }
    }
}
