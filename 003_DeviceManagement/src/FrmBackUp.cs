#region Using Directives

using System;
using System.IO;
using System.Windows.Forms;
using DeviceManagement.Classes;
using DeviceManagement.Properties;
using DeviceManagement.UserAndPermission;
using DeviceManagement.UserAndPermission.Classes;
using DeviceManagement.UserAndPermission.Enums;
using DeviceManagement.UserAndPermission.Utility;

#endregion

namespace DeviceManagement {
	public partial class FrmBackUp : Form {
        #region Field

        private string tempFileName;
        private string successMessage = "Backup file Successfuly create";
        private string unsuccessMessage = "Can not create Backup !!!";
        #endregion

        #region Constructor
        public FrmBackUp() {
            InitializeComponent();
        }
        #endregion

        #region Event Method

        /// <summary>
        ///     Creates the backup file, reports the result and closes this Form
        /// </summary>
        private void AcceptButtonClick(object sender, EventArgs e) {
            // CreateBackup shows a modal message, so the form closes only after the user dismisses
            // it, whatever the outcome.
            CreateBackup();
            Close();
        }

        /// <summary>
        ///     Shows the Save File Dialog
        /// </summary>
        private void SelectPathButtonClick(object sender, EventArgs e) {
            var savefiledialog = new SaveFileDialog();
            savefiledialog.DefaultExt = "bak";
            savefiledialog.FileName = backupNameTextBox.Text;
            savefiledialog.Filter = "Back Up file (*.bak)|*.bak";
            if (savefiledialog.ShowDialog() == DialogResult.OK) {
                BackupPathTextBox.Text = savefiledialog.FileName.Trim();
                if (!BackupPathTextBox.Text.Contains("//" + backupNameTextBox.Text + ".bak")) {
                    // Takes the text from the last backslash or slash onward, then drops that
                    // separator and the 4-character ".bak". For example, "C:\x\mydb.bak" gives
                    // "\mydb.bak" (9 chars), then Substring(1, 4) gives "mydb". The path must
                    // contain a backslash or slash, or Substring throws.
                    backupNameTextBox.Text = BackupPathTextBox.Text.Substring(BackupPathTextBox.Text.LastIndexOfAny(new[] { '\\', '/' }));
                    backupNameTextBox.Text = backupNameTextBox.Text.Substring(1,
                                                                              backupNameTextBox.Text.Length - 5);
                }
            }
        }

        /// <summary>
        ///     Cancels this Form
        /// </summary>
        private void CancelButtonClick(object sender, EventArgs e) {
            Close();
        }
        #endregion

        #region Method
        private void CreateBackup()
        {
            try
            {
                if (ConnectionClass.DataBaseBackUp(BackupPathTextBox.Text,ALLSetting.MainDbName))
                {
                    new FrmGenMessage(successMessage, CL_Enums.DialogResultType.Ok).ShowDialog();
                }
                else
                {
                    new FrmGenMessage(unsuccessMessage, CL_Enums.DialogResultType.Ok).ShowDialog();
                }
            }
            catch (Exception exp)
            {
                // The exception text is shown as it is, without the Persian translation.
                new FrmGenMessage(exp.Message, CL_Enums.DialogResultType.Ok).ShowDialog();
            }
        }
		#region TextChange

      
        /// <summary>
        ///     set Text of TextBox
        /// </summary>
        private void backupNameTextBox_Leave(object sender, EventArgs e) {
            if (backupNameTextBox.Text.Trim() != "") {
                // Every occurrence of the previous name in the path is replaced. tempFileName must
                // hold the name currently in the path, which Load sets up.
                BackupPathTextBox.Text = BackupPathTextBox.Text.Replace(tempFileName,
                                                                        backupNameTextBox.Text.Trim());
                tempFileName = backupNameTextBox.Text.Trim();
            }
        }

        private void BackupPathTextBoxLeave(object sender, EventArgs e) {
            // The ".bak" check matches anywhere in the text, not only at the end.
            if (!BackupPathTextBox.Text.Contains(".bak")) {
                if (backupNameTextBox.Text.Trim() == "") {
                    BackupPathTextBox.Text += "a.bak";
                }
                else {
                    // The file name is added under the typed folder path.
                    BackupPathTextBox.Text = BackupPathTextBox.Text.TrimEnd('\\') + @"\" + backupNameTextBox.Text.Trim() + ".bak";
                }
            }
        }

        private void BackUpForm_Load(object sender, EventArgs e)
        {
            if (Settings.Default.Language == "fa-IR")
            {
                successMessage = "فايل پشتيبان با موفقیت ايجاد شد";
                unsuccessMessage = "عدم موفقیت در ایجاد فایل پشتیبان";
            }
            // The default name is the database's file name (MainDbName is a full path on
            // SQLCompact) with the date, its slashes removed, so it has no path separators.
            backupNameTextBox.Text = Path.GetFileName(ALLSetting.MainDbName) + "_db_" + (new CL_FarsiDate().ToString()).Replace("/", null);
            tempFileName = backupNameTextBox.Text.Trim();
            BackupPathTextBox.Text = @"C:\" + tempFileName + ".bak";
        }
        #endregion

        #endregion
    }
}
