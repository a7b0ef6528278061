/*
 * Loads and saves the body of an outbound mail message shown in a partial form. On load, the
 * content goes to the form's "Content" property in view-only mode and to ViewBag.ContentHTML
 * otherwise. New messages get the user's default signature appended, rendered in the body type
 * from the user's mail settings. On save, the edited text is read back, inline image links become
 * cid: references, signature images are copied into hidden attachments of the message through temp
 * files, and the body is written. Two fields carry state across these steps: _FixSignatureImage
 * fills _SignatureAttachmentsDictionary for _SaveSignatureAttachments, and that method fills
 * _HtmlAttachmentContentIDs so AfterSave can delete the temp files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DS;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.MailControls.Models.Signature;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail;
using BodyType = Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail.BodyType;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;
using Dravodor.JalmeZo.Messaging.Plugin;
using System.Web.Mvc;
using System;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using Dravodor.JalmeZo.Messaging.Plugin.Reports;
using Dravodor.TemplateLibrary;
using OID = DS.OID;

namespace JalmeZo.Web.MailControls.Models
{
    /// <summary>
    /// Editor-side controller for the mail body partial. It keeps per-save state in the two
    /// dictionary fields declared below.
    /// </summary>
    internal class MailBodyEditorPartialContainerObjectController : AddressesPartialContainerObjectController
    {
        #region Constructor
        public MailBodyEditorPartialContainerObjectController(IFormInfo formInfo, ApplicationController ApplicationController,
            PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController,partialFormModel)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Read-only forms get the body as a partial property, while editable forms get it in
        /// ViewBag. For existing messages, IsPlainText is set from whether PR_HTML exists. The base
        /// BeforeLoad runs last, after these values are in place.
        /// </summary>
        public override void BeforeLoad()
        {
            IObjectHolder holder = _PartialFormModel.ObjectHolder;
            WebMailHelper helper = new WebMailHelper(holder);
            if (_PartialFormModel.EditMode == EditMode.ViewOnly)
            {
                _PartialFormModel.SetPartialPropertyValue(MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "Content", helper.Content);
            }
            else
            {
                bool isNew = holder.IsNew;
                var content = helper.Content;
                if (isNew)
                {
                    // Looks up children of the user's private root under the Signatures attribute,
                    // restricted to signatures whose Default attribute equals true. Only the first
                    // result is used.
                    OID[] oids = holder.Session.ObjectDataManager.GetChildren(new[]{holder.Session.UserPrivateRootOID}, new TPropertyTag[]{UserFoldersStorage.Attributes.Signatures.Tag},
                            new TableRestrictionHelper(resAND.ConstVal, new PropertyRestrictionHelper(
                                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Default.Tag,
                                    true, relopEQ.ConstVal)).GetTableRestriction(),
                        true,
                        true);
                    if (oids != null && oids.Length > 0)
                    {
                        // The default signature object is opened only for building the text and is
                        // disposed right after.
                        using (IObjectHolder objectHolder = holder.OpenObject(null, oids[0]))
                        {
                            MailUserSettingsHelper settingsHelper = new MailUserSettingsHelper(holder.Session);
                            settingsHelper.LoadSettings();
                            // The div id joins the fixed prefix "signatureDivId" with the
                            // message's OID string representation, so each message's signature
                            // block has its own id.
                            content += "<br/><br/><br/><div id=\"signatureDivId" + _PartialFormModel.ObjectHolder.Id.ToStringRepresentation() +
                                       $"\">{_AppendSignature(objectHolder, settingsHelper.MailSettings.BodyType)}</div>";

                        }
                    }
                }

                _ApplicationController.ViewBag.ContentHTML = content;

                // New messages leave IsPlainText untouched. For existing ones, a missing PR_HTML
                // yields IsPlainText = true.
                if (!isNew)
                {
                    bool containsHtml = _PartialFormModel.ObjectHolder[PR_HTML].Exists;
                    _PartialFormModel.SetPartialPropertyValue(MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "IsPlainText",
                        !containsHtml);
                }
            }
            base.BeforeLoad();
        }

        /// <summary>
        /// Returns an empty string for a null signature or for any body type other than PlainText
        /// or Html. PlainText puts three line breaks before the converted signature Body bytes, and
        /// Html delegates to _GetHtml.
        /// </summary>
        private string _AppendSignature(IObjectHolder signature, BodyType bodyType)
        {
            if (signature == null)
                return string.Empty;
            switch (bodyType)
            {
                case BodyType.PlainText:
                    {
                        return Environment.NewLine + Environment.NewLine + Environment.NewLine + 
                            _GetPlainTextFromHtml(signature[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Body.Tag].BinaryValue);
                    }
                case BodyType.Html:
                    {
                        return _GetHtml(signature);
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// Decodes the signature source with the code page in PR_INTERNET_CPID, or UTF-8 when it is
        /// absent. Each "cid:&lt;content id&gt;" of its attachments is then pointed at the server
        /// attachment-data URL. Example: an attachment with OID X and content id "logo" turns
        /// "cid:logo" into "/Attachment/GetAttachmentData?attachmentOID=X".
        /// </summary>
        private string _GetHtml(IObjectHolder signature)
        {
            Encoding htmlEncoding = Encoding.UTF8;
            var encodingString = signature[PR_INTERNET_CPID];
            if (encodingString != null && encodingString.Exists)
            {
                htmlEncoding = Encoding.GetEncoding(encodingString.IntValue);
            }
            string htmlBody = BaseMailMessageHelper.GetSourceBody(signature, htmlEncoding);
            var attachments = signature[PR_MESSAGE_ATTACHMENTS];
            if (attachments.Exists)
            {
                // Keyed by attachment OID through the OID equality comparer. Only attachments that
                // actually carry a content id are added.
                var list = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

                using (IObjectContainer cont = attachments.OpenChildrenObjectsContainer())
                {
                    // Limits the fetched attributes to display name and content id before querying
                    // the children.
                    cont.ReSetFetchedAttributes(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, Attachment.PR_ATTACH_CONTENT_ID);
                    var objs = cont.QueryObjects(0, false);

                    for (int i = 0; i < objs.Length; i++)
                    {
                        var cidTag = objs[i][Attachment.PR_ATTACH_CONTENT_ID];
                        if (cidTag != null && cidTag.Exists)
                        {
                            list[objs[i].Id] = cidTag.StringValue;
                        }
                    }
                }

                foreach (var item in list)
                {
                    htmlBody = htmlBody.Replace("cid:" + item.Value, "/Attachment/GetAttachmentData?attachmentOID=" + item.Key.ToStringRepresentation());
                }
            }
            return htmlBody;
        }
        /// <summary>
        /// Handles the bytes as koi8-r from start to finish. Each span from "&lt;img" to the next
        /// "&gt;" is cut out, and the loop stops if no "&gt;" follows. Example: "a&lt;img
        /// src=x&gt;b" becomes "ab". The bytes are re-encoded only when a tag was removed. Any
        /// exception yields an empty string, and null characters are trimmed from both ends of the
        /// result.
        /// </summary>
        private string _GetPlainTextFromHtml(byte[] source)
        {
            HtmlToText converter = new HtmlToText
            {
                InputEncoding = Encoding.GetEncoding("koi8-r")
            };
            string result;
            bool removedImage = false;
            try
            {
                string textContent;
                using (MemoryStream sourceStream = new MemoryStream(source))
                {
                    textContent = Encoding.GetEncoding("koi8-r").GetString(sourceStream.ToArray());
                    var imageBodyIndex = textContent.IndexOf("<img", StringComparison.InvariantCultureIgnoreCase);
                    while (imageBodyIndex >= 0)
                    {
                        var imageEndIndex = textContent.IndexOf(">", imageBodyIndex, StringComparison.InvariantCultureIgnoreCase);
                        if (imageEndIndex < 0)
                            break;
                        textContent = textContent.Remove(imageBodyIndex, imageEndIndex - imageBodyIndex + 1);
                        removedImage = true;
                        imageBodyIndex = textContent.IndexOf("<img", StringComparison.InvariantCultureIgnoreCase);
                    }
                }
                if (removedImage)
                {
                    source = Encoding.GetEncoding("koi8-r").GetBytes(textContent);
                }
                using (MemoryStream sourceStream = new MemoryStream(source))
                {
                    using (MemoryStream destinationStream = new MemoryStream())
                    {
                        converter.Convert(sourceStream, destinationStream);
                        result = Encoding.GetEncoding("koi8-r").GetString(destinationStream.ToArray());
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
            return result.Trim('\0');
        }
        /// <summary>
        /// Reads the edited Content and the IsPlainText flag, treating a missing flag as HTML.
        /// ViewBag receives the unwrapped text, and the message body is stored in wrapped form with
        /// the matching body type. The base BeforeSave runs last.
        /// </summary>
        public override void BeforeSave()
        {
            string bodyText = _PartialFormModel.GetPartialPropertyStringValue(MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "Content");
            bool? isPlaintext = _PartialFormModel.GetPartialPropertyBoolValue(MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "IsPlainText");
            bool plaintext = false;
            if(isPlaintext.HasValue)
                plaintext = isPlaintext.Value;
            string html = _WrapContent(bodyText, plaintext);

            _ApplicationController.ViewBag.ContentHTML = bodyText;
            BaseMailMessageHelper.SetBody(_PartialFormModel.ObjectHolder, html, plaintext ? BodyType.PlainText : BodyType.Html);
            base.BeforeSave();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the viewer card's unique name, the same key the partial property reads and
        /// writes in this class use.
        /// </summary>
        public override string UniqueName
        {
            get { return MailBodyViewerPartialDocumentCardInfo.FormUniqueName; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Plain text passes through unchanged and skips all attachment work. For HTML, the order
        /// matters: image URLs are rewritten first, then signature links are collected, then
        /// _SaveSignatureAttachments consumes what was collected. Wrapping is skipped when the
        /// exact text "&lt;html&gt;" is already present.
        /// </summary>
        protected string _WrapContent(string content, bool isPlainText)
        {
            if (isPlainText)
                return content;

            content = _FixImagesUrls(content);
            content = _FixSignatureImage(content);

            _SaveSignatureAttachments(_PartialFormModel.ObjectHolder);

            if (content.Contains("<html>"))
                return content;

            return string.Format("<html><head></head><body>{0}</body></html>", content);
        }

        /// <summary>
        /// For each hidden attachment of this message, replaces its attachment-data URL with
        /// "cid:image@&lt;oid&gt;" and stores that content id on the attachment. A MIME type is
        /// derived from the extension when one exists, e.g. ".png" gives "image/png", and each
        /// attachment is saved. With no attachments the content is returned as is.
        /// </summary>
        private string _FixImagesUrls(string content)
        {
            using (IObjectContainer cont = _PartialFormModel.ObjectHolder[PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer())
            {
                IObjectHolder[] attachmentsOIDs = cont.QueryObjects(0, false);

                if (attachmentsOIDs.Length == 0)
                    return content;

                foreach (var attach in attachmentsOIDs)
                {
                    if (attach[Attachment.PR_ATTACH_HIDDEN].Exists && attach[Attachment.PR_ATTACH_HIDDEN].BoolValue)
                    {
                        string url = WebMailHelper.GetUrlToAttachmentData(attach.Id);
                        string contentIdValue = $"image@{attach.Id.ToStringRepresentation()}";

                        string contentId = "cid:" + contentIdValue;

                        content = content.Replace(url, contentId);

                        attach[Attachment.PR_ATTACH_CONTENT_ID].StringValue = contentIdValue;
                        if (attach[Attachment.PR_ATTACH_EXTENSION].Exists)
                            attach[Attachment.PR_ATTACH_MIME_TAG].StringValue = "image/" + attach[Attachment.PR_ATTACH_EXTENSION].StringValue.Trim('.');

                        attach.SaveChanges();
                        
                    }
                }
            }
            return content;
        }

        /// <summary>
        /// Maps a source signature attachment OID to the content-id value generated for it. Created
        /// lazily in _FixSignatureImage, and null when no signature link was found.
        /// </summary>
        private Dictionary<OID, string> _SignatureAttachmentsDictionary;

        /// <summary>
        /// Maps a content id to the temp file holding its image data. Filled by
        /// _SaveSignatureAttachments and read by AfterSave to delete the files.
        /// </summary>
        private Dictionary<string, string> _HtmlAttachmentContentIDs = new Dictionary<string, string>();

        /// <summary>
        /// Copies each collected signature attachment that has data into a file named after its
        /// content id. All files go into one temp directory, created on first use. Attachments are
        /// then created on the message from all the files and marked hidden with content id, method
        /// value 1 and MIME type image/png. The i-th returned attachment OID is paired with the
        /// i-th content id.
        /// </summary>
        private void _SaveSignatureAttachments(IObjectHolder objectHolder)
        {
            if (_SignatureAttachmentsDictionary == null || _SignatureAttachmentsDictionary.Count==0)
                return;

            string tempPath = string.Empty;
            foreach (var item in _SignatureAttachmentsDictionary)
            {
                using (IObjectHolder attachHolder = objectHolder.Session.OpenObject(item.Key))
                {
                    var oldAttachData = attachHolder[Attachment.PR_ATTACH_DATA_BIN];
                    if (oldAttachData == null || !oldAttachData.Exists)
                        continue;
                    if (string.IsNullOrEmpty(tempPath))
                    {
                        tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
                        Directory.CreateDirectory(tempPath);
                    }
                    string fileName = System.IO.Path.Combine(tempPath, item.Value);

                    using (Stream attachStream = System.IO.File.Create(fileName))
                    {
                        bool copiedFromStorage = false;
                        var valueData = oldAttachData.Property;
                        // For this discriminator and error code, the attribute is re-fetched and
                        // its data streamed from storage. Otherwise the in-memory BinaryValue is
                        // written.
                        if (valueData.Value.Discriminator == 10)
                        {
                            valueData = oldAttachData.Property;
                            if (valueData.Value.GetlErr() == -2147220731)
                            {
                                attachHolder.ReSetFetchedAttributes(Attachment.PR_ATTACH_DATA_BIN);
                                using (var storedAttachStream = attachHolder[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, true))
                                {
                                    StreamCopy.Perform(storedAttachStream, attachStream, 131072);
                                }
                                copiedFromStorage = true;
                            }
                        }
                        if (!copiedFromStorage)
                            attachStream.Write(oldAttachData.BinaryValue, 0, oldAttachData.BinaryValue.Length);
                    }
                    _HtmlAttachmentContentIDs[item.Value] = fileName;
                }
            }

            // Values and keys come from the same dictionary and are used index-aligned below.
            var fileNames = Sets.GetValueArray(_HtmlAttachmentContentIDs);
            var cids = Sets.GetKeyArray(_HtmlAttachmentContentIDs);

            var attachOids = objectHolder.CreateAttachments(fileNames);
            for (int i = 0; i < attachOids.Length; i++)
            {
                using (IObjectHolder attachHolder = objectHolder.Session.OpenObject(attachOids[i]))
                {
                    attachHolder[Attachment.PR_ATTACH_CONTENT_ID].Value = cids[i];
                    attachHolder[Attachment.PR_ATTACH_HIDDEN].Value = true;
                    attachHolder[Attachment.PR_ATTACH_METHOD].Value = 1;
                    attachHolder[Attachment.PR_ATTACH_MIME_TAG].StringValue = "image/png";
                    attachHolder.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Runs the base AfterSave first and then deletes every temp file, ignoring failures. The
        /// directory is taken from the first file's path, and the attempt to remove it also
        /// swallows any exception, including the one raised when no files were recorded and the
        /// path stays empty.
        /// </summary>
        public override void AfterSave()
        {
            base.AfterSave();
            string path = string.Empty;
            foreach (var attach in _HtmlAttachmentContentIDs)
            {
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.GetDirectoryName(attach.Value);
                try
                {
                    System.IO.File.Delete(attach.Value);
                }
                catch
                {
                }
                
            }
            try
            {
                Directory.Delete(path);
            }
            catch
            {
                
            }
            
        }
        /// <summary>
        /// Takes the first "attachmentOID=" and reads the OID after it, skipping those 14
        /// characters, up to the next double quote. Example: "...attachmentOID=ABC\"" yields "ABC".
        /// It records OID to "image@&lt;new guid&gt;", replaces the matching attachment-data URL
        /// with that cid, and recurses while any "attachmentOID=" remains. With no closing quote
        /// the content is returned unchanged.
        /// </summary>
        private string _FixSignatureImage(string content)
        {
            bool hasSignatures = content.Contains("attachmentOID=");

            if (!hasSignatures)
                return content;

            if (_SignatureAttachmentsDictionary == null)
                _SignatureAttachmentsDictionary = new Dictionary<OID, string>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            int start = content.IndexOf("attachmentOID=")+14;
            int end = content.IndexOf("\"", start);
            if (end < 0)
                return content;
            string attachOID = content.Substring(start, end - start);

            var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(attachOID);
            string prefix = Guid.NewGuid().ToString();
            string url = WebMailHelper.GetUrlToAttachmentData(attachOID);
            string contentIdValue = $"image@{prefix}";
            string path = "cid:" + contentIdValue;
            _SignatureAttachmentsDictionary.Add(oid, contentIdValue);

            content = content.Replace(url, path);


            if (content.Contains("attachmentOID="))
                return _FixSignatureImage(content);

            return content;
        }

        #endregion
    }
}
