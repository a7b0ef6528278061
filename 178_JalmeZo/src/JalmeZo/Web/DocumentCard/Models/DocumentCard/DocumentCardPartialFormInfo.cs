/*
 * Describes three partial forms: one for dictionary records, one for dictionaries and one for
 * folders. All three render the same _Show view in the Right position at index 1. Each form
 * reports a unique name taken from its type's full name, a display name read from Resource, an
 * icon path and the business-logic category names it applies to. CreateObjectController builds the
 * controller for a request: the dictionary and dictionary-record forms share
 * DocumentCardPartialViewObjectController, while the folder form uses its folder subclass. Through
 * IFormInfoOverride each form names the forms it replaces, and the dictionary and folder forms
 * also set HideForGuest to true.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.DocumentCard.Models.DocumentCard
{
    public class DictionaryRecordDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        #region IObjectPartialFormInfo Members

        /// <summary>
        /// Set to the class's full type name; UniqueName returns it, so the identifier follows the
        /// type if it is renamed or moved.
        /// </summary>
        public static String FormUniqueName = typeof(DictionaryRecordDocumentCardPartialFormInfo).FullName;

        public String URL
        {
            // Same view path in all three forms; it is the _Show partial that
            // DocumentCardController.Show renders by name.
            get { return "~/Views/DocumentCard/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Right; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            // The display name is read from Resource on each get rather than being fixed text.
            get { return Resource.DocumentCardName; }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        public String UniqueName
        {
            get { return FormUniqueName; }
        }


        public String Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_Document_16.png"; }
        }

        public String[] CategoryNames
        {
            // A new array is built on every get, so a caller that changes it does not affect later
            // reads; this form lists three categories, the other two forms one each.
            get { return new String[] { "JalmeZo.Business logic.Dictionary document", "JalmeZo.Business logic.Employee position", "JalmeZo.Business logic.Employee state" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Passes itself as the form info so the controller can read this form's settings; the
            // dictionary form below creates the same controller type.
            return new DocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }
        #endregion
        #region IFormInfoOverride Members

        public String[] OverridenFromsUniqueNames
        {
            // Names ObjectPropertiesPartialFormInfo by a literal string rather than through
            // typeof, so the compiler does not check this name if that type is renamed.
            get { return new String[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }

        #endregion
    }
    /// <summary>
    /// Unlike the dictionary-record form above, this form also implements IGuestFormInfo.
    /// </summary>
    public class DictionaryDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IGuestFormInfo
    {
        #region IObjectPartialFormInfo Members

        public static String FormUniqueName = typeof(DictionaryDocumentCardPartialFormInfo).FullName;

        public String URL
        {
            get { return "~/Views/DocumentCard/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Right; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            get { return Resource.DictionaryPropertiesName; }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        public String UniqueName
        {
            get { return FormUniqueName; }
        }


        public String Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_16.png"; }
        }

        public String[] CategoryNames
        {
            get { return new String[] { "JalmeZo.Business logic.Dictionary" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new DocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }
        #endregion
        #region IFormInfoOverride Members

        public String[] OverridenFromsUniqueNames
        {
            get { return new String[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }

        #endregion
        #region IGuestFormInfo Members

        public bool HideForGuest { get { return true; } }

        #endregion
    }
    public class FolderDocumentCardPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IGuestFormInfo
    {
        #region IObjectPartialFormInfo Members

        public static String FormUniqueName = typeof(FolderDocumentCardPartialFormInfo).FullName;

        public String URL
        {
            get { return "~/Views/DocumentCard/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Right; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            get { return Resource.FolderPropertiesName; }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        public String UniqueName
        {
            get { return FormUniqueName; }
        }


        public String Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.folder_16.png"; }
        }

        public String[] CategoryNames
        {
            get { return new String[] { "JalmeZo.Business logic.Folder" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // This is the only form here that builds the folder subclass, which adds one hidden
            // property tag and reports the folder form's unique name.
            return new FolderDocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }

        #endregion
        #region IFormInfoOverride Members

        public String[] OverridenFromsUniqueNames
        {
            get
            {
                // Besides ObjectPropertiesPartialFormInfo, also lists the dictionary card's
                // FormUniqueName, read from its static field so the two names stay in step.
                return new String[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo", JalmeZo.Web.DocumentCard.Models.DocumentCard.DictionaryDocumentCardPartialFormInfo.FormUniqueName };
            }
        }

        #endregion
        #region IGuestFormInfo Members

        public bool HideForGuest { get { return true; } }

        #endregion
    }
}
