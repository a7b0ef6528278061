/*
 * Holds the name, identifier and single attribute tag of a category that extends message folders
 * with the number of e-mails a user folder can store.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary
{
    public static class Extension
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Extension of properties for folders of messages";
            /// <summary>
            /// The converter type is written with its full namespace because this class's own field
            /// is also called OID, and the simple name would otherwise bind to that field.
            /// </summary>
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004342A8425022F4942B2EA56BA58E28259");
        }

        public static class Attributes
        {
            public static class NumberOfEmailsThatCanBeStoredInUserFolder
            {
                public const string Name = "Number of emails that can be stored in user folder";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x900B0003);
            }
        }

    }
}
