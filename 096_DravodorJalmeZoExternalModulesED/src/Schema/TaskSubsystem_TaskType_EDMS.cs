namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

/// <summary> Категория "Subsystem task. task of the category" EDMS" </summary>
public class TaskSubsystem_TaskType_EDMS
{
    public TaskSubsystem_TaskType_EDMS()
    {
    }

    public const String Name = "JalmeZo.Business logic.Task Subsystem.Task Type.EDMS";

    /// <summary>
    /// This field is mutable too; nothing prevents reassignment.
    /// </summary>
    public static DS.OID CategoryId =
      OID.FromString("00000004366032CA6DE2401B990560CF2327250D");
}   // class TaskSubsystem_TaskType_EDMS
