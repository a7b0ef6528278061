/*
 * Defines the dictionary category with two attributes, documents and dictionaries. Each has a
 * name, an identifier and a tag built through FromInt32.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class Dictionary
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Dictionary";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B0BC7D0C4B7D46E7A8F383B8E1C08873");
        }

        public static class Attributes
        {
            public static class Documents
            {
                public const string Name = "Documents";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ADCC94C759D348EAAF59EFB1730FDB0B");
                /// <summary>
                /// This tag value equals OnlineHelp's Schema.Dictionary.Attributes.Records tag. The
                /// Dictionaries tag below equals DocumentsLibrary.Attributes.Folders. A lookup by
                /// tag value alone cannot tell either pair apart.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x360F1F00);
            }
            public static class Dictionaries
            {
                public const string Name = "Dictionaries";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CCB6726FD772478C8087BAD57B20BDF0");
                /// <summary>
                /// Note that DocumentsLibrary.Attributes.Dictionaries uses a different value,
                /// 0x670F1F00.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x360E1F00);
            }
        }
    }
}
