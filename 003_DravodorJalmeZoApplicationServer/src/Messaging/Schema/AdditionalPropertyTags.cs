/*
 * Groups three property tags, each in its own nested holder class. Each tag is parsed from a
 * hexadecimal string once, when its holder is first used.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class AdditionalPropertyTags
    {
        public AdditionalPropertyTags()
        {
        }

        public class ObjectCategory
        {

            public ObjectCategory()
            {
            }

            public static readonly TPropertyTag Tag = PropertyTag.FromString("0xF06D0F00");
        }

        public class EncryptionPropery
        {
            public EncryptionPropery()
            {
            }
            public static readonly TPropertyTag Tag = PropertyTag.FromString("0x40F10003");
        }


        public class DecriptionResult
        {
            public DecriptionResult()
            {
            }
            /// <summary>
            /// Unlike the other two tags, this field is not readonly, so any code can replace it at
            /// runtime.
            /// </summary>
            public static TPropertyTag Tag = PropertyTag.FromString("0xCCCC101E");
        }

    }
}
