namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes
{
    /// <summary>
    /// Route point category that publishes the route's document in a folder (the route server adds
    /// the document to the folder named by the point and closes the point).
    /// Written here because no part defines it. Its category OID and its Folder tag were found nowhere
    /// in the parts, so the values below were newly assigned (the tag collides with no other tag in the
    /// repository) and must match the category as deployed.
    /// </summary>
    public static class PublicationOfDocumentInFolder
    {
        public static class Category
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004302196DAB5FD4396AF2C4E17549FC0BE");
        }

        public static class Attributes
        {
            /// <summary>
            /// Object reference: the folder the document is published in.
            /// </summary>
            public static class Folder
            {
                public const string Name = "Folder";
                public readonly static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x843E1F00);
            }
        }
    }
}
