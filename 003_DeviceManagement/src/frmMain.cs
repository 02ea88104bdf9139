/*
 * Builds the main window's menu in code: a Screens menu whose items each open a new form modally,
 * and a Language menu. Choosing a language saves the culture, sets Program.IsLanguageChanged and
 * closes the window. On load it records whether any ST_Vision clock exists and saves MainFormLoad.
 * On close it disposes the clocks in OpenedClocks and, unless the language changed, marks the
 * signed-in user offline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Other;
using DeviceManagement.Classes;
using DeviceManagement.Properties;
using DeviceManagement.UserAndPermission;
using DeviceManagement.UserAndPermission.Variables;

namespace DeviceManagement
{
    /// <summary>
    /// The main window: one menu item per screen, and the language switch (Program's loop
    /// rebuilds this window under the new culture).
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Clocks opened by FrmDeviceManagement; disposed when the main window closes.
        /// </summary>
        public static List<ClockDeviceControl> OpenedClocks = new List<ClockDeviceControl>();
        /// <summary>
        /// Whether the database holds an ST_Vision clock (FrmDefinePerson then shows sections).
        /// </summary>
        public static bool HasST_Vision;

        public frmMain()
        {
            Text = "Device Management";
            WindowState = FormWindowState.Maximized;
            var menu = new MenuStrip();
            var screens = new ToolStripMenuItem("Screens");
            screens.DropDownItems.Add(Item("Devices and templates", () => new FrmDeviceManagement(), true));
            screens.DropDownItems.Add(Item("Define clocks", () => new ClockDefinitionForm(), true));
            // Enabled is worked out once, while the window is built, so a change in permissions
            // shows only when the window is built again.
            screens.DropDownItems.Add(Item("Define persons", () => new FrmDefinePerson(),
                PermissionClass.IsValidUser(PermissionsEnum.AddDefinePerson | PermissionsEnum.EditDefinePerson | PermissionsEnum.DeleteDefinePerson)));
            screens.DropDownItems.Add(Item("Assign clocks to persons", () => new FrmAssignClockToPerson(), true));
            screens.DropDownItems.Add(Item("Transfer persons", () => new TransferPersonForm(), true));
            screens.DropDownItems.Add(Item("Back up", () => new FrmBackUp(), true));
            screens.DropDownItems.Add(Item("Users and permissions", () => new FrmUserPermission(), PermissionClass.IsValidUser(PermissionsEnum.EditAccess)));
            screens.DropDownItems.Add(new ToolStripSeparator());
            // Closing raises FormClosed, which marks the user offline because IsLanguageChanged is
            // not set on this path.
            screens.DropDownItems.Add("Exit", null, (s, e) => Close());
            var language = new ToolStripMenuItem("Language");
            language.DropDownItems.Add(LanguageItem("English", "en-US"));
            language.DropDownItems.Add(LanguageItem("فارسی", "fa-IR"));
            menu.Items.Add(screens);
            menu.Items.Add(language);
            MainMenuStrip = menu;
            Controls.Add(menu);
            Load += FrmMainLoad;
            FormClosed += FrmMainFormClosed;
        }

        /// <summary>
        /// Each click calls the factory for a fresh form and disposes it once ShowDialog returns.
        /// </summary>
        private static ToolStripMenuItem Item(string text, Func<Form> create, bool enabled)
        {
            // Modal: FrmDefinePerson and TransferPersonForm dispose their context on Leave.
            return new ToolStripMenuItem(text, null, (s, e) =>
            {
                using (var form = create())
                {
                    form.ShowDialog();
                }
            }) { Enabled = enabled };
        }

        private ToolStripMenuItem LanguageItem(string text, string culture)
        {
            // Checked marks the item whose culture matches the saved Language.
            return new ToolStripMenuItem(text, null, (s, e) =>
            {
                // The culture is saved before closing so it survives the rebuild.
                Settings.Default.Language = culture;
                Settings.Default.Save();
                // Set before Close, because FormClosed reads it to decide whether to mark the user
                // offline.
                Program.IsLanguageChanged = true;
                Close();
            }) { Checked = Settings.Default.Language == culture };
        }

        private void FrmMainLoad(object sender, EventArgs e)
        {
            using (var model = ConnectionClass.CreateDataModel())
            {
                // HasST_Vision is static and set only here, so other forms see the value from the
                // last load of this window.
                HasST_Vision = model.ClockDevices.Any(c => c.Model == ClockDeviceType.ST_Vision);
            }
            Settings.Default.MainFormLoad = true;
            Settings.Default.Save();
        }

        private void FrmMainFormClosed(object sender, FormClosedEventArgs e)
        {
            // OpenedClocks is static and outlives this window, so it is cleared after disposing to
            // keep a rebuilt window from disposing the same clocks again.
            foreach (var clock in OpenedClocks)
            {
                clock.Dispose();
            }
            OpenedClocks.Clear();
            if (!Program.IsLanguageChanged)
            {
                // Needs MainUser to be set; a null MainUser throws here.
                ConnectionClass.SetUserOffLine(CL_Variable.MainUser.Id);
            }
        }
    }
}
