using System;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs
{
    /// <summary>
    /// Flags that help to interpret the type of one off entry ID.
    /// </summary>
    /// <remarks>
    /// http://msdn.microsoft.com/en-us/library/cc842408.aspx
    /// </remarks>
    public enum EntryIDFlags2 : uint
    {
        /// <summary>
        /// When this flag is clear, the Unicode EntryID file has an ANSI 
        /// ENTRYID structure, with the data fields defined in com8b05.htm - 
        /// ENTRYID ANSI Data Fields. When this flag is set, the Unicode ENTRYID 
        /// file has a Unicode ENTRYID structure, with the data fields defined 
        /// in com2a8f.htm - ENTRYID Unicode Data Fields.
        /// 
        /// This flag SHOULD be set when the ENTRYID file is part of a PR_ENTRYID 
        /// property, PR_RECIPIENT_ENTRYID, or PR_REEL_NAME property. This flag 
        /// is ignored when the ENTRYID is used as a required subobject of a CBT 
        /// structure.
        /// </summary>
        MAPI_UNICODE = 0x80000000,
    }
}
