/*
 * Dialog forms that let the user pick clocks, persons or an import source. Each form builds its
 * content control and passes it to ListFormBase.Build, which docks it above an OK and Cancel row.
 * After the dialog closes, the caller reads the chosen items or settings from the public viewers
 * and properties. Forms that open their own database context dispose of it when they close or are
 * disposed. ClockListForm instead works on a context its caller supplies.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using BRIRARIA.Information.Controls;
using DeviceManagement.Classes;
using DeviceManagement.Controls;

namespace DeviceManagement.Tools
{
    /// <summary>
    /// Base of the pick lists: a body control above OK and Cancel.
    /// </summary>
    public class ListFormBase : Form
    {
        protected void Build(string caption, Control body)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(700, 450);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // The body is added before the button panel, so its fill stops at the panel. The
            // buttons' DialogResult values close the dialog, and Enter and Esc press OK and
            // Cancel.
            body.Dock = DockStyle.Fill;
            Controls.Add(body);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>
    /// Picks clocks of the database.
    /// </summary>
    public class ClockListForm : ListFormBase
    {
        public ClockSettingCollectionViewer clockSettingCollectionViewer1 = new ClockSettingCollectionViewer();

        public ClockListForm(FingFaceContext fingFaceContext)
        {
            Build("Clocks", clockSettingCollectionViewer1);
            // The clock list is loaded once, when the form is built. The passed context is not
            // disposed here; keeping it open and disposing of it stays with the caller.
            clockSettingCollectionViewer1.DataSource = fingFaceContext.ClockDevices.ToList();
        }
    }

    /// <summary>
    /// Picks persons of the database.
    /// </summary>
    public class FrmPersonList : ListFormBase
    {
        public PersonCollectionViewer personCollectionViewer1 = new PersonCollectionViewer();
        private readonly FingFaceContext _fingFaceContext = ConnectionClass.CreateDataModel();

        public FrmPersonList()
        {
            Build("Persons", personCollectionViewer1);
            personCollectionViewer1.DataSource = _fingFaceContext.Persons.ToList();
            // The picked persons' links are read after the dialog closes (lazy loading), so the
            // context lives until the form is disposed.
            Disposed += (s, e) => _fingFaceContext.Dispose();
        }
    }

    /// <summary>
    /// Picks the persons assigned to a clock: choosing a clock lists its persons.
    /// </summary>
    public class AssignClockToPersonListForm : ListFormBase
    {
        public PersonCollectionViewer ClockPersonsCollectionViewer = new PersonCollectionViewer();
        private readonly ClockSettingCollectionViewer _clocks = new ClockSettingCollectionViewer();
        private readonly FingFaceContext _fingFaceContext = ConnectionClass.CreateDataModel();

        public AssignClockToPersonListForm()
        {
            var split = new SplitContainer();
            _clocks.Dock = DockStyle.Fill;
            ClockPersonsCollectionViewer.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(_clocks);
            split.Panel2.Controls.Add(ClockPersonsCollectionViewer);
            Build("Clock persons", split);
            // Each clock's persons are loaded in the same query as the clocks, so selecting a
            // clock only copies its Persons into the right-hand list.
            _clocks.DataSource = _fingFaceContext.ClockDevices.Include("Persons").ToList();
            _clocks.SelectionChanged += (s, e) =>
            {
                // With no current clock, the persons list keeps what it last showed.
                if (_clocks.Current != null)
                {
                    ClockPersonsCollectionViewer.DataSource = _clocks.Current.Persons.ToList();
                }
            };
            FormClosed += (s, e) => _fingFaceContext.Dispose();
        }
    }

    /// <summary>
    /// Chooses the time-attendance system to import persons from: Winkart (SQL Server), ETS (web
    /// service), or WinTas (MySQL, else the Access file of the settings).
    /// </summary>
    public class SelectTasSystemForm : ListFormBase
    {
        /// <summary>
        /// The four radio buttons share one panel, so checking one unchecks the others. Winkart is
        /// the starting choice.
        /// </summary>
        private readonly RadioButton _winkart = new RadioButton { Text = "Winkart", AutoSize = true, Checked = true };
        private readonly RadioButton _ets = new RadioButton { Text = "ETS", AutoSize = true };
        private readonly RadioButton _winTasMySql = new RadioButton { Text = "WinTas (MySQL)", AutoSize = true };
        private readonly RadioButton _winTasAccess = new RadioButton { Text = "WinTas (Access)", AutoSize = true };
        private readonly TextBox _databaseName = new TextBox { Width = 400 };
        private readonly TextBox _connectionString = new TextBox { Width = 400 };

        public SelectTasSystemForm()
        {
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[]
            {
                _winkart, _ets, _winTasMySql, _winTasAccess,
                new Label { Text = "Database name", AutoSize = true }, _databaseName,
                new Label { Text = "Connection string", AutoSize = true }, _connectionString
            });
            // Build sets a 700 by 450 client size, so this smaller size has to be set after it.
            Build("Time-attendance system", panel);
            ClientSize = new System.Drawing.Size(450, 300);
        }

        /// <summary>
        /// WinTas (Access) has no property of its own; it is the choice when none of the three
        /// flags is true. The database name and connection string are returned as typed, without
        /// checks.
        /// </summary>
        public bool IsWinkart { get { return _winkart.Checked; } }
        public bool IsEts { get { return _ets.Checked; } }
        public bool IsMysqlDb { get { return _winTasMySql.Checked; } }
        public string DatabaseName { get { return _databaseName.Text; } }
        public string ConnectionString { get { return _connectionString.Text; } }
    }
}
