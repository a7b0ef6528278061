/*
 * Declares the partial form that shows the document-card view for the "Base projectable document"
 * category, at the top with index 1, in place of the form named in OverridenFromsUniqueNames. Its
 * only behavior is to create a DocumentProjectPartialViewObjectController for each form model,
 * passing itself as the form info. Everything else is fixed metadata: an empty name, description
 * and icon, and the form is shown to guests.
 */
using System;
using System.Web;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.ObjectForm;
using JalmeZo.Web.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Modules.Forms;

using JalmeZo.Web.ObjectForm;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement;

using Dravodor.JalmeZo.EDMS.Plugins.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel;

namespace JalmeZo.Web.EDMS.Models.DocumentProject
{
    /// <summary>
    /// Форма "Базовий проектуємий документ".
    /// </summary>
    public class DocumentProjectPartialContainerInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// <summary>
        /// The key is the full type name, so renaming or moving the class changes the key that
        /// other code looks this form up by.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentProjectPartialContainerInfo).FullName;

        /// <summary>
        /// Reuses the standard document-card view, so only the controller logic differs from the
        /// card form it replaces.
        /// </summary>
        public string URL { get { return "~/Views/DocumentCard/_Show.cshtml"; } }

        public PositionEnum Position { get { return PositionEnum.Top; } }

        public int PositionIndex { get { return 1; } }
        
        public string Name { get { return String.Empty; } }
        
        public string Description { get { return String.Empty; } }

        public string UniqueName
        {
            get
            {
                return FormUniqueName;
            }
        }

        public string Icon { get { return string.Empty; } }

        public string[] CategoryNames
        {
            get
            {
                // Category names are plain strings, so the form applies only where this text
                // matches the category name exactly.
                return new[] { "JalmeZo.EDMS.Document.Base projectable document" };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new DocumentProjectPartialViewObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // A literal string rather than a typeof(...).FullName, so moving or renaming
                // DocumentCardPartialFormInfo stops this override from matching without any
                // compile error.
                return new[]
                {
                    "JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo"
                };
            }
        }

        public bool HideForGuest
        {
            get { return false; }
        }
    }
}
