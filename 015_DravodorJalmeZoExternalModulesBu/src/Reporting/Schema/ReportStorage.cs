/*
 * Internal constants for the report storage: its category with an Entries attribute nested inside
 * it, and the storage object's identifier.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema
{
    internal class ReportStorage
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Reporting.Report storage";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000402BD303FE34E476CB6F5E557F1D7AFF2");
            public static class Attributes
            {
                public class Entries
                {
                    public const string Name = "Entries";
                    public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004DB27276E2F5144C28A093C41D042D0EE");
                    /// <summary>
                    /// The same tag value as the Entries attributes of EntryStorage and
                    /// ResultsDictionary, so only the identifier above tells them apart.
                    /// </summary>
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x84B01F00);
                }
            }
        }

        /// <summary>
        /// As in ReportDictionary, this nested class named Object hides System.Object for the
        /// simple name inside this class.
        /// </summary>
        public static class Object
        {
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000066E57226A6A542CEBE7296AE5E5279AF");
        }
    }
}
