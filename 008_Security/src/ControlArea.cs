using System.Windows.Forms;

namespace Security
{
    /// <summary>
    /// An area of the user interface: the control of that name and every control inside it.
    /// </summary>
    public class ControlArea : Area
    {
        public ControlArea(string name, string description)
            : base(name, description)
        {
        }

        public override bool Contains(object o)
        {
            for (Control control = o as Control; control != null; control = control.Parent)
            {
                if (control.Name == _name)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
