using System;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Xunit;

public class TaskInfoValidateTests
{
    [Fact]
    public void FilledTaskPassesValidation()
    {
        var info = new TaskInfo { Subject = "Report", PlannedExecutionDate = DateTime.Today };
        info.Fields |= TaskInfoFields.Executor | TaskInfoFields.TaskType;
        Assert.Equal(ErrorCode.Success, TaskInfo.Validate(info).ResultErrorCode);
    }

    [Fact]
    public void FirstMissingFieldIsReported()
    {
        var info = new TaskInfo { Subject = "Report" };
        info.Fields |= TaskInfoFields.Executor;
        Assert.Equal(ErrorCode.NoPlannedExecutionDate, TaskInfo.Validate(info).ResultErrorCode);
    }

    [Fact]
    public void NullInfoGivesException()
    {
        var result = TaskInfo.Validate(null);
        Assert.Equal(ErrorCode.Exception, result.ResultErrorCode);
        Assert.Contains("NullReferenceException", result.ErrorDescription);
    }
}
