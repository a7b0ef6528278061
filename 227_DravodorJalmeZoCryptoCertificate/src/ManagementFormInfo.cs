using System;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;

namespace Dravodor.JalmeZo.CryptoCertificatesCenter.Plugin
{
	/// <summary>
	/// Registers ManagementForm for the object context at low priority and lists the standard forms
	/// it takes the place of. UniqueName links this info to the form's FormUniqueName.
	/// </summary>
	public class ManagementFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo
	{
		/// <summary>
		/// Gets the unique name of the form - used to create <see cref="ManagementForm"/> object with context/>.
		/// </summary>
		public static readonly string UniqueName = "CryptoCertificatesCenter.ManagementForm";

		#region IFormInfo Members

		/// <summary>
		/// Gets the context of form.
		/// </summary>
		/// <value>Value <see cref="FormContext.Inplace"/>. Used to create new <see cref="ManagementForm"/> object.</value>
		public FormContext Context { get { return FormContext.Inplace; } }

		/// <summary>
		/// Gets the priority of form.
		/// </summary>
		/// <value>Value <see cref="FormPriority.Low"/>.</value>
		public FormPriority Priority { get { return FormPriority.Low; } }

		/// <summary>
		/// Creates the new <see cref="ManagementForm"/> object.
		/// </summary>
		public IForm CreateInstance()
		{
			return new ManagementForm();
		}

		/// <summary>
		/// Gets the copy of extension instance.
		/// </summary>
		/// <returns>Always null.</returns>
		public IFormInfo Clone()
		{
			return null;
		}

		/// <summary>
		/// Gets the icon associated with form.
		/// </summary>
		/// <value>Always null.</value>
		public Image Icon { get { return null; } }
		#endregion

		#region IExtensionContextInfo Members
		/// <summary>
		/// Gets the description of form.
		/// </summary>
		public string Description { get { return Resources.ManagementFormDescription; } }

		/// <summary>
		/// Gets the names of attributes categories displayed from this form.
		/// </summary>
		public string[] CategoryNames
		{
			// A new array on each call, so no caller can change the list another caller sees.
			get { return new string[] { @"JalmeZo.Crypto certificates center.Library" }; }
		}

		/// <summary>
		/// Gets the names of attributes displayed from this category.
		/// </summary>
		/// <param name="categoryName">The name of form.</param>
		/// <returns>This form does not change visibility status of attributes.</returns>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}
		#endregion

		#region IExtensionInfo Members

		/// <summary>
		/// Returns the same static name that ManagementForm reports as FormUniqueName; keep the two
		/// in step.
		/// </summary>
		string IExtensionContextInfo.UniqueName
		{
			get { return UniqueName; }
		}
		#endregion

		#region INamable members
		/// <summary>
		/// Gets the name of the form to be displayed in JalmeZo Editor application.
		/// </summary>
		public string Name { get { return Resources.ManagementFormName; } }
		#endregion

		#region IFormInfoOverride Members

		/// <summary>
		/// Unique names of the forms this one takes the place of. The last name has no constant. It
		/// is a literal with escaped backslashes and must match the registered name character for
		/// character.
		/// </summary>
		public string[] OverridenFromsUniqueNames
		{
			get
			{
				return new string[] {
				  LibraryForm.UniqueName, 
				  Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer.DocumentTypeContainerForm.UniqueName,
				  Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder.FolderAccessForm.UniqueName,
				  "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Publication\\Access" };
            }
		}

		#endregion

		/// <summary>
		/// Reuses the shared property-panel actions rather than defining commands of its own.
		/// </summary>
		public IActionInfo[] ActionInfos { get { return BasePropertiesControlActions.ActionInfos; } }
	}
}
