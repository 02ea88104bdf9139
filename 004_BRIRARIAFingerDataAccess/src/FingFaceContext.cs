/*
 * Entity Framework context over finger, face and palm print tables, plus clock devices, people,
 * sections, users and user groups. The two-argument constructor stores the connection string and
 * provider name in static fields, picks the global connection factory by provider, and creates the
 * database if it is missing. The parameterless constructor reuses those static values, so a
 * two-argument instance must be built first. Other methods run raw SQL on the same database:
 * reading the client host name, backing it up, and listing sessions from sp_who.
 */
using System.Collections.Generic;
namespace BRIRARIA.FingerDataAccess
{
    using BRIRARIA.FingerDataAccess.Models;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Data.SqlClient;
    using System.Linq;

    public class FingFaceContext : DbContext
    {
        /// <summary>
        /// Static, so every later parameterless instance connects with the values last passed to
        /// the two-argument constructor.
        /// </summary>
        private static string _connectionString;
        private static string _provider;

        public DbSet<Models.ClockDevice> ClockDevices { get; set; }
        public DbSet<FacePrint> FacePrints { get; set; }
        public DbSet<FingerPrint> FingerPrints { get; set; }
        public DbSet<FacePrintData> FacePrintDatas { get; set; }
        public DbSet<Models.Person> Persons { get; set; }
        public DbSet<PalmPrint> PalmPrints { get; set; }
        public DbSet<Section> Sections { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<UserGroup> UserGroup { get; set; }

        private int countSqlDataBaseChahgesTry = 0;

        public FingFaceContext()
            : base(_connectionString)
        {
            // Reads the static provider; if no two-argument constructor has run yet, _provider is
            // null and this throws NullReferenceException.
            if (_provider.Equals("System.Data.SqlServerCe.4.0"))
                Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlCeConnectionFactory(_provider);
            else
                Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlConnectionFactory(_connectionString);
        }

        public FingFaceContext(string connectionString, string provideType)
            : base(connectionString)
        {
            _connectionString = connectionString;
            _provider = provideType;

            // Database.DefaultConnectionFactory is static, so this choice applies to every context
            // in the process, not just this one. Only the exact SQL Server Compact 4.0 invariant
            // name selects the Compact factory; any other string falls back to SQL Server.
            if (_provider.Equals("System.Data.SqlServerCe.4.0"))
                Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlCeConnectionFactory(_provider);
            else
                Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlConnectionFactory(_connectionString);

            if (Database.Exists(_connectionString))
            {
                if (_provider.Equals("System.Data.SqlServerCe.4.0"))
                {
                    Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlCeConnectionFactory(_provider);
                }
                else
                {
                    // Other providers get the SQL Server factory when the database already
                    // exists.
                    Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlConnectionFactory(_connectionString);
                }
            }
            else
            {
                // Builds the database and its tables from the DbSet model when the connection
                // points to one that does not exist yet.
                Database.CreateIfNotExists();
            }
        }

        private static bool _isFirstTimeCompact = true;
        private static bool _isFirstTimeServer = true;

        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)
        {
        }

        public string GetHostName()
        {
            // HOST_NAME() gives the client workstation name as the server sees it; an empty result
            // set yields an empty string.
            var iQuery = base.Database.SqlQuery<string>("select HOST_NAME() as HostName").ToList();
            if (iQuery.Count != 0)
                return iQuery[0];
            return string.Empty;
        }

        public void BackUpDataBase(string backUpAddress, string dataBaseName, string dataBaseProvider)
        {
            var parameters = new object[]
                                 {
                                     new SqlParameter {ParameterName = "@address", Value = backUpAddress},
                                     new SqlParameter {ParameterName = "@dbName", Value = dataBaseName}
                                 };
            // Only the exact string "SQL2014" chooses the variant that formats the backup media
            // and names it; any other value runs the plain BACKUP.
            if (dataBaseProvider == "SQL2014")
            {
                // DoNotEnsureTransaction is needed because SQL Server rejects BACKUP inside a
                // transaction.
                base.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction,
                                                "BACKUP DATABASE @dbName TO DISK = @address WITH FORMAT, MEDIANAME = 'Z_SQLServerBackups'",
                                                parameters);
            }
            else
            {
                base.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction,
                                                @"BACKUP DATABASE @dbName TO DISK = @address", parameters);
            }
        }

        public IEnumerable<who_Result> Who(string loginName)
        {
            var listresult = new List<who_Result>();
            // A separate SqlConnection built from the context's connection string, opened and
            // disposed here apart from the context's own connection.
            var connection = new SqlConnection(Database.Connection.ConnectionString);
            var parameter = new SqlParameter { ParameterName = "@loginame", Value = loginName };

            var cmdAddMembersToRole =
                       new SqlCommand
                       {
                           Connection = connection,
                           CommandText = "sp_who",
                           CommandType = CommandType.StoredProcedure
                       };

            var sqlparam = new SqlDataAdapter { SelectCommand = cmdAddMembersToRole };
            var dTable = new DataTable();

            try
            {
                connection.Open();
                cmdAddMembersToRole.ExecuteNonQuery();
                // Fill runs the select command again on the already-open connection and loads its
                // rows into dTable.
                sqlparam.Fill(dTable);


                listresult.AddRange(from DataRow row in dTable.Rows
                                    select new who_Result
                                    {
                                        // Columns are read by position, so the mapping depends on
                                        // sp_who returning spid, ecid, status, loginame, hostname,
                                        // blk, dbname, cmd and request_id in that order; int.Parse
                                        // throws if a numeric cell does not parse.
                                        Spid = int.Parse(row.ItemArray.GetValue(0).ToString()),
                                        Ecid = int.Parse(row.ItemArray.GetValue(1).ToString()),
                                        Status = row.ItemArray.GetValue(2).ToString(),
                                        Loginame = row.ItemArray.GetValue(3).ToString(),
                                        HostName = row.ItemArray.GetValue(4).ToString(),
                                        Blk = row.ItemArray.GetValue(5).ToString(),
                                        DbName = row.ItemArray.GetValue(6) == null ? string.Empty : row.ItemArray.GetValue(6).ToString(),
                                        Cmd = row.ItemArray.GetValue(7).ToString(),
                                        Request_id = int.Parse(row.ItemArray.GetValue(8).ToString())
                                    });
            }
            catch
            {
                // ignored
            }
            finally
            {
                sqlparam.Dispose();
                cmdAddMembersToRole.Dispose();
                connection.Dispose();
            }

            // Any exception from opening, executing or mapping is swallowed, so the caller gets
            // whatever the list holds at that point, empty when the failure came before mapping.
            return listresult;
        }

    }
}
