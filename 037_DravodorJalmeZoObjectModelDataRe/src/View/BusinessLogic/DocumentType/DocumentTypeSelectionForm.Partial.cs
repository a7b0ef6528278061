/*
 * Specializes the shared selection form for document types. It browses folders by default and
 * hides the standard delete and create-new actions. After every base button update, it also hides
 * the create-object action. The form's stored identity comes from the static UniqueName.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
	#region Using Directives

	using System.ComponentModel;
	using System.Windows.Forms;	
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;

	#endregion

	[Browsable(false), ToolboxItem(false)]
	public partial class DocumentTypeSelectionForm : ObjectContainer.ObjectContainerSelectionForm2.ObjectContainerSelectionForm2
	{
		public DocumentTypeSelectionForm()
		{
			InitializeComponent();

			DefaultContainerContentsTag = Folders.Tag;
		}

		protected override string[] StandardActionNamesToHide
		{
			get
			{
				return new string[]
				{
					Plugins.StandardActionNames.ActionDeleteObject,
					Plugins.StandardActionNames.ActionCreateNewObject
				};
			}
		}

		/// <summary>
		/// Runs after the base update, so this visibility choice wins each time the buttons are
		/// refreshed.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			IAction actionCreateObject = _FindActionByName(ActionCreateObjectName);

			if (actionCreateObject != null)
			{
				actionCreateObject.Visible = false;
			}
		}

		/// <summary>
		/// Returns null while no action manager exists, so callers must check.
		/// </summary>
		private IAction _FindActionByName(string name)
		{
			if (_ActionManager == null)
			{
				return null;
			}

			return _ActionManager.FindAction(name);
		}

		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		public static string UniqueName = "DocumentTypeSelectionForm"; 
	}
}
