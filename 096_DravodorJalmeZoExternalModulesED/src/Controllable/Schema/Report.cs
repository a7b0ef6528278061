/*
 * Supplies fixed identifiers for reports: the category OID and name, plus name and tag pairs for
 * the header and type attributes. The OID is parsed once, when Category is first accessed, and
 * each tag is built when its nested class initializes; nothing here touches objects.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public class Report
    {
        public class Category
        {
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000045BB6C31DEC7F415B9C57D2B04598E286");
            public const string Name = "JalmeZo.Business logic.Report.Report";
        }

        public class Attributes
        {
            public class HeaderOfReport
            {
                public const string Name = "Header report";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7647001E);
            }

            public class TypeReport
            {
                public const string Name = "TypeReport";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5D12001E);
            }
        }
    }
}
