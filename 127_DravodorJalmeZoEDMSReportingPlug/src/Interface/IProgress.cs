/*
 * Progress indicator contract made of a maximum, a step size, a current value and visibility, plus
 * PerformStep for advancing in steps.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorManagement;
using OID = DS.OID;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Interface
{
    public interface IProgress
    {
        Int32 Maximum { get; set; }
        Int32 Step { get; set; }
        Int32 Value { get; set; }
        Boolean Visible { get; set; }

        void PerformStep();
    }
}
