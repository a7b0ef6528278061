/*
 * Reads and writes a field-settings collection kept as a binary stream property of a document
 * object; the container attribute description names that property. Load on a new document stamps
 * it with identifying properties, saves an empty collection and returns it. On an existing
 * document, Load refetches the property and fills a DocumentFieldSettingsCollectionEx from its
 * stream. Save requires the collection to implement IPersistStream, then truncates the property's
 * stream and writes the collection into it. The session given to the constructor is handed to each
 * collection Load creates.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
	using System;
	using System.IO;
	using System.Xml.Serialization;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;

    #region class FieldSettingsManagerEx

    internal class FieldSettingsManagerEx : IManager
	{
		public FieldSettingsManagerEx(IJalmeZoSession session)
		{
			_Session = session;
		}

		#region Attributes
		
        IJalmeZoSession _Session;

		#endregion

        #region IManager Members

        /// <summary>
        /// Both IManager flags throw on any read.
        /// </summary>
        public bool UseAdminSetings
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public bool UserIsAdmin
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public IFieldSettingsCollection Load(IObjectHolder objectHolderDocument, IAttributeDescriptionHolder container, bool adminSetings)
        {
            if (objectHolderDocument == null)
                throw new ArgumentNullException("objectHolder");
            if (container == null)
                throw new ArgumentNullException("container");

            DocumentFieldSettingsCollectionEx fieldSettingsCollection = new DocumentFieldSettingsCollectionEx(_Session);
            // A new document gets its class, subject, active-view flag and version 0, and then an
            // empty collection is written to the container property at once; adminSetings is not
            // consulted, and Save receives true.
            if (objectHolderDocument.IsNew)
            {
                objectHolderDocument["DravodorFolderDesignManagerActiveView"].BoolValue = true;
                objectHolderDocument["PR_MESSAGE_CLASS"].StringValue = "IPM.Dravodor.FolderDesign";
                objectHolderDocument["PR_SUBJECT"].StringValue = "DRAVODOR FolderDesignSettings";
                objectHolderDocument["DravodorFolderDesignVersion"].IntValue = 0;

                Save(objectHolderDocument, container, fieldSettingsCollection, true);
                return fieldSettingsCollection;
            }
            else
            {
                ((IFetchedAttributes)objectHolderDocument).ReSetFetchedAttributes(new string[] { container.Name });
                IObjectPropertyHolder propHolder = objectHolderDocument[container.Name];
                if (propHolder == null)
                {
                    throw new ArgumentNullException(Resource.PropertyNotFound, container.Name);
                }
                if (!propHolder.Exists)
                {
                    throw new ArgumentNullException(Resource.NotExistPropertyView, container.Name);   
                }

                Stream stream = propHolder.OpenStream(BinaryStreamAccessMode.Read, true);

                try
                {
                    // Any exception while reading is swallowed, and the collection is returned as
                    // far as it was filled, possibly empty; the finally block closes the stream on
                    // both paths.
                    fieldSettingsCollection.Load(stream);
                }
                catch (Exception)
                {
                   return fieldSettingsCollection;
                }
                finally
                {
                    stream.Close();
                }

                return fieldSettingsCollection;
            }
        }

        public void Save(IObjectHolder objectHolder, IAttributeDescriptionHolder container, IFieldSettingsCollection fieldSettingsCollection, bool useAdminSetings)
        {
            if (objectHolder == null)
                throw new ArgumentNullException("objectHolder");
            if (container == null)
                throw new ArgumentNullException("container");

            IPersistStream saveSettingsCollection;

            if ((saveSettingsCollection = fieldSettingsCollection as IPersistStream) == null)
            {
                throw new ArgumentNullException(Resource.CollectionDontImplementIPersist);
            }

            IObjectPropertyHolder propHolder = objectHolder[container.Name];
            if (propHolder == null)
            {
                throw new ArgumentNullException("propHolder");
            }

            BinaryStreamAccessMode bsam = BinaryStreamAccessMode.ReadAndWrite;

            // A missing property is created when opened; an existing one is opened read-write.
            if (!propHolder.Exists)
            {
                bsam = BinaryStreamAccessMode.CreateAndReadWrite;
            }

            using (Stream stream = propHolder.OpenStream(bsam, false))
            {
                // Truncating first keeps a shorter new payload from leaving old bytes after it.
                stream.SetLength(0);
                saveSettingsCollection.Save(stream);
            }
        }

        #endregion
    }
	#endregion
}
