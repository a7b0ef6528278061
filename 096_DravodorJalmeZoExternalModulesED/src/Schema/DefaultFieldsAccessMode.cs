namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

/// <summary> Категория "Режим доступа к полям по умолчанию" </summary>
public class DefaultFieldsAccessMode
{
    public DefaultFieldsAccessMode()
    {
    }

    public const String Name = "JalmeZo.Business logic.Default fields access mode";

    /// <summary>
    /// This field is mutable too; nothing prevents reassignment.
    /// </summary>
    public static DS.OID CategoryId =
      OID.FromString("000000045A82E4C13ECD46B8B38A37FF53161325");
}   // class DefaultFieldsAccessMode
