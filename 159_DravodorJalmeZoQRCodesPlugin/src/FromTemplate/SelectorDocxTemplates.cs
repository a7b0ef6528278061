/*
 * Lists the Word report templates attached to a document's category as selectable source files.
 * Each template becomes one DocumentFileInfo holding the ID of its attached template file and the
 * document's digital signers.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;

namespace Dravodor.JalmeZo.QRCodes.Plugin.FromTemplate
{
    internal class SelectorDocxTemplates : IFilesSelector
	{
        private ISession _Session;
        private IFileDigitSignPreload _SignLoader;
        private bool _LoadOnlyLastSignature;
        public SelectorDocxTemplates(ISession session, IFileDigitSignPreload signLoader, bool loadOnlyLastSignature)
        {
            _Session = session
                ?? throw new ArgumentNullException(nameof(session));
            _SignLoader = signLoader
                ?? throw new ArgumentNullException(nameof(signLoader));
            _LoadOnlyLastSignature = loadOnlyLastSignature;
        }


        public bool AllowChoiseIfPrefferedFound { get; set; }

		public DocumentFileInfo[] GetSourceFiles(DS.OID documentID, out Dictionary<string, object> fileNamesInDocument)
		{
            // Assigned before any early return, so callers always receive a non-null,
            // case-insensitive dictionary, even when the method returns null.
            fileNamesInDocument = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

            IObjectDataManager dm = _Session.ObjectDataManager;

            // Templates hang off the document's category, not off the document itself, so the
            // category is resolved first.
            DS.OID docCatOID = dm.CategoriesManager.GetObjectCategory(documentID);

            var isReportWinWord = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, ReportWinWord.Category.OID, DS.relopEQ.ConstVal);
            var restrInCat = new TableRestrictionHelper(DS.resAND.ConstVal, isReportWinWord);

            // Only children of the ReportWinWord category count. When there are none, the result
            // is null rather than an empty array.
            DS.OID[] templateIDs = dm.GetChildren(docCatOID, ObjectWithReports.Attributes.Templates.Tag, restrInCat);
            if (templateIDs == null || templateIDs.Length == 0)
                return null;

            DS.OID documentIDforCheckIfFileExists = documentID;
            // Signatures are loaded once for the document, and that same array is shared by every
            // returned item.
            Data.FileSelect.DigitSigner[] allDigitSigners = _SignLoader.LoadDigitalSignForFile(documentIDforCheckIfFileExists, _LoadOnlyLastSignature);

            // Returns one property array per template, aligned by index with templateIDs, which is
            // why the loop reads templatesFilenames[i].
            DS.ObjectProperty[][] templatesFilenames = dm.GetProperties(templateIDs, ReportWinWord.Attributes.TemplateFileName.Tag);

            var ret = new List<DocumentFileInfo>(templateIDs.Length);

            for (int i = 0; i < templateIDs.Length; i++)
            {
                // A template is skipped when it returned no properties, or when its first property
                // is not the template file name.
                DS.ObjectProperty[] propsFromOneTemplate = templatesFilenames[i];
                // wrong filename or not full object
                if (propsFromOneTemplate == null || !propsFromOneTemplate[0].PropertyTag.IsEquals(ReportWinWord.Attributes.TemplateFileName.Tag))
                    continue;

                string fileName = propsFromOneTemplate[0].Value.GetstrVal();
                DS.OID templateID = templateIDs[i];

                var fileWithTemplate = new PropertyRestrictionHelper(Attachment.PR_ATTACH_LONG_FILENAME, fileName, DS.relopEQ.ConstVal);
                var restrFile = new TableRestrictionHelper(DS.resAND.ConstVal, fileWithTemplate);
                // Finds the template's attachment whose long file name equals the template file
                // name. If several match, the first one is used.
                DS.OID[] tempFileInProp = dm.GetChildren(templateID, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag, restrFile);
                // A template that names a file it does not have attached aborts the whole listing
                // with an exception, instead of being skipped.
                if (tempFileInProp == null || tempFileInProp.Length == 0)
                    throw new ApplicationException("templateID: " + templateID.ToStringRepresentation() + " file not found: " + fileName);
                DS.OID fileID = tempFileInProp[0];

                var item = new DocumentFileInfo();
                item.FileID = fileID;
                item.TemplateID = templateID;
                item.FileName = fileName;
                item.Signers = allDigitSigners;

                ret.Add(item);
            }

            return ret.ToArray();
        }
	}
}
