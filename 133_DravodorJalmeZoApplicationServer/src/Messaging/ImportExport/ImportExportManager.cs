#region Using


using System;
using System.Linq;
using System.Runtime;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Converter = Dravodor.JalmeZo.ApplicationServer.Converters;
using OVMProperties = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Folders = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Utils = Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.DualServiceModel;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using XInterface = Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface;
using Dravodor.InternetMail;
using Dravodor.InternetMail.Mail;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite;
#endregion

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.ImportExport
{
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    /// <summary>
    /// Import/Export manager implementation for import/export from/to different formats.
    /// Implements IImportExport management interface.
    /// </summary>
    internal class ImportExportManager : MarshalByRefObject, IImportExport
    {
        #region Constructors

        public ImportExportManager(ISession session)
        {
            _Session = session;
        }

        #endregion

        #region Private members

        private ISession _Session;
        #endregion

        #region IImportExport members

        /// <summary>
        /// Imports data from eml stream to JalmeZo messaging structures
        /// and bundles new message to specified object.
        /// </summary>
        /// <param name="emlStream">A stream object to action data</param>
        /// <param name="parentOID">A parent object identifier</param>
        /// <param name="containerTag">A container tag with which the new message will be bundled to parent</param>
        public void ImportFromEML(DS.IStreamIterator emlStream, DS.OID parentOID, DS.TPropertyTag containerTag)
        {
            // The wrapper is disposed when the block exits. The loader reads from it only inside
            // this block.
            using (Stream s = StreamAccessOptimizer.WrapStream(emlStream))
            {
                // A message that cannot be parsed is saved to the bad-messages folder and the
                // parse error is rethrown, so no object is created for it.
                using (MailMessage msg = MailMessageStreamLoader.LoadFromStream(s, null))
                {
                    // The object is created with the plain inbound category so that it has a
                    // category before the saver runs. The saver may replace that category with a
                    // more specific one.
                    DS.OID messageOID = _Session.ObjectDataManager.CreateObject(parentOID, containerTag, new DS.ObjectProperty[] 
                    { 
                        Converters.ObjectPropertyBuilder.Create(Folders.InboundMessage.CategoryOID, OVMProperties.ObjectCategoryOID)
                    });

                    var @object = ((DS.IDataStoragesManager)_Session).OpenLoneObject(messageOID);

                    try
                {
                    MailMessageSaver mi = new MailMessageSaver(msg, @object, _Session.MessagingManager, _Session);

                    mi.Save();

                    // The category is read back after saving because the saver can change it. If
                    // the property holds no OID, the inbound default set at creation is used.
                    DS.OID messageCategory = Folders.InboundMessage.CategoryOID;

                    DS.ObjectProperty messageCategoryProperty = @object.GetPropertyNoThrow(OVMProperties.ObjectCategoryOID);

                    if (messageCategoryProperty.Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        messageCategory = messageCategoryProperty.Value.GetoidVal();
                    }

                    // The message class is derived from the final category, so the class always
                    // matches the category the object ends up with.
                    string messageClass = _Session.MessagingManager.MAPIMessaging.GetCategoryMessageClass(messageCategory);

                        @object.SetProperty(Converters.ObjectPropertyBuilder.Create(messageClass, Messaging.Schema.Message.PR_MESSAGE_CLASS));

                        @object.SaveChanges();
                    }
                    finally
                    {
                        // Destroy always runs, even when saving fails. If the object was created
                        // but saving then failed, the created object is left in place.
                        @object.Destroy();
                    }
                }
            }
        }

        /// <summary>
        /// Exports an email object to Internet Mail message (EML) format
        /// </summary>
        /// <param name="messageOID">A message object identifier</param>
        /// <returns>Stream with the content of eml-file</returns>
        public DS.IStreamIterator ExportToEML(DS.OID messageOID)
        {
            // Opening the object by identifier loads the message; the matching Destroy is in the
            // finally below.
            var @object = ((DS.IDataStoragesManager)_Session).OpenLoneObject(messageOID);

            try
        {
            IMailMessageLoaderSite site = new DefaultMailMessageLoaderSite(@object, _Session);

            MailMessageLoader cl = new MailMessageLoader(site);

            // Message properties are not downloaded here, so only the standard mail content goes
            // into the EML.
            using (MailMessage message = cl.Load(ExtendedMailMessageFutures.None))
            {
                // A temporary local stream is used because the caller receives it after this
                // method has returned. For that reason it is deliberately not disposed here.
                StreamEx mailStream = _Session.CreateStream(StreamKind.Auto);
                message.SaveTo(mailStream);

                // The position is rewound so the caller reads the EML from its first byte instead
                // of from the end of what was written.
                mailStream.Position = 0;

                return StreamAccessOptimizer.WrapStream(mailStream) as DS.IStreamIterator;
            }
        }
            finally
            {
                @object.Destroy();
            }
        }

        #endregion
    }
}
