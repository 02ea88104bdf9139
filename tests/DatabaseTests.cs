/*
 * Checks that FingFaceContext, opened with the provider name "System.Data.SqlServerCe.4.0" on a
 * file that does not exist yet, creates that file, stores a person with fingerprints, a clock
 * device and a section, and reads them back through a second context. Each test instance gets its
 * own file name from a new GUID, and Dispose deletes it. The Exists helper asks Database.Exists
 * through a connection from the same provider's factory, so it sees the file as the context does.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.IO;
using System.Linq;
using FingFaceContext = BRIRARIA.FingerDataAccess.FingFaceContext;
using BRIRARIA.FingerDataAccess.Models;
using Xunit;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// The program's default store ("SQLCompact"): FingFaceContext on a local file through the
    /// provider name "System.Data.SqlServerCe.4.0", as ConnectionClass.CreateDataModel builds it.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        private const string Provider = "System.Data.SqlServerCe.4.0";
        /// <summary>
        /// A new GUID per test-class instance, and xUnit makes one instance per test, so no two
        /// tests share a file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
        /// <summary>
        /// The spaces around the file name and password are kept as the program writes them; the
        /// provider trims the file name and drops the password before SQLite opens the file.
        /// </summary>
        private string ConnectionString => string.Format("data source={0} ; password = {1};", _file, "111111");

        private bool Exists()
        {
            // A connection from the factory registered for the same invariant name, so
            // Database.Exists reaches the same provider services, which answer by whether the
            // named file is on disk.
            using (var connection = DbProviderFactories.GetFactory(Provider).CreateConnection())
            {
                connection.ConnectionString = ConnectionString;
                return Database.Exists(connection);
            }
        }

        public void Dispose()
        {
            // File.Delete does nothing when the file is missing, so a test that never created it
            // still disposes cleanly.
            File.Delete(_file);
        }

        /// <summary>
        /// Builds an unsaved person whose names and card number derive from perno; each template
        /// becomes a fingerprint numbered by its position, so two templates give finger numbers 0
        /// and 1.
        /// </summary>
        private static Person NewPerson(long perno, params byte[][] templates)
        {
            return new Person
            {
                Perno = perno, FirstName = "F" + perno, LastName = "L" + perno, CardNumber = perno.ToString(),
                FingerPrints = templates.Select((t, i) => new FingerPrint { FingerNumber = i, Template = t }).ToList()
            };
        }

        [Fact]
        public void MissingFileIsCreatedAndWhatIsWrittenIsReadBack()
        {
            Assert.False(Exists());
            using (var db = new FingFaceContext(ConnectionString, Provider))
            {
                // Only constructing the context comes before this check, so the constructor must
                // have created the database file.
                Assert.True(Exists());
                // FrmLogin's seeds: each writes only into an empty table.
                if (!db.Sections.Any()) db.Sections.Add(new Section { Id = 1, Name = "none" });
                if (!db.UserGroup.Any()) db.UserGroup.Add(new UserGroup { UserGroupId = 1, UserGroupCode = 1, UserGroupName = "admin", ShobeCode = 1 });
                if (!db.Users.Any()) db.Users.Add(new User { UserAccountId = 1, UserGroupCode = 1, UserName = "admin", Password = "p", Name = "sysAdmin", HostName = "" });
                db.SaveChanges();

                var person = NewPerson(7, new byte[] { 1, 2, 3 }, new byte[] { 4, 5 });
                // The seeded section is read back and referenced, so the person points at an
                // existing row instead of adding a new section.
                person.Section = db.Sections.First();
                // The person is added only through the device's Persons list; one save must insert
                // the device, the person, its fingerprints and the link between them.
                db.ClockDevices.Add(new ClockDevice { Name = "clock", Ip = "127.0.0.2", TcpPort = 5005, Persons = new List<Person> { person } });
                db.SaveChanges();
            }

            // A second context starts with an empty cache, so everything below is read from the
            // file.
            using (var db = new FingFaceContext(ConnectionString, Provider))
            {
                var person = db.Persons.Include("FingerPrints").Include("ClockDevices").Include("Section").Single(p => p.Perno == 7);
                // Ordered by finger number because the store's row order is not guaranteed; xUnit
                // compares the byte arrays by content.
                Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5 } }, person.FingerPrints.OrderBy(f => f.FingerNumber).Select(f => f.Template));
                Assert.Equal("127.0.0.2", person.ClockDevices.Single().Ip);
                Assert.Equal("none", person.Section.Name);

                // ConnectionClass.SetUserOnLine / GetCurrentLoginById.
                var user = db.Users.Where(u => u.UserAccountId == 1).FirstOrDefault();
                user.IsOnline = true;
                user.HostName = "host-a";
                db.SaveChanges();
                // This projection runs as a query against the file, so getting back exactly
                // "host-a" shows the earlier save wrote the new host name.
                Assert.Equal(new[] { "host-a" }, db.Users.Where(u => u.HostName.Contains("host") && u.HostName != string.Empty).Select(u => u.HostName).ToArray());
            }
        }
    }
}
