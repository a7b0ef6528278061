/*
 * Describes the Oblero web module to the base module it extends: a fixed title and version, plus
 * the form info types, image names and script name it contributes. Each Register method receives a
 * list from its caller, appends the module's own entries, and then hands the same list to the base
 * implementation. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;

namespace JalmeZo.Web.Oblero
{
    public class ObleroModule : JalmeZo.Web.Modules.BaseModule
    {
        public override string Title
        {
            get
            {
                return "ObleroModule";
            }
        }

        public override Version Version
        {
            get
            {
                // A new Version object is built on every read, so comparisons should rely on value
                // equality rather than on reference identity.
                return new Version(1, 0, 0, 0);
            }
        }

        public override void RegisterFormInfos(IList<Type> registeredFormInfos)
        {
            // These types are added before the base call, so they come ahead of anything the base
            // appends.
            registeredFormInfos.Add(typeof(JalmeZo.Web.Oblero.Models.DocumentIncomingPartialFormInfo));
            registeredFormInfos.Add(typeof(JalmeZo.Web.Oblero.Models.CreateProjectButtonActionFormInfo));
            registeredFormInfos.Add(typeof(JalmeZo.Web.Oblero.Models.ReplyButtonActionFormInfo));
            registeredFormInfos.Add(typeof(JalmeZo.Web.Oblero.Models.PublishingToOnlineDocumentsPartialFormInfo));
            registeredFormInfos.Add(typeof(JalmeZo.Web.Oblero.Models.SelectContractButtonActionFormInfo));

            base.RegisterFormInfos(registeredFormInfos);
        }

        public override void RegisterAdditionalContent(IList<string> contentLists)
        {
            _AddToList(contentLists, "Content.Images.document_check.png");
            _AddToList(contentLists, "Content.Images.document_stop.png");
            _AddToList(contentLists, "Content.Images.earth_document.png");
            _AddToList(contentLists, "Content.Images.forbidden.png");
            _AddToList(contentLists, "Content.Images.information.png");
            _AddToList(contentLists, "Content.Images.CreateProjectByThisDocument_16.png");
            // send_Mail_16.png and earth_arrow_right_16.png are the icons that the reply button
            // and the send-to-portal-for-signing button load through Url.Content.
            _AddToList(contentLists, "Content.Images.send_Mail_16.png");
            _AddToList(contentLists, "Content.Images.earth_arrow_right_16.png");
            _AddToList(contentLists, "Content.Images.document_find.png");
            _AddToList(contentLists, "Content.Images.document_find_48.png");

            base.RegisterAdditionalContent(contentLists);
        }

        public override void RegisterScript(IList<string> scriptLists)
        {
            // Oblero.js is expected to define CreateOnBaseDocumentCybevik, which the reply
            // button calls on click.
            _AddToList(scriptLists, "Scripts.Oblero.js");

            base.RegisterScript(scriptLists);
        }
    }
}
