/*
 * Shows the modules returned by TibboDSManager.ActiveDevices() in a list view and lets the user
 * pick one. The list is filled on the form's first activation and again on each Refresh click.
 * Each fill clears the rows, shows the wait panel, and adds one row per module with a status icon,
 * a connection-state icon and a status text. Selecting a row copies its status text to the status
 * strip. The dialog closes with OK only when a row is selected, and the caller then reads that
 * row's IP through GetSelectedIPAddress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BrirariaClocks;
using System.Net;


namespace DeviceManagement.Controls
{
    /// <summary>
    /// Active network module selection form.
    /// </summary>
    public partial class ActiveNetworkModulesForm : Form
    {
        /// <summary>
        /// Activated fires every time the form regains focus, so this flag limits the automatic
        /// load to the first activation.
        /// </summary>
        private bool _isFirstFormActivate = true;

        /// <summary>
        /// Set at each load: true when the local-subnet box is checked, false when it is unchecked
        /// and the directed address parses, otherwise unchanged.
        /// </summary>
        private bool _broadcastLocalSubnet = false;

        private class ActiveModulesItemComparer : IComparer
        {
            /// <summary>
            /// Subitem index to compare on; 2 is the IP column in the row layout built by
            /// LoadActiveNetworkModules.
            /// </summary>
            private int col;
            public ActiveModulesItemComparer()
            {
                col = 0;
            }
            public ActiveModulesItemComparer(int column)
            {
                col = column;
            }
            public int Compare(object x, object y)
            {
                return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public ActiveNetworkModulesForm()
        {
            InitializeComponent();

            BroadcastLocalSubnetCheckBox.Checked = _broadcastLocalSubnet;
            activeModules.Sorting = SortOrder.None;
            activeModules.ListViewItemSorter = new ActiveModulesItemComparer(2);
        }

        /// <summary>
        /// Form's activated event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmActiveNetworkModules_Activated(object sender, EventArgs e)
        {
            if (_isFirstFormActivate)
            {
                LoadActiveNetworkModules();
                _isFirstFormActivate = false;
            }
        }

        /// <summary>
        /// Load all Active Network Modules.
        /// </summary>
        private void LoadActiveNetworkModules()
        {
            panleWait.Visible = true;
            moduleStatusInfo.Text = string.Empty;
            activeModules.Items.Clear();
            // Pumps pending messages so the wait panel and the cleared list paint before the
            // enumeration starts.
            Application.DoEvents();

            IPAddress parsedIPAddress = IPAddress.Broadcast;
            if (BroadcastLocalSubnetCheckBox.Checked == false && IPAddress.TryParse(DirectedBroadcastAddress.IP, out parsedIPAddress))
            {
                _broadcastLocalSubnet = false;
            }
            else if (BroadcastLocalSubnetCheckBox.Checked == true)
            {
                _broadcastLocalSubnet = true;
            }

            // Each row holds five texts: an empty item text, then MAC, IP, "owner / device", and
            // the status added last. The IP must stay at index 2 and the status at index 4 for the
            // other methods.
            foreach (TibboDS activeModule in TibboDSManager.ActiveDevices())
            {
                string activeModuleStatusStr = MainResource.StatusUnavailableStr;
                ListViewItem item = new ListViewItem();
                item.SubItems.Add(activeModule.MACAddress);
                item.SubItems.Add(activeModule.IPAddress);
                item.SubItems.Add(activeModule.OwnerName + " / " + activeModule.DeviceName);
                item.ImageIndex = 0;

                // The first match wins: error, then firmware upload, then missing IP, then normal.
                // A module in error and in upload mode gets icon 2 and the error text. Indexes
                // follow the smallImageList key order.
                if (activeModule.ErrorStatus != DSErrorStatus.NormalOperation)
                {
                    item.ImageIndex = 2;
                    activeModuleStatusStr = MainResource.ErrorModeStr;
                }
                else if (activeModule.ProgrammingMode != DSProgrammingMode.NormalOperation)
                {
                    item.ImageIndex = 4;
                    activeModuleStatusStr = MainResource.FirmwareUploadModeStr;
                }
                else if (activeModule.IPAddressStatus == DSIPAddressStatus.Unavailable)
                {
                    item.ImageIndex = 3;
                    activeModuleStatusStr = MainResource.IPNotObtainedStr;
                }
                else
                {
                    item.ImageIndex = 1;
                    activeModuleStatusStr = MainResource.NormalStateStr;
                }

                // -1 shows no state icon. Indexes 0–4 follow the stateImageList key order, and
                // each case appends " - " plus a connection text to the status.
                item.StateImageIndex = -1;
                switch (activeModule.DataConnectionStatus)
                {
                    case DSDataConnectionStatus.ARP:
                        item.StateImageIndex = 0;
                        activeModuleStatusStr += " - " + MainResource.ARPStr;
                        break;
                    case DSDataConnectionStatus.Opening:
                        item.StateImageIndex = 1;
                        activeModuleStatusStr += " - " + MainResource.OpeningStr;
                        break;
                    case DSDataConnectionStatus.Established_No_Port_Echo_Detected:
                    case DSDataConnectionStatus.Established_Port_Echo_Detected:
                        // Both established states are handled alike; an overflow in either buffer
                        // direction selects icon 3.
                        if (activeModule.EthernetToSerialBufferOverflowState == DSOverflowState.OVERFLOW || activeModule.SerialToEthernetBufferOverflowState == DSOverflowState.OVERFLOW)
                        {
                            item.StateImageIndex = 3;
                            activeModuleStatusStr += " - " + MainResource.EstablishedOverrunDetectedStr;
                        }
                        else
                        {
                            item.StateImageIndex = 2;
                            activeModuleStatusStr += " - " + MainResource.EstablishedNoOverrunStr;
                        }
                        break;
                    case DSDataConnectionStatus.Reset:
                        item.StateImageIndex = 4;
                        activeModuleStatusStr += " - " + MainResource.ResetStr;
                        break;
                    default:
                        item.StateImageIndex = -1;
                        break;
                }

                item.SubItems.Add(activeModuleStatusStr);

                activeModules.Items.Add(item);
                // Lets each new row render while the loop runs.
                Application.DoEvents();
            }
            panleWait.Visible = false;
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            LoadActiveNetworkModules();
        }
        
        /// <summary>
        /// Returns the selected IP Address on the list.
        /// </summary>
        /// <returns>The selected IP Address.</returns>
        public string GetSelectedIPAddress()
        {
            // Throws when no row is selected, so call it only after the dialog returned OK, which
            // requires a selection.
            return activeModules.SelectedItems[0].SubItems[2].Text;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (activeModules.SelectedItems.Count == 0)
            {
                // None keeps the modal dialog open, so OK with no selection does nothing visible.
                this.DialogResult = DialogResult.None;
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        private void activeModules_DoubleClick(object sender, EventArgs e)
        {
            // Runs the OK logic, so double-clicking a row closes the dialog with OK.
            OkButton_Click(null, null);
        }

        private void activeModules_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 4 is the status text appended as the row's last subitem.
            if (activeModules.SelectedItems.Count == 0) moduleStatusInfo.Text = string.Empty;
            else moduleStatusInfo.Text = activeModules.SelectedItems[0].SubItems[4].Text;
        }
    }
}
