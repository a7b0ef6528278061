/*
 * Identifies one business-logic category by a compile-time name and an OID parsed from a hex
 * string when the class is first initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

public class EDMS_DocumentWithTaskExecution
{
    public EDMS_DocumentWithTaskExecution()
    {
    }

    public const String Name = "JalmeZo.Business logic.EDMS.Document with task execution";
    public static DS.OID CategoryId = OID.FromString("000000048400875B2BCF447FB8CAC93E57765764");
}   // class EDMS_DocumentWithTaskExecution
