/*
 * Imports incoming documents from the external service into the object store, one department at a
 * time. For each department, _GetDocuments reads every page of the incoming-documents API by
 * following the cursor. _ProcessDepartment then creates a document object, its attachment and its
 * signature records for each document whose ID is not yet recorded for that department. Recorded
 * IDs are cached per department in _DownloadedMessages, loaded lazily from the department object's
 * PR_CONVERSATION_INDEX binary, and written back before each document's transaction is committed.
 * Each document gets its own temporary folder, which is handed to ArchiveParser; its
 * FileFolderPath and SignsPath then feed the attachment and the signatures.
 */
using System;
using String = System.String;
using TempFolder = Dravodor.TemplateLibrary.IO.TempFolder;
using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using Kontragent = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Kontragent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using DS;
using FD = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Department;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.TraceSources;
using Dravodor.TemplateLibrary.IO;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Tasks
{
	internal class DocumentsTask
	{
		#region Fields

		private ApplicationServer.ISession _Session;
		private IWebRequestFactory _WebReqFactoryForSendAndDownload;
		/// <summary>
		/// May be null or empty; Execute then returns without doing anything.
		/// </summary>
		private IDepartmentInfo[] _Departments;
		/// <summary>
		/// Maps a department OID to the IDs already imported for it. The OID equality comparer
		/// makes equal OIDs held in different instances hit the same entry. TaskManager builds a
		/// new task for every run, so this cache lasts one run and is first filled from stored
		/// data.
		/// </summary>
		private readonly Dictionary<OID, HashSet<string>> _DownloadedMessages = new Dictionary<OID, HashSet<string>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		#endregion

		#region Constructor
		public DocumentsTask(Dravodor.JalmeZo.ApplicationServer.ISession session, IWebRequestFactory webReqFactoryForSendAndDownload, IDepartmentInfo[] departments)
		{
			_Session = session;
			// Only the web factory is checked for null; the session and the department list are
			// kept as given.
			_WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload ?? throw new ArgumentNullException(nameof(webReqFactoryForSendAndDownload));
			_Departments = departments;
		}
		#endregion

		#region Execute

		/// <summary>
		/// Departments are handled in array order. Exceptions raised inside the try block of
		/// _ProcessDepartment are caught there, so one failing department does not stop the ones
		/// after it.
		/// </summary>
		public void Execute()
		{
			if (_Departments == null || _Departments.Length == 0)
			{
				return;
			}

			for (int i = 0; i < _Departments.Length; i++)
			{
				IDepartmentInfo dep = _Departments[i];
				_ProcessDepartment(dep);
			}
		}
		#endregion

		#region ProccessDepartment
		/// <summary>
		/// Fetches all pages first, then imports each new document in turn. An exception that
		/// escapes the per-document extraction catch ends this department's run; it is traced, and
		/// the final count shows how many documents were imported before it.
		/// </summary>
		private void _ProcessDepartment(IDepartmentInfo depInfo)
		{
			TraceSources.Main.Instance.TraceInformation(String.Format(Resource.ReceptionDocumentsTaskDepartmentProcessingText, depInfo.Name));

			int messagesCount = 0;
			string tempFileFolderPath = String.Empty;

			try
			{
				List<IncomingDocument> incomingDocuments = new List<IncomingDocument>();
				// A null cursor requests the first page. Every page is gathered before importing
				// begins, so an error while paging means no document of this department is
				// imported in this run.
				_GetDocuments(depInfo.URL, depInfo.Token, null, incomingDocuments);

				if (incomingDocuments.Count > 0)
				{
					for (int i = 0; i < incomingDocuments.Count; i++)
					{
						// Documents without an ID are skipped silently, because the ID is the key
						// for the already-downloaded check.
						if(!String.IsNullOrEmpty(incomingDocuments[i].ID))
						{
							if (String.IsNullOrEmpty(incomingDocuments[i].Status))
							{
								TraceSources.Main.Instance.TraceError(String.Format(Resource.DocumentWithoutStatsusText, incomingDocuments[i].ID));
								continue;
							}
							
							// если документ не был загружен то грузим
							if (!_IsMessagesDonwloaded(depInfo.ID, new[] { incomingDocuments[i].ID })[0])
							{
								// Stays Unspecified when the owner code is empty, and the
								// correspondent property below is still written with that value.
								OID korrespondentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

								if (!String.IsNullOrEmpty(incomingDocuments[i].Edrpou_Owner))
								{
									korrespondentOID = _GetOrCreateKorrespondent(incomingDocuments[i].Edrpou_Owner, incomingDocuments[i].Company_Name);
								}

								// A new temp folder is created for each document. It is deleted
								// after a successful import, when extraction fails, and also in
								// the outer catch.
								tempFileFolderPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "Vchasno");

								// t can be null, so each Commit and Rollback below checks for that
								// first.
								using (var t = _Session.TransactionManager.BeginTransactionIfNotExist())
								{
									List<ObjectProperty> objectProperties = new List<ObjectProperty>();

									objectProperties.Add(ObjectPropertyBuilder.Create(BaseDocumentIncoming.Category.ID, PropertyTags.ObjectCategoryOID));
									objectProperties.Add(ObjectPropertyBuilder.Create(korrespondentOID, BaseDocumentIncoming.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
									objectProperties.Add(ObjectPropertyBuilder.Create(incomingDocuments[i].ID, BaseDocumentIncoming.Attributes.IDDocument.Tag));
									objectProperties.Add(ObjectPropertyBuilder.Create(incomingDocuments[i].Status, BaseDocumentIncoming.Attributes.StatusDocument.Tag));

									// -1 is the sentinel from Converted_Amount for a missing or
									// unparseable amount; in that case the Amount property is left
									// out.
									if (incomingDocuments[i].Converted_Amount != -1)
									{
										// ToOACurrency scales the value by 10000 into an Int64, so
										// 123.45 is stored as 1234500.
										Int64 valAmount = decimal.ToOACurrency((decimal)incomingDocuments[i].Converted_Amount);

										ObjectProperty prop = new ObjectProperty();
										prop.PropertyTag = BaseDocumentIncoming.Attributes.Amount.Tag;
										prop.Value = new PropertyValue();
										prop.Value.SetcurVal(valAmount);

										objectProperties.Add(prop);
									}

									if (!String.IsNullOrEmpty(incomingDocuments[i].Category))
									{
										// Finds the category by exact UniqueName among the
										// Documents children of the Vchasno category dictionary.
										// The first match wins, and with no match the property is
										// left unset.
										PropertyRestrictionHelper propRestriction = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, incomingDocuments[i].Category, DS.relopEQ.ConstVal);
										TableRestrictionHelper tableRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, propRestriction);
										OID[] categories = _Session.ObjectDataManager.GetChildren(new OID[] { Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Dictionaries.CategoryVchasnoDictionaryOID }, new TPropertyTag[] { Dictionary.Attributes.Documents.Tag }, tableRestriction);

										if (categories != null && categories.Length > 0)
										{
											objectProperties.Add(ObjectPropertyBuilder.Create(categories[0], BaseDocumentIncoming.Attributes.CategoryDocument.Tag));
										}
									}

									// DateTime.MinValue stands for a missing or unparseable date,
									// so the property is only set for real values; the same holds
									// at the creation date below.
									if (incomingDocuments[i].ConvertedDate != DateTime.MinValue)
									{
										objectProperties.Add(ObjectPropertyBuilder.Create(incomingDocuments[i].ConvertedDate, BaseDocumentIncoming.Attributes.RegDateSource.Tag));
									}

									if (!String.IsNullOrEmpty(incomingDocuments[i].Number))
									{
										objectProperties.Add(ObjectPropertyBuilder.Create(incomingDocuments[i].Number, BaseDocumentIncoming.Attributes.RegNumberSource.Tag));
									}

									if (incomingDocuments[i].Converted_Date_Created != DateTime.MinValue)
									{
										objectProperties.Add(ObjectPropertyBuilder.Create(incomingDocuments[i].Converted_Date_Created, BaseDocumentIncoming.Attributes.DateCreated.Tag));
									}

									string displayName = incomingDocuments[i].Title;

									if (!String.IsNullOrEmpty(incomingDocuments[i].Type))
									{
										// For example, Type "Act" and Title "Services" give the
										// display name "Act: Services". Without a Type, the Title
										// alone is used.
										displayName = String.Format("{0}: {1}", incomingDocuments[i].Type, incomingDocuments[i].Title);
										objectProperties.Add(ObjectPropertyBuilder.Create(incomingDocuments[i].Type, BaseDocumentIncoming.Attributes.Content.Tag));
									}
									
									objectProperties.Add(ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));

									if (incomingDocuments[i].Is_Multilateral)
									{
										objectProperties.Add(ObjectPropertyBuilder.Create(true, BaseDocumentIncoming.Attributes.IsMultilateral.Tag));
									}
								
									// The document is created in the department's incoming folder
									// before the file is downloaded. A failed extraction therefore
									// has to roll back so that this object is dropped.
									var _DocumentOID = _Session.ObjectDataManager.CreateObject(depInfo.IncomingDocumentsVchasnoOID, Folder.Attributes.Documents.Tag, objectProperties.ToArray());
								
									string fileName = "Vchasno file";

									if(!String.IsNullOrEmpty(incomingDocuments[i].Title))
									{
										fileName = incomingDocuments[i].Title;
									}

									if (!String.IsNullOrEmpty(incomingDocuments[i].Extension))
									{
										// The extension is appended as given: Title "Invoice" with
										// Extension ".pdf" gives "Invoice.pdf".
										fileName = fileName + incomingDocuments[i].Extension;
									}

									// Uses the department's URL and token, the document's ID, and
									// this document's temporary folder.
									ArchiveParser archParser = new ArchiveParser(_WebReqFactoryForSendAndDownload, depInfo.URL, depInfo.Token, incomingDocuments[i].ID, tempFileFolderPath);

									try
									{
										archParser.Extract();
									}
									catch (Exception ex)
									{
										// The rollback, the folder deletion and the continue below
										// leave the using block, which disposes t. They also skip
										// the count and the ID recording, so this document is
										// tried again on the next run.
										TraceSources.Main.Instance.TraceError(ex.ToString());

										if (t != null)
										{
											t.Rollback();
										}

										try
										{
											System.IO.Directory.Delete(tempFileFolderPath, true);
										}
										catch
										{
										}

										continue;
									}

									// The attachment is filled from the extracted file and then
									// linked to the document through the File property.
									var attachOID = _CreateAttach(fileName, _DocumentOID, archParser.FileFolderPath);
									
									_Session.ObjectDataManager.SetProperties(_DocumentOID, ObjectPropertyBuilder.Create(attachOID, BaseDocumentIncoming.Attributes.File.Tag));

									_CreateDigitalSignatureInFile(attachOID, fileName, archParser.SignsPath);

									// The ID is recorded only after the attachment and the
									// signatures have succeeded. This updates the in-memory cache
									// and rewrites the stored list before the commit.
									_UpdateDonwloadedMessageIDs(depInfo.ID, new[] { incomingDocuments[i].ID });

									if (t != null)
									{
										t.Commit();
									}
								}
						
								// Counted after the using block closes, that is, after a
								// successful commit path.
								messagesCount++;

								try
								{
									// Deletion errors are ignored, so a folder that cannot be
									// removed does not affect the import.
									System.IO.Directory.Delete(tempFileFolderPath, true);
								}
								catch
								{
								}
							}
						}
					}
				}
			}
			catch (Exception err)
			{
				// tempFileFolderPath holds the most recently created folder. If no folder was
				// created yet it is String.Empty, Directory.Delete throws, and that exception is
				// swallowed.
				TraceSources.Main.Instance.TraceError(err.ToString());

				try
				{
					System.IO.Directory.Delete(tempFileFolderPath, true);
				}
				catch
				{
				}
			}

			TraceSources.Main.Instance.TraceInformation(String.Format(Resource.ReceptionDocumentsTaskDepartmentProcessingTextEnd, messagesCount));
		}
		#endregion

		#region _CreateDigitalSignatureInFile
		/// <summary>
		/// Creates one signature record for the attachment from each file found in folderPath. An
		/// empty folder creates none.
		/// </summary>
		private void _CreateDigitalSignatureInFile(OID attachOID, string attachFileName, string folderPath)
		{
			var files = System.IO.Directory.GetFiles(folderPath);

			if (files == null || files.Length == 0)
			{
				return;
			}

			for (int i = 0; i < files.Length; i++)
			{
				// signer
				string signer = null;

				// The signature module interface is requested again for every file and disposed
				// once the signer name has been read.
				using (var signUserNameObserver = (ISignatureUserProperties)_Session.ExternalModulesManager.GetExternalModuleInterface("Digital signature", typeof(ISignatureUserProperties).FullName))
				{
					// Tries the overload with the extra true argument first. If it throws, the
					// single-argument overload is used; an exception from that retry leaves
					// without Commit and reaches the outer catch of _ProcessDepartment.
					try
					{
						signer = signUserNameObserver.GetUserNameFromSignature(files[i], true);
					}
					catch (Exception)
					{
						signer = signUserNameObserver.GetUserNameFromSignature(files[i]);
					}
				}
				
				// Passes the attachment OID and name, the signature file's own name, the signer
				// and the file's raw bytes.
				var dsCreator = new DigitalSignatureCreator(_Session, attachOID, attachFileName, System.IO.Path.GetFileName(files[i]), signer, System.IO.File.ReadAllBytes(files[i]));
				dsCreator.CreateSignatureRecordForUser();
			}
		}
		#endregion

		#region _CreateAttach
		/// <summary>
		/// Creates an attachment object under the document and copies one file from folderPath into
		/// its binary data.
		/// </summary>
		private OID _CreateAttach(string fileName, OID documentOID, string folderPath)
		{
			OID _AttachOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			// The name is cleaned before the extension is taken, so the stored extension matches
			// the stored file name; "Invoice.pdf" gives ".pdf".
			fileName = InvalidFileNameCharsRemover.RemoveInvalidFileNameCharacters(fileName);
			string extension = System.IO.Path.GetExtension(fileName);

			ObjectProperty[] props = new[]
			{
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(1, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_METHOD),
				ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME),
				ObjectPropertyBuilder.Create(fileName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME),
				ObjectPropertyBuilder.Create(extension, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_EXTENSION),
			};

			_AttachOID = _Session.ObjectDataManager.CreateObject(documentOID, Message.PR_MESSAGE_ATTACHMENTS, props);

			// Only the first file that GetFiles returns is copied. An empty folder leaves the
			// attachment with no data.
			var files = System.IO.Directory.GetFiles(folderPath); 

			if(files != null && files.Length > 0)
			{
				using (var sourceStream = System.IO.File.OpenRead(System.IO.Directory.GetFiles(folderPath)[0]))
				using (var targetStream = StreamAccessOptimizer.WrapStream(_Session.ObjectDataManager.UpdateBinaryStream(_AttachOID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite)))
				StreamCopy.Copy(sourceStream, targetStream);
			}

			return _AttachOID;
		}
		#endregion

		#region _GetOrCreateKorrespondent
		/// <summary>
		/// Looks up a correspondent by EDRPOU code among the Documents children of the
		/// correspondents dictionary and returns the first match. If there is none, it creates one
		/// with the given name and code.
		/// </summary>
		private OID _GetOrCreateKorrespondent(string edrpou, string korrespondentName)
		{
			PropertyRestrictionHelper propRestrict = new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, edrpou, DS.relopEQ.ConstVal);
			TableRestrictionHelper tableRestrict = new TableRestrictionHelper(DS.resAND.ConstVal, propRestrict);

			var korrespondentOIDs = _Session.ObjectDataManager.GetChildren(new OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Dictionaries.KorrespondentsDictionary }, new TPropertyTag[] { Folder.Attributes.Documents.Tag }, tableRestrict);
			OID korespondentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			if (korrespondentOIDs != null && korrespondentOIDs.Length > 0)
			{
				korespondentOID = korrespondentOIDs[0];
			}
			else
			{
				List<ObjectProperty> _ObjectProperties = new List<ObjectProperty>();
				_ObjectProperties.Add(ObjectPropertyBuilder.Create(Kontragent.CategoryId, PropertyTags.ObjectCategoryOID));
				_ObjectProperties.Add(ObjectPropertyBuilder.Create(korrespondentName, PropertyTags.DisplayName));
				_ObjectProperties.Add(ObjectPropertyBuilder.Create(edrpou, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE));
			
				korespondentOID = _Session.ObjectDataManager.CreateObject(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Dictionaries.KorrespondentsDictionary, Folder.Attributes.Documents.Tag, _ObjectProperties.ToArray());
			}

			return korespondentOID;
		}
		#endregion

		#region _GetDocuments (recursive)
		/// <summary>
		/// Appends every document from the page at cursor and from each later page to
		/// incomingDocuments, calling itself once per further page. Any non-OK response or null
		/// body throws a JalmeZoException.
		/// </summary>
		private void _GetDocuments(string url, string token, object cursor, List<IncomingDocument> incomingDocuments)
		{
			HttpResponseMessage resultMessage = null;
			DateTime dateCreatedFrom;
			// The start-date setting is read from the library object again for every page.
			DS.ObjectProperty[] settingObjProps = _Session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, Library.Attributes.DateFromWhichToUploadDocuments.Tag);
			if (settingObjProps != null && settingObjProps.Length > 0 && settingObjProps[0].PropertyTag.IsEquals(Library.Attributes.DateFromWhichToUploadDocuments.Tag))
			{
				// The setting holds a file time; FromFileTime converts it to local time.
				dateCreatedFrom = DateTime.FromFileTime(settingObjProps[0].Value.GettVal());
			}
			else
			{
				// Without the setting, documents created within the last two months are requested.
				dateCreatedFrom = DateTime.Now.AddMonths(-2);
			}

			UriBuilder uriBuilder = new UriBuilder();

			// The date is sent as yyyy-MM-dd. A cursor is added with its ToString form through
			// String.Format.
			if (cursor != null)
			{
				uriBuilder = new UriBuilder(string.Format(@"{0}/api/v2/incoming-documents?date_created_from={1}&cursor={2}", url, dateCreatedFrom.ToString("yyyy-MM-dd"), cursor));
			}
			else
			{
				uriBuilder = new UriBuilder(string.Format(@"{0}/api/v2/incoming-documents?date_created_from={1}", url, dateCreatedFrom.ToString("yyyy-MM-dd")));
			}

			// A new client is created for each page, and the call blocks on Result until the
			// response arrives.
			resultMessage = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero).GetAsync(uriBuilder.Uri).Result;

			if (resultMessage.StatusCode == HttpStatusCode.OK)
			{
				var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ResultIncomingDocuments>(resultMessage.Content.ReadAsStringAsync().Result);

				if (result != null)
				{
					if (result.Documents != null && result.Documents.Length > 0)
					{
						incomingDocuments.AddRange(result.Documents);
					}
					
					// Paging stops when the service returns a null Next_cursor; each further page
					// adds one level of recursion.
					if (result.Next_cursor != null)
					{
						_GetDocuments(url, token, result.Next_cursor, incomingDocuments);
					}

					return;
				}
			}

			// Reached for a non-OK status, or for an OK response whose body deserializes to null.
			// The service's reason is preferred over the HTTP reason phrase, and the status is
			// shown as a number.
			var resultError = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResult>(resultMessage.Content.ReadAsStringAsync().Result);

			if (resultError != null && !String.IsNullOrEmpty(resultError.reason))
			{
				throw new ApplicationServer.JalmeZoException(String.Format(Resource.ReceivingIncDocError, (int)resultMessage.StatusCode, resultError.reason));
			}

			throw new ApplicationServer.JalmeZoException(String.Format(Resource.ReceivingIncDocError, (int)resultMessage.StatusCode, resultMessage.ReasonPhrase));
		}
		#endregion

		#region _IsMessagesDonwloaded
		/// <summary>
		/// Returns one flag per ID, in input order, telling whether that ID is already recorded for
		/// the department.
		/// </summary>
		private bool[] _IsMessagesDonwloaded(OID departmentOID, IEnumerable<string> messageIDs)
		{
			var downloadedMessageIDs = _GetDownloadedMessageIDs(departmentOID);
			return messageIDs.Select(downloadedMessageIDs.Contains).ToArray();
		}
		#endregion

		#region _GetDownloadedMessageIDs
		/// <summary>
		/// The lock covers the lookup and the first load. The set returned is the cached instance
		/// itself, so _UpdateDonwloadedMessageIDs adds to it directly.
		/// </summary>
		private HashSet<string> _GetDownloadedMessageIDs(OID departmentOID)
		{
			HashSet<string> ids;
			
			lock (_DownloadedMessages)
			{
				if (!_DownloadedMessages.TryGetValue(departmentOID, out ids))
				{
					ids = _LoadDepartmentMessageIDs(departmentOID);
					_DownloadedMessages[departmentOID] = ids;
				}
			}

			return ids;
		}
		#endregion

		#region _LoadDepartmentMessageIDs
		/// <summary>
		/// The IDs are stored in the department object's PR_CONVERSATION_INDEX as one UTF-8 string,
		/// separated by '\n'.
		/// </summary>
		private HashSet<string> _LoadDepartmentMessageIDs(OID departmentOID)
		{
			ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(departmentOID, Message.PR_CONVERSATION_INDEX);

			byte[] data = null;

			// If the property comes back with its own tag, the bytes are returned inline.
			if (props[0].PropertyTag.IsEquals(Message.PR_CONVERSATION_INDEX))
			{
				data = props[0].Value.GetbinVal();
			}
			else if (props[0].Value.Discriminator == 10 && props[0].Value.GetlErr() == -2147220731)
			{
				using (var stream = new StreamExWrapper((System.IO.Stream)_Session.ObjectDataManager.UpdateBinaryStream(departmentOID, Message.PR_CONVERSATION_INDEX, BinaryStreamAccessMode.Read)))
				{
					// Reads stream.Length bytes with a single Read call.
					data = new byte[stream.Length];
					stream.Read(data, 0, data.Length);
				}
			}

			// If neither case applies, the department starts with no recorded IDs.
			if (data == null)
			{
				return new HashSet<string>();
			}

			var ids = new HashSet<string>();

			// The bytes "a\nb" give the set {"a", "b"}, and repeated IDs collapse into one entry.
			foreach (string id in Encoding.UTF8.GetString(data).Split('\n'))
			{
				ids.Add(id);
			}

			return ids;
		}
		#endregion

		#region _UpdateDonwloadedMessageIDs
		/// <summary>
		/// Adds the IDs to the cached set, then writes the whole set back to storage.
		/// </summary>
		private void _UpdateDonwloadedMessageIDs(OID departmentOID, string[] messageIDs)
		{
			if (messageIDs == null || messageIDs.Length == 0)
			{
				return;
			}

			var downloadedIDs = _GetDownloadedMessageIDs(departmentOID);

			foreach (string id in messageIDs)
			{
				downloadedIDs.Add(id);
			}

			_UpdateDepartmentMessageIDs(departmentOID, downloadedIDs);
		}
		#endregion

		#region _UpdateDepartmentMessageIDs
		private void _UpdateDepartmentMessageIDs(OID departmentOID, IEnumerable<string> downloadedIDs)
		{
			if (downloadedIDs == null)
			{
				return;
			}

			// Writes from position 0 into the same property that _LoadDepartmentMessageIDs reads.
			using (var stream = _Session.ObjectDataManager.UpdateBinaryStream(departmentOID, Message.PR_CONVERSATION_INDEX, BinaryStreamAccessMode.ReadAndWrite))
			{
				stream.Position = 0;

				// The set {"a", "b"} is written as the UTF-8 bytes of "a\nb".
				using (var sourceStream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(String.Join("\n", downloadedIDs.ToArray()))))
				{
					StreamCopy.Copy(sourceStream, stream);
				}
			}
		}
		#endregion
	}
}
