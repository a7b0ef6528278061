using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants
{
    /// <summary>
    /// Assistants system object, its category and its records attribute.
    /// </summary>
    public static class AssistantsSystem
    {
        /// <summary>
        /// The stored object. Category.ID is its category. Both fields are static but not readonly.
        /// </summary>
        public static DS.OID ObjectID = OID.FromString("0000000014349490621E4C45B76B67279C6F755C");
        public static class Category
        {
            /// <summary>
            ///
            /// Name: JalmeZo.EDMS.Assistants.System
            /// </summary>
            public const string Name = "JalmeZo.EDMS.Assistants.System";

            /// <summary>
            ///
            /// Name: Assistants system
            /// </summary>
            public static DS.OID ID = OID.FromString("00000004F74A57F6C9EC43988363B0B0828F82C3");
        }

        /// <summary>
        /// Records uses the same tag and name as the records attribute of the project auto-send
        /// dictionary.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            ///
            /// System of assistants guide
            /// </summary>
            public static class Records
            {
                /// <summary>
                ///
                /// Sub objects
                /// Name Documents
                /// </summary>
                public const string Name = "Documents";

                /// <summary>
                ///
                /// Sub objects
                /// Name Documents
                /// Description
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
            }
        }
    }
}
