using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Mail.Models.Contact;
using DS;
using System;

namespace JalmeZo.Web.Mail.Models.Contact
{
    /// <summary>
    /// This class contain all information about the distribution list form partial view
    /// </summary>
    public class DistributionListPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IDocumentCardFormInfoTagsOverride
    {
        #region MemberVariables
        /// <summary>
        /// The unique name of the form
        /// </summary>
        public static string FormUniqueName = typeof(DistributionListPartialFormInfo).FullName;
        /// <summary>
        /// The key which stores the email addresses (OIDs) linked to this address book
        /// </summary>
        public const string ContactsOIDs = "ContactsOIDs";
        /// <summary>
        /// The key which stores the email address
        /// </summary>
        public const string Address = "Address";
        #endregion

        #region Properties
        /// <summary>
        /// This property gets the URL to the control
        /// </summary>
        public string URL
        {
            // The path points to a view embedded in the mail plug-in assembly; it must match the
            // embedded resource name exactly.
            get
            {
                //you may override the default control that is used by user
                return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact._DistributionListControl.cshtml";
            }
        }
        /// <summary>
        /// This property gets the position of a control where it will be started
        /// </summary>
        public PositionEnum Position
        {
            get
            {
                // Shown at the top of the card, above other partial forms.
                return PositionEnum.Top;
            }
        }
        /// <summary>
        /// This property gets the name which is used in forms to identify the control
        /// </summary>
        public string Name
        {
            get
            {
                return Resource.DistributionListName;
            }
        }
        /// <summary>
        /// This property gets the description which is used in forms to identify the control
        /// </summary>
        public string Description
        {
            get
            {
                return Resource.DistributionListDescription;
            }
        }
        /// <summary>
        /// This property gets the unique name identifier of a control
        /// </summary>
        public string UniqueName
        {
            get
            {
                // Returns the full type name, so moving or renaming the class changes the
                // identifier other code may match on.
                return FormUniqueName;
            }
        }
        /// <summary>
        /// This property gets an optional icon for the form
        /// </summary>
        public string Icon
        {
            get
            {
                // Icon served from the temporary content folder under the same embedded resource
                // naming.
                return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.mailUser.png";
            }
        }
        /// <summary>
        /// This property gets the index of the form that is used to position this form on by the controller
        /// </summary>
        public int PositionIndex
        {
            get
            {
                // Position index 1 orders this form first among forms sorted by this value.
                return 1;
            }
        }
        /// <summary>
        /// This property gets the category names of the controls that need to be initialized for this formcontroller
        /// </summary>
        public string[] CategoryNames
        {
            get 
            {
                // The form is set up only for objects of this one category name; a renamed
                // category would stop the card from appearing.
                return new string[] { "JalmeZo.System.Messaging.Distribution list" };
            }
        }

        /// <summary>
        /// This method returns an instance of the partial view object controller.
        /// </summary>
        /// <param name="applicationController">the application controller project</param>
        /// <param name="partialFormModel">the partial form model project</param>
        /// <returns>a IPartialViewObjectController instance</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Each call builds a new controller bound to this form info and the given partial form
            // model, so no state is shared between requests.
            return new DistributionListPartialViewObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// This property may contain a list of unique names masks if the form info is able to override existing forms.
        /// </summary>
        /// <example>"JalmeZo.Business.TimeRegistration.*" is able to replace all forms in the the JalmeZo assembly.</example>
        public string[] OverridenFromsUniqueNames
        {

            get
            {
                // Override Object Properties control. This control allows you to show and maintain the property attributes of an object.

                // We replace this control, because we need to write our own version of the Object Properties. Instead of showing ALL             // properties in the Properties control, we show a fixed group of properties in a proper order.
                return new string[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" };
            }
        }
        /// <summary>
        /// This property contains a list of tagnames with addressing information which must be hidden.
        /// </summary>
        public string[] PropertyTagsToHide
        {
            get 
            {
                // The mailing addresses attribute is kept off the generic property list because
                // the distribution list control shows the addresses on its own.
                return new string[] { DistributionList.Attributes.MailingAddresses.Tag.ToStringRepresentation() };
            }
        }
        #endregion
    }
}
