/*
 * Describes the routing documents management form to the plugin framework. The form is shown in
 * place with normal priority and built fresh by CreateInstance. It is listed under one routing
 * library category and stands in for the forms named in OverridenFromsUniqueNames.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;
namespace Dravodor.JalmeZo.EDMS.Plugins.Management {
	public class RoutingDocumentsManagementFormInfo: IFormInfoOverride
	{
		public FormContext Context => FormContext.Inplace;

		public FormPriority Priority => FormPriority.Normal;

		public IForm CreateInstance()
		{
			return new RoutingDocumentsManagementForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public Image Icon => null;

        public string Description => Resource.RoutingDocumentsManagementFormDescription;

        public string[] CategoryNames => new string[] { "JalmeZo.EDMS.Routing documents library" };


        public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		/// <summary>
		/// The form's full type name, so it follows any rename or namespace move of
		/// RoutingDocumentsManagementForm.
		/// </summary>
		public static readonly string UniqueName = typeof(RoutingDocumentsManagementForm).FullName;

        string IExtensionContextInfo.UniqueName => UniqueName;

        public string Name => Resource.RoutingDocumentsManagementFormName;

        /// <summary>
        /// Unique names of the forms this one overrides: the folder access form, the document type
        /// container form and one more form given by a literal path.
        /// </summary>
        public string[] OverridenFromsUniqueNames => 
            new[] {
                FolderAccessForm.UniqueName,
                DocumentTypeContainerForm.UniqueName,
				"JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access"
			};

        /// <summary>
        /// Builds a new array on each read, holding only the base properties-control actions.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                var actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }
    }
}
