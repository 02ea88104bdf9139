/*
 * A text box that accepts only digit keys and Backspace. KeyDown classifies each key and sets a
 * flag, and the KeyPress that follows marks a flagged character as handled so it is never
 * inserted.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace DeviceManagement.Controls
{
	[System.ComponentModel.Localizable(true)]
	public class NumericTextBox : System.Windows.Forms.TextBox
	{
		bool nonNumberEntered = false;
		private System.ComponentModel.IContainer components = null;
		public NumericTextBox()
		{
			InitializeComponent();
		}
		private void NumericTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			nonNumberEntered = false;
			// Top-row D0 to D9 and NumPad0 to NumPad9 count as digits, so Keys.A sets the flag
			// while Keys.NumPad5 does not.
			if(((e.KeyCode < Keys.D0) || (e.KeyCode > Keys.D9)) && ((e.KeyCode < Keys.NumPad0) || (e.KeyCode > Keys.NumPad9)))
				if(e.KeyCode != Keys.Back)
					nonNumberEntered = true;
		}

		private void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if( nonNumberEntered == true )
				e.Handled = true;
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
			this.components = new System.ComponentModel.Container();
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericTextBox_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericTextBox_KeyPress);
		}
	}
}
