/*
 * Core property tags of stored objects: times, category and object OIDs, sizes, names, hierarchy,
 * locking, full-text index flags and display settings. Eight tags come from numeric or string
 * initializers. The other thirteen are declared bare and get their Id and Type in the static
 * constructor, which runs once before the class is first used.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema
{
    public static class PropertyTags
    {
        public static readonly TPropertyTag     ObjectCreationTime;
        public static readonly TPropertyTag     ObjectModificationTime;
        public static readonly TPropertyTag     ObjectCategoryOID;
        public static readonly TPropertyTag     ObjectOID;
        /// <summary>
        /// FromInt32 is given a signed literal here, while ObjectReaded goes through FromUInt32
        /// because 0xF056800B is larger than the int range allows.
        /// </summary>
        public static readonly TPropertyTag     ObjectSize                    = PropertyTag.FromInt32(0x0E080014);
        public static readonly TPropertyTag     ObjectReaded                  = PropertyTag.FromUInt32(0xF056800Bu);
        public static readonly TPropertyTag     ObjectSizeOwn                 = PropertyTag.FromInt32(0x77980014);
        public static readonly TPropertyTag     DisplayName;
        public static readonly TPropertyTag     Description;
        public static readonly TPropertyTag     HiddenObject;
        public static readonly TPropertyTag     ObjectHierarchy;
        public static readonly TPropertyTag     FoldersContainer;
        public static readonly TPropertyTag     LockedObjectHierarchy;
        public static readonly TPropertyTag     LockOwner;
        public static readonly TPropertyTag     UnlockTime;
        public static readonly TPropertyTag     UseOutlookMessageForm;
        public static readonly TPropertyTag     Certificates                  = PropertyTag.FromString("0x56001F00");
        public static readonly TPropertyTag     FullTextIndexed               = PropertyTag.FromString("0x8401000B");
        public static readonly TPropertyTag     FullTextIndexLocale           = PropertyTag.FromString("0x8402001E");
        public static readonly TPropertyTag     FullTextActive                = PropertyTag.FromString("0x8403000B");
        public static readonly TPropertyTag     BackColorStyle                = PropertyTag.FromString("0x400F0002");

        /// <summary>
        /// Sets Id and Type one by one. Id is a short, so ids at or above 0x8000 appear negative:
        /// −32679 + 65536 = 32857 = 0x8059, and −3987 stands for 0xF06D. Type values repeat: 64
        /// (0x40) for ObjectCreationTime, ObjectModificationTime and UnlockTime, and 3840 (0x0F00)
        /// for ObjectCategoryOID, ObjectOID and LockOwner.
        /// </summary>
        static PropertyTags()
        {
            Description.Id = 12292;
            Description.Type = 30;
            ObjectModificationTime.Id = 12296;
            ObjectModificationTime.Type = 64;
            ObjectCreationTime.Id = 12295;
            ObjectCreationTime.Type = 64;
            ObjectHierarchy.Id = (short)-32679;
            ObjectHierarchy.Type = 7936;
            FoldersContainer.Id = 13838;
            FoldersContainer.Type = 7936;
            HiddenObject.Id = 93;
            HiddenObject.Type = 11;
            ObjectCategoryOID.Id =	(short)-3987;
            ObjectCategoryOID.Type = 3840;
            ObjectOID.Id = (short)-4083;
            ObjectOID.Type = 3840;
            DisplayName.Id = 12289;
            DisplayName.Type = 30;
            LockOwner.Id = 4097;
            LockOwner.Type = 3840;
            UnlockTime.Id = 6001;
            UnlockTime.Type = 64;
            LockedObjectHierarchy.Id = 4098;
            LockedObjectHierarchy.Type = 7936;
            UseOutlookMessageForm.Id = (short)-31586;
            UseOutlookMessageForm.Type = 11;
        }
    }
}
