/*
 * A fixed-size modal dialog that asks for the database server, database, user and password in a
 * two-column table. The first three boxes start from the saved Settings values, while the password
 * box starts empty and masks its text. The getters read the boxes' current text, so callers read
 * them after ShowDialog returns OK. The form itself writes nothing back to Settings.
 */
using System.Windows.Forms;
using DeviceManagement.Properties;

namespace DeviceManagement.UserAndPermission
{
    /// <summary>
    /// Asks for the database server, database name, user and password (plain text; the caller
    /// encrypts the password). OK and Cancel answer through DialogResult.
    /// </summary>
    public class ServerSettingForm : Form
    {
        /// <summary>
        /// Field initializers run before the constructor body, so Settings is read once, when the
        /// form is created.
        /// </summary>
        private readonly TextBox _serverName = new TextBox { Text = Settings.Default.ServerName };
        private readonly TextBox _databaseName = new TextBox { Text = Settings.Default.DatabaseName };
        private readonly TextBox _userName = new TextBox { Text = Settings.Default.UserName };
        private readonly TextBox _password = new TextBox { UseSystemPasswordChar = true };

        public ServerSettingForm()
        {
            Text = "Server";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            // Column 0 sizes to the widest label and column 1 takes the remaining width.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            // Each AddRow adds a label and then a box, filling the two columns in turn, so call
            // order fixes row order.
            AddRow(table, "Server", _serverName);
            AddRow(table, "Database", _databaseName);
            AddRow(table, "User", _userName);
            AddRow(table, "Password", _password);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // OK and Cancel come after the last row, OK in the label column and Cancel beside it.
            table.Controls.Add(ok);
            table.Controls.Add(cancel);
            Controls.Add(table);
            // Enter clicks OK and Esc clicks Cancel; each button's DialogResult closes the modal
            // dialog with that answer.
            AcceptButton = ok;
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(360, 160);
        }

        /// <summary>
        /// Docking the box to Fill stretches it across its cell; the label is anchored left.
        /// </summary>
        private static void AddRow(TableLayoutPanel table, string caption, TextBox box)
        {
            box.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(box);
        }

        public string ServerName { get { return _serverName.Text; } }
        public string DatabaseName { get { return _databaseName.Text; } }
        public string UserName { get { return _userName.Text; } }
        public string Password { get { return _password.Text; } }
    }
}
