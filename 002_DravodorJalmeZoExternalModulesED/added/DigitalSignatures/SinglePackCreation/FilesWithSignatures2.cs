// Gap: ServerSession creates "new FilesWithSignatures2(om, _FileSignaturesLoader)" for the interface
// IFilesWithSignatures2 (src/DigitalSignatures/SinglePackCreation); no part holds the class. Its
// callers (DocumentSendManager, DocumentAcceptanceClient) pass signature records and read, for each,
// a .p7s "single pack" (the signed file with its signature embedded), the file's ID and its name.
// The pack is joined the way the digital signature module's single package export (018) does it,
// with P7SUtils.Combine of 155.
using System;
using System.IO;

using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSignsLoader;
using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SinglePackCreation
{
    internal class FilesWithSignatures2 : IFilesWithSignatures2
    {
        private IObjectDataManager _Obj;
        private IFileSignaturesLoader _FileSignaturesLoader;

        public FilesWithSignatures2(IObjectDataManager obj, IFileSignaturesLoader fileSignaturesLoader)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _FileSignaturesLoader = fileSignaturesLoader ?? throw new ArgumentNullException(nameof(fileSignaturesLoader));
        }

        /// <summary>
        /// One pack per signature record, in the order given; each is written to destinationFolder
        /// as {record ID}.p7s.
        /// </summary>
        public FileSinglePackSign[] PrepareFilesForSinglePackFromRecords(OID[] signRecords, string destinationFolder)
        {
            if (signRecords == null || signRecords.Length == 0)
                throw new ArgumentNullException(nameof(signRecords));

            // The signed file is the parent object of its signature record.
            var parents = _Obj.GetProperties(signRecords, AccessControlSchema.PropertyTags.ParentObjectOID);
            var fileIDs = new OID[signRecords.Length];
            for (int i = 0; i < signRecords.Length; i++)
            {
                if (parents[i] == null)
                    throw new ObjectNotExists("Signature record " + signRecords[i].ToStringRepresentation());
                if (!parents[i][0].PropertyTag.IsEquals(AccessControlSchema.PropertyTags.ParentObjectOID))
                    throw new ApplicationException("Signature record " + signRecords[i].ToStringRepresentation() + " has no parent file");
                fileIDs[i] = parents[i][0].Value.GetoidVal();
            }

            var files = _FileSignaturesLoader.LoadFilesSignatures(fileIDs, true);

            var result = new FileSinglePackSign[signRecords.Length];
            for (int i = 0; i < signRecords.Length; i++)
            {
                DigitalSignInfo sign = null;
                if (files[i].Signatures != null)
                {
                    foreach (var s in files[i].Signatures)
                    {
                        if (s.ID.IsEquals(signRecords[i]))
                        {
                            sign = s;
                            break;
                        }
                    }
                }
                if (sign == null || sign.Signature == null || sign.Signature.Length == 0)
                    throw new ApplicationException("File " + fileIDs[i].ToStringRepresentation() + " has no signature " + signRecords[i].ToStringRepresentation());

                string baseName = signRecords[i].ToStringRepresentation();
                string signFileName = Path.Combine(destinationFolder, baseName + ".sig");
                File.WriteAllBytes(signFileName, sign.Signature);
                string dataFileName = Attach.DownloadAttach(_Obj, fileIDs[i], destinationFolder, baseName + ".dat", 0);
                string packFileName = Path.Combine(destinationFolder, baseName + FileSinglePackSign.P7S_EXT);
                try
                {
                    P7SUtils.Combine(signFileName, dataFileName, packFileName);
                }
                finally
                {
                    File.Delete(signFileName);
                    File.Delete(dataFileName);
                }

                result[i] = new FileSinglePackSign(packFileName, files[i].FileName) { FileID = fileIDs[i] };
            }
            return result;
        }
    }
}
