using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS;

using Dravodor.JalmeZo.EDMS.Plugins.Routes;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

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
using Resource = Dravodor.JalmeZo.EDMS.Plugins.Vise.Resource;

namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{

	/// <summary>
	/// Binds the form to its template, which is set up through the preload form.
	/// </summary>
	[FrameworkControl(FrameworkControlAttribute.CreationInitializationType.ByPreloadForm, "Lib.vise-of-approve-task.template")]
	internal class ViseOfApprovalForm : ViseBaseForm
	{
		/// <summary>
		/// The type's full name keys this form. FormUniqueName and
		/// ViseOfApprovalFormInfo.UniqueName both return it, so the form and its plugin info always
		/// agree.
		/// </summary>
		public static string UniqueName = typeof(ViseOfApprovalForm).FullName;

		/// <summary>категория шагов маршрута - вложенная категория в текущую категорию</summary>
		private ICategoryDescriptionHolder _ContainedExecutionPointCategory;

		/// <summary> категория виз согласования </summary>
		private ICategoryDescriptionHolder _ApprovalCategory;

		/// <summary> провайдер значения итогового решения визирующего</summary>
		private ResultOfApprovalColumnValueProvider _ResultOfApprovalColumnValueProvider;

		/// <summary> Контейнер компонентов</summary>
		private System.ComponentModel.IContainer components;

		/// <summary> Конструктор </summary>
		public ViseOfApprovalForm()
		{
			InitializeComponent();
			ExecutorsLabel = Resource.ViseOfApprovalForm_ExecutorsLabel;
			// Content is hidden. The form shows approvers through the executors list and its
			// label.
			ShowContent = false;
		}

		/// <summary> Название формы</summary>
		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		/// <summary> Заголовок окон сообщений</summary>
		protected override string MessageBoxCaption
		{
			get
			{
				return Resource.ViseOfApprovalFormName;
			}
		}

		/// <summary> Текст вывода в окне подтверждения создания объекта.</summary>
		protected override string CreationFormText
		{
			get
			{
				return Resource.ViseOfApprovalFormName;
			}
		}


		/// <summary> Категория виз согласования </summary>
		private ICategoryDescriptionHolder ApprovalCategory
		{
			get
			{
				// With no loaded object there is no session to search, so callers get null and
				// must check it, as InitColumns does.
				if (ObjectHolder == null) return null;
				if (_ApprovalCategory == null)
				{
					// The first match is taken with no check, so the category must exist in the
					// session. It is cached until Shutdown.
					_ApprovalCategory = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.EDMS.Approval.Approval" })[0];
				}

				return _ApprovalCategory;
			}
		}

		/// <summary>
		/// Шаблонное имя визы
		/// </summary>
		protected override string DefaultDisplayName
		{
			get
			{
				return Resource.ViseOfApprovalFormName;
			}
		}

		/// <summary>категория шагов маршрута - вложенная категория в текущую категорию</summary>
		protected override ICategoryDescriptionHolder ContainedExecutionPointCategory
		{
			get
			{
				if (ObjectHolder == null) return null;
				// This reuses the approval category, cached in its own field. Shutdown clears both
				// fields so the next object looks it up again.
				if (_ContainedExecutionPointCategory == null)
				{
					_ContainedExecutionPointCategory = ApprovalCategory;
				}
				return _ContainedExecutionPointCategory;
			}
		}

		/// <summary> Название формы для визирующего</summary>
		protected override string ExecutionFormUniqueName
		{
			get
			{
				return Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm.ExecutionAuthorExecutorFormInfo.UniqueName;
			}
		}

		/// <summary> Запрос о том, нужно ли закрыть ВИЗУ.\отменить закрытие.</summary>
		/// <returns>Если возвращается [Да] - пользователь подтверждает закрытие визы. [Нет] - пользователь отменяет закрытие визы.</returns>
		protected override DialogResult QueryClosePoint()
		{
			// Yes confirms closing the vise and No cancels it. The base form acts on the returned
			// value.
			return MessageBox.Show(Resource.ViseOfApprovalForm_CloseApprovalQuestion, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}


		/// <summary> Инициализация колонок</summary>
		protected override void InitColumns()
		{
			// Returns quietly until the object, the category and the executors list are all
			// present, so it can be called again once they are.
			if (ObjectHolder == null || ApprovalCategory == null || _ExecutorsContainerControl == null) return;

			// Columns are added only into an empty list. A repeated call must not duplicate them.
			if (_ExecutorsContainerControl.Columns.Count == 0)
			{
				//Категория визы
				_ExecutorsContainerControl.Columns.Add(ApprovalCategory["Category"]);

				//Исполнитель внутри категории визы
				var containedExecutor = _ExecutorsContainerControl.Columns.Add(ApprovalCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]);
				// Fill mode shares the list width among these columns instead of sizing them to
				// content.
				containedExecutor.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				containedExecutor.DisplayName = Resource.ViseOfApprovalForm_ExecutorOfApproval;

				//Дата назначения срока исполнения внутри категории визы
				var containedControlDate = _ExecutorsContainerControl.Columns.Add(ApprovalCategory[PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]);
				containedControlDate.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Отчет о исполнении внутри категории визы
				var containedExecutionReport = _ExecutorsContainerControl.Columns.Add(ApprovalCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT]);
				containedExecutionReport.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Дата отчета внутри категории визы
				var containedReportDate = _ExecutorsContainerControl.Columns.Add(ApprovalCategory[PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE]);
				containedReportDate.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Дата просмотра внутри категории визы
				var containedExaminationDate = _ExecutorsContainerControl.Columns.Add(ApprovalCategory[RoutePoint.Attributes.ExecutorExaminationDate.Tag]);
				containedExaminationDate.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

				//Колонка результата рассмотрения (результат визы) - внутри категории визы
				_ResultOfApprovalColumnValueProvider = new ResultOfApprovalColumnValueProvider(_ExecutorsContainerControl.DefaultColumnValueProvider);
				_ExecutorsContainerControl.ColumnValueProvider = _ResultOfApprovalColumnValueProvider;
			}
		}


		/// <summary>Загрузка текущих значений объекта в элементы управления</summary>
		protected override void LoadControlsValues()
		{
			base.LoadControlsValues();

			// Only a new vise with no author, outside the designer, defaults to the user the
			// session acts as. Existing objects keep their stored author.
			if (IsNew && _Author.Value == null && !IsDesignMode)
			{
				_Author.Value = ObjectHolder.Session.ActAsUserOID;
			}
		}


		/// <summary>Перевод формы в состояние пригодное для удаления</summary>
		public override void Shutdown()
		{
			// Base cleanup runs first. The cached categories are then dropped so a reused form
			// does not keep the old session's descriptions.
			base.Shutdown();
			_ApprovalCategory = null;
			_ContainedExecutionPointCategory = null;
		}

		/// <summary> Инициализация кнопок</summary>
		protected override void InitializeActionsButtons()
		{
			base.InitializeActionsButtons();

			// Closing the step and both close notifications get approval-specific wording. Each
			// notification uses the same text for name and description.
			RenameAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose, Resource.ViseOfApprovalForm_ActionCloseText, Resource.ViseOfApprovalForm_ActionCloseDescription);

			RenameAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyStepClosed, Resource.ActionNotifyStepClosedTextForViseOfApproval, Resource.ActionNotifyStepClosedTextForViseOfApproval);
			RenameAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed, Resource.ActionNotifyPointClosedTextForViseOfApproval, Resource.ActionNotifyPointClosedTextForViseOfApproval);

			// An action the manager does not register is skipped, so its default text stays.
			var actionAdd = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionAdd);
			if (actionAdd != null)
			{
				actionAdd.Text = Resource.ViseOfApprovalForm_ActionAddText;
				actionAdd.Description = Resource.ViseOfApprovalForm_ActionAddDescription;
			}

			var actionEdit = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionEdit);
			if (actionEdit != null)
			{
				actionEdit.Text = Resource.ViseOfApprovalForm_ActionEditText;
				actionEdit.Description = Resource.ViseOfApprovalForm_ActionEditDescription;
			}

			var actionDelete = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionDelete);
			if (actionDelete != null)
			{
				actionDelete.Text = Resource.ViseOfApprovalForm_ActionDeleteText;
				actionDelete.Description = Resource.ViseOfApprovalForm_ActionDeleteDescription;
			}

			var ctionStart = _FindActionByName(ActionNames.ActionStartRouteOnSave);
			if (ctionStart != null)
			{
				ctionStart.Text = Resource.ViseOfApprovalForm_ActionStartRouteOnSaveName;
				ctionStart.Description = Resource.ViseOfApprovalForm_ActionStartRouteOnSaveDescription;
			}
		}

		/// <summary> Поиск действия по имени</summary>
		private IAction _FindActionByName(string name)
		{
			// Gives null when there is no action manager, which makes every rename above a no-op.
			if (_ActionManager == null) return null;
			return _ActionManager.FindAction(name);
		}

		/// <summary> Заголовок диалога мастера назначения исполнителей</summary>
		protected override string ChooseExecutorsWizardCaption
		{
			get
			{
				return Resource.ViseOfApprovalForm_ChooseExecutorsWizardCaption;
			}
		}

		/// <summary> Текст SelectedActionText для результата рассмотрения [Согласовано]</summary>
		protected override string ApprovalAgreementText_Agree
		{
			get
			{
				return Resource.ViseOfApprovalForm_AgreementText_Agree;
			}
		}

		/// <summary> Текст SelectedActionText для результата рассмотрения [НЕ согласовано]</summary>
		protected override string ApprovalAgreementText_NotAgree
		{
			get
			{
				return Resource.ViseOfApprovalForm_AgreementText_NotAgree;
			}
		}

		/// <summary>Запуск действия</summary>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		/// <summary> Ресурсы, занятые контролом</summary>
		/// <param name="disposing">истина, если управляемые ресурсы должны быть удалены; иначе ложь.</param>
		protected override void Dispose(bool disposing)
		{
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


	/// <summary>Информация о плагине</summary>
	public class ViseOfApprovalFormInfo : IFormInfoOverride
	{
		#region IFormInfo Members
		/// <summary> Информация о том из каких форм возможно перезаписать форму</summary>
		public string[] OverridenFromsUniqueNames
		{
			// Lets this form replace the in-place container form for a route point's next points.
			get { return new string[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route point\\Next route points" }; }
		}
		public FormContext Context
		{
			get { return FormContext.Inplace; }
		}

		public FormPriority Priority { get { return FormPriority.Low; } }

		/// <summary>Создаем экземпляр плагина(формы)</summary>
		public IForm CreateInstance()
		{
			return new ViseOfApprovalForm();
		}

		public IFormInfo Clone() { return null; }

		/// <summary>Иконка плагина(формы)</summary>
		public System.Drawing.Image Icon { get { return Resource.image_ViseOfApproval; } }

		/// <summary>Уникальное имя плагина(формы)</summary>
		public string UniqueName { get { return ViseOfApprovalForm.UniqueName; } }

		/// <summary>Имя плагина(формы)</summary>
		public string Name { get { return Resource.ViseOfApprovalFormName; } }

		/// <summary>Описание плагина(формы)</summary>
		public string Description { get { return Resource.ViseOfApprovalFormDescription; } }

		/// <summary>Список уникальных имен категорий к которым подключается данный плагин(форма) (плагин(форма) редактирует объекты только этой категории)</summary>
		public string[] CategoryNames
		{
			// The form edits "Vise of approval" objects. The steps listed inside them use the
			// separate "Approval" category looked up above.
			get { return new string[] { "JalmeZo.EDMS.Approval.Vise of approval" }; }
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}


		public IActionInfo[] ActionInfos
		{
			get
			{
				// A new array is built on every read. This form adds no actions of its own beyond
				// those of ViseBaseFormActions.
				var actionInfos = new List<IActionInfo>();
				actionInfos.AddRange(ViseBaseFormActions.ActionInfos);

				return actionInfos.ToArray();
			}
		}
		#endregion
	}
}
