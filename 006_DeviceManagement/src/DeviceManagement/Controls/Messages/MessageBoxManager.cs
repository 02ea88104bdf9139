using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Other;

namespace DeviceManagement.Controls.Messages
{
    /// <summary>
    /// Collects per-person transfer errors and shows them together in one alert dialog.
    /// </summary>
    public static class MessageBoxManager
    {
       
        /// <summary>
        /// Key is the person's number and value the error type; duplicates give duplicate lines.
        /// </summary>
        public static List<KeyValuePair<long, MessageType>> Messages = new List<KeyValuePair<long, MessageType>>();

     
        /// <summary>
        /// Shows only the errors from copying to the database; other types are skipped but still
        /// cleared.
        /// </summary>
        public static void CopyTemplatesToPcError()
        {
            if (Messages.Count < 1)
                return;
            var list = new List<string>();
            foreach (var message in Messages)
            {
                switch (message.Value)
                {
                    case MessageType.ErrorExistedFaceOnDatabase:
                    {
                        string reforWarning = string.Empty;
                        reforWarning += message.Key.ToString();
                        reforWarning += " : اطلاعات چهره شخص مورد نظر در پایگاه داده ها موجود است";
                        list.Add(reforWarning);
                    }
                        break;
                    case MessageType.ErrorOutNumberedFingerPrintOnDatabase:
                    {
                        string reforWarning = string.Empty;
                        reforWarning += message.Key.ToString();
                        reforWarning += " : تعداد حداکثر تعداد اثر انگشت برای این شماره انگشت در پایگاه داده ها موجود است";
                        list.Add(reforWarning);
                    }
                        break;
                    case MessageType.ErrorExistedPersonInfoOnDatabase:
                    {
                        string reforWarning = string.Empty;
                        reforWarning += message.Key.ToString();
                        reforWarning += " : اطلاعات پرسنلی برای شخص مورد نظر موجود است";
                        list.Add(reforWarning);
                    }
                        break;
                  
                }
            }

            // The list is cleared before the dialog opens, so each error is shown only once.
            Messages.Clear();
            BrirariaMessageBoxOk.Show(list, MainResource.Alert, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows the errors from copying to a device; types from the database copy are dropped
        /// without a line.
        /// </summary>
        public static void CopyTemplatesToDevice()
        {
            if (Messages.Count < 1)
                return;

            var list = new List<string>();

            foreach (var message in Messages)
            {
                switch (message.Value)
                {
                    case MessageType.ErrorCanNotAddFingerPrintToThisDevice:
                        {
                            string reforWarning = string.Empty;
                            reforWarning += message.Key.ToString();
                            reforWarning += " : انتقال اثر انگشت به ساعت مورد نظر امکان پذیر نیست";
                            list.Add(reforWarning);
                        }
                        break;
                    // Adds a second line saying that only personal data and card number will be
                    // transferred.
                    case MessageType.ErrorCanNotAddFingerPrintToThisDeviceJustCanAddPersonInfoAndCardNumber:
                        {
                            string reforWarning = string.Empty;
                            reforWarning += message.Key.ToString();
                            reforWarning += " : انتقال اثر انگشت به ساعت مورد نظر امکان پذیر نیست";
                            list.Add(reforWarning);
                            reforWarning = "(فقط اطلاعات پرسنلی و شماره کارت انتقال خواهد یافت)";
                            list.Add(reforWarning);
                        }
                        break;
                    case MessageType.ErrorCanNotAddFacePrintToThisDevice:
                        {
                            string reforWarning = string.Empty;
                            reforWarning += message.Key.ToString();
                            reforWarning += " : انتقال اطلاعات چهره به ساعت مورد نظر امکان پذیر نیست";
                            list.Add(reforWarning);
                        }
                        break;
                    case MessageType.ErrorCanNotTransferToDevicePersonHasNoCardNumberWhenDumpingBasedOnCardNumber:
                        {
                            string reforWarning = string.Empty;
                            reforWarning += message.Key.ToString();
                            reforWarning += " : مبنای تخلیه بر اساس شماره کارت است و فرد مورد نظر شماره کارت معتبری ندارد";
                            list.Add(reforWarning);
                        }
                        break;
                    case MessageType.ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet:
                        {
                            string reforWarning = string.Empty;
                            reforWarning += message.Key.ToString();
                            reforWarning += " : این الگو بر روی ساعت موجود است و هنوز تغییرات آن بر روی ساعت اعمال نشده است";
                            list.Add(reforWarning);
                        }
                        break;

                }
            }

            Messages.Clear();
            BrirariaMessageBoxOk.Show(list, MainResource.Alert, MessageBoxButtons.OK);
        }
    }
}
