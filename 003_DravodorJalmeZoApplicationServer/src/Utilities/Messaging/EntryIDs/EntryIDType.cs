namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs
{
    /// <summary>
    /// Defines the type of an entryID.
    /// </summary>
    public enum EntryIDType : int
    {
        /// <summary>
        /// A message recipient, in one-time form, such as an unregistered X400 recipient.
        /// </summary>
        OneOffEntryID = 0,

        /// <summary>
        /// A contact object in a contents table or a contact that is a member of a distribution list.
        /// </summary>
        ContactObjectEntryID = 3,

        /// <summary>
        /// A personal (custom) distribution list (a collection of one or more specific recipients in a container).
        /// </summary>
        PersonalDistributionListObjectEntryID = 4,

        /// <summary>
        /// A mail user in a GAL or an address book container.
        /// </summary>
        GALMailUserEntryID = 5,

        /// <summary>
        /// A distribution list (group of users) in a GAL or an address book container.
        /// </summary>
        GALDistributionList = 6,

    }
}
