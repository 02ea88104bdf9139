/*
 * Dialog that dials a clock's modem: the caller sets Clock, whose setter fills the header label,
 * and Device, and then the user dials or cancels. Dialing connects the device and closes the form
 * on success; on failure it turns known exception messages into localized status text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.FingerPrintCodeFirstModel;
using BrirariaClocks;

namespace BRIRARIA.FingerprintManagement.Controls
{
	public class ConnectToModemForm : Form
	{
		private ClockSetting _clock;

		private Clock _device;

		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private GroupBox groupBox3;

		private TableLayoutPanel tableLayoutPanel2;

		private Label ClockNameLabel;

		private Label label1;

		private Button DialupButton;

		private Label DialingLabel;

		private Button CancelDialButton;

		public ClockSetting Clock
		{
			get
			{
				return _clock;
			}
			set
			{
				_clock = value;
				// Expects a non-null clock. For example, name "Gate", Tel "123" and ComPort 3 give
				// "<Clock> : Gate  -  123  -  <ComPort>3", with the resource texts filled in.
				ClockNameLabel.Text = MainResource.Clock + " : " + _clock.Name + "  -  " + _clock.Tel + "  -  " + MainResource.ComPort + _clock.ComPort;
			}
		}

		public Clock Device
		{
			get
			{
				return _device;
			}
			set
			{
				_device = value;
			}
		}

		public ConnectToModemForm()
		{
			InitializeComponent();
		}

		private void DialupButtonClick(object sender, EventArgs e)
		{
			// An already connected device is left alone and the form stays open.
			if (((Hardware)_device).Connected)
			{
				return;
			}
			DialingLabel.Text = $"{_clock.Tel}...";
			// DoEvents lets the label repaint before the synchronous Connect call runs.
			System.Windows.Forms.Application.DoEvents();
			try
			{
				((Hardware)_device).Connect();
				DialingLabel.Text = MainResource.ModemConnected;
				System.Windows.Forms.Application.DoEvents();
				Close();
			}
			catch (Exception ex)
			{
				// Matching is by exact message text; any other message leaves the label showing
				// the dialed number.
				switch (ex.Message)
				{
				case "Modem not found!":
					DialingLabel.Text = MainResource.ModemNotFound;
					break;
				case "Canceled":
					DialingLabel.Text = MainResource.ModemConnectionCanceled;
					break;
				case "No Dial Tone":
					DialingLabel.Text = MainResource.ModemNoDialTone;
					break;
				case "No Carrier":
					DialingLabel.Text = MainResource.ModemNoCarrier;
					break;
				case "Line is busy":
					DialingLabel.Text = MainResource.ModemLineIsBusy;
					break;
				case "Timeout!!":
					DialingLabel.Text = MainResource.ModemTimeout;
					break;
				}
			}
		}

		private void CancelDialButtonClick(object sender, EventArgs e)
		{
			((Hardware)_device).CancelOperation();
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BRIRARIA.FingerprintManagement.Controls.ConnectToModemForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.CancelDialButton = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.ClockNameLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.DialupButton = new System.Windows.Forms.Button();
			this.DialingLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.CancelDialButton, 3, 1);
			this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.DialupButton, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.DialingLabel, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// CancelDialButton
			// 
			resources.ApplyResources(this.CancelDialButton, "CancelDialButton");
			this.CancelDialButton.Name = "CancelDialButton";
			this.CancelDialButton.UseVisualStyleBackColor = true;
			this.CancelDialButton.Click += new System.EventHandler(this.CancelDialButtonClick);
			// 
			// groupBox3
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox3, 5);
			this.groupBox3.Controls.Add(this.tableLayoutPanel2);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.ForeColor = System.Drawing.Color.Black;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.ClockNameLabel, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// ClockNameLabel
			// 
			this.ClockNameLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(179)))), ((int)(((byte)(187)))), ((int)(((byte)(202)))));
			this.ClockNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tableLayoutPanel2.SetColumnSpan(this.ClockNameLabel, 2);
			resources.ApplyResources(this.ClockNameLabel, "ClockNameLabel");
			this.ClockNameLabel.ForeColor = System.Drawing.Color.White;
			this.ClockNameLabel.Name = "ClockNameLabel";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Name = "label1";
			// 
			// DialupButton
			// 
			resources.ApplyResources(this.DialupButton, "DialupButton");
			this.DialupButton.Name = "DialupButton";
			this.DialupButton.UseVisualStyleBackColor = true;
			this.DialupButton.Click += new System.EventHandler(this.DialupButtonClick);
			// 
			// DialingLabel
			// 
			this.DialingLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.tableLayoutPanel1.SetColumnSpan(this.DialingLabel, 5);
			resources.ApplyResources(this.DialingLabel, "DialingLabel");
			this.DialingLabel.Name = "DialingLabel";
			// 
			// ConnectToModemForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(217)))), ((int)(((byte)(227)))));
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectToModemForm";
			this.ShowIcon = false;
			this.tableLayoutPanel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
