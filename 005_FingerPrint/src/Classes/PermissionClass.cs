/*
 * Migrates an older table-based permission scheme into per-row encrypted 64-bit masks, and tests
 * single bits of the current user's mask. UpdateDatabaseForEntityFramework handles SQL Compact by
 * running a resource script and stopping there. On SQL Server it adds columns, reads the old
 * junction tables into the shared dictionary, and calls GetPermissionString to turn each id's code
 * list into an encrypted mask. It then writes those masks to groups and then users, grants every
 * bit to the admin user and group, drops the old tables and triggers, and creates two procedures.
 * The static connection, command and dictionary carry state between these steps, so the dictionary
 * must be filled before GetPermissionString runs. IsValidUser checks one permission bit against
 * the logged-in user's mask.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using FingerPrint.UserAndPermission.Utility;
using FingerPrint.UserAndPermission.Variables;

#endregion

namespace FingerPrint.Classes
{
    /// <summary>
    /// Static holder whose fields act as scratch state for one migration run, so two overlapping
    /// calls of UpdateDatabaseForEntityFramework would share and overwrite the same connection,
    /// command and dictionary.
    /// </summary>
    static internal class PermissionClass
    {
        /// <summary>
        /// Created and opened inside UpdateDatabaseForEntityFramework and closed at its end or on
        /// an early return after the probe query.
        /// </summary>
        private static SqlConnection _sqlConnection;
        /// <summary>
        /// One command object is reused for every statement, with its CommandText and Parameters
        /// replaced between uses.
        /// </summary>
        private static SqlCommand _sqlCommand;
        /// <summary>
        /// Maps a group or account id to the codes collected for it; rebuilt once for groups and
        /// once for users, and read by GetPermissionString.
        /// </summary>
        private static Dictionary<int, PermissionObjet> _permissionDictionary;
        /// <summary>
        /// Holds the four legacy tables under the names JuncGroups, JuncUsers, Groups and Users for
        /// the rest of the migration.
        /// </summary>
        private static DataSet _tempDataSet;
        private static SqlDataAdapter _tempDataAdapter;

        /// <summary>
        /// Turns each dictionary entry's code list into one 64-bit mask and stores it encrypted in
        /// PermissionString; returns false if anything throws, leaving entries already processed
        /// updated and later ones untouched.
        /// </summary>
        private static bool GetPermissionString()
        {
            try
            {
                // Only a starting value; it is reset for each entry below.
                ulong tempUlongForConvert = 0;
                foreach (var category in _permissionDictionary.Values)
                {
                    // Reset per entry so bits from one group or user never leak into the next.
                    tempUlongForConvert = 0;
                    // Each recognised code sets one fixed bit, and codes not listed in the switch
                    // add nothing. Repeated codes set the same bit again, so duplicates are
                    // harmless. For example, a list {3, 1} gives 2^63 + 2^7 = 9223372036854775936,
                    // and {50, 8} gives 32768 + 64 = 32832.
                    foreach (var tempPermission in category.PermissionList)
                    {
                        switch (tempPermission)
                        {
                            // The bits fall in groups: 63 down to 58, 47 down to 43, 31 down to
                            // 27, 15 down to 13, and 7 and 6. Math.Pow returns a power of two as
                            // an exact double, so the cast to ulong gives the single bit.
                            case 3:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 63)));
                                break;
                            case 311:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 62)));
                                break;
                            case 4:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 61)));
                                break;
                            case 5:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 60)));
                                break;
                            case 6:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 59)));
                                break;
                            case 7:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 58)));
                                break;
                            
                            case 24:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 47)));
                                break;
                            case 25:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 46)));
                                break;
                            case 26:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 45)));
                                break;
                            case 27:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 44)));
                                break;
                            case 40:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 43)));
                                break;
                            case 29:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 31)));
                                break;
                            case 30:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 30)));
                                break;
                            case 31:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 29)));
                                break;
                            case 32:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 28)));
                                break;
                            case 53:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 27)));
                                break;
                            case 50:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 15)));
                                break;
                            case 51:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 14)));
                                break;
                            case 52:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 13)));
                                break;
                            case 1:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 7)));
                                break;
                            case 8:
                                tempUlongForConvert |= (ulong) ((Math.Pow(2, 6)));
                                break;
                        }
                    }
                    // The mask is stored as its decimal text, encrypted with the entity's own Id
                    // as the second argument; the admin grants further down use the same
                    // value-plus-id pairing.
                    category.PermissionString = CL_Tools.Encrypt(tempUlongForConvert.ToString(), category.Id.ToString());
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// One-shot schema and data migration; the probe on tblMethodCode decides whether the
        /// permission migration runs at all.
        /// </summary>
        public static void UpdateDatabaseForEntityFramework()
        {
            #region UpdateEntity
            // SQL Compact takes a separate path: it runs the resource script and returns without
            // touching the SQL Server steps below.
            if (FingerPrint.Properties.Settings.Default.DBMSType == "SQLCompact")
            {
                var db = ConnectionClass.CreateDataModel();
                try
                {
                    // The script is split on '#' into single statements, and each one runs in its
                    // own try, so a statement that fails (for example because its change is
                    // already present) does not stop the ones after it.
                    var temp = MainResource.UpdateCompactCommand.Split('#');
                    foreach (var item in temp)
                    {
                        try
                        {
                            db.Database.ExecuteSqlCommand(item);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch
                {
                }
                db.Dispose();
                return;
            }

            // These run before the raw SQL steps below, so their work is done even when the probe
            // later ends the method early.
            Program.UpdateDatabase();
            Program.UpdateDatabaseForEntityFramework();
            #endregion

            // A connection string that fails to open ends the method quietly at this point, after
            // the two Program updates have already run.
            _sqlConnection = new SqlConnection(ConnectionClass.SqlConnectionPublicForView.ConnectionString);
            if (_sqlConnection.State == ConnectionState.Closed)
            {
                try
                {
                    _sqlConnection.Open();
                }
                catch
                {
                    return;
                }
            }
            try
            {
                // Failure here is swallowed, so the step is harmless when Template2 already
                // exists.
                _sqlCommand = new SqlCommand(
                    "alter table FingerPrint add Template2 varbinary(8000) ;",
                    _sqlConnection);
                _sqlCommand.ExecuteNonQuery();
            }
            catch
            {
            }
            // Used only as an existence probe. If tblMethodCode is missing the query throws, and
            // the method cleans up and returns. Because the table is dropped further down, the
            // migration below runs only on a database that still has the old tables.
            _sqlCommand = new SqlCommand("select * from tblMethodCode", _sqlConnection);
            try
            {
                _sqlCommand.ExecuteNonQuery();
            }
            catch
            {
                _sqlConnection.Close();
                _sqlConnection.Dispose();
                _sqlCommand.Dispose();
                return;
            }
            // فیلد سطح دسترسی
            _sqlCommand.CommandText =
                @"if not exists (SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
                                                        WHERE TABLE_NAME = 'tblUserAccount' AND COLUMN_NAME = 'UserPermission')
                                                        ALTER TABLE [dbo].[tblUserAccount] ADD UserPermission nvarchar(100) DEFAULT '' NOT NULL";
            _sqlCommand.ExecuteNonQuery();

            // Both permission columns default to '' and are non-null, so groups or users without
            // junction rows keep an empty string.
            _sqlCommand.CommandText =
                @"if not exists (SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                                                        WHERE TABLE_NAME = 'tblUserGroup' AND COLUMN_NAME = 'GroupPermission')
                                                        ALTER TABLE [dbo].[tblUserGroup] ADD GroupPermission nvarchar(100) DEFAULT '' NOT NULL";
            _sqlCommand.ExecuteNonQuery();
            // All four tables are loaded before any update or drop, so the later steps work on a
            // snapshot of the old data.
            _tempDataSet = new DataSet();
            _tempDataAdapter = new SqlDataAdapter("select * from [dbo].[tblJuncGroup]", _sqlConnection);
            _tempDataAdapter.Fill(_tempDataSet, "JuncGroups");
            _tempDataAdapter.Dispose();
            _tempDataAdapter = new SqlDataAdapter("select * from [dbo].[tblJuncAccount]", _sqlConnection);
            _tempDataAdapter.Fill(_tempDataSet, "JuncUsers");
            _tempDataAdapter.Dispose();
            _tempDataAdapter = new SqlDataAdapter("select * from [dbo].[tblUserGroup]", _sqlConnection);
            _tempDataAdapter.Fill(_tempDataSet, "Groups");
            _tempDataAdapter.Dispose();
            _tempDataAdapter = new SqlDataAdapter("select * from [dbo].[tblUserAccount]", _sqlConnection);
            _tempDataAdapter.Fill(_tempDataSet, "Users");

            // JuncGroups rows are read by position: column 0 is the group id key and column 1 is
            // one permission code; the casts assume both are int.
            _permissionDictionary = new Dictionary<int, PermissionObjet>();
            for (int i = 0; i < _tempDataSet.Tables["JuncGroups"].Rows.Count; i++)
            {
                var tempInt = (int) _tempDataSet.Tables["JuncGroups"].Rows[i][0];
                if (_permissionDictionary.ContainsKey(tempInt))
                {
                    _permissionDictionary[tempInt].PermissionList.Add((int) _tempDataSet.Tables["JuncGroups"].Rows[i][1]);
                }
                else
                {
                    var permission = new PermissionObjet();
                    permission.Id = tempInt;
                    permission.PermissionList.Add((int) _tempDataSet.Tables["JuncGroups"].Rows[i][1]);
                    _permissionDictionary.Add(tempInt, permission);
                }
            }
            // On failure only a message box is shown and the loop below still writes whatever
            // PermissionString each entry holds.
            if (!GetPermissionString())
                new BRIRARIAMessageBoxOk {Text = "can not update groups"}.Show();

            // Only groups whose id has at least one junction row are updated; the rest keep the
            // column default.
            for (int i = 0; i < _tempDataSet.Tables["Groups"].Rows.Count; i++)
            {
                if (_permissionDictionary.ContainsKey((int) _tempDataSet.Tables["Groups"].Rows[i][0]))
                {
                    _sqlCommand.CommandText =
                        "UPDATE [dbo].[tblUserGroup] SET GroupPermission=@permission WHERE UserGroupId = @id ";
                    // Clearing is needed because the same command is reused; otherwise a second
                    // @permission and @id would be added next to the first ones.
                    _sqlCommand.Parameters.Clear();
                    _sqlCommand.Parameters.AddWithValue("@permission",
                                      _permissionDictionary[(int) _tempDataSet.Tables["Groups"].Rows[i][0]]
                                          .PermissionString);
                    _sqlCommand.Parameters.AddWithValue("@id",
                                      _permissionDictionary[(int) _tempDataSet.Tables["Groups"].Rows[i][0]].Id
                                          .ToString());
                    _sqlCommand.ExecuteNonQuery();
                }
            }
            // A new dictionary replaces the group one, so the following GetPermissionString call
            // encrypts only user masks.
            _permissionDictionary = new Dictionary<int, PermissionObjet>();
            for (int i = 0; i < _tempDataSet.Tables["JuncUsers"].Rows.Count; i++)
            {
                // Here the account id comes from column 1 and the code from column 2, a different
                // layout from JuncGroups.
                var tempInt = (int) _tempDataSet.Tables["JuncUsers"].Rows[i][1];
                if (_permissionDictionary.ContainsKey(tempInt))
                {
                    _permissionDictionary[tempInt].PermissionList.Add((int) _tempDataSet.Tables["JuncUsers"].Rows[i][2]);
                }
                else
                {
                    var permission = new PermissionObjet();
                    permission.Id = tempInt;
                    permission.PermissionList.Add((int) _tempDataSet.Tables["JuncUsers"].Rows[i][2]);
                    _permissionDictionary.Add(tempInt, permission);
                }
            }
            if (!GetPermissionString())
                new BRIRARIAMessageBoxOk {Text = "can not update users"}.Show();

            // Users are matched by column 0 of tblUserAccount and the id parameter is that same
            // cell as text.
            for (int i = 0; i < _tempDataSet.Tables["Users"].Rows.Count; i++)
            {
                if (_permissionDictionary.ContainsKey((int) _tempDataSet.Tables["Users"].Rows[i][0]))
                {
                    _sqlCommand.CommandText =
                        "UPDATE [dbo].[tblUserAccount] SET UserPermission=@permission WHERE UserAccountId = @id ";
                    _sqlCommand.Parameters.Clear();
                    _sqlCommand.Parameters.AddWithValue("@permission",
                                      _permissionDictionary[(int) _tempDataSet.Tables["Users"].Rows[i][0]].
                                          PermissionString);
                    _sqlCommand.Parameters.AddWithValue("@id",
                                      _tempDataSet.Tables["Users"].Rows[i][0].ToString());
                    _sqlCommand.ExecuteNonQuery();
                }
            }
            // Leaves the command without parameters for the plain DROP and CREATE statements that
            // follow.
            _sqlCommand.Parameters.Clear();
            #region update permission
            var db = ConnectionClass.CreateDataModel();

            // The name match is case-insensitive through ToLower, and only the first match is
            // changed.
            var admin = db.TblUserAccounts.FirstOrDefault(item => item.UserName.ToLower() == "admin");
            if (admin != null)
            {
                // This text is the largest ulong value, all 64 bits set, so once decrypted any
                // nonzero permission tested by IsValidUser matches.
                var tempulong = "18446744073709551615";
                var tempUserAccountId = admin.UserAccountId;
                var tempString = CL_Tools.Encrypt(tempulong, tempUserAccountId.ToString());
                admin.UserPermission = tempString;
            }
            // The group is matched against either of two names, again case-insensitively, and is
            // keyed by its own group id.
            var adminGroup = db.TblUserGroups.FirstOrDefault(item => item.UserGroupName.ToLower() == "مدیر" || item.UserGroupName.ToLower() == "admin");
            if (adminGroup != null)
            {
                var tempulong = "18446744073709551615";
                var tempUserAccountId = adminGroup.UserGroupId;
                var tempString = CL_Tools.Encrypt(tempulong, tempUserAccountId.ToString());
                adminGroup.GroupPermission = tempString;
            }

            // Clears every stored host name and online flag so no account still appears logged in
            // after the migration.
            foreach (var item in db.TblUserAccounts.Where(q => q.HostName != "" || q.IsOnline == true))
            {
                item.HostName = string.Empty;
                item.IsOnline = false;
            }
            // The two admin grants and the online resets are saved together in one call.
            db.SaveChanges();
            db.Dispose();
            #endregion

            #region remove JuncAccount && JuncGroup
            // Unlike the column changes, these drops have no catch, so any that fails ends the
            // method with an exception.
            _sqlCommand.CommandText = @"DROP TABLE [DBO].[tblMethodCode]";
            _sqlCommand.ExecuteNonQuery();

            _sqlCommand.CommandText = @"DROP TABLE [dbo].[tblCity]";
            _sqlCommand.ExecuteNonQuery();

            _sqlCommand.CommandText = @"DROP TABLE [dbo].[tblJuncAccount]";
            _sqlCommand.ExecuteNonQuery();

            _sqlCommand.CommandText = @"DROP TABLE [dbo].[tblJuncGroup]";
            _sqlCommand.ExecuteNonQuery();

            _sqlCommand.CommandText = @"DROP TABLE [dbo].[TmpUserMethodList]";
            _sqlCommand.ExecuteNonQuery();

            _sqlCommand.CommandText = @"DROP TRIGGER [dbo].[AddLogonPermissionForUser] ";
            _sqlCommand.ExecuteNonQuery();

            _sqlCommand.CommandText = @"DROP TRIGGER [dbo].[UpdateLogonPermissionForUser] ";
            _sqlCommand.ExecuteNonQuery();

             _sqlCommand.CommandText = @"DROP TRIGGER [dbo].[AddLogonPermissionForGroup] ";
            _sqlCommand.ExecuteNonQuery();

            // HOST_NAME() returns the workstation name that the calling client reported to SQL
            // Server.
            _sqlCommand.CommandText = @"CREATE PROCEDURE [dbo].[sp_GetHostName] 
                                                    as
                                                    select HOST_NAME() as HostName";
            _sqlCommand.ExecuteNonQuery();

            // Lists sessions from master.dbo.sysprocesses. 'ACTIVE' leaves out sessions awaiting a
            // command, a value starting with a digit is taken as one spid, any other value is
            // resolved as a login name with error 15007 when unknown, and null lists every spid
            // from 0 to 32767.
            _sqlCommand.CommandText = @"create procedure [dbo].[sp_who]  
                                                               @loginame sysname = NULL 
                                                        as
                                                        declare	 @spidlow	int,
            		                                             @spidhigh	int,
            		                                             @spid		int,
            		                                             @sid		varbinary(85)
            
                                                        select	 @spidlow	=     0
            		                                            ,@spidhigh	= 32767
            
            
                                                        if (	@loginame is not NULL
                                                           AND	upper(@loginame collate Latin1_General_CI_AS) = 'ACTIVE'
                                                           )
            	                                            begin
            
            	                                            select spid , ecid, status
                                                                      ,loginame=rtrim(loginame)
            	                                                  ,hostname ,blk=convert(char(5),blocked)
            	                                                  ,dbname = case
            		                                                when dbid = 0 then null
            		                                                when dbid <> 0 then db_name(dbid)
            					                                    end
            		                                              ,cmd		              
            	                                            from  master.dbo.sysprocesses
            	                                            where spid >= @spidlow and spid <= @spidhigh AND
            	                                                  upper(cmd) <> 'AWAITING COMMAND'
            
            	                                            return (0)
            	                                            end
            
                                                        if (@loginame is not NULL
                                                           AND	upper(@loginame collate Latin1_General_CI_AS) <> 'ACTIVE'
                                                           )
                                                        begin
            	                                            if (@loginame like '[0-9]%')	-- is a spid.
            	                                            begin
            		                                            select @spid = convert(int, @loginame)
            		                                            select spid, ecid, status,
            			                                               loginame=rtrim(loginame),
            			                                               hostname,blk = convert(char(5),blocked),
            			                                               dbname = case
            				                                            when dbid = 0 then null
            				                                            when dbid <> 0 then db_name(dbid)
            						                                    end
            			                                              ,cmd			              
            		                                            from  master.dbo.sysprocesses
            		                                            where spid = @spid
            	                                            end
            	                                            else
            	                                            begin
            		                                            select @sid = suser_sid(@loginame)
            		                                            if (@sid is null)
            		                                            begin
            			                                            raiserror(15007,-1,-1,@loginame)
            			                                            return (1)
            		                                            end
            		                                            select spid, ecid, status,
            			                                               loginame=rtrim(loginame),
            			                                               hostname ,blk=convert(char(5),blocked),
            			                                               dbname = case
            				                                            when dbid = 0 then null
            				                                            when dbid <> 0 then db_name(dbid)
            						                                    end
            			                                               ,cmd			              
            		                                            from  master.dbo.sysprocesses
            		                                            where sid = @sid
            	                                            end
            	                                            return (0)
                                                        end
            
            
                                                        -- loginame arg is null
                                                        select spid,
            	                                               ecid,
            	                                               status,
                                                               loginame=rtrim(loginame),
            	                                               hostname,
            	                                               blk=convert(char(5),blocked),
            	                                               dbname = case
            				                                    when dbid = 0 then null
            				                                    when dbid <> 0 then db_name(dbid)
            			                                        end
            	                                               ,cmd	              
                                                        from  master.dbo.sysprocesses
                                                        where spid >= @spidlow and spid <= @spidhigh
            
                                                        return (0) -- sp_who";
            // Errors from this creation are ignored, so the method still closes the connection
            // when the procedure cannot be created.
            try
            {
                _sqlCommand.ExecuteNonQuery();
            }
            catch
            {
            }
            #endregion

            // This cleanup runs only on paths that reach the end; the early return after the probe
            // does its own cleanup.
            _sqlConnection.Close();
            _sqlConnection.Dispose();
            _sqlCommand.Dispose();
        }

        /// <summary>
        /// Returns true when the current user's mask shares any bit with the enum value. For
        /// example, if the value were 128, any mask with bit 7 set would pass. The admin mask built
        /// above has all bits set, so it passes for any nonzero value.
        /// </summary>
        public static bool IsValidUser(PermissionsEnum methodId)
        {
            if ((CL_Variable.MainUser.UserPermission & (ulong) methodId) != 0)
            {
                return true;
            }
            return false;
        }
    }
}
