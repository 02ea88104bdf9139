/*
 * Lists the stages a clock's work passes through, from trying to connect to ready to work, plus
 * where loaded data sits (clock, PC or both) and the kinds of task that can be started.
 */
namespace DeviceManagement.Controls.Other
{
    public enum ClockStates
    {
        TryingToConnect = 0,
        Connected = 1,
        Disconnected = 2,
        LoadingUserList = 3, CopyingTemplateToDataBase = 4, GetTemplateFromDevice = 5,
        CopyingTemplateToDevice = 6, SendingTemplateToDevice = 7,
        GettingDeviceInoes = 8,
        DeletingUser = 9,
        DeletingTemplates=10, 

        ReadyToWork = 11

    }

    public enum LoadStatusEnum { InClock = 0, InPc = 1, InBoth = 2 }
    public enum TaskType { LoadFromDataBase = 0, SaveToDataBase = 1, CopyTemplatesToPc = 2, CopyTemplatesToDevice = 3, ConnectToDevice = 4, ShowTemplates = 5 }
}
