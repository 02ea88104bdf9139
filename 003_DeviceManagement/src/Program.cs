/*
 * Starts the Windows Forms application. It applies the saved UI language, honouring a one-time
 * English marker file, and shows the login dialog. If no other instance is running, it loads
 * fingerprints into the shared static FingerRepository on a worker thread while the main form
 * runs. The main form is reopened with the current language each time IsLanguageChanged is set
 * during a run. ExecuteSqlNonQuery runs one statement in a transaction and reports success as a
 * bool.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using DeviceManagement.Classes;
using DeviceManagement.MessageBoxes;
using DeviceManagement.Properties;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using BrirariaClocks;
using System.IO;
using System.Threading;
using System.Globalization;

namespace DeviceManagement
{
    static class Program
    {
        public static BackgroundWorker LoadDataBackgroundWorker = new BackgroundWorker();
        public static bool LoadMainPage;
        /// <summary>
        /// Starts true so the main-form loop below runs at least once.
        /// </summary>
        public static bool IsLanguageChanged = true;
        public static FingerRepository FingerRepository { get; private set; }

        static Program()
        {
            FingerRepository = new FingerRepository();
        }
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LoadDataBackgroundWorker.DoWork += LoadDataBackgroundWorkerDoWork;

            // The marker name is appended straight to the assembly's full path, so for app.exe the
            // marker is app.exeIsEnglish beside it.
            string isenglishfile = Assembly.GetExecutingAssembly().Location + "IsEnglish";
            Logger.Enable = true;
            if (File.Exists(isenglishfile))
            {
                // Deleting the marker makes the English switch one-time; later starts keep
                // whatever language is saved.
                File.Delete(isenglishfile);
                Settings.Default.Language = "en-US";
                Settings.Default.Save();
            }
            Settings.Default.MainFormLoad = false;
            Settings.Default.Save();
            // Set before the login form is created so its resources load in the saved language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.Language);

            var t = new FrmLogin();
            if (t.ShowDialog().Equals(DialogResult.OK))
            {
                if (DeviceManagement.Classes.SingleApplication.Run())
                {

                    LoadData();

                    if (LoadDataBackgroundWorker.IsBusy != true)
                    {
                        // The load runs alongside the main form, so FingerRepository.Fingerprints
                        // may still be incomplete while the worker is busy.
                        LoadDataBackgroundWorker.RunWorkerAsync();
                    }
                    while (IsLanguageChanged)
                    {
                        // Cleared before each run; the loop repeats only if something sets it true
                        // while frmMain is open and the run call returns true.
                        IsLanguageChanged = false;
                        if (DeviceManagement.Classes.SingleApplication.Run(new frmMain()))
                        {
                            // The possibly changed language is applied before the next iteration
                            // builds a new frmMain.
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Settings.Default.Language);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    BRIRARIAMessageBoxOk.Show(MainResource.ThisApplicationIsAlreadyRunning, string.Empty, MessageBoxButtons.OK);
                }
            }
        }
        /// <summary>
        /// loads fingerprints to memory
        /// </summary>
        static void LoadDataBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            var dataContext = ConnectionClass.CreateDataModel();
            // Adds to the shared repository list from the worker thread.
            FingerRepository.Fingerprints.AddRange(dataContext.FingerPrints);
            try
            {
                // Dispose errors are shown in a message box instead of ending the worker with an
                // error.
                dataContext.Dispose();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString());
            }
        }
        /// <summary>
        /// Loads data to memory
        /// </summary>
        static void LoadData()
        {
            // The Person flag is set first and cleared last, so the ClockDevice flag is set and
            // cleared inside it.
            Person.IsLoading = true;
            ClockDevice.IsLoading = true;
            ClockDevice.IsLoading = false;
            Person.IsLoading = false;
        }
        /// <summary>
        /// Returns true only after a commit; returns false after a rollback on SqlException, or for
        /// any other exception, including a failed connection open.
        /// </summary>
        public static bool ExecuteSqlNonQuery(string query)
        {
            try
            {
                var sqlConnection = new SqlConnection(ConnectionClass.SqlConnectionPublicForView.ConnectionString);
                var cmd = new SqlCommand(query, sqlConnection);
                if (sqlConnection.State == ConnectionState.Closed)
                {
                    sqlConnection.Open();
                }
                // Runs the whole query as one ReadCommitted transaction, so its effects commit or
                // roll back together.
                var sqlTransaction = sqlConnection.BeginTransaction(IsolationLevel.ReadCommitted, "MyTransaction");
                try
                {
                    cmd.Transaction = sqlTransaction;
                    cmd.ExecuteNonQuery();
                    sqlTransaction.Commit();
                    return true;
                }
                catch (SqlException)
                {
                    sqlTransaction.Rollback();
                    return false;
                }
                finally
                {
                    // Runs on both the commit and rollback paths, so the connection, command and
                    // transaction are released either way.
                    sqlConnection.Dispose();
                    cmd.Dispose();
                    sqlTransaction.Dispose();
                }

            }
            catch
            {
                return false;
            }
        }
    }

}
