/*
 * Keeps a document's field settings collection as a binary stream in one property of a settings
 * object. For a new object, Load turns it into a settings document by setting its class, subject,
 * version and active-view flag, and saves an empty collection into it. For an existing object,
 * Load reads the property named by the container and fills the collection from that stream. Save
 * writes any collection that implements the persist-stream interface back into the same property
 * and replaces what was there.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
	internal class FieldSettingsManagerEx : IManager
	{
		Data.IJalmeZoSession _Session;

		public FieldSettingsManagerEx(Data.IJalmeZoSession session)
		{
			this._Session = session;
		}


		public bool UseAdminSetings
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public bool UserIsAdmin
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		public IFieldSettingsCollection Load(Data.IObjectHolder objectHolderDocument, Data.IAttributeDescriptionHolder container, bool adminSetings)
		{
			if (objectHolderDocument == null)
				throw new ArgumentNullException("objectHolder");
			if (container == null)
				throw new ArgumentNullException("container");

			DocumentFieldSettingsCollectionEx documentFieldSettingsCollection = new DocumentFieldSettingsCollectionEx(_Session);
			if (objectHolderDocument.IsNew == true)
			{
				objectHolderDocument["DravodorFolderDesignManagerActiveView"].BoolValue = true;
				objectHolderDocument["PR_MESSAGE_CLASS"].StringValue = "IPM.Dravodor.FolderDesign";
				objectHolderDocument["PR_SUBJECT"].StringValue = "DRAVODOR FolderDesignSettings";
				objectHolderDocument["DravodorFolderDesignVersion"].IntValue = 0;

				// The new object is written at once, so the property exists and a later Load on
				// the saved object reads it from the stream.
				Save(objectHolderDocument, container, documentFieldSettingsCollection, true);

				return documentFieldSettingsCollection;
			}


			((Data.IFetchedAttributes)objectHolderDocument).ReSetFetchedAttributes(new string[] { container.Name });
			Data.IObjectPropertyHolder objectPropertyHolder = objectHolderDocument[container.Name];
			// A property that is missing, or that was never written, throws before any stream is
			// opened.
			if (objectPropertyHolder == null)
				throw new ArgumentNullException(Resource.PropertyNotFound, container.Name);
			if (objectPropertyHolder.Exists == false)
				throw new ArgumentNullException(Resource.NotExistPropertyView, container.Name);

			System.IO.Stream stream = objectPropertyHolder.OpenStream(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true);
			try
			{
				documentFieldSettingsCollection.Load(stream);
			}
			catch (Exception ex)
			{
				// On a read failure the error is shown to the user and the collection is returned
				// as far as it was filled, so the caller still gets a collection.
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.NotLoadCollection);
				return documentFieldSettingsCollection;
			}
			finally
			{
				// The read stream is closed on every path, including the early return after a
				// failure.
				stream.Close();
			}

			return documentFieldSettingsCollection;
		}

		public void Save(Data.IObjectHolder objectHolder, Data.IAttributeDescriptionHolder container, Data.BusinessLogic.DocumentType.FieldSettings.IFieldSettingsCollection fieldSettingsCollection, bool useAdminSetings)
		{
			if (objectHolder == null)
				throw new ArgumentNullException("objectHolder");
			if (container == null)
				throw new ArgumentNullException("container");

			Data.IPersistStream persistStream = fieldSettingsCollection as Data.IPersistStream;
			if (persistStream == null)
				throw new ArgumentNullException(Resource.CollectionDontImplementIPersist);

			Data.IObjectPropertyHolder objectPropertyHolder = objectHolder[container.Name];
			if (objectPropertyHolder == null)
				throw new ArgumentNullException("propHolder");

			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode access = ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadWrite;
			// A property that does not exist yet is opened for writing only, because there is
			// nothing to read.
			if (!objectPropertyHolder.Exists)
				access = ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Write;

			System.IO.Stream stream = objectPropertyHolder.OpenStream(access, false);

			using (stream)
			{
				// Truncating first keeps bytes from a longer earlier save from staying behind the
				// new, shorter data.
				stream.SetLength(0L);
				persistStream.Save(stream);
			}
		}

		public Data.BusinessLogic.DocumentType.FieldSettings.IFieldSettingsCollection CreateDefaultFieldSettingsCollection(Data.IObjectHolder objectHolderDocument)
		{
			// Uses the session of the given document, not the manager's own session, so the
			// document must also implement the session-holder interface.
			return new DocumentFieldSettingsCollectionEx(((Data.ISessionHolder)objectHolderDocument).Session);
		}
	}
}
