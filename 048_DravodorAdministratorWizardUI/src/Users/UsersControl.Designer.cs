namespace Dravodor.AdministratorWizard.UI.Users
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;

	using DS;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.Data.Views;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserAndGroupDeleter;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
	using Dravodor.FUIS.ErrorUI;
	using Dravodor.FUIS.HelpLink;
	using SortOrder = System.Windows.Forms.SortOrder;
	using Attributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes;

	public class UsersControl : UserControl, IHelpLink
	{
		public const string _MaxUserAccounts = "MaxUserAccounts";

		private IDravodorAdministrativeSession _DravodorAdministrativeSession;

		private ContextMenuStrip _ContextMenuStrip;
		private ToolStripItem _ToolStripItemAdd;
		private ToolStripItem _ToolStripItemEdit;
		private ToolStripItem _ToolStripItemDelete;
		private StatusStrip _StatusStrip;

		private Timer _Timer;

		private ICategoryDescriptionHolder _CategoryObject;
		private ICategoryDescriptionHolder _CategorySystem;
		private ICategoryDescriptionHolder _CategoryUser;
		private ICategoryDescriptionHolder _CategoryEmployee;
		private IAttributeDescriptionHolder _UserAttribute;
		private ICategoryDescriptionHolder _UsersAndGroupsDictionary;
		private ICategoryDescriptionHolder _UserCategory;

		private bool _ShowDisabledUsers = false;
		private TableRestriction? _Restriction = null;
		protected OID[] HiddenActorOIDs = null;


		public UsersControl(IDravodorAdministrativeSession dravodorAdministrativeSession, StatusStrip statusStrip)
		{
			InitializeComponent();

			_StatusStrip = statusStrip;
	
			_InitializeContextMenuStrip();

			_DravodorAdministrativeSession = dravodorAdministrativeSession;

			_ShowDisabledUsersCheckBox.Checked = ShowDisabledUsers = false;
			_LoadUserControl();
			_ShowAvailableUsers();

			_ObjectContainerControl.SelectionChanged += _ObjectContainerControl_SelectionChanged;
			_ObjectContainerControl.Selection.SelectedObjectsChoosed += Selection_SelectedObjectsChoosed;
			_FilterTextBox.TextChanged += _FilterTextBox_TextChanged;
			_FilterTextBox.Focus();

			_Timer = new Timer();
			_Timer.Interval = 400;
			_Timer.Tick += _Timer_Tick;
		}

		private void _Timer_Tick(Object sender, EventArgs e)
		{
			this._Timer.Stop();

			this._Filter();
		}


		private void _FilterTextBox_TextChanged(Object sender, EventArgs e)
		{
			this._Timer.Stop();
			this._Timer.Start();
		}

		private void _Filter()
		{
			if (String.IsNullOrWhiteSpace(this._FilterTextBox.Text))
			{
				this.Restriction = null;
			}
			else
			{
				var restrictionHelper = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
					DS.resContent.ConstVal,
					new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(
						JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
						this._FilterTextBox.Text,
						DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal));

				this.Restriction = restrictionHelper.GetTableRestriction();
			}
		}

		/// <summary>
		/// Показывает количество доступных и занятых учетных записей.
		/// </summary>
		private void _ShowAvailableUsers()
		{
			int bitFlagDisabled = 8;
            
			var restriccionDisabled = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.BitMaskRestrictionHelper(
				JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions,
                DS.bmtNEZ.ConstVal, bitFlagDisabled);

            var restriccionDisabledName = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                DS.resBitMask.ConstVal, restriccionDisabled);

            int usersCountAll = _DravodorAdministrativeSession.JalmeZoSession.ObjectDataManager.GetChildrenCount(
                JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID,
                JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer,
                (TableRestriction)restriccionDisabledName);

            // отключенные учетные записи
			var restriccionEnabled = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.BitMaskRestrictionHelper(
				JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions,
                DS.bmtEQZ.ConstVal, bitFlagDisabled);

            var restriccionEnabledName = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                DS.resBitMask.ConstVal, restriccionEnabled);
                

            int usersCountFree = _DravodorAdministrativeSession.JalmeZoSession.ObjectDataManager.GetChildrenCount(
                JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID,
                JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer,
                (TableRestriction)restriccionEnabledName);


            // текущий сеанс
			int usersCountLicense1 = _DravodorAdministrativeSession.JalmeZoSession.Session.AccessControlManager.UserManagment.Users.Length; //кол-во сессий 

			string licenseValue = _DravodorAdministrativeSession.JalmeZoSession.GetLicenseValue(_MaxUserAccounts); // количество лицензированных пользователей

			if (_StatusStrip.Items.Count > 0)
			{
				_StatusStrip.Items.Clear();
			}

			if (licenseValue != null)
			{
				int usersCount = int.Parse(licenseValue);
                int userEnabled = usersCount - usersCountAll;

				if (usersCount > 0)
				{
					_StatusStrip.Items.Add(String.Format(Resources.MaxUserAccountsText, usersCountLicense1, usersCountAll, usersCountFree, usersCount, userEnabled));
				}
				else
				{
					_StatusStrip.Items.Add(String.Format(Resources.MaxUserText, usersCountLicense1, usersCountAll, usersCountFree));
				}
			}
			else
			{
				_StatusStrip.Items.Add(String.Format(Resources.MaxUserText, usersCountLicense1, usersCountAll, usersCountFree));
			}                
		}


		private void Selection_SelectedObjectsChoosed(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_OpenActorForm();
		}

		private void _ObjectContainerControl_SelectionChanged(object sender, EventArgs e)
		{
			_UpdateActionButtons();
		}

		private void _LoadUserControl()
		{
			this._LoadCategoryUserContainer();

			if (_CategoryObject != null && _CategorySystem != null && _CategoryUser != null)
			{
				_ObjectContainerControl.Columns.Add(_CategorySystem[JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);
				((IFieldSettings)_ObjectContainerControl.Columns[0]).Resizable = false;

				_ObjectContainerControl.Columns.Add(_CategoryObject[DravodorAdministratorWizardUI.PropertyTags.PR_DISPLAY_NAME]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				((IFieldSettings)_ObjectContainerControl.Columns[1]).Resizable = false;

				_ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { _ObjectContainerControl.Columns[1] }, new SortOrder[] { SortOrder.Ascending });

				_ObjectContainerControl.Columns.Add(_CategoryUser[DravodorAdministratorWizardUI.PropertyTags.Login]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				((IFieldSettings)_ObjectContainerControl.Columns[2]).Resizable = false;
			}

			if (_CategoryEmployee != null)
			{
				_ObjectContainerControl.Columns.Add(_CategoryEmployee[Attributes.Department.Tag]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				((IFieldSettings)_ObjectContainerControl.Columns[3]).Resizable = false;
			}

			Reload();
		}

		private void _LoadCategoryUserContainer()
		{
			ICategoryDescriptionHolder[] categoryHolders = _DravodorAdministrativeSession.JalmeZoSession.CategoriesManager.FindCategories
				(new string[] { "JalmeZo.System.Object", "JalmeZo.System.Category", "JalmeZo.System.User", "JalmeZo.Business logic.Employee" });

			_CategoryObject = categoryHolders[0];
			_CategorySystem = categoryHolders[1];
			_CategoryUser = categoryHolders[2];
			_CategoryEmployee = categoryHolders[3];
		}

		private void _InitializeContextMenuStrip()
		{
			_ContextMenuStrip = new ContextMenuStrip();

			_ToolStripItemAdd = _ContextMenuStrip.Items.Add(_AddUserToolStripButton.Text, _AddUserToolStripButton.Image);
			_ToolStripItemAdd.Click += _ToolStripItemAdd_Click;

			_ToolStripItemEdit = _ContextMenuStrip.Items.Add(_EditUserToolStripButton.Text, _EditUserToolStripButton.Image);
			_ToolStripItemEdit.Click += _ToolStripItemEdit_Click;

			_ToolStripItemDelete = _ContextMenuStrip.Items.Add(_DeleteUserToolStripButton.Text, _DeleteUserToolStripButton.Image);
			_ToolStripItemDelete.Click += _ToolStripItemDelete_Click;

			_ContextMenuStrip.Opening += _ContextMenuStrip_Opening;
			_ObjectContainerControl.ContextMenuStrip = _ContextMenuStrip;
		}

		protected OID[] SelectedActorOIDs
		{
			get
			{
				int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();

				if (index == -1)
				{
					return new OID[] { Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified };
				}

				List<OID> oids = new List<OID>();

				do
				{
					oids.Add(_ObjectContainerControl.Selection.GetObjectOID(index));
					int lastIndex = _ObjectContainerControl.Selection.GetNextSelectedIndex(index);
					index = lastIndex;
				} while (index >= 0);

				return oids.ToArray();
			}
		}

		private void _AddUserToolStripButton_Click(object sender, EventArgs e)
		{
			_CreateActorForm();
		}

		private void _EditUserToolStripButton_Click(object sender, EventArgs e)
		{
			_OpenActorForm();
		}

		private void _DeleteUserToolStripButton_Click(object sender, EventArgs e)
		{
			_DeleteActors();
		}

		private void _ContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			_UpdateActionButtons();
		}

		private void _ToolStripItemDelete_Click(object sender, EventArgs e)
		{
			_DeleteActors();
		}

		private void _ToolStripItemEdit_Click(object sender, EventArgs e)
		{
			_OpenActorForm();
		}

		private void _ToolStripItemAdd_Click(object sender, EventArgs e)
		{
			_CreateActorForm();
		}

		private void _CreateActorForm()
		{
			_IsShowAD();

			using (IObjectHolder parentOwnerContainer = _DravodorAdministrativeSession.JalmeZoSession.OpenObject(JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
			{
				IObjectHolder objectHolder;

				_DravodorAdministrativeSession.FormManager.CreateNewForm(
					parentOwnerContainer,
					_GetContainerAttribute(),
					_GetCategoryDescription(),
					null,
					false,
					out objectHolder)
					.ShowModal();

				_ShowAvailableUsers();
			}
		}

		/// <summary>
		/// Возвращает атрибут UserContainer объекта ActorsDictionary для интеграции
		/// форм создания и просмотра личных данных с организационной структурой.
		/// </summary>
		private IAttributeDescriptionHolder _GetContainerAttribute()
		{
			return UserAttribute;
		}

		private IAttributeDescriptionHolder UserAttribute
		{
			get
			{
				if (_UserAttribute == null)
				{
					_UserAttribute = UsersAndGroupsDictionary[JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer];
				}

				return _UserAttribute;
			}
		}

		private ICategoryDescriptionHolder UsersAndGroupsDictionary
		{
			get
			{
				if (_UsersAndGroupsDictionary == null)
				{
					_UsersAndGroupsDictionary =
						_DravodorAdministrativeSession.JalmeZoSession.CategoriesManager.GetCategories(
						new OID[] { JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryActorsDictionaryOID })[0];
				}

				return _UsersAndGroupsDictionary;
			}
		}

		/// <summary>
		/// Возвращает категорию сотрудника для управления личными данными сотрудника.
		/// </summary>
		private ICategoryDescriptionHolder _GetCategoryDescription()
		{
			return UserCategory;
		}

		private ICategoryDescriptionHolder UserCategory
		{
			get
			{
				if (_UserCategory == null)
				{
					_UserCategory = _DravodorAdministrativeSession.JalmeZoSession.CategoriesManager
						.GetCategories(new OID[] { JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID })[0];
				}

				return _UserCategory;
			}
		}

		private void _OpenActorForm()
		{
			OID objectToOpenOid = SelectedActorOIDs[0];

			if (objectToOpenOid.IsEmptyOrUnspecified())
			{
				return;
			}

			_IsShowAD();

			_DravodorAdministrativeSession.FormManager.OpenForm(_DravodorAdministrativeSession.JalmeZoSession, null, objectToOpenOid, null, false).ShowModal(this);
			_ShowAvailableUsers();
		}

		private void _DeleteActors()
		{
			OID[] actorOIDs = SelectedActorOIDs;

			if (actorOIDs == null || actorOIDs.Length == 0
				|| (actorOIDs.Length == 1 && actorOIDs[0].IsEmptyOrUnspecified()))
			{
				return;
			}

			_IsShowAD();

			using (ConfirmUsersDeleteForm confirmForm = new ConfirmUsersDeleteForm(_DravodorAdministrativeSession.JalmeZoSession.GetObjectsDisplayNames(actorOIDs)))
			{
				if (confirmForm.ShowDialog() != DialogResult.OK)
				{
					return;
				}
			}

			try
			{
				for (int index = 0; index < actorOIDs.Length; index++)
				{
					_DravodorAdministrativeSession.JalmeZoSession.Session.AccessControlManager.UserManagment.Delete(actorOIDs[index]);
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex, Resources.ProductName);
			}

			_ShowAvailableUsers();
		}

		private void _UpdateActionButtons()
		{
			bool editEnabled = true;
			bool deleteEnabled = true;

			OID[] actorOIDs = SelectedActorOIDs;

            if (actorOIDs == null || actorOIDs.Length == 0 || actorOIDs.Length == 1 && actorOIDs[0].IsEmptyOrUnspecified())
            {
                deleteEnabled = editEnabled = false;
            }

            if (actorOIDs.Length > 1)
			{
				editEnabled = false;
			}

			_ToolStripItemEdit.Enabled = _EditUserToolStripButton.Enabled = editEnabled;
			_ToolStripItemDelete.Enabled = _DeleteUserToolStripButton.Enabled = deleteEnabled;
		}

		private void _ShowDisabledUsersCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ShowDisabledUsers = _ShowDisabledUsersCheckBox.Checked;
		}

		public bool ShowDisabledUsers
		{
			get
			{
				return _ShowDisabledUsers;
			}
			set
			{
				bool needChange = _ShowDisabledUsers != value;
				_ShowDisabledUsers = value;

				if (needChange)
				{
					Reload();
				}
			}
		}

		private void Reload()
		{
			IObjectContainer objectContainer = _DravodorAdministrativeSession.JalmeZoSession
				.OpenMultiParentChildrenObjectsContainer(new OID[] { JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
					new TPropertyTag[] { JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer });
			_ObjectContainerControl.ObjectContainer = objectContainer;

			if (HiddenActorOIDs != null)
			{
				objectContainer.HideObjects(HiddenActorOIDs);
			}

			if (ShowDisabledUsers)
			{
				_ObjectContainerControl.RestrictObjectContainer(Restriction);
			}
			else
			{
				BitMaskRestriction bitMaskRestriction = new BitMaskRestriction();
				bitMaskRestriction.PropertyTag = JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions;
				bitMaskRestriction.BitMaskType = 0;
				bitMaskRestriction.Mask = 8;

				TableRestriction tableRestrictionNested = new TableRestriction();
				ExistRestriction existRestriction = new ExistRestriction();
				existRestriction.PropertyTag = JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions;
				tableRestrictionNested.RestrictionType = 2;
				tableRestrictionNested.Restriction = new object[] { existRestriction };

				TableRestriction tableRestriction = new TableRestriction();
				tableRestriction.RestrictionType = 1;
				tableRestriction.Restriction = new object[] { bitMaskRestriction, tableRestrictionNested };

				TableRestriction searchRestriction = new TableRestriction();
				if (Restriction.HasValue)
				{
					searchRestriction.RestrictionType = 0;
					searchRestriction.Restriction = new object[] { tableRestriction, Restriction.Value };
				}
				else
				{
					searchRestriction = tableRestriction;
				}

				_ObjectContainerControl.RestrictObjectContainer(searchRestriction);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TableRestriction? Restriction
		{
			get
			{
				return _Restriction;
			}
			set
			{
				_Restriction = value;
				Reload();
			}
		}

		#region IHelpLink Members

		public string Url
		{
			get
			{
				return "000000042023799A98C247F89C08BDC292F587DE";
			}
		}

		#endregion

		public void HideActors(params OID[] actorOIDs)
		{
			HiddenActorOIDs = actorOIDs;

			if (_ObjectContainerControl.ObjectContainer == null)
			{
				return;
			}

			_ObjectContainerControl.ObjectContainer.HideObjects(actorOIDs);
		}

		private void UsersControl_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				this._ShowAvailableUsers();
			}
		}

		private void _IsShowAD()
		{
			JalmeZo.ObjectModel.IAdvertisingSession objectModelSession = _DravodorAdministrativeSession.JalmeZoSession as JalmeZo.ObjectModel.IAdvertisingSession;
			if (objectModelSession != null && objectModelSession.AdvertisingManager != null)
			{
				objectModelSession.AdvertisingManager.ShowAdvertisingForm(this);
			}
		}

		/// <summary>
		/// Освобождение неуправляемых ресурсов и управляемых ресурсов.
		/// </summary>
		/// <param name="disposing">
		/// Если значение равно <c>true</c>, то запускает удаление управляемых ресурсов. В противном случае освобождает только неуправляемые ресурсы.
		/// </param>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersControl));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this._FilterPanel = new System.Windows.Forms.Panel();
			this._FilterTextBox = new System.Windows.Forms.TextBox();
			this._FilterLabel = new System.Windows.Forms.Label();
			this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
			this._ToolStrip = new System.Windows.Forms.ToolStrip();
			this._AddUserToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._EditUserToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._DeleteUserToolStripButton = new System.Windows.Forms.ToolStripButton();
			this._ShowDisabledUsersCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this._FilterPanel.SuspendLayout();
			this._ToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			this.splitContainer1.Panel1.Controls.Add(this._FilterPanel);
			// 
			// splitContainer1.Panel2
			// 
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			this.splitContainer1.Panel2.Controls.Add(this._ObjectContainerControl);
			// 
			// _FilterPanel
			// 
			resources.ApplyResources(this._FilterPanel, "_FilterPanel");
			this._FilterPanel.Controls.Add(this._FilterTextBox);
			this._FilterPanel.Controls.Add(this._FilterLabel);
			this._FilterPanel.Name = "_FilterPanel";
			// 
			// _FilterTextBox
			// 
			resources.ApplyResources(this._FilterTextBox, "_FilterTextBox");
			this._FilterTextBox.Name = "_FilterTextBox";
			// 
			// _FilterLabel
			// 
			resources.ApplyResources(this._FilterLabel, "_FilterLabel");
			this._FilterLabel.Name = "_FilterLabel";
			// 
			// _ObjectContainerControl
			// 
			resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
			this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
			this._ObjectContainerControl.IsVerticalSplitterMoved = false;
			this._ObjectContainerControl.LinkedDocumentParentOID = ((OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
			this._ObjectContainerControl.Name = "_ObjectContainerControl";
			this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			this._ObjectContainerControl.SaveSettings = false;
			this._ObjectContainerControl.ShowLinkedDocument = false;
			this._ObjectContainerControl.ViewSite = null;
			// 
			// _ToolStrip
			// 
			resources.ApplyResources(this._ToolStrip, "_ToolStrip");
			this._ToolStrip.ImageScalingSize = new System.Drawing.Size(48, 48);
			this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this._AddUserToolStripButton,
			this._EditUserToolStripButton,
			this._DeleteUserToolStripButton});
			this._ToolStrip.Name = "_ToolStrip";
			// 
			// _AddUserToolStripButton
			// 
			resources.ApplyResources(this._AddUserToolStripButton, "_AddUserToolStripButton");
			this._AddUserToolStripButton.Image = Dravodor.AdministratorWizard.UI.Properties.Resources.user1_add;
			this._AddUserToolStripButton.Name = "_AddUserToolStripButton";
			this._AddUserToolStripButton.Click += new System.EventHandler(this._AddUserToolStripButton_Click);
			// 
			// _EditUserToolStripButton
			// 
			resources.ApplyResources(this._EditUserToolStripButton, "_EditUserToolStripButton");
			this._EditUserToolStripButton.Image = Dravodor.AdministratorWizard.UI.Properties.Resources.user1_edit;
			this._EditUserToolStripButton.Name = "_EditUserToolStripButton";
			this._EditUserToolStripButton.Click += new System.EventHandler(this._EditUserToolStripButton_Click);
			// 
			// _DeleteUserToolStripButton
			// 
			resources.ApplyResources(this._DeleteUserToolStripButton, "_DeleteUserToolStripButton");
			this._DeleteUserToolStripButton.Image = Dravodor.AdministratorWizard.UI.Properties.Resources.user1_delete;
			this._DeleteUserToolStripButton.Name = "_DeleteUserToolStripButton";
			this._DeleteUserToolStripButton.Click += new System.EventHandler(this._DeleteUserToolStripButton_Click);
			// 
			// _ShowDisabledUsersCheckBox
			// 
			resources.ApplyResources(this._ShowDisabledUsersCheckBox, "_ShowDisabledUsersCheckBox");
			this._ShowDisabledUsersCheckBox.Name = "_ShowDisabledUsersCheckBox";
			this._ShowDisabledUsersCheckBox.UseVisualStyleBackColor = true;
			this._ShowDisabledUsersCheckBox.CheckedChanged += new System.EventHandler(this._ShowDisabledUsersCheckBox_CheckedChanged);
			// 
			// UsersControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this._ShowDisabledUsersCheckBox);
			this.Controls.Add(this._ToolStrip);
			this.Name = "UsersControl";
			this.VisibleChanged += new System.EventHandler(this.UsersControl_VisibleChanged);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this._FilterPanel.ResumeLayout(false);
			this._FilterPanel.PerformLayout();
			this._ToolStrip.ResumeLayout(false);
			this._ToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip _ToolStrip;
		private System.Windows.Forms.ToolStripButton _AddUserToolStripButton;
		private System.Windows.Forms.ToolStripButton _EditUserToolStripButton;
		private System.Windows.Forms.ToolStripButton _DeleteUserToolStripButton;
		private System.Windows.Forms.CheckBox _ShowDisabledUsersCheckBox;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Panel _FilterPanel;
		private System.Windows.Forms.Label _FilterLabel;
		private System.Windows.Forms.TextBox _FilterTextBox;
	}
}
