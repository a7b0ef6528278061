/*
 * Stamps QR-code marks onto a PDF and can append an approval-sheet table built from the document's
 * route points and digital signatures. Repack imports every source page into a new document and
 * draws two generated images: a signature mark at the bottom left and a registration mark at the
 * bottom right. They go on the first page, or on every page when requested. If the approval list
 * is wanted, it reads the executors, coordination results and signatures from the session. It lays
 * them out as a MigraDoc table, renders that to a temporary PDF, and appends those pages with the
 * same marks. The temp folder holds the row images and that PDF until rendering finishes, and it
 * is deleted before the result is saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using DS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using PdfSharp.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Pdf.IO;

using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.Approval;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;

using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using String = System.String;
using CA_IncomingLetter = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    /// <summary>
    /// Класс для перепаковки PDF-файла с QR-кодом
    /// </summary>
    internal class PDFRepackWithQR
    {
        /// <summary>
        /// Scale for both QR images: each is drawn at half its point size, so a 200 × 120 pt image
        /// takes 100 × 60 pt on the page.
        /// </summary>
        private const double coef = 0.5;

        /// <summary>
        /// Session used to open the document object, query children and properties, and build the
        /// signature-verifier context; it is set once in the constructor and never null.
        /// </summary>
        private IJalmeZoSession _Session;

        /// <param name="session">Сессия</param>
        public PDFRepackWithQR(IJalmeZoSession session)
        {
            // A null session is rejected here, so every later use of _Session can skip its own
            // check.
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            this._Session = session;
        }

        /// <summary>
        /// Both generators are called without a null check, so they must be non-null whenever the
        /// source has at least one page. documentID and fileID are used only when addListOfApproval
        /// is true, and orgName only there as an optional first line of each signature cell.
        /// </summary>
        public void Repack(string sourceFileNamePDF, ISelneRoGenerator qrSignGenerator, ISelneRoGenerator qrRegGenerator, IDataImageGenerationSettings settings,
        string destFileNamePDF, bool qrCodeFooterOnEachPage, bool dontDisplayTextOnCode, bool addListOfApproval, DS.OID documentID, DS.OID fileID, string orgName)
        {
            // Only settings is checked up front; it is needed just for settings.ImageSize when
            // approval rows are drawn, but the check fails the call before any file is opened.
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // Import mode opens the source so its pages can be copied into another PdfDocument;
            // the source itself is never written.
            var sourcePagesPDF = PdfReader.Open(sourceFileNamePDF, PdfDocumentOpenMode.Import).Pages;
            // Output document; it receives the copied source pages and then any approval pages,
            // and is saved to destFileNamePDF only after the finally block has run without an
            // exception.
            var destPagesPDF = new PdfDocument();

            // The images and their backing streams live outside the loop so they are generated
            // once, reused on every stamped page, and disposed in the finally block.
            XImage qrImg = null;
            XImage regQrImg = null;
            bool qrImgIsCreated = false;
            bool regQrImgIsCreated = false;
            System.IO.MemoryStream qrMemory = null;
            System.IO.MemoryStream regQrMemory = null;
            // Temporary folder for the per-row signature images and the rendered approval PDF; it
            // must outlive rendering because MigraDoc loads the images from file paths.
            var tempDir = TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "PDF_CONV");
            try
            {
                // Each source page is copied in order, so output page N matches source page N, and
                // the approval pages can only follow them.
                for (int index = 0; index < sourcePagesPDF.Count; ++index)
                {
                    var sourcePagePDF = sourcePagesPDF[index];
                    var destPagePDF = destPagesPDF.Pages.Add(sourcePagePDF);
                    // Page 0 is always stamped; later pages only when qrCodeFooterOnEachPage is
                    // set.
                    if (index == 0 || qrCodeFooterOnEachPage)
                    {
                        using (XGraphics destGraphics = XGraphics.FromPdfPage(destPagePDF))
                        {
                            XSize pageSize = destGraphics.PageSize;

                            // The flags make generation happen once, on page 0, using that page's
                            // size; later pages reuse the same images even if their size differs.
                            if (!qrImgIsCreated)
                            {
                                // Отметка об ЭП
                                var qrBytes = qrSignGenerator.GenerateCode(pageSize.Width, pageSize.Height);
                                // A null byte array means the generator produced no mark; the
                                // image stays null and nothing is drawn for it here or on the
                                // approval pages. The flag is still set, so the generator is not
                                // called again.
                                if (qrBytes != null)
                                {
                                    qrMemory = new System.IO.MemoryStream(qrBytes);
                                    qrImg = XImage.FromStream(qrMemory);
                                }
                                qrImgIsCreated = true;
                            }

                            if (!regQrImgIsCreated)
                            {
                                // Отметка о регистрации
                                var regQrBytes = qrRegGenerator.GenerateCode(pageSize.Width, pageSize.Height);
                                if (regQrBytes != null)
                                {
                                    regQrMemory = new System.IO.MemoryStream(regQrBytes);
                                    regQrImg = XImage.FromStream(regQrMemory);
                                }
                                regQrImgIsCreated = true;
                            }

                            // The signature mark sits 32 pt from the left edge with its bottom on
                            // the page's bottom edge.
                            if (qrImg != null)
                            {
                                // Example: on an 842 pt tall page with a 160 pt tall image, the
                                // scaled height is 80, so qrY = 762 and the image spans 762 to
                                // 842.
                                double qrY = pageSize.Height - qrImg.PointHeight * coef;
                                int _xcoef = 32;
                                double qrX = _xcoef;
                                destGraphics.DrawImage(qrImg, qrX, qrY,
                                    qrImg.PointWidth * coef, qrImg.PointHeight * coef);
                            }

                            // The registration mark is anchored to the bottom-right corner.
                            if (regQrImg != null)
                            {
                                double regQrY = pageSize.Height - regQrImg.PointHeight * coef;
                                // Example: page width 595 and image width 180 give a scaled width
                                // of 90, so regQrX = 505 and the right edge touches 595.
                                double regQrX = pageSize.Width - regQrImg.PointWidth * coef;
                                // With dontDisplayTextOnCode the mark moves 32 pt in from the
                                // right edge, so a 505 start becomes 473.
                                if(dontDisplayTextOnCode) regQrX -= 32;
                                destGraphics.DrawImage(regQrImg, regQrX, regQrY,
                                    regQrImg.PointWidth * coef, regQrImg.PointHeight * coef);
                            }
                        }
                    }
                }

                // The approval list is built only if requested, the document has the execution
                // property, and at least one child of the allowed categories exists under it;
                // otherwise the output holds just the stamped source pages.
                if (addListOfApproval)
                {
                    using (var document = _Session.OpenObject(documentID))
                    {
                        // The execution property of the document object is the root whose children
                        // are the route points listed in the sheet.
                        var prop = document[CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION];
                        if (prop != null && prop.Exists)
                        {
                            // These two restrictions match a child whose category is either of the
                            // two approval categories; resOR on the next table restriction
                            // combines them.
                            PropertyRestrictionHelper catApprovalRestr = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.Signature.Category.OID, DS.relopEQ.ConstVal);
                            PropertyRestrictionHelper catEDMSApprovalRestr = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval.EDMS_Approval.Category.OID, DS.relopEQ.ConstVal);
                            TableRestrictionHelper restr = new TableRestrictionHelper(DS.resOR.ConstVal, new IRestrictionHelper[] {
                                catApprovalRestr,
                                catEDMSApprovalRestr
                            });

                            // Children are fetched under the execution property only, filtered by
                            // the category restriction above.
                            var children = _Session.ObjectDataManager.GetChildren(new DS.OID[] { document.Id }, new TPropertyTag[] { CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION }, restr);
                            // With no matching children no sheet is produced, even if the author
                            // signed.
                            if (children != null && children.Length > 0)
                            {
                                int rowCount = children.Length + 1;

                                // The document owner becomes the first sheet entry, but only when
                                // a signature by that owner is found.
                                var docAuthor = document[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID];
                                DS.OID docAuthorOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                                DS.OID docAuthorDigOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                                // Without an owner both OIDs stay Unspecified and the author entry
                                // is skipped by the check before the dictionary is used.
                                if (docAuthor != null && docAuthor.Exists)
                                {
                                    docAuthorOid = docAuthor.OID;
                                    PropertyRestrictionHelper author = new PropertyRestrictionHelper(
                                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag,
                                        docAuthorOid, DS.relopEQ.ConstVal);
                                    // This restriction selects signatures whose SignatureAuthor
                                    // equals the owner; it is reused for the document lookup and
                                    // the file fallback.
                                    TableRestrictionHelper dsignTable = new TableRestrictionHelper(DS.resProperty.ConstVal, new IRestrictionHelper[]
                                    {
                                        author
                                    });

                                    var dsign = _Session.ObjectDataManager.GetChildren(new DS.OID[] { document.Id },
                                        new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag },
                                        dsignTable);
                                    // The document's own signatures are searched first, and the
                                    // first match is taken if there are several.
                                    if(dsign != null && dsign.Length > 0)
                                    {
                                        docAuthorDigOid = dsign[0];
                                        rowCount++;
                                    }
                                    else if(!fileID.IsEmptyOrUnspecified())
                                    {
                                        // Fallback: when the document has no signature by the
                                        // owner and a file OID was given, the file's signatures
                                        // are searched with the same restriction.
                                        dsign = _Session.ObjectDataManager.GetChildren(new DS.OID[] { fileID },
                                        new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag },
                                        dsignTable);

                                        if (dsign != null && dsign.Length > 0)
                                        {
                                            docAuthorDigOid = dsign[0];
                                            rowCount++;
                                        }
                                    }
                                }
                                // Entries are keyed by full name, so sheet rows come out ordered
                                // by name under the default string comparer, and rows with the
                                // same name stay together in the order they were added.
                                var dictionary = new SortedDictionary<string, ApprovalListItem[]>();
                                // The author entry needs both an owner and one of the owner's
                                // signatures.
                                if (!docAuthorOid.IsEmptyOrUnspecified() && !docAuthorDigOid.IsEmptyOrUnspecified())
                                {
                                    var item = new ApprovalListItem();
                                    var authorProps = _Session.ObjectDataManager.GetProperties(docAuthorOid,
                                        Employee.Attributes.Position.Tag,
                                        PropertyTags.DisplayName);

                                    string posName = string.Empty;
                                    string fullName = string.Empty;
                                    if (authorProps != null)
                                    {
                                        // Properties are read by position, and each tag is
                                        // compared first, so a value is taken only when it sits at
                                        // the expected index; otherwise the field stays empty.
                                        if (Employee.Attributes.Position.Tag.IsEquals(authorProps[0].PropertyTag))
                                        {
                                            var posOid = authorProps[0].Value.GetoidVal();
                                            posName = _Session.ObjectDataManager.GetObjectDisplayName(posOid);
                                        }
                                        if (PropertyTags.DisplayName.IsEquals(authorProps[1].PropertyTag))
                                        {
                                            fullName = authorProps[1].Value.GetstrVal();
                                        }
                                    }
                                    item.Position = posName;

                                    var digSignProps = _Session.ObjectDataManager.GetProperties(docAuthorDigOid,
                                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag);
                                    // Certificate details come from the stored binary signature;
                                    // if the property is missing, the item keeps its default
                                    // signer fields.
                                    if (digSignProps != null && Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag.IsEquals(digSignProps[0].PropertyTag))
                                    {
                                        string signerName = string.Empty;
                                        string signerSN = string.Empty;
                                        DateTime validFrom = DateTime.MinValue;
                                        DateTime validUntil = DateTime.MinValue;

                                        var sign = digSignProps[0].Value.GetbinVal();
                                        // A verifier context is created only to read certificate
                                        // information from the signature bytes, and it is disposed
                                        // right after.
                                        using (var verifier = new Cryptography.DigitalSignatureContext(_Session.Session).Provider.
                                            CreateProviderContext().CreateDigitalSignatureVerifierContext(null))
                                        {
                                            // If the verifier does not expose certificate
                                            // information, the name and serial stay empty and both
                                            // dates stay DateTime.MinValue.
                                            var signerInfo = verifier as Cryptography.ISignerCertificateInfo;
                                            if (signerInfo != null)
                                            {
                                                signerInfo.GetSignerCertificateInfoFromSignature(sign,
                                                    out signerName, out signerSN, out validFrom, out validUntil);
                                            }
                                        }

                                        item.SignerName = signerName;
                                        item.SignerSerialNumber = signerSN;
                                        item.CertficateValidFrom = validFrom;
                                        item.CertficateValidTo = validUntil;
                                    }
                                    item.FullName = fullName;
                                    // The author's status cell shows a fixed resource text instead
                                    // of a coordination result.
                                    item.Status = Resource.DeveloperText;

                                    // An existing array for this name is copied into a list,
                                    // extended by one and stored back; for example, two items
                                    // under one name become an array of three.
                                    if (dictionary.TryGetValue(fullName, out var items))
                                    {
                                        var list = new List<ApprovalListItem>();
                                        for (int i = 0; i < items.Length; ++i)
                                        {
                                            list.Add(items[i]);
                                        }
                                        list.Add(item);
                                        dictionary[fullName] = list.ToArray();
                                    }
                                    else
                                    {
                                        dictionary[fullName] = new ApprovalListItem[] { item };
                                    }
                                }

                                // Each route point yields at most one row, and route points whose
                                // executor or result cannot be read, or that have no matching
                                // signature, add nothing.
                                for (int i = 0; i < children.Length; ++i)
                                {
                                    var item = new ApprovalListItem();
                                    var props = _Session.ObjectDataManager.GetProperties(children[i],
                                        RoutePoint.Attributes.Executor.Tag,
                                        RoutePoint.Attributes.CoordinationResult.Tag);

                                    // Executor and coordination result are read together; if
                                    // either tag is not where expected, this route point is
                                    // skipped.
                                    if (props != null && RoutePoint.Attributes.Executor.Tag.IsEquals(props[0].PropertyTag))
                                    {
                                        var performerOid = props[0].Value.GetoidVal();
                                        // The coordination result object's display name later
                                        // becomes the row's status text.
                                        if (RoutePoint.Attributes.CoordinationResult.Tag.IsEquals(props[1].PropertyTag))
                                        {
                                            var coordResultOid = props[1].Value.GetoidVal();
                                            var performerProps = _Session.ObjectDataManager.GetProperties(performerOid,
                                                Employee.Attributes.Position.Tag,
                                                PropertyTags.DisplayName);
                                            string posName = string.Empty;
                                            string fullName = string.Empty;
                                            if (performerProps != null)
                                            {
                                                if (Employee.Attributes.Position.Tag.IsEquals(performerProps[0].PropertyTag))
                                                {
                                                    var posOid = performerProps[0].Value.GetoidVal();
                                                    posName = _Session.ObjectDataManager.GetObjectDisplayName(posOid);
                                                }
                                                if (PropertyTags.DisplayName.IsEquals(performerProps[1].PropertyTag))
                                                {
                                                    fullName = performerProps[1].Value.GetstrVal();
                                                }
                                            }

                                            // Signatures are filtered to those whose author is
                                            // this route point's executor.
                                            PropertyRestrictionHelper author = new PropertyRestrictionHelper(
                                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag,
                                                performerOid,
                                                DS.relopEQ.ConstVal);
                                            TableRestrictionHelper dsignTable = new TableRestrictionHelper(DS.resProperty.ConstVal,
                                                new IRestrictionHelper[] { author });

                                            // ЭП исполнителя - подписывающий
                                            var dsign = _Session.ObjectDataManager.GetChildren(new DS.OID[] { children[i] },
                                                new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag },
                                                dsignTable);
                                            // Lookup order is the route point, then the document,
                                            // then the file; the first place with any match
                                            // supplies the signature.
                                            if (dsign == null || dsign.Length == 0)
                                            {
                                                // ЭП исполнителя - в объекте
                                                dsign = _Session.ObjectDataManager.GetChildren(new DS.OID[] { document.Id },
                                                new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag },
                                                dsignTable);
                                                if (dsign == null || dsign.Length == 0)
                                                {
                                                    // Without a file OID and without a signature on the
                                                    // route point or document, the executor gets no row.
                                                    if (fileID.IsEmptyOrUnspecified())
                                                    {
                                                        continue;
                                                    }
                                                    dsign = _Session.ObjectDataManager.GetChildren(new DS.OID[] { fileID },
                                                    new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag },
                                                    dsignTable);
                                                    if (dsign == null || dsign.Length == 0)
                                                    {
                                                        continue;
                                                    }
                                                }
                                            }

                                            // Position is assigned only after a signature was
                                            // found, because the continue statements above leave
                                            // the item unused.
                                            item.Position = posName;

                                            // The first signature returned is used when the
                                            // executor signed more than once.
                                            var digSignOid = dsign[0];
                                            var digSignProps = _Session.ObjectDataManager.GetProperties(digSignOid,
                                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag);
                                            if (digSignProps != null && Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag.IsEquals(digSignProps[0].PropertyTag))
                                            {
                                                string signerName = string.Empty;
                                                string signerSN = string.Empty;
                                                DateTime validFrom = DateTime.MinValue;
                                                DateTime validUntil = DateTime.MinValue;

                                                var sign = digSignProps[0].Value.GetbinVal();
                                                using (var verifier = new Cryptography.DigitalSignatureContext(_Session.Session).Provider.
                                                    CreateProviderContext().CreateDigitalSignatureVerifierContext(null))
                                                {
                                                    var signerInfo = verifier as Cryptography.ISignerCertificateInfo;
                                                    if (signerInfo != null)
                                                    {
                                                        signerInfo.GetSignerCertificateInfoFromSignature(sign,
                                                            out signerName, out signerSN, out validFrom, out validUntil);
                                                    }
                                                }

                                                item.SignerName = signerName;
                                                item.SignerSerialNumber = signerSN;
                                                item.CertficateValidFrom = validFrom;
                                                item.CertficateValidTo = validUntil;
                                            }
                                            item.FullName = fullName;
                                            // Status is the coordination result's display name,
                                            // resolved through the session.
                                            item.Status = _Session.ObjectDataManager.GetObjectDisplayName(coordResultOid);

                                            // The same merge-by-name step as for the author, so an
                                            // approver who shares a name with the author appears
                                            // in the rows after the author.
                                            if (dictionary.TryGetValue(fullName, out var items))
                                            {
                                                var list = new List<ApprovalListItem>();
                                                for (int k = 0; k < items.Length; ++k)
                                                {
                                                    list.Add(items[k]);
                                                }
                                                list.Add(item);
                                                dictionary[fullName] = list.ToArray();
                                            }
                                            else
                                            {
                                                dictionary[fullName] = new ApprovalListItem[] { item };
                                            }
                                        }
                                    }
                                }
                                // The approval sheet is built as a separate MigraDoc document and
                                // turned into PDF pages later, so it never touches the copied
                                // source pages.
                                MigraDocCore.DocumentObjectModel.Document doc = new MigraDocCore.DocumentObjectModel.Document();

                                Section section = doc.AddSection();
                                // 1.5 cm margins on all sides; the four columns below add up to 18
                                // cm.
                                Unit marginSize = new Unit(1.5, UnitType.Centimeter);
                                section.PageSetup.LeftMargin = marginSize;
                                section.PageSetup.RightMargin = marginSize;
                                section.PageSetup.TopMargin = marginSize;
                                section.PageSetup.BottomMargin = marginSize;

                                // Добавляем заголовок
                                string caption = Resource.ListOfApprovalText;
                                // Title paragraph: centred, 14 pt bold, followed by an empty
                                // paragraph as spacing before the table.
                                Paragraph capText = section.AddParagraph();
                                capText.Format.Alignment = ParagraphAlignment.Center;
                                capText.Format.Font.Size = new Unit(14, UnitType.Point);
                                capText.Format.Font.Bold = true;
                                capText.AddFormattedText(caption);
                                section.AddParagraph();

                                // Добавляем таблицу
                                var table = PdfMigraHelpers.AddTable(section);
                                table.Borders.Visible = true;

                                //Настраиваем столбцы
                                table.AddColumn(new Unit(3.6, UnitType.Centimeter));
                                // Columns by index: 0 position, 1 signature image and certificate
                                // text, 2 full name, 3 status; the AddCellText calls below use
                                // these indexes.
                                table.AddColumn(new Unit(6.8, UnitType.Centimeter));
                                table.AddColumn(new Unit(5.4, UnitType.Centimeter));
                                table.AddColumn(new Unit(2.2, UnitType.Centimeter));

                                // The header row is added first, so it is the table's first row
                                // above all data rows.
                                Row headerRow = table.AddRow();
                                PdfMigraHelpers.AddCellText(headerRow, Resource.PositionCaption, 0);
                                PdfMigraHelpers.AddCellText(headerRow, Resource.DecodingDGCaption, 1);
                                PdfMigraHelpers.AddCellText(headerRow, Resource.FullNameCaption, 2);
                                PdfMigraHelpers.AddCellText(headerRow, Resource.StatusCaption, 3);

                                // Iteration follows the dictionary's key order, so rows appear
                                // sorted by full name.
                                foreach (var pair in dictionary)
                                {
                                    if(pair.Value != null && pair.Value.Length > 0)
                                    {
                                        // One image creator serves all rows that share a name.
                                        var qrImageCreator = new QRImageCreator();
                                        for (int i = 0; i < pair.Value.Length; ++i)
                                        {
                                            // Every stored item gets a row, even if its image
                                            // cannot be created; then column 1 stays empty.
                                            var row = table.AddRow();
                                            PdfMigraHelpers.AddCellText(row, pair.Value[i].Position, 0);
                                            // The image holds the signer name, serial number and
                                            // certificate validity; its size comes from settings,
                                            // and the two zero arguments are passed as given.
                                            var dataImg = qrImageCreator.CreateImageWithDigitalSignatureInformation(
                                                settings.ImageSize, 0, 0,
                                                pair.Value[i].SignerName,
                                                pair.Value[i].SignerSerialNumber,
                                                pair.Value[i].CertficateValidFrom,
                                                pair.Value[i].CertficateValidTo);
                                            // Column 1 gets content only if an image was produced.
                                            if(dataImg != null)
                                            {
                                                // A GUID without dashes makes each image file name
                                                // unique within the temp folder, so rows never
                                                // overwrite each other's images.
                                                var fileName = "signqr." + Guid.NewGuid().ToString().Replace("-", String.Empty) + ".jpg";
                                                string imgPath = Path.Combine(tempDir, fileName);
                                                System.IO.File.WriteAllBytes(imgPath, dataImg.Image);
                                                var cell = row.Cells[1];
                                                // The image is loaded from the file path, which is
                                                // why the file must still exist when the renderer
                                                // runs below.
                                                var image = cell.AddImage(MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.FromFile(imgPath));
                                                // 50 × 50 with the aspect ratio locked; Through
                                                // wrapping lets the paragraphs below sit beside the
                                                // image instead of under it.
                                                image.Width = 50;
                                                image.Height = 50;
                                                image.LockAspectRatio = true;
                                                image.RelativeHorizontal = RelativeHorizontal.Margin;
                                                image.WrapFormat.Style = WrapStyle.Through;

                                                StringBuilder sb = new StringBuilder();
                                                // The organisation name becomes the first line only
                                                // when it is given.
                                                if(!string.IsNullOrEmpty(orgName))
                                                {
                                                    sb.Append(orgName);
                                                    sb.Append(Environment.NewLine);
                                                }
                                                sb.AppendFormat(Resource.SignerText, pair.Value[i].SignerName);
                                                sb.Append(Environment.NewLine);
                                                sb.Append(Environment.NewLine);
                                                sb.AppendFormat(Resource.CertificateText, string.Empty);

                                                var par = cell.AddParagraph();
                                                par.AddText(sb.ToString());
                                                par.Format.Font.Size = new Unit(8, UnitType.Point);
                                                // The left indent of 54 keeps this text clear of the
                                                // 50-wide image on the left of the cell.
                                                par.Format.LeftIndent = 54;
                                                cell.AddParagraph();

                                                // A second paragraph, after an empty spacer, holds
                                                // the serial number and validity dates with almost
                                                // no indent.
                                                par = cell.AddParagraph();
                                                sb.Clear();
                                                sb.AppendFormat(pair.Value[i].SignerSerialNumber);
                                                sb.Append(Environment.NewLine);
                                                sb.AppendFormat(Resource.ValidDatesRange, pair.Value[i].CertficateValidFrom, pair.Value[i].CertficateValidTo);
                                                par.AddText(sb.ToString());
                                                par.Format.Font.Size = new Unit(8, UnitType.Point);
                                                // The builder was cleared above, so this paragraph
                                                // holds only the serial and date lines, not the
                                                // signer text again.
                                                par.Format.LeftIndent = 1;
                                            }
                                            // Name and status are added whether or not the image
                                            // was created.
                                            PdfMigraHelpers.AddCellText(row, pair.Value[i].FullName, 2);
                                            PdfMigraHelpers.AddCellText(row, pair.Value[i].Status, 3);
                                        }
                                    }
                                }

                                // The renderer builds a PdfSharp document from the MigraDoc model;
                                // RenderDocument must run before PdfDocument is read and saved.
                                PdfDocumentRenderer pdfRenderer = new PdfDocumentRenderer(true);
                                pdfRenderer.Document = doc;

                                // The rendered sheet goes to a uniquely named file in the temp
                                // folder, because its pages are copied by reopening that file in
                                // Import mode.
                                string filePath = Path.Combine(tempDir,
                                    Guid.NewGuid().ToString() + ".pdf");
                                pdfRenderer.RenderDocument();
                                pdfRenderer.PdfDocument.Save(filePath);

                                // Reopening in Import mode allows the rendered pages to be added
                                // to the output document like the source pages.
                                var tmpPagesPdf = PdfReader.Open(filePath, PdfDocumentOpenMode.Import).Pages;
                                if(tmpPagesPdf.Count > 0)
                                {
                                    for (int index = 0; index < tmpPagesPdf.Count; ++index)
                                    {
                                        var destPagePDF = destPagesPDF.Pages.Add(tmpPagesPdf[index]);
                                        // Approval pages are stamped only with the each-page
                                        // option; the first-page-only mode leaves them unmarked.
                                        if (qrCodeFooterOnEachPage)
                                        {
                                            using (XGraphics destGraphics = XGraphics.FromPdfPage(destPagePDF))
                                            {
                                                XSize pageSize = destGraphics.PageSize;

                                                if (qrImg != null)
                                                {
                                                    double qrY = pageSize.Height - qrImg.PointHeight * coef;
                                                    // On approval pages the signature mark starts 62 pt
                                                    // from the left, 30 pt further in than on source
                                                    // pages; the vertical position and the registration
                                                    // mark use the same rules as above.
                                                    int _xcoef = 32 + 30;
                                                    double qrX = _xcoef;
                                                    destGraphics.DrawImage(qrImg, qrX, qrY,
                                                        qrImg.PointWidth * coef, qrImg.PointHeight * coef);
                                                }

                                                if (regQrImg != null)
                                                {
                                                    double regQrY = pageSize.Height - regQrImg.PointHeight * coef;
                                                    double regQrX = pageSize.Width - regQrImg.PointWidth * coef;
                                                    if (dontDisplayTextOnCode) regQrX -= 32;
                                                    destGraphics.DrawImage(regQrImg, regQrX, regQrY,
                                                        regQrImg.PointWidth * coef, regQrImg.PointHeight * coef);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Each stream is disposed together with its image, because the image is created
                // from that stream; a stream is only created when its bytes were not null.
                if (qrImg != null)
                {
                    qrMemory.Dispose();
                    qrImg.Dispose();
                }

                if (regQrImg != null)
                {
                    regQrMemory.Dispose();
                    regQrImg.Dispose();
                }

                // Failure to delete the temp folder is ignored, so an IO or access error during
                // cleanup does not hide the result or an earlier exception.
                try
                {
                    if (Directory.Exists(tempDir))
                    {
                        Directory.Delete(tempDir, true);
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }

            // The output is written only if everything above completed; an exception leaves the
            // destination file unwritten.
            destPagesPDF.Save(destFileNamePDF);
        }
    }
}
