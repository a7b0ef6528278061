/*
 * Adds the delete-objects-of-system command to the in-place forms held by the same container, and
 * carries it out. Init hides the command for actor dictionary, group and user categories (or
 * categories inherited from them), and also when the server setting is absent or false; otherwise
 * it subscribes to each view's activation. On activation, a separator and the command are appended
 * to that view's action manager, visible only to members of either of two groups. Running the
 * command asks for confirmation, takes the selection of the first activated view that has one,
 * lets the server expand it and deletes the result; Shutdown detaches handlers and clears the
 * cached views.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.DeleteObjectsOfSystem
{
	/// <summary>
	/// Форма, основанная на внутреннем наборе форм.
	///  Форма предназначена для вставки команд в контейнер внутренних форм.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class ObjectContainerPhantomInplaceForm : BasePropertiesControl
	{
		/// <summary>
		/// One name serves three lookups: the FUIS action in this form's own manager, an already
		/// installed copy in a container form's manager, and the routing in ActionPerform; the
		/// field is writable, so changing it affects all three.
		/// </summary>
		public static string ActionDeleteObjectsName = "ActionDeleteObjectsOfSystem";

		/// <summary>
		/// Views cached by FormsView on first read and cleared by Shutdown; the activation handler
		/// and the delete action read this field directly, so they work on whatever list Init
		/// loaded.
		/// </summary>
		IInplaceFormView[] _FormsView;

		/// <summary>
		/// Set by Init before any view is subscribed and reset by Shutdown; while it is true the
		/// activation handler installs nothing.
		/// </summary>
		bool _HideCommand;

		private IContainer components = null;

		/// <summary>
		/// No visible control of its own: the class only contributes a command to the action
		/// managers of sibling forms.
		/// </summary>
		public override Control Control
		{
			get
			{
				return null;
			}
		}

		protected override string FormUniqueName
		{
			get
			{
				return ObjectContainerPhantomInplaceFormInfo.UniqueName;
			}
		}

		public ObjectContainerPhantomInplaceForm()
		{
			this.InitializeComponent();
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);
			this._HideCommand = false;

			// Without a holder or a category, both checks are skipped and the views are
			// subscribed, which leaves the final decision to the group check in _InstallCommand.
			if (objectHolder != null && objectHolder.Category != null)
			{
				//основной критерий отсутствия команды—инвариант: отсутствие команды на папках и пользователях
				ICategoryDescriptionHolder category = objectHolder.Category;

				if (category.IsOrInheritedFrom(Categories.CategoryActorsDictionaryOID)
					|| category.IsOrInheritedFrom(Categories.CategoryGroupOID)
					|| category.IsOrInheritedFrom(Categories.CategoryUserOID))
				{
					this._HideCommand = true;
					return;
				}

				//если значение свойства отсутствует или равно false - команда скрыта, в противном случае значение true - команда видима
				using (IObjectHolder settingsObject = 
					objectHolder.Session.OpenObject(Settings.ObjectID, new TPropertyTag[] { Settings.Attributes.DisplayRemoveFromSystemCommand.Tag }))
				{
					bool isVisibleCommand = false; //сначала должна быть false
					IObjectPropertyHolder displayRemoveFromSystemCommand = settingsObject[Settings.Attributes.DisplayRemoveFromSystemCommand.Tag];
					if (displayRemoveFromSystemCommand != null && displayRemoveFromSystemCommand.Exists)
					{
						isVisibleCommand = displayRemoveFromSystemCommand.BoolValue;
					}

					if (!isVisibleCommand)
					{
						this._HideCommand = true;
						return;
					}
				}
			}

			//здесь необходимо формировать view только после инициализации _HideCommand, 
			//т.к. в формировании участвует _FormView_OnInplaceFormActivated
			var views = this.FormsView;
			// Removing before adding keeps a single subscription per view when Init runs again on
			// the same instance, because the cached views survive until Shutdown.
			if (views != null && views.Length > 0)
			{
				for (int i = 0; i < views.Length; i++)
				{
					views[i].OnInplaceFormActivated -= this._FormView_OnInplaceFormActivated;
					views[i].OnInplaceFormActivated += this._FormView_OnInplaceFormActivated;
				}
			}
		}

		/// <summary>
		/// Raised by any subscribed view; it handles every cached view already activated,
		/// unsubscribing it first so each view gets the command at most once. Forms that are not
		/// container forms, or whose manager is not an ActionManager, pass null, and
		/// _InstallCommand then does nothing.
		/// </summary>
		private void _FormView_OnInplaceFormActivated()
		{
			if (_FormsView == null)
			{
				return;
			}
			if (this._HideCommand)
			{
				//не запрашивать view лишний раз
				return;
			}
			for (int i = 0; i < _FormsView.Length; i++)
			{
				if (_FormsView[i] != null)
				{
					if (_FormsView[i].WasActivated)
					{
						_FormsView[i].OnInplaceFormActivated -= this._FormView_OnInplaceFormActivated;

						IObjectContainerInplaceForm containerForm = _FormsView[i].InplaceForm as IObjectContainerInplaceForm;
						ActionManager objectModelActionManager = null;
						if (containerForm != null)
						{
							if (containerForm.ActionManager is ActionManager)
							{
								objectModelActionManager = containerForm.ActionManager as ActionManager;
							}
						}
						//если команда уже установлена на ContainerInplaceForm - то вставлять и искать данную команду в FUIS не нужно-  команда уже установлена
						this._InstallCommand(objectModelActionManager);
					}
				}
			}
		}

		/// <summary>
		/// An empty array is cached as well, so views added to the container later are not seen
		/// until Shutdown clears the cache.
		/// </summary>
		IInplaceFormView[] FormsView
		{
			get
			{
				if (_FormsView != null)
				{
					return _FormsView;
				}

				IInplaceFormView[] views = null;

				views = _GetInplaceFormView(base.InplaceFormCollectionContainer);

				_FormsView = views;

				return views;
			}
		}

		private IInplaceFormView[] _GetInplaceFormView(IInplaceFormCollectionContainer container)
		{
			List<IInplaceFormView> views = new List<IInplaceFormView>();

			foreach (object ob in container)
			{
				if (ob is IInplaceFormView)
				{
					var view = ob as IInplaceFormView;
					views.Add(view);
				}
			}

			return views.ToArray();
		}

		void _InstallCommand(ActionManager objectModelActionManager)
		{
			if (objectModelActionManager == null)
			{
				return;
			}

			//команда уже установлена или устанавливается в текущий момент в ContainerInplaceForm
			if (objectModelActionManager.FindAction(ActionDeleteObjectsName) != null)
			{
				return;
			}

			// The command itself comes from this form's own FUIS action manager; if it is not
			// found there, nothing is installed.
			Dravodor.FUIS.Action action = _FindFUISActionByName(base._ActionManager, ActionDeleteObjectsName);

			if (action == null)
			{
				return;
			}
			// result[0] and result[1] are read as the answers for the two group OIDs in the order
			// passed; membership in either group makes the command visible and enabled and makes
			// its separator visible, though the separator is never shown in the toolbar.
			bool[] result = base.Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentRemoveFromSystemGroup });
			bool needVisible = (result[0] || result[1]);

			action.Enabled = needVisible;
			action.Visible = needVisible;

			Dravodor.FUIS.Action sepAction = BasePropertiesControl.ActionSeparator;
			sepAction.VisibleInToolbar = false;
			sepAction.Visible = needVisible;

			objectModelActionManager.AppendAction(sepAction);
			objectModelActionManager.AppendAction(action);
		}

		/// <summary>
		/// Any dialog result other than Cancel goes on to delete; closing the dialog window also
		/// yields Cancel.
		/// </summary>
		void _ActionDeleteObjects_Perform()
		{
			bool cancel = false;
			using (DeleteObjectsOfSystemForm form = new DeleteObjectsOfSystemForm())
			{
				if (form.ShowDialog() == DialogResult.Cancel)
				{
					cancel = true;
				}
			}

			if (cancel == true)
			{
				return;
			}

			// Only the first activated view with a selection is used; selections in any later
			// views are ignored.
			OID[] selectedObjects = null;
			//смотрим активные представления в контексте команды 
			for (int i = 0; i < _FormsView.Length; i++)
			{
				if (_FormsView[i].WasActivated)
				{
					ISelectionProvider selection = _FormsView[i].InplaceForm as ISelectionProvider;

					if (selection != null)
					{
						int index = selection.GetFirstSelectedIndex();

						if (index == -1)
						{
							//если в этом представлении никто не выделен - смотрим следующее
							continue;
						}

						List<OID> selectObjects = new List<OID>();
						// Walks the selection chain until the next index is negative: for selected
						// rows 2 and 5, the OIDs of rows 2 and then 5 are added, and the loop ends
						// when the index after 5 is negative.
						do
						{
							selectObjects.Add(selection.GetObjectOID(index));

							int nextIndex = selection.GetNextSelectedIndex(index);

							if (nextIndex < 0)
							{
								break;
							}

							index = nextIndex;
						} while (true);

						if (selectObjects.Count > 0)
						{
							selectedObjects = selectObjects.ToArray();
							break;
						}
					}
				}
			}

			if (selectedObjects == null || selectedObjects.Length == 0)
			{
				//если никто не выделен - то удалять некого, поэтому выходим
				return;
			}

			this._DeleteSelectedObjectsProcessing(selectedObjects);
		}

		/// <summary>
		/// The selected OIDs go to the server, and only the OID list it returns is deleted; a null
		/// or empty reply deletes nothing. Any exception is shown in an error form, and the wait
		/// cursor ends with the using block either way.
		/// </summary>
		void _DeleteSelectedObjectsProcessing(OID[] objectsToRemove)
		{
			using (new SystemWaitCursor())
			{
				try
				{
					//получить от сервера потомков 
					OID[] objectToDelete = base.Session.BusinessLogicManager.GetChildObjectsForDeleteObjects(objectsToRemove);
					
					if (objectToDelete == null || objectToDelete.Length == 0)
					{
						return;
					}
					//удалить выделенных объектов
					base.Session.ObjectDataManager.DeleteObjects(objectToDelete);
				}
				catch (System.Exception ex)
				{
					ExceptionForm.ShowException(ex, Resources.DeleteOfSystemText);
				}
			}
		}

		/// <summary>
		/// Detaches from every cached view and drops the cache, so the next Init enumerates the
		/// container again and resubscribes.
		/// </summary>
		public override void Shutdown()
		{
			this._HideCommand = false;

			if (_FormsView != null)
			{
				for (int i = 0; i < _FormsView.Length; i++)
				{
					if (_FormsView[i] != null)
					{
						_FormsView[i].OnInplaceFormActivated -= this._FormView_OnInplaceFormActivated;
					}
				}
				//при следующем обращении к свойству FormsView  - заполнится заново
				_FormsView = null;
			}
		}

		/// <summary>
		/// Найти соответствующую команду FUIS по имени команды ObjectModel.
		/// </summary>
		Dravodor.FUIS.Action _FindFUISActionByName(ActionManager actionManager, string name)
		{
			if (actionManager == null)
			{
				return null;
			}

			return actionManager.FindFUISAction(name);
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);

			if (actionUniqueName == ActionDeleteObjectsName)
			{
				this._ActionDeleteObjects_Perform();
				return;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
