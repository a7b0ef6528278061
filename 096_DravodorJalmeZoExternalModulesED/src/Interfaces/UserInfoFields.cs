using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Set of flags of valid fields of UserInfo </summary>
    [Flags]
    [Serializable]
    public enum UserInfoFields
    {
        None = 0,
        Name = 1,
        CreateResolutionFromAnyPersonMember = 2,
        DocumentSendersMember = 4,
        MonitorMember = 8,
        RegistersMember = 16,
        ResolutionMember = 32,
        VisersMember = 64,
        CloseTaskOfAnyPersonMember = 128,
        DocumentClosersMember = 256,
        SpecialDocumentEditingRightsMember = 512,
        TaskInbox = 1024,
        TaskInboxFinished = 2048,
        TaskOutBox = 4096,
        TaskOutBoxFinished = 8192,
        Projects = 16384,
        ProjectsSigned = 32768,
        Department = 65536,
        Reminders = 131072,
    }
}
