/*
 * Holds the category name and Id of the reminder variant of the executors document count report,
 * its report file name list attribute, and an object Id. Attributes sits under Category, so
 * callers write Category.Attributes.ReportsFileNameList. Tag uses the same PropertyTag.FromUInt32
 * literal as the detail variant, but its Id differs.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class ExecutorsDocumentsCountReminder
    {
        public static class Category
        {
            public readonly static string Name = "JalmeZo.EDMS.Reporting.Executors documents count.Reminder";
            public static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045B24D3C447D44A659B094EFD40374604");

            public static class Attributes
            {
                public static class ReportsFileNameList
                {
                    public static readonly string Name = "Reports file name list";
                    public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x502E101E);
                    public readonly static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004519271A5492D4CFB8FAFA48F7535357E");
                }
            }
        }

        public static class Object
        {
            public readonly static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F8335928A3294D25A16407E6C844AC8F");
        }
    }
}
