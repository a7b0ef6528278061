using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    /// <summary>
    /// Schema constants for a user's contacts folder. No part held this class; it is written from
    /// its callers (ObjectModel.Data ImportContactsHelper, the ObjectModel form list, messaging
    /// plug-ins, the server's data validator), which use only Category.OID/Name and
    /// Attributes.Contacts.Tag/Name. Shaped like <see cref="SuggestedContactsFolder"/>.
    /// The category OID is this build's own value (the original was not in any part).
    /// </summary>
    public class ContactsFolder
    {
        public ContactsFolder()
        {
        }

        public class Category
        {
            public Category()
            {
            }
            public static readonly DS.OID OID = Converters.OID.FromString("000000049C33E0B4778140FDAE33E029C95318AB");
            public static readonly string Name = "JalmeZo.System.Messaging.Contacts folder";
        }

        public class Attributes
        {
            public Attributes()
            {
            }

            /// <summary>
            /// The folder contents: the contact objects the folder holds.
            /// </summary>
            public class Contacts
            {
                public Contacts()
                {
                }

                public static readonly string Name = "PR_CONTAINER_CONTENTS";
                public static readonly TPropertyTag Tag = MessagesFolder.PR_CONTAINER_CONTENTS;
            }
        }
    }
}
