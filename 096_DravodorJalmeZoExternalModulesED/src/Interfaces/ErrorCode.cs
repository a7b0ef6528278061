using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary> Result code of an operation (OperationResult.ResultErrorCode) </summary>
    [Serializable]
    public enum ErrorCode
    {
        Success = 0,
        Exception = 1,
        NoRightsForSendTaskFromAnotherUser = 2,
        NoExecutor = 3,
        NoPlannedExecutionDate = 4,
        NoSubject = 5,
        NoTaskType = 6,
        NoParentDocument = 7,
    }
}
