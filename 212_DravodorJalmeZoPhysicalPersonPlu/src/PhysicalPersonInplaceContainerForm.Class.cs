/*
 * Adapts the generic preview in-place container to physical persons: it picks which attribute of
 * the current object supplies the listed items, relabels the four action buttons and adjusts their
 * state. ContainerAttribute is re-read from ObjectHolder on every access, so the button updates
 * follow the current object's category. Base initialization and base update always run before the
 * overrides here.
 */
#region

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

#endregion

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
	/// <summary>
	/// Выполняет роль контейнера для отображения внутренних объектов для папок и документов
	/// </summary>
	public partial class PhysicalPersonInplaceContainerForm
		: Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm.PreviewInplaceContainerForm
	{
		#region Fields
		/// <summary>
		/// Holds the full type name, e.g.
		/// Dravodor.JalmeZo.PhysicalPerson.Plugin.PhysicalPersonInplaceContainerForm, and is what
		/// FormUniqueName returns.
		/// </summary>
		public static string UniqueName = typeof(PhysicalPersonInplaceContainerForm).FullName;
		#endregion

		#region Properties
		public override IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
				// Yields null when there is no object; an object whose category is or inherits
				// from the folder category uses its records attribute, and any other object falls
				// back to the document correspondents attribute.
				return ObjectHolder == null ? null :
					ObjectHolder.Category.IsOrInheritedFrom(ExternalModules.PhysicalPerson.Schema.Folder.Category.OID)
					? ObjectHolder.Category[ExternalModules.PhysicalPerson.Schema.Folder.Attributes.Records.Tag]
					: ObjectHolder.Category[Document.Attributes.PhysicalPeronsCorrespondents.Tag];
			}
		}
		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}
		#endregion

		#region Implementation
		protected override void InitializeActionsButtons()
		{
			// Base setup runs first so the texts, images and descriptions assigned below replace
			// the base ones.
			base.InitializeActionsButtons();

			_ActionAppendReference.Description = Resources.PhysicalPersonInplaceContainerForm_ActionAdd_Description;
			_ActionAppendReference.Image = Resources.image_PhysicalPerson_Add;
			_ActionAppendReference.Text = Resources.PhysicalPersonInplaceContainerForm_ActionAdd_Text;

			_ActionCreateObject.Description = Resources.CreateNameDiscription;
			_ActionCreateObject.Image = Resources.businessman_add_small_16;
			_ActionCreateObject.Text = Resources.CreateName;

			_ActionOpenObject.Image = Resources.image_PhysicalPerson_Show;
			_ActionOpenObject.Description = Resources.PhysicalPersonInplaceContainerForm_ActionEdit_Description;
			_ActionOpenObject.Text = Resources.PhysicalPersonInplaceContainerForm_ActionEdit_Text;

			_ActionDeleteReference.Description = Resources.PhysicalPersonInplaceContainerForm_ActionDelete_Description;
			_ActionDeleteReference.Image = Resources.image_PhysicalPerson_Delete;
			_ActionDeleteReference.Text = Resources.PhysicalPersonInplaceContainerForm_ActionDelete_Text;
		}
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

			// Only for the correspondents attribute: creation is switched off while appending an
			// existing reference is forced visible and enabled, overriding the state the base
			// update set.
			if (ContainerAttribute != null && PropertyTag.Equals(ContainerAttribute.Tag, Document.Attributes.PhysicalPeronsCorrespondents.Tag))
			{
				if (_ActionCreateObject != null)
					_ActionCreateObject.Enabled = false;
				if (_ActionAppendReference != null)
				{
					_ActionAppendReference.Visible = true;
					_ActionAppendReference.Enabled = true;
				}
			}
		}
		#endregion
	}
}
