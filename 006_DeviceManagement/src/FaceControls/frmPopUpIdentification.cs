using System;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Enums;
using BRIRARIA.FingerRepositoryControls;

namespace FaceControls
{
    /// <summary>
    /// محاوره ای که امکان تعریف اطلاعات تشخصی فردی را فراهم می آورد
    /// </summary>
    public partial class frmPopUpIdentification : Form
    {


        /// <summary>
        /// متغییر برای نگهداری نوع تشخص 
        /// </summary>
        public IdentificationMode helpIdentification = IdentificationMode.CardOnly;
   
        /// <summary>
        /// متغییر برای نگهداری نوع متد ایجاد چک 
        /// </summary>
        public int helpICheckMethodType = 0;
   
        /// <summary>
        /// متغییر برای نگهداری نوع متد باز شدن در 
        /// </summary>
        public int helpOpenDoorType = 0;

        /// <summary>
        /// سازنده کالس محاوره 
        /// </summary>
        public frmPopUpIdentification()
        {
            InitializeComponent();
        }

        /// <summary>
        /// رویداد کلیک لمس دکمه "تایید" 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSetIdentification_Click(object sender, EventArgs e)
        {
            // Selecting "face and card" maps to Number_Or_FP, and the door and check method types
            // both become 3. The three fields always change together, so a caller can read any of
            // them after the dialog closes.
            if (rbnIdentificationCardOrFace.Checked)
            {
                helpIdentification = IdentificationMode.Number_Or_FP;
                helpOpenDoorType = 3;
                helpICheckMethodType = 3;
            }
            else if (rbnIdentificationFace.Checked)
            {
                // Face alone maps to FingerPrintOnly with method type 0. This is also the result when the
                // dialog opens unchanged, because this radio button is checked by default in the
                // designer.
                helpIdentification = IdentificationMode.FingerPrintOnly;
                helpOpenDoorType = 0;
                helpICheckMethodType = 0;
            }
            else if (rbnIdentificationCard.Checked)
            {
                // Card alone maps to CardOnly with method type 4.
                helpIdentification = IdentificationMode.CardOnly;
                helpOpenDoorType = 4;
                helpICheckMethodType = 4;
            }
            // The dialog closes without setting DialogResult, so OK and Cancel look the same to
            // the caller. The caller can tell them apart only by the field values. Cancel leaves
            // the defaults: CardOnly, 0 and 0.
            this.Close();
        }

        /// <summary>
        ///  رویداد کلیک لمس دکمه "انراف"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancelIdentification_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
