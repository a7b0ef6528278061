/*
 * Copies a chosen set of fields from one object to another within a session.
 * GetFieldUniqNamesForCopy reads the list of field names to copy from an attribute of a category
 * object. Copy walks that list and assigns plain values at once. It only collects the
 * attached-files OIDs and the object-container OIDs during that pass. After the pass it creates
 * new child objects under the destination for them. Container elements are copied by calling Copy
 * again with their own category's field list, so nesting can go to any depth. Each new child is
 * saved here, but the destination object itself is not.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
	using System;
	using System.Collections.Generic;
	using DS;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
	using ObjectWithAttachedFile = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ObjectWithAttachedFile;
	using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;

	internal class CopyDocument
	{
		private ObjectModel.Data.IJalmeZoSession _Session;

		public CopyDocument(ObjectModel.Data.IJalmeZoSession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Opens the category object and disposes it before returning. Returns null when the
		/// attribute is missing or does not exist, and never returns an empty array of its own.
		/// </summary>
		internal string[] GetFieldUniqNamesForCopy(DS.OID categoryID)
		{
			using (ObjectModel.Data.IObjectHolder categoryHolder = _Session.OpenObject(categoryID))
			{
				ObjectModel.Data.IObjectPropertyHolder fieldsHolder = categoryHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];
				if ((fieldsHolder != null) && (fieldsHolder.Exists))
				{
					return fieldsHolder.StringValues;
				}
			}

			return null;
		}

		internal void Copy(ObjectModel.Data.IObjectHolder sourceObject, ObjectModel.Data.IObjectHolder destinationObject, string[] fieldUniqueNamesToCopy)
		{
			// The exception message is just the parameter name.
			if ((fieldUniqueNamesToCopy == null) || (fieldUniqueNamesToCopy.Length == 0))
			{
				throw new System.ArgumentException("fieldUniqueNamesToCopy");
			}

			// Set only when the attached-files field appears in the list. Its files are copied
			// after all fields have been visited.
			DS.OID[] attachedFileOIDs = null;
			// Keyed by attribute tag, compared with PropertyTag's equality comparer. A tag listed
			// twice overwrites its entry, so its elements are copied once.
			Dictionary<TPropertyTag, DS.OID[]> objectLinkElementSetsOIDs = new Dictionary<TPropertyTag,DS.OID[]>(PropertyTag.EqualityComparer.Instance);
			Dictionary<TPropertyTag, ObjectModel.Data.IAttributeDescriptionHolder> linkElementSetsAttributes = new Dictionary<TPropertyTag,ObjectModel.Data.IAttributeDescriptionHolder>(PropertyTag.EqualityComparer.Instance);

			foreach (string fieldUniqueName in fieldUniqueNamesToCopy)
			{
				ObjectModel.Data.IObjectPropertyHolder sourceField = sourceObject[fieldUniqueName];
				ObjectModel.Data.IObjectPropertyHolder destinationField = destinationObject[fieldUniqueName];

				// Fields that are absent or do not exist in the source are skipped without error.
				// The destination field only has to be non-null.
				if ((sourceField != null) && (sourceField.Exists) && (destinationField != null))
				{
					var sourceAttribute = sourceField.Attribute;
					if (sourceAttribute != null)
					{
						// The attached-files tag is tested before the format, so that field never
						// takes the container path.
						if (sourceAttribute.Tag.IsEquals(ObjectWithAttachedFile.Attributes.AttachedFiles.Tag))
						{
							attachedFileOIDs = sourceField.OIDs;
						}
						else if (sourceAttribute.Format == AttributeFormat.ObjectContainer)
						{
							objectLinkElementSetsOIDs[sourceAttribute.Tag] = sourceField.OIDs;
							linkElementSetsAttributes[sourceAttribute.Tag] = sourceAttribute;
						}
						else
						{
							destinationField.Value = sourceField.Value;
						}
					}
				}
			}

			// Копирование присоединенных файлов
			if ((attachedFileOIDs != null) && (attachedFileOIDs.Length > 0))
			{
				// The container attribute is looked up once in the destination's category and
				// reused for every file.
				var containerAttribute = destinationObject.Category[ObjectWithAttachedFile.Attributes.AttachedFiles.Tag];
				for (int i = 0; i < attachedFileOIDs.Length; i++)
				{
					var attachedFileOID = attachedFileOIDs[i];
					using (var sourceFileHolder = _Session.OpenObject(attachedFileOID))
					{
						var categoryHolder = sourceFileHolder.Category;
						// Each copy gets the source file's own category.
						using (var destinationFileHolder = destinationObject.CreateObject(containerAttribute, categoryHolder))
						{
							sourceFileHolder.PartialCopyTo(destinationFileHolder, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag);
							destinationFileHolder.SaveChanges();
						}
					}
				}
			}

			// Копирование набора файлов и набора файлов с индексами
			if (objectLinkElementSetsOIDs.Count > 0)
			{
				foreach (var objectLinkElementSets in objectLinkElementSetsOIDs)
				{
					TPropertyTag elementTag = objectLinkElementSets.Key;
					ObjectModel.Data.ICategoryDescriptionHolder containedCategory = linkElementSetsAttributes[objectLinkElementSets.Key].ContainedCategory;
					// A contained category with no field list is skipped entirely. This also keeps
					// the recursive call from throwing on an empty list.
					string[] fieldUniqNamesToCopy = GetFieldUniqNamesForCopy(containedCategory.Id);

					if ((fieldUniqNamesToCopy != null) && (fieldUniqNamesToCopy.Length > 0))
					{
						DS.OID[] containedOIDs = objectLinkElementSets.Value;

						if ((containedOIDs != null) && (containedOIDs.Length > 0))
						{
							foreach (var containedOID in containedOIDs)
							{
								using (var originalObject = _Session.OpenObject(containedOID))
								{
									// If the destination's category has no attribute with this
									// tag, the element is skipped, after its source object has
									// already been opened.
									var attribute = destinationObject.Category[elementTag];
									if (attribute == null)
									{
										continue;
									}

									using (var destinationObjectContainedElement = destinationObject.CreateObject(attribute, originalObject.Category))
									{
										// The recursive call copies the element's fields and any
										// containers nested in it before the element is saved.
										this.Copy(originalObject, destinationObjectContainedElement, fieldUniqNamesToCopy);
										destinationObjectContainedElement.SaveChanges();
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
