/*
 * Provides the category name and Id of the detail variant of the executors document count report,
 * an attribute holding a list of report file names, and an object Id. The attribute's tag literal
 * matches the one in ExecutorsDocumentsCountReminder. Both categories therefore address that
 * attribute with the same tag, while their attribute Ids differ.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class ExecutorsDocumentsCountDetail
    {
        public static class Category
        {
            public readonly static string Name = "JalmeZo.EDMS.Reporting.Executors documents count detail";
            public static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042F4B72D514204AA4850F29CE29385E13");

            public static class Attributes
            {
                public static class ReportsFileNameList
                {
                    public static readonly string Name = "Reports file name list";
                    public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x502E101E);
                    public readonly static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F1F8B6CC7B5746B18745FF921EEDFCC3");
                }
            }
        }

        public static class Object
        {
            public readonly static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000DDF6373CFDFF4D028092D3136A97942C");
        }
    }
}
