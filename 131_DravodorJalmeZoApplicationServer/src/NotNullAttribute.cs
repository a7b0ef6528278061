using System;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
    /// <summary>
    /// Code annotation: the marked value, parameter or return value is never null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
    internal sealed class NotNullAttribute : Attribute
    {
    }
}
