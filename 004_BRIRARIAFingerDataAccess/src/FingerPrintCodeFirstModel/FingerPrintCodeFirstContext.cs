/*
 * An Entity Framework 6 context over people, fingerprints, clock settings, sections and user
 * accounts that also upgrades an existing database to the layout the model expects. The
 * two-argument constructor stores the connection string and provider in static fields and picks a
 * SQL Server Compact or SQL Server connection factory. When the database exists, it then runs
 * SqlDataBaseChahges, seeds an admin account and an UnKnown section, and runs
 * SqlAdditionalDataBaseChanges. Those two methods probe INFORMATION_SCHEMA, alter tables with raw
 * SQL, retry themselves a bounded number of times, and clear static flags so later contexts skip
 * them. A closing data pass reconciles card and person numbers through short-lived contexts built
 * by the parameterless constructor, which reuses the stored static settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Linq;

namespace BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel
{
    /// <summary>
    /// The context doubles as a schema upgrader, so an entity property added here needs a matching
    /// column step in SqlDataBaseChahges or SqlAdditionalDataBaseChanges. With the initializer
    /// switched off, nothing else adds that column to an existing database.
    /// </summary>
    public class FingerPrintCodeFirstContext : DbContext
    {
        /// <summary>
        /// Shared by every instance and written only by the two-argument constructor. The
        /// parameterless constructor passes it to the base class, so the two-argument form must
        /// have run first in the process.
        /// </summary>
        private static string _connectionString;
        /// <summary>
        /// Provider invariant name compared against "System.Data.SqlServerCe.4.0" to choose the
        /// Compact factory. While it is still null, the parameterless constructor's Equals call
        /// throws NullReferenceException.
        /// </summary>
        private static string _provider;
        /// <summary>
        /// Per-instance count of SqlAdditionalDataBaseChanges calls. It bounds that method's
        /// self-retry: calls 1 to 5 run the body and call 6 stops it.
        /// </summary>
        private int _countSqlAdditionalDataBaseChangesTry;
        /// <summary>
        /// Per-instance count of SqlDataBaseChahges calls, including the recursive retries made
        /// from its own catch block. Call 5 makes the method return at once.
        /// </summary>
        private int _countSqlDataBaseChahgesTry;
        /// <summary>
        /// Static, so once SqlDataBaseChahges finishes or runs out of retries, every later context
        /// in the process skips the Compact schema steps.
        /// </summary>
        private static bool _isFirstTimeCompact = true;
        /// <summary>
        /// Static gate for SqlAdditionalDataBaseChanges. It is cleared after the card-number pass
        /// succeeds or the retry count passes 5, and stays cleared for the rest of the process.
        /// </summary>
        private static bool _isFirstTimeServer = true;

        public DbSet<Person> People { get; set; }

        public DbSet<ClockSetting> ClockSettings { get; set; }

        public DbSet<FingerPrint> FingerPrints { get; set; }

        public DbSet<tblUserAccount> TblUserAccounts { get; set; }

        public DbSet<tblUserGroup> TblUserGroups { get; set; }

        public DbSet<Section> Section { get; set; }

        /// <summary>
        /// Used by the helper methods to open separate contexts. It sets the connection factory
        /// only and runs no upgrade, so those helpers do not re-enter the schema logic that called
        /// them.
        /// </summary>
        public FingerPrintCodeFirstContext() : base(_connectionString)
        {
            // Same provider test as the two-argument constructor. The Compact factory gets the
            // provider name, while the SQL Server factory gets the full connection string.
            if (_provider.Equals("System.Data.SqlServerCe.4.0"))
                Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlCeConnectionFactory(_provider);
            else
                Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlConnectionFactory(_connectionString);
        }

        /// <summary>
        /// Records the settings in statics, then either upgrades and seeds an existing database or
        /// creates a new one. The whole body sits in a try with an empty catch. Any failure
        /// therefore still yields a usable context, with the schema left at whatever step was
        /// reached.
        /// </summary>
        public FingerPrintCodeFirstContext(string connectionString, string provideType): base(connectionString)
        {
            try
            {
                // These must be set before anything else, because the upgrade helpers and the
                // parameterless constructor read them.
                _connectionString = connectionString;
                _provider = provideType;
                // Passing null turns off EF's database initializer for this context type. EF then
                // neither creates nor checks the schema on first use, and the raw SQL below keeps
                // the schema in step with the model instead.
                Database.SetInitializer<FingerPrintCodeFirstContext>(null);
                var init = new DbModelBuilder();
                init.Configurations.Add(new Person.PersonConfiguration());
                init.Configurations.Add(new ClockSetting.ClockSettingConfiguration());
                init.Configurations.Add(new FingerPrint.FingerPrintConfiguration());
                init.Configurations.Add(new tblUserAccount.tblUserAccountConfiguration());
                init.Configurations.Add(new tblUserGroup.tblUserGroupConfiguration());

                // Database.DefaultConnectionFactory is static, so this choice also applies to
                // every other context that resolves a connection by name.
                if (_provider.Equals("System.Data.SqlServerCe.4.0"))
                    Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlCeConnectionFactory(_provider);
                else
                    Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlConnectionFactory(_connectionString);


                // Database.Exists is the static overload here, so it tests the stored connection
                // string rather than this instance's connection.
                if (Database.Exists(_connectionString))
                {
                    // The Compact and server branches run the same sequence: a compatibility
                    // check, the main schema changes, seeding, then the additional changes.
                    if (_provider.Equals("System.Data.SqlServerCe.4.0"))
                    {
                        try
                        {
                            Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlCeConnectionFactory(_provider);
                            // With false, the call does not throw merely because the database
                            // holds no model metadata. Its boolean result is discarded, so only an
                            // exception from here or from SqlDataBaseChahges leads to the
                            // upgrade-and-retry path.
                            Database.CompatibleWithModel(false);
                            SqlDataBaseChahges();
                        }
                        catch (Exception)
                        {
                            try
                            {
                                // SqlCeEngine.Upgrade brings a Compact database file up to the
                                // current engine format. Its failure is ignored and the schema
                                // changes are tried again anyway.
                                var engine = new SqlCeEngine(_connectionString);
                                engine.Upgrade();
                            }
                            catch (Exception)
                            {
                            }
                            // Runs again even after a failed engine upgrade. The static flag makes
                            // this a no-op when the first call had already finished.
                            SqlDataBaseChahges();
                        }

                        try
                        {
                            // Seeding sits in its own try so that a failure here cannot stop
                            // SqlAdditionalDataBaseChanges on the next line. Both seeders check
                            // for existing rows first, so running them on every start is harmless.
                            this.AddOneAdmin();
                            this.AddOneSection();
                        }
                        catch (Exception)
                        {                    
                        }

                        // Runs after seeding, so the card-number pass at its end works on tables
                        // that the earlier steps have already reshaped.
                        SqlAdditionalDataBaseChanges();
                    }
                    else
                    {
                        try
                        {
                            // The server branch resets the factory with the connection string
                            // before checking compatibility, mirroring the Compact branch above.
                            Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlConnectionFactory(_connectionString);
                            Database.CompatibleWithModel(false);
                            SqlDataBaseChahges();
                        }
                        catch
                        {
                            try
                            {
                                var engine = new SqlCeEngine(_connectionString);
                                engine.Upgrade();
                            }
                            catch (Exception)
                            {
                            }
                            SqlDataBaseChahges();
                        }
                        // Same seeding as the Compact branch, also shielded so that
                        // SqlAdditionalDataBaseChanges still runs.
                        try
                        {
                            this.AddOneAdmin();
                            this.AddOneSection();
                        }
                        catch (Exception)
                        {
                        }
                        SqlAdditionalDataBaseChanges();
                    }
                }
                else
                {
                    // A new database is built from OnModelCreating's mapping. The upgrade steps
                    // and the admin and section seeding run only when the database already exists,
                    // so a newly created database gets none of those rows here.
                    Database.CreateIfNotExists();
                }



            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Perno, FingerPrint.ID and ClockSetting.ID must be supplied by the application on
            // insert. Only Section.SectionId is generated by the database.
            modelBuilder.Entity<Person>().Property(p => p.Perno).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            modelBuilder.Entity<FingerPrint>().Property(f => f.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // The foreign key is the scalar Person property, mapped to a column named Person. That
            // matches the column that SqlDataBaseChahges creates from the older Person_Perno
            // layout.
            modelBuilder.Entity<FingerPrint>().HasRequired(f => f.PersonRef).WithMany(f => f.FingerPrints).HasForeignKey(f => f.Person);
            modelBuilder.Entity<ClockSetting>().Property(c => c.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            modelBuilder.Entity<Section>().Property(s => s.SectionId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // IsMaxLength stores the image without a length cap.
            modelBuilder.Entity<FingerPrint>().Property(f => f.Image).IsMaxLength();
            modelBuilder.Entity<FingerPrint>().Property(f => f.Person).HasColumnName("Person");

            // With this convention removed, EF does not set cascade delete on the join table's
            // foreign keys.
            modelBuilder.Conventions.Remove<ManyToManyCascadeDeleteConvention>();

            // The join table and its Clock and Perno key columns match the columns that
            // SqlDataBaseChahges migrates to, replacing Clocks_ID and Persons_Perno.
            modelBuilder.Entity<ClockSetting>()
              .HasMany(c => c.People)
              .WithMany(p => p.ClockSettings)
              .Map(m =>
              {
                  m.MapLeftKey("Clock");
                  m.MapRightKey("Perno");
                  m.ToTable("PersonClockAssign");
              });
        }

        public String GetHostName()
        {
            // HOST_NAME() is the SQL Server function that returns the client workstation name as
            // reported by the session. A missing row yields an empty string.
            List<string> query = this.Database.SqlQuery<String>("select HOST_NAME() as HostName").ToList();
            if (query.Count != 0)
                return query[0];
            return string.Empty;
        }

        /// <summary>
        /// Backs up the named database to the given file path, with both values passed as SQL
        /// parameters.
        /// </summary>
        public void BackUpDataBase(string backUpAddress, string dataBaseName, string dataBaseProvider)
        {
            var parameters = new object[]
                                 {
                                    new SqlParameter{ParameterName = "@address", Value=backUpAddress},
                                    new SqlParameter{ParameterName = "@dbName", Value=dataBaseName},
                                 };
            // Only the exact string "SQL2014" selects the FORMAT form, which writes a new media
            // header and overwrites any existing backup sets in the file.
            if (dataBaseProvider == "SQL2014")
            {
                // SQL Server does not allow BACKUP DATABASE inside a user transaction, so EF is
                // told not to wrap the command in one.
                this.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "BACKUP DATABASE @dbName TO DISK = @address WITH FORMAT, MEDIANAME = 'Z_SQLServerBackups'", parameters);
                return;
            }
            this.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "BACKUP DATABASE @dbName TO DISK = @address", parameters);
        }

        /// <summary>
        /// The steps run in this order for a reason. Fingerprint person numbers are filled from
        /// card numbers before card numbers are filled from person numbers, so a row with only one
        /// of them set gains the other. People take a card number from a fingerprint first, and
        /// only those still blank fall back to Perno. The Int64 normalisation runs last, over every
        /// value written above. Any exception escapes to the caller.
        /// </summary>
        private void UpdateCardNumberAndPersonNumber()
        {
            fingerPrintPersonNumberFromFingerPrintCardNumber();

            fingerPrintCardNumberFromFingerPrintPersonNumber();

            personCardNumberFromFingerPrints();

            PersonCardNumberFromPersonNumber();

            UpdateClockSettingExprotType();

            ChangeAllCardNumbersToInt64();

        }

        /// <summary>
        /// Rewrites every card number in canonical Int64 form: "00123" becomes "123", and a null
        /// string becomes "0" because Convert.ToInt64 of a null string returns 0. A non-numeric
        /// value throws FormatException before SaveChanges, so nothing from this pass is saved and
        /// the caller's flag stays set.
        /// </summary>
        private void ChangeAllCardNumbersToInt64()
        {
            var dataBase = new FingerPrintCodeFirstContext();

            List<Person> people = dataBase.People.ToList();
            foreach (Person person in people)
            {
                person.CardNumber = Convert.ToInt64(person.CardNumber).ToString();
            }

            List<FingerPrint> fingerPrints = dataBase.FingerPrints.ToList();
            foreach (FingerPrint fingerPrint in fingerPrints)
            {
                fingerPrint.CardNum = Convert.ToInt64(fingerPrint.CardNum).ToString();
            }

            dataBase.SaveChanges();
        }

        /// <summary>
        /// Gives every clock with no export type the value 0. The catch stops the pass at the first
        /// failure, and rows already saved keep their change.
        /// </summary>
        private void UpdateClockSettingExprotType()
        {
            var dataBase = new FingerPrintCodeFirstContext();
            try
            {
                List<ClockSetting> clocks = dataBase.ClockSettings.Where(x => x.ExportType == null).ToList();
                foreach (ClockSetting clock in clocks)
                {
                    clock.ExportType = 0;    
                    dataBase.SaveChanges();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fallback for people who still have no usable card number: null, empty, or "0" all count
        /// as missing. Their Perno is copied as text; for example, Perno 512 gives CardNumber
        /// "512".
        /// </summary>
        private void PersonCardNumberFromPersonNumber()
        {
            var dataBase = new FingerPrintCodeFirstContext();

            try
            {
                List<Person> people = dataBase.People.Where(x => (x.CardNumber == null || x.CardNumber == string.Empty || string.Compare(x.CardNumber,"0")==0) && x.Perno != null).ToList();
                foreach (Person person in people)
                {
                    // Each row is saved on its own inside a try, so a failure on one person does
                    // not end the loop.
                    try
                    {

                        person.CardNumber = person.Perno.ToString();
                        dataBase.SaveChanges();
                    }
                    catch (Exception)
                    {}
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Copies a card number from the person's fingerprints onto people whose CardNumber is
        /// null. Only null counts as missing here, unlike in PersonCardNumberFromPersonNumber.
        /// </summary>
        private void personCardNumberFromFingerPrints()
        {
            var dataBase = new FingerPrintCodeFirstContext();

            try
            {
                List<Person> people = dataBase.People.Where(x => x.CardNumber == null).ToList();
                foreach (Person person in people)
                {
                    try
                    {
                        // The query has no ordering, so when a person has several fingerprints,
                        // the database decides which card number is taken.
                        var fingerPrints = dataBase.FingerPrints.Where(x => x.Person == person.Perno).ToList();
                        if (fingerPrints.Count > 0)
                        {
                            person.CardNumber = fingerPrints[0].CardNum;
                            dataBase.SaveChanges();
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills a fingerprint's card number from its person number when it is null, empty or "0";
        /// for example, Person 77 gives CardNum "77". A row with no person is left alone.
        /// </summary>
        private void fingerPrintCardNumberFromFingerPrintPersonNumber()
        {
            var dataBase = new FingerPrintCodeFirstContext();
            foreach (FingerPrint fingerPrint in dataBase.FingerPrints.Where(f => (f.CardNum == null || string.Compare(f.CardNum, "0") == 0 || string.Compare(f.CardNum, "") == 0) && f.Person != null).ToList())
            {
                try
                {
                    fingerPrint.CardNum = fingerPrint.Person.ToString();
                    dataBase.SaveChanges();
                }
                catch (Exception)
                {}
            }
        }

        /// <summary>
        /// Reverse direction: gives a fingerprint with no person the number parsed from its card
        /// number. For example, "0042" gives 42, while a non-numeric card number throws and that
        /// row is skipped.
        /// </summary>
        private void fingerPrintPersonNumberFromFingerPrintCardNumber()
        {
            var dataBase = new FingerPrintCodeFirstContext();
            foreach (FingerPrint fingerPrint in dataBase.FingerPrints.Where(x => x.Person == null && x.CardNum != null).ToList())
            {
                try
                {
                    fingerPrint.Person = Convert.ToInt64(fingerPrint.CardNum);
                    dataBase.SaveChanges();
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Second schema pass, run from both constructor branches. It adds and fills
        /// FingerPrint.CardNum, makes three bit columns NOT NULL, then runs the card-number pass. A
        /// failure in the first try makes the method call itself until the per-instance count
        /// passes 5.
        /// </summary>
        private void SqlAdditionalDataBaseChanges()
        {
            try
            {
                // The count starts at 0 for each instance, so calls 1 to 5 run the body and call 6
                // clears the static flag and returns.
                _countSqlAdditionalDataBaseChangesTry++;
                if (_countSqlAdditionalDataBaseChangesTry > 5)
                {
                    _isFirstTimeServer = false;
                }

                // This return leaves the whole method, so the card-number pass below is skipped as
                // well.
                if (_isFirstTimeServer == false)
                    return;

                var result = new List<string>();


                #region "Fingerprint "

                // CardNum is added only when missing. Copying the old CardNumber values into it
                // throws once that column has been dropped, and the empty catch absorbs that.
                result = this.Database.SqlQuery<string>(
                            "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                                "WHERE TABLE_NAME = 'FingerPrint' AND\r\n" +
                                "COLUMN_NAME = 'CardNum'").ToList();
                if (result.Count.Equals(0))
                {
                    this.Database.ExecuteSqlCommand("ALTER TABLE FingerPrint ADD CardNum nvarchar(1000) null");
                }
                try
                {
                    this.Database.ExecuteSqlCommand("UPDATE FingerPrint SET CardNum = CAST(CardNumber as nvarchar(1000))");
                }
                catch (Exception)
                {

                }
                #endregion

                #region "Person "



                #region "IsRelayAllowed "
                try
                {
                    // COLUMNPROPERTY with AllowsNull returns 1 for a nullable column, cast here to
                    // a one-character string. An empty result makes result[0] throw, which this
                    // try absorbs.
                    result = this.Database.SqlQuery<string>("SELECT cast ( COLUMNPROPERTY(OBJECT_ID('Person', 'U'), 'IsRelayAllowed', 'AllowsNull') as varchar(1))").ToList();
                    if (result.Count > 1 || result[0].Equals("1"))
                    {
                        try
                        {
                            // Every null must be replaced before the column becomes NOT NULL, or
                            // the ALTER fails on existing rows. Rows already set keep their flag.
                            this.Database.ExecuteSqlCommand("UPDATE Person SET IsRelayAllowed = 'False' WHERE IsRelayAllowed IS NULL");
                            this.Database.ExecuteSqlCommand("ALTER TABLE Person ALTER COLUMN IsRelayAllowed BIT NOT NULL");
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                { }
                #endregion


                #endregion

                #region "ClockSetting "

                #region "MoveEmployeeImage "
                try
                {
                    // Same nullable-to-NOT NULL sequence as IsRelayAllowed, applied to
                    // ClockSetting.MoveEmployeeImage.
                    result = this.Database.SqlQuery<string>("SELECT cast ( COLUMNPROPERTY(OBJECT_ID('ClockSetting', 'U'), 'MoveEmployeeImage', 'AllowsNull') as varchar(1))").ToList();
                    if (result.Count > 1 || result[0].Equals("1"))
                    {
                        try
                        {
                            this.Database.ExecuteSqlCommand("UPDATE ClockSetting SET MoveEmployeeImage = 'False' WHERE MoveEmployeeImage IS NULL");
                            this.Database.ExecuteSqlCommand("ALTER TABLE ClockSetting ALTER COLUMN MoveEmployeeImage BIT NOT NULL");
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                { }
                #endregion

                #region "MoveFingerprintImage "
                try
                {
                    // Same sequence again for ClockSetting.MoveFingerprintImage. Each column has
                    // its own try, so one failure does not block the others.
                    result = this.Database.SqlQuery<string>("SELECT cast ( COLUMNPROPERTY(OBJECT_ID('ClockSetting', 'U'), 'MoveFingerprintImage', 'AllowsNull') as varchar(1))").ToList();
                    if (result.Count > 1 || result[0].Equals("1"))
                    {
                        try
                        {
                            this.Database.ExecuteSqlCommand("UPDATE ClockSetting SET MoveFingerprintImage = 'False' WHERE MoveFingerprintImage IS NULL");
                            this.Database.ExecuteSqlCommand("ALTER TABLE ClockSetting ALTER COLUMN MoveFingerprintImage BIT NOT NULL");
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                { }
                #endregion

                #endregion
            }
            catch (Exception)
            {
                // A call that recursed from here continues past the catch when the inner call
                // returns, so it also reaches the card-number pass below.
                if (_countSqlAdditionalDataBaseChangesTry > 5)
                {
                    return;
                }
                this.SqlAdditionalDataBaseChanges();
            }

            try
            {
                // The flag is cleared only when the card-number pass completes. If it throws, a
                // later context in the process runs this method again.
                this.UpdateCardNumberAndPersonNumber();
                _isFirstTimeServer = false;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Runs the sp_who system procedure on a separate SqlConnection built from this context's
        /// connection string and maps each row into who_Result by column position. Any failure is
        /// swallowed, and the list is returned as it stands, possibly empty.
        /// </summary>
        public IEnumerable<who_Result> Who(String loginName)
        {
            var result = new List<who_Result>();

            var connection = new SqlConnection(this.Database.Connection.ConnectionString);
            var parLoginName = new SqlParameter { ParameterName = "@loginame", Value = loginName };
            var command = new SqlCommand { Connection = connection, CommandText = "sp_who", CommandType = CommandType.StoredProcedure };
            SqlCommand cmd = command; 
            var adapter = new SqlDataAdapter { SelectCommand = command };
            var dt = new DataTable();
            try
            {
                connection.Open();
                // ExecuteNonQuery runs the procedure once and adapter.Fill runs it again to read
                // the rows. Fill uses the connection that is already open.
                cmd.ExecuteNonQuery();
                adapter.Fill(dt);

                // The positions follow sp_who's column order: spid, ecid, status, loginame,
                // hostname, blk, dbname, cmd, request_id. int.Parse throws if spid, ecid or
                // request_id is not numeric text.
                result.AddRange(dt.Rows.Cast<DataRow>().Select(row => new who_Result
                                                                          {
                                                                              Spid = int.Parse(row.ItemArray.GetValue(0).ToString()),
                                                                              Ecid = int.Parse(row.ItemArray.GetValue(1).ToString()),
                                                                              Status = row.ItemArray.GetValue(2).ToString(),
                                                                              Loginame = row.ItemArray.GetValue(3).ToString(),
                                                                              HostName = row.ItemArray.GetValue(4).ToString(),
                                                                              Blk = row.ItemArray.GetValue(5).ToString(),
                                                                              DbName = row.ItemArray.GetValue(6) == null ? string.Empty : row.ItemArray.GetValue(6).ToString(),
                                                                              Cmd = row.ItemArray.GetValue(7).ToString(),
                                                                              Request_id = int.Parse(row.ItemArray.GetValue(8).ToString())
                                                                          }));

            }
            catch
            {
            }
            finally
            {
                // Disposed in reverse order of use, even when the query fails.
                adapter.Dispose();
                command.Dispose();
                connection.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Main schema upgrade. It moves FingerPrint from CardNumber and Person_Perno to CardNum
        /// and Person, adds Person, Section and ClockSetting columns, moves PersonClockAssign to
        /// Clock and Perno keys, and seeds an admin when there are no accounts. An exception
        /// anywhere outside an inner try sends control to the catch, which calls the method again.
        /// </summary>
        private void SqlDataBaseChahges()
        {

            try
            {
                // Traced: calls 1 to 4 run the body; call 5 sets the static flag to false and
                // returns, so at most four full attempts are made per instance.
                _countSqlDataBaseChahgesTry++;
                if (_countSqlDataBaseChahgesTry > 4)
                {
                    _isFirstTimeCompact = false;
                }

                if (_isFirstTimeCompact == false)
                    return;
                var result = new List<string>();

                #region "Fingerprint "

                // CardNum must exist and hold a copy of CardNumber before CardNumber is dropped
                // further down, or the old card values would be lost.
                result = this.Database.SqlQuery<string>(
                            "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                                "WHERE TABLE_NAME = 'FingerPrint' AND\r\n" +
                                "COLUMN_NAME = 'CardNum'").ToList();
                if (result.Count.Equals(0))
                {
                    this.Database.ExecuteSqlCommand("ALTER TABLE FingerPrint ADD CardNum nvarchar(1000) null");
                }
                try
                {
                    this.Database.ExecuteSqlCommand("UPDATE FingerPrint SET CardNum = CAST(CardNumber as nvarchar(1000))");
                }
                catch (Exception)
                {

                }



                try
                {
                    // Dropping this constraint first keeps it from blocking the later work on
                    // PersonClockAssign and Person. If the constraint is absent, the error is
                    // ignored.
                    Database.ExecuteSqlCommand("alter table PersonClockAssign drop FK_PersonClockAssign_Person");
                }
                catch (Exception)
                {}


                // count(0) always returns exactly one row, so a value of 0 means the column is
                // absent.
                var lstCardNumberCloumn = Database.SqlQuery<int>(
                "Select count(0) from Information_Schema.Columns where Table_Name = 'Fingerprint' and\r\n" +
                 "Column_Name = 'CardNumber'").ToList();
                try
                {

                    try
                    {
                        // SQL Server refuses to drop a column that an index still covers, so the
                        // index goes first. If the index is missing, the error is ignored.
                        this.Database.ExecuteSqlCommand(" DROP INDEX FingerPrint.IX_FK_FK23AFCB3E8C55D8AB");
                    }
                    catch (Exception)
                    {

                    }
                    if (lstCardNumberCloumn.Count > 0 && lstCardNumberCloumn[0] > 0)
                    {

                        this.Database.ExecuteSqlCommand("alter table FingerPrint drop column CardNumber");
                    }
                }
                catch
                {
                }

                // A missing Person column marks the older layout, where the link to a person lives
                // in Person_Perno.
                var lstPersonColumn = Database.SqlQuery<int>(
                   "Select count(0) from Information_Schema.Columns where Table_Name = 'Fingerprint' and\r\n" +
                    "Column_Name = 'Person'").ToList();
                if (lstPersonColumn.Count == 0 || lstPersonColumn[0] == 0)
                {
                    try
                    {
                        // Finds the name of the fingerprint table's foreign key that points at
                        // PK_Person, so it can be dropped by that name. The name is built into the
                        // SQL with string.Format.
                        result = this.Database.SqlQuery<string>(@"SELECT Constraint_Name FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS    
                                where Constraint_table_name = 'fingerprint' and Unique_Constraint_Name = 'PK_Person'").ToList();
                        if (result.Any() && result[0] != string.Empty)
                        {
                            Database.ExecuteSqlCommand(string.Format("Alter table Fingerprint drop constraint {0}", result[0]));

                            try
                            {
                                Database.ExecuteSqlCommand("alter table Fingerprint drop FK_Fingerprint_Person");
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                // The order matters: add Person, copy Person_Perno into it, drop
                                // the old column, then add the new foreign key. Dropping first
                                // would lose the links, and the new key needs the copied values in
                                // place.
                                this.Database.ExecuteSqlCommand("ALTER TABLE FingerPrint ADD Person BIGINT null");
                                this.Database.ExecuteSqlCommand("UPDATE FingerPrint SET Person = FingerPrint.Person_Perno ");
                                try
                                {
                                    this.Database.ExecuteSqlCommand("ALTER TABLE Person DROP CONSTRAINT FK_FK23AFCB3E8C55D8AB");
                                }
                                catch
                                {

                                }
                                this.Database.ExecuteSqlCommand("Alter table Fingerprint drop column Person_Perno");
                                this.Database.ExecuteSqlCommand("Alter table Fingerprint ADD CONSTRAINT FK_FingerPrint_Person_Person FOREIGN KEY(Person) REFERENCES Person(Perno)");
                            }
                            catch (Exception)
                            {
                            }
                        }
                        try
                        {
                            // Leftover constraints are dropped one by one, each in its own try, so
                            // a missing one does not stop the rest.
                            this.Database.ExecuteSqlCommand("ALTER TABLE Person DROP CONSTRAINT DF_FingerPrint_CardNumber");
                        }
                        catch
                        {

                        }
                        try
                        {
                            this.Database.ExecuteSqlCommand("ALTER TABLE FingerPrint\r\n" +
                            "DROP CONSTRAINT FK_FK23AFCB3E8C55D8AB");
                        }
                        catch
                        {

                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        this.Database.ExecuteSqlCommand(string.Format("Alter table Fingerprint drop constraint {0}", result[0]));
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        // This handles the case where Person already exists but Person_Perno still
                        // does. The values are copied across, then the old column and its
                        // constraint are removed before FK_FingerPrint_Person_Person is added.
                        var lstPersonPernoColumn = Database.SqlQuery<int>(
                        "Select count(0) from Information_Schema.Columns where Table_Name = 'Fingerprint' and\r\n" +
                         "Column_Name = 'Person_Perno'").ToList();
                        if (lstPersonPernoColumn.Count > 0 || lstPersonPernoColumn[0] > 0)
                        {
                            this.Database.ExecuteSqlCommand("UPDATE FingerPrint SET Person = FingerPrint.Person_Perno ");
                            try
                            {
                                this.Database.ExecuteSqlCommand("ALTER TABLE Person DROP CONSTRAINT FK_FK23AFCB3E8C55D8AB");
                            }
                            catch
                            {

                            }
                            try
                            {

                                this.Database.ExecuteSqlCommand("Alter table Fingerprint drop column Person_Perno");
                                this.Database.ExecuteSqlCommand("Alter table Fingerprint ADD CONSTRAINT FK_FingerPrint_Person_Person FOREIGN KEY(Person) REFERENCES Person(Perno)");
                            }
                            catch (Exception)
                            {
                            }
                        }

                    }
                    catch (Exception)
                    { }
                }
                
                #endregion

                try
                {
                    this.Database.ExecuteSqlCommand("ALTER TABLE FingerPrint ADD FingerPrintType");
                    this.Database.ExecuteSqlCommand("UPDATE FingerPrint SET FingerPrintType = FingerprintType");
                    this.Database.ExecuteSqlCommand("ALTER TABLE FingerPrint DROP COUMN FingerprintType");
                }
                catch (Exception)
                { }

                #region "Person "
                // Each probe returns the column name when it exists, so an empty list means the
                // column must be added.
                result = this.Database.SqlQuery<string>(
                         "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                             "WHERE TABLE_NAME = 'Person' AND\r\n" +
                             "COLUMN_NAME = 'CardNumber'").ToList();
                if (result.Count.Equals(0))
                {
                    this.Database.ExecuteSqlCommand("ALTER TABLE Person ADD CardNumber nvarchar(1000) null");
                }

                result = this.Database.SqlQuery<string>(
                     "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                         "WHERE TABLE_NAME = 'Person' AND\r\n" +
                         "COLUMN_NAME = 'SensorUserId'").ToList();

                if (result.Count.Equals(0))
                {
                    try
                    {
                        // A NOT NULL column can be added to a table that already has rows only
                        // because DEFAULT 0 fills those rows.
                        this.Database.ExecuteSqlCommand("ALTER TABLE Person ADD SensorUserId  BIGINT NOT NULL DEFAULT 0");
                    }
                    catch
                    {

                    }
                }

                #region "ManagerPassword "
                try
                {
                    var lstmanagerpasswordColumn = Database.SqlQuery<int>(
                    "Select count(0) from Information_Schema.Columns where Table_Name = 'Person' and\r\n" +
                     "Column_Name = 'ManagerPassword'").ToList();
                    if (lstmanagerpasswordColumn.Count == 0 || lstmanagerpasswordColumn[0] == 0)
                    {
                        this.Database.ExecuteSqlCommand("Alter table Person add ManagerPassword nvarchar(50) null");
                    }
                }
                catch (Exception)
                { }

                try
                {
                    // The probe is repeated once if it fails. If both attempts fail, result still
                    // holds the previous query's rows.
                    result = this.Database.SqlQuery<string>(
                         "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                             "WHERE TABLE_NAME = 'Person' AND\r\n" +
                             "COLUMN_NAME = 'GetIoImage'").ToList();
                }
                catch (Exception)
                {
                    try
                    {
                        result = this.Database.SqlQuery<string>(
                         "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                             "WHERE TABLE_NAME = 'Person' AND\r\n" +
                             "COLUMN_NAME = 'GetIoImage'").ToList();
                    }
                    catch (Exception)
                    { }
                }

                if (result.Count.Equals(0))
                {
                    // Add as nullable, set existing rows to 0, then tighten to NOT NULL. Adding
                    // NOT NULL with no default fails on a table that has rows. Manager and
                    // IsIoAllowed below use the same three steps.
                    Database.ExecuteSqlCommand("ALTER TABLE Person  ADD GetIoImage BIT");
                    Database.ExecuteSqlCommand("UPDATE Person SET GetIoImage=0 WHERE GetIoImage IS NULL");
                    Database.ExecuteSqlCommand("ALTER TABLE Person ALTER COLUMN GetIoImage BIT NOT NULL");
                }

                result = this.Database.SqlQuery<string>(
                        "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                            "WHERE TABLE_NAME = 'Person' AND\r\n" +
                            "COLUMN_NAME = 'Manager'").ToList();

                if (result.Count.Equals(0))
                {
                    Database.ExecuteSqlCommand("ALTER TABLE Person ADD Manager BIT  ");
                    Database.ExecuteSqlCommand("UPDATE Person SET Manager=0 WHERE Manager IS NULL");
                    Database.ExecuteSqlCommand("ALTER TABLE Person ALTER COLUMN Manager BIT NOT NULL");
                }
                #endregion
                result = this.Database.SqlQuery<string>(
                         "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                             "WHERE TABLE_NAME = 'Person' AND\r\n" +
                             "COLUMN_NAME = 'IsIoAllowed'").ToList();
                if (result.Count.Equals(0))
                {
                    Database.ExecuteSqlCommand("ALTER TABLE Person ADD IsIoAllowed BIT ");
                    Database.ExecuteSqlCommand("UPDATE Person SET IsIoAllowed=0 WHERE IsIoAllowed IS NULL");
                    Database.ExecuteSqlCommand("ALTER TABLE Person ALTER COLUMN IsIoAllowed BIT NOT NULL");
                }

                try
                {
                    var lstPersonIsIoColumn = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'Person' and\r\n" +
                       "Column_Name = 'IsIoAllowed'").ToList();
                    if (lstPersonIsIoColumn.Count == 0 || lstPersonIsIoColumn[0] == 0)
                    {
                        Database.ExecuteSqlCommand("Alter table Person add IsIoAllowed bit default 0 not null");
                    }
                }
                catch (Exception)
                { }

                try
                {
                    var lstPersonRelayColumn = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'Person' and\r\n" +
                       "Column_Name = 'IsRelayAllowed'").ToList();
                    if (lstPersonRelayColumn.Count == 0 || lstPersonRelayColumn[0] == 0)
                    {
                        // Adding with default 0 not null fills existing rows in a single
                        // statement, which SqlAdditionalDataBaseChanges later checks through its
                        // AllowsNull test.
                        Database.ExecuteSqlCommand("Alter table Person add IsRelayAllowed bit default 0 not null");
                    }
                }
                catch (Exception)
                { }

                result = this.Database.SqlQuery<string>(
                    "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                        "WHERE TABLE_NAME = 'Person' AND\r\n" +
                        "COLUMN_NAME = 'PersonelImage'").ToList();
                // A missing column is added as image. An existing varbinary column is converted to
                // image, so both paths end with the same type.
                if (result.Count.Equals(0))
                {
                    Database.ExecuteSqlCommand("ALTER TABLE Person ADD PersonelImage image ");
                }
                else
                {
                    result =
                        Database.SqlQuery<string>("Select Data_Type from Information_Schema.Columns where table_name = 'person' and column_name = 'personelImage'").ToList();
                    if (result.Any() && result.First().ToLower().Equals("varbinary"))
                    {
                        Database.ExecuteSqlCommand("alter table person alter column personelimage image");
                    }
                }
                #endregion
                #region "Section "

                // A missing table is created with an identity key and given the UnKnown row.
                // Person's section column and its Person_Section foreign key are added at the same
                // time.
                result = this.Database.SqlQuery<string>("SELECT table_name FROM information_schema.tables WHERE table_name = 'Section'").ToList();
                if (result.Count.Equals(0))
                {
                    this.Database.ExecuteSqlCommand(@"CREATE TABLE Section(
	                [SectionId] [int] IDENTITY(1,1) Primary Key,
	                [SectionName] [nvarchar](1000) NULL)");
                    // The {0} placeholder in SqlQuery and ExecuteSqlCommand becomes a SQL
                    // parameter, so the resource text is not spliced into the SQL.
                    var lstIntOne = this.Database.SqlQuery<int>(
                            "Select count(0) from Section where SectionName = {0}", MainResource.UnKnown)
                            .ToList();
                    if (lstIntOne.Count == 0 || lstIntOne[0] == 0)
                    {
                        this.Database.ExecuteSqlCommand("Insert into Section(SectionName) Values({0})",
                                                                      MainResource.UnKnown);
                    }

                    result = this.Database.SqlQuery<string>(
                    "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                        "WHERE TABLE_NAME = 'Person' AND\r\n" +
                        "COLUMN_NAME = 'Section_SectionId'").ToList();
                    if (result.Count.Equals(0))
                    {
                        this.Database.ExecuteSqlCommand("ALTER TABLE Person ADD Section_SectionId int null");

                    }
                    this.Database.ExecuteSqlCommand(@"ALTER TABLE Person
                    ADD CONSTRAINT Person_Section
                    FOREIGN KEY (Section_SectionId) REFERENCES Section(SectionId)");
                }
                else
                {
                    var lstIntOne = this.Database.SqlQuery<int>(
                           "Select count(0) from Section where SectionName = {0}", MainResource.UnKnown)
                           .ToList();
                    if (lstIntOne.Count == 0 || lstIntOne[0] == 0)
                    {
                        this.Database.ExecuteSqlCommand("Insert into Section(SectionName) Values({0})",
                                                                      MainResource.UnKnown);
                    }

                }

                // Checked again outside the table-creation branch, because the Section table can
                // exist while Person still lacks the column.
                result = this.Database.SqlQuery<string>(
                    "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                        "WHERE TABLE_NAME = 'Person' AND\r\n" +
                        "COLUMN_NAME = 'Section_SectionId'").ToList();
                if (result.Count.Equals(0))
                {
                    this.Database.ExecuteSqlCommand("ALTER TABLE Person  ADD Section_SectionId int");

                }


                // Every person with no section, or with section 0, is pointed at the UnKnown
                // section. For example, if that row's SectionId is 1, those people get 1. The id
                // is an int read from the database and formatted into the SQL.
                var lstSectionId = this.Database.SqlQuery<int>(
                                    "Select SectionId from Section where SectionName = {0}", MainResource.UnKnown
                                    ).ToList();
                if (lstSectionId.Any())
                {
                    this.Database.ExecuteSqlCommand(string.Format("Update Person Set Section_SectionId = {0} where Section_SectionId is null or Section_SectionId = 0", lstSectionId.First()));

                }
                #endregion

                #region "tblUserAccount "
                try
                {
                    // Widens IEPwd and gives it an empty-string default. When the default already
                    // exists, the second statement throws and the catch ends this step.
                    this.Database.ExecuteSqlCommand("ALTER TABLE tblUserAccount ALTER COLUMN IEPwd NCHAR(50) ");
                    this.Database.ExecuteSqlCommand("ALTER TABLE tblUserAccount ADD  CONSTRAINT DF_tblUserAccount_IEPwd  DEFAULT ('') FOR [IEPwd]");
                }
                catch (Exception)
                { }
                #endregion

                result = this.Database.SqlQuery<string>(
                    "SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS\r\n" +
                       "WHERE TABLE_NAME = 'ClockSetting' AND\r\n" +
                       "COLUMN_NAME = 'ClockType'").ToList();
                // ClockType uses the same add-nullable, fill-zero, then NOT NULL sequence as the
                // Person bit columns.
                if (result.Count.Equals(0))
                {
                    this.Database.ExecuteSqlCommand("ALTER TABLE ClockSetting  ADD ClockType int");
                    this.Database.ExecuteSqlCommand("UPDATE ClockSetting SET ClockType=0 WHERE ClockType IS NULL");
                    this.Database.ExecuteSqlCommand("ALTER TABLE ClockSetting ALTER COLUMN ClockType int NOT NULL");
                }

                try
                {

                    var lstMoveEmImagesColumn = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'ClockSetting' and\r\n" +
                       "Column_Name = 'MoveEmployeeImage'").ToList();
                    if (lstMoveEmImagesColumn.Count == 0 || lstMoveEmImagesColumn[0] == 0)
                    {
                        Database.ExecuteSqlCommand("Alter table ClockSetting add MoveEmployeeImage bit default 0 not null");
                    }
                }
                catch (Exception)
                { }
                try
                {

                    var lstMoveFingerImagesColumn = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'ClockSetting' and\r\n" +
                       "Column_Name = 'MoveFingerprintImage'").ToList();
                    if (lstMoveFingerImagesColumn.Count == 0 || lstMoveFingerImagesColumn[0] == 0)
                    {
                        Database.ExecuteSqlCommand("Alter table ClockSetting add MoveFingerprintImage bit default 0 not null");
                    }
                }
                catch (Exception)
                { }
                try
                {

                    var lstExportTypeColumn = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'ClockSetting' and\r\n" +
                       "Column_Name = 'ExportType'").ToList();
                    if (lstExportTypeColumn.Count == 0 || lstExportTypeColumn[0] == 0)
                    {
                        // ExportType stays nullable with default 0. The update below sets existing
                        // nulls to 0, and UpdateClockSettingExprotType repeats that through EF.
                        Database.ExecuteSqlCommand("Alter table ClockSetting add ExportType int default 0 null");
                    }
                }
                catch (Exception)
                { }
                try
                {
                    Database.ExecuteSqlCommand("UPDATE ClockSetting SET ExportType = 0 WHERE ExportType IS NULL");
                }
                catch (Exception)
                {}

                try
                {

                    var lstUsersAndTemplatesAfterConnecting = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'ClockSetting' and\r\n" +
                       "Column_Name = 'DonotLoadUsersAndTemplatesAfterConnecting'").ToList();
                    if (lstUsersAndTemplatesAfterConnecting.Count == 0 || lstUsersAndTemplatesAfterConnecting[0] == 0)
                    {
                        // Added as a nullable bit and then set to 0 where it is null, so existing
                        // clocks start with the flag off.
                        Database.ExecuteSqlCommand("Alter table ClockSetting add DonotLoadUsersAndTemplatesAfterConnecting bit");
                    }
                }
                catch (Exception)
                { }
                try
                {
                    Database.ExecuteSqlCommand("UPDATE ClockSetting SET DonotLoadUsersAndTemplatesAfterConnecting = 0  WHERE DonotLoadUsersAndTemplatesAfterConnecting IS NULL");
                }
                catch (Exception)
                {}
                #region "PersonClockAssign "
                // If Clock is missing, the join table still has the older Clocks_ID and
                // Persons_Perno columns.
                var lstClockColumn = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'PersonClockAssign' and\r\n" +
                       "Column_Name = 'Clock'").ToList();
                if (lstClockColumn.Count == 0 || lstClockColumn[0] == 0)
                {
                    try
                    {
                        result = this.Database.SqlQuery<string>(@"SELECT Constraint_Name FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS    
                            where Constraint_table_name = 'PersonClockAssign'").ToList();
                        // Every foreign key on the table is dropped first, so the old columns can
                        // be removed and new keys added.
                        foreach (var s in result)
                        {
                            Database.ExecuteSqlCommand(string.Format("Alter table PersonClockAssign drop constraint {0}", s));
                        }


                        // Each new column is filled from its old counterpart before the old
                        // columns are dropped, so every assignment keeps its clock and person.
                        this.Database.ExecuteSqlCommand("Alter table PersonClockAssign add Clock int null");
                        this.Database.ExecuteSqlCommand("Update PersonClockAssign set Clock = Clocks_ID");
                        this.Database.ExecuteSqlCommand("Alter table PersonClockAssign add Perno bigint null");
                        this.Database.ExecuteSqlCommand("Update PersonClockAssign set Perno = Persons_Perno");
                        try
                        {

                            this.Database.ExecuteSqlCommand("ALTER TABLE PersonClockAssign DROP COLUMN Clocks_ID");
                            this.Database.ExecuteSqlCommand("ALTER TABLE PersonClockAssign DROP COLUMN Persons_Perno");
                        }
                        catch (Exception)
                        { }
                        try
                        {
                            // Primary key columns must be NOT NULL, so these changes have to
                            // succeed before PK_PersonClockAssign below can be added.
                            this.Database.ExecuteSqlCommand("ALTER TABLE [PersonClockAssign] ALTER COLUMN [Perno] BIGINT NOT NULL");
                            this.Database.ExecuteSqlCommand("ALTER TABLE [PersonClockAssign] ALTER COLUMN [Clock] INT NOT NULL");
                        }
                        catch (Exception)
                        { }

                    }
                    catch
                    {

                    }


                    // Each key and constraint is added in its own try, so one that already exists
                    // does not stop the others.
                    try
                    {
                        this.Database.ExecuteSqlCommand("ALTER TABLE PersonClockAssign ADD  CONSTRAINT FK9B8998AB1951C219 FOREIGN KEY(Clock)\r\n" +
                           "REFERENCES ClockSetting (ID)");
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        this.Database.ExecuteSqlCommand("ALTER TABLE PersonClockAssign ADD  CONSTRAINT FK9B8998AB8EA0D8AB FOREIGN KEY(Perno)\r\n" +
                            "REFERENCES Person (Perno)");
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        this.Database.ExecuteSqlCommand("ALTER TABLE PersonClockAssign ADD  CONSTRAINT FK_dbo.PersonClockAssign_dbo.Person_Perno FOREIGN KEY(Perno)\r\n" +
                            "REFERENCES Person (Perno)");
                    }
                    catch (Exception)
                    { }
                    try
                    {
                        this.Database.ExecuteSqlCommand("ALTER TABLE PersonClockAssign\r\n" +
                        "ADD CONSTRAINT PK_PersonClockAssign PRIMARY KEY (Clock, Perno)");
                    }
                    catch (Exception)
                    { }


                }

                // count(0) always yields one row, so indexing [0] is sound. A positive count means
                // Clocks_ID is still present.
                var lstClockId = Database.SqlQuery<int>(
                      "Select count(0) from Information_Schema.Columns where Table_Name = 'PersonClockAssign' and\r\n" +
                       "Column_Name = 'Clocks_ID'").ToList();
                if (lstClockId[0] > 0)
                {
                    result = this.Database.SqlQuery<string>(@"SELECT Constraint_Name FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE
    where table_name = 'personclockassign'").ToList();
                    if (result.Any() && result[0] != string.Empty)
                    {
                        try
                        {
                            // Drops the first key constraint, then drops and recreates the table
                            // with Clock and Perno only. The recreated table starts empty, so the
                            // existing assignments are not carried over.
                            Database.ExecuteSqlCommand(string.Format("Alter table PersonClockAssign drop constraint {0}", result[0]));
                            Database.ExecuteSqlCommand("drop table personClockAssign");
                            Database.ExecuteSqlCommand(@"CREATE TABLE PersonClockAssign([Clock] [int] NOT NULL,[Perno] [bigint] NOT NULL)");
                        }
                        catch
                        { }
                    }
                    try
                    {
                        Database.ExecuteSqlCommand("Alter table PersonClockAssign drop column Clocks_id");
                        Database.ExecuteSqlCommand("Alter table PersonClockAssign drop column Persons_Perno");

                    }
                    catch
                    { }

                }
                #endregion

                // Seeds one admin account and a matching user group with fixed literal values,
                // only when tblUserAccount has no rows.
                var lstUserAccountCount = Database.SqlQuery<int>(
                           @"select count(0) from tblUserAccount").ToList();
                if (!lstUserAccountCount.Any() || lstUserAccountCount[0] == 0)
                {
                    Database.ExecuteSqlCommand(@"insert into tblUserAccount (UserGroupCode,UserName,Password,IfEntryToSystem,Status,IEPwd,ActiveTalar,SendToTalar,Name,PersonCode,Jensiat,RollCallPermission,IsOnline,HostName,UserPermission) 
values (1,'admin','2*99',0,0,123,0,0,'sysAdmin',0,0,0,0,'','98 105 98 102 105 104 105 103 100 105 97 103 97 99 100 100 102 101 99 101 ')");
                    Database.ExecuteSqlCommand(@"insert into tblusergroup (usergroupcode,usergroupname,shobecode,grouppermission) 
values(1,'admin',1,'98 105 98 102 105 104 105 103 100 105 97 103 97 99 100 100 102 101 99 101 ')");
                }

                // Reached only when every step above succeeded, so later contexts skip the whole
                // method.
                _isFirstTimeCompact = false;
            }
            catch (Exception)
            {
                // Retries the whole method. The per-instance count ends the recursion on the fifth
                // call.
                SqlDataBaseChahges();
            }
        }
        /// <summary>
        /// Inserts the same admin account and group as SqlDataBaseChahges, but only when
        /// tblUserAccount is empty, so it is harmless to call on every start. Errors are swallowed.
        /// </summary>
        public void AddOneAdmin()
        {
            try
            {
                var lstUserAccountCount = Database.SqlQuery<int>(
                         @"select count(0) from tblUserAccount").ToList();
                if (!lstUserAccountCount.Any() || lstUserAccountCount[0] == 0)
                {
                    Database.ExecuteSqlCommand(@"insert into tblUserAccount (UserGroupCode,UserName,Password,IfEntryToSystem,Status,IEPwd,ActiveTalar,SendToTalar,Name,PersonCode,Jensiat,RollCallPermission,IsOnline,HostName,UserPermission) 
                     values (1,'admin','2*99',0,0,123,0,0,'sysAdmin',0,0,0,0,'','98 105 98 102 105 104 105 103 100 105 97 103 97 99 100 100 102 101 99 101 ')");
                    Database.ExecuteSqlCommand(@"insert into tblusergroup (usergroupcode,usergroupname,shobecode,grouppermission) 
                    values(1,'admin',1,'98 105 98 102 105 104 105 103 100 105 97 103 97 99 100 100 102 101 99 101 ')");
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Adds the UnKnown section only when Section holds no rows at all. The second count is a
        /// further guard against a duplicate name. If the table is missing, the query throws and
        /// the catch ignores it.
        /// </summary>
        public void AddOneSection()
        {
            try
            {
                var lstIntOne = this.Database.SqlQuery<int>("select count(0) from Section").ToList();
                if (!lstIntOne.Any() || lstIntOne[0] == 0)
                {
                    var lstIntTwo = this.Database.SqlQuery<int>(
                        "Select count(0) from Section where SectionName = {0}", MainResource.UnKnown)
                        .ToList();
                    if (lstIntTwo.Count == 0 || lstIntTwo[0] == 0)
                    {
                        this.Database.ExecuteSqlCommand("Insert into Section(SectionName) Values({0})",
                                                                      MainResource.UnKnown);
                    }
                }
            }
            catch (Exception)
            { }
        }
    }
}
