using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.MailControls.Models;
using JalmeZo.Web.MailControls.Models.Buttons;
using JalmeZo.Web.MailControls.Models.Contact;

namespace JalmeZo.Web.MailControls
{
    public class MailControlsModule : BaseModule
    {
        public override string Title { get { return "MailControlsModule" ; } }

        public override Version Version {
            get
            {
                return  new Version(1, 0, 0, 0);
            }
        }


        public override void RegisterScript(IList<string> scriptLists)
        {
            // Names are in dotted resource-path form, not URLs, and go through the base helper
            // _AddToList rather than a direct Add.
            _AddToList(scriptLists, "Scripts.jquery.caret.js");
            _AddToList(scriptLists, "Scripts.MailControlsScripts.js");
            _AddToList(scriptLists, "Scripts.Localization.js");
            base.RegisterScript(scriptLists);
        }

        public override void RegisterStyle(IList<string> scriptLists)
        {
            _AddToList(scriptLists, "Content.css.MailControls.css");
            base.RegisterStyle(scriptLists);
        }

         public override void RegisterAdditionalContent(IList<string> contentLists)
        {
            // Three PNG images, registered as additional content rather than as scripts or styles.
            _AddToList(contentLists, "Content.images.CheckNames.png");
            _AddToList(contentLists, "Content.images.signature.png");
            _AddToList(contentLists, "Content.images.delete2.png");
            base.RegisterAdditionalContent(contentLists);
        }

        public override void RegisterFormInfos(IList<Type> registeredFormInfos)
        {
            // Unlike the string lists, these types go in with plain IList.Add, so each call
            // appends all nine types again.
            registeredFormInfos.Add(typeof(AddressViewPartialActionInfo));
            registeredFormInfos.Add(typeof(AddressEditorsPartialActionInfo));
            registeredFormInfos.Add(typeof(BCopyActionFormInfo));
            registeredFormInfos.Add(typeof(ResolveButtonActionFormInfo));
            registeredFormInfos.Add(typeof(ShowFromActionFormInfo));
            registeredFormInfos.Add(typeof(SignMessageActionFormInfo));
            registeredFormInfos.Add(typeof(MailBodyViewerPartialDocumentCardInfo));
            registeredFormInfos.Add(typeof(MailBodyEditorPartialDocumentCardInfo));
            registeredFormInfos.Add(typeof(ContactPartialDocumentCardInfo));
            base.RegisterFormInfos(registeredFormInfos);
        }
    }
}
