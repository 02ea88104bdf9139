/*
 * Hosts open clocks as tabs, with one ClockControl per TabPage at Controls[0], which every lookup
 * below casts to. AddClock opens a tab, or reuses one with the same ClockSetting.Id. The close
 * button or a clock's own CloseTab event removes a tab, and the tab strip and its buttons are
 * hidden once none remain. A timer blinks the icons of clocks that need attention, and Busy and
 * Changed scan every tab.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess;
using ClockDevice = BRIRARIA.FingerDataAccess.Models.ClockDevice;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerDataAccess.Models;
using BRIRARIA.FingerDataAccess.Other;
using DeviceManagement.MessageBoxes;

namespace DeviceManagement.Controls.Hardware
{
    public partial class ClockManagerControl : UserControl
    {
        /// <summary>
        /// Raised only by the close-button path, after the page is removed.
        /// </summary>
        public event EventHandler DropClock;

        public ClockManagerControl()
        {
            InitializeComponent();
        }

        private void ClockManagerControlLoad(object sender, EventArgs e)
        {
            // Copies the control's right-to-left setting onto the tab layout so the tabs flip with
            // it.
            tabControlClocks.RightToLeftLayout = RightToLeft == RightToLeft.Yes;
        }

        private void Timer1Tick(object sender, EventArgs e)
        {
            // The timer is stopped while the pages are updated and started again at the end. With
            // the 500 ms interval, each flagged icon toggles twice a second.
            timer1.Enabled = false;
            var pages =
                tabControlClocks.TabPages.Cast<TabPage>().Where(
                    tabPage => ((ClockControl)tabPage.Controls[0]).NeedAttention);
            foreach (TabPage page in pages)
            {
                // Image 3 is the attention icon. A flagged page alternates between it and the
                // image whose index equals its ClockState value, relying on state values matching
                // the image order.
                if (page.ImageIndex == 3)
                    page.ImageIndex = (int)((ClockControl)page.Controls[0]).ClockState;
                else
                    page.ImageIndex = 3;
            }
            timer1.Enabled = true;
        }

        private void CloseCurrentPageButtonClick(object sender, EventArgs e)
        {
            // Kept disabled while the dialogs and the disconnect run; the finally block re-enables
            // it on every exit, including the early returns.
            btnCloseCurrentPage.Enabled = false;
            try
            {
                var currentIndex = tabControlClocks.SelectedIndex;
                if (currentIndex == -1) return;

                var page = (ClockControl)tabControlClocks.TabPages[currentIndex].Controls[0];
                // A busy clock needs explicit consent; answering No leaves the tab open and the
                // clock connected.
                if (page.Busy)
                {
                    if (BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantCancelPendingJobs, page.ClockSetting.Name, MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }

                // Applying unsaved changes is optional: answering No skips ApplyChanges but still
                // closes the tab.
                if (page.Changed)
                {
                    if (BRIRARIAMessageBoxYesNo.Show(MainResource.DoYouWantApplyClockChanges, page.ClockSetting.Name,
                                      MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        page.ApplyChanges();
                    }
                }

                page.Disconnect();
                var closedPage = page.Parent as TabPage;
                if (closedPage != null && tabControlClocks.TabPages.Contains(closedPage))
                    tabControlClocks.TabPages.Remove(closedPage);

                CheckTabControlClocksVisibility();
                // Any exception in this block is discarded by the empty catch, so the caller sees
                // no failure.
                DropClock.Invoke(sender, e);
            }
            catch
            {

            }
            finally
            {
                btnCloseCurrentPage.Enabled = true;
            }
        }

        private void CheckTabControlClocksVisibility()
        {
            // This only hides; AddClock shows them again when a clock is next added.
            if (tabControlClocks.TabPages.Count > 0)
                return;
            tabControlClocks.Visible = false;
            btnCloseCurrentPage.Visible = false;
            btnSelectTabPage.Visible = false;
        }

        private void SelectTabPageButtonClick(object sender, EventArgs e)
        {
            // The menu is rebuilt on every click, one item per tab in tab order, each tagged with
            // its page and showing its current state image.
            contextMenuStripClocks.Items.Clear();
            foreach (TabPage page in tabControlClocks.TabPages)
            {
                var clockControl = (ClockControl)page.Controls[0];
                var item = contextMenuStripClocks.Items.Add(clockControl.ClockSetting.Name, imageListClockStates.Images[(int)clockControl.ClockState], ContextMenuStripClocksItemClick);
                item.Tag = page;
            }
            contextMenuStripClocks.Show(btnSelectTabPage, 5, 5);
        }

        private void ContextMenuStripClocksItemClick(object sender, EventArgs e)
        {
            tabControlClocks.SelectedTab = (TabPage)((ToolStripItem)sender).Tag;
        }

        public ClockControl AddClock(ClockDevice clockSetting, FingFaceContext fingerprintModel, System.ComponentModel.BindingList<FingerPrint> dbfingerprints, System.ComponentModel.BindingList<InTransferingFormatTemplate> InTransferingFormatTemplatesInDb)
        {
            // On the first clock, or after every tab was closed, the strip and buttons are shown,
            // and the buttons are reparented and raised above the tab control.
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

            ClockControl clockControl;

            // A clock already open under the same ClockSetting.Id is returned as is. No second tab
            // is made and the other arguments are ignored.
            foreach (TabPage page in tabControlClocks.TabPages.Cast<TabPage>().Where(page => ((ClockControl)page.Controls[0]).ClockSetting.Id == clockSetting.Id))
            {
                return (ClockControl)page.Controls[0];
            }

            // FingerPrint and FacePrint detection use the constructor without fingerprintModel and
            // dbfingerprints; every other detection type gets both.
            if (clockSetting.DetectionType == DetectionType.FingerPrint || clockSetting.DetectionType == DetectionType.FacePrint)
                clockControl = new ClockControl(clockSetting, InTransferingFormatTemplatesInDb)
                {
                    Dock = DockStyle.Fill
                };
            else
                clockControl = new ClockControl(clockSetting, fingerprintModel, dbfingerprints, InTransferingFormatTemplatesInDb)
                {
                    Dock = DockStyle.Fill
                };

            clockControl.CloseTab += CloseClockTab;

            var tabpage = new TabPage(clockSetting.Name)
            {
                ImageIndex = 0
            };
            tabpage.Controls.Add(clockControl);

            tabControlClocks.TabPages.Add(tabpage);
            tabControlClocks.SelectedTab = tabpage;
            return clockControl;
        }

        /// <summary>
        /// Handles a clock's own CloseTab. It finds the page by ClockSetting.Id and removes it
        /// without disconnecting the clock or raising DropClock; any error is swallowed.
        /// </summary>
        private void CloseClockTab(object sender, EventArgs e)
        {
            try
            {
                var clock = sender as ClockControl;
                var page =
                    tabControlClocks.TabPages.Cast<TabPage>().FirstOrDefault(
                        page2 => ((ClockControl)page2.Controls[0]).ClockSetting.Id == clock.ClockSetting.Id);

                tabControlClocks.TabPages.Remove(page);

                CheckTabControlClocksVisibility();
            }
            catch
            {
                
            }
        }

        public ClockControl SelectedClock
        {
            get
            {
                // Throws when no tab is selected, because SelectedTab is then null.
                return (ClockControl)tabControlClocks.SelectedTab.Controls[0];
            }
        }

        public   void  DisconnectAll()
        {
            foreach (TabPage page in tabControlClocks.TabPages)
            {
                ((ClockControl)page.Controls[0]).Disconnect();
            }
        }

        public int  ClocksCount
        {
            get { return tabControlClocks.TabPages.Count; }
        }

        public ClockControl this[int index]
        {
            get { return (ClockControl)tabControlClocks.TabPages[index].Controls[0]; }
        }

        public bool  Busy
        {
            // True if at least one open clock is busy; false when there are no tabs.
            get { return tabControlClocks.TabPages.Cast<TabPage>().Any(tabPage => ((ClockControl)tabPage.Controls[0]).Busy); }
        }

        public bool Changed
        {
            get { return tabControlClocks.TabPages.Cast<TabPage>().Any(tabpage => ((ClockControl) tabpage.Controls[0]).Changed); }
        }

        /// <summary>
        /// Only busy clocks are disconnected; idle ones stay connected.
        /// </summary>
        public void CancelAll()
        {
            foreach (TabPage page in tabControlClocks.TabPages.Cast<TabPage>().Where(tabPage => ((ClockControl)tabPage.Controls[0]).Busy))
            {
                ((ClockControl)page.Controls[0]).Disconnect();
            }
        }

    }
}
