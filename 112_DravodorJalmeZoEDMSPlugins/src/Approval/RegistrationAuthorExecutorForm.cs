/*
 * Adapts the author/executor route form to document registration. The executor becomes the
 * registrator, the executor picker and the collaborators view are limited to the Registers group,
 * and the task type is fixed to Registration. ActivateRoutine creates the registration helper and
 * user getter, and Shutdown later disposes them, so Shutdown must follow activation. When the
 * Agree result is saved, the document is registered first and its formatted number is kept for the
 * agreement text; a failed registration stops the save. Actions, captions and status text are
 * relabelled for registration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.BaseAuthorExecutorForm;
using Dravodor.JalmeZo.EDMS.Plugins.Approval.Registration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.TemplateLibrary.IO;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules;
using Dravodor.JalmeZo.Messaging.Plugin.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using IAction = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	internal class RegistrationAuthorExecutorForm : Routes.BaseAuthorExecutorForm.BaseAuthorExecutorForm
	{
		ObjectDescriptorGetter _UserGetter;

		FormRegistrationHelper _RegistrationHelper;
		IInplaceFormView _CollaboratorsFormView;
		string _RegistrationNumberForReport;

		#region .ctor's

		/// <summary>
		/// Создает экземпляр.
		/// </summary>
		public RegistrationAuthorExecutorForm()
		{
			this.InitializeComponent();
			// The task type selector is hidden because LoadTaskTypeValue and ResolveTaskType set
			// the type themselves.
			this.HideTaskType = true;

			this._LabelExecutor.Text = Resources.Registrator;
			this._LabelReportDate.Text = Resources.RegistrationForm_LabelReportDateText;

			// Resizes the executor label to fit the registrator caption set just above.
			this.ResizeLabel(this._LabelExecutor);
		}

		#endregion

		#region BaseAuthorExecutorForm overrides 
		/// <summary>
		/// Основной бизнес вычисляет тип ПЭП для подписи.
		/// </summary>
		protected override OID CurrentDigitalSignatureType
		{
			get
			{
				// Example: a user who is executor but not author signs with ApprovalReport; an
				// author, whether executor or not, and any other user sign with TaskExecution.
				OID signatureType = SignatureTypes.TaskExecution;

				if (this.IsCurrentUserExcutor == true && this.IsCurrentUserAuthor == false)
				{
					signatureType = SignatureTypes.ApprovalReport;
				}

				return signatureType;
			}
		}

		#endregion

		#region IInplaceForm Members

		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);

			// Looks up the collaborators view by its type's full name; if none is found, the form
			// works without a group filter on collaborators.
			IInplaceFormView[] inplaceFormViews = base.InplaceFormCollectionContainer.FindFormView(typeof(Routes.AccompliceInplaceForm.CollaboratorsInplaceForm).FullName);
			if (inplaceFormViews == null || inplaceFormViews.Length == 0)
			{
				return;
			}

			this._CollaboratorsFormView = inplaceFormViews[0];

			if (this._CollaboratorsFormView == null)
			{
				return;
			}

			// The group filter is applied when that view is first activated, not at this point.
			this._CollaboratorsFormView.OnInplaceFormActivated += new InplaceFormActivationChanged(_CollaboratorsFormView_OnInplaceFormActivated);
		}

		void _CollaboratorsFormView_OnInplaceFormActivated()
		{
			// The handler unsubscribes itself first, so the filter is set only on the first
			// activation.
			this._CollaboratorsFormView.OnInplaceFormActivated -= new InplaceFormActivationChanged(_CollaboratorsFormView_OnInplaceFormActivated);

			Routes.AccompliceInplaceForm.CollaboratorsInplaceForm CollaboratorsInplaceForm = this._CollaboratorsFormView.InplaceForm as Routes.AccompliceInplaceForm.CollaboratorsInplaceForm;
			if (CollaboratorsInplaceForm == null)
			{
				return;
			}

			// Restricts collaborator selection to the Registers group, matching the executor
			// picker.
			CollaboratorsInplaceForm.UserGroupFilter = Groups.Registers;
		}

		#endregion

		protected override string CreationFormText
		{
			get
			{
				return Resources.RegistrationFormName;
			}
		}

		protected override string FormText
		{
			get { return Resources.RegistrationFormName; }
		}

		public override bool IsActionRevisionVisible
		{
			get { return false; }
		}

		#region BaseAuthorExecutorForm Members

		protected override string FormUniqueName
		{
			get { return RegistrationAuthorExecutorFormInfo.UniqueName; }
		}

		#endregion

		protected override void InitializeActionsButtons()
		{
			base.InitializeActionsButtons();
			// Renames the Agree action to the registration caption. If there is no action manager
			// or no such action, the captions stay as the base class set them.
			IAction action = this._FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree);
			if (action != null)
			{
				action.Text = Resources.ActionRegistration;
				action.Description = Resources.ActionRegistration;
			}
		}

		private IAction _FindActionByName(string name)
		{
			if (this._ActionManager == null)
			{
				return null;
			}
			return this._ActionManager.FindAction(name);
		}

		#region BaseAuthorExecutorForm overrides

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// The helper and getter are created here and released in Shutdown;
			// SaveCoordinationData treats a missing helper as a failed registration.
			this._RegistrationHelper = new FormRegistrationHelper(this.ViewSite);
			this._UserGetter = new ObjectDescriptorGetter(base.Session.ExternalModuleManager);
			this._Executor.ObjectDescriptorsGetter = this._UserGetter;

			// This handler is attached here and detached in Shutdown, so activation and shutdown
			// must come in pairs to avoid a doubled handler.
			this._Executor.OnBeforeSelectionFormShow += DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;
		}
		public override void Shutdown()
		{
			this._Executor.OnBeforeSelectionFormShow -= DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;

			Disposable.TryDisposeAndClear(ref this._RegistrationHelper);
			Disposable.TryDisposeAndClear(ref this._UserGetter);

			if (this._CollaboratorsFormView != null)
			{
				// Detaches the activation handler in case the collaborators view was never
				// activated.
				this._CollaboratorsFormView.OnInplaceFormActivated -= new InplaceFormActivationChanged(_CollaboratorsFormView_OnInplaceFormActivated);
			}

			this._CollaboratorsFormView = null;

			base.Shutdown();
		}

		protected override bool SaveCoordinationData(OID oidResult)
		{
			// Only the Agree result triggers registration; other results go straight to the base
			// save.
			if (oidResult.IsEquals(Result.AgreeOID) == true)
			{
				RegistrationInfo regInfo;
				// A missing helper or a failed registration returns false and skips the base save,
				// so the base save never runs for an unregistered Agree.
				if (this._RegistrationHelper == null
					|| this._RegistrationHelper.TryRegistrDocument(base.ObjectHolder, out regInfo) == false)
				{
					return false;
				}

				// Kept for ApprovalAgreementText_Agree, which puts it into the agreement text.
				this._RegistrationNumberForReport = regInfo.FormattedNumber;
			}

			return base.SaveCoordinationData(oidResult);
		}

		protected override void LoadTaskTypeValue()
		{
			// An existing document type property takes precedence. A new object without it gets
			// Registration, and an existing object without it keeps the selector's current value.
			IObjectPropertyHolder docTypeOH = base.ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];
			if (docTypeOH != null && docTypeOH.Exists == true)
			{
				this._TaskType.Value = docTypeOH.OID;
			}
			else if (base.IsNew == true)
			{
				this._TaskType.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Registration;
			}
		}

		protected override void ResolveTaskType()
		{
			// Always Registration, whatever the selector held.
			this._TaskType.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Registration;
		}

		protected override void InitializeControls()
		{
			base.InitializeControls();

			this._Executor.UserGroup = Groups.Registers;
		}

		#endregion

		protected override string DefaultContentForNewDocument
		{
			get { return Resources.RegistrationForm_Registred; }
		}

		#region BaseAuthorExecutorForm overrids

		protected override string CurrentDisplayName
		{
			get
			{
				// Uses the base display name only when the object already has one; otherwise the
				// form name is shown.
				if (base.ObjectHolder != null && base.ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].Exists == true)
				{
					return base.CurrentDisplayName;
				}

				return Resources.RegistrationFormName;
			}
		}

		protected override string ApprovalAgreementText_Agree
		{
			get
			{
				// Example: with number 15/2, the formatted RegistredWithNumber text is returned;
				// before a successful registration, the plain registered text is used.
				if (string.IsNullOrEmpty(this._RegistrationNumberForReport) == false)
				{
					return String.Format(Resources.RegistrationForm_RegistredWithNumber, this._RegistrationNumberForReport);
				}

				return Resources.RegistrationForm_Registred;
			}
		}

		protected override string LabelStatusText
		{
			get
			{
				IObjectPropertyHolder propResult = base.ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];
				// Status text appears only for the Agree result; a missing result or any other
				// result gives an empty string.
				if (propResult == null || propResult.Exists == false)
				{
					return string.Empty;
				}

				if (propResult.OID.IsEquals(Result.AgreeOID) == true)
				{
					return String.Format(Resources.StatusText, Resources.RegistrationForm_Registred);
				}

				return String.Empty;
			}
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Обязательная переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion
	}

}
