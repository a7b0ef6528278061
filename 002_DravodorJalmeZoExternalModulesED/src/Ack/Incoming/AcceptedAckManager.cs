/*
 * Adds digital-signature records to a document attachment from a signed acknowledgement, skipping
 * signatures the attachment already holds. The attachment is found by file name among the
 * document's attached files. The acknowledgement's Base64 body is split into signer and digest
 * arrays. Every existing signature record on the attachment is decoded the same way, and incoming
 * digests equal to its first digest are marked. Each unmarked signer is re-encoded alone as BER
 * ASN.1 and saved as a new signature record named after the signer's common name.
 */
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Record;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SignsLoader;
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Ack.Incoming
{
    class AcceptedAckManager : IAcceptedAckManager
    {
        private IObjectDataManager _Obj;
        private IDigitalSignLoader _DigitalSignLoader;
        private IWorkablingMonitoring _WorkablingMonitoring;

        public AcceptedAckManager(
            IObjectDataManager obj,
            IDigitalSignLoader digitalSignLoader,
            IWorkablingMonitoring workablingMonitoring
            )
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _DigitalSignLoader = digitalSignLoader ?? throw new ArgumentNullException(nameof(digitalSignLoader));
            // Optional dependency: it has no null check and is used only through the
            // null-conditional call in _FindFile.
            _WorkablingMonitoring = workablingMonitoring;
        }

        /// <summary>
        /// Does nothing when no attachment with signedFile.FileName exists. It throws when several
        /// attachments share that name.
        /// </summary>
        public void CreateDigitalSignaturesFromAcceptAck(DS.OID documentID, Core.File signedFile)
        {
            var fileName = signedFile.FileName;
            var fileID = _FindFile(documentID, fileName);
            if (fileID.IsEmptyOrUnspecified())
            {
                //Вложения файла в системе не найдено. Действий не производим
                return;
            }
            // Convert.FromBase64String throws FormatException on a body that is not valid Base64,
            // before any records are read.
            byte[] incomingP7sComplex = Convert.FromBase64String(signedFile.Body);
            var incomingExtractor = new SplitMultiSignaturesWithNormalization();
            UserSignerInfo[] usersFromDoc = null;
            DigestInfo[] digestsFromDoc = null;
            try
            {
                incomingExtractor.Load(incomingP7sComplex, out usersFromDoc, out digestsFromDoc);
            }
            catch (Exception ex)
            {
                // The raw bytes and the exception are passed to the trace log, then the exception
                // is rethrown unchanged, so no record is created.
                TraceSources.Main.LogDigitalSignature("CreateDigitalSignaturesFromAcceptAck incomingP7sComplex", incomingP7sComplex, ex);
                throw;
            }
            // Used as a set of incoming indexes. A key means the digest at that index already
            // exists on the attachment; the stored value is never read.
            var existingDigestsMap = new Dictionary<int, object>(); //Здесь будут храниться номера элементов, которые успешно загружены

            var digitalSigns = _GetSignatureRecords(fileID); //Загружаем существующие подписи ЭЦП
            if (digitalSigns != null && digitalSigns.Length != 0)
            {
                // Each loaded item's Signature bytes go through the same splitter as the incoming
                // file, so digests from both sides are compared in the same form.
                foreach (var digitInfo in _DigitalSignLoader.Load(digitalSigns, true))
                {
                    var existingExtractor = new SplitMultiSignaturesWithNormalization();
                    UserSignerInfo[] existingUsers;
                    DigestInfo[] existingDigests;
                    try
                    {
                        existingExtractor.Load(digitInfo.Signature, out existingUsers, out existingDigests);
                    }
                    catch (Exception ex)
                    {
                        TraceSources.Main.LogDigitalSignature("CreateDigitalSignaturesFromAcceptAck existingExtractor digitInfo.Signature", digitInfo.Signature, ex);
                        throw;
                    }
                    if (existingDigests != null && existingDigests.Length != 0)
                    {
                        // Only the first digest of each existing record is compared. Example:
                        // incoming digests at 0, 1 and 2, with two existing records whose first
                        // digests equal incoming 0 and 2, leave only index 1 unmarked.
                        var existingDigest = existingDigests[0];
                        for (int i = 0; i < digestsFromDoc.Length; i++)
                        {
                            if (digestsFromDoc[i].CompareTo(existingDigest)) //все найденные ЭЦП
                            {
                                existingDigestsMap[i] = null;
                            }
                        }
                    }
                }
            }
            //Нужно хэши из полученной квитанции сравнить с хэшами имеющихся ЭЦП, чтобы новую not Duplicated
            var digitRecordsCreator = new SignatureRecordCreator(_Obj);
            // Iterates over signers, while the marks were made against digest indexes. Signer i is
            // paired with digest i.
            for (int i = 0; i < usersFromDoc.Length; i++)
            {
                if (!existingDigestsMap.ContainsKey(i))
                {
                    try
                    {
                        var digestFromDoc = digestsFromDoc[i];
                        var user = usersFromDoc[i];

                        var creator = new AsnCreator();
                        // The writer receives one signer and its one digest, so each new record's
                        // data holds a single signature.
                        AsnWriter writer = new AsnWriter(AsnEncodingRules.BER);
                        creator.Create(new[] { user }, new[] { digestFromDoc }, writer);
                        var data = writer.Encode();
                        var userName = user.CommonName;
                        // The new record is created under the attachment with an unspecified OID
                        // argument and the signer's common name as its user name.
                        digitRecordsCreator.CreateSignatureRecordForUser(fileID, fileName, ApplicationServer.Converters.OID.Unspecified, userName, data);
                    }
                    catch (IndexOutOfRangeException)
                    {
                        // Reached when digest i is missing for signer i. It logs the document and
                        // file IDs and moves on to the next signer instead of failing the whole
                        // acknowledgement.
                        TraceSources.Main.Instance.TraceError("AcceptedAckManager: parsing special digital signature " + documentID.ToStringRepresentation() + " fileID:" + fileID.ToStringRepresentation()); 
                    }
                }
            }           
        }

        /// <summary>
        /// Lists the attachment's children under the DigitalSignatures tag with a default
        /// restriction value. The caller treats null and empty results the same way.
        /// </summary>
        private DS.OID[] _GetSignatureRecords(DS.OID fileID)
        {
            var columnRights = new[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag };
            return _Obj.GetChildren(new[] { fileID }, columnRights, default(DS.TableRestriction));
        }

        /// <summary>
        /// Matches attachments whose PR_ATTACH_LONG_FILENAME equals the name exactly, under the
        /// document's AttachedFiles. No match returns Unspecified. Exactly one match returns that
        /// ID.
        /// </summary>
        private DS.OID _FindFile(DS.OID documentID, string fileName)
        {
            //Поиск файла подписи в сообщении по названию
            var fileNameRestriction = new PropertyRestrictionHelper(Attachment.PR_ATTACH_LONG_FILENAME, fileName, relopEQ.ConstVal);
            var fileRestrictions = new[] { fileNameRestriction };
            var restrictions = new TableRestrictionHelper(resAND.ConstVal, fileRestrictions);
            var fileIDs = _Obj.GetChildren(
                new[] { documentID },
                new[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag },
                restrictions
                );
            if (fileIDs == null || fileIDs.Length == 0)
            {
                return ApplicationServer.Converters.OID.Unspecified;
            }
            // Two or more matches make the choice ambiguous. The error goes to monitoring when
            // that is present, and is then thrown.
            if (fileIDs.Length > 1)
            {
                var errorMessage = "Duplicate files with name '" + fileName + "' found in document " + documentID.ToStringRepresentation();
                _WorkablingMonitoring?.Logging("EDI", Resource.ReceiveErrorSubject, errorMessage, DateTime.Now, LogEventLevel.Error);
                throw new ApplicationException(errorMessage);
            }
            return fileIDs[0];
        }
    }
}
