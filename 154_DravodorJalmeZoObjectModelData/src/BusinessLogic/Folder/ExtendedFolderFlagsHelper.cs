/*
 * Reads and writes a folder's display mode, which is kept inside the binary property
 * PR_EXTENDED_FOLDER_FLAGS. That property holds a run of blocks, each led by a type byte and a
 * length byte, and the block of type 1 carries the flag byte. Initialize binds an instance to one
 * folder and parses its current mode into ExtendedFolderFlag; callers may change that property and
 * write it back with SetProperty, and Shutdown unbinds the folder. The static methods parse and
 * patch raw byte arrays, and GetExtendedFlags reads the modes of many folders in one query.
 * GetDocumentsCount uses the mode to decide whether UnReadCountRestriction limits the counted
 * documents.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder
{
    public class ExtendedFolderFlagsHelper
    {
        /// <summary>
        /// Built once from nested restriction helpers over the ObjectReaded property and shared by
        /// all instances; GetDocumentsCount passes it to limit which documents are counted.
        /// </summary>
        public static TableRestriction UnReadCountRestriction = new TableRestrictionHelper(1, 
            new IRestrictionHelper[]
            {
                new TableRestrictionHelper(4, new IRestrictionHelper[]
                {
                    new PropertyRestrictionHelper(PropertyTags.ObjectReaded,
                                false,
                                4)
                }),
                new TableRestrictionHelper(2, new IRestrictionHelper[]
                {
                    new TableRestrictionHelper(8, new IRestrictionHelper[]
                    {
                        new ExistRestrictionHelper(PropertyTags.ObjectReaded) 
                    })
                })
            }).GetTableRestriction();

        private IObjectHolder _FolderObject;

        #region commands

        public void Initialize(IObjectHolder folderObject)
        {
            this._FolderObject = folderObject;
            this._ReloadData();
        }

        public int GetDocumentsCount(IJalmeZoSession jalmeZoSession, OID objectOID)
        {
            // Until Initialize binds a folder, and after Shutdown, the count is 0 even though
            // objectOID is given.
            if(this._FolderObject == null)
                return 0;
            
            // The restriction applies only when ExtendedFolderFlag has the numeric value 0; any
            // other mode passes default(TableRestriction) instead.
            var unReadCountRestriction = this.ExtendedFolderFlag != 0 
                                            ? default(TableRestriction) 
                                            : UnReadCountRestriction;
            return jalmeZoSession.ObjectDataManager.GetChildrenCount(objectOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, unReadCountRestriction, true);
        }

        #endregion

        private void _ReloadData()
        {
            // A folder without the property gets ShowUnreadCount.
            this.ExtendedFolderFlag = ExtendedFolderFlagEnum.ShowUnreadCount;
            if(this._FolderObject != null && this._FolderObject[ApplicationServer.Messaging.Schema.MessagesFolder.PR_EXTENDED_FOLDER_FLAGS].Exists)
                this.ExtendedFolderFlag = GetExtendedFlag(this._FolderObject[ApplicationServer.Messaging.Schema.MessagesFolder.PR_EXTENDED_FOLDER_FLAGS].BinaryValue);
        }

        #region Properties

        public ExtendedFolderFlagEnum ExtendedFolderFlag { get; set;}

        public void SetProperty()
        {
            if(this._FolderObject == null) 
                return;

            // The stored bytes are copied first, so SetExtendedFlag edits a new array rather than
            // the one read from the folder object.
            byte[] extendedFolderFlags = null;
            if(this._FolderObject != null && this._FolderObject[ApplicationServer.Messaging.Schema.MessagesFolder.PR_EXTENDED_FOLDER_FLAGS].Exists)
            {
                byte[] data = this._FolderObject[ApplicationServer.Messaging.Schema.MessagesFolder.PR_EXTENDED_FOLDER_FLAGS].BinaryValue;
                if(data != null)
                {
                    extendedFolderFlags = new byte[data.Length];
                    Array.Copy(data, extendedFolderFlags, data.Length);
                }                
            }

            ExtendedFolderFlagsHelper.SetExtendedFlag(ref extendedFolderFlags, this.ExtendedFolderFlag);            	
            // Assigning the edited array writes it back to the folder object's property.
            this._FolderObject[ApplicationServer.Messaging.Schema.MessagesFolder.PR_EXTENDED_FOLDER_FLAGS].BinaryValue = extendedFolderFlags;
        }

        #endregion

        #region

        /// <summary>
        /// Returns the index of the flag byte, two past the type byte of the first type-1 block, or
        /// -1. Example: in {7, 1, 1, 3, 2, 0, 0}, the type-7 block at index 0 has length 1, so the
        /// scan moves to index 0 + 1 + 1 = 2. There it finds type 1, reads length 3 at index 3,
        /// checks that 3 + 3 = 6 is inside the array and returns 4.
        /// </summary>
        public static int GetExtendedFlagOffset(byte[] data)
        {
            for (int i = 0; i < data.Length; i++ )
            {
                //going for second byte of type id
                if (i + 1 >= data.Length)
                    return -1;

                if (data[i] == 0x01)
                {
                    int blockStart = i + 1;
                    // The block's last byte sits at the length byte's index plus the length, so a
                    // block that runs past the end of the array counts as not found.
                    int dataBlockIndex = blockStart + data[blockStart];
                    if (dataBlockIndex >= data.Length)
                        return -1;
                
                    return blockStart + 1;
                }

                //skipping data block 
                i += data[i + 1];
                if (i >= data.Length)
                    return -1;
            }

            return -1;
        }
               
        public static ExtendedFolderFlagEnum[] GetExtendedFlags(IJalmeZoSession session, OID[] parentsOIDs)
        {
            if(session == null) 
                throw new ArgumentNullException("session == null ");

            if(parentsOIDs == null || parentsOIDs.Length == 0)
                return new ExtendedFolderFlagEnum[0];

            // All folders are read in one call for the single flags property, so element [0] of
            // each holder is that property.
            var yowPropertyValueHolders = session.GetObjectsProperties(parentsOIDs, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.PR_EXTENDED_FOLDER_FLAGS });
            List<ExtendedFolderFlagEnum> extendedFlags = new List<ExtendedFolderFlagEnum>();

            for(int i = 0; i < yowPropertyValueHolders.Length; i++)
            {
                // One result per returned holder, in that order; folders without the property get
                // ShowUnreadCount.
                if(yowPropertyValueHolders[i][0].Exists)
                    extendedFlags.Add(ExtendedFolderFlagsHelper.GetExtendedFlag(yowPropertyValueHolders[i][0].Property.GetbinVal()));
                else
                    extendedFlags.Add(ExtendedFolderFlagEnum.ShowUnreadCount);
            }

            return extendedFlags.ToArray(); 
        }

        public static ExtendedFolderFlagEnum GetExtendedFlag(byte[] data)
        {
            int offset = GetExtendedFlagOffset(data);

            // No type-1 block, which includes an empty array, yields ShowUnreadCount.
            if(offset <= 0)
                return ExtendedFolderFlagEnum.ShowUnreadCount;

            return ExtendedFolderFlagsHelper._DoParseExtendedFlags(data, offset);
        }

        private static ExtendedFolderFlagEnum _DoParseExtendedFlags(byte[] data, int offset)
        {
            // 0x02 is tested before 0x04, so a byte with both bits set, such as 0x06, reads as
            // ShowContentCount. Any other byte, 0x01 included, reads as ShowUnreadCount.
            if((data[offset] & 0x02) != 0)
                return ExtendedFolderFlagEnum.ShowContentCount;
            
            if((data[offset] & 0x04) != 0)
                return ExtendedFolderFlagEnum.HideAdditionalData;

            return ExtendedFolderFlagEnum.ShowUnreadCount;
        }

        /// <summary>
        /// Extended flag - byte array has value: 1 - 4 - 2 - 0 - 16 - 0
        /// In which
        /// 1 - Type of extended flags value
        /// 4 - Length of extended flags value in byte
        /// 2 - Byte values which association with 'ExtendedFlag' field:
        ///        1 - Normal
        ///        2 - Show Content count
        ///        4 - Hidden
        /// 0 - Unknown value
        /// 16 - Unknown value
        /// 0 - Unknown value
        /// </summary>
        private static readonly byte[] ExtendedFlagsTemplate = new byte[] { 1, 4, 2, 0, 16, 0 };

        /// <summary>
        /// data is passed by ref because it may be replaced or grown.
        /// </summary>
        public static void SetExtendedFlag(ref byte[] data, ExtendedFolderFlagEnum extendedFolderFlag)
        {
            if(data == null || data.Length == 0)
            {
                // A missing or empty value starts from a copy of the template, whose flag byte
                // sits at offset 2.
                data = new byte[ExtendedFlagsTemplate.Length];
                Array.Copy(ExtendedFlagsTemplate, data, ExtendedFlagsTemplate.Length);
            }

            int offset = GetExtendedFlagOffset(data);

            if(offset <= 0)
            {
                int size = data.Length;
                Array.Resize(ref data, data.Length + ExtendedFlagsTemplate.Length);
                Array.Copy(ExtendedFlagsTemplate, 0, data, size, ExtendedFlagsTemplate.Length);
                // The flag byte follows the appended block's type and length bytes. For example, a
                // 3-byte value grows to 9 bytes, with the template at indexes 3 to 8 and the flag
                // at 5.
                offset = size + 2;
            }

            // The whole flag byte is overwritten, so any other bits it held are cleared; modes
            // other than the two listed store 0x01.
            switch(extendedFolderFlag)
            {
                case ExtendedFolderFlagEnum.ShowContentCount:
                    data[offset] = 0x02;
                    break;
                case ExtendedFolderFlagEnum.HideAdditionalData:
                    data[offset] = 0x04;
                    break;
                default:
                    data[offset] = 0x01;
                    break;
            }
        }

        #endregion

        #region

        public void Shutdown()
        {
            // After this, GetDocumentsCount returns 0 and SetProperty does nothing until
            // Initialize is called again.
            this._FolderObject = null;
            this.ExtendedFolderFlag = ExtendedFolderFlagEnum.ShowUnreadCount;
        }

        #endregion
    }
}
