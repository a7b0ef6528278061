/*
 * A wizard page that lets the user choose how a server instance is deleted: its settings can go to
 * the recycle bin, and its data storage can be removed. The caller assigns the instance, the
 * storage provider configurator, whether the storage exists and any error from that check. Each
 * time the page is shown, the two checkboxes are rebuilt from these values, but only for an
 * instance not already analysed. Reset clears that cache. The page also supplies the deletion
 * actions and their confirmation texts, and is itself the last action; its Perform only marks the
 * instance for recycle-bin deletion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	internal class СтраницаУдаленияЭкземпляраСервера : Page, IActionsSupplier, IActionsConfirmationPageSupplier, IAction
	{
		#region Поля - закрытые

		/// <summary>
		/// Controller passed in by the caller; this page only stores it.
		/// </summary>
		private Контроллер _КонтроллерЭкземпляровСервера;

		private Host.Configurator.КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Контроллер _КонтроллерКонфигураторовПоставщиковХранилищДанных;

		/// <summary>
		/// Supplies the pages that SetSequence appends after this one once the page validates.
		/// </summary>
		private ФабрикаПоследнихСтраниц _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;

		private ЭкземплярСервера _ЭкземплярСервера;

		private DatabaseProvider.Configurator.IConfigurator _КонфигураторПоставщикаХранилищаДанных;

		private bool _ИспользуемоеХранилищеДанныхСуществует;

		private Exception _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных;

		/// <summary>
		/// Last instance for which the checkboxes were rebuilt; null forces a rebuild on the next
		/// show.
		/// </summary>
		private ЭкземплярСервера _ПоследнийПроанализированныйЭкземплярСервера;

		/// <summary>
		/// Created on the first read of Actions that has a configurator, then reused with its
		/// instance replaced on each later read.
		/// </summary>
		private СайтКонфигуратораПоставщикаХранилищаДанных _СайтКонфигуратораПоставщикаХранилищаДанных;

		private IContainer components;

		private CheckBox _ФлажокУдаленияХранилищаДанных;

		private ErrorProvider _ПоставщикИнформации;

		private CheckBox _ФлажокУдаленияВКорзину;

		private Label _МеткаПредупрежденияОбУдаленииХранилищаДанных;

		#endregion

		#region Конструкторы - закрытые

		/// <summary>
		/// Sets up controls and texts only: the controllers, factory and info icon stay unset, so
		/// this instance cannot produce the following pages.
		/// </summary>
		private СтраницаУдаленияЭкземпляраСервера()
		{
			InitializeComponent();

			_ФлажокУдаленияВКорзину.Text = string.Format(Resource.СтраницаУдаленияЭкземпляраСервера_ФлажокУдаленияВКорзину_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_ФлажокУдаленияХранилищаДанных.Text = string.Format(Resource.СтраницаУдаленияЭкземпляраСервера_ФлажокУдаленияХранилищаДанных_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			PageDescription = string.Format(Resource.СтраницаУдаленияЭкземпляраСервера_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}

		#endregion

		#region Конструкторы - открытые

		public СтраницаУдаленияЭкземпляраСервера(Контроллер контроллерЭкземпляровСервера, Host.Configurator.КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Контроллер контроллерКонфигураторовПоставщиковХранилищДанных, ФабрикаПоследнихСтраниц фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока)
		{
			InitializeComponent();
			
			_ФлажокУдаленияВКорзину.Text = string.Format(Resource.СтраницаУдаленияЭкземпляраСервера_ФлажокУдаленияВКорзину_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_ФлажокУдаленияХранилищаДанных.Text = string.Format(Resource.СтраницаУдаленияЭкземпляраСервера_ФлажокУдаленияХранилищаДанных_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			PageDescription = string.Format(Resource.СтраницаУдаленияЭкземпляраСервера_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);

			// The ErrorProvider shows an information icon, so its messages read as notes rather
			// than errors.
			_ПоставщикИнформации.Icon = Properties.Resources.Info;

			_КонтроллерЭкземпляровСервера = контроллерЭкземпляровСервера;
			_КонтроллерКонфигураторовПоставщиковХранилищДанных = контроллерКонфигураторовПоставщиковХранилищДанных;
			_ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока = фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
		}

		#endregion

		#region Методы - закрытые

		/// <summary>
		/// After validation the wizard continues with the pages the factory provides.
		/// </summary>
		private void СтраницаУдаленияЭкземпляраСервера_ValidatedPage(object sender, EventArgs e)
		{
			SetSequence(_ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока.ПоследниеСтраницы);
		}

		#endregion

		#region Свойства - открытые

		public ЭкземплярСервера ЭкземплярСервера
		{
			set { _ЭкземплярСервера = value; }
			get { return _ЭкземплярСервера; }
		}

		public IConfigurator КонфигураторПоставщикаХранилищаДанных
		{
			set { _КонфигураторПоставщикаХранилищаДанных = value; }
			get { return _КонфигураторПоставщикаХранилищаДанных; }
		}

		public bool ИспользуемоеХранилищеДанныхСуществует
		{
			set { _ИспользуемоеХранилищеДанныхСуществует = value; }
			get { return _ИспользуемоеХранилищеДанныхСуществует; }
		}

		public Exception ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных
		{
			set { _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных = value; }
			get { return _ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных; }
		}

		#endregion

		#region Методы - закрытые

		/// <summary>
		/// The == check against the cached instance skips the rebuild when the same instance is
		/// shown again, so checkbox choices survive moving back and forth; ResetPage sets the cache
		/// to null to force it.
		/// </summary>
		private void _ПроанализироватьЭкземплярСервера()
		{
			if (ЭкземплярСервера == _ПоследнийПроанализированныйЭкземплярСервера)
				return;

			_ОбновитьСостояниеФлажкаУдаленияВКорзину();
			_ОбновитьСостояниеФлажкаУдаленияХранилищаДанных();

			_ПоследнийПроанализированныйЭкземплярСервера = ЭкземплярСервера;
		}

		private void _ОбновитьСостояниеФлажкаУдаленияВКорзину()
		{
			// Support depends only on a static property of the instance type, not on the chosen
			// instance.
			bool enabled = ЭкземплярыСервера.ЭкземплярСервера.УдалениеНастроекВКорзинуПоддерживается;

			_ФлажокУдаленияВКорзину.Enabled = enabled;
			if (!enabled)
			{
				_ФлажокУдаленияВКорзину.Checked = false;
				// A disabled checkbox is also unchecked and gets an explanatory note, so a
				// greyed-out checkbox never counts as chosen.
				_ПоставщикИнформации.SetError(_ФлажокУдаленияВКорзину, Host.Configurator.Resource.String30);
			}
			else
			{
				_ПоставщикИнформации.SetError(_ФлажокУдаленияВКорзину, null);
			}
		}

		private void _ОбновитьСостояниеФлажкаУдаленияХранилищаДанных()
		{
			// Unchecked on every rebuild, so a choice made for an earlier instance never carries
			// over to a new one.
			_ФлажокУдаленияХранилищаДанных.Checked = false;

			bool visible = true;
			string error = null;

			bool enabled;
			// No configurator: disabled with the generic note. No check error: enabled only when
			// storage exists, otherwise the same note. NotSupportedException: hidden with no note.
			// Any other error: disabled with a separate note.
			if (_КонфигураторПоставщикаХранилищаДанных == null)
				enabled = false;
			else if (_ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных == null)
				enabled = _ИспользуемоеХранилищеДанныхСуществует;
			else
			{
				// Example: a configurator is set and the check threw NotSupportedException, so
				// visible and enabled are false, the note is cleared and the checkbox is hidden.
				if (_ОшибкаПроизошедшаяПриПроверкеСуществованияИспользуемогоХранилищаДанных is NotSupportedException)
					visible = false;

				enabled = false;
				error = Resource.String29;
			}

			if (!enabled)
			{
				_ФлажокУдаленияХранилищаДанных.Checked = false;
				if (visible)
					_ПоставщикИнформации.SetError(_ФлажокУдаленияХранилищаДанных, error ?? Resource.String28);
				else
					_ПоставщикИнформации.SetError(_ФлажокУдаленияХранилищаДанных, null);
			}
			else 
			{
				_ПоставщикИнформации.SetError(_ФлажокУдаленияХранилищаДанных, null);
			}

			_ФлажокУдаленияХранилищаДанных.Enabled = enabled;
			_ФлажокУдаленияХранилищаДанных.Visible = visible;
		}

		private void СтраницаУдаленияЭкземпляраСервера_ShowPage(object sender, Page.ShowEventArgs e)
		{
			_ПроанализироватьЭкземплярСервера();
		}

		#endregion

		#region Свойства - закрытые

		/// <summary>
		/// Reads the checkbox directly, unlike the recycle-bin property, which marshals to the UI
		/// thread.
		/// </summary>
		private bool _УдалитьХранилищеДанных
		{
			set { _ФлажокУдаленияХранилищаДанных.Checked = value; }
			get { return _ФлажокУдаленияХранилищаДанных.Checked; }
		}
		
		private bool _УдалятьНастройкиЭкземпляраВКорзину
		{
			get
			{
				// Perform and the description properties may be called from a worker thread, so
				// the read is sent through SynchronizeInvoker to the control's thread.
				if (InvokeRequired)
				{
					return TemplateLibrary.SynchronizeInvoker.Invoke(this, () => _УдалятьНастройкиЭкземпляраВКорзину);
				}

				return _ФлажокУдаленияВКорзину.Checked;
			}
		}

		#endregion

		#region Свойства - открытые

		/// <summary>
		/// With a configurator, the order is: stop the service, then the configurator's cleanup
		/// actions, then this page. Without one, the result is only this page.
		/// </summary>
		public IAction[] Actions
		{
			get
			{
				List<IAction> actions = new List<IAction>();

				if (_КонфигураторПоставщикаХранилищаДанных != null)
				{
					if (_СайтКонфигуратораПоставщикаХранилищаДанных == null)
					{
						_СайтКонфигуратораПоставщикаХранилищаДанных = new СайтКонфигуратораПоставщикаХранилищаДанных(_ЭкземплярСервера);
					}
					else
					{
						// Keeps the reused site pointed at whatever instance is current now.
						_СайтКонфигуратораПоставщикаХранилищаДанных.ЭкземплярСервера = _ЭкземплярСервера;
					}

					actions.Add(new ДействиеОстановкиЭкземпляраСервера(_ЭкземплярСервера));
					// The configurator must implement ITemplatableConfigurator or the cast throws;
					// the storage-deletion choice is read at this moment and passed into the
					// cleanup supplier.
					actions.AddRange(((ITemplatableConfigurator)_КонфигураторПоставщикаХранилищаДанных).CreateConfigurationCleanupActionSupplier(_СайтКонфигуратораПоставщикаХранилищаДанных, _УдалитьХранилищеДанных).Actions);
				}
				// The page itself always ends the list, so its recycle-bin marking is always among
				// the returned actions.
				actions.Add(this);

				return actions.ToArray();
			}
		}

		/// <summary>
		/// Yields zero, one or two texts: the recycle-bin text if that box is checked, and the
		/// storage text if storage deletion is chosen and a configurator exists.
		/// </summary>
		public string[] ActionConfirmationDescriptions
		{
			get
			{
				List<string> descriptions = new List<string>();
				
				if (_УдалятьНастройкиЭкземпляраВКорзину)
				{
					descriptions.Add(string.Format(Resource.String26, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));
				}
				if (_УдалитьХранилищеДанных && _КонфигураторПоставщикаХранилищаДанных != null)
				{
					// The configurator must also implement INonTemplatableConfigurator; the text
					// names the storage, derived from the instance connection string, and the
					// provider.
					descriptions.Add(string.Format(Resource.String25, ((INonTemplatableConfigurator)_КонфигураторПоставщикаХранилищаДанных).GetDataStorageDisplayNameFromConnectionString(_ЭкземплярСервера.СтрокаПодключенияПровайдераХранилищаДанных), ((INonTemplatableConfigurator)_КонфигураторПоставщикаХранилищаДанных).DisplayName));
				}

				return descriptions.ToArray();
			}
		}
		
		/// <summary>
		/// Null when settings are not sent to the recycle bin.
		/// </summary>
		public string Description
		{
			get
			{
				if (_УдалятьНастройкиЭкземпляраВКорзину)
				{
					return Host.Configurator.Resource.String24;
				}
				return null;
			}
		}

		#endregion

		#region Методы - открытые

		private void СтраницаУдаленияЭкземпляраСервера_PageShown(object sender, Page.ShowEventArgs e)
		{
			// Redraws both notes once the page is on screen.
			Dravodor.FUIS.ErrorProviderDrawing.Redraw(_ПоставщикИнформации, _ФлажокУдаленияХранилищаДанных);
			Dravodor.FUIS.ErrorProviderDrawing.Redraw(_ПоставщикИнформации, _ФлажокУдаленияВКорзину);
		}

		public void BeginTransaction()
		{
		}

		/// <summary>
		/// Nothing is deleted here; only the instance flag is set, and the empty Begin, Commit and
		/// Rollback methods leave nothing to undo.
		/// </summary>
		public void Perform(INotificatable actionProgressNotificatable)
		{
			if (_УдалятьНастройкиЭкземпляраВКорзину)
			{
				_ЭкземплярСервера.УдалятьНастройкиВКорзину = true;
			}
		}

		public void CommitTransaction()
		{
		}

		public void RollbackTransaction()
		{
		}

		private void СтраницаУдаленияЭкземпляраСервера_ResetPage(object sender, EventArgs e)
		{
			_ПоследнийПроанализированныйЭкземплярСервера = null;
		}

		private void _ОбновитьСостояниеМеткиПредупрежденияОбУдаленииХранилищаДанных()
		{
			// Example: both boxes checked shows the warning; unchecking either one hides it again.
			_МеткаПредупрежденияОбУдаленииХранилищаДанных.Visible = _ФлажокУдаленияХранилищаДанных.Checked && _ФлажокУдаленияВКорзину.Checked;
		}

		private void _ФлажокУдаленияХранилищаДанных_CheckedChanged(object sender, EventArgs e)
		{
			_ОбновитьСостояниеМеткиПредупрежденияОбУдаленииХранилищаДанных();
		}

		private void _ФлажокУдаленияВКорзину_CheckedChanged(object sender, EventArgs e)
		{
			_ОбновитьСостояниеМеткиПредупрежденияОбУдаленииХранилищаДанных();
		}

		#endregion

		#region Код конструктора форм

		/// <summary>
		/// Disposes the container that owns the ErrorProvider before the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаУдаленияЭкземпляраСервера));
			this._МеткаПредупрежденияОбУдаленииХранилищаДанных = new System.Windows.Forms.Label();
			this._ФлажокУдаленияВКорзину = new System.Windows.Forms.CheckBox();
			this._ФлажокУдаленияХранилищаДанных = new System.Windows.Forms.CheckBox();
			this._ПоставщикИнформации = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._ПоставщикИнформации)).BeginInit();
			this.SuspendLayout();
			// 
			// _МеткаПредупрежденияОбУдаленииХранилищаДанных
			// 
			resources.ApplyResources(this._МеткаПредупрежденияОбУдаленииХранилищаДанных, "_МеткаПредупрежденияОбУдаленииХранилищаДанных");
			this._МеткаПредупрежденияОбУдаленииХранилищаДанных.AutoEllipsis = true;
			this._МеткаПредупрежденияОбУдаленииХранилищаДанных.BackColor = System.Drawing.SystemColors.Info;
			this._МеткаПредупрежденияОбУдаленииХранилищаДанных.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._МеткаПредупрежденияОбУдаленииХранилищаДанных.ForeColor = System.Drawing.SystemColors.InfoText;
			this._МеткаПредупрежденияОбУдаленииХранилищаДанных.Image = Properties.Resources.Cool_Error_34x31;
			this._МеткаПредупрежденияОбУдаленииХранилищаДанных.Name = "_МеткаПредупрежденияОбУдаленииХранилищаДанных";
			// 
			// _ФлажокУдаленияВКорзину
			// 
			resources.ApplyResources(this._ФлажокУдаленияВКорзину, "_ФлажокУдаленияВКорзину");
			this._ФлажокУдаленияВКорзину.Checked = true;
			this._ФлажокУдаленияВКорзину.CheckState = System.Windows.Forms.CheckState.Checked;
			this._ФлажокУдаленияВКорзину.Image = Properties.Resources.Recycle_Small;
			this._ФлажокУдаленияВКорзину.Name = "_ФлажокУдаленияВКорзину";
			this._ФлажокУдаленияВКорзину.UseVisualStyleBackColor = true;
			this._ФлажокУдаленияВКорзину.CheckedChanged += new System.EventHandler(this._ФлажокУдаленияВКорзину_CheckedChanged);
			// 
			// _ФлажокУдаленияХранилищаДанных
			// 
			resources.ApplyResources(this._ФлажокУдаленияХранилищаДанных, "_ФлажокУдаленияХранилищаДанных");
			this._ФлажокУдаленияХранилищаДанных.Image = Properties.Resources.Delete_Database;
			this._ФлажокУдаленияХранилищаДанных.Name = "_ФлажокУдаленияХранилищаДанных";
			this._ФлажокУдаленияХранилищаДанных.UseVisualStyleBackColor = true;
			this._ФлажокУдаленияХранилищаДанных.CheckedChanged += new System.EventHandler(this._ФлажокУдаленияХранилищаДанных_CheckedChanged);
			// 
			// _ПоставщикИнформации
			// 
			this._ПоставщикИнформации.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this._ПоставщикИнформации.ContainerControl = this;
			// 
			// СтраницаУдаленияЭкземпляраСервера
			// 
			this.Controls.Add(this._МеткаПредупрежденияОбУдаленииХранилищаДанных);
			this.Controls.Add(this._ФлажокУдаленияВКорзину);
			this.Controls.Add(this._ФлажокУдаленияХранилищаДанных);
			this.Name = "СтраницаУдаленияЭкземпляраСервера";
			resources.ApplyResources(this, "$this");
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаУдаленияЭкземпляраСервера_ShowPage);
			this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаУдаленияЭкземпляраСервера_PageShown);
			this.ValidatedPage += new System.EventHandler(this.СтраницаУдаленияЭкземпляраСервера_ValidatedPage);
			this.ResetPage += new System.EventHandler(this.СтраницаУдаленияЭкземпляраСервера_ResetPage);
			this.Controls.SetChildIndex(this._ФлажокУдаленияХранилищаДанных, 0);
			this.Controls.SetChildIndex(this._ФлажокУдаленияВКорзину, 0);
			this.Controls.SetChildIndex(this._МеткаПредупрежденияОбУдаленииХранилищаДанных, 0);
			((System.ComponentModel.ISupportInitialize)(this._ПоставщикИнформации)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Вложенные классы

		/// <summary>
		/// Action that stops the instance's service; it is placed first in Actions.
		/// </summary>
		private class ДействиеОстановкиЭкземпляраСервера : IAction
		{
			private ЭкземплярСервера _ЭкземплярСервера;

			public ДействиеОстановкиЭкземпляраСервера(ЭкземплярСервера экземплярСервера)
			{
				_ЭкземплярСервера = экземплярСервера;
			}

			public string Description
			{
				// The instance is formatted through its string conversion into the String27
				// template.
				get { return string.Format(Host.Configurator.Resource.String27, _ЭкземплярСервера); }
			}

			public void BeginTransaction()
			{
				
			}

			/// <summary>
			/// The stop is not undone on rollback, because RollbackTransaction is empty.
			/// </summary>
			public void Perform(INotificatable actionProgressNotificatable)
			{
				_ЭкземплярСервера.ОстановитьСлужбу();
			}

			public void CommitTransaction()
			{
				
			}

			public void RollbackTransaction()
			{
				
			}
		}

		#endregion
	}

	/// <summary>
	/// Plain holder of two public fields: whether a service was running and a startup mode string.
	/// </summary>
	public class JalmeZoApplicationServerInstanceDetachedState
	{
		public JalmeZoApplicationServerInstanceDetachedState()
		{
		}

		public bool ServiceWasRunning;
		public string StartupMode;
	}
}
