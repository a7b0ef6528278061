/*
 * Static helpers for the Word footer table. One sets tight padding and plain left-aligned text for
 * the table, and the other fills a cell with signature details and a floating QR picture.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.WordFooter
{
    using System;
    using System.Reflection;
    using System.Text;
    using Microsoft.Office.Interop.Word;

    public class MSWordHelpers
    {
        /// <summary>
        /// A null table is ignored. Top and bottom padding become 1 point and side padding 0, so
        /// the QR code and text sit close to the cell edges.
        /// </summary>
        public static void SetTablePadding(Table footerTable)
        {
            if (footerTable == null)
            {
                return;
            }
            footerTable.BottomPadding = footerTable.TopPadding = 1f;
            footerTable.LeftPadding = 0f;
            footerTable.RightPadding = 0f;
            footerTable.Range.Font.ColorIndex = WdColorIndex.wdAuto;
            footerTable.Range.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
        }

        public static void CreateDigitalSignatureValueInTableCell(
            Cell cell,
            string orgName,
            string signerDisplayName,
            string signerCertificateSerialNumber,
            DateTime certValidFrom,
            DateTime certValidTo,
            string qrPath,
            bool notDisplayTextOnCode,
            float qrPictureHeight,
            float qrPictureWidth)
        {
            object iLinkToFile = true;
            object iSaveWithDocument = false;
            object iRange = Missing.Value;
            // When text is shown, assigning the built string replaces the cell's content with
            // lines for the organization (left out when empty), the signer, the certificate serial
            // number and the validity dates.
            if (!notDisplayTextOnCode)
            {
                StringBuilder builder = new StringBuilder();
                if (!string.IsNullOrEmpty(orgName))
                {
                    builder.Append(orgName);
                    builder.Append(Environment.NewLine);
                }

                builder.AppendFormat(JalmeZo.QRCodes.Plugin.Data.Resource.SignerText, (object)signerDisplayName);
                builder.Append(Environment.NewLine);
                builder.AppendFormat(JalmeZo.QRCodes.Plugin.Data.Resource.CertificateText, (object)signerCertificateSerialNumber);
                builder.Append(Environment.NewLine);
                builder.AppendFormat(JalmeZo.QRCodes.Plugin.Data.Resource.ValidDatesRange, certValidFrom, certValidTo);
                cell.Range.Text = builder.ToString();
            }
            // By parameter position, false is passed as LinkToFile and true as SaveWithDocument,
            // so the picture at qrPath is embedded in the document rather than linked.
            InlineShape inlineShape = cell.Range.InlineShapes.AddPicture(qrPath, ref iSaveWithDocument, ref iLinkToFile, ref iRange);
            inlineShape.Height = qrPictureHeight;
            inlineShape.Width = qrPictureWidth;
            // Converting to a floating shape with square wrap, placed at offset 0 from the column
            // and the paragraph, lets text wrap beside the QR code instead of treating it as an
            // inline image.
            Shape item = inlineShape.ConvertToShape();
            item.WrapFormat.Type = WdWrapType.wdWrapSquare;
            item.RelativeHorizontalPosition = WdRelativeHorizontalPosition.wdRelativeHorizontalPositionColumn;
            item.LeftRelative = 0f;
            item.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionParagraph;
            item.TopRelative = 0f;
        }
    }
}
