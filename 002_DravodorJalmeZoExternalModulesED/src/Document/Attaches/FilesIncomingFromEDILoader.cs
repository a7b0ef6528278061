/*
 * Finds the files received with an incoming document. It reads the document's image-body reference
 * into the out parameter and returns the document's attached-file children that have a signed
 * body. A missing document and a missing image-body reference both raise ObjectNotExists before
 * any children are queried.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Attaches
{
    internal class FilesIncomingFromEDILoader : IFilesIncomingFromEDILoader
    {
        private IObjectDataManager _Obj;


        public FilesIncomingFromEDILoader(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }


        public DS.OID[] GetAttachesFromEDI(DS.OID documentID, out DS.OID imageBodyAttachID)
        {
            var props = _Obj.GetProperties(documentID, new[] { DocumentIncoming.Attributes.ImageBody.Tag });
            if (props == null)
                throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("documentID:" + documentID.ToStringRepresentation());

            // A tag mismatch here means the document has no image-body reference.
            if (!props[0].PropertyTag.IsEquals(DocumentIncoming.Attributes.ImageBody.Tag))
                throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists("documentID:" + documentID.ToStringRepresentation() + " не содержит ссылки на файл-представления ImageBody");
            imageBodyAttachID = props[0].Value.GetoidVal();

            // Only attached files on which the BodyWithSignature attribute exists pass the
            // restriction, so files without a signed body are left out.
            var exist = new ExistRestrictionHelper(AttachedFileExtender.Attributes.BodyWithSignature.Tag);
            var filesRestriction = new TableRestrictionHelper(resExist.ConstVal, exist);

            // Children are followed through the AttachedFiles reference of this one document only.
            return _Obj.GetChildren(
                new[] { documentID },
                new[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag },
                filesRestriction);
        }

    }
}
