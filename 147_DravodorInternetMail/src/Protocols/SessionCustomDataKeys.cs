namespace Dravodor.InternetMail.Protocols
{
    /// <summary>
    /// Keys of the values sessions keep in their CustomData.
    /// </summary>
    public static class SessionCustomDataKeys
    {
        /// <summary>The challenge (time stamp) the POP3 server sent, which APOP and CRAM-MD5 digests include.</summary>
        public const string MD5Prefix = "MD5Prefix";
    }
}
