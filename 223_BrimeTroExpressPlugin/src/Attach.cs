/*
 * Loads one attachment object from a JalmeZo session by its OID and copies three of its properties
 * into a read-only value object: long file name, creation time and size. Load opens the object
 * asking only for those three properties and checks each one in turn. It throws on the first one
 * that is missing. Because the setters are private, Load is the only way to fill an instance.
 */
using System;
using DS;
using FDOMD = Dravodor.JalmeZo.ObjectModel.Data;
using FDSMS = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using FDOD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace BrimeTro.Express.Plugin
{
    internal class Attach : IAttach
    {
        #region constants
        /// <summary>
        /// Format for an XML attachment file name; formatting it with "42" gives "42.xml".
        /// </summary>
        public const string ATTACH_NAME_PATTERN = "{0}.xml";
        #endregion

        #region properties
        /// <summary>
        /// идентификатор вложения
        /// </summary>
        public DS.OID ID { get; private set; }
        /// <summary>
        /// имя вложения
        /// </summary>
        public string FileName { get; private set; }
        /// <summary>
        /// дата создания
        /// </summary>
        public DateTime CreationTime { get; private set; }
        /// <summary>
        /// размер файла
        /// </summary>
        public long Size { get; private set; }

        #endregion

        #region Public methods

        public static Attach Load(FDOMD.IJalmeZoSession session, DS.OID attachID)
        {
            if (session == null)
                throw new ArgumentNullException("session");

            // An empty or unspecified OID is rejected before the session is touched, so OpenObject
            // is never called with it.
            if (attachID.IsEmptyOrUnspecified())
                throw new ArgumentException("attachID.IsEmptyOrUnspecified", "attachID");

            // The holder is disposed when the using block ends. The returned Attach keeps only the
            // copied plain values, not the holder.
            using (FDOMD.IObjectHolder attachHolder = session.OpenObject(attachID
                , new DS.TPropertyTag[] { FDSMS.Attachment.PR_ATTACH_LONG_FILENAME
                , FDOD.Schema.PropertyTags.ObjectCreationTime
                , FDOD.Schema.PropertyTags.ObjectSize }))
            {
                FDOMD.IObjectPropertyHolder filenameProperty = attachHolder[FDSMS.Attachment.PR_ATTACH_LONG_FILENAME];
                // The checks run in the order file name, creation time, size, so when several
                // properties are missing only the first one decides the message; each message
                // includes the attachment ID.
                if (filenameProperty == null || !filenameProperty.Exists)
                    throw new ApplicationException(string.Format(Resource.AttachNoFileName, attachID.ToStringRepresentation()));

                FDOMD.IObjectPropertyHolder creationTimeProperty = attachHolder[FDOD.Schema.PropertyTags.ObjectCreationTime];
                if (creationTimeProperty == null || !creationTimeProperty.Exists)
                    throw new ApplicationException(string.Format(Resource.NoCreationTime, attachID.ToStringRepresentation()));

                FDOMD.IObjectPropertyHolder sizeProperty = attachHolder[FDOD.Schema.PropertyTags.ObjectSize];
                if (sizeProperty == null || !sizeProperty.Exists)
                    throw new ApplicationException(string.Format(Resource.NoSize, attachID.ToStringRepresentation()));
                // The object initializer can set the private setters because it runs inside the
                // class.
                return new Attach() { ID = attachID, FileName = filenameProperty.StringValue, 
                    CreationTime = creationTimeProperty.DateValue, Size = sizeProperty.LongValue };               
            }
        }
        #endregion
    }
}
