/*
 * Builds database contexts and raw SQL connections from saved settings, logs a user in, and tracks
 * which machines each user is online from. Every path branches on Settings.Default.DBMSType:
 * "SQLCompact" uses a database file path, the listed SQL Server names use server credentials, and
 * any other value is rejected or ignored. Login runs SetPermission, which runs SetUserLogin to
 * check the password and store MainUser.Username before it reads the user's permission mask into
 * CL_Variable.MainUser. The online-state methods each create their own context with
 * CreateDataModel, edit the comma-joined User.HostName list for the current machine's
 * MainUser.HostName, save and dispose. The PrepareConnection overloads replace the two shared
 * SqlConnection properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BRIRARIA.FingerDataAccess;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity;
using BRIRARIA.FingerDataAccess.Models;
using DeviceManagement.UserAndPermission.Enums;
using System.Reflection;
using DeviceManagement.Properties;
using DeviceManagement.Enumes;
using DeviceManagement.MessageBoxes;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using Entity = BRIRARIA.FingerDataAccess.Models;
using MySql.Data.MySqlClient;
using System.Data.OleDb;

namespace DeviceManagement.Classes
{
    class ConnectionClass
    {
        /// <summary>
        /// Context kept between OpenConection and CloseConection; OpenConection disposes any
        /// previous one before replacing it.
        /// </summary>
        private static BRIRARIA.FingerDataAccess.FingFaceContext _testConnectionEntity;
        /// <summary>
        /// Rebuilt by each PrepareConnection overload, which disposes the old instance before
        /// assigning a new one, so references held elsewhere point at a disposed connection.
        /// </summary>
        public static SqlConnection SqlConnectionPublic { get; set; }
        /// <summary>
        /// A second, separate connection built from the same connection string as
        /// SqlConnectionPublic.
        /// </summary>
        public static SqlConnection SqlConnectionPublicForView { get; set; }
        public static OleDbConnection ConnectionOle { get; set; }

        /// <summary>
        /// Turns the LoginResult from SetUserLogin into a message box and a bool, and on success
        /// loads the user's id and permission mask into CL_Variable.MainUser. It looks the user up
        /// by MainUser.Username, which SetUserLogin sets only on success, so the two must run in
        /// this order. Any exception, such as a permission string that does not decrypt to a
        /// number, returns false.
        /// </summary>
        private static bool SetPermission(UserAndPermission.UserAccount.CL_UserAccount myUserAccount, FingFaceContext fingerModel)
        {
            try
            {
                LoginResult result = SetUserLogin(myUserAccount, fingerModel);
                switch (result)
                {
                    // A missing user shows the same message as a wrong password, so the person
                    // logging in cannot tell the two cases apart.
                    case LoginResult.NotAuthorized:
                        BRIRARIAMessageBoxOk.Show(MainResource.userNameOrPasswordIncorrect);
                        return false; // "کاربر مجاز به ورود به سیستم نمی باشد"
                    case LoginResult.IncorrectUsernameOrPassword:
                        BRIRARIAMessageBoxOk.Show(MainResource.userNameOrPasswordIncorrect);
                        return false; // "نام کاربری یا رمز عبور صحیح نمی باشد"
                    case LoginResult.UserIsDeactive:
                        BRIRARIAMessageBoxOk.Show(MainResource.UserIsDeactive);
                        return false; // "کاربر انتخاب شده غیر فعال می باشد"
                    // SetUserLogin returns only Authorized besides the three cases above, so this
                    // branch is the success path.
                    default:
                        Entity.User user = fingerModel.Users.FirstOrDefault(item => item.UserName == UserAndPermission.Variables.CL_Variable.MainUser.Username);
                        UserAndPermission.Variables.CL_Variable.MainUser.Id = user.UserAccountId;
                        // The stored mask is decrypted with the user's id as key and parsed as an
                        // unsigned 64-bit number, the reverse of
                        // PermissionClass.GetPermissionString, which encrypts the decimal mask
                        // with the id as key. Example: a stored mask of 2684354560 grants bits 31
                        // and 29.
                        UserAndPermission.Variables.CL_Variable.MainUser.UserPermission = ulong.Parse(UserAndPermission.Utility.CL_Tools.Decrypt(user.UserPermission, UserAndPermission.Variables.CL_Variable.MainUser.Id.ToString()));
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Checks the entered credentials against the Users table by exact user name. A missing
        /// user, or an inactive one other than admin, is rejected before the password is hashed. On
        /// a match it marks the user as having entered the system, saves, and stores the name in
        /// MainUser.Username for SetPermission. Any database error returns NotAuthorized.
        /// </summary>
        private static LoginResult SetUserLogin(UserAndPermission.UserAccount.CL_UserAccount myUserAccount, FingFaceContext fingerModel)
        {
            try
            {
                Entity.User user = fingerModel.Users.FirstOrDefault(u => u.UserName == myUserAccount.Username);
                try
                {
                    if (user == null)
                    {
                        return LoginResult.NotAuthorized;
                    }
                    // The admin account, compared case-insensitively, may log in even when its
                    // Status is false.
                    if (!user.Status && (user.UserName.ToLower() != "admin"))
                    {
                        return LoginResult.UserIsDeactive;
                    }
                }
                catch
                {
                    return LoginResult.NotAuthorized;
                }
                string tempData;
                try
                {
                    // The stored form is Encrypt1(password) + "*" + Encrypt(password,
                    // Encrypt1(password)) on the trimmed password; an empty password maps to an
                    // empty string, so it matches only a stored value that is empty or whitespace.
                    string tempEncrypt1 = UserAndPermission.Utility.CL_Tools.Encrypt1(myUserAccount.Password.Trim());
                    tempData = (myUserAccount.Password.Trim().Equals(string.Empty)) ? string.Empty : tempEncrypt1 + "*" + UserAndPermission.Utility.CL_Tools.Encrypt(myUserAccount.Password.Trim(), tempEncrypt1);
                    tempData = tempData.Trim();
                }
                catch
                {
                    // If encryption throws, the trimmed plain text is compared with the stored
                    // value instead.
                    tempData = myUserAccount.Password.Trim();
                }
                // Both sides are trimmed, so leading or trailing spaces in the stored value do not
                // affect the match.
                if (!user.Password.Trim().Equals(tempData.Trim()))
                {
                    return LoginResult.IncorrectUsernameOrPassword;
                }

                // Saved before the login is reported as successful, so it stays set even if
                // SetPermission later fails.
                user.IfEntryToSystem = true;
                fingerModel.SaveChanges(); // فعلا اینجا بهینه هستیم

                UserAndPermission.Variables.CL_Variable.MainUser.Username = myUserAccount.Username;
            }
            catch (Exception ex)
            {
                return LoginResult.NotAuthorized;
            }
            return LoginResult.Authorized;
        }
        /// <summary>
        /// Succeeds only when SetPermission succeeds and the user type is then set for MainUser.Id;
        /// an exception from SetUserType returns false although MainUser has already been filled.
        /// </summary>
        public static bool Login(UserAndPermission.UserAccount.CL_UserAccount myUserAccount, FingFaceContext fingerModel)
        {
            try
            {
                if (!SetPermission(myUserAccount, fingerModel))
                {
                    return false;
                }
                UserAndPermission.BusinessLayer.BL_Security.SetUserType(UserAndPermission.Variables.CL_Variable.MainUser.Id); // جاری قرار دادن نوع کاربر مورد نظر               
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the database host: for SQL Compact the folder part of MainDbName including its
        /// trailing backslash, e.g. C:\Data\finger.sdf gives C:\Data\, and for SQL Server the
        /// context's own GetHostName. A name without a backslash is returned unchanged; unknown
        /// DBMS types and any exception give an empty string.
        /// </summary>
        public static string GetHostName(FingFaceContext fingerModel)
        {
            string tempStr;
            try
            {
                switch (Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        if (UserAndPermission.Classes.ALLSetting.MainDbName.Contains('\\'))
                        {
                            tempStr = UserAndPermission.Classes.ALLSetting.MainDbName.Substring(0, UserAndPermission.Classes.ALLSetting.MainDbName.LastIndexOf('\\') + 1);
                        }
                        else
                        {
                            tempStr = UserAndPermission.Classes.ALLSetting.MainDbName;
                        }
                        break;
                    case "SQL2000":
                    case "SQL2005":
                    case "SQL2008":
                    case "SQLExpress2005":
                    case "SQLExpress2008":
                    case "SQL2012":
                    case "SQL2014":
                    case "SQL2016":
                    case "SQL2017":
                        tempStr = fingerModel.GetHostName();
                        break;
                    default:
                        tempStr = string.Empty;
                        break;
                }
            }
            catch (Exception ex)
            {
                tempStr = string.Empty;
            }
            return tempStr;

        }
        /// <summary>
        /// Creates a new context for the configured DBMS from a freshly built connection string;
        /// the caller owns the result and must dispose it.
        /// </summary>
        public static FingFaceContext CreateDataModel()
        {
            // A SQL Compact name without a drive marker is taken as relative to the folder of the
            // running assembly. The absolute path is written back to ALLSetting.MainDbName and
            // saved in Settings, so later calls skip this branch. Example: finger.sdf beside
            // C:\App\app.exe becomes C:\App\finger.sdf.
            if (!UserAndPermission.Classes.ALLSetting.MainDbName.Contains(@":\") && (Settings.Default.DBMSType == "SQLCompact"))
            {
                UserAndPermission.Classes.ALLSetting.MainDbName = Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf('\\') + 1) + UserAndPermission.Classes.ALLSetting.MainDbName;
                Settings.Default.DatabaseName = UserAndPermission.Classes.ALLSetting.MainDbName;
                Settings.Default.Save();
            }
            string tempConnectionString;
            string tempDataBaseProviderName;
            switch (Settings.Default.DBMSType)
            {
                case "SQLCompact":
                    // The database password is kept encrypted in ALLSetting.DBPassword and
                    // decrypted with Decrypt2 each time a connection string is built.
                    tempConnectionString = string.Format("data source={0} ; password = {1};", UserAndPermission.Classes.ALLSetting.MainDbName, UserAndPermission.Utility.CL_Tools.Decrypt2(UserAndPermission.Classes.ALLSetting.DBPassword));
                    tempDataBaseProviderName = MainResource.CompactProviderType;
                    break;
                case "SQL2000":
                case "SQL2005":
                case "SQL2008":
                case "SQLExpress2005":
                case "SQLExpress2008":
                case "SQL2012":
                case "SQL2014":
                case "SQL2016":
                case "SQL2017":
                    // SQL Server contexts take server, database and user from Settings.Default,
                    // use SQL authentication and enable multiple active result sets.
                    SqlConnectionStringBuilder tempSqlConnectionBuilder = new SqlConnectionStringBuilder
                    {
                        DataSource = Settings.Default.ServerName,
                        InitialCatalog = Settings.Default.DatabaseName,
                        IntegratedSecurity = false,
                        UserID = Settings.Default.UserName,
                        Password = UserAndPermission.Utility.CL_Tools.Decrypt2(UserAndPermission.Classes.ALLSetting.DBPassword),
                        MultipleActiveResultSets = true,
                    };
                    // SqlConnectionStringBuilder quotes values that contain separators such as
                    // semicolons, unlike the string.Format strings in PrepareConnection.
                    tempConnectionString = tempSqlConnectionBuilder.ToString();
                    tempDataBaseProviderName = MainResource.ExpressProviderType;
                    break;
                // Unsupported types show a message and return null, so no context is created.
                default:
                    MessageBox.Show("we dont support this type of DBMS right now");

                    return null;

            }
            return new FingFaceContext(tempConnectionString, tempDataBaseProviderName);
        }
        /// <summary>
        /// Same as CreateDataModel, except that the SQL Server connection string turns pooling off
        /// and leaves multiple active result sets at their default, so each context opens its own
        /// physical connection.
        /// </summary>
        public static FingFaceContext CreateDataModelNoPooling()
        {
            if (!UserAndPermission.Classes.ALLSetting.MainDbName.Contains(@":\") && (Settings.Default.DBMSType == "SQLCompact"))
            {
                UserAndPermission.Classes.ALLSetting.MainDbName = Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf('\\') + 1) + UserAndPermission.Classes.ALLSetting.MainDbName;
                Settings.Default.DatabaseName = UserAndPermission.Classes.ALLSetting.MainDbName;
                Settings.Default.Save();
            }
            string tempConnectionString;
            string tempDataBaseProviderName;
            switch (Settings.Default.DBMSType)
            {
                case "SQLCompact":
                    tempConnectionString = string.Format("data source={0} ; password = {1};", UserAndPermission.Classes.ALLSetting.MainDbName, UserAndPermission.Utility.CL_Tools.Decrypt2(UserAndPermission.Classes.ALLSetting.DBPassword));
                    tempDataBaseProviderName = MainResource.CompactProviderType;
                    break;
                case "SQL2000":
                case "SQL2005":
                case "SQL2008":
                case "SQLExpress2005":
                case "SQLExpress2008":
                case "SQL2012":
                case "SQL2014":
                case "SQL2016":
                case "SQL2017":
                    SqlConnectionStringBuilder tempSqlConnectionBuilder = new SqlConnectionStringBuilder
                    {
                        DataSource = Settings.Default.ServerName,
                        InitialCatalog = Settings.Default.DatabaseName,
                        IntegratedSecurity = false,
                        UserID = Settings.Default.UserName,
                        Password = UserAndPermission.Utility.CL_Tools.Decrypt2(UserAndPermission.Classes.ALLSetting.DBPassword),
                        Pooling = false,
                    };
                    tempConnectionString = tempSqlConnectionBuilder.ToString();
                    tempDataBaseProviderName = MainResource.ExpressProviderType;
                    break;
                default:
                    MessageBox.Show("we dont support this type of DBMS right now");
                    return null;

            }

            return new FingFaceContext(tempConnectionString, tempDataBaseProviderName);
        }


        /// <summary>
        /// Backs up the database for the configured DBMS and reports success as a bool. For SQL
        /// Compact the file is copied and dataBaseName is not used; File.Copy does not overwrite,
        /// so an existing file at backUpAddress makes it return false. For SQL Server the context's
        /// BackUpDataBase does the work, and on failure the exception text is shown before
        /// returning false.
        /// </summary>
        public static bool DataBaseBackUp(string backUpAddress, string dataBaseName)
        {
            string tempDBMSType = Settings.Default.DBMSType;
            switch (tempDBMSType)
            {
                case "SQLCompact":
                    try
                    {
                        File.Copy(UserAndPermission.Classes.ALLSetting.MainDbName, backUpAddress);
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                case "SQL2000":
                case "SQL2005":
                case "SQL2008":
                case "SQL2012":
                case "SQL2014":
                case "SQL2016":
                case "SQL2017":
                case "SQLExpress2005":
                case "SQLExpress2008":
                    // This context is disposed on both the success and the failure path.
                    FingFaceContext tempDataModel = CreateDataModel();
                    try
                    {
                        tempDataModel.BackUpDataBase(backUpAddress, dataBaseName, Settings.Default.DBMSType);
                        tempDataModel.Dispose();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        BRIRARIAMessageBoxOk.Show(ex.ToString());
                        tempDataModel.Dispose();
                        return false;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Adds the current machine to the user's HostName list and marks the user online. An empty
        /// MainUser.HostName skips the update but still returns true; an unknown userId returns
        /// false. Example: a user online from PC1 who logs in from PC2 ends with HostName "PC1 ,
        /// PC2", and a second login from PC2 adds nothing.
        /// </summary>
        public static bool SetUserOnLine(long userId)
        {
            FingFaceContext tempDataModel = CreateDataModel();
            try
            {
                string tempHostName = UserAndPermission.Variables.CL_Variable.MainUser.HostName;
                // MainUser.HostName is read here rather than passed in, so it must be set before
                // the call.
                if (tempHostName != string.Empty)
                {
                    Entity.User tempUser = tempDataModel.Users.Where(user => user.UserAccountId == userId).FirstOrDefault();
                    if (tempUser == null)
                    {
                        tempDataModel.Dispose();
                        return false;
                    }
                    if (tempUser.IsOnline)
                    {
                        // Containment is a substring test, e.g. a stored HostName of PC10 already
                        // counts as containing PC1.
                        if (!tempUser.HostName.Contains(tempHostName))
                        {
                            tempUser.HostName += string.Format(" , {0}", tempHostName);
                        }
                    }
                    else
                    {
                        tempUser.IsOnline = true;
                        tempUser.HostName = tempHostName;
                    }
                    tempDataModel.SaveChanges(); // فعلا اینجا بهینه هستیم
                }
                tempDataModel.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                tempDataModel.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Removes the current machine from the user's HostName list, the reverse of SetUserOnLine.
        /// With several entries only this host's entry is cut and the user stays online; with one
        /// entry the list is cleared and the user goes offline. An empty MainUser.HostName skips
        /// the update and returns true; an unknown userId returns false.
        /// </summary>
        public static bool SetUserOffLine(long userId)
        {
            FingFaceContext tempDataModel = CreateDataModel();
            try
            {
                string tempHostName = UserAndPermission.Variables.CL_Variable.MainUser.HostName;
                if (tempHostName != string.Empty)
                {
                    Entity.User tempUser = tempDataModel.Users.Where(user => user.UserAccountId == userId).FirstOrDefault();
                    if (tempUser == null)
                    {
                        tempDataModel.Dispose();
                        return false;
                    }
                    if (tempUser.HostName.Contains(","))
                    {
                        string tempHostNameString = tempUser.HostName;
                        // The first entry is followed by " ," and later ones are preceded by ", ".
                        // Example: leaving PC1 from "PC1 , PC2" removes "PC1 ," and trims to
                        // "PC2"; leaving PC2 removes ", PC2" and trims to "PC1".
                        if (tempHostNameString.StartsWith(tempHostName))
                        {
                            tempHostNameString = tempHostNameString.Replace(string.Format("{0} ,", tempHostName), string.Empty).Trim();
                        }
                        else
                        {
                            tempHostNameString = tempHostNameString.Replace(string.Format(", {0}", tempHostName), string.Empty).Trim();
                        }
                        tempUser.HostName = tempHostNameString;
                    }
                    else
                    {
                        // A list without a comma is cleared whatever host it names.
                        tempUser.HostName = "";
                        tempUser.IsOnline = false;
                    }
                    tempDataModel.SaveChanges(); // فعلا اینجا بهینه هستیم
                }
                tempDataModel.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                tempDataModel.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Marks every other user offline whose HostName is exactly this machine's name, leaving
        /// userId untouched. HostName values are not changed, and users whose list holds this host
        /// among others are not matched. Errors are shown in a message box and return false.
        /// </summary>
        public static bool ResetWhoAreConnectWithSameHostName(long userId)
        {
            FingFaceContext tempDataModel = CreateDataModel();
            try
            {
                string tempHostName = UserAndPermission.Variables.CL_Variable.MainUser.HostName;
                if (tempHostName != string.Empty)
                {
                    IQueryable<Entity.User> tempIqUser = tempDataModel.Users.Where(user => user.HostName == tempHostName);
                    if (tempIqUser == null)
                    {
                        tempDataModel.Dispose();
                        return false;
                    }
                    foreach (Entity.User user in tempIqUser)
                    {
                        if (user.UserAccountId != userId)
                        {
                            user.IsOnline = false;
                        }
                    }
                    tempDataModel.SaveChanges(); // فعلا اینجا بهینه هستیم
                }
                tempDataModel.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                BRIRARIAMessageBoxOk.Show(ex.ToString());
                tempDataModel.Dispose();
                return false;
            }
        }
        /// <summary>
        /// Returns another machine the current user (MainUser.Id) is recorded as logged in from, or
        /// an empty string. It first looks for a non-empty HostName without this machine, then for
        /// one with it, and strips this host's entry and all commas from the first match. Example:
        /// "PC1 , PC2" seen from PC2 gives "PC1 " with a trailing space, since trimming runs before
        /// the replacements. A result equal to this host gives an empty string.
        /// </summary>
        public static string GetCurrentLoginById()
        {
            FingFaceContext tempDataModel = CreateDataModel();
            try
            {
                string myhostname = UserAndPermission.Variables.CL_Variable.MainUser.HostName;

                var treturn =
                    tempDataModel.Users.Where(
                        q =>
                            q.UserAccountId == UserAndPermission.Variables.CL_Variable.MainUser.Id &&
                            !q.HostName.Contains(myhostname) && q.HostName != string.Empty)
                        .Select(q => q.HostName);
                // Each Count() runs the query against the database again.
                if (treturn != null && treturn.Count() == 0)
                {
                    treturn =
                        tempDataModel.Users.Where(
                            q =>
                                q.UserAccountId == UserAndPermission.Variables.CL_Variable.MainUser.Id &&
                                q.HostName.Contains(myhostname) && q.HostName != string.Empty)
                            .Select(q => q.HostName);
                }
                if (treturn != null && treturn.Count() > 0)
                {
                    string hostname = treturn.First().Trim().Replace(string.Format("{0} ,", myhostname), "").Replace(string.Format(", {0}", myhostname), "").Replace(",", "");

                    tempDataModel.Dispose();

                    return hostname.Equals(myhostname) ? string.Empty : hostname;
                }
                tempDataModel.Dispose();
                return string.Empty;
            }
            catch (Exception ex)
            {
                tempDataModel.Dispose();
                BRIRARIAMessageBoxOk.Show(ex.ToString());
                return string.Empty;
            }
        }
        /// <summary>
        /// Clears stale online state in two passes. First each user whose HostName contains this
        /// machine loses that entry, or is cleared and set offline when it was the only one; unlike
        /// SetUserOffLine the result is not trimmed. Then, for SQL Server only, the host names from
        /// the context's Who("sa") results are joined, and each online user none of whose hosts
        /// appears there is cleared and set offline.
        /// </summary>
        public static bool SetCurrnetLoginState()
        {
            FingFaceContext tempDataModel = CreateDataModel();
            try
            {
                string tempHostName = UserAndPermission.Variables.CL_Variable.MainUser.HostName;
                if (tempHostName != string.Empty)
                {
                    IQueryable<Entity.User> tempIqUser = tempDataModel.Users.Where(user => user.HostName.Contains(tempHostName));
                    foreach (Entity.User user in tempIqUser)
                    {
                        if (user.HostName.Contains(","))
                        {
                            string tempHostNameString = user.HostName;
                            if (tempHostNameString.StartsWith(tempHostName))
                            {
                                tempHostNameString = tempHostNameString.Replace(string.Format("{0} ,", tempHostName), string.Empty);
                            }
                            else
                            {
                                tempHostNameString = tempHostNameString.Replace(string.Format(", {0}", tempHostName), string.Empty);
                            }
                            user.HostName = tempHostNameString;
                        }
                        else
                        {
                            user.HostName = "";
                            user.IsOnline = false;
                        }
                    }
                    tempDataModel.SaveChanges(); // فعلا اینجا بهینه هستیم
                }
                // SQL Compact stops after the first pass and returns true.
                if (Settings.Default.DBMSType == "SQLCompact")
                {
                    tempDataModel.Dispose();
                    return true;
                }
                IEnumerable<who_Result> whos = tempDataModel.Who("sa");
                string tempwhos = string.Empty;
                foreach (who_Result item in whos)
                {
                    // Names are joined with two spaces and later matched by substring, so a host
                    // counts as present when its trimmed name appears anywhere in this string.
                    tempwhos += "  " + item.HostName;
                }
                IQueryable<Entity.User> tempIqUser1 = tempDataModel.Users.Where(q => q.IsOnline == true);
                foreach (Entity.User user in tempIqUser1)
                {
                    // Example: with active hosts PC1 and PC3, a user listed as "PC2 , PC3" stays
                    // online because PC3 matches, while one listed as "PC2" alone is reset. An
                    // empty segment matches any string, so a user with an empty HostName stays
                    // online.
                    if (!user.HostName.Split(',').Any(h => tempwhos.Contains(h.Trim())))
                    {
                        user.HostName = string.Empty;
                        user.IsOnline = false;
                    }
                }
                tempDataModel.SaveChanges(); // فعلا اینجا بهینه هستیم
                tempDataModel.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                tempDataModel.Dispose();
                return false;
            }
        }


        /// <summary>
        /// Replaces the test context with a new one from CreateDataModel; true means only that
        /// creating it did not throw.
        /// </summary>
        public static bool OpenConection(SqlConnection mySqlConnection)
        {
            try
            {
                if (_testConnectionEntity != null)
                {
                    _testConnectionEntity.Dispose();
                }
                _testConnectionEntity = CreateDataModel();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Disposes the test context if there is one but leaves the field set, so the next
        /// OpenConection disposes it again before replacing it.
        /// </summary>
        public static bool CloseConection(SqlConnection mySqlConnection)
        {
            try
            {
                if (_testConnectionEntity != null)
                {
                    _testConnectionEntity.Dispose();
                    return true;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds both shared connections from ALLSetting values (server, database, user and
        /// encrypted password), not from Settings.Default as CreateDataModel does. The old
        /// connections are disposed first; for an unsupported DBMS type they stay disposed and the
        /// method still returns true. Any exception is rethrown as a BRIRARIA_Exception with the
        /// system as operator condition.
        /// </summary>
        public static bool PrepareConnection()
        {
            bool tempReturnValue = false;
            try
            {
                if (SqlConnectionPublic != null)
                {
                    SqlConnectionPublic.Dispose();
                }
                if (SqlConnectionPublicForView != null)
                {
                    SqlConnectionPublicForView.Dispose();
                }
                switch (Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        // The SQL Compact file path and decrypted password form the string for
                        // both connections.
                        string cnnstr =
                        string.Format("data source={0} ; password = {1} ;", UserAndPermission.Classes.ALLSetting.MainDbName,
                            UserAndPermission.Utility.CL_Tools.Decrypt2(UserAndPermission.Classes.ALLSetting.DBPassword));

                        SqlConnectionPublic = new SqlConnection(cnnstr);
                        SqlConnectionPublicForView = new SqlConnection(cnnstr);
                        break;
                    case "SQL2000":
                    case "SQL2005":
                    case "SQL2008":
                    case "SQLExpress2005":
                    case "SQLExpress2008":
                    case "SQL2012":
                    case "SQL2014":
                    case "SQL2016":
                    case "SQL2017":
                        // One string feeds both connections, so SqlConnectionPublicForView is a
                        // separate connection to the same database.
                        string cnnstr2 = string.Format(
                            "data source= {0} ;Initial Catalog= {1} ;Integrated Security= false;User ID= {2} ;Password= {3} ;MultipleActiveResultSets=True",
                            UserAndPermission.Classes.ALLSetting.DBServerName, UserAndPermission.Classes.ALLSetting.MainDbName,
                            UserAndPermission.Classes.ALLSetting.DBUserName,
                            UserAndPermission.Utility.CL_Tools.Decrypt2(UserAndPermission.Classes.ALLSetting.DBPassword)
                            );

                        SqlConnectionPublic = new SqlConnection(cnnstr2);
                        SqlConnectionPublicForView = new SqlConnection(cnnstr2);

                        break;
                    default:
                        break;
                }
                tempReturnValue = true;
                return tempReturnValue;
            }
            catch
            {
                throw new UserAndPermission.BRIRARIA_Exception.BRIRARIA_Exception(MainResource.TestConnectionSucceeded, UserAndPermission.Enums.CL_Enums.OperatorCondition.System);
            }
        }
        /// <summary>
        /// Rebuilds both shared connections from a caller-supplied string after disposing the old
        /// ones; errors such as a malformed connection string come back as BRIRARIA_Exception.
        /// </summary>
        public static bool PrepareConnection(string connectionString)
        {
            bool tempReturnValue = false;
            try
            {
                if (SqlConnectionPublic != null)
                {
                    SqlConnectionPublic.Dispose();
                }
                if (SqlConnectionPublicForView != null)
                {
                    SqlConnectionPublicForView.Dispose();
                }
                SqlConnectionPublic = new SqlConnection(connectionString);
                SqlConnectionPublicForView = new SqlConnection(connectionString);
                tempReturnValue = true;
                return tempReturnValue;
            }
            catch
            {
                throw new UserAndPermission.BRIRARIA_Exception.BRIRARIA_Exception(MainResource.TestConnectionSucceeded, UserAndPermission.Enums.CL_Enums.OperatorCondition.System);
            }
        }
        /// <summary>
        /// Builds both shared connections from explicit values instead of stored settings;
        /// dbPassword is used as given, not decrypted. The SQL Server values are trimmed before
        /// formatting, and for SQL Compact dbDatabaseName is the file path. On failure the message
        /// is logged and a BRIRARIA_Exception is thrown.
        /// </summary>
        public static bool PrepareConnection(string dbServerName, string dbDatabaseName, string integratedSecurity, string dbUserName, string dbPassword, string multipleActiveResultSets)
        {
            bool tempReturnValue = false;
            try
            {
                if (SqlConnectionPublic != null)
                {
                    SqlConnectionPublic.Dispose();
                }
                if (SqlConnectionPublicForView != null)
                {
                    SqlConnectionPublicForView.Dispose();
                }

                switch (Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        string cnnstr =
                        string.Format("data source={0} ; password = {1} ", dbDatabaseName, dbPassword);

                        SqlConnectionPublic = new SqlConnection(cnnstr);
                        SqlConnectionPublicForView = new SqlConnection(cnnstr);
                        break;
                    case "SQL2000":
                    case "SQL2005":
                    case "SQL2008":
                    case "SQLExpress2005":
                    case "SQLExpress2008":
                    case "SQL2012":
                    case "SQL2014":
                    case "SQL2016":
                    case "SQL2017":
                        string cnnstr2 = string.Format(
                            "data source= {0} ;Initial Catalog= {1} ;Integrated Security= false;User ID= {2} ;Password= {3} ;MultipleActiveResultSets=True",
                            dbServerName.Trim(), dbDatabaseName.Trim(), dbUserName.Trim(),
                            dbPassword.Trim());

                        SqlConnectionPublic = new SqlConnection(cnnstr2);
                        SqlConnectionPublicForView = new SqlConnection(cnnstr2);
                        break;


                    default:
                        break;
                }
                tempReturnValue = true;
                return tempReturnValue;
            }
            catch (Exception ex)
            {
                try
                {
                    // FileMode.OpenOrCreate writes from the start of ConnectionLog.log in the
                    // working directory, so an existing log has its opening bytes overwritten
                    // rather than appended to.
                    using (FileStream myfile = new FileStream("ConnectionLog.log", FileMode.OpenOrCreate))
                    {
                        string mystr = string.Format("{0:yyyy/MM/dd HH:mm:ss} {1}", DateTime.Now, ex.Message);
                        // The text is copied as raw UTF-16 bytes, two per character, with no
                        // encoding header.
                        byte[] barr = new byte[mystr.Length*2];
                        System.Buffer.BlockCopy(mystr.ToCharArray(), 0, barr, 0, barr.Length);
                        myfile.Write(barr, 0, barr.Count() - 1);
                    }
                }
                catch
                {
                }
                // Logging errors are swallowed above, so this exception is thrown whether or not
                // the log was written.
                throw new UserAndPermission.BRIRARIA_Exception.BRIRARIA_Exception(MainResource.TestConnectionSucceeded, UserAndPermission.Enums.CL_Enums.OperatorCondition.System);
            }
        }
    }
}
