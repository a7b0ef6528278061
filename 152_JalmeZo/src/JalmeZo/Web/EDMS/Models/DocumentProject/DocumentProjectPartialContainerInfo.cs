using System;
using System.Web;
using Dravodor.JalmeZo.ApplicationServer.FacadeProxies;
using Dravodor.JalmeZo.EDMS.Plugins.Data.ApprovalChain;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.References;
using Dravodor.JalmeZo.ExternalModules.Correspondents.Plugins.Data.Recipient;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.ControlsHelpers.ExtJS;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.EDMS.Controllers.CorrespondentPayment;
using JalmeZo.Web.EDMS.Models.ProjectVersion;
using JalmeZo.Web.EDMS.Models.TaskDocument.ProcessingStep;
using JalmeZo.Web.EDMS.Properties;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.ObjectForm;
using JalmeZo.Web.Models;
using JalmeZo.Web.ObjectComboBox;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models.DetailsModel;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Modules.Forms;

using Dravodor.JalmeZo.ExternalModules.EDMS.Generated;
using Dravodor.JalmeZo.Terms.Business;
using JalmeZo.Web.ObjectCard.Models.ObjectNews;
using JalmeZo.Web.ObjectCard.Models.Properties;
using JalmeZo.Web.ObjectForm;
using JalmeZo.Web.ObjectForm.DataManagement;
using Dravodor.JalmeZo.Common.Specialized;
using JalmeZo.Web.Models.BaseFormContainer;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.GeneratedCode;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Helpers;
using JalmeZo.Web.ObjectForm.Models.SelectedCategory;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement;
using Dravodor.JalmeZo.DigitalSignature.Data;

using Dravodor.JalmeZo.EDMS.Plugins.Data;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Signatory;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ExternalModules.Numerator;
using Dravodor.JalmeZo.ExternalModules.Numerator.Plugins.Data;
using Dravodor.JalmeZo.ObjectModel;

namespace JalmeZo.Web.EDMS.Models.DocumentProject
{
    /// <summary>
    /// Форма "Базовий проектуємий документ".
    /// </summary>
    public class DocumentProjectPartialContainerInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// <summary>
        /// The type's full name is used as the form's unique key, so renaming or moving the class
        /// changes that key.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentProjectPartialContainerInfo).FullName;

        /// <summary>
        /// This form reuses the shared document card view.
        /// </summary>
        public string URL { get { return "~/Views/DocumentCard/_Show.cshtml"; } }

        public PositionEnum Position { get { return PositionEnum.Top; } }

        /// <summary>
        /// Position index 1 with position Top.
        /// </summary>
        public int PositionIndex { get { return 1; } }
        
        /// <summary>
        /// The name and description are empty.
        /// </summary>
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
                // The form applies to documents in the base projectable document category.
                return new[] { "JalmeZo.EDMS.Document.Base projectable document" };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Every load and save of this form goes through the controller that adjusts required
            // and read-only fields and sets draft properties.
            return new DocumentProjectPartialViewObjectController(this, applicationController, partialFormModel);
        }

        /// <summary>
        /// This form replaces the general document card form for its category; the card's partial
        /// properties are still kept under that form's unique name.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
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
