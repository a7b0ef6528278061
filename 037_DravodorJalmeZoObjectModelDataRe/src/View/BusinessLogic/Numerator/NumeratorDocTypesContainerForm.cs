/*
 * Inplace container form that binds to the documents-types attribute of the current object's
 * category and trims the inherited action set. ContainerAttribute gives null until ObjectHolder is
 * set. UpdateActionsButtons works only on an activated form: it lets the base class set up the
 * buttons, then hides preview, disables and hides object creation, and clears forced preview.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
	/// <summary>
	/// Форма редактирования свойств типов документов для которых нумераторы формируются на основе типов документов.
	/// </summary>
	[Browsable(false), ToolboxItem(false)]
	public class NumeratorDocTypesContainerForm : ObjectContainerInplaceForm
	{
		#region Static Members

		/// <summary>
		/// Уникальное имя.
		/// </summary>
		public static string UniqName = typeof(NumeratorDocTypesContainerForm).FullName;

		/// <summary>
		/// Отображаемое имя формы.
		/// </summary>
		public static string FormName = Resources.NumeratorDocTypesFormName;

		/// <summary>
		/// Отображаемое описание формы.
		/// </summary>
		public static string Description = Resources.NumeratorDocTypesFormName;

		#endregion Static Members

		#region Container Attribute

		/// <summary>
		/// Атрибут в объекте.
		/// </summary>
		public override IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
				// With no bound object there is no category to index, so the form reports no
				// attribute.
				if (ObjectHolder == null)
				{
					return null;
				}
				return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag];
			}
		}
		#endregion Container Attribute

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
		}

		protected override void UpdateActionsButtons()
		{
			if (!(this.Activated))
			{
				return;
			}
			// The base update runs first so that the changes below override the visibility and
			// enabled state it sets.
			base.UpdateActionsButtons();

			IAction previewAction = FindActionByName(ObjectContainer.InplaceForm.Actions.PreviewManageButton);

			if (previewAction != null)
			{
				previewAction.Visible = false;
			}

			IAction createDocumentAction = FindActionByName(ObjectContainer.InplaceForm.Actions.CreateObject);
			if (createDocumentAction != null)
			{
				createDocumentAction.Enabled = false;
				createDocumentAction.Visible = false;
			}
			ForceShowFormPreview = false;
		}

		private IAction FindActionByName(string name)
		{
			// Returns null without an action manager; every caller treats a null action as nothing
			// to change.
			if (_ActionManager == null)
			{
				return null;
			}
			return _ActionManager.FindAction(name);
		}
	}
}
