/*
 * Describes ManagementForm to the plug-in host. The form is created in place with below-normal
 * priority for objects of the JalmeZo.DigitalSignature.Library category, and it replaces the three
 * forms named in OverridenFromsUniqueNames. Its unique name is the same value ManagementForm
 * returns from FormUniqueName, and it offers only the base properties-control actions.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
	public class ManagementFormInfo : IFormInfoOverride
	{
		/// <summary>
		/// Also returned through the explicit IExtensionContextInfo.UniqueName, so both interfaces
		/// report one name.
		/// </summary>
		public static readonly string UniqueName = "DigitalSignatureLibrary.ManagementForm";

		#region IFormInfo Members

		public FormContext Context
		{
			get
			{
				return FormContext.Inplace;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return FormPriority.BelowNormal;
			}
		}

		/// <summary>
		/// Each call returns a new control, so no instance is shared between hosts.
		/// </summary>
		public IForm CreateInstance()
		{
			return new ManagementForm();
		}

		public IFormInfo Clone()
		{
			return null;
		}

		public System.Drawing.Image Icon
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Description and Name both read the same resource string.
		/// </summary>
		public string Description
		{
			get { return Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.ManagementFormName; }
		}

		#endregion

		#region ICategoryExtension Members
		public string[] CategoryNames
		{
			get 
			{
				return new string[] { "JalmeZo.DigitalSignature.Library" };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}
		#endregion

		#region IExtensionContextInfo Members

		string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}
		#endregion

		#region INamed Members

		public string Name
		{
			get { return Dravodor.JalmeZo.DigitalSignature.Plugin.Resource.ManagementFormName; }
		}
		#endregion

		#region IFormInfoOverride Members

		/// <summary>
		/// Two names come from those forms' own UniqueName fields; the third is a literal name
		/// built from the object container in-place form, the publication category and Access.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get { return new string[] { 
                JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer.DocumentTypeContainerForm.UniqueName, 
                JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder.FolderAccessForm.UniqueName, 
                "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access" };
            }
		}

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Builds a fresh array on each read that holds only the base properties-control actions,
        /// so callers can modify it without touching the base list.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<IActionInfo> actionInfos = new System.Collections.Generic.List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
