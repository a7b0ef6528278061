using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    /// <summary>
    /// Contact schema for this transport. Unlike Address, it has no shared base class.
    /// </summary>
    public abstract class Contact 
    {
        protected Contact()
        {            
        }
        public static class Category
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042F9CF48BBB6F4AFA883883AD7CB59291");
        }

        public abstract class Attributes
        {
            protected Attributes(){}
            /// <summary>
            /// Строка вида "Организация/Офис 15/Служба эксплуатации/Группа сопровождения банковских систем"
            /// </summary>
            public static class DepartmentLocationString
            {
                /// <summary>
                /// Same format as Address.DepartmentLocationString, but stored under a different
                /// property tag.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x6004001E");     
            }

            /// <summary>
            /// Provider\ProviderID
            /// </summary>
            public static class EncryptionProviders
            {
                /// <summary>
                /// Multi-valued property. Each value is a "Provider\ProviderID" string.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x6001101E");
            }

            /// <summary>
            /// Файл сертификата, который используется для шифрования сообщений
            /// </summary>
            public static class EncryptionCertificatesIDs
            {
                /// <summary>
                /// Multi-valued property holding identifiers of the certificates used to encrypt
                /// messages for this contact.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x6002101E");
            }

            /// <summary>
            /// Делегаты, которым разрешен доступ к этому контакту, как строка вида UID@GROUP
            /// </summary>
            public static class DeleagteAddreses
            {
                /// <summary>
                /// Multi-valued property. Each delegate appears as one "UID@GROUP" string.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x6003101E");
            }
          
        }
    }
}
