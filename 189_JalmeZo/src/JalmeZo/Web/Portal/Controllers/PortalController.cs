/*
 * Exposes portal approval actions for a document: rendering the approval partial view, sending the
 * document or its digital signatures, showing a reject dialog and rejecting with a comment. Both
 * send actions first save the document to the server and then require a registration records
 * property before calling the external WebPortalApproval module. Each action that calls the module
 * wraps its work in try/catch and reports failures as JSON errors. Every JSON response denies GET.
 */
using System;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using System.Web.Mvc;
using DS;
using Dravodor.JalmeZo.ExternalModules.WebPortalApproval;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Portal.Views;
using JalmeZo.Web.Models;
using RegistrationDocument = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;

namespace JalmeZo.Web.Portal.Controllers
{
    public class PortalController : ApplicationController
    {
        #region public

        /// <summary>
        /// Initializes the view bag, builds container settings from the session and the posted
        /// model, loads their column settings, and renders the approval control partial with those
        /// settings as its model.
        /// </summary>
        public ActionResult ApprovalOnThePortalControl(PartialContainerModel partialContainerModel)
        {
            _InitializeViewBag();

            ObjectContainerSettings objectContainerSettings =
                    ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);

            objectContainerSettings.LoadColumnSettings(SessionJalmeZo);

            return PartialView("~/Views/_ApprovalOnThePortalControl.cshtml", objectContainerSettings);
        }

        /// <summary>
        /// Returns JSON success true, or a JSON error when the document has no registration records
        /// or any step throws.
        /// </summary>
        public ActionResult SendDocument(string documentId)
        {
            // Runs before the try block, so an exception from this conversion propagates instead
            // of becoming a JSON error.
            OID documentOID = documentId.ToOID();

            try
            {
                // The document is saved to the server before its properties are read and it is
                // sent, so the steps below work on the saved object.
                WebObjectModelHeper.SaveObjectToServer(SessionJalmeZo, documentOID);

                ObjectProperty[] objectProperties =
                    SessionJalmeZo.ObjectDataManager.GetProperties(documentOID, new TPropertyTag[] { RegistrationDocument.Attributes.RegistrationRecords.Tag });

                // The document counts as registered only when the first returned property carries
                // the registration records tag. A null or empty result also gives the
                // not-registered error, and the module is never called.
                if (objectProperties == null || objectProperties.Length == 0 ||
                   !objectProperties[0].PropertyTag.IsEquals(RegistrationDocument.Attributes.RegistrationRecords.Tag))
                {
                    return JsonError(false, Resource.DocumentNotRegistered, JsonRequestBehavior.DenyGet);
                }
                
                // The module interface is looked up by module name and interface type name, and
                // the using block disposes it after the single call.
                using (IPublishedManager approvalModule =
                (IPublishedManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("WebPortalApproval",
                typeof(IPublishedManager).FullName))
                {
                    approvalModule.SendDocument(documentOID);
                }

                return JsonResult(true, JsonRequestBehavior.DenyGet);
            }
            catch (Exception exception)
            {
                return JsonError(exception, JsonRequestBehavior.DenyGet);
            }
        }

        /// <summary>
        /// Follows the same save, registration check and module lookup as SendDocument, but asks
        /// the module to send the document's digital signatures instead.
        /// </summary>
        public ActionResult SendDigitalSignatures(string documentId)
        {
            OID documentOID = documentId.ToOID();

            try
            {
                WebObjectModelHeper.SaveObjectToServer(SessionJalmeZo, documentOID);

                ObjectProperty[] objectProperties =
                    SessionJalmeZo.ObjectDataManager.GetProperties(documentOID, new TPropertyTag[] { RegistrationDocument.Attributes.RegistrationRecords.Tag });

                if (objectProperties == null || objectProperties.Length == 0 ||
                    !objectProperties[0].PropertyTag.IsEquals(RegistrationDocument.Attributes.RegistrationRecords.Tag))
                    return JsonError(false, Resource.DocumentNotRegistered, JsonRequestBehavior.DenyGet);
                using (IPublishedManager approvalModule =
                       (IPublishedManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface(
                           "WebPortalApproval",
                           typeof(IPublishedManager).FullName))
                {
                    approvalModule.SendDigitalSignatures(documentOID);
                }

                return JsonResult(true, JsonRequestBehavior.DenyGet);
            }
            catch (Exception exception)
            {
                return JsonError(exception, JsonRequestBehavior.DenyGet);
            }
        }

        /// <summary>
        /// Renders the reject comment dialog, putting the session and web client settings into the
        /// view bag for it.
        /// </summary>
        public ActionResult CreateDialogReject(string documentOID)
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            return PartialView("~/Views/Dialog/_PortalInputRejectText.cshtml");
        }

        /// <summary>
        /// Rejects the document through the approval module with a one-line comment. A null or
        /// empty comment returns the comment-required error before the module is looked up.
        /// </summary>
        public ActionResult RejectDocument(string documentId, string rejectText)
        {
            OID documentOID = documentId.ToOID();

            if (string.IsNullOrEmpty(rejectText))
            {
                return JsonError(false, Resource.CommentIsRequiredErrorText, JsonRequestBehavior.DenyGet);
            }

            try
            {
                // Line breaks become spaces so the comment is on one line: "a\r\nb" becomes "a b",
                // and a lone \r or \n is also replaced.
                rejectText = rejectText.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');

                using (IPublishedManager approvalModule =
                          (IPublishedManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface(
                              "WebPortalApproval",
                              typeof(IPublishedManager).FullName))
                {
                    approvalModule.Reject(documentOID, rejectText);
                }

                return JsonResult(true, JsonRequestBehavior.DenyGet);
            }
            catch (Exception exception)
            {
                return JsonError(exception, JsonRequestBehavior.DenyGet);
            }
        }
        #endregion
    }
}
