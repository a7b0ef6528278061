/*
 * Reads and writes a document's field-card settings, kept in one of two binary attributes on the
 * object: a public (admin) one and a personal one, chosen by a boolean switch attribute.
 * LoadSettings reads the switch and hands off to Load. Save writes the switch first and then
 * serializes the collection into the matching stream, so a later LoadSettings opens the same
 * attribute it wrote. Load and CreateDefaultFieldSettingsCollection both find the object's
 * category through its session and build a DocumentFieldSettingsCollection on it. As a
 * MarshalByRefObject, instances get a lease that never expires.
 */
using System;
using System.ComponentModel;
using System.IO;
using ds = DigitalSignature;
using Dravodor.FUIS;

using Dravodor.JalmeZo.ObjectModel.RightsManaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Security;
using fa = Dravodor.FUIS.AttributeTypeOptions;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Tools;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
using dcsa=Dravodor.JalmeZo.ObjectModel.Data.Folder.CommonServices;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings
{
	internal class FieldSettingsManager : MarshalByRefObject, IManager
	{
		public FieldSettingsManager()
		{

		}

		public IFieldSettingsCollection LoadSettings(IObjectHolder objectHolder, IAttributeDescriptionHolder container)
		{
			// A missing or nonexistent switch attribute leaves this false, so personal settings
			// are loaded.
			bool adminSettings = false;
			IObjectPropertyHolder property = objectHolder[Attributes.FieldsCardSettingsSwitch.Tag];
			if (property != null && property.Exists)
			{
				adminSettings = property.BoolValue;
			}
				
			return Load(objectHolder, container, adminSettings);
		}

		#region IManager Members

		public IFieldSettingsCollection Load(IObjectHolder objectHolder, IAttributeDescriptionHolder container, bool adminSetings)
		{
			if (objectHolder == null)
			{
				throw new ArgumentNullException("objectHolder");
			}

			// The category lookup takes a one-element id array and reads index 0; a null result is
			// rejected just below.
			ICategoryDescriptionHolder categoryDescriptionHolder = ((ISessionHolder)objectHolder).Session.CategoriesManager.GetCategories(new DS.OID[] { objectHolder.Id })[0];

			if (categoryDescriptionHolder == null)
			{
				throw new ArgumentException("objectHolder");
			}
				
			// Any exception from opening or reading the stream is swallowed and ends in a null
			// return, so callers must handle null; failures in the checks above are outside the
			// try and still propagate.
			try
			{
				Stream stream;
				if (adminSetings)
					stream = objectHolder[Attributes.PublicFieldsCardSettings.Tag].OpenStream(BinaryStreamAccessMode.Read, true);
				else
					stream = objectHolder[Attributes.PersonalFieldsCardSettings.Tag].OpenStream(BinaryStreamAccessMode.Read, true);
				// The stream is disposed even though the collection is returned from inside the
				// block, so the collection must finish reading during Load.
				using (stream)
				{
					DocumentFieldSettingsCollection collection = new DocumentFieldSettingsCollection(categoryDescriptionHolder);
					collection.Load(stream);
					return collection;
				}
			}
			catch
			{
			}
			
			return null;
		}

		public void Save(IObjectHolder objectHolder, IAttributeDescriptionHolder container, IFieldSettingsCollection fieldSettingsCollection, bool useAdminSetings)
		{
			if (objectHolder == null)
			{
				throw new ArgumentNullException("objectHolder");
			}

			// The collection must implement IPersistStream to be written; otherwise nothing on the
			// object is touched before the exception.
			IPersistStream iPersist = fieldSettingsCollection as IPersistStream;

			if (iPersist == null)
			{
				throw new ArgumentException(Resource.CollectionDontImplementIPersist);
			}

			// need to store flag of usage of admin settings
			objectHolder[Attributes.FieldsCardSettingsSwitch.Tag].BoolValue = useAdminSetings;

			// The switch is already changed at this point, so if opening or writing the stream
			// fails the switch and stored settings can disagree.
			Stream stream;
			if (useAdminSetings)
				stream = objectHolder[Attributes.PublicFieldsCardSettings.Tag].OpenStream(BinaryStreamAccessMode.ReadWrite, true);
			else
				stream = objectHolder[Attributes.PersonalFieldsCardSettings.Tag].OpenStream(BinaryStreamAccessMode.ReadWrite, true);
			
			using (stream)
			{
				// Writing from 0 and then truncating to the end position drops leftover bytes: old
				// content of 500 bytes overwritten with 300 leaves a length of 300, not a stale
				// 200-byte tail.
				stream.Position = 0;
				iPersist.Save(stream);
				stream.SetLength(stream.Position);
			}
		}
		#endregion

		public IFieldSettingsCollection CreateDefaultFieldSettingsCollection(IObjectHolder objectHolder)
		{
			ICategoryDescriptionHolder categoryDescriptionHolder = ((ISessionHolder)objectHolder).Session.CategoriesManager.GetCategories( new DS.OID[] { objectHolder.Id } )[0];
			if (categoryDescriptionHolder == null)
			{
				throw new ArgumentException("objectHolder");
			}

			DocumentFieldSettingsCollection collection = new DocumentFieldSettingsCollection(categoryDescriptionHolder);

			// Only attributes passing IsAttributeFullfilToFiledSettings become entries in the
			// default collection.
			foreach (IAttributeDescriptionHolder attributeDescriptionHolder in categoryDescriptionHolder.CloseAttributes)
			{
				if (DocumentFieldSettingsCollection.FieldSettings.IsAttributeFullfilToFiledSettings(attributeDescriptionHolder))
				{
					collection.Add(attributeDescriptionHolder);
				}
			}
			collection.ChangeDirty(false, false);

			return collection;
		}

		#region Marshal By Ref Object
		/// <summary>
		/// A null lease keeps the remoted object alive for as long as its application domain runs,
		/// instead of expiring after the default lease time.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		#endregion
	}
}
