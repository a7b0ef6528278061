/*
 * Describes a form shown in place for a container attribute. Once ContainerAttribute is set, the
 * unique name gets that attribute's category and name appended. An automatic priority is also
 * resolved from the attribute's tag, while all other values come from the base description
 * unchanged.
 */
using System;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	internal class CustomContainerFormInfo : CustomFormInfo, IInplaceContainerInfo
	{
		public CustomContainerFormInfo(
			FormContext formContext
			, FormPriority formPriority
			, Type formInstanceType
			, Image image
			, string uniqueName
			, string name
			, string description
			, string[] categoryNames
			, params string[] attributeNames
			) : base(
			formContext
			, formPriority
			, formInstanceType
			, image
			, uniqueName
			, name
			, description
			, categoryNames
			, attributeNames
			)
		{
		}

		#region Public attributes
		/// <summary>
		/// Left null by the constructor. While it is null, UniqueName returns the base name, but an
		/// automatic priority still resolves to 500.
		/// </summary>
		public IAttributeDescriptionHolder ContainerAttribute
		{
			get;
			set;
		}
		#endregion

		#region Overriden properties

		public override string UniqueName
		{
			get
			{
				string formId = base.UniqueName;
				if (ContainerAttribute == null) { return formId; }
				// The original parent category is preferred; ParentCategory is used only when
				// there is none. Example: base name "F", category "Cat" and attribute "Att" give
				// F\Cat\Att.
				if (ContainerAttribute.OriginalParentCategory == null)
				{
					return $@"{formId}\{ContainerAttribute.ParentCategory.Name}\{ContainerAttribute.Name}";
				}
				return $@"{formId}\{ContainerAttribute.OriginalParentCategory.Name}\{ContainerAttribute.Name}";
			}
		}

		public override FormPriority Priority
		{
			get
			{
				// Only an automatic priority is resolved here. It becomes 60 when the attribute's
				// tag equals the documents folder tag and 500 otherwise; any explicit priority
				// passes through unchanged.
				if (_FormPriority == FormPriority.Automatic)
				{
					if (this.ContainerAttribute != null && this.ContainerAttribute.Tag.IsEquals(Folder.Attributes.Documents.Tag))
					{
						return (FormPriority)60;
					}
					return (FormPriority)500;
				}
				return base.Priority;
			}
		}

		public override IFormInfo Clone()
		{
			// base.UniqueName is passed so the copy stores the bare name and appends the container
			// suffix itself rather than doubling it. this.Priority is the resolved value, so an
			// automatic priority reaches the copy as a fixed number.
			return new CustomContainerFormInfo(
				this.Context
				, this.Priority
				, this.FormInstanceType
				, this.Icon
				, base.UniqueName
				, this.Name
				, this.Description
				, this.CategoryNames
				, AttributeNames)
				{
					ContainerAttribute = ContainerAttribute,
					OverridenFromsUniqueNames = OverridenFromsUniqueNames
				};
		}
		#endregion
	}
}
