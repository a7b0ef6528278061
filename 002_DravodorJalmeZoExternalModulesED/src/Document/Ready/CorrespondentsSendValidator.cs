/*
 * Works out which correspondents a document will be sent to and whether the exchange is multiside.
 * The records attribute and the two letter fields are read in one call. When the records attribute
 * is present, the multiside records are loaded and their correspondents taken. Otherwise the
 * incoming single correspondent and the outgoing correspondent list are merged. The resulting list
 * is always checked by CorrespondentValidator before it is returned.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDI.Correspondent;
using Dravodor.JalmeZo.ExternalModules.EDI.Correspondent.Validation;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Multiside;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System;
using System.Linq;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Ready
{
    /// <summary>
    /// Result of GetCorrespondentsAndSendMode. MultisideMode stays false unless the records
    /// attribute was found.
    /// </summary>
    class CorrespondentsForSendInfo
    {
        public bool MultisideMode { get; set; }
        public DS.OID[] Correspondends { get; set; }
    }

    class CorrespondentsSendValidator : ICorrespondentsSendValidator
    {
        private IObjectDataManager _Obj;

        public CorrespondentsSendValidator(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }

        public CorrespondentsForSendInfo GetCorrespondentsAndSendMode(DS.OID documentID)
        {
            var result = new CorrespondentsForSendInfo();

            var properties = _Obj.GetProperties(documentID, new[] { EDI.Schema.Multiside.Document.Attributes.Records.Tag,
                                                                    PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT,
                                                                    PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS});
            // A null result means the document itself is missing. This differs from a missing
            // property, which shows up as a different tag in its slot.
            if (properties == null)
                throw new ObjectNotExists("documentID: " + documentID.ToStringRepresentation());

            DS.OID[] correpondends = null;
            // The records attribute takes priority. When it exists, the two letter fields are
            // ignored even if they are filled.
            if (properties[0].PropertyTag.IsEquals(EDI.Schema.Multiside.Document.Attributes.Records.Tag))
            {
                DS.OID[] multisideRecordList = properties[0].Value.GetMVoidVal();

                var loader = new MultisideRecordLoader(_Obj);
                // Correspondents follow the order in which the loader returns the records. Only
                // the Correspondent member is kept.
                correpondends = loader.Load(multisideRecordList).Select(r => r.Correspondent).ToArray();

                result.MultisideMode = true;
            }
            else
            {
                // Both letter fields may contribute, for example one incoming correspondent plus
                // two outgoing ones gives three entries.
                OIDSet sourceList = new OIDSet();
                if (properties[1].PropertyTag.IsEquals(PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT))
                    sourceList.Add(properties[1].Value.GetoidVal());
                if (properties[2].PropertyTag.IsEquals(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS))
                    sourceList.Add(properties[2].Value.GetMVoidVal());

                // Neither field produced an identifier, so the send is refused before validation
                // runs.
                if (sourceList.Count == 0)
                    throw new JalmeZoException(Resource.NoCorrespondentsInDocument);
                correpondends = sourceList.ToArray();
            }

            //Проверка: все ли кореспонденты с данными что нужно (их коды), активны ли они ...
            CorrespondentValidator corValidator = new CorrespondentValidator(_Obj);
            string msg;
            // The validator's message becomes the exception text, and no partial result is
            // returned.
            if (!corValidator.Validate(correpondends, out msg))
                throw new JalmeZoException(msg);

            result.Correspondends = correpondends;
            return result;
        }

    }
}
