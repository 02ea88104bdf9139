/*
 * Creates a clock record: a new clock with default settings is shown in the settings editor, and
 * OK adds the edited clock to this form's database context and saves it. The context is created
 * with the form and disposed when the form closes, so the editor and its details dialog use it
 * only while the form is open.
 */
using System;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using DeviceManagement.Classes;
using DeviceManagement.Controls;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;

namespace DeviceManagement
{
    /// <summary>
    /// Defines a clock: hosts the clock settings editor on a new clock and stores it on OK.
    /// </summary>
    public class ClockDefinitionForm : Form
    {
        private readonly FingFaceContext _fingFaceContext = ConnectionClass.CreateDataModel();
        internal readonly ClockSettingEditor Editor;

        public ClockDefinitionForm()
        {
            Text = "Define clock";
            ClientSize = new System.Drawing.Size(900, 460);
            Editor = new ClockSettingEditor(_fingFaceContext) { Dock = DockStyle.Fill };
            // The details dialog raises this before it reads the fields the editor did not fill.
            Editor.OnFormLoad += DetailsFormLoad;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += OkButtonClick;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(Editor);
            Controls.Add(buttons);
            CancelButton = cancel;
            Editor.Value = new ClockDevice { IsActive = true, BaudRate = 9600, ReadTimeout = 5000, WriteTimeout = 1000 };
            FormClosed += (s, e) => _fingFaceContext.Dispose();
        }

        private void DetailsFormLoad(object sender, EventArgs e)
        {
            var details = (ClockSettingDetailsForm)sender;
            // The details dialog's baud rate and serial fields are filled from its clock. A serial
            // number that is not all digits, for example one containing letters, leaves
            // ClockSerial as it was.
            details.BaudRate = details.Clock.BaudRate;
            ulong serial;
            if (ulong.TryParse(details.Clock.SerialNumber, out serial))
                details.ClockSerial = serial;
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // If SaveChanges throws, DialogResult is never set and the form stays open. Setting it
            // to OK is what closes the modal form.
            _fingFaceContext.ClockDevices.Add(Editor.Value);
            _fingFaceContext.SaveChanges();
            DialogResult = DialogResult.OK;
        }
    }
}
