/*
 * Loads a message body and returns it as UTF-8 HTML bytes, or null when no body text is found.
 * LoadBody reads the code page, the HTML, RTF and plain bodies and the attachment list in one
 * call. It then tries HTML, RTF and plain text in that order, opening a read stream for a body
 * whose inline value came back with PropertyErrorCode. RTF and plain text are first converted to
 * HTML, and every path ends in _LoadHtml, which replaces "cid:" references to attachments with
 * base64 data URIs. The methods share state through fields: LoadBody sets _AttachmentsOIDs before
 * _LoadHtml reads it, and _LoadHtml writes _BodyString, which LoadBody returns.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
using JalmeZo.WebApi.Interfaces.Mails;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalmeZo.WebApi.Data.Mails
{
    /// <summary>
    /// Per-message state is kept in fields, so _AttachmentsOIDs and _BodyString keep their values
    /// from an earlier LoadBody on the same instance unless a later call overwrites them.
    /// </summary>
    public class MailBodyLoader
    {
        /// <summary>
        /// When a property comes back with this error code, the code opens a binary stream for it
        /// instead of reading the value inline.
        /// </summary>
        private const int PropertyErrorCode = -2147220731;

        private OID[] _AttachmentsOIDs;
        private ISession _Session = null;
        private IObjectDataManager _ObjectDataManager = null;
        private OID _OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        private string _BodyString = String.Empty;

        public MailBodyLoader(ISession session)
        {
            this._Session = session;
            // The object data manager is taken from the session once and used for every property
            // and stream call.
            this._ObjectDataManager = session.ObjectDataManager;
        }

        public byte[] LoadBody(OID OID)
        {
            // Starts at Html and is lowered one step at a time: Html, then Rtf, then PlainText,
            // then None.
            BodyType bodyType = BodyType.Html;

            this._OID = OID;
            System.IO.Stream bodyStream = null;
            System.Text.Encoding encoding = null;
            // The order of these five tags fixes the indexes 0 to 4 used below.
            ObjectProperty[] properties = this._ObjectDataManager.GetProperties(OID, new TPropertyTag[]
            {
                Message.PR_INTERNET_CPID, Message.PR_HTML, Message.PR_RTF_COMPRESSED, Message.PR_BODY, Message.PR_MESSAGE_ATTACHMENTS
            });

            // With no code page the encoding stays null, and the readers then choose their own.
            if (properties[0].PropertyTag.IsEquals(Message.PR_INTERNET_CPID))
            {
                encoding = System.Text.Encoding.GetEncoding(properties[0].Value.GetlVal());
            }
            if (properties[1].PropertyTag.IsEquals(Message.PR_HTML))
            {
                bodyStream = new MemoryStream(properties[1].Value.GetbinVal());
            }
            else if (properties[1].Value.Discriminator == ptError.ConstVal && properties[1].Value.GetlErr() == PropertyErrorCode)
            {
                try
                {
                    bodyStream = this._ObjectDataManager.UpdateBinaryStream(OID, Message.PR_HTML, BinaryStreamAccessMode.Read).WrapStream();
                }
                catch
                {
                    bodyType = BodyType.Rtf;
                }
            }
            else
            {
                bodyType = BodyType.Rtf;
            }

            // Each later stage runs only when the earlier one lowered bodyType. For example, an
            // HTML property with any other error gives Rtf, and if the compressed RTF is then
            // present the plain-text stage is skipped.
            if (bodyType == BodyType.Rtf)
            {
                if (properties[2].PropertyTag.IsEquals(Message.PR_RTF_COMPRESSED))
                {
                    bodyStream = new MemoryStream(properties[2].Value.GetbinVal());
                }
                else if (properties[2].Value.Discriminator == ptError.ConstVal && properties[2].Value.GetlErr() == PropertyErrorCode)
                {
                    try
                    {
                        bodyStream = this._ObjectDataManager.UpdateBinaryStream(OID, Message.PR_RTF_COMPRESSED, BinaryStreamAccessMode.Read).WrapStream();
                    }
                    catch
                    {
                        bodyType = BodyType.PlainText;
                    }
                }
                else
                {
                    bodyType = BodyType.PlainText;
                }
            }
            if (bodyType == BodyType.PlainText)
            {
                if (properties[3].PropertyTag.IsEquals(Message.PR_BODY))
                {
                    bodyStream = new MemoryStream(properties[3].Value.GetbinVal());
                }
                else if (properties[3].Value.Discriminator == ptError.ConstVal && properties[3].Value.GetlErr() == PropertyErrorCode)
                {
                    try
                    {
                        bodyStream = this._ObjectDataManager.UpdateBinaryStream(OID, Message.PR_BODY, BinaryStreamAccessMode.Read).WrapStream();
                    }
                    catch
                    {
                        bodyType = BodyType.None;
                    }
                }
                else
                {
                    bodyType = BodyType.None;
                }
            }

            // The attachment list must be stored before the switch, because _LoadHtml reads it
            // while inlining images.
            if (properties[4].PropertyTag.IsEquals(Message.PR_MESSAGE_ATTACHMENTS))
            {
                this._AttachmentsOIDs = properties[4].Value.GetMVoidVal();
            }

            // BodyType.None matches no case, so the body string keeps its earlier value.
            switch (bodyType)
            {
                case BodyType.PlainText:
                    this._LoadPlainText(bodyStream, encoding);
                    break;
                case BodyType.Html:
                    this._LoadHtml(bodyStream, encoding);
                    break;
                case BodyType.Rtf:
                    this._LoadRtf(bodyStream, encoding);
                    break;
            }

            // A blank body gives null rather than an empty array.
            if (string.IsNullOrWhiteSpace(this._BodyString))
                return null;

            return System.Text.Encoding.UTF8.GetBytes(this._BodyString);
        }

        /// <summary>
        /// Converts the RTF to HTML in a memory stream with UTF-8 output and hands that stream to
        /// _LoadHtml with the same encoding. The input stream is disposed in the finally block,
        /// even when the conversion throws.
        /// </summary>
        private void _LoadRtf(System.IO.Stream bodyStream, System.Text.Encoding encoding)
        {
            try
            {
                Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion.RtfToHtml converter = new RtfToHtml();
                converter.OutputEncoding = System.Text.Encoding.UTF8;

                using (MemoryStream outputStream = new MemoryStream())
                {
                    converter.Convert(bodyStream, outputStream);
                    // Rewinds the written stream so _LoadHtml reads it from the start.
                    outputStream.Position = 0;
                    this._LoadHtml(outputStream, System.Text.Encoding.UTF8);
                }
            }
            finally
            {
                if (bodyStream != null)
                {
                    bodyStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Wraps the plain text as UTF-8 HTML and passes it on to _LoadHtml, the same way as
        /// _LoadRtf.
        /// </summary>
        private void _LoadPlainText(System.IO.Stream bodyStream, System.Text.Encoding encoding)
        {
            try
            {
                Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion.TextToHtml converter = new Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion.TextToHtml();
                // The message code page decodes the text when it is known; otherwise
                // Encoding.Default is used.
                converter.InputEncoding = encoding ?? Encoding.Default;
                converter.OutputEncoding = System.Text.Encoding.UTF8;

                using (MemoryStream outputStream = new MemoryStream())
                {
                    converter.Convert(bodyStream, outputStream);
                    outputStream.Position = 0;
                    this._LoadHtml(outputStream, System.Text.Encoding.UTF8);
                }
            }
            finally
            {
                if (bodyStream != null)
                {
                    bodyStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads the whole HTML into a string, inlines attachment images and stores the result in
        /// _BodyString. With no encoding, StreamReader detects the encoding from a byte order mark.
        /// </summary>
        private void _LoadHtml(System.IO.Stream bodyStream, System.Text.Encoding encoding)
        {
            Dictionary<string, string> htmlAttachmentContentIDs =
                new Dictionary<string, string>();

            System.Text.StringBuilder bodyStringBuilder;
            StreamReader sr = null;
            try
            {
                if (encoding != null)
                {
                    sr = new StreamReader(bodyStream, encoding);
                }
                else
                {
                    sr = new StreamReader(bodyStream, true);
                }

                bodyStringBuilder = new System.Text.StringBuilder(sr.ReadToEnd());

                // Builds a map from content ID to data URI from this message's attachments.
                MatchAttachmentIDsToImages(htmlAttachmentContentIDs);

                foreach (KeyValuePair<string, string> contentIdAndFilepath in htmlAttachmentContentIDs)
                {
                    // Replaces every "cid:" reference to an ID with its data URI; for example, ID
                    // "img1" with MIME type "image/png" and data "AAA" turns "cid:img1" into
                    // "data:image/png;base64,AAA".
                    bodyStringBuilder = bodyStringBuilder.Replace("cid:" + contentIdAndFilepath.Key, contentIdAndFilepath.Value);
                }
                this._BodyString = bodyStringBuilder.ToString();
            }
            finally
            {
                sr.Dispose();
                if (bodyStream != null)
                {
                    bodyStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Fills the map from the attachments in _AttachmentsOIDs; properties[i] belongs to
        /// _AttachmentsOIDs[i]. An attachment is skipped when it lacks a content ID, data or a MIME
        /// tag, or when its ID is already in the map, so the first attachment with a given ID wins.
        /// Any exception for one attachment is ignored, and the rest are still handled.
        /// </summary>
        private void MatchAttachmentIDsToImages(
            Dictionary<string, string> htmlAttachmentContentIDs)
        {
            if (this._AttachmentsOIDs == null || this._AttachmentsOIDs.Length == 0)
                return;
            // The order of these tags fixes the inner indexes: 0 is the content ID, 1 the data and
            // 2 the MIME tag.
            var properties = this._Session.ObjectDataManager.GetProperties(this._AttachmentsOIDs, new TPropertyTag[]{
                                                                                                                    Attachment.PR_ATTACH_CONTENT_ID, Attachment.PR_ATTACH_DATA_BIN, Attachment.PR_ATTACH_MIME_TAG});

            for (int i = 0; i < properties.Length; i++)
            {
                try
                {
                    string cId = String.Empty;
                    string data = String.Empty;
                    string mimeType = String.Empty;
                    if (properties[i][0].PropertyTag.IsEquals(Attachment.PR_ATTACH_CONTENT_ID))
                    {
                        cId = properties[i][0].Value.GetstrVal();
                    }
                    else
                    {
                        continue;
                    }
                    if (properties[i][1].PropertyTag.IsEquals(Attachment.PR_ATTACH_DATA_BIN))
                    {
                        data = System.Convert.ToBase64String(properties[i][1].Value.GetbinVal());
                    }
                    else if (properties[i][1].Value.Discriminator == ptError.ConstVal && properties[i][1].Value.GetlErr() == PropertyErrorCode)
                    {
                        // Data that failed with PropertyErrorCode is read through a stream and
                        // copied into memory before it is encoded as base64.
                        Stream strData = this._ObjectDataManager.UpdateBinaryStream(
                                                                this._AttachmentsOIDs[i],
                                                                Attachment.PR_ATTACH_DATA_BIN,
                                                                BinaryStreamAccessMode.Read).WrapStream();
                        using (MemoryStream ms = new MemoryStream())
                        {
                            strData.CopyTo(ms);
                            data = System.Convert.ToBase64String(ms.ToArray());
                        }
                    }
                    if(string.IsNullOrWhiteSpace(data))
                    {
                        continue;
                    }
                    if (properties[i][2].PropertyTag.IsEquals(Attachment.PR_ATTACH_MIME_TAG))
                    {
                        mimeType = properties[i][2].Value.GetstrVal();
                    }
                    else
                    {
                        continue;
                    }

                    // Duplicate content IDs are skipped rather than passed to Add, which would
                    // throw on an existing key.
                    if (htmlAttachmentContentIDs.ContainsKey(cId))
                    {
                        continue;
                    }
                    htmlAttachmentContentIDs.Add(cId, String.Format("data:{0};base64,{1}", mimeType, data));
                }
                catch
                {
                }
            }
        }
    }
}
