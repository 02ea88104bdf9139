/*
 * A bare form whose constructor only applies the designer's font scaling and title.
 */
using System.Windows.Forms;

namespace DeviceManagement.Controls
{
    public partial class BRIRARIAMessageBoxOkControl : Form
    {
        public BRIRARIAMessageBoxOkControl()
        {
            InitializeComponent();
        }
    }
}
