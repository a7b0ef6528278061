/*
 * Chooses which attachments of a document get codes. It reads the attachments sorted by long file
 * name and keeps those whose extension is in the configured set. Unless
 * AllowChoiseIfPrefferedFound is set, it then narrows the choice to the attachment flagged as
 * main. For each chosen file it looks up a report template of the document's category by file name
 * and loads the file's signatures through the injected IFileDigitSignPreload. The out dictionary
 * also returns every attachment name of the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.OfficeToPDF;
using OID = DS.OID;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect
{
    /// <summary>
    /// Получает предпочтительный для печати QR-кодов файл среди аттачментов текущего документа. 
    /// </summary>
    public class FilesSelector : IFilesSelector
    {
        private ISession _Session;
        /// <summary>
        /// Boolean attachment property marking the main file; when it is true on a kept attachment,
        /// that file becomes the preferred one.
        /// </summary>
        public static readonly TPropertyTag PREFFERED_FILE_FOR_PDF_GENERATION = AttachedFileExtender.Attributes.MainAttachment.Tag;
		/// <summary>
		/// Case-insensitive set of accepted extensions, used only for its keys; null when the
		/// constructor got none, and then every extension is accepted.
		/// </summary>
		private readonly Dictionary<string, object> _FileExtensions;
		private IFileDigitSignPreload _SignLoader;
        /// <summary>
        /// Passed to the signature loader for each file: true loads only the newest signature.
        /// </summary>
        private bool _LoadOnlyLastSignature;

		public FilesSelector(ISession session, IFileDigitSignPreload signLoader, bool loadOnlyLastSignature, string[] fileExtensions)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _SignLoader = signLoader ?? throw new ArgumentNullException("signLoader");

            _LoadOnlyLastSignature = loadOnlyLastSignature;

            if (fileExtensions != null && fileExtensions.Length != 0)
            {
				_FileExtensions = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

				// Duplicate extensions collapse into one key.
				foreach (string ext in fileExtensions)
					_FileExtensions[ext] = null;
            }
        }
			




        /// <summary>
        /// Разрешение выбора подходящего документа, в том числе и если найден предпочитаемый файл
        /// </summary>
        public bool AllowChoiseIfPrefferedFound { get; set; }

        /// <summary>
        /// Этот метод возвращает данные об искомом вложении данного документа.
        /// Параметр fileNamesInDocument, при этом, содержит весь список имен аттачментов данного документа (нужно ТОЛЬКО для вставки баркода).
        /// Если среди файлов найден preferred-аттачмент и выбор не разрешен (AllowChoiseIfPrefferedFound), возвращается только он.
        /// </summary>
        public DocumentFileInfo[] GetSourceFiles(OID documentID, out Dictionary<string,object> fileNamesInDocument)
        {
			// все файлы в документе
			fileNamesInDocument = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
            IObjectDataManager obj = _Session.ObjectDataManager;
            // The report templates searched below belong to the document's category.
            OID categoryOID = obj.CategoriesManager.GetObjectCategory(documentID);


            DS.SortOrderSet sortOrder = new DS.SortOrderSet();
            sortOrder.SortOrders = new SortOrder[1];
            sortOrder.SortOrders[0].Order = (short)DS.TABLE_SORT_ASCEND.ConstVal; // порядок сортировки. На клиенте он тих ASC, ну пусть и тут будет так же.
            sortOrder.SortOrders[0].SortProperty.SetPropertyTag(Attachment.PR_ATTACH_LONG_FILENAME); // cont_tag_GLOBAL_Name


            OID[] attachOIDs = obj.GetChildren(
                new OID[] { documentID },
                new TPropertyTag[] { Document.Attributes.AttachedFiles.Tag },
                default(TableRestriction),
                sortOrder);

            // Returns null, not an empty array, when the document has no attachments; the out
            // dictionary is then empty.
            if (attachOIDs == null || attachOIDs.Length == 0)
                return null;

            // Indexes used below: 0 is the extension, 1 the long file name, 2 the main-attachment
            // flag.
            ObjectProperty[][] loadedProps = obj.GetProperties(attachOIDs, new TPropertyTag[]{
                Attachment.PR_ATTACH_EXTENSION,
                Attachment.PR_ATTACH_LONG_FILENAME,
                PREFFERED_FILE_FOR_PDF_GENERATION});

			Dictionary<OID, string> filtered = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            OID prefferedFileID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            string prefferedFileName = null;

            for (int i = 0; i < attachOIDs.Length; i++)
            {
                ObjectProperty[] propsBundle = loadedProps[i];
                // An attachment without a long file name is skipped and is not listed in
                // fileNamesInDocument either.
                if (propsBundle == null || !propsBundle[1].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                    continue;

                string fileName = propsBundle[1].Value.GetstrVal();

                // Every named attachment is listed, whatever its extension; names that differ only
                // in case collapse into one key.
                fileNamesInDocument[fileName] = null; 

                if (propsBundle[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_EXTENSION))
                {
                    string ext = propsBundle[0].Value.GetstrVal();
                    // The extension is compared with the configured set ignoring case; an
                    // attachment without an extension property is never kept.
                    if (_FileExtensions == null || _FileExtensions.ContainsKey(ext))
                    {
                        OID attachOID = attachOIDs[i];
                        filtered[attachOID] = fileName; // вложение, с известным расширением
                        
                        // If several kept attachments carry the flag, the last one in name order
                        // becomes the preferred one.
                        if (propsBundle[2].PropertyTag.IsEquals(PREFFERED_FILE_FOR_PDF_GENERATION))
                        {
                            if (propsBundle[2].Value.GetbVal())
                            {
                                prefferedFileID = attachOID;
                                prefferedFileName = fileName;
                            }
                        }
                    }
                }
            }

            // Null when no attachment has an accepted extension.
            if (filtered.Count == 0)
                return null;

            // Example: with a.docx and b.docx kept and b flagged, the result holds only b; if
            // AllowChoiseIfPrefferedFound is true it holds both, with b marked Preffered.
            if (!prefferedFileID.IsEmptyOrUnspecified() && !AllowChoiseIfPrefferedFound)
            {
				// если найден AttachedFileExtender.AttachedFileExtender.Attributes.Main, то нужно вернуть только указанный файл
				filtered.Clear(); // если попали сюда, то файл по умолчанию был выбран, но при этом
								  // есть найденные вариаты файлов, которые выдавать нельзя
				filtered[prefferedFileID] = prefferedFileName; // вложение, с известным расширением
			}


			List<DocumentFileInfo> filesWithTemplates = new List<DocumentFileInfo>();

			foreach (KeyValuePair<OID, string> item in filtered)
			{
				// A template matches when its TemplateFileName equals the attachment's file name.
				PropertyRestrictionHelper filterOnFileName = new PropertyRestrictionHelper(
					ReportWinWord.Attributes.TemplateFileName.Tag, item.Value, DS.relopEQ.ConstVal);

				TableRestrictionHelper par = new TableRestrictionHelper(
					DS.resProperty.ConstVal, //EQUAL для того, что бы избежать захвата шаблонов подчиненных классов
					new[] { filterOnFileName });

				OID[] templateOIDs = obj.GetChildren(
					new[] { categoryOID },
					new[] { ObjectWithReports.Attributes.Templates.Tag },
					(TableRestriction)par,
					true,
					true);

				DocumentFileInfo fi = new DocumentFileInfo()
				{
					FileID = item.Key,
					FileName = item.Value,
					Preffered = item.Key.IsEquals(prefferedFileID)
				};

				// Only the first matching template is used; with none, TemplateID keeps its
				// default.
				if (templateOIDs != null && templateOIDs.Length > 0)
					fi.TemplateID = templateOIDs[0];

				// Signatures are loaded for each kept file, one loader call per file.
				fi.Signers = _SignLoader.LoadDigitalSignForFile(fi.FileID, _LoadOnlyLastSignature);
				filesWithTemplates.Add(fi);
			}

            if (filesWithTemplates.Count > 0)
                return filesWithTemplates.ToArray();

            return null;
        }
    }
}
