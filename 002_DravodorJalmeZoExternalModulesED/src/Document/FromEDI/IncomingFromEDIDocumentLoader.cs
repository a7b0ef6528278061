/*
 * Reads one incoming document's stored attributes in a single property request and copies them
 * into an IncomingFromEDIDocument. Each value is read by its position in the requested tag list
 * and taken only when the returned tag matches. An attribute the document lacks therefore yields a
 * default instead of an error: an empty string for text, Unspecified for the image reference, and
 * null for the attached-file list and the version.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI
{
    internal class IncomingFromEDIDocumentLoader : IIncomingFromEDIDocumentLoader
    {
        private IObjectDataManager _Obj;

        public IncomingFromEDIDocumentLoader(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new System.ArgumentNullException("obj");
        }


        /// <summary>
        /// DocumentID is copied from the argument as given, so the returned object carries it even
        /// when every other field falls back to a default.
        /// </summary>
        public IncomingFromEDIDocument Load(DS.OID documentID)
        {
            var doc = new IncomingFromEDIDocument();
            doc.DocumentID = documentID;
            // The order of these tags fixes the indexes used below. Adding or reordering a tag
            // means updating every props[n] access.
            var props = _Obj.GetProperties(documentID,
                new[]
                {
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag,
                    DocumentIncoming.Attributes.CharCode.Tag,
                    DocumentIncoming.Attributes.Edrpou.Tag,
                    DocumentIncoming.Attributes.ResultUniqueFileName.Tag,
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    DocumentIncoming.Attributes.ImageBody.Tag,
                    ObjectWithAttachedFile.Attributes.AttachedFiles.Tag,
                    DocumentIncoming.Attributes.DocVer.Tag
                });

            // For example, a document with no registration number gets RegNumber set to an empty
            // string, not null.
            var regNumber = string.Empty;
            if (props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag))
                regNumber = props[0].Value.GetstrVal();
            doc.RegNumber = regNumber;

            var charCode = string.Empty;
            if (props[1].PropertyTag.IsEquals(DocumentIncoming.Attributes.CharCode.Tag))
                charCode = props[1].Value.GetstrVal();
            doc.DocCharCode = charCode;

            var edrpou = string.Empty;
            if (props[2].PropertyTag.IsEquals(DocumentIncoming.Attributes.Edrpou.Tag))
                edrpou = props[2].Value.GetstrVal();
            doc.Edrpou = edrpou;

            var resultUniqueFileName = string.Empty;
            if (props[3].PropertyTag.IsEquals(DocumentIncoming.Attributes.ResultUniqueFileName.Tag))
                resultUniqueFileName = props[3].Value.GetstrVal();
            doc.UniqueFileName = resultUniqueFileName;

            var name = string.Empty;
            if (props[4].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                name = props[4].Value.GetstrVal();
            doc.Name = name;

            // Unspecified marks a document without an image-body reference.
            var imageOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (props[5].PropertyTag.IsEquals(DocumentIncoming.Attributes.ImageBody.Tag))
                imageOID = props[5].Value.GetoidVal();
            doc.ImageOID = imageOID;

            // Left null, not empty, when the document has no attached files, so callers must
            // handle null.
            DS.OID[] attachedFilesIDs = null;
            if (props[6].PropertyTag.IsEquals(ObjectWithAttachedFile.Attributes.AttachedFiles.Tag))
                attachedFilesIDs = props[6].Value.GetMVoidVal();

            // DocVer is assigned only on a match, so otherwise its default null remains.
            if (props[7].PropertyTag.IsEquals(DocumentIncoming.Attributes.DocVer.Tag))
                doc.DocVer = props[7].Value.GetliVal();

            doc.FilesIDs = attachedFilesIDs;
            return doc;
        }



    }
}
