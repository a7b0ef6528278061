/*
 * Builds a Word approval sheet from a document's route. It reads the route points under the
 * execution property and finds a digital signature for the author and for each point's executor.
 * It reads the signer certificate details from that signature and writes a table with QR images
 * through Word Interop. AddApprovalSheet is the only entry point: _FindSignature and _AddItem feed
 * the sorted row map that it then renders. The Word application must be showing the document,
 * because the method switches its active pane back to the main body.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Barcode = ZXing;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Microsoft.Office.Interop.Word;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordFooter;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.Approval
{ 
    internal class ApprovalSheet
    {
		/// <summary>
		/// Tag of the document property whose children are the route points; its presence on the
		/// document is also the first condition for building the sheet.
		/// </summary>
		public static TPropertyTag _ExecutionTag = PropertyTag.FromUInt32(2154045184u);

		/// <summary>
		/// Route points of this category or of the approval category below count as approval steps;
		/// the point query joins the two with OR.
		/// </summary>
		public static OID _SignatureCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000410C5F39BCF8C4D44B403E1029D7646E4");
		public static OID _ApprovalCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000467DC336C6EBA4C2CA117D1DDDE55EE61");

        private IObjectDataManager _Obj;
        private ISession _Session;
        /// <summary>
        /// File whose signatures are searched last, after the point and the document;
        /// _FindSignature skips an empty or unspecified value.
        /// </summary>
        private OID _FileID;

        /// <summary>
        /// Only ImageSize is read here, for the size of each QR image.
        /// </summary>
        private IDataImageGenerationSettings _Settings;

		/// <summary>
		/// session and settings are required; fileID is not checked, so without a file only points
		/// and the document are searched.
		/// </summary>
		public ApprovalSheet(ISession session, OID fileID, IDataImageGenerationSettings settings)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _Obj = session.ObjectDataManager;

            _FileID = fileID;
            _Settings = settings ?? throw new ArgumentNullException("settings");
        }

        /// <summary>
        /// Appends the approval sheet on a new page at the end of the Word document: a caption and a
        /// table with a row per approver (position, signature code with the certificate, full name,
        /// status). As on the PDF sheet, it is built only when the document has the execution
        /// property and route points of the signature or approval category; the author gets a row
        /// when he signed the document or the file, each point's executor when he signed the point,
        /// the document or the file. Rows are grouped by full name in name order. The code images
        /// are written into directory.
        /// </summary>
        public void AddApprovalSheet(IObjectHolder document, ApplicationClass application, Microsoft.Office.Interop.Word.Document wordDocument,
            string content, string directory)
        {
            // Without the execution property nothing is added to the Word document.
            var execution = document[_ExecutionTag];
            if (execution == null || !execution.Exists)
            {
                return;
            }

            TableRestrictionHelper restr = new TableRestrictionHelper(DS.resOR.ConstVal, new IRestrictionHelper[] {
                new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, _SignatureCategoryOID, DS.relopEQ.ConstVal),
                new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, _ApprovalCategoryOID, DS.relopEQ.ConstVal)
            });
            // Only points of the two categories come back; an empty result also ends the method
            // before the Word document is touched.
            OID[] points = _Obj.GetChildren(new OID[] { document.Id }, new TPropertyTag[] { _ExecutionTag }, restr);
            if (points == null || points.Length == 0)
            {
                return;
            }

            // Keyed by full name, so rows come out in the string comparer's order. People with the
            // same name share a list in the order they were added: the author first, then the
            // points in the order the server returned them.
            var rows = new SortedDictionary<string, List<ApprovalListItem>>();
            var owner = document[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID];
            if (owner != null && owner.Exists)
            {
                // The author is looked up in the document and then in the file, never in a point;
                // a row is added only when a signature is found.
                OID sign = _FindSignature(owner.OID, document.Id, _FileID);
                if (!sign.IsEmptyOrUnspecified())
                {
                    _AddItem(rows, owner.OID, sign, Resource.DeveloperText);
                }
            }
            foreach (OID point in points)
            {
                // The executor and the coordination result must both be present at indexes 0 and
                // 1, as requested; a point missing either one is skipped.
                var props = _Obj.GetProperties(point, RoutePoint.Attributes.Executor.Tag, RoutePoint.Attributes.CoordinationResult.Tag);
                if (props == null || !RoutePoint.Attributes.Executor.Tag.IsEquals(props[0].PropertyTag)
                    || !RoutePoint.Attributes.CoordinationResult.Tag.IsEquals(props[1].PropertyTag))
                {
                    continue;
                }
                OID executor = props[0].Value.GetoidVal();
                // Search order is point, then document, then file, so a signature on the point
                // wins over one on the document; an executor who signed only the file still gets a
                // row.
                OID sign = _FindSignature(executor, point, document.Id, _FileID);
                if (!sign.IsEmptyOrUnspecified())
                {
                    // The status column shows the display name of the coordination result object.
                    _AddItem(rows, executor, sign, _Obj.GetObjectDisplayName(props[1].Value.GetoidVal()));
                }
            }
            // Total row count across all name groups, needed up front because the Word table is
            // created at its final size; with no signers found it is 0 and the table keeps only
            // its header row.
            int count = 0;
            foreach (var list in rows.Values)
            {
                count += list.Count;
            }

            // The footer was edited through the footer view: back to the document body, to its end.
            application.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekMainDocument;
            // Missing.Value stands for the omitted optional arguments of the Word COM calls, which
            // take them by ref.
            object missing = Missing.Value;
            object toEnd = WdCollapseDirection.wdCollapseEnd;
            object pageBreak = WdBreakType.wdPageBreak;
            // Collapsing the whole content to its end gives an empty range at the last position,
            // so the page break is appended instead of replacing text.
            Range range = wordDocument.Content;
            range.Collapse(ref toEnd);
            range.InsertBreak(ref pageBreak);
            // The content range is taken again after each insertion because the earlier range no
            // longer ends at the document end.
            range = wordDocument.Content;
            range.Collapse(ref toEnd);
            // When extra content is given it goes on a new line under the caption; bold, 14 pt and
            // centering apply to both lines.
            range.Text = string.IsNullOrEmpty(content) ? Resource.ListOfApprovalText : Resource.ListOfApprovalText + Environment.NewLine + content;
            range.Font.Bold = 1;
            range.Font.Size = 14f;
            range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            // The new paragraph gives the table its own starting position after the caption.
            range.InsertParagraphAfter();
            range = wordDocument.Content;
            range.Collapse(ref toEnd);

            // One header row plus one row per item, with four columns: position, signature code,
            // full name and status.
            Table table = wordDocument.Tables.Add(range, count + 1, 4, ref missing, ref missing);
            table.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;
            table.Borders.InsideLineStyle = WdLineStyle.wdLineStyleSingle;
            table.Range.Font.Bold = 0;
            table.Range.Font.Size = 10f;
            MSWordHelpers.SetTablePadding(table);
            // Column widths of the PDF sheet: 3.6, 6.8, 5.4 and 2.2 cm.
            float[] widths = { 3.6f, 6.8f, 5.4f, 2.2f };
            for (int i = 0; i < widths.Length; i++)
            {
                table.Columns[i + 1].PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints;
                // Centimetres to points: 72 points per inch over 2.54 cm per inch, so 3.6 cm
                // becomes about 102 pt and 6.8 cm about 193 pt.
                table.Columns[i + 1].PreferredWidth = widths[i] * 72f / 2.54f;
            }
            table.Cell(1, 1).Range.Text = Resource.PositionCaption;
            table.Cell(1, 2).Range.Text = Resource.DecodingDGCaption;
            table.Cell(1, 3).Range.Text = Resource.FullNameCaption;
            table.Cell(1, 4).Range.Text = Resource.StatusCaption;

            var qrImageCreator = new QRImageCreator();
            // Data rows start at 2 because row 1 is the header; the nested loops walk the name
            // groups in sorted order.
            int row = 2;
            foreach (var list in rows.Values)
            {
                foreach (var item in list)
                {
                    table.Cell(row, 1).Range.Text = item.Position;
                    // Page width and height are passed as 0; a null result leaves the signature
                    // cell empty.
                    var dataImg = qrImageCreator.CreateImageWithDigitalSignatureInformation(_Settings.ImageSize, 0, 0,
                        item.SignerName, item.SignerSerialNumber, item.CertficateValidFrom, item.CertficateValidTo);
                    if (dataImg != null)
                    {
                        // Each image gets a GUID name inside directory, so items never overwrite
                        // each other's files; the files stay there for the caller.
                        string qrPath = Path.Combine(directory, Guid.NewGuid().ToString() + ".jpg");
                        File.WriteAllBytes(qrPath, dataImg.Image);
                        MSWordHelpers.CreateDigitalSignatureValueInTableCell(table.Cell(row, 2), null, item.SignerName, item.SignerSerialNumber,
                            item.CertficateValidFrom, item.CertficateValidTo, qrPath, false, 50f, 50f);
                    }
                    table.Cell(row, 3).Range.Text = item.FullName;
                    table.Cell(row, 4).Range.Text = item.Status;
                    row++;
                }
            }
        }

        /// <summary>
        /// The first signature by author among the digital signatures of the holders, looked up in
        /// turn; empty holders are skipped. Unspecified if none.
        /// </summary>
        private OID _FindSignature(OID author, params OID[] holders)
        {
            // Equality on the signature author, applied to the signature table of each holder in
            // turn.
            TableRestrictionHelper byAuthor = new TableRestrictionHelper(DS.resProperty.ConstVal, new IRestrictionHelper[] {
                new PropertyRestrictionHelper(SignatureSchema.DigitalSignature.Attributes.SignatureAuthor.Tag, author, DS.relopEQ.ConstVal)
            });
            // Holders are tried in the order given and the first one with a match wins, so the
            // caller's argument order sets the priority.
            foreach (OID holder in holders)
            {
                if (holder.IsEmptyOrUnspecified())
                {
                    continue;
                }
                // No sort order is given, so when one author has several signatures on a holder,
                // signs[0] is whichever one the server lists first.
                OID[] signs = _Obj.GetChildren(new OID[] { holder },
                    new TPropertyTag[] { SignatureSchema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, byAuthor);
                if (signs != null && signs.Length > 0)
                {
                    return signs[0];
                }
            }
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }

        /// <summary>
        /// Adds the row of a person: position and name from the employee, signer and certificate
        /// from the signature, under the person's full name.
        /// </summary>
        private void _AddItem(SortedDictionary<string, List<ApprovalListItem>> rows, OID person, OID sign, string status)
        {
            // Position and full name start empty, so a person without these properties still
            // yields a row and a non-null dictionary key, which SortedDictionary requires.
            var item = new ApprovalListItem { Position = string.Empty, FullName = string.Empty, Status = status };
            // Index 0 is the position, an object whose display name is shown; index 1 is the
            // person's display name, used as the full name.
            var props = _Obj.GetProperties(person, Employee.Attributes.Position.Tag, PropertyTags.DisplayName);
            if (props != null)
            {
                if (Employee.Attributes.Position.Tag.IsEquals(props[0].PropertyTag))
                {
                    item.Position = _Obj.GetObjectDisplayName(props[0].Value.GetoidVal());
                }
                if (PropertyTags.DisplayName.IsEquals(props[1].PropertyTag))
                {
                    item.FullName = props[1].Value.GetstrVal();
                }
            }
            // Without a signature value the signer name and serial number stay null and the dates
            // stay DateTime.MinValue.
            var signProps = _Obj.GetProperties(sign, SignatureSchema.DigitalSignature.Attributes.Signature.Tag);
            if (signProps != null && SignatureSchema.DigitalSignature.Attributes.Signature.Tag.IsEquals(signProps[0].PropertyTag))
            {
                string signerName = string.Empty;
                string signerSN = string.Empty;
                // These defaults are kept when the verifier does not expose certificate info.
                DateTime validFrom = DateTime.MinValue;
                DateTime validUntil = DateTime.MinValue;
                // The verifier is created without a signature and used only to read the
                // certificate data out of the signature bytes; it is disposed right after.
                using (var verifier = new DigitalSignatureContext(_Session).Provider.CreateProviderContext().CreateDigitalSignatureVerifierContext(null))
                {
                    var signerInfo = verifier as ISignerCertificateInfo;
                    if (signerInfo != null)
                    {
                        signerInfo.GetSignerCertificateInfoFromSignature(signProps[0].Value.GetbinVal(), out signerName, out signerSN, out validFrom, out validUntil);
                    }
                }
                item.SignerName = signerName;
                item.SignerSerialNumber = signerSN;
                item.CertficateValidFrom = validFrom;
                item.CertficateValidTo = validUntil;
            }
            // Items with the same full name go into one list; an empty name forms its own group,
            // which sorts first.
            if (!rows.TryGetValue(item.FullName, out var list))
            {
                rows[item.FullName] = list = new List<ApprovalListItem>();
            }
            list.Add(item);
        }
    }
}
