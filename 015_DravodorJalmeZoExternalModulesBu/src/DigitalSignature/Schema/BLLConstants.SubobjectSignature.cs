using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema
{
    /// <summary>
    /// Category and attributes for signatures of subobjects (attachments).
    /// </summary>
    public class SubobjectSignature
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            /// <summary>
            /// Имя категории "Подпись вложения"
            /// </summary>
            public const string Name = "JalmeZo.Business logic.DigitalSignature.Subobject signature";

            /// <summary>
            /// Идентификатор категории "Подпись вложения"
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("0000000472D8B20C4C21449E90FBA0816688D612");

            #endregion
        }

        public static class Attributes
        {
            #region Nested Types

            /// <summary>
            /// The subobject attributes that take part in the signature.
            /// </summary>
            public static class AttributesForSubobjects
            {
                #region Constants and Fields

                /// <summary>
                /// Имя свойства "Атрибуты, подлежащие подписи субобъектов"
                /// </summary>
                public static readonly string Name = "Attributes for subobjects";

                /// <summary>
                /// Тег свойства "Атрибуты, подлежащие подписи субобъектов"
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x67FE1F00");

                #endregion
            }

            /// <summary>
            /// The kind of signature applied to the attributes.
            /// </summary>
            public static class SignatureType
            {
                #region Constants and Fields

                /// <summary>
                /// Имя свойства "Тип подписи атрибутов"
                /// </summary>
                public static readonly string Name = "Signature type";

                /// <summary>
                /// Тег свойства "Тип подписи атрибутов"
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x67FF0F00");

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
