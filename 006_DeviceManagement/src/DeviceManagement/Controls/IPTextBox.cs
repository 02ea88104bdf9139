/*
 * A user control that edits an IPv4 address in four three-character text boxes set side by side in
 * a flow panel; the IP property reads them as one dotted string and splits an assigned string back
 * into them.
 */
using System.Linq;
using System.Windows.Forms;

namespace BRIRARIA.FingerRepositoryControls
{
    /// <summary>
    /// Four boxes for the parts of an IPv4 address; IP joins them with dots.
    /// </summary>
    public class IPTextBox : UserControl
    {
        private readonly TextBox[] _parts = new TextBox[4];

        public IPTextBox()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Margin = Padding.Empty };
            for (int i = 0; i < 4; i++)
            {
                _parts[i] = new TextBox { Width = 32, MaxLength = 3 };
                panel.Controls.Add(_parts[i]);
            }
            Controls.Add(panel);
        }

        public string IP
        {
            // The text is joined as typed, so four empty boxes read as "...".
            get { return string.Join(".", _parts.Select(p => p.Text)); }
            set
            {
                // A null value clears all four boxes; parts past the fourth are dropped and
                // missing ones become empty, so "10.0" fills "10", "0", "", "".
                var values = (value ?? "").Split('.');
                for (int i = 0; i < 4; i++)
                    _parts[i].Text = i < values.Length ? values[i] : "";
            }
        }
    }
}
