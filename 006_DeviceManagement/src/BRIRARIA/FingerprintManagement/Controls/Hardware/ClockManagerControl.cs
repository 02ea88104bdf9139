/*
 * Shows one ClockControl per tab page and uses each clock's ClockSetting.ID to find its page.
 * AddClock creates a clock page or returns the one already open for that ID. Pages are removed by
 * the close button or when a clock raises CloseTab. A 500 ms timer blinks the icons of clocks
 * needing attention, and the select button lists every page in a context menu with its state icon.
 * All lookups cast page.Controls[0] to ClockControl, and the tab strip and buttons are hidden
 * whenever no page remains.
 */
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using performaince;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public class ClockManagerControl : UserControl
    {
        private IContainer components;
        public event EventHandler DropClock;

        public ClockManagerControl()
        {
            InitializeComponent();
        }

        public ClockControl AddClock(
            ClockSetting clockSetting, FingerPrintCodeFirstContext fingerprintModel, BindingList<FingerPrint> dbfingerprints)
        {
            // On the first clock, the tab control and both buttons are shown, and the buttons are
            // moved to this control and brought to the front so they draw above the tab control.
            if (!tabControlClocks.Visible)
            {
                tabControlClocks.Visible = true;
                btnCloseCurrentPage.Visible = true;
                btnSelectTabPage.Visible = true;
                btnCloseCurrentPage.Parent = this;
                btnCloseCurrentPage.BringToFront();
                btnSelectTabPage.Parent = this;
                btnSelectTabPage.BringToFront();
            }

            // If a page for the same ID exists, its clock is returned and the new context and
            // fingerprint list are ignored.
            foreach (var page in tabControlClocks.TabPages.Cast<TabPage>()
                .Where(page => ((ClockControl)page.Controls[0]).ClockSetting.ID == clockSetting.ID))
                return (ClockControl)page.Controls[0];

            var clock = new ClockControl(clockSetting, fingerprintModel, dbfingerprints)
            {
                Dock = DockStyle.Fill
            };

            // Lets the clock remove its own page through CloseClockTab.
            clock.CloseTab += CloseClockTab;

            // Image 0 is the connected-state icon until the timer or state changes it.
            var tabPage = new TabPage(clockSetting.Name) { ImageIndex = 0 };
            tabPage.Controls.Add(clock);
            tabControlClocks.TabPages.Add(tabPage);
            tabControlClocks.TabPages[tabControlClocks.TabPages.Count - 1].Select();

            return clock;
        }

        private void ClockManagerControlLoad(object sender, EventArgs e)
        {
            tabControlClocks.RightToLeftLayout = (this.RightToLeft == RightToLeft.Yes);
        }

        /// <summary>
        /// For each page needing attention, the icon swaps between image 3 and the clock's
        /// ClockState used as an index, so a state of 1 shows 3, 1, 3, … on successive 500 ms
        /// ticks. The timer is off while the pass runs.
        /// </summary>
        private void Timer1Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            foreach (TabPage tabPage in tabControlClocks.TabPages.Cast<TabPage>()
                .Where(tabPage => ((ClockControl)tabPage.Controls[0]).NeedAttention))
            {
                if (tabPage.ImageIndex == 3)
                    tabPage.ImageIndex = (int)((ClockControl)tabPage.Controls[0]).ClockState;
                else
                    tabPage.ImageIndex = 3;
            }
            timer1.Enabled = true;
        }

        /// <summary>
        /// Closes the selected clock's page. It asks before cancelling pending jobs and offers to
        /// apply unsaved changes. It then disconnects the clock and raises DropClock with the
        /// button as sender. Any exception is swallowed, and the button is re-enabled in finally.
        /// </summary>
        private void CloseCurrentPageButtonClick(object sender, EventArgs e)
        {
            try
            {
                int selectedIndex = tabControlClocks.SelectedIndex;
                if (selectedIndex == -1)
                {
                    return;
                }

                var clock = (ClockControl)tabControlClocks.TabPages[selectedIndex].Controls[0];
                if (clock.Busy && FingerPrint.BRIRARIAMessageBoxYesNo.Show(
                        MainResource.DoYouWantCancelPendingJobs, clock.ClockSetting.Name, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
                // The "Closing.." tag stops a second close of the same clock while the loop below
                // pumps messages.
                if (clock.Tag != null && clock.Tag.ToString() == "Closing..")
                    return;

                clock.Enabled = false;
                clock.Tag = "Closing..";
                // The suffix is removed before it is appended, so repeated closes leave only one
                // copy.
                clock.Name = clock.Name.Replace(" (در حال بستن و قطع ارتباط...)", "") + " (در حال بستن و قطع ارتباط...)";
                if (clock.Changed && FingerPrint.BRIRARIAMessageBoxYesNo.Show(
                        MainResource.DoYouWantApplyClockChanges, clock.ClockSetting.Name, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    clock.ApplyChanges();
                }

                // Disconnect runs on a worker task. The UI thread polls it every 100 ms with
                // DoEvents, so the form stays responsive but other handlers can run meanwhile.
                Task t = Task.Factory.StartNew(() =>
                {
                    clock.Disconnect();
                });

                while (!t.IsCompleted && !t.IsCanceled)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }

                clock.Tag = null;

                // The page is removed only if it is still present, because a handler run during
                // DoEvents, such as CloseClockTab, may already have removed it.
                var closedPage = clock.Parent as TabPage;
                if (closedPage != null && tabControlClocks.TabPages.Contains(closedPage))
                    tabControlClocks.TabPages.Remove(closedPage);
                CheckTabControlClocksVisibility();

                if (DropClock != null)
                    DropClock(sender, e);
            }
            catch
            {
            }
            finally
            {
                btnCloseCurrentPage.Enabled = true;
            }
        }

        /// <summary>
        /// Called after every removal so the buttons vanish along with the last tab.
        /// </summary>
        private void CheckTabControlClocksVisibility()
        {
            if (tabControlClocks.TabPages.Count <= 0)
            {
                tabControlClocks.Visible = false;
                btnCloseCurrentPage.Visible = false;
                btnSelectTabPage.Visible = false;
            }
        }

        /// <summary>
        /// The menu is rebuilt on each click, so it reflects the current pages and states. Each
        /// item's Tag holds its page for ContextMenuStripClocksItemClick.
        /// </summary>
        private void SelectTabPageButtonClick(object sender, EventArgs e)
        {
            contextMenuStripClocks.Items.Clear();
            foreach (TabPage page in tabControlClocks.TabPages)
            {
                var clock = (ClockControl)page.Controls[0];
                contextMenuStripClocks.Items.Add(
                    clock.ClockSetting.Name, imageListClockStates.Images[(int)clock.ClockState],
                    ContextMenuStripClocksItemClick).Tag = page;
            }
            this.contextMenuStripClocks.Show(btnSelectTabPage, 5, 5);


        }

        private void ContextMenuStripClocksItemClick(object sender, EventArgs e)
        {
            tabControlClocks.SelectedTab = (TabPage)((ToolStripItem)sender).Tag;
        }

        /// <summary>
        /// Finds the page by the sender's ClockSetting.ID rather than by reference. A sender that
        /// is not a ClockControl makes the lookup throw, and the catch ignores it.
        /// </summary>
        private void CloseClockTab(object sender, EventArgs e)
        {
            try
            {
                var clock = sender as ClockControl;

                TabPage tabPage = tabControlClocks.TabPages.Cast<TabPage>().FirstOrDefault(
                    page => ((ClockControl)page.Controls[0]).ClockSetting.ID == clock.ClockSetting.ID);

                tabControlClocks.TabPages.Remove(tabPage);

                CheckTabControlClocksVisibility();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Throws NullReferenceException when no tab is selected, because SelectedTab is then null.
        /// </summary>
        public ClockControl SelectedClock
        {
            get
            {
                return (ClockControl)tabControlClocks.SelectedTab.Controls[0];
            }
        }

        /// <summary>
        /// Disconnects every clock one after another on the calling thread, with no message
        /// pumping.
        /// </summary>
        public void DisconnectAll()
        {
            foreach (TabPage tabPage in tabControlClocks.TabPages)
                ((ClockControl)tabPage.Controls[0]).Disconnect();
        }

        public int ClocksCount
        {
            get { return tabControlClocks.TabPages.Count; }
        }

        /// <summary>
        /// Index follows tab order, from 0 to ClocksCount - 1.
        /// </summary>
        public ClockControl this[int index]
        {
            get { return (ClockControl)tabControlClocks.TabPages[index].Controls[0]; }
        }

        public bool Busy
        {
            get { return tabControlClocks.TabPages.Cast<TabPage>().Any(tabPage => ((ClockControl)tabPage.Controls[0]).Busy); }
        }

        public bool Changed
        {
            get { return tabControlClocks.TabPages.Cast<TabPage>().Any(tabpage => ((ClockControl)tabpage.Controls[0]).Changed); }
        }

        /// <summary>
        /// Only busy clocks are disconnected; idle clocks stay connected.
        /// </summary>
        public void CancelAll()
        {
            foreach (var tabPage in tabControlClocks.TabPages.Cast<TabPage>()
                .Where(tabPage => ((ClockControl)tabPage.Controls[0]).Busy))
                ((ClockControl)tabPage.Controls[0]).Disconnect();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockManagerControl));
            this.imageListClockStates = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.tabControlClocks = new System.Windows.Forms.TabControl();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCloseCurrentPage = new System.Windows.Forms.Button();
            this.btnSelectTabPage = new System.Windows.Forms.Button();
            this.contextMenuStripClocks = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // imageListClockStates
            // 
            this.imageListClockStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListClockStates.ImageStream")));
            this.imageListClockStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListClockStates.Images.SetKeyName(0, "DeviceConnected.png");
            this.imageListClockStates.Images.SetKeyName(1, "DeviceDiconnected.png");
            this.imageListClockStates.Images.SetKeyName(2, "Busy.png");
            this.imageListClockStates.Images.SetKeyName(3, "009_HighPriority_16x16_72.png");
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.Timer1Tick);
            // 
            // tabControlClocks
            // 
            resources.ApplyResources(this.tabControlClocks, "tabControlClocks");
            this.tabControlClocks.ImageList = this.imageListClockStates;
            this.tabControlClocks.Name = "tabControlClocks";
            this.tabControlClocks.SelectedIndex = 0;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnCloseCurrentPage
            // 
            resources.ApplyResources(this.btnCloseCurrentPage, "btnCloseCurrentPage");
            this.btnCloseCurrentPage.FlatAppearance.BorderSize = 0;
            this.btnCloseCurrentPage.Name = "btnCloseCurrentPage";
            this.btnCloseCurrentPage.UseVisualStyleBackColor = true;
            this.btnCloseCurrentPage.Click += new System.EventHandler(this.CloseCurrentPageButtonClick);
            // 
            // btnSelectTabPage
            // 
            resources.ApplyResources(this.btnSelectTabPage, "btnSelectTabPage");
            this.btnSelectTabPage.FlatAppearance.BorderSize = 0;
            this.btnSelectTabPage.Name = "btnSelectTabPage";
            this.btnSelectTabPage.UseVisualStyleBackColor = true;
            this.btnSelectTabPage.Click += new System.EventHandler(this.SelectTabPageButtonClick);
            // 
            // contextMenuStripClocks
            // 
            this.contextMenuStripClocks.Name = "contextMenuStripClocks";
            resources.ApplyResources(this.contextMenuStripClocks, "contextMenuStripClocks");
            // 
            // ClockManagerControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnSelectTabPage);
            this.Controls.Add(this.btnCloseCurrentPage);
            this.Controls.Add(this.tabControlClocks);
            this.Controls.Add(this.label1);
            this.Name = "ClockManagerControl";
            this.Load += new System.EventHandler(this.ClockManagerControlLoad);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// ClockState values index this list directly. Image 3 is the attention icon used by the
        /// timer.
        /// </summary>
        private ImageList imageListClockStates;
        private System.Windows.Forms.Timer timer1;
        private Label label1;
        private Button btnCloseCurrentPage;
        private Button btnSelectTabPage;
        private ContextMenuStrip contextMenuStripClocks;
        /// <summary>
        /// Public, so outside code can add pages; any page added must hold a ClockControl as
        /// Controls[0] or the casts throw.
        /// </summary>
        public TabControl tabControlClocks;
    }
}
