namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public static partial class Message
    {
        /// <summary>
        /// The GalviNor message category that 231's schema loader adds as a parent of the outbound message
        /// category (after importing its Category.MessageExt.xml, which stands in no part); the identifier is
        /// given here for that caller.
        /// </summary>
        public static class Category
        {
            public static readonly DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A92A8D3587414CCA8089CC2324A5324A");
        }
    }
}
