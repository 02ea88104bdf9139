/*
 * Enumerates transfer error messages: items already in the database, finger or face prints a
 * device cannot take, and a person without a card number when dumping by card.
 */
namespace DeviceManagement.Controls.Messages
{
    public enum MessageType
    {
        ErrorExistedFaceOnDatabase = 0,
        ErrorOutNumberedFingerPrintOnDatabase = 1,
        ErrorExistedPersonInfoOnDatabase = 2,
        ErrorCanNotAddFingerPrintToThisDevice = 3,
        ErrorCanNotAddFacePrintToThisDevice = 4,
        ErrorCanNotAddFingerPrintToThisDeviceJustCanAddPersonInfoAndCardNumber = 5,
        ErrorCanNotTransferToDevicePersonHasNoCardNumberWhenDumpingBasedOnCardNumber = 6, 
        ErrorCanNotTransferToDeviceBecauseThisTemplateExistedOnDeviceAndDidNotSavedYet = 7,
    }



}
