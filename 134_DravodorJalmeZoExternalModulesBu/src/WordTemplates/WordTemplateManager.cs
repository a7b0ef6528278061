/*
 * Fills a Word (.docx) template with values read for one object and returns the result as an
 * in-memory stream. FillTemplate and FillTemplate2 both resolve the template's Word file and its
 * XML settings file, then hand them to _FillTemplate. _FillTemplate copies both files into a
 * temporary folder and edits the package's document part in three passes: simple fields,
 * multi-record lists, and table rows. It then either copies the edited file as it is or rebuilds
 * it as a new zip archive. The bookmark search keeps its state in the instance fields, which are
 * reset before every search.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates
{
	using System;
	using System.IO;
	using System.IO.Packaging;
	using System.Xml;
	using System.Collections.Generic;
	using System.Security;
	using DS;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ApplicationServer.IO;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.Reporting.Templates;
	using Dravodor.TemplateLibrary;
	using Dravodor.TemplateLibrary.IO;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
	using Ionic.Zip;
	using OID = DS.OID;


	/// <summary>
	/// Implements IWordTemplateManager over the session's object data manager; a single instance
	/// holds the bookmark-search state in its fields, so fills on one instance have to run one at a
	/// time.
	/// </summary>
	internal class WordTemplateManager : DisposableMarshalByRefObject, IWordTemplateManager, IDisposable
	{
		/// <summary>
		/// Source of every object read and every binary stream used here, through its
		/// ObjectDataManager.
		/// </summary>
		private readonly ISession _Session;

		/// <summary>
		/// Search state written by _SearchBookmark: the node that matched the quoted bookmark text,
		/// then the node holding the fldCharType="separate" marker, then the sibling nodes after
		/// that marker and before the end marker.
		/// </summary>
		private XmlNode _BookmarkNode;
		private XmlNode _SeparateNode;
		private List<XmlNode> _RemovedNodes = new List<XmlNode>();

		/// <summary>
		/// Only stores the session; no data is read until a fill method runs.
		/// </summary>
		public WordTemplateManager(ISession session)
		{
			_Session = session;
		}

		#region IWordTemplateManager Members

		/// <summary>
		/// Chooses the Word file name in this order: the TemplateFileName property, then the first
		/// attachment with a .docx extension, then the template's DisplayName, then
		/// Resources.DefaultDocumentName.
		/// </summary>
		public StreamEx FillTemplate(OID documentID, OID templateID, TPropertyTag containerTag, TableRestriction contentsRestriction)
		{
			if (!_Session.ObjectDataManager.GetExistance(templateID)) {
				throw new ApplicationException(Resources.TemplateDoesNotExist);
			}

			// The result slots follow the order of the requested tags, so index 0 holds the
			// attachments, 1 the display name, 2 the template file name and 3 the settings file
			// name; each slot is used only when its tag equals the requested one.
			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(
				templateID,
				Message.PR_MESSAGE_ATTACHMENTS,
				PropertyTags.DisplayName,
				ReportWinWord.Attributes.TemplateFileName.Tag,
				ReportWinWord.Attributes.TemplateSettingsFileName.Tag
				);

			if (properties == null) {
				throw new ApplicationException(Resources.TemplateDoesNotExist);
			}

			if (!properties[0].PropertyTag.IsEquals(Message.PR_MESSAGE_ATTACHMENTS)) {
				throw new ApplicationException(Resources.MissingTemplateXMLFile);
			}

			OID[] attachmentOIDs = properties[0].Value.GetMVoidVal();

			string docFileName;
			if (properties[2].PropertyTag.IsEquals(ReportWinWord.Attributes.TemplateFileName.Tag)) {
				docFileName = properties[2].Value.GetstrVal();
			}
			else {
				docFileName = FindFirstWordFile(attachmentOIDs);
			}

			if (string.IsNullOrEmpty(docFileName)) {
				if (properties[1].PropertyTag.IsEquals(PropertyTags.DisplayName)) {
					docFileName = properties[1].Value.GetstrVal();
				}
				else {
					docFileName = Resources.DefaultDocumentName;
				}
			}
			// Matching is by exact, case-sensitive file name; if nothing matches, an unspecified
			// OID comes back and _FillTemplate throws MissingTemplateDocFile.
			OID docFileObjectOID = GetAttachFile(attachmentOIDs, docFileName);

			string settingsFileName;
			if (properties[3].PropertyTag.IsEquals(ReportWinWord.Attributes.TemplateSettingsFileName.Tag)) {
				settingsFileName = properties[3].Value.GetstrVal();
			}
			else {
				// Without a settings property, the name is the Word file's name with its extension
				// replaced by .xml, for example "Contract.docx" becomes "Contract.xml" and
				// "Report" becomes "Report.xml".
				FileInfo fi = new FileInfo(docFileName);
				string path = fi.Name;
				path = (fi.Extension.Length == 0 ? fi.Name : path.Remove(path.Length - fi.Extension.Length)) + ".xml";
				settingsFileName = path;
			}
			OID settingsFileObjectOID = GetAttachFile(attachmentOIDs, settingsFileName);

			// false: the edited package is returned as it is, without rebuilding the zip.
			return _FillTemplate(docFileName, docFileObjectOID, settingsFileName, settingsFileObjectOID, documentID, containerTag, contentsRestriction, false);
		}

		/// <summary>
		/// Walks currentNode and its following siblings in three phases: first it finds a node
		/// whose markup contains the quoted bookmark text, then a node containing
		/// fldCharType="separate", then it collects every later sibling until one contains
		/// fldCharType="end". Recursion goes one level deeper for each sibling.
		/// </summary>
		private void _SearchBookmark(XmlNode currentNode, string bookmark)
		{
			if (currentNode == null) {
				return;
			}

			string currentXML = currentNode.OuterXml;
			// Both branches store the first node whose markup contains the bookmark text, with or
			// without a w:bookmarkStart element.
			if (_BookmarkNode == null) {
				if (currentXML.Contains("w:bookmarkStart")) {
					if (currentXML.Contains(bookmark)) {
						_BookmarkNode = currentNode;
					}
				}
				else {
					if (currentXML.Contains(bookmark)) {
						_BookmarkNode = currentNode;
					}
				}
			}
			else if (_SeparateNode == null) {
				// Nodes between the bookmark and the separate marker are skipped; they are not
				// collected.
				if (currentXML.Contains("w:fldCharType=\"separate\"")) {
					_SeparateNode = currentNode;
				}
			}
			else if (!currentXML.Contains("w:fldCharType=\"end\"")) {
				// These are the runs that hold the field's displayed result; the caller writes the
				// value into the first one and may delete the rest.
				_RemovedNodes.Add(currentNode);
			}
			else {
				// Clearing only _BookmarkNode lets a later match in the same paragraph start
				// collecting again; _SeparateNode stays set, so that match skips the
				// separate-marker phase.
				_BookmarkNode = null;
			}

			_SearchBookmark(currentNode.NextSibling, bookmark);
		}

		/// <summary>
		/// Returns the first attachment whose PR_ATTACH_FILENAME equals fileName exactly. It
		/// returns an unspecified OID for a null or empty list, a null property result, or no
		/// match.
		/// </summary>
		private OID GetAttachFile(OID[] attachmentsOID, string fileName)
		{
			if (attachmentsOID != null && attachmentsOID.Length > 0) {
				ObjectProperty[][] attachments = _Session.ObjectDataManager.GetProperties(attachmentsOID, Attachment.PR_ATTACH_FILENAME);

				if (attachments == null) {
					return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				}

				for (int i = 0; i < attachmentsOID.Length; i++) {
					// Uses string equality, so "Report.docx" does not match "report.docx".
					if (attachments[i][0].PropertyTag.IsEquals(Attachment.PR_ATTACH_FILENAME) && (attachments[i][0].Value.GetstrVal() == fileName)) {
						return attachmentsOID[i];
					}
				}
			}
			return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		}

		/// <summary>
		/// Returns the file name of the first attachment whose extension, lowercased, is ".docx",
		/// or null if there is none; ".DOCX" also matches.
		/// </summary>
		private string FindFirstWordFile(OID[] attachmentsOID)
		{
			ObjectProperty[][] attachments = _Session.ObjectDataManager.GetProperties(attachmentsOID, Attachment.PR_ATTACH_FILENAME, Attachment.PR_ATTACH_EXTENSION);

			if (attachments == null) {
				return null;
			}

			for (int i = 0; i < attachmentsOID.Length; i++) {
				if (attachments[i][0].PropertyTag.IsEquals(Attachment.PR_ATTACH_FILENAME)) {
					string fileName = attachments[i][0].Value.GetstrVal();

					if (attachments[i][1].PropertyTag.IsEquals(Attachment.PR_ATTACH_EXTENSION) && attachments[i][1].Value.GetstrVal().ToLower() == ".docx") {
						return fileName;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Like FillTemplate, but the caller names the Word file object directly; its display name
		/// serves as the file name, and only the settings file is looked up among the template's
		/// attachments.
		/// </summary>
		public StreamEx FillTemplate2(OID documentOID, OID templateOID, OID wordFileOID, TPropertyTag containerTag, TableRestriction contentsRestriction)
		{
			if (!_Session.ObjectDataManager.GetExistance(templateOID)) {
				throw new ApplicationException(Resources.TemplateDoesNotExist);
			}

			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(
				templateOID,
				Message.PR_MESSAGE_ATTACHMENTS,
				ReportWinWord.Attributes.TemplateSettingsFileName.Tag
				);

			if (properties == null) {
				throw new ApplicationException(Resources.TemplateDoesNotExist);
			}

			if (!properties[0].PropertyTag.IsEquals(Message.PR_MESSAGE_ATTACHMENTS)) {
				throw new ApplicationException(Resources.MissingTemplateXMLFile);
			}

			OID[] attachmentOIDs = properties[0].Value.GetMVoidVal();

			string docFileName = _Session.ObjectDataManager.GetObjectDisplayName(wordFileOID);

			string settingsFileName = null;
			// Here index 1 is the settings file name, because only two tags were requested.
			if (properties[1].PropertyTag.IsEquals(ReportWinWord.Attributes.TemplateSettingsFileName.Tag)) {
				settingsFileName = properties[1].Value.GetstrVal();
			}
			else {
				FileInfo fi = new FileInfo(docFileName);
				string path = fi.DirectoryName;
				path = fi.Name;
				path = (fi.Extension.Length == 0 ? fi.Name : path.Remove(path.Length - fi.Extension.Length)) + ".xml";
				settingsFileName = path;
			}
			OID settingsFileObjectOID = GetAttachFile(attachmentOIDs, settingsFileName);

			// true: the edited package is extracted and zipped again before it is returned.
			return _FillTemplate(docFileName, wordFileOID, settingsFileName, settingsFileObjectOID, documentOID, containerTag, contentsRestriction, true);
		}

		/// <summary>
		/// Copies the Word file and settings file to a temporary folder, applies field, list and
		/// table replacements to /word/document.xml, and returns a rewound MemoryStream. Any
		/// exception deletes the temporary folders and is rethrown unchanged.
		/// </summary>
		private StreamEx _FillTemplate(string documentFileName, OID templateFileObjectOID, string settingsFileName, OID settingsFileObjectOID, OID documentID, TPropertyTag containerTag, TableRestriction contentsRestriction, bool needRepack)
		{
			string tempPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "WORD_TEMPLATE");
			string tempExtractPath = string.Empty;
			try {
			// Path.GetFileName keeps only the last segment, so a name that carries directories is
			// still written inside tempPath.
			string tempDocFilePath1 = Path.Combine(tempPath, Path.GetFileName(documentFileName));
			if (!templateFileObjectOID.IsEmptyOrUnspecified()) {
				using (FileStream fsDoc = File.OpenWrite(tempDocFilePath1))
				using (Stream tempStream = _Session.ObjectDataManager.UpdateBinaryStream(templateFileObjectOID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read).WrapStream()) {
					Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(tempStream, fsDoc, 65535);
				}
			}
			else {
				throw new ApplicationException(Resources.MissingTemplateDocFile);
			}

			string tempSettingsFilePath = Path.Combine(tempPath, Path.GetFileName(settingsFileName));
			if (!settingsFileObjectOID.IsEmptyOrUnspecified()) {
				using (FileStream fsSettings = File.OpenWrite(tempSettingsFilePath))
				using(Stream tempStream = _Session.ObjectDataManager.UpdateBinaryStream(settingsFileObjectOID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read).WrapStream()) {
					Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(tempStream, fsSettings, 65535);
				}
			}
			else {
				throw new ApplicationException(Resources.MissingTemplateXMLFile);
			}

			// Each later non-empty template field name overwrites an earlier entry with the same
			// name, so one FieldInfo can serve several names but each name maps to one FieldInfo.
			TemplateFieldSettings settings = TemplateFieldSettings.DeserializeFromFile(tempSettingsFilePath);
			Dictionary<string, FieldInfo> fieldDictionary = new Dictionary<string, FieldInfo>();
			if (settings.Fields != null) {
				foreach (FieldInfo fi in settings.Fields) {
					string[] tfNames = fi.TemplateFieldNames;
					if (tfNames != null) {
						foreach (string tfName in tfNames) {
							if (!string.IsNullOrEmpty(tfName)) {
								fieldDictionary[tfName] = fi;
							}
						}
					}
				}
			}

			// Built with the same rule as the field dictionary, for list fields.
			Dictionary<string, ListFieldInfo> listDictionary = new Dictionary<string, ListFieldInfo>();
			if (settings.Lists != null) {
				foreach (ListFieldInfo fi in settings.Lists) {
					string[] tfNames = fi.TemplateFieldNames;
					if (tfNames != null) {
						foreach (string tfName in tfNames) {
							if (!string.IsNullOrEmpty(tfName)) {
								listDictionary[tfName] = fi;
							}
						}
					}
				}
			}

			// This extractor reads values of the target document; list and table passes create a
			// second extractor per related object.
			ValueExtractor2 vex = new ValueExtractor2(_Session, documentID, containerTag, contentsRestriction);

			try {
				// Package.Open raises FileFormatException when the file is not a valid Open
				// Packaging package; the catch below maps that to NotSupportedFormatException.
				using (Package package = Package.Open(tempDocFilePath1, FileMode.Open, FileAccess.ReadWrite)) {
					// Получаем доступ к основной части документа (document.xml).
					Uri uri = new Uri("/word/document.xml", UriKind.Relative);
					PackagePart documentPart = package.GetPart(uri);

					var xmlDoc = new XmlDocument();
					// With no resolver, loading fetches no external DTDs or entities.
					xmlDoc.XmlResolver = null;
					using (Stream documentStream = documentPart.GetStream(FileMode.Open, FileAccess.Read)) {
						xmlDoc.Load(documentStream);

						#region Подготовка пространства имен
						// Every xmlns:prefix declared on the root is registered so that XPath such
						// as //w:p resolves. The WordprocessingML main namespace is registered as
						// "w" only when the root declares no prefixed namespaces.
						XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
						XmlElement root = xmlDoc.DocumentElement;
						if (root != null) {
							XmlAttributeCollection documentAttributes = root.Attributes;
							if (documentAttributes != null && documentAttributes.Count > 0) {
								Dictionary<string, string> namespaces = new Dictionary<string, string>();
								for (int i = 0; i < documentAttributes.Count; i++) {
									XmlAttribute xa = documentAttributes[i];

									if (xa.Name.StartsWith("xmlns:")) {
										string[] ns = xa.Name.Split(':');
										if (ns != null && ns.Length > 1) {
											namespaces[ns[1]] = xa.Value;
										}
									}
								}

								if (namespaces.Count > 0) {
									foreach (KeyValuePair<string, string> ns in namespaces) {
										nsmgr.AddNamespace(ns.Key, ns.Value);
									}
								}
								else {
									nsmgr.AddNamespace("w", @"http://schemas.openxmlformats.org/wordprocessingml/2006/main");
								}
							}
							else {
								nsmgr.AddNamespace("w", @"http://schemas.openxmlformats.org/wordprocessingml/2006/main");
							}
						}
						else {
							nsmgr.AddNamespace("w", @"http://schemas.openxmlformats.org/wordprocessingml/2006/main");
						}
						#endregion


						#region FieldInfo
						// For each paragraph and each field key, the bookmark search restarts at
						// the paragraph's first child.
						if (fieldDictionary.Count > 0) {
							XmlNodeList nodeList = xmlDoc.SelectNodes("//w:p", nsmgr);
							if (nodeList != null && nodeList.Count > 0) {
								for (int jj = 0; jj < nodeList.Count; jj++) {
									XmlNode bodyNode = nodeList[jj];
									if (bodyNode != null) {
										if (bodyNode.ChildNodes != null && bodyNode.ChildNodes.Count > 0) {
											foreach (KeyValuePair<string, FieldInfo> fi in fieldDictionary) {
												// The key is wrapped in quotes, so key Total matches
												// the text "Total" but not "SubTotal".
												string bookmark = string.Format("\"{0}\"", fi.Key);
												_BookmarkNode = null;
												_SeparateNode = null;
												_RemovedNodes = new List<XmlNode>();
												_SearchBookmark(bodyNode.ChildNodes[0], bookmark);
												if (_RemovedNodes.Count > 0) {
													// The value is read only when the search collected
													// at least one result run.
													string value = vex.GetValue(fi.Value.CategoriesUniqueNames, fi.Value.AttributeUniqueNames, fi.Value.NumbersInWords, fi.Value.CustomFormat, fi.Value.InsertCurrencySymbol);

													bool replacementField = false;
													bool needInsertSpaceSymbol = false;
													if (!string.IsNullOrEmpty(value)) {
														replacementField = true;
													}
													else {
														needInsertSpaceSymbol = true;
													}

													XmlNode bookmarkNode = _RemovedNodes[0];
													for (int i = 0; i < bookmarkNode.ChildNodes.Count; i++) {
														if (bookmarkNode.ChildNodes[i].OuterXml.Contains("w:t")) {
															if (!string.IsNullOrEmpty(value)) {
																// SecurityElement.Escape turns characters such as <
																// and & into entities before each newline becomes a
																// <w:br/> element. Only then is the text written as
																// InnerXml.
																string replacement = SecurityElement.Escape(value).Replace(Environment.NewLine, "<w:br/>");
																bookmarkNode.ChildNodes[i].InnerXml = replacement;
															}
															else if (!string.IsNullOrWhiteSpace(bookmarkNode.ChildNodes[i].InnerXml)) {
																// With an empty value, a text element that had
																// visible text is replaced by the single character
																// 0x2002. An element that was already blank cancels
																// the insertion step below.
																bookmarkNode.ChildNodes[i].InnerXml = Convert.ToChar(0x2002).ToString();
															}
															else {
																needInsertSpaceSymbol = false;
															}
														}
													}
													// Only a non-empty value removes the other result
													// runs; with an empty value they stay in place.
													if (replacementField) {
														for (int i = 1; i < _RemovedNodes.Count; i++) {
															bodyNode.RemoveChild(_RemovedNodes[i]);
														}
													}
													else if (needInsertSpaceSymbol) {
														// Each insertion goes directly after the first run,
														// so four copies of it follow the original.
														for (int i = 0; i < 4; i++) {
															bodyNode.InsertAfter(bookmarkNode.Clone(), bookmarkNode);
														}
													}
												}
											}
										}
									}
								}
							}
						}
						#endregion


						#region ListFieldInfo
						// The list pass uses the same paragraph-by-paragraph bookmark search as
						// the field pass.
						if (listDictionary.Count > 0) {
							XmlNodeList nodeList = xmlDoc.SelectNodes("//w:p", nsmgr);

							if (nodeList != null && nodeList.Count > 0) {
								for (int jj = 0; jj < nodeList.Count; jj++) {
									XmlNode bodyNode = nodeList[jj];
									if (bodyNode != null) {
										if (bodyNode.ChildNodes != null && bodyNode.ChildNodes.Count > 0) {
											foreach (KeyValuePair<string, ListFieldInfo> fi in listDictionary) {
												string bookmark = string.Format("\"{0}\"", fi.Key);
												_BookmarkNode = null;
												_SeparateNode = null;
												_RemovedNodes = new List<XmlNode>();
												_SearchBookmark(bodyNode.ChildNodes[0], bookmark);
												if (_RemovedNodes.Count > 0) {
													string value = string.Empty;
													// Keys join a field's attribute names with a
													// backslash, for example {"Client","Name"} gives
													// "Client\Name"; fields with the same joined key
													// overwrite earlier ones.
													Dictionary<string, ListFieldSettings> ofss = new Dictionary<string, ListFieldSettings>();
													for (int i = 0; i < fi.Value.Fields.Length; i++) {

														ListFieldSettings fs = fi.Value.Fields[i];
														string[] unq = fs.AttributeUniqueNames;
														if (unq != null) {
															string str = string.Empty;
															for (int j = 0; j < unq.Length; j++) {
																if (!string.IsNullOrWhiteSpace(str)) {
																	str += "\\";
																}
																str += unq[j];
															}
															ofss[str] = fs;
														}
													}

													// One OID per related record; each record's fields
													// are then read through its own extractor.
													OID[] values = vex.GetValueOIDs(fi.Value.CategoriesUniqueNames, fi.Value.AttributeUniqueNames);
													// Cleared right after the fetch, so each later list
													// or table lookup on vex starts with it unset.
													vex.SortOrderInfo = null;
													if (values != null) {
														for (int i = 0; i < values.Length; i++) {
															OID valueOID = values[i];
															ValueExtractor2 vex2 = new ValueExtractor2(_Session, valueOID, containerTag, contentsRestriction);
															int num = 0;
															foreach (KeyValuePair<string, ListFieldSettings> fs in ofss) {
																num++;
																// Each field value is escaped here, because the
																// finished string is assigned as InnerXml together
																// with the <w:br/> markup.
																string v = vex2.GetValue(fs.Value.CategoryUniqueNames, fs.Value.AttributeUniqueNames, false, fs.Value.ValueFormat, false);
																v = SecurityElement.Escape(v);
																if (fi.Value.HideFieldNames) {
																	value += v;
																}
																else {
																	value += string.Format("{0}: {1}", SecurityElement.Escape(fs.Value.DisplayName), v);
																}
																if (num < ofss.Count) {
																	value += "<w:br/>";
																}
															}
															// Fields of one record are separated by one break
															// and records by two. For example, two records with
															// fields Name and Qty give "Name: A<w:br/>Qty:
															// 1<w:br/><w:br/>Name: B<w:br/>Qty: 2".
															if (i + 1 < values.Length) {
																value += string.Format("{0}{1}", "<w:br/>", "<w:br/>");
															}
														}
													}

													// With no records, the paragraph is left unchanged.
													if (!string.IsNullOrEmpty(value)) {
														string replacement = value;
														XmlNode bookmarkNode = _RemovedNodes[0];
														for (int i = 0; i < bookmarkNode.ChildNodes.Count; i++) {
															// Children without w:t, such as run properties, lose
															// their w:noProof elements; text children receive
															// the combined value.
															if (!bookmarkNode.ChildNodes[i].OuterXml.Contains("w:t")) {
																XmlNode currentNode = bookmarkNode.ChildNodes[i];

																List<XmlNode> delNodes = new List<XmlNode>();
																for (int j = 0; j < currentNode.ChildNodes.Count; j++) {
																	if (currentNode.ChildNodes[j].OuterXml.Contains("w:noProof")) {
																		delNodes.Add(currentNode.ChildNodes[j]);
																	}
																}
																if (delNodes.Count > 0) {
																	for (int j = 0; j < delNodes.Count; j++) {
																		currentNode.RemoveChild(delNodes[j]);
																	}
																}
															}
															else {
																bookmarkNode.ChildNodes[i].InnerXml = replacement;
															}
														}
														for (int i = 1; i < _RemovedNodes.Count; i++) {
															bodyNode.RemoveChild(_RemovedNodes[i]);
														}
													}
												}
											}
										}
									}
								}
							}
						}
						#endregion


						#region TabularFieldInfo
						// Every table is checked for every TabularFieldInfo, from last to first,
						// so one table can be filled by more than one entry.
						if (settings.Tables != null && settings.Tables.Length > 0) {
							XmlNodeList nodeList = xmlDoc.SelectNodes("//w:tbl", nsmgr);
							if (nodeList != null && nodeList.Count > 0) {
								// <w:tbl> - Table
								// <w:tr> - Table row
								// <w:tc> - Table column
								foreach (TabularFieldInfo tfi in settings.Tables) {
									string bookmark = tfi.TableName;
									// Rows are the table's children whose markup contains w:tr.
									for (int i = nodeList.Count - 1; i >= 0; i--) {
										XmlNode tblNode = nodeList[i];
										if (tblNode != null) {
											if (tblNode.ChildNodes != null && tblNode.ChildNodes.Count > 0) {
												List<XmlNode> trNodeCollection = new List<XmlNode>();
												for (int j = 0; j < tblNode.ChildNodes.Count; j++) {
													XmlNode tableNode = tblNode.ChildNodes[j];
													if (tableNode.OuterXml.Contains("w:tr")) {
														trNodeCollection.Add(tableNode);
													}
												}
												if (trNodeCollection.Count > 0) {
													#region bookmark

													// The loop does not stop, so the last row containing
													// TableName becomes the bookmark row.
													XmlNode bookmarkNode = null;
													for (int j = 0; j < trNodeCollection.Count; j++) {
														if (trNodeCollection[j].OuterXml.Contains(bookmark)) {
															bookmarkNode = trNodeCollection[j];
														}

													}
													#endregion

													if (bookmarkNode != null) {
														#region referenceNode
														// The template row is the first row containing
														// "FieldName$", trying fields in their settings
														// order until one row matches.
														XmlNode referenceNode = null;
														foreach (TableFieldSettings t in tfi.Fields) {
															if (referenceNode != null) {
																break;
															}
															for (int j = 0; j < trNodeCollection.Count; j++) {
																if (trNodeCollection[j].OuterXml.Contains(t.Name + "$")) {
																	referenceNode = trNodeCollection[j];
																	break;
																}
															}
														}
														#endregion

														if (referenceNode != null) {
															// The template row is removed before filling; deep
															// clones of it are inserted once per record.
															tblNode.RemoveChild(referenceNode);
															#region tfss
															// Keys are built as in the list pass; the "$" suffix
															// is added when cells are matched.
															Dictionary<string, TableFieldSettings> tfss = new Dictionary<string, TableFieldSettings>();
															for (int j = 0; j < tfi.Fields.Length; j++) {
																TableFieldSettings fs = tfi.Fields[j];
																string[] unq = fs.AttributeUniqueNames;
																if (unq != null) {
																	string str = string.Empty;
																	for (int k = 0; k < unq.Length; k++) {
																		if (!string.IsNullOrWhiteSpace(str)) {
																			str += "\\";
																		}
																		str += unq[k];
																	}
																	tfss[str] = fs;
																}
															}
															#endregion
															#region valueOIDs
															OID[] valueOIDs = vex.GetValueOIDs(tfi.CategoriesUniqueNames, tfi.AttributeUniqueNames);
															vex.SortOrderInfo = null;
															if (valueOIDs != null) {
																for (int valueOIDIndex = 0; valueOIDIndex < valueOIDs.Length; valueOIDIndex++) {
																	OID valueOID = valueOIDs[valueOIDIndex];
																	ValueExtractor2 vex2 = new ValueExtractor2(_Session, valueOID, containerTag, contentsRestriction);
																	// A fresh deep clone per record keeps every row's
																	// placeholders intact until they are filled.
																	XmlNode tempTrNode = referenceNode.CloneNode(true);
																	if (tempTrNode.ChildNodes != null && tempTrNode.ChildNodes.Count > 0) {
																		for (int trChildNodeIndex = 0; trChildNodeIndex < tempTrNode.ChildNodes.Count; trChildNodeIndex++) {
																			XmlNode tempTdNode = tempTrNode.ChildNodes[trChildNodeIndex];
																			if (tempTdNode.OuterXml.Contains("w:tc") && tempTdNode.ChildNodes != null && tempTdNode.ChildNodes.Count > 0) {
																				for (int tdChildNodeIndex = 0; tdChildNodeIndex < tempTdNode.ChildNodes.Count; tdChildNodeIndex++) {
																					XmlNode tempRunTdNode = tempTdNode.ChildNodes[tdChildNodeIndex];
																					// Each cell child whose markup contains w:p is
																					// treated as a paragraph to match against the field
																					// keys.
																					if (tempRunTdNode.OuterXml.Contains("w:p") && tempRunTdNode.ChildNodes != null && tempRunTdNode.ChildNodes.Count > 0) {
																						#region tdUCNnode
																						// Taken before any edit, so extra lines for
																						// multi-line values start from the unchanged
																						// paragraph.
																						XmlNode tdUCNnode = tempRunTdNode.Clone();
																						TableFieldSettings fs = null;
																						foreach (KeyValuePair<string, TableFieldSettings> t in tfss) {
																							// A paragraph matches a field when its text or
																							// markup contains "Key$". Failing that, it matches
																							// when every space-separated piece starts some w:t
																							// element. For example, "Client Name$" matches runs
																							// "<w:t>Client</w:t>" and "<w:t
																							// xml:space=\"preserve\"> Name$</w:t>".
																							string tU = t.Key + "$";
																							if (!string.IsNullOrEmpty(tempRunTdNode.InnerText) && tempRunTdNode.InnerText.Contains(tU)) {
																								fs = t.Value;
																								break;
																							}
																							if (tempRunTdNode.OuterXml.Contains(tU)) {
																								fs = t.Value;
																								break;
																							}
																							else {
																								string[] tUs = tU.Split(' ');
																								int p = 0;
																								for (int j = 0; j < tUs.Length; j++) {
																									if (tempRunTdNode.OuterXml.Contains("<w:t>" + tUs[j])) {
																										p++;
																									}
																									else if (tempRunTdNode.OuterXml.Contains("<w:t xml:space=\"preserve\">" + tUs[j])) {
																										p++;
																									}
																									else if (tempRunTdNode.OuterXml.Contains("<w:t xml:space=\"preserve\"> " + tUs[j])) {
																										p++;
																									}
																								}

																								if (tUs.Length == p) {
																									fs = t.Value;
																									break;
																								}
																							}
																						}
																						#endregion

																						if (fs != null) {
																							// The value is escaped before it is split, so each
																							// line can be assigned as InnerXml.
																							string value = vex2.GetValue(fs.CategoryUniqueNames, fs.AttributeUniqueNames, false, fs.ValueFormat, false);
																							value = SecurityElement.Escape(value);

																							List<XmlNode> onlyRunTdNodes = new List<XmlNode>();
																							for (int j = 0; j < tempRunTdNode.ChildNodes.Count; j++) {
																								onlyRunTdNodes.Add(tempRunTdNode.ChildNodes[j]);
																							}
																							// The paragraph's last child is kept as the run that
																							// carries the text; every earlier child except a
																							// leading pPr is dropped.
																							XmlNode onlyRunTdParentNode = onlyRunTdNodes[onlyRunTdNodes.Count - 1];

																							// Each line after the first becomes an extra
																							// paragraph in the same cell, in order. For example,
																							// "A" + NewLine + "B" gives two paragraphs.
																							string[] textStrs = value.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

																							for (int j = 0; j < onlyRunTdParentNode.ChildNodes.Count; j++) {
																								if (onlyRunTdParentNode.ChildNodes[j].OuterXml.Contains("w:t")) {
																									onlyRunTdParentNode.ChildNodes[j].InnerXml = textStrs[0];
																								}
																							}
																							// The last run is removed as well and then appended
																							// again, so the paragraph ends as optional pPr
																							// followed by that one run.
																							for (int j = (onlyRunTdNodes[0].LocalName == "pPr" ? 1 : 0); j < onlyRunTdNodes.Count; j++) {
																								tempRunTdNode.RemoveChild(onlyRunTdNodes[j]);
																							}
																							tempRunTdNode.AppendChild(onlyRunTdParentNode);

																							XmlNode cContainer = tempRunTdNode;

																							if (textStrs.Length > 1) {
																								for (int j = 1; j < textStrs.Length; j++) {
																									XmlNode clone = tdUCNnode.Clone();

																									List<XmlNode> cloneTdNodes = new List<XmlNode>();
																									for (int k = 0; k < clone.ChildNodes.Count; k++) {
																										cloneTdNodes.Add(clone.ChildNodes[k]);
																									}

																									XmlNode cloneTdParentNode = cloneTdNodes[onlyRunTdNodes.Count - 1];
																									for (int k = 0; k < cloneTdParentNode.ChildNodes.Count; k++) {
																										if (cloneTdParentNode.ChildNodes[k].OuterXml.Contains("w:t")) {
																											cloneTdParentNode.ChildNodes[k].InnerXml = textStrs[j];
																										}
																									}

																									for (int k = (cloneTdNodes[0].LocalName == "pPr" ? 1 : 0); k < cloneTdNodes.Count; k++) {
																										clone.RemoveChild(cloneTdNodes[k]);
																									}
																									clone.AppendChild(cloneTdParentNode);

																									// cContainer moves forward each time, so extra lines
																									// are inserted in their original order.
																									cContainer = tempTdNode.InsertAfter(clone, cContainer);
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																		// Filled rows go before the bookmark row, which
																		// keeps the records in the order of valueOIDs.
																		tblNode.InsertBefore(tempTrNode, bookmarkNode);
																	}
																}
															}
															else if (tfi.RemoveEmptyTable) {
																// Only a null result reaches this branch; an empty
																// array just adds no rows. Errors while removing the
																// table are ignored.
																try {
																	if (tblNode.ParentNode != null) {
																		tblNode.ParentNode.RemoveChild(tblNode);
																	}
																	else {
																		xmlDoc.RemoveChild(tblNode);
																	}
																}
																catch { }
															}
															#endregion
															// The bookmark row is removed in every case,
															// including when the table itself was just removed.
															tblNode.RemoveChild(bookmarkNode);
														}
													}
												}
											}
										}
									}
								}
							}
						}
						#endregion
					}

					// FileMode.Create replaces the part's content. The read stream is already
					// closed at this point, and disposing the package writes the change into the
					// temporary file.
					using (StreamWriter writer = new StreamWriter(documentPart.GetStream(FileMode.Create, FileAccess.Write))) {
						writer.Write(xmlDoc.InnerXml);
					}
				}
			}
			catch (FileFormatException) {
				throw new NotSupportedFormatException(Resources.TemplateSourceDocFileInOldFormat);
			}

			// The MemoryStream is handed to the caller inside StreamExWrapper and is not disposed
			// here.
			MemoryStream ms = new MemoryStream();
			if (needRepack) {
				tempExtractPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "WORD_TEMPLATE");
				// Each entry is extracted into a second temporary folder; entries whose path would
				// fall outside that folder are skipped.
				using (ZipFile zip = new ZipFile(tempDocFilePath1)) {
					foreach (ZipEntry entry in zip) {
						if (!_IsInsideFolder(tempExtractPath, Path.Combine(tempExtractPath, entry.FileName))) {
							continue;
						}
						entry.Extract(tempExtractPath);
					}
				}
				DirectoryInfo di = new DirectoryInfo(tempExtractPath);
				// A new GUID-named archive is built inside tempPath from the extracted tree.
				string tempZipName = Path.Combine(tempPath, Guid.NewGuid().ToString() + ".zip");
				using (ZipFile zipR = new ZipFile(tempZipName)) {
					_FillTempZip(zipR, di, true, string.Empty);
					zipR.Save();
				}
				using (FileStream fs = new FileStream(tempZipName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					fs.Position = 0;
					Dravodor.TemplateLibrary.StreamCopy.Copy(fs, ms);
					ms.Flush();
				}
			}
			else {
				// Without repacking, the package file is copied byte for byte.
				using (FileStream fs = new FileStream(tempDocFilePath1, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
					fs.Position = 0;
					Dravodor.TemplateLibrary.StreamCopy.Copy(fs, ms);
					ms.Flush();
				}
			}

			// Cleanup is best effort; a failure to delete does not stop the result from being
			// returned.
			try {
				File.Delete(tempDocFilePath1);
				File.Delete(tempSettingsFilePath);
				Directory.Delete(tempPath, true);
				if (!string.IsNullOrEmpty(tempExtractPath)) {
					Directory.Delete(tempExtractPath, true);
				}
			}
			catch {
			}

			// Rewound so the caller reads from the first byte.
			ms.Seek(0, SeekOrigin.Begin);
			return new StreamExWrapper(ms);
			}
			catch {
				// The original exception is rethrown after the temporary folders are deleted;
				// errors during deletion are ignored.
				try {
					Directory.Delete(tempPath, true);
					if (!string.IsNullOrEmpty(tempExtractPath)) {
						Directory.Delete(tempExtractPath, true);
					}
				}
				catch {
				}
				throw;
			}
		}

		/// <summary>
		/// Returns true only if path resolves to a location under folder, comparing
		/// case-insensitively. The trailing separator stops "C:\t" from matching "C:\t2\x", and an
		/// entry "..\x" under "C:\t" resolves to "C:\x" and is rejected.
		/// </summary>
		private static bool _IsInsideFolder(string folder, string path)
		{
			string basePath = Path.GetFullPath(folder);
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString())) {
				basePath += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Adds di's files under pathDirInArchive, then adds each subdirectory as a named entry and
		/// recurses into it. For example, a word folder holding document.xml gives entries "word"
		/// and "word\document.xml" next to the root files.
		/// </summary>
		private void _FillTempZip(ZipFile zip, DirectoryInfo di, bool root, string pathDirInArchive)
		{
			FileInfo[] fileinfos = di.GetFiles();
			DirectoryInfo[] diArr = di.GetDirectories();
			if (fileinfos != null && fileinfos.Length > 0) {
				for (int i = 0; i < fileinfos.Length; i++) {
					// With an empty pathDirInArchive, the files land at the archive root.
					zip.AddFile(fileinfos[i].FullName, pathDirInArchive);
				}
			}
			if (diArr != null && diArr.Length > 0) {
				for (int i = 0; i < diArr.Length; i++) {
					string tempdirName = Path.Combine(pathDirInArchive, diArr[i].Name);
					zip.AddDirectoryByName(tempdirName);
					_FillTempZip(zip, diArr[i], false, tempdirName);
				}
			}
		}

		#endregion
	}
}
