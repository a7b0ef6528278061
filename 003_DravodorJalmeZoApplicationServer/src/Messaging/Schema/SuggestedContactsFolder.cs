/*
 * Holds the category and one attribute for suggested-contacts folders. The attribute's tag is not
 * defined here; it reuses MessagesFolder's container-contents tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class SuggestedContactsFolder
    {
        public SuggestedContactsFolder()
        {
        }

        public class Category
        {
            public Category()
            {
            }
            public static readonly DS.OID OID = Converters.OID.FromString("00000004FD1FAB3C96FE413FB528505628A0B982");
            public static readonly string Name = "JalmeZo.System.Messaging.Suggested contacts folder";
        }

        public class Attributes
        {
            public Attributes()
            {
            }

            public class Contacts
            {
                public Contacts()
                {
                }

                public static readonly DS.OID OID = Converters.OID.FromString("000000048094AA9CE82E472EB47267EC67392190");
                public static readonly string Name = "PR_CONTAINER_CONTENTS";
                /// <summary>
                /// Takes the value of MessagesFolder.PR_CONTAINER_CONTENTS when this class is
                /// initialized. A later replacement of that field is not picked up here.
                /// </summary>
                public static readonly TPropertyTag Tag = MessagesFolder.PR_CONTAINER_CONTENTS;
            }

        }
    }
}
