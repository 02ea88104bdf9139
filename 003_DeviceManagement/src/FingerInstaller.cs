/*
 * Installer class run by the setup framework, with each override calling the base implementation
 * first. Install writes an empty marker file when the "LanguageValue" context parameter is "1".
 * Uninstall deletes per-user subfolders whose names contain "FingerPrint" and ignores any error.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Reflection;
using System.IO;

namespace DeviceManagement
{
    /// <summary>
    /// Summary description for FingerInstaller.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class FingerInstaller : System.Configuration.Install.Installer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FingerInstaller()
        {
            // This call is required by the Designer.
            InitializeComponent();
        }

        public override void Install(System.Collections.IDictionary savedState)
        {
            base.Install(savedState);
            // A missing parameter yields null, so any value other than "1", or none at all, leaves
            // no marker.
            if (Context.Parameters["LanguageValue"] == "1")
            {
                // The name is appended with no separator, so "C:\App\X.exe" gives
                // "C:\App\X.exeIsEnglish".
                File.Create(Assembly.GetExecutingAssembly().Location + "IsEnglish");
            }
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
            // Any exception during cleanup is swallowed, so the uninstall still completes.
            try
            {
                string entAT_Folder = System.Environment.GetEnvironmentVariable("USERPROFILE") + @"\Local Settings\Application Data\briraria";
                if (Directory.Exists(entAT_Folder))
                {
                    DirectoryInfo di = new DirectoryInfo(entAT_Folder);
                    foreach (DirectoryInfo dir in di.GetDirectories())
                    {
                        // Contains is case-sensitive, so a folder named "fingerprint" is kept.
                        if (dir.Name.Contains("FingerPrint"))
                        {
                            // The true argument deletes the folder along with all its files and
                            // subfolders.
                            Directory.Delete(dir.FullName, true);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
