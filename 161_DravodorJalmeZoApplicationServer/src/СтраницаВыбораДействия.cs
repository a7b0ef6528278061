/*
 * Wizard page where the user chooses an action on a server instance and that then routes the
 * wizard to the matching next page. The radio buttons are the only store of the chosen action: the
 * _Действие property reads and writes them. The controller's list-changed event keeps the change
 * and delete choices enabled only while at least one instance exists. After validation the page
 * puts the component-loading page in front of either a lazily built settings page for a new
 * instance or a shared instance-selection page. Through the confirmation interfaces, Perform saves
 * the pending new instance and loads a solution into it, CommitTransaction hands it to the wizard,
 * and RollbackTransaction deletes it.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверJalmeZo;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	// ReSharper disable once InconsistentNaming
	internal partial class СтраницаВыбораДействия
		: Page
		, IActionsConfirmationPageSupplier
		, IActionExecutionPrioritySupplier
	{
		/// <summary>
		/// Each member maps to exactly one radio button through _Действие. ValidatedPage throws
		/// InvalidOperationException for Позже, and ValidatePage handles that choice itself by
		/// cancelling and closing the wizard.
		/// </summary>
		public enum Действия
		{
			СоздатьЭкземплярСервера,
			ИзменитьЭкземплярСервера,
			УдалитьЭкземплярСервера,
			Позже
		}

		// ReSharper disable once SuggestBaseTypeForParameter
		// ReSharper disable once InconsistentNaming
		private readonly РежимРаботы _РежимРаботыМастера;

		// ReSharper disable once InconsistentNaming
		private readonly СтраницаЗагрузки _СтраницаЗагрузкиКомпонентовНастройки;
		
		// ReSharper disable once InconsistentNaming
		private readonly Контроллер _КонтроллерЭкземпляровСервера;

		// ReSharper disable once InconsistentNaming
		private readonly ФабрикаФинишнойСтраницы _ФабрикаФинишнойСтраницы;

		// ReSharper disable once InconsistentNaming
		private СтраницаОбщихНастроекЭкземпляраСервера __СтраницаОбщихНастроекНовогоЭкземпляраСервера;

		// ReSharper disable once InconsistentNaming
		private СтраницаВыбораЭкземпляраСервера __СтраницаВыбораЭкземпляраСервера;

		// ReSharper disable once InconsistentNaming
		private ФабрикаПоследнихСтраниц __ФабрикаПоследнихСтраниц;

		// ReSharper disable once InconsistentNaming
		private ЭкземплярСервера _НовыйЭкземплярСервера;


		/// <summary>
		/// Builds the controls and formats the label texts only; the dependency fields stay null
		/// and no controller subscription is made.
		/// </summary>
		private СтраницаВыбораДействия()
		{
			InitializeComponent();

			// Each label resource is a format string whose placeholder receives the product name.
			_МеткаСозданияНовогоЭкземпляра.Text = string.Format(Resource.МеткаСозданияНовогоЭкземпляра_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_МеткаИзмененияЭкземпляра.Text = string.Format(Resource.МеткаИзмененияЭкземпляра_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_МеткаУдаленияЭкземпляра.Text = string.Format(Resource.МеткаУдаленияЭкземпляра_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}

		/// <summary>
		/// Stores the dependencies, subscribes to the controller's list-changed event, then calls
		/// _ОбновитьСостояниеДействий once so the enabled state matches the current instance list
		/// before any change event arrives.
		/// </summary>
		public СтраницаВыбораДействия(РежимРаботы режимРаботыМастера, Контроллер контроллерЭкземпляровСервера, СтраницаЗагрузки страницаЗагрузкиКомпонентовНастройки, ФабрикаФинишнойСтраницы фабрикаФинишнойСтраницы)
		{
			InitializeComponent();

			_МеткаСозданияНовогоЭкземпляра.Text = string.Format(Resource.МеткаСозданияНовогоЭкземпляра_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_МеткаИзмененияЭкземпляра.Text = string.Format(Resource.МеткаИзмененияЭкземпляра_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_МеткаУдаленияЭкземпляра.Text = string.Format(Resource.МеткаУдаленияЭкземпляра_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);

			_РежимРаботыМастера = режимРаботыМастера;
			_КонтроллерЭкземпляровСервера = контроллерЭкземпляровСервера;
			_СтраницаЗагрузкиКомпонентовНастройки = страницаЗагрузкиКомпонентовНастройки;
			_ФабрикаФинишнойСтраницы = фабрикаФинишнойСтраницы;

			_КонтроллерЭкземпляровСервера.СписокЭкземпляровСервераИзменён += _КонтроллерЭкземпляровСервера_СписокЭкземпляровСервераИзменён;
			_ОбновитьСостояниеДействий();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Unsubscribing before the components are disposed stops the controller from
				// calling back into a page whose controls are gone, and stops its event from
				// keeping the page reachable.
				_КонтроллерЭкземпляровСервера.СписокЭкземпляровСервераИзменён -= _КонтроллерЭкземпляровСервера_СписокЭкземпляровСервераИзменён;

				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// May run from the controller event on another thread; there it re-invokes itself
		/// synchronously through Invoke and returns, so the control changes below run only on the
		/// UI thread.
		/// </summary>
		private void _ОбновитьСостояниеДействий()
		{
			if(InvokeRequired)
			{
				Invoke(new MethodInvoker(_ОбновитьСостояниеДействий));
				return;
			}

			// Only change and delete depend on the instance list; create and Позже are not touched
			// here.
			var естьХотьОдинЭкземплярСервера = !_КонтроллерЭкземпляровСервера.НетНиОдногоЭкземпляраСервера;
			_УстановитьРазрешениеДействия(Действия.ИзменитьЭкземплярСервера, естьХотьОдинЭкземплярСервера);
			_УстановитьРазрешениеДействия(Действия.УдалитьЭкземплярСервера, естьХотьОдинЭкземплярСервера);
			// If a now-disabled action was selected, the selection falls back to create so a
			// disabled button does not stay checked. Example: the last instance disappears while
			// ИзменитьЭкземпляраСервера is checked, so both buttons are disabled and the create
			// button becomes checked.
			if(!естьХотьОдинЭкземплярСервера)
				switch(_Действие)
				{
					case Действия.ИзменитьЭкземплярСервера:
					case Действия.УдалитьЭкземплярСервера:
						_Действие = Действия.СоздатьЭкземплярСервера;
						break;
					case Действия.СоздатьЭкземплярСервера:
					case Действия.Позже:
						break;
				}
		}

		// ReSharper disable once InconsistentNaming
		void _КонтроллерЭкземпляровСервера_СписокЭкземпляровСервераИзменён(object sender, EventArgs e)
		{
			_ОбновитьСостояниеДействий();
		}

		// ReSharper disable once InconsistentNaming
		private Действия _Действие
		{
			// Reads the buttons in a fixed order. The designer starts with the create button
			// checked, so the throw is reached only if no button is checked at all.
			get
			{
				if(_КнопкаСозданияНовогоЭкземпляра.Checked)
					return Действия.СоздатьЭкземплярСервера;
				if(_КнопкаИзмененияЭкземпляра.Checked)
					return Действия.ИзменитьЭкземплярСервера;
				if(_КнопкаУдаленияЭкземпляра.Checked)
					return Действия.УдалитьЭкземплярСервера;
				if(_КнопкаПозже.Checked)
					return Действия.Позже;
				throw new InvalidOperationException();
			}

			// Checking one radio button unchecks its siblings in the same container, which keeps a
			// single action selected.
			set
			{
				switch(value)
				{
					case Действия.СоздатьЭкземплярСервера:
						_КнопкаСозданияНовогоЭкземпляра.Checked = true;
						break;
					case Действия.ИзменитьЭкземплярСервера:
						_КнопкаИзмененияЭкземпляра.Checked = true;
						break;
					case Действия.УдалитьЭкземплярСервера:
						_КнопкаУдаленияЭкземпляра.Checked = true;
						break;
					case Действия.Позже:
						_КнопкаПозже.Checked = true;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		/// <summary>
		/// Enables or disables a button together with its label, so the label that forwards clicks
		/// follows its button.
		/// </summary>
		private void _УстановитьРазрешениеДействия(Действия действие, bool разрешено)
		{
			switch(действие)
			{
				case Действия.СоздатьЭкземплярСервера:
					_КнопкаСозданияНовогоЭкземпляра.Enabled = _МеткаСозданияНовогоЭкземпляра.Enabled = разрешено;
					break;
				case Действия.ИзменитьЭкземплярСервера:
					_КнопкаИзмененияЭкземпляра.Enabled = _МеткаИзмененияЭкземпляра.Enabled = разрешено;
					break;
				case Действия.УдалитьЭкземплярСервера:
					_КнопкаУдаленияЭкземпляра.Enabled = _МеткаУдаленияЭкземпляра.Enabled = разрешено;
					break;
				case Действия.Позже:
					_КнопкаПозже.Enabled = _МеткаПозже.Enabled = разрешено;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		// ReSharper disable once InconsistentNaming
		private void _КнопкаПозже_CheckedChanged(object sender, EventArgs e)
		{
			// This handler also fires when Позже is unchecked, so Finished is cleared again as
			// soon as another action is chosen.
			Finished = _КнопкаПозже.Checked;
		}

		// ReSharper disable once InconsistentNaming
		private void СтраницаВыбораДействия_ShowPage(object sender, ShowEventArgs e)
		{
			// During an installation that is an update, showing this page closes the wizard at
			// once with DialogResult.OK, without any action being chosen.
			if(_РежимРаботыМастера.Действие == РежимРаботы.Действия.Инсталляция && _РежимРаботыМастера.ОбновлениеИнсталляции)
			{
				((Form) Master).DialogResult = DialogResult.OK;
				((Form) Master).Close();
			}
		}

		// ReSharper disable once InconsistentNaming
		private void СтраницаВыбораДействия_ValidatePage(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Choosing Позже cancels validation, marks the page finished and closes the wizard
			// with DialogResult.OK instead of moving on to another page.
			if(_Действие == Действия.Позже)
			{
				e.Cancel = true;
				Finished = true;
				((Form) Master).DialogResult = DialogResult.OK;
				((Form) Master).Close();
			}
		}

		// ReSharper disable once InconsistentNaming
		private ФабрикаПоследнихСтраниц _ФабрикаПоследнихСтраниц
		{
			// Created on first use and then reused; both lazily built follow-up pages receive this
			// same factory.
			get
			{
				if(__ФабрикаПоследнихСтраниц == null)
					__ФабрикаПоследнихСтраниц = new ФабрикаПоследнихСтраниц(_ФабрикаФинишнойСтраницы);
				return __ФабрикаПоследнихСтраниц;
			}
		}

		// ReSharper disable once InconsistentNaming
		public СтраницаОбщихНастроекЭкземпляраСервера _СтраницаОбщихНастроекНовогоЭкземпляраСервера
		{
			// On first access this asks the controller for a new server instance, stores it in
			// _НовыйЭкземплярСервера through the assignment inside the argument list, and builds
			// the settings page for it. Later accesses return the same page until
			// _СброситьНовыйЭкземплярСервера clears it.
			get
			{
				if(__СтраницаОбщихНастроекНовогоЭкземпляраСервера == null)
				{
					__СтраницаОбщихНастроекНовогоЭкземпляраСервера = new СтраницаОбщихНастроекЭкземпляраСервера(_КонтроллерЭкземпляровСервера, _НовыйЭкземплярСервера = _КонтроллерЭкземпляровСервера.СоздатьНовыйЭкземплярСервера(), _СтраницаЗагрузкиКомпонентовНастройки, _ФабрикаПоследнихСтраниц, Действия.СоздатьЭкземплярСервера);
					// In automatic mode, the default instance name and the license file name
					// replace the new instance's values only when they are non-empty.
					if(_РежимРаботыМастера.Авто.Включен)
					{
						if(!string.IsNullOrEmpty(_РежимРаботыМастера.Авто.ИмяЭкземпляраСервераПоУмолчанию))
							_НовыйЭкземплярСервера.Имя = _РежимРаботыМастера.Авто.ИмяЭкземпляраСервераПоУмолчанию;
						if(!string.IsNullOrEmpty(_РежимРаботыМастера.Авто.ИмяФайлаЛицензии))
							_НовыйЭкземплярСервера.ИмяФайлаЛицензии = _РежимРаботыМастера.Авто.ИмяФайлаЛицензии;
					}
				}
				return __СтраницаОбщихНастроекНовогоЭкземпляраСервера;
			}
		}

		/// <summary>
		/// Forgets the settings page and the pending instance. With мягко true the page is only
		/// dropped; otherwise it is disposed and cleared. The instance itself is not deleted here;
		/// only RollbackTransaction calls Удалить.
		/// </summary>
		private void _СброситьНовыйЭкземплярСервера(bool мягко)
		{
			if(мягко)
				__СтраницаОбщихНастроекНовогоЭкземпляраСервера = null;
			else
				Disposable.TryDisposeAndClear(ref __СтраницаОбщихНастроекНовогоЭкземпляраСервера);
			_НовыйЭкземплярСервера = null;
		}

		// ReSharper disable once InconsistentNaming
		private СтраницаВыбораЭкземпляраСервера _СтраницаВыбораЭкземпляраСервера
		{
			// Built once and reused across visits; the chosen action is set on it at each
			// validation rather than passed to its constructor.
			get
			{
				if(__СтраницаВыбораЭкземпляраСервера == null)
					__СтраницаВыбораЭкземпляраСервера = new СтраницаВыбораЭкземпляраСервера(_КонтроллерЭкземпляровСервера, _СтраницаЗагрузкиКомпонентовНастройки, _ФабрикаПоследнихСтраниц);
				return __СтраницаВыбораЭкземпляраСервера;
			}
		}

		// ReSharper disable once InconsistentNaming
		private void СтраницаВыбораДействия_ValidatedPage(object sender, EventArgs e)
		{
			// The component-loading page's displayed page comes first in the sequence, followed by
			// the page for the chosen action.
			var загрузкаКомпонентов = _СтраницаЗагрузкиКомпонентовНастройки.ПолучитьОтображаемуюСтраницу();
			Page следующаяСтраница = null;
			switch(_Действие)
			{
				case Действия.СоздатьЭкземплярСервера:
					следующаяСтраница = _СтраницаОбщихНастроекНовогоЭкземпляраСервера;
					break;
				case Действия.ИзменитьЭкземплярСервера:
				case Действия.УдалитьЭкземплярСервера:
					// Switching to change or delete disposes a settings page and drops the
					// instance prepared by an earlier create choice, so Description and Perform
					// then see null and do nothing.
					_СброситьНовыйЭкземплярСервера(false);
					_СтраницаВыбораЭкземпляраСервера.ВыбранноеДействие = _Действие;
					следующаяСтраница = _СтраницаВыбораЭкземпляраСервера;
					break;
				default:
					throw new InvalidOperationException();
			}

			SetSequence(загрузкаКомпонентов, следующаяСтраница);
		}

		// ReSharper disable once InconsistentNaming
		private void СтраницаВыбораДействия_ResetPage(object sender, EventArgs e)
		{
			// A reset drops the new-instance page without disposing it.
			_СброситьНовыйЭкземплярСервера(true);
		}

		#region Implementation of IActionsConfirmationPageSupplier

		/// <summary>
		/// Reads the radio buttons live, so the result reflects the selection at the moment it is
		/// queried. Only create yields a confirmation line, formatted with the product name; the
		/// other choices return null.
		/// </summary>
		public string[] ActionConfirmationDescriptions
		{
			get
			{
				switch(_Действие)
				{
					case Действия.СоздатьЭкземплярСервера:
						return new[] {string.Format(Resource.String6, Dravodor.JalmeZo.ApplicationServer.ProductName.Name)};
					case Действия.ИзменитьЭкземплярСервера:
					case Действия.УдалитьЭкземплярСервера:
					case Действия.Позже:
						return null;
					default:
						throw new InvalidOperationException();
				}
			}
		}

		/// <summary>
		/// Non-null only while a new instance is pending, that is, after the settings page was
		/// built and before a commit, rollback, reset or switch to change or delete.
		/// </summary>
		public string Description
		{
			get
			{
				return _НовыйЭкземплярСервера != null
						   ? string.Format(Resource.CreatingInProgress, Dravodor.JalmeZo.ApplicationServer.ProductName.Name)
						   : null;
			}
		}

		/// <summary>
		/// Nothing is prepared here; the work happens in Perform and is undone in
		/// RollbackTransaction.
		/// </summary>
		public void BeginTransaction()
		{
		}

		/// <summary>
		/// With no pending instance this does nothing. Otherwise it reads the license file name
		/// before СохранитьИзменения, then loads a solution from a backup file into the saved
		/// instance using that name and the instance's connection string.
		/// </summary>
		public void Perform(INotificatable actionProgressNotificatable)
		{
			if(_НовыйЭкземплярСервера != null)
			{
				var имяФайлаЛицензии = _НовыйЭкземплярСервера.ИмяФайлаЛицензии;
				_НовыйЭкземплярСервера.СохранитьИзменения();
				var загрузкаРешенияВСерверJalmeZo = new ЗагрузкаРешенияВСерверJalmeZo(_РежимРаботыМастера);
				загрузкаРешенияВСерверJalmeZo.ВыполнитьЗагрузкуРешенияИзРезервногоФайла(имяФайлаЛицензии, _НовыйЭкземплярСервера.СтрокаПодключения);
			}
		}

		/// <summary>
		/// Hands the new instance to the wizard as АвтоЭкземплярСервера, then drops the local
		/// references without disposing the settings page.
		/// </summary>
		public void CommitTransaction()
		{
			if(_НовыйЭкземплярСервера != null)
				((Мастер) Master).АвтоЭкземплярСервера = _НовыйЭкземплярСервера;
			_СброситьНовыйЭкземплярСервера(true);
		}

		/// <summary>
		/// Deletes the instance created earlier and then resets softly; with no pending instance
		/// there is nothing to undo.
		/// </summary>
		public void RollbackTransaction()
		{
			if(_НовыйЭкземплярСервера != null)
			{
				_НовыйЭкземплярСервера.Удалить();
				_СброситьНовыйЭкземплярСервера(true);
			}
		}

		#endregion

		#region Implementation of IActionExecutionPrioritySupplier
		/// <summary>
		/// The same value is returned for every selection and state.
		/// </summary>
		public int ActionExecutionPriority
		{
			get { return 100; }
		}
		#endregion

		/// <summary>
		/// Links each label to its radio button through Tag, which _МеткаКнопки_MouseClick depends
		/// on; this linking is skipped in the designer.
		/// </summary>
		private void СтраницаВыбораДействия_Load(object sender, EventArgs e)
		{
			if(DesignMode)
				return;

			_МеткаСозданияНовогоЭкземпляра.Tag = _КнопкаСозданияНовогоЭкземпляра;
			_МеткаИзмененияЭкземпляра.Tag = _КнопкаИзмененияЭкземпляра;
			_МеткаУдаленияЭкземпляра.Tag = _КнопкаУдаленияЭкземпляра;
			_МеткаПозже.Tag = _КнопкаПозже;
		}

		/// <summary>
		/// Uses the Tag set in Load so that clicking a label acts like clicking its radio button,
		/// and selection and CheckedChanged follow as for a direct click.
		/// </summary>
		private void _МеткаКнопки_MouseClick(object sender, MouseEventArgs e)
		{
			var метка = (Label) sender;
			var кнопка = (RadioButton) метка.Tag;
			кнопка.PerformClick();
		}
	}
}
