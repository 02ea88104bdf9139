/*
 * Builds database contexts and raw SqlConnection objects from the application settings, choosing
 * the form by the DBMSType setting, and handles login and online tracking for user accounts. Login
 * calls SetPermission, which calls SetUserLogin to check the password and store the username in
 * CL_Variable.MainUser. SetPermission then loads the account id and permission value, and Login
 * passes that id to BL_Security.SetUserType. The online-tracking methods read and rewrite each
 * account's HostName, a list of client host names joined by " , ", keyed by
 * CL_Variable.MainUser.HostName, so that value must be set before they run. The static connection
 * properties and _testConnectionEntity are shared state, replaced by PrepareConnection and
 * OpenConection.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using FingerPrint.UserAndPermission.BusinessLayer;
using FingerPrint.UserAndPermission.BRIRARIA_Exception;
using FingerPrint.UserAndPermission.UserAccount;
using FingerPrint.UserAndPermission.Variables;
using System.Reflection;
using System.IO;
using System.Data.OleDb;
using FingerPrint.UserAndPermission.Classes;
using FingerPrint.UserAndPermission.Enums;
using FingerPrint.UserAndPermission.Utility;
namespace FingerPrint.Classes
{
    class ConnectionClass
    {
        /// <summary>
        /// Held only so that OpenConection can replace it and CloseConection can dispose it; no
        /// method hands it out.
        /// </summary>
        static FingerPrintCodeFirstContext _testConnectionEntity;

        /// <summary>
        /// Rebuilt by each PrepareConnection overload, which disposes the previous pair first; both
        /// properties always receive the same connection string but are separate objects.
        /// </summary>
        public static SqlConnection SqlConnectionPublic { get; set; }
        public static SqlConnection SqlConnectionPublicForView { get; set; }

        public static OleDbConnection ConnectionOle { get; set; }

        /// <summary>
        /// SetUserLogin must run first, because the account lookup below matches on
        /// CL_Variable.MainUser.Username, which only a successful SetUserLogin sets. Exceptions
        /// from the lookup, the decryption or the parse return false without a message.
        /// </summary>
        private static bool SetPermission(CL_UserAccount myUserAccount, FingerPrintCodeFirstContext fingerModel)
        {
            try
            {
                //find user In database .....................................................................
                if (!SetUserLogin(myUserAccount, fingerModel))
                {
                    // Shown only when SetUserLogin returns false; SetUserLogin may already have
                    // shown exception text of its own.
                    BRIRARIAMessageBoxOk.Show(MainResource.userNameOrPasswordIncorrect);
                    return false;
                }
                //...............................................................................................
                //set  user's permission........................................................................
                var tblUserAccount = fingerModel.TblUserAccounts.FirstOrDefault(item => (item.UserName == CL_Variable.MainUser.Username));
                // If no account matches, tblUserAccount is null, so this line throws and the catch
                // below returns false.
                CL_Variable.MainUser.Id = tblUserAccount.UserAccountId;
                // The stored permission is passed to CL_Tools.Decrypt with the account id as text
                // as the second argument, and the result is parsed as a ulong. Text that is not a
                // number, or a value above ulong.MaxValue, throws and ends in false.
                CL_Variable.MainUser.UserPermission = ulong.Parse(CL_Tools.Decrypt(tblUserAccount.UserPermission, CL_Variable.MainUser.Id.ToString()));
                //...............................................................................................
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the account by exact username and rejects it if it is missing or disabled. It then
        /// builds a comparison string from the typed password and compares it with the stored
        /// Password, trimming both. On a match it marks IfEntryToSystem, saves, and only then
        /// records the username in CL_Variable.MainUser.
        /// </summary>
        private static bool SetUserLogin(CL_UserAccount myUserAccount, FingerPrintCodeFirstContext fingerModel)
        {
            try
            {
                var dbUser = fingerModel.TblUserAccounts.FirstOrDefault(u => u.UserName == myUserAccount.Username);
                try
                {
                    // ToLower lets "Admin" or "ADMIN" log in even when Status is false. A disabled
                    // account with a null UserName throws here and is rejected by the inner catch.
                    if (dbUser == null || (!dbUser.Status && dbUser.UserName.ToLower() != "admin"))
                        return false;
                }
                catch
                {
                    return false;
                }

                string textPassword;
                try
                {
                    // This result is used twice below: as the prefix of the stored form and as the
                    // key passed to CL_Tools.Encrypt.
                    var extraDecrpyt = CL_Tools.Encrypt1(myUserAccount.Password.Trim());
                    // The compared form is "<Encrypt1 result>*<Encrypt result>". A password that
                    // is empty after trimming becomes an empty string, which matches only an
                    // account whose stored password trims to empty.
                    textPassword = (!myUserAccount.Password.Trim().Equals(string.Empty) ? extraDecrpyt + "*" + CL_Tools.Encrypt(myUserAccount.Password.Trim(), extraDecrpyt) : string.Empty);
                    textPassword = textPassword.Trim();
                }
                catch
                {
                    // If either CL_Tools call throws, the plain trimmed password is compared
                    // instead. A null Password throws again here and ends in the outer catch,
                    // which shows the exception and returns false.
                    textPassword = myUserAccount.Password.Trim();
                }

                // A null stored Password throws here and is handled by the outer catch.
                if (!dbUser.Password.Trim().Equals(textPassword.Trim()))
                    return false;
                // The flag is written at once by the SaveChanges below. If that save fails, the
                // exception is shown and login fails even though the password matched.
                dbUser.IfEntryToSystem = true;

                fingerModel.SaveChanges();
                // user found and set login params

                CL_Variable.MainUser.Username = myUserAccount.Username;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when SetPermission succeeds and SetUserType does not throw; every
        /// failure, including one thrown by SetUserType, becomes false.
        /// </summary>
        public static bool Login(CL_UserAccount myUserAccount, FingerPrintCodeFirstContext fingerModel)
        {
            try
            {
                if (!SetPermission(myUserAccount, fingerModel))
                {
                    return false;
                }
                // Runs only after SetPermission has stored the account id in
                // CL_Variable.MainUser.Id.
                BL_Security.SetUserType(CL_Variable.MainUser.Id);




                return true;
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// For "SQLCompact", the result is the folder part of MainDbName including its trailing
        /// backslash, so "D:\App\main.sdf" gives "D:\App\". A name without a backslash is returned
        /// whole. The listed server labels ask the context. Any other label, or any exception,
        /// gives an empty string.
        /// </summary>
        public static string GetHostName(FingerPrintCodeFirstContext fingerModel)
        {
            string hostName;
            try
            {
                switch (Properties.Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        if (ALLSetting.MainDbName.Contains('\\'))
                        {
                            hostName = ALLSetting.MainDbName.Substring(0, ALLSetting.MainDbName.LastIndexOf('\\') + 1);
                        }
                        else
                        {
                            hostName = ALLSetting.MainDbName;
                        }
                        break;
                    case "SQL2000":
                    case "SQL2005":
                    case "SQL2008":
                    case "SQLExpress2005":
                    case "SQLExpress2008":
                    case "SQL2014":
                    case "SQL2016":
                    case "SQL2017":
                        hostName = fingerModel.GetHostName();
                        break;
                        
                    default:
                        hostName = string.Empty;
                        break;
                }
            }
            catch (Exception)
            {
                hostName = string.Empty;
            }
            return hostName;

        }
        /// <summary>
        /// Returns a new context that the caller owns and must dispose. For an unsupported DBMSType
        /// it shows a message and returns null.
        /// </summary>
        public static FingerPrintCodeFirstContext CreateDataModel()
        {

            // A "SQLCompact" name without ":\" is taken as relative to the running assembly's
            // folder. For example, "main.sdf" beside "D:\App\FingerPrint.exe" becomes
            // "D:\App\main.sdf". The absolute name is saved to the DatabaseName setting, so it is
            // already absolute when this check runs again.
            if (!ALLSetting.MainDbName.Contains(@":\") && Properties.Settings.Default.DBMSType == "SQLCompact")
            {
                ALLSetting.MainDbName = Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf('\\') + 1) + ALLSetting.MainDbName;
                Properties.Settings.Default.DatabaseName = ALLSetting.MainDbName;
                Properties.Settings.Default.Save();
            }

            string cs, connectionType;
            switch (Properties.Settings.Default.DBMSType)
            {
                case "SQLCompact":
                    // The stored DBPassword goes through CL_Tools.Decrypt2 before it is placed in
                    // the string; the same is done on every path of this class that uses
                    // ALLSetting.DBPassword.
                    cs = string.Format("data source={0} ; password = {1};", ALLSetting.MainDbName, CL_Tools.Decrypt2(ALLSetting.DBPassword));
                    connectionType = MainResource.CompactProviderType;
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
                    // Server, catalog and user come from Properties.Settings, whereas the
                    // parameterless PrepareConnection reads them from ALLSetting. SQL
                    // authentication is used, and MultipleActiveResultSets lets more than one open
                    // result set share a connection.
                    var sqlConnectionStringCenter = new SqlConnectionStringBuilder(){
                        DataSource = Properties.Settings.Default.ServerName
                  ,
                        InitialCatalog = Properties.Settings.Default.DatabaseName
                  ,
                        IntegratedSecurity = false
                  ,
                        UserID = Properties.Settings.Default.UserName
                  ,
                        Password = CL_Tools.Decrypt2(ALLSetting.DBPassword)
                  ,
                        MultipleActiveResultSets = true
                  };
                    // The builder quotes values as needed, so a password containing ';' or '='
                    // still produces a valid string.
                    cs = sqlConnectionStringCenter.ToString();


                    connectionType = MainResource.ExpressProviderType;
                    break;

                default:

                    MessageBox.Show("we dont support this type of DBMS right now");
                    return null;
            }
    
            // The provider name chosen above, taken from MainResource, tells the context which
            // provider to use.
            var entityObject = new FingerPrintCodeFirstContext(cs, connectionType);

            return entityObject;

        }

        /// <summary>
        /// Same as CreateDataModel, except that the server string turns pooling off and leaves
        /// MultipleActiveResultSets at its default of false. With pooling off, each open makes a
        /// new physical connection and each close really closes it. The relative-path conversion is
        /// repeated, so either method can be the first called.
        /// </summary>
        public static FingerPrintCodeFirstContext CreateDataModelNoPooling()
        {

            if (!ALLSetting.MainDbName.Contains(@":\") && Properties.Settings.Default.DBMSType == "SQLCompact")
            {
                ALLSetting.MainDbName = Assembly.GetExecutingAssembly().Location.Substring(0, Assembly.GetExecutingAssembly().Location.LastIndexOf('\\') + 1) + ALLSetting.MainDbName;
                Properties.Settings.Default.DatabaseName = ALLSetting.MainDbName;
                Properties.Settings.Default.Save();


            }

            string cs, connectionType;
            switch (Properties.Settings.Default.DBMSType)
            {
                case "SQLCompact":
                    cs = string.Format("data source={0} ; password = {1};", ALLSetting.MainDbName, CL_Tools.Decrypt2(ALLSetting.DBPassword));
                    connectionType = MainResource.CompactProviderType;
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
                     var sqlConnectionStringCenter = new SqlConnectionStringBuilder()
                    {
                        DataSource = Properties.Settings.Default.ServerName
                        ,
                        InitialCatalog = Properties.Settings.Default.DatabaseName
                        ,
                        IntegratedSecurity = false
                        ,
                        UserID = Properties.Settings.Default.UserName
                        ,
                        Password = CL_Tools.Decrypt2(ALLSetting.DBPassword)
                        ,
                        Pooling = false
                    };
                    cs = sqlConnectionStringCenter.ToString();


                    connectionType = MainResource.ExpressProviderType;
                    break;


                default:
                    MessageBox.Show("we dont support this type of DBMS right now");
                    return null;
            }
            var entityObject = new FingerPrintCodeFirstContext(cs, connectionType);



            return entityObject;

        }

        /// <summary>
        /// For "SQLCompact", copies the database file to backUpAddress. File.Copy does not
        /// overwrite, so an existing target makes it return false, and dataBaseName is ignored on
        /// this path. Server labels create a context, pass both arguments and the DBMSType label to
        /// BackUpDataBase, and dispose the context on success or failure. Other labels return false
        /// silently.
        /// </summary>
        public static bool DataBaseBackUp(string backUpAddress, string dataBaseName)
        {
            FingerPrintCodeFirstContext dbEntity;
            switch (Properties.Settings.Default.DBMSType)
            {
                case "SQLCompact":
                    try
                    {
                        File.Copy(ALLSetting.MainDbName, backUpAddress);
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
                case "SQLExpress2005":
                case "SQLExpress2008":
                case "SQL2016":
                case "SQL2017":
                    dbEntity = CreateDataModel();
                    try
                    {
                        dbEntity.BackUpDataBase(backUpAddress, dataBaseName, Properties.Settings.Default.DBMSType);
                        dbEntity.Dispose();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        BRIRARIAMessageBoxOk.Show(ex.ToString());
                        dbEntity.Dispose();
                        return false;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Adds the current host to the account's host list. For example, an online account holding
        /// "PC1" becomes "PC1 , PC2" when the current host is "PC2". A host already contained in
        /// the list leaves the list unchanged.
        /// </summary>
        public static bool SetUserOnLine(Int64 userId)
        {
            FingerPrintCodeFirstContext fingerModel = CreateDataModel();
            try
            {
                // With an empty current host name, nothing is read or written and the method still
                // returns true; a missing account returns false.
                if (CL_Variable.MainUser.HostName != string.Empty)
                {
                    var tempHostName = CL_Variable.MainUser.HostName;
                   
                    var dbUser = fingerModel.TblUserAccounts.Where(user => (user.UserAccountId == userId)).FirstOrDefault();
                    if (dbUser == null)
                    {
                        fingerModel.Dispose();
                        return false;
                    }
                    if (dbUser.IsOnline)
                    {

                        if (!dbUser.HostName.Contains(tempHostName))
                        {
                            dbUser.HostName += string.Format(" , {0}", tempHostName);
                        }

                    }
                    else
                    {
                        // An offline account's list is replaced by the current host alone,
                        // dropping any names left from earlier sessions.
                        dbUser.IsOnline = true;
                        dbUser.HostName = tempHostName;
                    }
                    fingerModel.SaveChanges();
                }
                fingerModel.Dispose();
                return true;


            }
            catch (Exception)
            {
                fingerModel.Dispose();
                return false;
            }

        }
        /// <summary>
        /// Removes the current host from the account's list. For example, "PC1 , PC2" loses "PC1 ,"
        /// when it starts with the current host "PC1", leaving "PC2" after Trim. For "PC2", it
        /// loses ", PC2", leaving "PC1". The account stays online while other hosts remain.
        /// </summary>
        public static bool SetUserOffLine(Int64 userId)
        {
            FingerPrintCodeFirstContext fingerModel = CreateDataModel();

            try
            {

                if (CL_Variable.MainUser.HostName != string.Empty)
                {
                    var tempHostName = CL_Variable.MainUser.HostName;
                   
                    var dbUser = fingerModel.TblUserAccounts.Where(user => (user.UserAccountId == userId)).FirstOrDefault();
                    if (dbUser == null)
                    {
                        fingerModel.Dispose();
                        return false;
                    }
                    if (dbUser.HostName.Contains(","))
                    {

                        var clientArray = dbUser.HostName;
                        if (clientArray.StartsWith(tempHostName))
                        {
                            clientArray = clientArray.Replace(string.Format("{0} ,", tempHostName), string.Empty).Trim();
                        }
                        else
                        {
                            clientArray = clientArray.Replace(string.Format(", {0}", tempHostName), string.Empty).Trim();
                        }
                        dbUser.HostName = clientArray;

                    }
                    else
                    {
                        // A list without a comma is cleared and the account goes offline, whatever
                        // host the list holds.
                        dbUser.HostName = "";
                        dbUser.IsOnline = false;
                    }
                    fingerModel.SaveChanges();
                }
                fingerModel.Dispose();
                return true;
            }
            catch (Exception)
            {
                fingerModel.Dispose();
                return false;
            }

        }

        /// <summary>
        /// Sets IsOnline to false on every other account whose HostName equals the current host
        /// exactly, and leaves their HostName text as it is. Accounts that list this host among
        /// several others do not match the equality and are untouched.
        /// </summary>
        public static bool ResetWhoAreConnectWithSameHostName(long userId)
        {
            FingerPrintCodeFirstContext fingerModel = CreateDataModel();
            try
            {
                if (CL_Variable.MainUser.HostName != string.Empty)
                {
                    var tempHostName = CL_Variable.MainUser.HostName;

                    var dbUsers = fingerModel.TblUserAccounts.Where(user => (user.HostName == tempHostName));

                    foreach (var dbUser in dbUsers)
                    {
                        if (dbUser.UserAccountId != userId)
                        {
                            dbUser.IsOnline = false;

                        }
                    }

                    fingerModel.SaveChanges();
                }
                fingerModel.Dispose();
                return true;


            }
            catch (Exception ex)
            {
                BRIRARIAMessageBoxOk.Show(ex.ToString());
                fingerModel.Dispose();
                return false;
            }

        }


        /// <summary>
        /// Looks for another host where the current account is logged in. First it selects the
        /// account's list if that list is non-empty and does not contain the current host. If that
        /// finds nothing, it takes the list that does contain it. The current host and commas are
        /// then stripped from the list. For example, "PC1 , PC2" with current host "PC1" leaves "
        /// PC2", while a list of just "PC1" gives an empty string.
        /// </summary>
        public static string GetCurrentLoginById()
        {

            FingerPrintCodeFirstContext fingerModel = CreateDataModel();
            try
            {
                var tempHostName = CL_Variable.MainUser.HostName;

                var dbUser = fingerModel.TblUserAccounts.Where(userAccount => (userAccount.UserAccountId == CL_Variable.MainUser.Id && !userAccount.HostName.Contains(tempHostName) && userAccount.HostName != string.Empty)).Select(userAccount => userAccount.HostName);

                // The query itself is never null, so only Count decides; Count and First each run
                // a separate database query.
                if (dbUser != null)
                {
                    if (dbUser.Count() == 0)
                    {
                        dbUser = fingerModel.TblUserAccounts.Where(q => q.UserAccountId == CL_Variable.MainUser.Id && q.HostName.Contains(tempHostName) && q.HostName != string.Empty).Select(q => q.HostName);
                    }
                }

                if (dbUser != null && dbUser.Count() > 0)
                {
                    var hostLogin = dbUser.First().Trim().Replace(string.Format("{0} ,", tempHostName), "").Replace(string.Format(", {0}", tempHostName), "").Replace(",", "");
                    fingerModel.Dispose();
                    return hostLogin.Equals(tempHostName) ? string.Empty : hostLogin;
                }
                else
                {
                    fingerModel.Dispose();
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                fingerModel.Dispose();
                BRIRARIAMessageBoxOk.Show(ex.ToString());

                return string.Empty;
            }


        }


        /// <summary>
        /// In the first pass, the current host is removed from every account list that contains it,
        /// as in SetUserOffLine but without Trim, so "PC1 , PC2" minus "PC1" keeps its leading
        /// space as " PC2". For server labels, a second pass then checks all online accounts
        /// against the sessions that Who reports.
        /// </summary>
        public static bool SetCurrnetLoginState()
        {
            FingerPrintCodeFirstContext fingerModel = CreateDataModel();
            try
            {
                if (CL_Variable.MainUser.HostName != string.Empty)
                {
                    var tempHostName = CL_Variable.MainUser.HostName;

                    // Contains runs in the database, so every account whose list includes this
                    // host is changed, not only the current account.
                    var dbUsers = fingerModel.TblUserAccounts.Where(user => (user.HostName.Contains(tempHostName)));

                    foreach (var dbUser in dbUsers)
                    {
                        if (dbUser.HostName.Contains(","))
                        {

                            var clientArray = dbUser.HostName;
                            if (clientArray.StartsWith(tempHostName))
                            {
                                clientArray = clientArray.Replace(string.Format("{0} ,", tempHostName), string.Empty);
                            }
                            else
                            {
                                clientArray = clientArray.Replace(string.Format(", {0}", tempHostName), string.Empty);
                            }
                            dbUser.HostName = clientArray;

                        }
                        else
                        {
                            dbUser.HostName = "";
                            dbUser.IsOnline = false;
                        }
                    }

                    // Saved before the "SQLCompact" check, so that path keeps the first pass too.
                    fingerModel.SaveChanges();
                }

                if (Properties.Settings.Default.DBMSType == "SQLCompact")
                {
                    fingerModel.Dispose();
                    return true;
                }
                    

                //remove invalid client
                IEnumerable<who_Result> connectedClient = fingerModel.Who("sa");
                var connectedClientString = string.Empty;
                foreach (var who_Result in connectedClient)
                {
                    // Server session host names are joined with spaces, and each online account is
                    // kept only if one of its listed hosts occurs in that text.
                    connectedClientString += "  " + who_Result.HostName;
                }


                // For example, sessions on "PC1" and "PC3" give "  PC1  PC3". An online account
                // listing "PC2 , PC3" stays online, while one listing only "PC2" is cleared. An
                // empty HostName splits to one empty name, which Contains always finds, so such an
                // account is kept.
                foreach (var dbUser in fingerModel.TblUserAccounts.Where(q => q.IsOnline == true))
                {
                    if (!dbUser.HostName.Split(',').Any(h => connectedClientString.Contains(h.Trim())))
                    {
                        dbUser.HostName = string.Empty;
                        dbUser.IsOnline = false;
                    }

                }




                fingerModel.SaveChanges();
                fingerModel.Dispose();
                return true;


            }
            catch (Exception)
            {
                fingerModel.Dispose();
                return false;
            }


        }

        /// <summary>
        /// Disposes the held context before CreateDataModel builds the next, so at most one test
        /// context is held at a time. True means only that nothing threw.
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
        /// The field keeps the disposed instance until the next OpenConection replaces it.
        /// </summary>
        public static bool CloseConection(SqlConnection mySqlConnection)
        {
            try
            {
                if (_testConnectionEntity != null)
                {
                    _testConnectionEntity.Dispose();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates both shared connections without opening them. A "SQLCompact" string is built
        /// from the database name and the decrypted password. Server labels use ALLSetting's
        /// server, database and user.
        /// </summary>
        public static bool PrepareConnection()
        {
            bool result = false;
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

                switch (Properties.Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        string sqlConectioConfiqCompact = string.Format("data source={0} ; password = {1} ;", ALLSetting.MainDbName, CL_Tools.Decrypt2(ALLSetting.DBPassword));
                        SqlConnectionPublic = new SqlConnection(sqlConectioConfiqCompact);
                        SqlConnectionPublicForView = new SqlConnection(sqlConectioConfiqCompact);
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
                        // Values are inserted by string.Format, unlike the builder used in
                        // CreateDataModel, so they reach SqlConnection exactly as stored.
                        string sqlConectioConfiq = string.Format(
                        @"data source= {0} ;Initial Catalog= {1} ;Integrated Security= false;User ID= {2} ;Password= {3} ;MultipleActiveResultSets=True", ALLSetting.DBServerName, ALLSetting.MainDbName, ALLSetting.DBUserName, CL_Tools.Decrypt2(ALLSetting.DBPassword));
                        SqlConnectionPublic = new SqlConnection(sqlConectioConfiq);
                        SqlConnectionPublicForView = new SqlConnection(sqlConectioConfiq);
                        break;

                }



                result = true;
            }
            catch
            {
                // Any failure, from disposal or from SqlConnection rejecting the string, is
                // replaced by a BRIRARIA_Exception with a MainResource message and
                // OperatorCondition.System; the original exception is dropped.
                throw new BRIRARIA_Exception(MainResource.TestConnectionSucceeded, CL_Enums.OperatorCondition.System);
            }
            return result;
        }

        /// <summary>
        /// Uses the given string for both connections as it is, with no DBMSType check.
        /// </summary>
        public static bool PrepareConnection(string connectionString)
        {
            bool result = false;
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
                result = true;
            }
            catch
            {
                throw new BRIRARIA_Exception(MainResource.TestConnectionSucceeded, CL_Enums.OperatorCondition.System);
            }
            return result;
        }

        /// <summary>
        /// Builds the connections from explicit values instead of settings. The server branch trims
        /// server, database, user and password. The "SQLCompact" branch uses dbDatabaseName and
        /// dbPassword untrimmed. dbPassword is used as given, without Decrypt2.
        /// </summary>
        public static bool PrepareConnection(string dbServerName, string dbDatabaseName, string integratedSecurity, string dbUserName, string dbPassword, string multipleActiveResultSets)
        {
            bool result = false;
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
                switch (Properties.Settings.Default.DBMSType)
                {
                    case "SQLCompact":
                        string sqlConectioConfiqCompact = string.Format("data source={0} ; password = {1} ", dbDatabaseName, dbPassword);
                        SqlConnectionPublic = new SqlConnection(sqlConectioConfiqCompact);
                        SqlConnectionPublicForView = new SqlConnection(sqlConectioConfiqCompact);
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
                        string sqlConectioConfiq = string.Format(
                        @"data source= {0} ;Initial Catalog= {1} ;Integrated Security= false;User ID= {2} ;Password= {3} ;MultipleActiveResultSets=True", dbServerName.Trim(), dbDatabaseName.Trim(), dbUserName.Trim(), dbPassword.Trim());
                        SqlConnectionPublic = new SqlConnection(sqlConectioConfiq);
                        SqlConnectionPublicForView = new SqlConnection(sqlConectioConfiq);

                        break;

                }
                result = true;
            }
            catch (Exception ex)
            {
                try
                {
                    // The file is written from its start, so an existing log is overwritten from
                    // the beginning, not appended to. The line holds the time as yyyy/MM/dd
                    // HH:mm:ss and the exception message, with each char copied as two raw bytes.
                    using (var fs = new FileStream("ConnectionLog.log", FileMode.OpenOrCreate))
                    {
                        var info = string.Format("{0:yyyy/MM/dd HH:mm:ss} {1}", System.DateTime.Now, ex.Message);
                        byte[] data = new byte[info.Length * sizeof(char)];
                        Buffer.BlockCopy(info.ToCharArray(), 0, data, 0, data.Length);
                        fs.Write(data, 0, data.Count() - 1);
                    }
                }
                catch
                { }
                // Thrown whether or not logging worked, because the empty catch above swallows any
                // error from writing the log.
                throw new BRIRARIA_Exception(MainResource.TestConnectionSucceeded, CL_Enums.OperatorCondition.System);
            }
            return result;
        }
    }

}
