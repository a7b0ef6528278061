/*
 * Moves a signature between its stored object and the _SignatureControl form in both directions.
 * BeforeLoad puts the styled source body and the Default flag into partial properties. BeforeSave
 * reads them back, wraps the HTML in a document shell and writes it as the HTML body, then passes
 * the flags and a plain-text copy to SignatureHelper. All partial values live under
 * SignaturePartialFormInfo.FormUniqueName, so the keys written on load (Content, DefaultCheckbox)
 * must match the keys read on save.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
using Dravodor.JalmeZo.Messaging.Plugin;
using Dravodor.JalmeZo.Messaging.Plugin.Signature;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
namespace JalmeZo.Web.Mail.Models.Signature
{
    public class SignaturePartialViewObjectController : BasePartialViewObjectController
    {
        #region Constructors

        public SignaturePartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        #endregion Constructors

        #region Methods

        public override void BeforeLoad()
        {
            //Если переключим в режим чтения после события BeforeLoad то будут проблемы с выводом свойств Body и Content,
            _PartialFormModel.EditMode = EditMode.EditOnly;
            IObjectHolder objSignature = _PartialFormModel.ObjectHolder;

            // DefaultCheckbox is set only when the Default attribute exists; otherwise it stays
            // unset, and BeforeSave reads it as null, which counts as false.
            IObjectPropertyHolder defaultSignatureChecker = objSignature[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Default.Tag];
            if (defaultSignatureChecker.Exists)
            {
                _PartialFormModel.SetPartialPropertyValue(SignaturePartialFormInfo.FormUniqueName, "DefaultCheckbox", defaultSignatureChecker.BoolValue);
            }

            var content = BaseMailMessageHelper.GetSourceBody(objSignature, Encoding.UTF8);//Body - по умолчанию текст без стилей, но Source - с ними

            // The same HTML goes into ViewBag for the view and into the Content partial property,
            // which BeforeSave reads back.
            _ApplicationController.ViewBag.ContentHTML = content;
            _PartialFormModel.SetPartialPropertyValue(SignaturePartialFormInfo.FormUniqueName, "Content", content);

            bool signatureExist = new Dravodor.JalmeZo.Messaging.Plugin.Signature.SignatureHelper(objSignature).DefaultSignatureExist;
            _PartialFormModel.SetPartialPropertyValue(SignaturePartialFormInfo.FormUniqueName, "DefaultSignatureExist", signatureExist);

            base.BeforeLoad();
        }

        public override void BeforeSave()
        {
            // EditOnly is set before any value is read, as in BeforeLoad.
            _PartialFormModel.EditMode = EditMode.EditOnly;
            var objSignature = _PartialFormModel.ObjectHolder;

            // All three nullable flags collapse the same way: null or false becomes false, and
            // only an explicit true gives true.
            bool? isDefault = _PartialFormModel.GetPartialPropertyBoolValue(SignaturePartialFormInfo.FormUniqueName, "DefaultCheckbox");
            bool defaultSignature = false;
            if (isDefault.HasValue && isDefault.Value == true)
            {
                defaultSignature = true;
            }
            bool? isDefaultBox = _PartialFormModel.GetPartialPropertyBoolValue(SignaturePartialFormInfo.FormUniqueName, "UseMeAsDefault");
            bool useMeAudDefault = false;
            if (isDefaultBox.HasValue && isDefaultBox.Value == true)
            {
                useMeAudDefault = true;
            }
            bool? isDefaultOldValue = _PartialFormModel.GetPartialPropertyBoolValue(SignaturePartialFormInfo.FormUniqueName, "OldValue");
            bool isDefaultOldValueBool = false;
            if (isDefaultOldValue.HasValue && isDefaultOldValue.Value == true)
            {
                isDefaultOldValueBool = true;
            }
            string content = _PartialFormModel.GetPartialPropertyStringValue(SignaturePartialFormInfo.FormUniqueName, "Content");
            // The stored HTML body gets the wrapped content, while the plain-text copy below is
            // converted from the unwrapped text.
            string wrappedContent = _WrapContent(content, false);

            BaseMailMessageHelper.SetBody(_PartialFormModel.ObjectHolder, wrappedContent, BodyType.Html);

            var signatureHelper = new Dravodor.JalmeZo.Messaging.Plugin.Signature.SignatureHelper(objSignature);
            // Arguments go in this order: old default value, new default value, plain text, then
            // the UseMeAsDefault flag.
            signatureHelper.SaveSignatureSimpleProps(isDefaultOldValueBool, defaultSignature, WebMailHelper.ConvertHtmlToPlainText(content), useMeAudDefault);

            // The base save runs only after the body and the simple properties have been written
            // to the object holder.
            base.BeforeSave();
        }

        /// <summary>
        /// Example: "&lt;p&gt;Hi&lt;/p&gt;" with isPlainText false becomes
        /// "&lt;html&gt;&lt;head&gt;&lt;/head&gt;&lt;body&gt;&lt;p&gt;Hi&lt;/p&gt;&lt;/body&gt;&lt;/html&gt;".
        /// Text that already contains the exact, case-sensitive "&lt;html&gt;" is returned
        /// unchanged, and so is any text when isPlainText is true. content must not be null unless
        /// isPlainText is true, since Contains is called on it.
        /// </summary>
        protected string _WrapContent(string content, bool isPlainText)
        {
            if (isPlainText)
            {
                return content;
            }

            if (content.Contains("<html>"))
            {
                return content;
            }

            return string.Format("<html><head></head><body>{0}</body></html>", content);
        }

        private string _RemoveTags(string html)
        {
            if (html.Contains("<p"))
            {
                html = _ApplyPatterToRegEx(html, @"<p[^>]*>(.*)</p>");
            }

            return html;
        }

        private string _ApplyPatterToRegEx(string html, string pattern)
        {
            var match = Regex.Match(html, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.Singleline);

            if (match.Groups.Count == 2)
            {
                return match.Groups[1].Value;
            }

            return html;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Matches the form info's unique name, so this controller and SignaturePartialFormInfo
        /// share one identity.
        /// </summary>
        public override string UniqueName
        {
            get { return SignaturePartialFormInfo.FormUniqueName; }
        }

        #endregion Properties
    }
}
