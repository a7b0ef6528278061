/*
 * Reads a document's stored MedocBody bytes and writes their data part to a local file. The bytes
 * are base64-encoded and passed to the splitter to separate signatures from content. On success
 * the decoded remainder is written and MedocBodyIsComplexP7S is set; on any failure the raw bytes
 * are written unchanged and the flag stays false. The raw bytes are kept in MedocBodyP7S, where
 * the acceptance client extracts earlier signers from them.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.P7Splitter;
using static Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentIncoming;
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient
{
    internal class XMLBodyCachedOnDisk : DataCachedOnDisk
    {
        public XMLBodyCachedOnDisk(
          IObjectDataManager obj,
          DS.OID documentID,
          ISinglePackRequestSplitter singlePackRequestSplitter,
          string fullFileName)
            : base(fullFileName)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            if (singlePackRequestSplitter == null)
                throw new ArgumentNullException("singlePackRequestSplitter");

            var bodyIndocProp = obj.GetProperties(documentID, EDI.Schema.DocumentIncoming.Attributes.MedocBody.Tag);
            if (bodyIndocProp == null)
                throw new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists(documentID.ToStringRepresentation());

            // A returned property with a different tag means the document has no MedocBody value.
            if (!bodyIndocProp[0].PropertyTag.IsEquals(EDI.Schema.DocumentIncoming.Attributes.MedocBody.Tag))
                throw new ApplicationException(documentID.ToStringRepresentation() + " has no MedocBody.Tag " + EDI.Schema.DocumentIncoming.Attributes.MedocBody.Tag.ToStringRepresentation());

            var bodyIndoc = bodyIndocProp[0].Value.GetbinVal();

            MedocBodyP7S = bodyIndoc;

            var dataB64 = Convert.ToBase64String(bodyIndoc);
            byte[] streamPart;
            try
            {
                string remainder;
                string[] signatures;
                // The split-off signatures are discarded; only the remainder is written to disk.
                singlePackRequestSplitter.SplitSignaturesPack(dataB64, out remainder, out signatures);
                streamPart = Convert.FromBase64String(remainder);

                MedocBodyIsComplexP7S = true;
            }
            catch (Exception ex)
            {
                // Any exception, including a bad base64 remainder, falls back to the raw bytes,
                // and the trace includes the full base64 body.
                Dravodor.JalmeZo.ExternalModules.EDI.TraceSources.Main.Instance.TraceError("MedocBody documentID: " + documentID.ToStringRepresentation() + ":  " + ex.Message + "  dataB64:" + dataB64);
                streamPart = bodyIndoc;
            }

            System.IO.File.WriteAllBytes(fullFileName, streamPart);

            this.DataFileName = fullFileName;

        }

        /// <summary>
        /// Оригинальный док, с объединенными подписями
        /// Файл может быть подписан сложным p7s - данные + подпись
        /// </summary>
        public bool MedocBodyIsComplexP7S { get; private set; }
        /// <summary>
        /// The stored bytes, unchanged whether or not the split succeeded.
        /// </summary>
        public byte[] MedocBodyP7S { get; private set; }

        /// <summary>
        /// The same path that was passed to the base constructor.
        /// </summary>
        public string DataFileName { get; private set; }
    }
}
