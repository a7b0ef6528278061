using System;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.Contacts
{
    /// <summary>
    /// Indicates the e-mail addresses that are associated with a contact.
    /// </summary>
    /// <remarks>
    /// http://msdn.microsoft.com/en-us/library/dd327484.aspx
    /// </remarks>
    [Flags]
    public enum PidLidAddressBookProviderArrayTypeEnum : uint
    {
        /// <summary>
        /// There are no associated e-mail addresses.
        /// </summary>
        None = 0x00000000,

        /// <summary>
        /// The E-mail 1 e-mail address is associated.
        /// </summary>
        Email1 = 0x00000001,

        /// <summary>
        /// The E-mail 2 e-mail address is associated.
        /// </summary>
        Email2 = 0x00000002,

        /// <summary>
        /// The E-mail 3 e-mail address is associated.
        /// </summary>
        Email3 = 0x00000004,

        /// <summary>
        /// The Business Fax e-mail address is associated.
        /// </summary>
        BusinessFax = 0x00000008,

        /// <summary>
        /// The Home Fax e-mail address is associated.
        /// </summary>
        HomeFax = 0x00000010,

        /// <summary>
        /// The Primary Fax e-mail address is associated.
        /// </summary>
        PrimaryFax = 0x00000020,
    }
}
