/*
 * Drives TransferPersonForm's private handlers by reflection against a fresh compact database file
 * per test instance. Modal dialogs raised inside a handler are answered by a timer: the
 * source-system dialog gets a radio button and connection string, and other boxes have their label
 * text collected into _messages. Each import test opens the form, chooses a source, selects all
 * rows, downloads them into the persons to save and saves, then reads Persons back ordered by
 * Perno. The constructor seeds person 1002 with empty names, card 7002 and section Sales, which
 * the save rules must neither duplicate nor overwrite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Models;
using DeviceManagement.Classes;
using DeviceManagement.Properties;
using DeviceManagement.Tools;
using DeviceManagement.UserAndPermission.Classes;
using DeviceManagement.UserAndPermission.Utility;
using MySql.Data.MySqlClient;
using Xunit;

namespace DeviceManagement.Tests
{
    /// <summary>
    /// TransferPersonForm (import persons from another time-attendance system) driven through its
    /// own handlers: choose the system, select rows, download, find, remove, save into the
    /// program's database (the SQL Server Compact stand-in). The MySQL source is the MariaDB that
    /// .ci/mariadb.sh starts (root/test on 127.0.0.1); the ETS source is the stand-in service of
    /// stubs/EtsDataProviderService.
    /// </summary>
    public class TransferTests : IDisposable
    {
        /// <summary>
        /// A GUID in the file name keeps each instance, and so each fact, on its own database file.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), "dm-transfer-" + Guid.NewGuid().ToString("N") + ".sdf");
        /// <summary>
        /// GetTempFileName creates the empty file at once; StartEts later overwrites it with the
        /// CSV the ETS service reads.
        /// </summary>
        private readonly string _csv = Path.GetTempFileName();
        private readonly List<string> _messages = new List<string>();
        private TransferPersonForm _form;

        public TransferTests()
        {
            // These settings are process-wide; xunit runs the facts of one class one after
            // another, so they are not overwritten mid-test.
            Settings.Default.DBMSType = "SQLCompact";
            ALLSetting.MainDbName = _dbPath;
            ALLSetting.DBPassword = CL_Tools.Encrypt2("111111");
            using (var model = ConnectionClass.CreateDataModel())
            {
                // A stored person with no names yet, and a stored section.
                model.Persons.Add(new Person { Perno = 1002, FirstName = string.Empty, LastName = string.Empty, CardNumber = "7002", Section = new Section { Name = "Sales" } });
                // Seeds the known person whose empty names the imports must fill.
                model.SaveChanges();
            }
        }

        public void Dispose()
        {
            // _form is null when a fact never opened the form.
            _form?.Dispose();
            File.Delete(_dbPath);
            File.Delete(_csv);
        }

        /// <summary>
        /// Reads a form field by name, public or not; an unknown name makes GetField return null
        /// and the call throw.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(TransferPersonForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(_form);
        }

        private void Click(string handler)
        {
            // The form itself is passed as sender; DoEvents then runs queued window messages so
            // controls reflect the handler's work before they are read.
            typeof(TransferPersonForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, new object[] { _form, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Runs a handler while answering its modal dialogs: the system choice gets the given
        /// radio button and connection string; message boxes are read and closed.
        /// </summary>
        private void Answering(string handler, string system = null, string connectionString = "")
        {
            // A WinForms timer ticks on the UI thread, and ShowDialog runs its own message loop,
            // so the tick fires while a handler waits on its modal dialog. Every 50 ms it handles
            // each visible form other than _form.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f != _form && f.Visible).ToList())
                {
                    // The radio button is looked up by the field name passed as system, for
                    // example "_ets" or "_winTasMySql".
                    if (f is SelectTasSystemForm)
                    {
                        ((RadioButton)typeof(SelectTasSystemForm).GetField(system, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Checked = true;
                        ((TextBox)typeof(SelectTasSystemForm).GetField("_connectionString", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text = connectionString;
                    }
                    else
                    {
                        // Only labels placed directly on the box are read; texts of nested labels
                        // are missed.
                        _messages.Add(string.Join(" ", f.Controls.OfType<Label>().Select(l => l.Text)));
                    }
                    // Setting DialogResult on a modal form closes it, and ShowDialog returns OK to
                    // the handler.
                    f.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                Click(handler);
            }
            finally
            {
                // Disposing stops the timer, so it cannot close dialogs of a later step, even when
                // the handler throws.
                timer.Dispose();
            }
        }

        private void OpenForm()
        {
            _form = new TransferPersonForm();
            // Showing the form creates its controls' handles and lets the resx layout apply before
            // sizes are measured.
            _form.Show();
            Application.DoEvents();
        }

        private static List<Person> Stored()
        {
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Section is loaded eagerly because the context is disposed before callers read
                // it; ordering by Perno lets tests compare by position.
                return model.Persons.Include("Section").OrderBy(p => p.Perno).ToList();
            }
        }

        /// <summary>
        /// The layout read from TransferPersonForm.resx: at the size the form opens with, every
        /// control the import is done with lies inside each of its containers (so none is cut or
        /// hidden), and the two lists do not overlap.
        /// </summary>
        [Fact]
        public void ImportControlsAreInsideTheirContainersAtTheOpeningSize()
        {
            OpenForm();
            foreach (var name in new[] { "SelectTASSystemButton", "DownloadButton", "RemovePersonButton", "SelectAllButton", "RefreshButton", "FingSelectAllButton", "SavePersonsButton", "WinTasDataGridView", "etsDgv", "FingerprintPersonCollectionViewer", "FindTASTextBox", "FindTextBox" })
            {
                var control = Field<Control>(name);
                // Bounds are relative to the parent, so they are converted to screen coordinates
                // once and then back into each ancestor's client coordinates.
                var onScreen = control.Parent.RectangleToScreen(control.Bounds);
                // Requires at least 21 by 16 pixels so a control squeezed to almost nothing fails.
                Assert.True(onScreen.Width > 20 && onScreen.Height > 15, name + " is " + onScreen.Size);
                // For example, a button spanning x 300 to 380 inside a container whose client area
                // is 350 wide fails here, since the rectangle is not fully contained.
                for (var container = control.Parent; container != null; container = container.Parent)
                    Assert.True(container.ClientRectangle.Contains(container.RectangleToClient(onScreen)), name + " is cut by " + container.Name);
            }
            var sources = Field<Control>("groupBox1");
            var targets = Field<Control>("groupBox6");
            // Compares the two group boxes' Bounds as their parents report them.
            Assert.False(sources.Bounds.IntersectsWith(targets.Bounds));
        }

        /// <summary>
        /// Base connection string; each test appends its own database name.
        /// </summary>
        private const string MySqlServer = "server=127.0.0.1;port=3306;user id=root;password=test;";

        [Fact]
        public void MySqlPersonsAreFoundDownloadedAndSaved()
        {
            // A random 12-character name keeps runs from colliding; the database is dropped in the
            // finally block.
            var database = "tas_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            using (var connection = new MySqlConnection(MySqlServer))
            {
                connection.Open();
                new MySqlCommand("CREATE DATABASE " + database, connection).ExecuteNonQuery();
                new MySqlCommand("CREATE TABLE " + database + ".Person (Perno BIGINT, CardNo VARCHAR(20), Name VARCHAR(50), Family VARCHAR(50))", connection).ExecuteNonQuery();
                // Rows cover a card number, an empty card number, and personnel number 1002, which
                // matches the seeded person.
                foreach (var row in new[] { new object[] { 2001L, "5001", "Ali", "Rezaei" }, new object[] { 2002L, "", "Sara", "Ahmadi" }, new object[] { 1002L, "7002", "Reza", "Karimi" } })
                {
                    var insert = new MySqlCommand("INSERT INTO " + database + ".Person (Perno, CardNo, Name, Family) VALUES (@perno, @card, @name, @family)", connection);
                    insert.Parameters.AddWithValue("@perno", row[0]);
                    insert.Parameters.AddWithValue("@card", row[1]);
                    insert.Parameters.AddWithValue("@name", row[2]);
                    insert.Parameters.AddWithValue("@family", row[3]);
                    insert.ExecuteNonQuery();
                }
            }
            try
            {
                OpenForm();
                // Chooses the MySQL source and points it at the new database; all three rows must
                // appear in the source grid.
                Answering("SelectTasSystemButtonClick", "_winTasMySql", MySqlServer + "database=" + database);
                var source = Field<DataGridView>("WinTasDataGridView");
                Assert.Equal(3, source.Rows.Count);

                // Find in the source by last name.
                Field<ComboBox>("SelectNameTASComboBox").SelectedIndex = 1;
                Field<MaskedTextBox>("FindTASTextBox").Text = "Ahm";
                // The current cell moves to the first match, and its row is bound to a Person,
                // here 2002 Ahmadi.
                Assert.Equal(2002L, ((Person)source.Rows[source.CurrentCell.RowIndex].DataBoundItem).Perno);

                // Select all, download into the persons to save, then save; the last two answer
                // their dialogs.
                Click("SelectAllButtonClick");
                Answering("DownloadButtonClick");
                Answering("SavePersonsButtonClick");

                var stored = Stored();
                // Three rows are imported but only 2001 and 2002 are new, so 1002 appears once.
                Assert.Equal(new[] { 1002L, 2001L, 2002L }, stored.Select(p => p.Perno));
                // The stored person with empty names gets the source's names and is not duplicated.
                Assert.Equal("Reza-Karimi", stored[0].FirstName + "-" + stored[0].LastName);
                Assert.Equal("5001", stored[1].CardNumber);
                // An empty card number becomes the personnel number.
                Assert.Equal("2002", stored[2].CardNumber);
                // A message names 1002, the person that was already stored.
                Assert.Contains(_messages, m => m.Contains("1002"));
            }
            finally
            {
                using (var connection = new MySqlConnection(MySqlServer))
                {
                    connection.Open();
                    new MySqlCommand("DROP DATABASE " + database, connection).ExecuteNonQuery();
                }
            }
        }

        private IDisposable StartEts(params string[] lines)
        {
            // The CSV starts with a header naming the columns the service reads.
            File.WriteAllLines(_csv, new[] { "Perno,FirstName,LastName,CardNumber,SectionName" }.Concat(lines));
            // Binding to port 0 lets the system pick a free port; the listener is stopped so the
            // service can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Settings.Default.EtsDataProviderAddress = "http://127.0.0.1:" + port + "/EtsGeneralDataProviderService.asmx";
            // The returned object stops the service when disposed.
            return EtsDataProviderService.EtsGeneralDataProviderService.Open(Settings.Default.EtsDataProviderAddress, _csv);
        }

        [Fact]
        public void EtsPersonsAreDownloadedAndSaved()
        {
            // The second row has an empty card number.
            using (StartEts("3001,Ali,Rezaei,5001,Sales", "3002,Sara,Ahmadi,,Sales"))
            {
                OpenForm();
                Answering("SelectTasSystemButtonClick", "_ets");
                // On failure the collected messages are shown, which helps when the service could
                // not be reached.
                Assert.True(Field<DataGridView>("etsDgv").Rows.Count == 2, string.Join("; ", _messages));
                Click("SelectAllButtonClick");
                Answering("DownloadButtonClick");
                Answering("SavePersonsButtonClick");
            }

            var stored = Stored().Where(p => p.Perno > 3000).ToList();
            // 3002's empty card number was replaced by its personnel number.
            Assert.Equal(new[] { "3001 Ali Rezaei 5001", "3002 Sara Ahmadi 3002" }, stored.Select(p => p.Perno + " " + p.FirstName + " " + p.LastName + " " + p.CardNumber));
            // Every saved ETS person has IsIoAllowed set.
            Assert.True(stored.All(p => p.IsIoAllowed));
        }

        /// <summary>
        /// The save step's rules: a known personnel number is not added again (only its empty
        /// fields are filled), a second download of the same rows adds nothing, an existing section
        /// is reused and a new one is made once, and removed persons are not saved.
        /// </summary>
        [Fact]
        public void KnownPersonsAndSectionsAreNotDuplicatedAndRemovedPersonsAreNotSaved()
        {
            // 1002 repeats the seeded person with a different card; 3001 uses the existing Sales
            // section; 3002 to 3004 share Finance, which does not exist yet.
            using (StartEts("1002,Reza,Karimi,9999,Sales", "3001,Ali,Rezaei,5001,Sales", "3002,Sara,Ahmadi,5002,Finance", "3003,Mina,Tehrani,5003,Finance", "3004,Omid,Nouri,5004,Finance"))
            {
                OpenForm();
                Answering("SelectTasSystemButtonClick", "_ets");
                Click("SelectAllButtonClick");
                Answering("DownloadButtonClick");
                // Downloading again must leave five entries, not ten.
                Answering("DownloadButtonClick");

                var target = Field<BRIRARIA.Information.Controls.PersonCollectionViewer>("FingerprintPersonCollectionViewer");
                Assert.Equal(5, target.BindingSource.Count);
                // Find among the persons to save by personnel number (the masked search box).
                Field<ComboBox>("SelectNameComboBox").SelectedIndex = 0;
                // Index 0 chooses search by personnel number, and the current item moves to 3003.
                Field<MaskedTextBox>("FindTextBox").Text = "3003";
                Assert.Equal(3003L, target.Current.Perno);
                // Only 3004 is left selected, so only it is removed before saving.
                target.ClearSelection();
                target.SelectItem(3004);
                Click("RemovePersonButtonClick");
                Answering("SavePersonsButtonClick");
            }

            var stored = Stored();
            Assert.Equal(new[] { 1002L, 3001L, 3002L, 3003L }, stored.Select(p => p.Perno));
            // Names were empty and are filled; card 7002 was not empty and keeps its value instead
            // of 9999.
            Assert.Equal("Reza Karimi 7002", stored[0].FirstName + " " + stored[0].LastName + " " + stored[0].CardNumber);
            Assert.Contains(_messages, m => m.Contains("1002"));
            using (var model = ConnectionClass.CreateDataModel())
            {
                // Exactly two sections exist: Sales was reused and Finance was created once.
                Assert.Equal(new[] { "Finance", "Sales" }, model.Sections.Select(s => s.Name).OrderBy(n => n).ToArray());
            }
            Assert.Equal("Sales", stored[1].Section.Name);
            // 3002 and 3003 point to the same Finance row.
            Assert.Equal(stored[2].Section.Id, stored[3].Section.Id);
        }
    }
}
