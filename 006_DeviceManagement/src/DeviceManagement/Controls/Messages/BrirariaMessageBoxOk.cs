/*
 * Shows a modal, topmost dialog titled with the caption that lists each string as one list box
 * line. The OK button carries DialogResult.Yes, so closing with it returns Yes.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DeviceManagement.Controls.Messages
{
    public partial class BrirariaMessageBoxOk : Form
    {
        public BrirariaMessageBoxOk()
        {
            InitializeComponent();
        }

        internal static DialogResult Show(List<string> textList, string caption, MessageBoxButtons buttons)
        {
            var messageBox = new BrirariaMessageBoxOk();
            messageBox.Text = caption;

            foreach (var text in textList)
            {
                messageBox.listBoxMessages.Items.Add(text);
            }

            return messageBox.ShowDialog();
        }
    }
}
