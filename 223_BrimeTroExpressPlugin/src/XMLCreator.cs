/*
 * Assembles an outgoing message header from an organization, a correspondent, its contact mailbox,
 * the attached files and registration data. The constructor stores a data manager and a user ID,
 * which are used only to name the official person in the writer block. Create validates every
 * argument and fills the header's routing fields. It then builds the document's author, addressee
 * and writer blocks, and turns each group of a main file plus its signature files into one
 * transfer entry. Signatures are linked to that entry by a newly generated identifier.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using BrimeTro.Client.Components;

#endregion

namespace BrimeTro.Express.Plugin {
    using Addressee = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Addressee;
    using Author = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Author;
    using AuthorOutNumber = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.AuthorOutNumber;
    using Header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header;
    using Name = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Name;
    using Official = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Official;
    using OfficialPerson = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.OfficialPerson;
    using RegNumber = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.RegNumber;
    using SignInfoForFile = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.SignInfoForFile;
    using TypeOrganization_OPerson = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.TypeOrganization_OPerson;
    using TypeOrganization_OPerson_Sign = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.TypeOrganization_OPerson_Sign;
    using Writer = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Writer;

    [ComVisible(false)]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class XMLCreator {
        #region Public methods

        /// <summary>
        /// A user ID that is empty or unspecified is rejected, just as a null manager is, before
        /// either value is stored.
        /// </summary>
        public XMLCreator(IObjectDataManager obj, OID userID) {
            if (obj == null) {
                throw new ArgumentNullException("obj");
            }

            if (userID.IsEmptyOrUnspecified()) {
                throw new ArgumentException("userID.IsEmptyOrUnspecified", "userID");
            }

            _Obj = obj;
            _UserID = userID;
        }

        /// <summary>
        /// Returns a header whose document has one transfer entry per file group. When any
        /// signature files exist, their contents go into the static expansion. Signature files are
        /// read from disk here, so a missing or unreadable one makes the call throw.
        /// </summary>
        public Header Create(IOrganization organization, String xmlDocumentID, Correspondent correspondent,
                             ContactEmail contact,
                             DocumentFile[] files, String content, String regNumber, DateTime regDate) {
            if (organization == null) {
                throw new ArgumentNullException("organization");
            }

            // An empty ID throws ArgumentNullException just as null does; the registration number
            // below follows the same rule.
            if (String.IsNullOrEmpty(xmlDocumentID)) {
                throw new ArgumentNullException("xmlDocumentID");
            }

            if (correspondent == null) {
                throw new ArgumentNullException("correspondent");
            }

            if (contact == null) {
                throw new ArgumentNullException("contact");
            }

            if (files == null) {
                throw new ArgumentNullException("files");
            }

            // An empty array throws ArgumentException, while a null one throws
            // ArgumentNullException above.
            if (files.Length == 0) {
                throw new ArgumentException("files.Length==0", "files");
            }

            if (String.IsNullOrEmpty(regNumber)) {
                throw new ArgumentNullException("regNumber");
            }

            // DateTime.MinValue counts as an unset registration date and is rejected.
            if (regDate == DateTime.MinValue) {
                throw new ArgumentException("regDate");
            }

            const String NON_SEND = "00000000";

            // The organization's ID and name become the header's sender values; the third argument
            // is the constant above.
            var result = new Header(organization.OrganizationID, organization.Name, NON_SEND);
            // The version of this assembly is passed to both the standard applied next and the
            // document preparer.
            String version = typeof (XMLCreator).Assembly.GetName().Version.ToString();
            new Dravodor.JalmeZo.ExternalModules.EDMS.SEV.MOREQ_OBTELIX(version)
                          {
                              FromDepartment = organization.DepartmentID
                          }.ApplyStandart(result);
            // Routing fields are set after the standard has been applied. The recipient department
            // is the contact's mailbox ID, and the recipient organization ID is the
            // correspondent's host ID.
            result.time = DateTime.Now;
            result.to_department = contact.IdMailbox;
            result.to_organization = correspondent.Name;
            result.to_org_id = correspondent.IdHost;

            new Dravodor.JalmeZo.ExternalModules.EDMS.SEV.DocumentPreparer(result).PrepareDocument(version);

            // The document is read from the header only after the preparer has run with the same
            // version string.
            Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Document document = result.Document;
            document.annotation = content;
            document.idnumber = xmlDocumentID;
            var regNum = new RegNumber
                             {
                                 regdate = regDate,
                                 Value = regNumber
                             };
            // The same RegNumber instance also serves as the author's outgoing number below, so
            // both always show identical values.
            document.RegNumber = regNum;
            // The sender uses the organization name as both full and short name and the
            // organization ID as ogrn. The recipient block below mirrors this with the
            // correspondent's name and host ID.
            var sender = new TypeOrganization_OPerson_Sign
                             {
                                 fullname = organization.Name,
                                 shortname = organization.Name,
                                 ogrn = organization.OrganizationID,
                             };

            var outNumber = new AuthorOutNumber
                                {
                                    RegNumber = regNum
                                };

            var author = new Author
                             {
                                 Organization = sender,
                                 OutNumber = outNumber
                             };
            // Exactly one author and, below, one addressee are written, each wrapped in a
            // single-element array.
            document.Author = new[] {author};

            var recipient = new TypeOrganization_OPerson
                                {
                                    fullname = correspondent.Name,
                                    shortname = correspondent.Name,
                                    ogrn = correspondent.IdHost
                                };

            var addr = new Addressee
                           {
                               type = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.DocType.Outgoing,
                               Organization = recipient
                           };
            document.Addressee = new[] {addr};

            var official = new Official
                               {
                                   department = organization.Name
                               };

            // The person's name is built from the data manager and user ID given to the
            // constructor; the department is the organization name.
            var official2 = new OfficialPerson
                                {
                                    Name = new Name(_Obj, _UserID),
                                    Official = new[] {official}
                                };

            // The writer block repeats the sender organization but adds the official person, which
            // the author block lacks.
            var organ2 = new TypeOrganization_OPerson
                             {
                                 fullname = organization.Name,
                                 shortname = organization.Name,
                                 ogrn = organization.OrganizationID,
                                 OfficialPerson = new[] {official2},
                             };

            var writer = new Writer
                             {
                                 Organization = organ2
                             };

            document.Writer = writer;

            GroupFilesByDigitSign gr = new GroupFilesByDigitSign();
            // Files are grouped so that each main file travels with its signature files; only the
            // main file of each group becomes a transfer entry.
            FileAndSignatures[] fileFileSignets = gr.GroupFiles(files);

            List<Dravodor.JalmeZo.ExternalModules.EDMS.SEV.DocTransfer> docTransfers =
                new List<Dravodor.JalmeZo.ExternalModules.EDMS.SEV.DocTransfer>();

            List<SignInfoForFile> signInfoList = new List<SignInfoForFile>();

            foreach (FileAndSignatures fileAndSignets in fileFileSignets) {
                DocumentFile docFile = fileAndSignets.File;

                // A fresh GUID per group ties the transfer entry to its signatures; the loader
                // matches signatures to transfers by this same ID when extracting.
                String newId = Guid.NewGuid().ToString();

                // The type is the extension including its dot (report.pdf gives .pdf), and the
                // file name is also used as the description.
                Dravodor.JalmeZo.ExternalModules.EDMS.SEV.DocTransfer docTransfer = new Dravodor.JalmeZo.ExternalModules.EDMS.SEV.DocTransfer
                                                                               {
                                                                                   idnumber = newId,
                                                                                   description = docFile.FileName,
                                                                                   file_name = docFile.FileName,
                                                                                   type = Path.GetExtension(docFile.FileName)
                                                                               };
                docTransfers.Add(docTransfer);

                DocumentFile[] additionalFiles = fileAndSignets.SignatureFiles;
                // A group without signatures adds nothing to the signature list.
                if (additionalFiles != null) {
                    foreach (DocumentFile additionalFile in additionalFiles) {
                        // The whole signature file is read into memory, and its last modification
                        // date is used as the signing time.
                        SignInfoForFile sign = new SignInfoForFile
                                                   {
                                                       DocTransfer_idnumber = newId,
                                                       SignData = File.ReadAllBytes(additionalFile.FullFileName),
                                                       SigningTime = additionalFile.ModificationDate
                                                   };
                        signInfoList.Add(sign);
                    }
                }
            }

            document.DocTransfer = docTransfers.ToArray();

            // DigitalSignatures is assigned only when at least one signature was collected;
            // otherwise the expansion is left as the header had it.
            if (signInfoList != null && signInfoList.Count > 0) {
                result.Expansion.StaticExpansion.DigitalSignatures = signInfoList.ToArray();
            }

            return result;
        }

        #endregion

        #region Private fields

        private readonly IObjectDataManager _Obj;
        private readonly OID _UserID;

        #endregion
    }
}
