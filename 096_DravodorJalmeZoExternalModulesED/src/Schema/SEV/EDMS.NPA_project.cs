/*
 * Collects identifiers for NPA project types: the dictionary object, the dictionary document
 * category, and the Unique name attribute with its property tag.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
	public static class NPAProjectType
    {
        /// <summary>
        /// Identifies the dictionary object itself, which is a separate value from Category.ID, the
        /// identifier of its category.
        /// </summary>
        public static readonly DS.OID DictionaryID = OID.FromString("00000000E0A7B11C7A6840ABA465C3999098E56D");

        /// <summary>
        /// Name and ID refer to the same category, one as a string and one as an object identifier.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// 
            /// Name: JalmeZo.EDMS.Dictionary document
            /// </summary>
            public const string Name = "JalmeZo.EDMS.Dictionary document";

            /// <summary>
            /// 
            /// Name: JalmeZo.EDMS.Dictionary document
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("00000004D0EC2DBFDAFC4701B4CA6888F6D14EE6");
        }

        public static class Attributes
        {
            /// <summary>
            /// Name and Tag describe the same attribute, so change them together.
            /// </summary>
            public static class UniqueName
            {
                /// <summary>
                /// 
                /// Default name Unique name
                /// </summary>
                public const string Name = "Unique name";

                /// <summary>
                /// 
                /// Type STRING
                /// Name Unique name
                /// Description 
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3837001F);
            }
        }
	}


}
