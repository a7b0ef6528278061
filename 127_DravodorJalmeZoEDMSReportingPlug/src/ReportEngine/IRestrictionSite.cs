/*
 * Contract pairing a settable restriction name with a method returning a TableRestriction.
 */
using System;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    public interface IRestrictionSite
    {
        String RestrictionName { get; set; }
        TableRestriction GetTableRestriction();
    }
}
