/*
 * Prepares a message's HTML body for display in web mail. It reads the body as a UTF-8 string,
 * keeps the text matched inside the body element and rewrites "cid:" references to
 * attachment-download URLs built from the attachment OIDs. Static helpers build those URLs and
 * convert HTML to plain text through HtmlToText.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Messaging.Plugin;
using System.IO;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;


namespace JalmeZo.Web.MailControls.Helpers
{
    public class WebMailHelper
    {
        private readonly IObjectHolder _ObjectHolder;

        public WebMailHelper(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
        }

        /// <summary>
        /// The body is trimmed to its body content first, and then the cid references in what
        /// remains are replaced.
        /// </summary>
        public string Content
        {
            get
            {
                string content = _RemoveTags(BaseMailMessageHelper.GetStringBody(_ObjectHolder, Encoding.UTF8));
                content = _FixAttachmentUrls(_ObjectHolder, content);
                return content;
            }
        }

        private string _FixAttachmentUrls(IObjectHolder objectHolder, string content)
        {
            Dictionary<string, OID> contentIDToOID = new Dictionary<string, OID>();
            _FillContentIDToOIDDicitionary(objectHolder, contentIDToOID);
            foreach(KeyValuePair<string, OID> kvp in contentIDToOID)
            {
                // For each content ID, every "cid:" occurrence is replaced. For example, cid:logo
                // on an attachment with content ID logo becomes
                // "/Attachment/GetAttachmentData?attachmentOID=" followed by that attachment's OID
                // text.
                content = content.Replace("cid:" + kvp.Key, GetUrlToAttachmentData(kvp.Value));
            }
            return content;
        }

        public static string GetUrlToAttachmentData(OID attachmentOID)
        {
            return "/Attachment/GetAttachmentData?attachmentOID=" + attachmentOID.ToStringRepresentation();
        }

        public static string GetUrlToAttachmentData(string attachmentOIDString)
        {
            return "/Attachment/GetAttachmentData?attachmentOID=" + attachmentOIDString;
        }

        /// <summary>
        /// Leaves the dictionary unchanged when the message has no attachments property.
        /// </summary>
        private void _FillContentIDToOIDDicitionary(IObjectHolder objectHolder, Dictionary<string, OID> contentIDToOID)
        {
            IObjectPropertyHolder objectPropertyHolderAttachments = objectHolder[Message.PR_MESSAGE_ATTACHMENTS];
            if(!objectPropertyHolderAttachments.Exists)
            {
                return;
            }
            using (IObjectContainer objectContainer = objectPropertyHolderAttachments.OpenChildrenObjectsContainer())
            {
                // Only the display name, content ID and data attributes are fetched for the
                // queried attachments.
                objectContainer.ReSetFetchedAttributes(PropertyTags.DisplayName, Attachment.PR_ATTACH_CONTENT_ID, Attachment.PR_ATTACH_DATA_BIN);
                foreach (IObjectHolder attachmentObjectHolder in objectContainer.QueryObjects(0, false))
                {
                    // Attachments without a content ID are skipped. A repeated content ID keeps
                    // the last attachment's OID, because the indexer overwrites.
                    if(attachmentObjectHolder[Attachment.PR_ATTACH_CONTENT_ID].Exists)
                    {
                        string contentMediaId = attachmentObjectHolder[Attachment.PR_ATTACH_CONTENT_ID].StringValue;
                        contentIDToOID[contentMediaId] = attachmentObjectHolder.Id;
                    }
                }
            }
        }

        private string _RemoveTags(string html)
        {
            html = _ApplyPatterToRegEx(html, "<body[^>]*>(.*)</body>");
            return html;
        }

        /// <summary>
        /// Singleline lets '.' cross line breaks. The greedy group takes everything from the first
        /// opening body tag to the last "&lt;/body&gt;", matched case-insensitively, and is
        /// returned as the content.
        /// </summary>
        private string _ApplyPatterToRegEx(string html, string pattern)
        {
            Match result = Regex.Match(html, pattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Multiline);
            if(result.Groups.Count == 2)
            {
                return result.Groups[1].Value;
            }
            return html;
        }

        public static string ConvertHtmlToPlainText(string html)
        {
            HtmlToText htmlToText = new HtmlToText();
            // The input is encoded as UTF-16 with InputEncoding set to match, and the converter's
            // output bytes are decoded as UTF-16 as well. Both streams are disposed after use.
            htmlToText.InputEncoding = Encoding.Unicode;
            byte[] buf = Encoding.Unicode.GetBytes(html);
            string result = "";
            using (MemoryStream inStream = new MemoryStream(buf))
            {
                using (MemoryStream outStream = new MemoryStream())
                {
                    htmlToText.Convert(inStream, outStream);
                    result = Encoding.Unicode.GetString(outStream.ToArray());
                }
            }

            return result;
        }
    }
}
