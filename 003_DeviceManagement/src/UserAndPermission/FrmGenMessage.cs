/*
 * Shows a message dialog whose buttons depend on the dialog type. An Ok dialog shows only the Ok
 * button and can close itself on a timer; any other type shows Yes and No, and the answer is read
 * from IsYes. The constructors only store the message, type and interval. The Load handler then
 * applies them to the controls built by InitializeComponent.
 */
using System;
using System.Windows.Forms;
using DeviceManagement.UserAndPermission.Enums;

namespace DeviceManagement.UserAndPermission
{
    public partial class FrmGenMessage : Form
    {
        private readonly string MASSAGE;
        private readonly CL_Enums.DialogResultType dialogType;
        /// <summary>
        /// Used as the timer interval in milliseconds. The default 1 also means no auto-close, so
        /// passing 1 to the third constructor leaves the Ok dialog open.
        /// </summary>
        private int timeOfAutoExit = 1;
        private bool result;
        private readonly bool exitOtherMessage;


        public FrmGenMessage(string message, CL_Enums.DialogResultType s)
        {
            MASSAGE = message;
            dialogType = s;
            InitializeComponent();
        }

        public FrmGenMessage(string message, CL_Enums.DialogResultType s, bool exitOtherMessage)
        {
            MASSAGE = message;
            dialogType = s;
            this.exitOtherMessage = exitOtherMessage;
            InitializeComponent();
        }

        public FrmGenMessage(string message, int timeOfAutoExit, CL_Enums.DialogResultType s)
        {
            MASSAGE = message;
            dialogType = s;
            this.timeOfAutoExit = timeOfAutoExit;
            InitializeComponent();
        }

        private void frmGenMessage_Load(object sender, EventArgs e)
        {
            timer1.Interval = timeOfAutoExit;
            lblmsg.Text = MASSAGE;
            if (dialogType == CL_Enums.DialogResultType.Ok)
            {
                BTNOk.Visible = true;
                BTNYes.Visible = false;
                BTNNo.Visible = false;
                // The timer runs only for Ok dialogs given an interval other than 1; for example,
                // 3000 closes the form after about three seconds through timer1_Tick.
                timer1.Enabled = timeOfAutoExit != 1;
            }
            else
            {
                BTNOk.Visible = false;
                BTNYes.Visible = true;
                BTNNo.Visible = true;
            }
            if (BTNNo.Visible)
            {
                BTNNo.Focus();
            }
            try
            {
                BringToFront();
            }
            catch
            {
            }
        }

        private void BTNOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BTNNo_Click(object sender, EventArgs e)
        {
            Close();
            result = false;
        }

        private void BTNYes_Click(object sender, EventArgs e)
        {
            Close();
            result = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

            Close();
        }

        /// <summary>
        /// result starts false and only BTNYes sets it true, so Ok, the timer and closing the
        /// window all read as No.
        /// </summary>
        public bool IsYes
        {
            get { return result; }
        }
    }
}
