/*
 * Collects per-person problems in one shared static list and reports them in a single dialog.
 * Other code adds pairs of a numeric key and a MessageType. Each report method turns the types it
 * knows into Persian warning lines prefixed with the key, clears the whole list, then shows the
 * lines in BrirariaMessageBoxOk. The two methods recognise different MessageType sets, so which
 * one runs decides which entries appear.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BRIRARIA.FingerDataAccess.Other;

namespace DeviceManagement.Controls.Messages
{
    public static class MessageBoxManager
    {
       
        /// <summary>
        /// Entries stay until one of the report methods clears the list; duplicates are kept, and
        /// each produces its own line.
        /// </summary>
        public static List<KeyValuePair<long, MessageType>> Messages = new List<KeyValuePair<long, MessageType>>();

     
        public static void CopyTemplatesToPcError()
        {
            // An empty list shows no dialog.
            if (Messages.Count < 1)
                return;
            var list = new List<string>();
            foreach (var message in Messages)
            {
                // Types without a case add no line but are still removed by the Clear below. E.g.
                // key 1024 with ErrorExistedFaceOnDatabase becomes "1024 : " followed by the
                // face-exists warning.
                switch (message.Value)
                {
                    case MessageType.ErrorExistedFaceOnDatabase:
                    {
                        string warning = string.Empty;
                        warning += message.Key.ToString();
                        warning += " : اطلاعات چهره شخص مورد نظر در پایگاه داده ها موجود است";
                        list.Add(warning);
                    }
                        break;
                    case MessageType.ErrorOutNumberedFingerPrintOnDatabase:
                    {
                        string warning = string.Empty;
                        warning += message.Key.ToString();
                        warning += " : تعداد حداکثر تعداد اثر انگشت برای این شماره انگشت در پایگاه داده ها موجود است";
                        list.Add(warning);
                    }
                        break;
                    case MessageType.ErrorExistedPersonInfoOnDatabase:
                    {
                        string warning = string.Empty;
                        warning += message.Key.ToString();
                        warning += " : اطلاعات پرسنلی برای شخص مورد نظر موجود است";
                        list.Add(warning);
                    }
                        break;
                  
                }
            }

            // The list is cleared before the dialog opens, so recognised and unrecognised entries
            // alike are gone. If no type matched, an empty dialog still appears.
            Messages.Clear();
            BrirariaMessageBoxOk.Show(list, MainResource.Alert, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Reports device-transfer problems in the same clear-then-show order as the method above.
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
                            string warning = string.Empty;
                            warning += message.Key.ToString();
                            warning += " : انتقال اثر انگشت به ساعت مورد نظر امکان پذیر نیست";
                            list.Add(warning);
                        }
                        break;
                    // This type adds two lines: the same transfer warning as the case above, then
                    // an unprefixed note that only personnel data and the card number will be
                    // transferred.
                    case MessageType.ErrorCanNotAddFingerPrintToThisDeviceJustCanAddPersonInfoAndCardNumber:
                        {
                            string warning = string.Empty;
                            warning += message.Key.ToString();
                            warning += " : انتقال اثر انگشت به ساعت مورد نظر امکان پذیر نیست";
                            list.Add(warning);
                            warning = "(فقط اطلاعات پرسنلی و شماره کارت انتقال خواهد یافت)";
                            list.Add(warning);
                        }
                        break;
                    case MessageType.ErrorCanNotAddFacePrintToThisDevice:
                        {
                            string warning = string.Empty;
                            warning += message.Key.ToString();
                            warning += " : انتقال اطلاعات چهره به ساعت مورد نظر امکان پذیر نیست";
                            list.Add(warning);
                        }
                        break;
                    // Used for a person with no valid card number when dumping is based on card
                    // number.
                    case MessageType.ErrorCanNotTransferToDevicePersonHasNoCardNumberWhenDumpingBasedOnCardNumber:
                        {
                            string warning = string.Empty;
                            warning += message.Key.ToString();
                            warning += " : مبنای تخلیه بر اساس شماره کارت است و فرد مورد نظر شماره کارت معتبری ندارد";
                            list.Add(warning);
                        }
                        break;
                    case MessageType.ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet:
                        {
                            string warning = string.Empty;
                            warning += message.Key.ToString();
                            warning += " : این الگو بر روی ساعت موجود است و هنوز تغییرات آن بر روی ساعت اعمال نشده است";
                            list.Add(warning);
                        }
                        break;

                }
            }

            Messages.Clear();
            BrirariaMessageBoxOk.Show(list, MainResource.Alert, MessageBoxButtons.OK);
        }
    }
}
