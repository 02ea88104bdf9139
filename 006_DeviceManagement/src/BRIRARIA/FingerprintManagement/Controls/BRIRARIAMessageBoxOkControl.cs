/*
 * Empty dialog form: the designer setup only creates a component container and sets font scaling
 * and a title, and Dispose releases that container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace BRIRARIA.FingerprintManagement.Controls
{
	public class BRIRARIAMessageBoxOkControl : Form
	{
		private IContainer components;

		public BRIRARIAMessageBoxOkControl()
		{
			InitializeComponent();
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
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "BRIRARIAMessageBoxOkControl";
		}
	}
}
