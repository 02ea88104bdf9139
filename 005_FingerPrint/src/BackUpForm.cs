/*
 * Proposes a backup file name and path built from the main database name and a date string, keeps
 * the name and path boxes in step as the user edits them or picks a file, and on accept passes the
 * path to ConnectionClass.DataBaseBackUp, reports the outcome in a modal message and closes.
 * _tempFileName holds the name last written into the path so that a later rename can find and
 * replace it.
 */
using System;
using System.Windows.Forms;
using FingerPrint.Classes;



namespace FingerPrint
{
    public partial class BackUpForm : Form
    {
        private string _tempFileName;
        private string _successMessage = "Backup file Successfuly create";
        private string _unsuccessMessage = "Can not create Backup !!!";
        public BackUpForm()
        {
            InitializeComponent();
        }



        private void BackUpForm_Load(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.Language == "fa-IR")
            {
                _successMessage = "فايل پشتيبان با موفقیت ايجاد شد";
                _unsuccessMessage = "عدم موفقیت در ایجاد فایل پشتیبان";
            }

            if (Properties.Settings.Default.DBMSType == "SQLCompact")
            {
                // Slashes are stripped from the date string and any ":\" removed, so the name has
                // no path separators.
                backupNameTextBox.Text = (UserAndPermission.Classes.ALLSetting.MainDbName + "_db_" + new UserAndPermission.Utility.CL_FarsiDate().ToString().Replace("/", null)).Replace(":\\", "");
                // Records the name now embedded in the path, which backupNameTextBox_Leave later
                // searches for.
                _tempFileName = backupNameTextBox.Text.Trim();
                BackupPathTextBox.Text = "C:\\" + _tempFileName + ".sdf";
            }
            else
            {
                backupNameTextBox.Text = (UserAndPermission.Classes.ALLSetting.MainDbName + "_db_" + new UserAndPermission.Utility.CL_FarsiDate().ToString().Replace("/", null)).Replace(":\\", "");
                _tempFileName = backupNameTextBox.Text.Trim();
                BackupPathTextBox.Text = "C:\\" + _tempFileName + ".bak";
            }

        }

        private void AcceptButtonClick(object sender, EventArgs e)
        {
            CreateBackup();
            // The form closes whatever the backup result, after the message box has been
            // dismissed.
            Close();
        }

        private void SelectPathButtonClick(object sender, EventArgs e)
        {
            var dlgSave = new SaveFileDialog { DefaultExt = "bak", FileName = backupNameTextBox.Text, Filter = @"Back Up file (*.bak)|*.bak" };
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                BackupPathTextBox.Text = dlgSave.FileName.Trim();
                // When the check fails, the name is taken from the last backslash onward, e.g.
                // "D:\x\abc.bak" gives "\abc.bak", then Substring(1, 8 - 5) gives "abc", dropping
                // the backslash and ".bak".
                if (!BackupPathTextBox.Text.Contains("//" + backupNameTextBox.Text + ".bak"))
                {
                    backupNameTextBox.Text = BackupPathTextBox.Text.Substring(BackupPathTextBox.Text.LastIndexOf("\\"));
                    backupNameTextBox.Text = backupNameTextBox.Text.Substring(1, backupNameTextBox.Text.Length - 5);
                }
            }
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            Close();
        }


        private void CreateBackup()
        {
            // Any exception from the backup call is shown as its message instead of propagating to
            // the click handler.
            try
            {
                if (ConnectionClass.DataBaseBackUp(BackupPathTextBox.Text, UserAndPermission.Classes.ALLSetting.MainDbName))
                {
                    new UserAndPermission.FrmGenMessage(_successMessage, UserAndPermission.Enums.CL_Enums.DialogResultType.Ok).ShowDialog();
                }
                else
                {
                    new UserAndPermission.FrmGenMessage(_unsuccessMessage, UserAndPermission.Enums.CL_Enums.DialogResultType.Ok).ShowDialog();
                }
            }
            catch (Exception exp)
            {
                new UserAndPermission.FrmGenMessage(exp.Message, UserAndPermission.Enums.CL_Enums.DialogResultType.Ok).ShowDialog();
            }

        }

        private void backupNameTextBox_Leave(object sender, EventArgs e)
        {
            // A blank name leaves the path untouched.
            if (backupNameTextBox.Text.Trim() != "")
            {
                // Replaces every occurrence of the old name in the path, e.g. "C:\db_1.bak" with
                // old "db_1" and new "db_2" becomes "C:\db_2.bak".
                BackupPathTextBox.Text = BackupPathTextBox.Text.Replace(_tempFileName, backupNameTextBox.Text.Trim());
                _tempFileName = backupNameTextBox.Text.Trim();
            }
        }

        private void BackupPathTextBoxLeave(object sender, EventArgs e)
        {
            // This is a substring test; for SQL Compact a path containing ".sdf" is kept as it
            // is.
            if (!BackupPathTextBox.Text.Contains(".bak") && !(Properties.Settings.Default.DBMSType == "SQLCompact" && BackupPathTextBox.Text.Contains(".sdf")))
            {
                // A blank name appends "a.bak" directly; otherwise a trailing backslash is trimmed
                // before the name is added, so "D:\out\" with name "db" becomes "D:\out\db.bak".
                if (backupNameTextBox.Text.Trim() == "")
                    BackupPathTextBox.Text += "a.bak";
                else
                    BackupPathTextBox.Text = BackupPathTextBox.Text.TrimEnd('\\') + @"\" + backupNameTextBox.Text.Trim() + ".bak";
            }
        }


    }
}
