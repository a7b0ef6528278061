/*
 * Builds the signature status text for a document from the signatures on its attachments. It reads
 * the document's attachments, then their signature children, then each signature's author and
 * third-party signer, turns author OIDs into display names, and joins all names, sorted, with
 * semicolons. It returns null when the document has no attachments or the attachments have no
 * signatures.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Signature = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus
{
    internal class StatusEvaluator : IStatusEvaluator
    {
        private static readonly TPropertyTag[] _SIGN_TAGS = new TPropertyTag[] { Signature.Attributes.SignatureAuthor.Tag, Signature.Attributes.ThirdPartySigner.Tag };
        private IObjectDataManager _Obj;
        public StatusEvaluator(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }
        public string GetStatusDescriptionForDocument(OID documentID)
        {
            var attachments = _Obj.GetChildren(documentID, Message.PR_MESSAGE_ATTACHMENTS);
            if (attachments == null || attachments.Length == 0)
            {
                return null;
            }
            var signatureCollections = _Obj.GetChildren(attachments, new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, default(TableRestriction));
            if (signatureCollections == null || signatureCollections.Length == 0)
            {
                return null;
            }
            // values is read in step with signatureCollections, one property array per signature,
            // and a null entry is skipped.
            var values = _Obj.GetProperties(signatureCollections, _SIGN_TAGS);
            OIDSet users = new OIDSet();
            Set<string> signs = new Set<string>(StringComparer.OrdinalIgnoreCase);
            int length = signatureCollections.Length;
            for (int i = 0; i < length; i++)
            {
                var value = values[i];
                if (value == null)
                {
                    continue;
                }
                // первый элемент массива пришел, слудовательно, он есть в базе
                if (value[0].PropertyTag.IsEquals(Signature.Attributes.SignatureAuthor.Tag))
                {
                    var oid = value[0].Value.GetoidVal();
                    users.Add(oid);
                }
                else if (value[1].PropertyTag.IsEquals(Signature.Attributes.ThirdPartySigner.Tag))
                {
                    var thirdString = value[1].Value.GetstrVal();
                    if (!string.IsNullOrWhiteSpace(thirdString))
                        signs.Add(thirdString);
                }
            }
            // Author OIDs are gathered first so that display names come from a single call;
            // dislpayNames is read in step with idArray and blank names are skipped.
            if (users.Count > 0)
            {
                var idArray = users.ToArray();
                var dislpayNames = _Obj.GetObjectDisplayNames(idArray);
                for (int i = 0; i < idArray.Length; i++)
                {
                    string name = dislpayNames[i];
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        signs.Add(name);
                    }
                }
            }
            // The set compares names ignoring case, and the names are then sorted and joined; for
            // example, signers beta and Alpha give Alpha;beta.
            var namesArray = signs.OrderBy(userItem => userItem.Key).Select(userItem => userItem.Key).ToArray();
            return string.Join(@";", namesArray);
        }
    }
}
