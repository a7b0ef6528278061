/*
 * Name and identifier of the report category; ReportWinWord's category name extends this name with
 * ".WinWord".
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema
{
    public class Report
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Reporting.Report";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000451D26859AF16425C8B1CB464A6BFD5FB");
        }
    }
}
