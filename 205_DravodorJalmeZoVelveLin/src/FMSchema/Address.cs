using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    /// <summary>
    /// Address schema for this transport, adding location and box-name properties to the shared
    /// messaging Address.
    /// </summary>
    public abstract partial class Address : Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address
    {
        protected Address()
        {
        }
        public static class Category
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F9366ED2E6114633B29EC996103E87E4");
        }

        /// <summary>
        /// Inherits the shared object attributes, so the common object property tags are also
        /// reachable through this class.
        /// </summary>
        public abstract partial class Attributes : Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes
        {
            protected Attributes() {} 

            /// <summary>
            /// Строка вида "Организация/Офис 15/Служба эксплуатации/Группа сопровождения банковских систем"
            /// </summary>
            public static class DepartmentLocationString
            {
                 /// <summary>
                 /// Human-readable department path: a plain slash-separated chain of names, with no
                 /// level keys.
                 /// </summary>
                 public static DS.TPropertyTag Tag = PropertyTag.FromString("0x8376001E");     
            }
            /// <summary>
            /// Name of the box that the address belongs to.
            /// </summary>
            public static class BoxName
            {               
                 public static DS.TPropertyTag Tag = PropertyTag.FromString("0x8375001E");
            }

            /// <summary>
            /// Строка вида C:UA/ADMD:Private Organization/PRMD:DRAVODOR/ORG:Organization/OU:Department office 15/OU:Department system use/OU:Group of banking systems
            /// </summary>
            public static class LocationString
            {
                /// <summary>
                /// The same location written as a keyed route of C, ADMD, PRMD, ORG, OU, in the
                /// form GalviNorAddressBuilder parses.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x84B1001E");
            }
        }
    }
}
