/*
 * Describes the send-record partial form: the view it renders, its place on the page, the
 * categories it is tied to and the controller that fills it. The static property-name strings are
 * the keys SendingRecordPartialObjectController uses when it writes values into the partial form
 * model, so the view must read the same keys. The form also declares which existing form it
 * overrides.
 */
using System;
using System.Collections.Generic;
using System.Web;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Vchasno.Models
{
	public class SendingRecordPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// <summary>
        /// The class's full type name is the form's unique key, and the controller passes it to
        /// SetPartialPropertyValue to address this form's values.
        /// </summary>
        public static string FormUniqueName = typeof(SendingRecordPartialFormInfo).FullName;

        public static string IsMultilateralPropertyName = "IsMultilateral";
        public static string EDRPOURecipientPropertyName = "EDRPOURecipient";
        public static string RecipientMailboxPropertyName = "RecipientMailbox";
        public static string ResultDocIDPropertyName = "ResultDocID";
        public static string SendedPropertyName = "Sended";
        public static string DeliveredPropertyName = "Delivered";
        public static string AcceptedPropertyName = "Accepted";
        public static string RejectedPropertyName = "Rejected";
        public static string StatusTextPropertyName = "StatusText";
        public static string ErrorTextPropertyName = "ErrorText";
        public static string ActionAddSignatureEnabledPropertyName = "ActionAddSignatureEnabled";
        public static string ActionRejectEnabledPropertyName = "ActionRejectEnabled";
        public static string FileToSendPropertyName = "FileToSend";

        public string URL { get { return "~/Views/_VchasnoSendingRecordControl.cshtml"; } }
        public PositionEnum Position { get { return PositionEnum.Center; } }
        public int PositionIndex { get { return 1; } }
        public string Name { get { return Resources.RecordFormName; } }
        public string Description { get { return String.Empty; } }
        public string UniqueName { get { return FormUniqueName; } }
        public string Icon { get { return "/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.document_out.png"; } }
        /// <summary>
        /// A new array is built on each read, so a caller that changes it can't alter what later
        /// readers get.
        /// </summary>
        public string[] CategoryNames { get
            {
                return new string[] { "JalmeZo.Vchasno.Send record.Queue",
                                      "JalmeZo.Vchasno.Send record.Document sent",
                                      "JalmeZo.Vchasno.Send record.Delivered",
                                      "JalmeZo.Vchasno.Send record.Accepted",
                                      "JalmeZo.Vchasno.Send record.Rejected",
                                      "JalmeZo.Vchasno.Send record.Awaiting signature"};
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Each call builds a fresh controller bound to this form info and the given
            // application and partial form models.
            return new SendingRecordPartialObjectController(this, applicationController, partialFormModel);
        }


        /// <summary>
        /// Names the object properties form that this form overrides, as IFormInfoOverride
        /// requires.
        /// </summary>
        public string[] OverridenFromsUniqueNames => new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" };
    }
}
