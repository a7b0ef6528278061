/*
 * Copies a chosen set of fields, by unique name, from one object to another. Values of
 * non-reference attributes are assigned directly. Files in the attached-files attribute are
 * recreated as new sub-objects of the destination. Object-reference attributes are collected
 * first; after the loop, each referenced object is recreated under the destination and filled by
 * calling Copy again with the field list configured on that reference's contained category.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentCard
{
	public class CopyDocument
	{
		#region Поля и константы

		IJalmeZoSession _Session;
		DS.OID _DigitalSignatureLibraryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000B3F21A6D67C243CF88235FD670E8D66C");
		DS.TPropertyTag _CopyDigitalSignatureOfFilesWhenCopyingDocumentTag = PropertyTag.FromUInt32(0x4700000B);
		#endregion Поля и константы

		public CopyDocument(IJalmeZoSession session)
		{
			this._Session = session;
		}

		internal string[] GetFieldUniqNamesForCopy(DS.OID categoryID)
		{
			// Stays null when the category description object has no configured copy field list.
			string[] names = null;

			using (IObjectHolder catDescObject = _Session.OpenObject(categoryID))
			{
				var ph = catDescObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];

				if (ph != null && ph.Exists)
					names = ph.StringValues;
			}

			return names;
		}

		public void Copy(IObjectHolder sourceObject, IObjectHolder destinationObject, string[] fieldUniqueNamesToCopy)
		{
			// An empty list is rejected, which is why the recursive call below is made only after
			// a non-empty list was found.
			if (fieldUniqueNamesToCopy == null || fieldUniqueNamesToCopy.Length == 0)
				throw new ArgumentException("fieldUniqueNamesToCopy");

			DS.OID[] filesOIDs = null;
			var oidByTagOfSubObject = new Dictionary<DS.TPropertyTag, DS.OID[]>(PropertyTag.EqualityComparer.Instance);
			var categoryByTagOfSubObject = new Dictionary<DS.TPropertyTag, IAttributeDescriptionHolder>(PropertyTag.EqualityComparer.Instance);

			for (int i = 0; i < fieldUniqueNamesToCopy.Length; ++i)
			{
				var srcProp = sourceObject[fieldUniqueNamesToCopy[i]];
				var dstProp = destinationObject[fieldUniqueNamesToCopy[i]];

				// Fields missing on either side, or unset on the source, are skipped without
				// error.
				if (srcProp != null && srcProp.Exists && dstProp != null)
				{
					var attrDesc = srcProp.Attribute;

					if (attrDesc != null)
					{
						if (attrDesc.Tag.IsEquals(ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag))
						{
							filesOIDs = srcProp.OIDs; // Для этого типа атрибута может быть только один подобъект-документ. Копировать его надо в группу документов объекта-приемника.
						}
						else
						{
							switch (attrDesc.Format)
							{
								case Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReference:
								case Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectReferences:
									// A later field with the same tag overwrites the earlier
									// entry, so each reference attribute is copied once.
									oidByTagOfSubObject[attrDesc.Tag] = srcProp.OIDs;
									categoryByTagOfSubObject[attrDesc.Tag] = attrDesc;
									break;

								default:
									dstProp.Value = srcProp.Value;
									break;
							}
						}
					}
				}
			}

			if (filesOIDs != null && filesOIDs.Length > 0)
			{
				DS.TPropertyTag[] tagsForExcludeWhileCopying = null;
				// By default the digital-signature attribute is passed as an exclusion; when the
				// library object exists and its flag property reads true, the exclusion list stays
				// null.
				bool doCopyDigitSignatureOfFilesWhenCopyingDocument = true;
				var targetAttribute = destinationObject.Category[ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Attributes.AttachedFiles.Tag];

				if (this._Session.ObjectDataManager.GetExistance(this._DigitalSignatureLibraryOID))
				{
					var parms = this._Session.ObjectDataManager.GetProperties(this._DigitalSignatureLibraryOID, new DS.TPropertyTag[] { this._CopyDigitalSignatureOfFilesWhenCopyingDocumentTag });

					// The first returned property is used only if its tag is the one requested.
					if (parms != null && parms.Length > 0 && parms[0].PropertyTag.IsEquals(this._CopyDigitalSignatureOfFilesWhenCopyingDocumentTag))
					{
						if (parms[0].Value.GetbVal())
							doCopyDigitSignatureOfFilesWhenCopyingDocument = false;
					}
				}

				if (doCopyDigitSignatureOfFilesWhenCopyingDocument)
					tagsForExcludeWhileCopying = new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag };

				for (int i = 0; i < filesOIDs.Length; ++i)
				{
					DS.OID fileOID = filesOIDs[i];

					using (IObjectHolder sourceFile = _Session.OpenObject(fileOID))
						using (IObjectHolder removeFile = destinationObject.CreateObject(targetAttribute, sourceFile.Category))
						{
							sourceFile.PartialCopyTo(removeFile, tagsForExcludeWhileCopying);
							removeFile.SaveChanges();
						}
				}
			}

			if (oidByTagOfSubObject.Count > 0)
			{
				foreach (var kvp in categoryByTagOfSubObject)
				{
					DS.TPropertyTag tag = kvp.Key;
					var category = kvp.Value.ContainedCategory;
					// Fields for the new sub-objects come from the contained category's own
					// configured list, not from the caller's list.
					string[] attrNames = GetFieldUniqNamesForCopy(category.Id);

					if (attrNames != null && attrNames.Length > 0)
					{
						DS.OID[] subOIDs;

						if (oidByTagOfSubObject.TryGetValue(tag, out subOIDs))
						{
							if (subOIDs != null && subOIDs.Length > 0)
							{
								foreach (DS.OID attachmentObjectOID in subOIDs)
								{
									using (IObjectHolder subSourceObject = _Session.OpenObject(attachmentObjectOID))
									{
										// Looked up on the destination's category; if the
										// destination has no attribute with this tag, the
										// referenced object is not copied.
										var attr = destinationObject.Category[tag];

										if (attr != null)
										{
											using (IObjectHolder dstSubObject = destinationObject.CreateObject(attr, subSourceObject.Category))
											{
												// Recurses with the new sub-object pair, so nested
												// references are copied the same way, one level per
												// category that has a configured list.
												this.Copy(subSourceObject, dstSubObject, attrNames);
												dstSubObject.SaveChanges();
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
	}
}
