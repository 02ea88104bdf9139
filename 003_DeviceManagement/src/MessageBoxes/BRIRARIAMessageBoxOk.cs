/*
 * Small modal message dialogs built on one base form. The base lays out a centred label above a
 * right-to-left row of buttons. Each static Show creates a box, adds its buttons through
 * AddButton, shows it modally and disposes it when it returns. Every button carries a
 * DialogResult, so clicking one closes the box, and that result is what Show returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DeviceManagement.MessageBoxes
{
    /// <summary>
    /// A message with an OK button (and, for BRIRARIAMessageBoxYesNoCancel, Yes/No/Cancel).
    /// </summary>
    public class BRIRARIAMessageBoxOk : Form
    {
        protected readonly Label MessageLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        protected readonly FlowLayoutPanel ButtonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };

        public BRIRARIAMessageBoxOk()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(400, 150);
            BackColor = Color.FromArgb(213, 217, 227);
            // The fill label is added before the bottom button panel, so it takes only the space
            // the panel leaves.
            Controls.Add(MessageLabel);
            Controls.Add(ButtonsPanel);
        }

        protected Button AddButton(string text, DialogResult result)
        {
            // The panel flows right to left, so the first button added is the rightmost.
            var button = new Button { Text = text, DialogResult = result };
            ButtonsPanel.Controls.Add(button);
            return button;
        }

        public static DialogResult Show(string text)
        {
            // Shows an empty caption and a single OK button.
            return Show(text, string.Empty, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            using (var box = new BRIRARIAMessageBoxOk())
            {
                box.AcceptButton = box.AddButton("OK", DialogResult.OK);
                // Text and caption are applied in Load, just before the box first appears.
                box.Load += (s, e) => { box.MessageLabel.Text = text; box.Text = caption; };
                return box.ShowDialog();
            }
        }
    }

    public class BRIRARIAMessageBoxYesNoCancel : BRIRARIAMessageBoxOk
    {
        public new static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            using (var box = new BRIRARIAMessageBoxYesNoCancel())
            {
                // Added in this order, the buttons read Yes, No, Cancel from left to right. Esc
                // gives Cancel and Enter gives Yes.
                box.CancelButton = box.AddButton("Cancel", DialogResult.Cancel);
                box.AddButton("No", DialogResult.No);
                box.AcceptButton = box.AddButton("Yes", DialogResult.Yes);
                box.Load += (s, e) => { box.MessageLabel.Text = text; box.Text = caption; };
                return box.ShowDialog();
            }
        }
    }

    /// <summary>
    /// An OK message whose text is a list (one conflict per line), shown scrollable.
    /// </summary>
    public class BRIRARIAMessageBoxListOfConfilict : BRIRARIAMessageBoxOk
    {
        public new static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            using (var box = new BRIRARIAMessageBoxListOfConfilict())
            {
                // The text box is brought to the front so that it fills the area above the buttons
                // and covers the message label, which is left empty here. The caption is set
                // directly rather than on Load.
                var list = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = text };
                box.Controls.Add(list);
                list.BringToFront();
                box.ClientSize = new Size(500, 350);
                box.Text = caption;
                box.AcceptButton = box.AddButton("OK", DialogResult.OK);
                return box.ShowDialog();
            }
        }
    }
}
