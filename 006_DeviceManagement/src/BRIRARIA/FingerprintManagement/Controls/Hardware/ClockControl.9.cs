using System.Windows.Forms;

namespace BRIRARIA.FingerprintManagement.Controls.Hardware
{
    public partial class ClockControl : UserControl
    {
    }
}
