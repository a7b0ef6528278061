/*
 * Loads send-queue records by OID in one batch read and turns each valid one into a send record. A
 * record is kept only if it is in the send queue category, names a sender, and has as parent a
 * document that is outgoing or derived from it, plus a receiver code, receiver name and PDF body
 * file name. A record with an XML signed package becomes a client-signed record with its
 * additional signatures copied into a new temp folder; any other becomes a server-signed one.
 * Records that fail a check are skipped without error, so the result can be shorter than the
 * input, though it keeps input order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FullPackFromRecords;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderServerSign;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using TempFolder = Dravodor.TemplateLibrary.IO.TempFolder;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Reload
{
	/// <summary>
	/// Реализация ISendRecordLoader.
	/// </summary>
	internal class SendRecordLoader : ISendRecordLoader
	{
		/// <summary>
		///  Конструктор.
		/// </summary>
		/// <param name="obj">FDApp.Data.</param>
		/// <param name="additionalFullpackLoader">Загрузчик полных пакетов (доп. подписи).</param>
		/// <exception cref="ArgumentNullException">obj-NULL.</exception> 
		/// <exception cref="ArgumentNullException">additionalFullpackLoader-NULL.</exception> 
		public SendRecordLoader(IObjectDataManager obj, IFullpackFromSendRecordLoader additionalFullpackLoader)
		{
			// Both collaborators are required; the fullpack loader is used only for client-signed
			// records.
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
			_AdditionalFullpackLoader = additionalFullpackLoader ?? throw new ArgumentNullException(nameof(additionalFullpackLoader));
		}

		/// <summary>
		/// Имя временной директории.
		/// </summary>
		public const string TEMP_PREFIX_P7S = "AdditP7s";

		/// <see cref="ISendRecordLoader.Load"/>
		/// <exception cref="ArgumentException">recordIDs-0</exception> 
		public ISendRecordBase[] Load(OID[] recordIDs)
		{
			// An empty list is rejected rather than returning an empty array.
			if (recordIDs == null || recordIDs.Length == 0)
			{
				throw new ArgumentException(nameof(recordIDs), nameof(recordIDs));
			}

			var res = new List<ISendRecordBase>(recordIDs.Length);
			// One batch read for all records; allProps[i] matches recordIDs[i], and each inner
			// array follows the order of _Tags.
			var allProps = _Obj.GetProperties(recordIDs, _Tags);
			var categoConnector = _Obj.CategoriesManager;
			for (int i = 0; i < recordIDs.Length; i++)
			{
				var props = allProps[i];
				if (props != null)
				{
					var recordID = recordIDs[i];
					// Slot 8 is the category and slot 0 the sender; the category must equal the
					// send queue category exactly, not a derived one.
					if (props[8].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID) &&
						props[8].Value.GetoidVal().IsEquals(Schema.SendRecordQueue.Category.ID) &&
						props[0].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.SenderUser.Tag))
					{
						var guid = props[0].Value.GetoidVal();

						if (props[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
						{
							var outDocID = props[1].Value.GetoidVal();
							ObjectProperty[] documentProps;
							// The parent document is read separately, and only its category, to
							// confirm that it is an outgoing document.
							if ((documentProps = _Obj.GetProperties(outDocID, _TagsForDoc)) != null && // Просто документ.
								documentProps[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
							{
								var outCatID = documentProps[0].Value.GetoidVal();
								if (categoConnector.IsOrInheritedFrom(outCatID, Schema.DocumentOutgoing.Category.ID)
									&&  props[2].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.RcvEdrpou.Tag))
								{
									var rcvEdrpou = props[2].Value.GetstrVal();
									if (props[3].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.RcvName.Tag))
									{
										var rcvName = props[3].Value.GetstrVal();
										if (props[4].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.PDFBodyFileName.Tag))
										{
											var pdfBodyName = props[4].Value.GetstrVal();
											// The body file OID is optional and stays Unspecified
											// when slot 5 is not returned.
											var pdfBodyID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
											if (props[5].PropertyTag.IsEquals(Schema.BaseRecord.Attributes.PDFBodyFile.Tag))
											{
												pdfBodyID = props[5].Value.GetoidVal();
											}

											// The presence of the XML package decides the record
											// type below; the PDF package can still be null for a
											// client-signed record.
											var xmlSignedPackage = _GetBinary(recordID, props, 6, Schema.BaseRecord.Attributes.XMLSignedPackage.Tag);
											var pdfSignedPackage = _GetBinary(recordID, props, 7, Schema.BaseRecord.Attributes.PDFSignedPackage.Tag);

											ISendRecordBase sendRecord;
											if (xmlSignedPackage != null)
											{
												// Each client-signed record gets its own new temp
												// folder, into which the additional signature files
												// are loaded.
												var fileFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", TEMP_PREFIX_P7S);

												var files = _AdditionalFullpackLoader.LoadFromRecord(recordID, fileFolder);

												sendRecord = new SendRecordClientSignature(recordID, guid, outDocID, rcvEdrpou, rcvName, files, xmlSignedPackage, pdfSignedPackage, pdfBodyName);
											}
											else
											{
												sendRecord = new SendRecordServerSignature(recordID, guid, outDocID, rcvEdrpou, rcvName, pdfBodyID);
											}
											res.Add(sendRecord);
										}
									}
								}
							}
						}
					}
				}
			}
			return res.ToArray();
		}

		/// <summary>
		/// Returns a binary value either straight from the batch read or, when the slot holds an
		/// error with _ValueNotLoadedErrorCode, by reading it from the record's binary stream. Any
		/// other mismatch returns null, which callers treat as no package.
		/// </summary>
		private byte[] _GetBinary(OID recordID, ObjectProperty[] props, int index, TPropertyTag tag)
		{
			if (props[index].PropertyTag.IsEquals(tag))
			{
				return props[index].Value.GetbinVal();
			}
			else if (props[index].Value.Discriminator == ptError.ConstVal &&
				props[index].Value.GetlErr() == _ValueNotLoadedErrorCode)
			{
				// The stream is copied into memory and both streams are disposed before the bytes
				// are returned.
				using (var stream = new MemoryStream())
				{
					using (var sgnDataStrm = _Obj.UpdateBinaryStream(recordID, tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read))
					{
						Dravodor.TemplateLibrary.StreamCopy.Copy(sgnDataStrm, stream);
						return stream.ToArray();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Код ошибки свойства, значение которого нужно читать потоком.
		/// </summary>
		private const int _ValueNotLoadedErrorCode = -2147220731;

		/// <summary>
		/// Index order here is what Load relies on: 0 sender, 1 parent, 2 receiver code, 3 receiver
		/// name, 4 PDF name, 5 PDF file, 6 XML package, 7 PDF package, 8 category.
		/// </summary>
		private static readonly TPropertyTag[] _Tags = new[] 
		{
			Schema.BaseRecord.Attributes.SenderUser.Tag,
			Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID,
			Schema.BaseRecord.Attributes.RcvEdrpou.Tag,
			Schema.BaseRecord.Attributes.RcvName.Tag,
			Schema.BaseRecord.Attributes.PDFBodyFileName.Tag,
			Schema.BaseRecord.Attributes.PDFBodyFile.Tag,
			Schema.BaseRecord.Attributes.XMLSignedPackage.Tag,
			Schema.BaseRecord.Attributes.PDFSignedPackage.Tag,
			PropertyTags.ObjectCategoryOID
		};
		private static readonly TPropertyTag[] _TagsForDoc = new[] { PropertyTags.ObjectCategoryOID };

		/// <summary>
		/// FDApp.Data.
		/// </summary>
		private IObjectDataManager _Obj;
		/// <summary>
		/// Loads the additional signature files of a client-signed record into the temp folder made
		/// for it.
		/// </summary>
		private IFullpackFromSendRecordLoader _AdditionalFullpackLoader;
	}
}
