/*
 * A modal yes/no dialog. The static Show builds a new form, puts the caption in the title bar and
 * the text in MessageLabel, and returns the result of ShowDialog. Enter answers Yes and Escape
 * answers No, and Load gives YesButton the initial focus so a plain Enter confirms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceManagement.MessageBoxes
{
    public class BRIRARIAMessageBoxYesNo : Form
    {
        public BRIRARIAMessageBoxYesNo()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Each call creates its own form instance, so no state is shared between dialogs and the
        /// label text is set before the form is shown.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            BRIRARIAMessageBoxYesNo f = new BRIRARIAMessageBoxYesNo();
            f.Text = caption;
            f.MessageLabel.Text = text;
            return f.ShowDialog();
        }

        /// <summary>
        /// KeyPreview is set to true in InitializeComponent, so this handler also sees keys
        /// released while a child button has focus. Assigning DialogResult on a modal form closes
        /// it and makes ShowDialog return that value.
        /// </summary>
        private void BRIRARIAMessageBoxYesNo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
                this.DialogResult = DialogResult.Yes;
            else if (e.KeyData == Keys.Escape)
                this.DialogResult = DialogResult.No;
        }

        private void YesButton_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
                this.DialogResult = DialogResult.Yes;
        }

        private void BRIRARIAMessageBoxYesNo_Load(object sender, EventArgs e)
        {
            YesButton.Focus();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button NoButton;
        private System.Windows.Forms.Button YesButton;
        public System.Windows.Forms.Label MessageLabel;


        // Dispose code
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(BRIRARIAMessageBoxYesNo));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.NoButton = new System.Windows.Forms.Button();
            this.YesButton = new System.Windows.Forms.Button();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.NoButton, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.YesButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.MessageLabel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // NoButton
            // 
            this.NoButton.DialogResult = System.Windows.Forms.DialogResult.No;
            resources.ApplyResources(this.NoButton, "NoButton");
            this.NoButton.Image = global::DeviceManagement.Controls.MainResource.close36x361;
            this.NoButton.Name = "NoButton";
            this.NoButton.UseVisualStyleBackColor = true;
            // 
            // YesButton
            // 
            this.YesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.YesButton, "YesButton");
            this.YesButton.Image = global::DeviceManagement.Controls.MainResource.accept36x361;
            this.YesButton.Name = "YesButton";
            this.YesButton.UseVisualStyleBackColor = true;
            this.YesButton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.YesButton_KeyUp);
            // 
            // MessageLabel
            // 
            resources.ApplyResources(this.MessageLabel, "MessageLabel");
            this.tableLayoutPanel1.SetColumnSpan(this.MessageLabel, 5);
            this.MessageLabel.Name = "MessageLabel";
            // 
            // BRIRARIAMessageBoxYesNo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(213, 217, 227);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRIRARIAMessageBoxYesNo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.BRIRARIAMessageBoxYesNo_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.BRIRARIAMessageBoxYesNo_KeyUp);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
