/*
 * Configures the inplace editor for signature visa route points on top of ViseBaseForm. It looks
 * up the signature category by name once an object holder exists, caches it, and uses it both as
 * the category of contained execution points and as the source of the executors grid columns. The
 * route wizard is limited to one user group, and route actions get signature-specific captions. An
 * embedded result-of-approval form view is found once in the inplace form container and is enabled
 * after each object load and action-button refresh, but only while the route is active or closed.
 * Shutdown drops the cached category and view, so a later use looks them up again.
 */
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS;

using Dravodor.JalmeZo.EDMS.Plugins.Routes;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ObjectModel;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;



using Dravodor.TemplateLibrary.Attributes;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema.Groups;

namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{

	/// <summary>
	/// The form is created by preload and bound to the signature task template named here.
	/// </summary>
	[FrameworkControl(FrameworkControlAttribute.CreationInitializationType.ByPreloadForm, "Lib.vise-of-sign-task.template")]
	internal class ViseOfSignatureForm : ViseBaseForm
	{
		/// <summary>
		/// FormUniqueName returns this value, the type's full name.
		/// </summary>
		public static string UniqueName = typeof(ViseOfSignatureForm).FullName;

		/// <summary> провайдер значения итогового решения подписывающего</summary>
		private ResultOfApprovalColumnValueProvider _ResultOfApprovalColumnValueProvider;

		/// <summary> Контейнер компонентов</summary>
		private System.ComponentModel.IContainer components;

		/// <summary> Конструктор </summary>
		public ViseOfSignatureForm()
		{
			// Creates the components container first, so Dispose has something to release whatever
			// happens later in the constructor.
			InitializeComponent();
			ExecutorsLabel = Resource.ViseOfSignatureForm_ExecutorsLabel;
			ShowContent = false;
		}


		/// <summary>
		/// Шаблонное имя визы
		/// </summary>
		protected override string DefaultDisplayName
		{
			get
			{
				return Resource.ViseOfSignatureFormName;
			}
		}

		/// <summary> Название формы</summary>
		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		/// <summary> Заголовок диалога мастера назначения исполнителей</summary>
		protected override string ChooseExecutorsWizardCaption
		{
			get
			{
				return Resource.ViseOfSignatureForm_ChooseExecutorsWizardCaption;
			}
		}

		/// <summary> Заголовок окон сообщений</summary>
		protected override string MessageBoxCaption
		{
			get
			{
				return Resource.ViseOfSignatureFormName;
			}
		}

		/// <summary> Текст вывода в окне подтверждения создания объекта.</summary>
		protected override string CreationFormText
		{
			get
			{
				return Resource.ViseOfSignatureFormName;
			}
		}

		/// <summary> Категория виз подписания </summary>
		private ICategoryDescriptionHolder _SignatureCategory;

		/// <summary> Категория виз подписания </summary>
		private ICategoryDescriptionHolder SignatureCategory
		{
			get
			{
				// Before an object is loaded the getter returns null and caches nothing, so a
				// later call can still resolve the category.
				if (ObjectHolder == null) return null;
				if (_SignatureCategory == null)
				{
					// Looks up a single category name and takes the first match. The result is
					// cached until Shutdown clears the field.
					_SignatureCategory = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.EDMS.Approval.Signature" })[0];
				}

				return _SignatureCategory;
			}
		}

		/// <summary> Название формы для визирующего</summary>
		protected override string ExecutionFormUniqueName
		{
			get
			{
				return Plugins.Approval.SignatureAuthorExecutorFormInfo.UniqueName;
			}
		}

		/// <summary>категория шагов маршрута - вложенная категория в текущую категорию</summary>
		protected override ICategoryDescriptionHolder ContainedExecutionPointCategory
		{
			get
			{
				// Delegates to SignatureCategory, so this is null until an object holder is
				// present.
				return SignatureCategory;
			}
		}

		/// <summary> Запрос о том, нужно ли закрыть ВИЗУ.\отменить закрытие.</summary>
		/// <returns>Если возвращается [Да] - пользователь подтверждает закрытие визы. [Нет] - пользователь отменяет закрытие визы.</returns>
		protected override DialogResult QueryClosePoint()
		{
			// The user's Yes or No is returned unchanged; the base form decides what to do with
			// it.
			return MessageBox.Show(Resource.ViseOfSignatureForm_CloseApprovalQuestion, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary> Инициализация колонок</summary>
		protected override void InitColumns()
		{
			// Column setup waits until the object, the signature category and the grid control all
			// exist. An early call is a no-op, and a later call can complete it.
			if (ObjectHolder == null || SignatureCategory == null || _ExecutorsContainerControl == null) return;

			// Columns are added only to an empty grid, so repeated calls leave one set of columns
			// instead of duplicating them.
			if (_ExecutorsContainerControl.Columns.Count == 0)
			{
				//Категория визы
				_ExecutorsContainerControl.Columns.Add(SignatureCategory["Category"]);

				//Исполнитель внутри категории визы
				var containedExecutor = _ExecutorsContainerControl.Columns.Add(SignatureCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]);
				containedExecutor.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				// Replaces the executor attribute's own caption with the signature-specific
				// header.
				containedExecutor.DisplayName = Resource.ViseOfSignatureForm_ExecutorOfSignature;

				//Дата назначения срока исполнения внутри категории визы
				var containedControlDate = _ExecutorsContainerControl.Columns.Add(SignatureCategory[PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]);
				containedControlDate.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Отчет о подписи внутри категории визы
				var containedExecutionReport = _ExecutorsContainerControl.Columns.Add(SignatureCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT]);
				containedExecutionReport.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Дата отчета внутри категории визы
				var containedReportDate = _ExecutorsContainerControl.Columns.Add(SignatureCategory[PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE]);
				containedReportDate.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Дата просмотра внутри категории визы
				var containedExaminationDate = _ExecutorsContainerControl.Columns.Add(SignatureCategory[RoutePoint.Attributes.ExecutorExaminationDate.Tag]);
				containedExaminationDate.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Колонка результата рассмотрения (результат визы) - внутри категории визы
				_ResultOfApprovalColumnValueProvider = new ResultOfApprovalColumnValueProvider(_ExecutorsContainerControl.DefaultColumnValueProvider);
				// The grid's default value provider is handed to the wrapper, and the wrapper
				// becomes the grid's active provider. It is stored in a field.
				_ExecutorsContainerControl.ColumnValueProvider = _ResultOfApprovalColumnValueProvider;
			}
		}

		/// <summary>Загрузка текущих значений объекта в элементы управления</summary>
		protected override void LoadControlsValues()
		{
			// Base loading runs first, so _Author already holds the stored value before it is
			// tested.
			base.LoadControlsValues();

			// Only a new object with no author, outside design mode, gets a default author: the
			// user the session acts as. An existing author is never overwritten.
			if (IsNew && _Author.Value == null && !IsDesignMode)
			{
				_Author.Value = ObjectHolder.Session.ActAsUserOID;
			}
		}

		/// <summary>Перевод формы в состояние пригодное для удаления</summary>
		public override void Shutdown()
		{
			// Clearing both caches makes the next use after reload repeat the category and
			// form-view lookups.
			base.Shutdown();
			_SignatureCategory = null;
			_InplaceFormViewResultOfApprovalForm = null;
		}

		/// <summary>
		/// Every refresh of the action buttons also re-syncs the embedded decision form, because
		/// both depend on the route state.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			_UpdataResultOfApprovalFormState();
		}

		public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			// The route state is known only after base loading, so the embedded form is synced
			// afterward.
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			_UpdataResultOfApprovalFormState();
		}

		/// <summary>
		/// Включеная форма [Принять решение] из контейнера форм
		/// </summary>
		private IInplaceFormView _InplaceFormViewResultOfApprovalForm;
		/// <summary>
		/// Включеная форма [Принять решение] из контейнера форм
		/// </summary>
		private IInplaceFormView InplaceFormViewResultOfApprovalForm
		{
			get
			{
				// The container search runs only while the cache is empty and a container exists.
				if (_InplaceFormViewResultOfApprovalForm == null && InplaceFormCollectionContainer != null)
				{
					var collection = InplaceFormCollectionContainer.FindFormView(Plugins.Approval.ResultOfApprovalFormInfo.UniqueName);
					// Caches the view only when exactly one view has the result-of-approval name.
					// With zero or several matches the property returns null, and it searches
					// again on the next access.
					if (collection != null && collection.Length == 1)
					{
						_InplaceFormViewResultOfApprovalForm = collection[0];
					}
				}
				return _InplaceFormViewResultOfApprovalForm;
			}
		}

		private void _UpdataResultOfApprovalFormState()
		{
			// Without a single embedded decision form there is nothing to toggle.
			if (InplaceFormViewResultOfApprovalForm == null) return;

			// The decision form is usable while the route is running or after it has closed, and
			// disabled in any other route state.
			bool isEnabled = IsRouteActive || IsRouteClosed;
			// Activate is called only on the transition from disabled to enabled, and before
			// Enabled is set. A form that is already enabled is not reactivated on every refresh.
			if (!InplaceFormViewResultOfApprovalForm.Enabled && isEnabled)
			{
				InplaceFormViewResultOfApprovalForm.Activate();
			}
			InplaceFormViewResultOfApprovalForm.Enabled = isEnabled;
		}

		protected override void InitializeRouteWizard(IRouteWizard routeWizard)
		{
			// Base setup runs first, and the group restriction is then applied to the department
			// control so only members of the signing group can be picked.
			base.InitializeRouteWizard(routeWizard);

			//Выбираем только пользователей, чьи подразделения состоят в группе
			routeWizard.DepartmentControl.RestrictUserGroup = Groups.AuthorityDocumentsSign.OID;

		}

		/// <summary> Инициализация кнопок</summary>
		protected override void InitializeActionsButtons()
		{
			// The base creates the actions, so they must exist before they can be renamed here.
			base.InitializeActionsButtons();

			RenameAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose, Resource.ViseOfSignatureForm_ActionCloseText, Resource.ViseOfSignatureForm_ActionCloseDescription);

			// Both notification actions use one resource string as their text and also as their
			// description.
			RenameAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyStepClosed, Resource.ActionNotifyStepClosedTextForViseOfSignature, Resource.ActionNotifyStepClosedTextForViseOfSignature);
			RenameAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed, Resource.ActionNotifyPointClosedTextForViseOfSignature, Resource.ActionNotifyPointClosedTextForViseOfSignature);

			// Each lookup may return null when the action or the action manager is absent, and
			// that action's captions are then left as they are.
			var actionAdd = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionAdd);
			if (actionAdd != null)
			{
				actionAdd.Text = Resource.ViseOfSignatureForm_ActionAddText;
				actionAdd.Description = Resource.ViseOfSignatureForm_ActionAddDescription;
			}

			var actionEdit = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionEdit);
			if (actionEdit != null)
			{
				actionEdit.Text = Resource.ViseOfSignatureForm_ActionEditText;
				actionEdit.Description = Resource.ViseOfSignatureForm_ActionEditDescription;
			}

			var actionDelete = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionDelete);
			if (actionDelete != null)
			{
				actionDelete.Text = Resource.ViseOfSignatureForm_ActionDeleteText;
				actionDelete.Description = Resource.ViseOfSignatureForm_ActionDeleteDescription;
			}

			var ctionStart = _FindActionByName(ActionNames.ActionStartRouteOnSave);
			if (ctionStart != null)
			{
				ctionStart.Text = Resource.ViseOfSignatureForm_ActionStartRouteOnSaveName;
				ctionStart.Description = Resource.ViseOfSignatureForm_ActionStartRouteOnSaveDescription;
			}
		}

		/// <summary> Поиск действия по имени</summary>
		private IAction _FindActionByName(string name)
		{
			// Returns null when no action manager exists yet, so callers skip renaming instead of
			// failing.
			if (_ActionManager == null) return null;
			return _ActionManager.FindAction(name);
		}

		/// <summary> Текст SelectedActionText для результата рассмотрения [Согласовано]</summary>
		protected override string ApprovalAgreementText_Agree
		{
			get
			{
				return Resource.ViseOfSignatureForm_AgreementText_Agree;
			}
		}

		/// <summary> Текст SelectedActionText для результата рассмотрения [НЕ согласовано]</summary>
		protected override string ApprovalAgreementText_NotAgree
		{
			get
			{
				return Resource.ViseOfSignatureForm_AgreementText_NotAgree;
			}
		}

		/// <summary>Запуск действия</summary>
		public override void ActionPerform(string actionUniqueName)
		{
			// Adds no behavior; every action is handled by the base form.
			base.ActionPerform(actionUniqueName);
		}

		/// <summary> Ресурсы, занятые контролом</summary>
		/// <param name="disposing">истина, если управляемые ресурсы должны быть удалены; иначе ложь.</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose. The base dispose runs
			// in both cases.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> Инициализация компонентов</summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
	}
}
