#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using String = System.String;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Nomenclature
{
	/// <summary>
	/// Формата за входящо изходящ дневник
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class EntryInplaceForm : BasePropertiesControl
	{
		/// <summary>
		/// Уникално име на формата
		/// </summary>
		public static string UniqueName = typeof(EntryInplaceForm).FullName;

		/// <summary>
		/// Opened in _LoadRecordValues and released in Shutdown. SaveRoutine reads its ACL parent
		/// to build the location text.
		/// </summary>
		private IObjectHolder _AffairHolder; //holder за абстрактната преписка

		private IContainer components;
		private GroupBox _GroupBox;
		private EntryInplaceControl _EntryInplaceControl;
		private TextBox _TextBox_Affair;
		private Label _LabelAffair;
		private Button _Button_Show;
		private TextBox _TextBox_Tome;
		private Label _LabelTome;
		private Label _LabelPage;
		private TextBox _TextBox_Page;
		private TableLayoutPanel _TableLayoutPanelTomeAndPage;
		private Panel _PanelTome;
		private Panel _PanelTomeTextBox;
		private Panel _PanelPage;
		private Panel _PanelPageTextBox;

		/// <summary>
		/// Инициализира нова форма от тип <see cref="EntryInplaceForm"/>.
		/// </summary>
		public EntryInplaceForm()
		{
			// Runs before the two assignments below so they replace the designer values "Sender
			// employee:" and ShallBeReturnedVisible = true.
			InitializeComponent();
			FontApplier.ApplyFont(this);

			_EntryInplaceControl.TextSender = Resources.CopiedOffText;
			_EntryInplaceControl.ShallBeReturnedVisible = false;
		}

		/// <summary>
		/// Уникалното име на формата.
		/// </summary>
		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}

		/// <summary>
		/// Текст за форма от тип Създаване на обект.
		/// </summary>
		protected override string CreationFormText
		{
			get { return Resources.EntryInplaceFormName; }
		}

		/// <summary>
		/// Имена на действия, които трябва да бъдат скрити
		/// </summary>
		protected override string[] StandardActionNamesToHide
		{
			// Deleting the register entry is not offered from this form.
			get { return new[] { StandardActionNames.ActionDeleteObject }; }
		}

		/// <summary>
		/// Връща дали данните от формата могат да бъдат записани.
		/// </summary>
		public override bool CanSave
		{
			get
			{
				// Before activation the textboxes hold no record values, so this form does not
				// block saving.
				if (!Activated)
					return true;
				return base.CanSave && _EntryInplaceControl.CanSave;
			}
		}
		/// <summary>
		/// Настройка за признак че текущия регистър е изменен.
		/// </summary>
		public override bool Dirty
		{
			get
			{
				// Edits in the embedded entry control alone are enough to mark the form dirty.
				return base.Dirty || _EntryInplaceControl.Dirty;
			}
		}

		/// <summary>
		/// Задава сайта на изгледа.
		/// </summary>
		/// <param name="viewSite"></param>
		public override void SetSite(IViewSite viewSite)
		{
			base.SetSite(viewSite);
			_EntryInplaceControl.SetSite(viewSite);
		}

		/// <summary>
		/// Инициализиране на нов обект
		/// </summary>
		/// <param name="newObject">Новият обект, който ще се инициализира</param>
		/// <param name="contextContainerAttribute"></param>
		/// <param name="objectSite">Контекст, който се използва за работа с данните.</param>
		public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			base.InitNewObject(newObject, contextContainerAttribute, objectSite);
			_EntryInplaceControl.InitNewObject(newObject, contextContainerAttribute, objectSite);
		}

		/// <summary>
		/// Активира формата.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// Requires ObjectHolder to be set by the base activation, which is why it runs after
			// base.ActivateRoutine.
			_LoadRecordValues();
		}

		/// <summary>
		/// Зарежда информацията от бизнес обекта в маска и контроли във формата.
		/// </summary>
		/// <param name="loadedObject">Отворен обект за зареждане.</param>
		/// <param name="contextContainerAttribute">Контекст, от който обекта е бил зареден. При Drill атрибут съдържащ OID-a на обекта "контейнер".</param>
		/// <param name="objectSite">Контекст, който се използва за работа с данните.</param>
		public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
			_EntryInplaceControl.LoadObject(loadedObject, contextContainerAttribute, objectSite);
		}

		/// <summary>
		/// Записва информацията в бизнес обекта.
		/// </summary>
		protected override void SaveRoutine()
		{
			base.SaveRoutine();
			// The embedded control saves first because SenderEmployee and Department below are
			// read from it.
			_EntryInplaceControl.Save();
			// An empty tome or page drops its whole segment. For tome "3", Resources.Tome + "3" is
			// inserted; for an empty tome, an empty string is.
			ObjectHolder["Display name"].StringValue =
				string.Format(Resources.EntryDisplayNameFormat,
				              _EntryInplaceControl.SenderEmployee,
				              _TextBox_Affair.Text,
				              _TextBox_Tome.Text != String.Empty ? Resources.Tome + _TextBox_Tome.Text : String.Empty,
				              _TextBox_Page.Text != String.Empty ? Resources.Page + _TextBox_Page.Text : String.Empty,
				              _EntryInplaceControl.Department);
			// The location text is written only when an affair was opened and has an ACL parent.
			// Otherwise the stored value is left unchanged.
			if (_AffairHolder != null)
			{
				IObjectHolder parentFolderHolder = _AffairHolder.ACLParent;
				if (parentFolderHolder != null)
				{
					// For affair "A" in folder "F" this gives "A (F)".
					ObjectHolder[Entry.Attributes.LocationAsText.Tag].StringValue = string.Format("{0} ({1})", _TextBox_Affair.Text, parentFolderHolder.DisplayName);
				}
			}
		}

		/// <summary>
		/// Вика се след успешно записване.
		/// </summary>
		public override void SaveCompleted()
		{
			base.SaveCompleted();
			_EntryInplaceControl.SaveCompleted();
		}

		/// <summary>
		/// Активира формата.
		/// </summary>
		public override void Activate()
		{
			base.Activate();
			_EntryInplaceControl.Activate();
		}

		/// <summary>
		/// Дективира формата.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();
			_EntryInplaceControl.Deactivate();
		}

		/// <summary>
		/// Вика се след инсталиране на формата в контейнера за inplace форми.
		/// </summary>
		/// <param name="inplaceFormView">inplace форма view-то, на която е окачена формата.</param>
		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);
			_EntryInplaceControl.InstallInContainerComplete(inplaceFormView);
		}

		/// <summary>
		/// Деструктира формата.
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();
			_EntryInplaceControl.Shutdown();
			// Unsubscribes before releasing the affair holder, so no handler runs against a
			// released holder.
			_UnadviseOnValuesChanged();
			Disposable.TryDisposeAndClear(ref _AffairHolder);
		}

		/// <summary>
		/// Предизвиква се пред затварянето на приложението
		/// </summary>
		/// <param name="shutdownMode">Причината за затварянето</param>
		/// <returns>Дали формата се затваря веднага</returns>
		public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
		{
			// The embedded control is asked first. The base is consulted only when the control
			// answers Deactivate; any other answer is returned as is.
			ShutdownStatus shutdownStatus = _EntryInplaceControl.QueryShutdown(shutdownMode);
			if (ShutdownStatus.Done != shutdownStatus)
				return shutdownStatus;
			return base.QueryShutdown(shutdownMode);
		}
		/// <summary>
		/// Зарежда стойностите на записа във формата
		/// </summary>
		private void _LoadRecordValues()
		{
			// A missing or unset attribute leaves the textbox as it is.
			IObjectPropertyHolder tome = ObjectHolder[Record.Attributes.Tome.Tag];
			if (tome != null && tome.Exists)
				_TextBox_Tome.Text = tome.StringValue;
			IObjectPropertyHolder page = ObjectHolder[Record.Attributes.Page.Tag];
			if (page != null && page.Exists)
				_TextBox_Page.Text = page.StringValue;
			IObjectPropertyHolder affairProp = ObjectHolder[Record.Attributes.Affair.Tag];
			if (affairProp != null && affairProp.Exists)
			{
				// Opened with the category's "Display name" description, so DisplayName is
				// available for the textbox.
				Disposable.TryDisposeAndClear(ref _AffairHolder);
				_AffairHolder = affairProp.OpenObject(ObjectHolder.Category["Display name"]);
				if (_AffairHolder != null)
					_TextBox_Affair.Text = _AffairHolder.DisplayName;
			}
			// Subscribes only after the textboxes are filled, so loading the values does not
			// trigger ProcessStringValueChanged.
			_AdviseOnValuesChanged();
		}

		/// <summary>
		/// Добавя манипулатор на събитие към контролите
		/// </summary>
		private void _AdviseOnValuesChanged()
		{
			// Activation can repeat. Unsubscribing first keeps each handler attached once.
			_UnadviseOnValuesChanged();
			_EntryInplaceControl.DirtyChanged += _EntryInplaceControl_DirtyChanged;
			_Button_Show.Click += _Button_Show_Click;
			_TextBox_Tome.TextChanged += _TextBox_Tome_TextChanged;
			_TextBox_Page.TextChanged += _TextBox_Page_TextChanged;
		}

		/// <summary>
		/// Изтрива манипулатор на събитие към контролите
		/// </summary>
		private void _UnadviseOnValuesChanged()
		{
			_EntryInplaceControl.DirtyChanged -= _EntryInplaceControl_DirtyChanged;
			_Button_Show.Click -= _Button_Show_Click;
			_TextBox_Tome.TextChanged -= _TextBox_Tome_TextChanged;
			_TextBox_Page.TextChanged -= _TextBox_Page_TextChanged;
		}

		/// <summary>
		/// Сработва когаио се измени dirty flag
		/// </summary>
		/// <param name="sender">_EntryInplaceControl</param>
		/// <param name="e">EventArgs.Empty</param>
		private void _EntryInplaceControl_DirtyChanged(object sender, EventArgs e)
		{
			// Passes the embedded control's dirty change on to the listeners of this form.
			RaiseDirtyChanged(e);
		}

		/// <summary>
		/// Отваря формата на преписката
		/// </summary>
		/// <param name="sender">_Button_Show</param>
		/// <param name="e">EventArgs.Empty</param>
		private void _Button_Show_Click(object sender, EventArgs e)
		{
			// Does nothing for an unloaded record or an unset affair.
			if (ObjectHolder == null || !ObjectHolder[Record.Attributes.Affair.Tag].Exists)
				return;
			IAttributeDescriptionHolder attr = ObjectHolder.Category[Record.Attributes.Affair.Tag];
			if (attr == null)
				return;
			// The affair form is shown modally and disposed when it closes.
			using (IWindowForm documentPropertiesForm =
				FormManager.OpenForm(ObjectHolder.Session, attr,
				                     ObjectHolder[Record.Attributes.Affair.Tag].OID, this, false))
				documentPropertiesForm.ShowModal();
		}

		/// <summary>
		/// Обработва промяната на текста за том
		/// </summary>
		/// <param name="sender">_TextBox_Tome</param>
		/// <param name="e">EventArgs.Empty</param>
		private void _TextBox_Tome_TextChanged(object sender, EventArgs e)
		{
			ProcessStringValueChanged(_TextBox_Tome, "Tome");
		}

		/// <summary>
		/// Обработва промяната на текста за страница
		/// </summary>
		/// <param name="sender">_TextBox_Page</param>
		/// <param name="e">EventArgs.Empty</param>
		private void _TextBox_Page_TextChanged(object sender, EventArgs e)
		{
			ProcessStringValueChanged(_TextBox_Page, "Page");
		}

		/// <summary>
		/// Изпълняванеи на действия от тулбара
		/// </summary>
		/// <param name="actionUniqueName">уникалното име на действието, което трябва да бъде изпълнно</param>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		/// <summary>
		/// Освобождава използваните ресурси.
		/// </summary>
		/// <param name="disposing">true ако се освобождават и управляваните ресурси</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EntryInplaceForm));
			this._TextBox_Tome = new TextBox();
			this._LabelTome = new Label();
			this._TextBox_Page = new TextBox();
			this._LabelPage = new Label();
			this._GroupBox = new GroupBox();
			this._TableLayoutPanelTomeAndPage = new TableLayoutPanel();
			this._PanelTome = new Panel();
			this._PanelTomeTextBox = new Panel();
			this._PanelPage = new Panel();
			this._PanelPageTextBox = new Panel();
			this._Button_Show = new Button();
			this._TextBox_Affair = new TextBox();
			this._LabelAffair = new Label();
			this._EntryInplaceControl = new EntryInplaceControl();
			this._GroupBox.SuspendLayout();
			this._TableLayoutPanelTomeAndPage.SuspendLayout();
			this._PanelTome.SuspendLayout();
			this._PanelTomeTextBox.SuspendLayout();
			this._PanelPage.SuspendLayout();
			this._PanelPageTextBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TextBox_Tome
			// 
			resources.ApplyResources(this._TextBox_Tome, "_TextBox_Tome");
			this._TextBox_Tome.Name = "_TextBox_Tome";
			// 
			// _LabelTome
			// 
			resources.ApplyResources(this._LabelTome, "_LabelTome");
			this._LabelTome.Name = "_LabelTome";
			// 
			// _TextBox_Page
			// 
			resources.ApplyResources(this._TextBox_Page, "_TextBox_Page");
			this._TextBox_Page.Name = "_TextBox_Page";
			// 
			// _LabelPage
			// 
			resources.ApplyResources(this._LabelPage, "_LabelPage");
			this._LabelPage.Name = "_LabelPage";
			// 
			// _GroupBox
			// 
			this._GroupBox.Controls.Add(this._TableLayoutPanelTomeAndPage);
			this._GroupBox.Controls.Add(this._Button_Show);
			this._GroupBox.Controls.Add(this._TextBox_Affair);
			this._GroupBox.Controls.Add(this._LabelAffair);
			this._GroupBox.Controls.Add(this._EntryInplaceControl);
			resources.ApplyResources(this._GroupBox, "_GroupBox");
			this._GroupBox.Name = "_GroupBox";
			this._GroupBox.TabStop = false;
			// 
			// _TableLayoutPanelTomeAndPage
			// 
			resources.ApplyResources(this._TableLayoutPanelTomeAndPage, "_TableLayoutPanelTomeAndPage");
			this._TableLayoutPanelTomeAndPage.Controls.Add(this._PanelTome, 0, 0);
			this._TableLayoutPanelTomeAndPage.Controls.Add(this._PanelTomeTextBox, 1, 0);
			this._TableLayoutPanelTomeAndPage.Controls.Add(this._PanelPage, 2, 0);
			this._TableLayoutPanelTomeAndPage.Controls.Add(this._PanelPageTextBox, 3, 0);
			this._TableLayoutPanelTomeAndPage.Name = "_TableLayoutPanelTomeAndPage";
			// 
			// _PanelTome
			// 
			this._PanelTome.Controls.Add(this._LabelTome);
			resources.ApplyResources(this._PanelTome, "_PanelTome");
			this._PanelTome.Name = "_PanelTome";
			// 
			// _PanelTomeTextBox
			// 
			this._PanelTomeTextBox.Controls.Add(this._TextBox_Tome);
			resources.ApplyResources(this._PanelTomeTextBox, "_PanelTomeTextBox");
			this._PanelTomeTextBox.Name = "_PanelTomeTextBox";
			// 
			// _PanelPage
			// 
			this._PanelPage.Controls.Add(this._LabelPage);
			resources.ApplyResources(this._PanelPage, "_PanelPage");
			this._PanelPage.Name = "_PanelPage";
			// 
			// _PanelPageTextBox
			// 
			this._PanelPageTextBox.Controls.Add(this._TextBox_Page);
			resources.ApplyResources(this._PanelPageTextBox, "_PanelPageTextBox");
			this._PanelPageTextBox.Name = "_PanelPageTextBox";
			// 
			// _Button_Show
			// 
			resources.ApplyResources(this._Button_Show, "_Button_Show");
			this._Button_Show.Name = "_Button_Show";
			this._Button_Show.UseVisualStyleBackColor = true;
			// 
			// _TextBox_Affair
			// 
			resources.ApplyResources(this._TextBox_Affair, "_TextBox_Affair");
			this._TextBox_Affair.Name = "_TextBox_Affair";
			this._TextBox_Affair.ReadOnly = true;
			// 
			// _LabelAffair
			// 
			resources.ApplyResources(this._LabelAffair, "_LabelAffair");
			this._LabelAffair.Name = "_LabelAffair";
			// 
			// _EntryInplaceControl
			// 
			resources.ApplyResources(this._EntryInplaceControl, "_EntryInplaceControl");
			this._EntryInplaceControl.CreateNewDisplayName = true;
			this._EntryInplaceControl.EditOnlyDocumentTypeNoteAndDate = true;
			this._EntryInplaceControl.FormManager = null;
			((Control)this._EntryInplaceControl).Name = "_EntryInplaceControl";
			this._EntryInplaceControl.ReadOnly = false;
			this._EntryInplaceControl.ShallBeReturnedVisible = true;
			this._EntryInplaceControl.ShowRetunedData = false;
			this._EntryInplaceControl.TextSender = "Sender employee:";
			// 
			// EntryInplaceForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._GroupBox);
			this.Name = "EntryInplaceForm";
			this._GroupBox.ResumeLayout(false);
			this._GroupBox.PerformLayout();
			this._TableLayoutPanelTomeAndPage.ResumeLayout(false);
			this._PanelTome.ResumeLayout(false);
			this._PanelTome.PerformLayout();
			this._PanelTomeTextBox.ResumeLayout(false);
			this._PanelTomeTextBox.PerformLayout();
			this._PanelPage.ResumeLayout(false);
			this._PanelPage.PerformLayout();
			this._PanelPageTextBox.ResumeLayout(false);
			this._PanelPageTextBox.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
