/*
 * Lets the user choose which data storage provider configurator a server instance should use, then
 * chains the wizard into that configurator's own pages. With more than one configurator it builds
 * one radio button and one label per configurator, laid out after the designer's sample controls.
 * With exactly one configurator the page removes itself when shown. On showing, it preselects the
 * instance's current provider. On validation it creates the chosen configurator's pages once and
 * caches them, and it shares a single site object bound to the instance. As an action it writes
 * the chosen provider to the instance, saving the previous values first so that a rollback can put
 * them back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера;

using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.FUIS.ActionProgress;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	internal class СтраницаВыбораПоставщикаХранилищаДанных: Page, IActionsConfirmationPageSupplier, IActionsSupplier, IAction
	{
		private КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Контроллер _КонтроллерКонфигураторовПоставщиковХранилищДанных;
		private ЭкземплярСервера _ЭкземплярСервера;
		private ФабрикаПоследнихСтраниц _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
		private IConfigurator[] _КонфигураторыПоставщиковХранилищДанных;
		private RadioButton[] _КнопкиВыбораПоставщиковХранилищДанных;
		/// <summary>
		/// Index into both the configurator array and the button array. It starts at 0 and is
		/// updated by CheckedChanged.
		/// </summary>
		private int _ИндексВыбранногоКонфигуратораПоставщикаХранилищаДанных;
		/// <summary>
		/// Reference to the instance analysed last. ShowPage skips the analysis for the same
		/// instance, and ResetPage clears this field to force a new one.
		/// </summary>
		private ЭкземплярСервера _ПоследнийПроанализированныйЭкземплярСервера;
		/// <summary>
		/// Configurator of the provider already stored in the instance. It is null when the
		/// instance names no provider or the name matches no configurator.
		/// </summary>
		private IConfigurator _КонфигураторУстановленногоПоставщикаХранилищаДанныхЭкземпляраСервера;
		private СайтКонфигуратораПоставщикаХранилищаДанных _СайтКонфигуратораПоставщикаХранилищаДанных;
		/// <summary>
		/// Pages created for each configurator, by index. The array is allocated on the first
		/// validation and filled lazily.
		/// </summary>
		private Page[] _СтраницыКонфигураторов;
		private Page _ПоследняяУстановленаяСтраницаКонфигуратора;
		private string _СохранённыйПоставщикДанныхДляЭкземпляраСервера;
		private IConfigurator _СохранённыйКонфигураторДляЭкземпляраСервера;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton _ОбразецКнопкиВыбораПоставщика;
		private System.Windows.Forms.Label _ОбразецМеткиКнопкиВыбораПоставщика;

		private СтраницаВыбораПоставщикаХранилищаДанных()
		{
			InitializeComponent();
			PageDescription = string.Format(Resource.СтраницаВыбораПоставщикаХранилищаДанных_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}

		public СтраницаВыбораПоставщикаХранилищаДанных(
			КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных.Контроллер контроллерКонфигураторовПоставщиковХранилищДанных,
			ЭкземплярСервера экземплярСервера,
			ФабрикаПоследнихСтраниц фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока
		) {
			SuspendLayout();
			InitializeComponent();
			_КонтроллерКонфигураторовПоставщиковХранилищДанных = контроллерКонфигураторовПоставщиковХранилищДанных;
			_ЭкземплярСервера = экземплярСервера;
			_ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока = фабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока;
			_КонфигураторыПоставщиковХранилищДанных = _КонтроллерКонфигураторовПоставщиковХранилищДанных.Конфигураторы;
			// With one configurator the page skips itself in ShowPage, so no buttons are needed
			// and the button array stays null.
			if (_КонфигураторыПоставщиковХранилищДанных.Length > 1)
			{
				_СоздатьЭлементыУправления();
			}
			ResumeLayout();

			PageDescription = string.Format(Resource.СтраницаВыбораПоставщикаХранилищаДанных_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}

		public ЭкземплярСервера ЭкземплярСервера
		{
			get { return _ЭкземплярСервера; }
			set { _ЭкземплярСервера = value; }
		}

		private void _СоздатьЭлементыУправления()
		{
			int длина = _КонфигураторыПоставщиковХранилищДанных.Length;
			if (длина == 0) return;

			int верхняяГраницаПервойКнопки = _ОбразецКнопкиВыбораПоставщика.Location.Y;
			// The vertical gap between the sample button and the sample label is reused for every
			// pair. One element's height is that gap plus the label height.
			int смещениеМеткиОтКнопки = _ОбразецМеткиКнопкиВыбораПоставщика.Location.Y - верхняяГраницаПервойКнопки;
			int длинаЭлементаУправления = смещениеМеткиОтКнопки + _ОбразецМеткиКнопкиВыбораПоставщика.Height;
			// Worked example: Height 300 with 2 configurators gives a step of 100. If an element
			// is 40 high, the first button moves down by 100 - 40/2 = 80. When the step would not
			// fit an element, the pairs are stacked tightly from the sample position.
			int шаг = Height / (длина + 1);
			if (шаг > длинаЭлементаУправления)
			{
				верхняяГраницаПервойКнопки += шаг - длинаЭлементаУправления / 2;
			}
			else
			{
				шаг = длинаЭлементаУправления;
			}

			_КнопкиВыбораПоставщиковХранилищДанных = new RadioButton[длина];
			SuspendLayout();
			for (int i = 0; i < длина; i++)
			{
				IConfigurator конфигураторПоставщикаХранилищаДанных = _КонфигураторыПоставщиковХранилищДанных[i];
				string имяПоставщикаДанных = конфигураторПоставщикаХранилищаДанных.DisplayName;

				RadioButton кнопкаВыбораПоставщика = new RadioButton();
				кнопкаВыбораПоставщика.Anchor = _ОбразецКнопкиВыбораПоставщика.Anchor;
				кнопкаВыбораПоставщика.Font = _ОбразецКнопкиВыбораПоставщика.Font;
				кнопкаВыбораПоставщика.ImageAlign = _ОбразецКнопкиВыбораПоставщика.ImageAlign;
				кнопкаВыбораПоставщика.Size = _ОбразецКнопкиВыбораПоставщика.Size;
				кнопкаВыбораПоставщика.UseVisualStyleBackColor = _ОбразецКнопкиВыбораПоставщика.UseVisualStyleBackColor;
				кнопкаВыбораПоставщика.Location = new Point(_ОбразецКнопкиВыбораПоставщика.Location.X, верхняяГраницаПервойКнопки);
				// The index is stored in Tag so that CheckedChanged can map the button back to its
				// configurator.
				кнопкаВыбораПоставщика.Tag = i;
				// When the configurator supplies a thumbnail, the button shows only the image and
				// the display name appears only in the label.
				Image картинкаКонфигуратора = _КонтроллерКонфигураторовПоставщиковХранилищДанных.ПолучитьПоставщикаПользовательскогоИнтерфейса(конфигураторПоставщикаХранилищаДанных).Thumbnail;
				if (картинкаКонфигуратора == null)
				{
					кнопкаВыбораПоставщика.Text = имяПоставщикаДанных;
				}
				else
				{
					кнопкаВыбораПоставщика.Image = картинкаКонфигуратора;
				}
				кнопкаВыбораПоставщика.CheckedChanged += new System.EventHandler(this.КнопкаВыбораПоставщика_CheckedChanged);
				// The handler is attached first, so checking the first button also sets the
				// selected index to 0.
				if (i == 0) кнопкаВыбораПоставщика.Checked = true;

				Label метка = new Label();
				метка.Anchor = _ОбразецМеткиКнопкиВыбораПоставщика.Anchor;
				метка.AutoEllipsis = _ОбразецМеткиКнопкиВыбораПоставщика.AutoEllipsis;
				метка.Size = _ОбразецМеткиКнопкиВыбораПоставщика.Size;
				метка.Location = new Point(_ОбразецМеткиКнопкиВыбораПоставщика.Location.X, верхняяГраницаПервойКнопки + смещениеМеткиОтКнопки);
				// The sample label's text serves as a format string, with the provider's display
				// name as argument {0}.
				метка.Text = string.Format(_ОбразецМеткиКнопкиВыбораПоставщика.Text, имяПоставщикаДанных);
				// The label keeps its button in Tag, so clicking the label selects that provider.
				метка.Tag = кнопкаВыбораПоставщика;
				метка.MouseClick += new MouseEventHandler(this._МеткаКнопкиВыбораПоставщика_MouseClick);

				Controls.Add(кнопкаВыбораПоставщика);
				Controls.Add(метка);

				_КнопкиВыбораПоставщиковХранилищДанных[i] = кнопкаВыбораПоставщика;

				верхняяГраницаПервойКнопки += шаг;
			}
			ResumeLayout();
		}

		private void _МеткаКнопкиВыбораПоставщика_MouseClick(object sender, MouseEventArgs e)
		{
			Label метка = (Label)sender;
			RadioButton кнопкаВыбораПоставщика = (RadioButton)метка.Tag;
			кнопкаВыбораПоставщика.PerformClick();
		}

		private void КнопкаВыбораПоставщика_CheckedChanged(object sender, EventArgs e)
		{
			_ИндексВыбранногоКонфигуратораПоставщикаХранилищаДанных = (int)((RadioButton)sender).Tag;
		}

		private void СтраницаВыбораПоставщикаХранилищаДанных_ShowPage(object sender, ShowEventArgs e)
		{
			// With a single configurator its index is fixed at 0, and the page takes itself out of
			// the sequence and advances.
			if (_КонфигураторыПоставщиковХранилищДанных.Length == 1)
			{
				_ИндексВыбранногоКонфигуратораПоставщикаХранилищаДанных = 0;
				Master.RemovePage(this);
				Master.MoveNext();
				return;
			}

			_ПроанализироватьЭкземплярСервера();
		}

		private void _ПроанализироватьЭкземплярСервера()
		{
			// Comparison is by reference. Returning to the page for the same instance keeps the
			// user's current choice instead of reselecting the stored provider.
			if (ЭкземплярСервера == _ПоследнийПроанализированныйЭкземплярСервера) return;
			string полноеИмяТипаПоставщикаХранилищаДанных = _ЭкземплярСервера.ПоставщикХранилищаДанных;
			if (!string.IsNullOrEmpty(полноеИмяТипаПоставщикаХранилищаДанных))
			{
				IConfigurator конфигураторПоставщикаДанных = _КонтроллерКонфигураторовПоставщиковХранилищДанных.НайтиКонфигуратор(полноеИмяТипаПоставщикаХранилищаДанных);
				if (конфигураторПоставщикаДанных != null)
				{
					// When the found configurator is not in this page's array (-1), the current
					// selection is left unchanged.
					int индексПоставщикаХранилищаДанных = System.Array.IndexOf(_КонфигураторыПоставщиковХранилищДанных, конфигураторПоставщикаДанных);
					if (индексПоставщикаХранилищаДанных != -1)
					{
						_КнопкиВыбораПоставщиковХранилищДанных[индексПоставщикаХранилищаДанных].Checked = true;
					}
				}
				// Stored even when no configurator matched, which leaves it null.
				_КонфигураторУстановленногоПоставщикаХранилищаДанныхЭкземпляраСервера = конфигураторПоставщикаДанных;
			}
			else
			{
				_КонфигураторУстановленногоПоставщикаХранилищаДанныхЭкземпляраСервера = null;
			}
			_ПоследнийПроанализированныйЭкземплярСервера = ЭкземплярСервера;
		}

		private void СтраницаВыбораПоставщикаХранилищаДанных_ValidatedPage(object sender, EventArgs e)
		{
			Page следующаяСтраница;
			// The first validation allocates the cache, so the pages are always created on that
			// pass.
			if (_СтраницыКонфигураторов == null)
			{
				_СтраницыКонфигураторов = new Page[_КонфигураторыПоставщиковХранилищДанных.Length];
				следующаяСтраница = null;
			}
			else
			{
				следующаяСтраница = _СтраницыКонфигураторов[_ИндексВыбранногоКонфигуратораПоставщикаХранилищаДанных];
			}

			IConfigurator выбранныйКонфигуратор = _ВыбранныйКонфигураторПоставщикаХранилищаДанных;
			if (следующаяСтраница == null)
			{
				if (_СайтКонфигуратораПоставщикаХранилищаДанных == null) _СайтКонфигуратораПоставщикаХранилищаДанных = new СайтКонфигуратораПоставщикаХранилищаДанных(_ЭкземплярСервера);
				IGUISupplier поставщик = _КонтроллерКонфигураторовПоставщиковХранилищДанных.ПолучитьПоставщикаПользовательскогоИнтерфейса(выбранныйКонфигуратор);
				следующаяСтраница = поставщик.CreateWizardPages(_ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока.ПоследниеСтраницы, _СайтКонфигуратораПоставщикаХранилищаДанных);
				_СтраницыКонфигураторов[_ИндексВыбранногоКонфигуратораПоставщикаХранилищаДанных] = следующаяСтраница;
			}
			_СайтКонфигуратораПоставщикаХранилищаДанных.ЭкземплярСервера = _ЭкземплярСервера;
			// If the instance already has a provider and the user picked a different one, the site
			// hides the old connection string from the new configurator. With no installed
			// provider, the flag keeps its previous value.
			if (_КонфигураторУстановленногоПоставщикаХранилищаДанныхЭкземпляраСервера != null)
			{
				_СайтКонфигуратораПоставщикаХранилищаДанных.БлокировкаПолученияСтрокиПодключения = выбранныйКонфигуратор != _КонфигураторУстановленногоПоставщикаХранилищаДанныхЭкземпляраСервера;
			}
			// Pages that connect to a database server get the block's last pages, which are placed
			// after the connection-process page.
			IПодключениеКСерверуБазДанных подключениеКСерверуБазДанных = следующаяСтраница as IПодключениеКСерверуБазДанных;
			if (подключениеКСерверуБазДанных != null)
			{
				подключениеКСерверуБазДанных.СтраницаПроцессаПодключения.СледующиеСтраницыЗаПоследнейСтраницейЭтогоКонфигуратора = _ФабрикаПоследнихСтраницПослеПоследнейСтраницыЭтогоБлока.ПоследниеСтраницы;
			}
			_ПоследняяУстановленаяСтраницаКонфигуратора = следующаяСтраница;

			SetSequence(следующаяСтраница);
		}

		private IConfigurator _ВыбранныйКонфигураторПоставщикаХранилищаДанных
		{
			get { return _КонфигураторыПоставщиковХранилищДанных[_ИндексВыбранногоКонфигуратораПоставщикаХранилищаДанных]; }
		}

		#region Реализация IActionsConfirmationPageSupplier

		public string[] ActionConfirmationDescriptions
		{
			// Both strings use the product name and the currently selected provider's display
			// name, so they follow any later change of selection.
			get { return new string[] { string.Format(Resource.String46, Dravodor.JalmeZo.ApplicationServer.ProductName.Name, _ВыбранныйКонфигураторПоставщикаХранилищаДанных.DisplayName) }; }
		}

		#endregion

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_КнопкиВыбораПоставщиковХранилищДанных = null;
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void СтраницаВыбораПоставщикаХранилищаДанных_ResetPage(object sender, EventArgs e)
		{
			// Clearing the analysed instance makes the next ShowPage run the analysis again.
			_ПоследнийПроанализированныйЭкземплярСервера = null;
			_ПоследняяУстановленаяСтраницаКонфигуратора = null;
		}

		#region Реализация IAction

		public string Description
		{
			get { return string.Format(Resource.String45, Dravodor.JalmeZo.ApplicationServer.ProductName.Name, _ВыбранныйКонфигураторПоставщикаХранилищаДанных.DisplayName); }
		}

		public void BeginTransaction()
		{
			// Remembers the provider name and configurator so a rollback can restore them.
			_СохранённыйПоставщикДанныхДляЭкземпляраСервера = _ЭкземплярСервера.ПоставщикХранилищаДанных;
			_СохранённыйКонфигураторДляЭкземпляраСервера = (IConfigurator)_ЭкземплярСервера.Configurator;
		}

		public void Perform(INotificatable actionProgressNotificatable)
		{
			IConfigurator выбранныйКонфигураторПоставщикаХранилищаДанных = _ВыбранныйКонфигураторПоставщикаХранилищаДанных;
			// Only configurators whose provider assembly directory is null are accepted. Any other
			// one throws before the instance is changed.
			if (выбранныйКонфигураторПоставщикаХранилищаДанных.DatabaseProviderAssemblyDirectory != null)
			{
				throw new System.NotSupportedException();
			}
			// The provider is stored as the string form of the assembly name.
			_ЭкземплярСервера.ПоставщикХранилищаДанных = выбранныйКонфигураторПоставщикаХранилищаДанных.DatabaseProviderAssemblyName.ToString();
			// Rollback restores both the provider name and the configurator.
			_ЭкземплярСервера.Configurator = выбранныйКонфигураторПоставщикаХранилищаДанных;
		}

		public void CommitTransaction()
		{
			// Commit clears only the saved provider name. The saved configurator is left in place.
			_СохранённыйПоставщикДанныхДляЭкземпляраСервера = null;
		}

		public void RollbackTransaction()
		{
			_ЭкземплярСервера.ПоставщикХранилищаДанных = _СохранённыйПоставщикДанныхДляЭкземпляраСервера;
			_ЭкземплярСервера.Configurator = _СохранённыйКонфигураторДляЭкземпляраСервера;
			_СохранённыйПоставщикДанныхДляЭкземпляраСервера = null;
		}

		#endregion

		#region Реализация IActionsSupplier

		public IAction[] Actions
		{
			get
			{
				List<IAction> действия = new List<IAction>();
				// The chosen configurator must implement ITemplatableConfigurator, or the cast
				// throws. Its cleanup actions, if any, come first in the array, and this page's
				// own action is added last.
				IActionsSupplier cleanup = ((ITemplatableConfigurator)_ВыбранныйКонфигураторПоставщикаХранилищаДанных).CreateConfigurationCleanupActionSupplier(_СайтКонфигуратораПоставщикаХранилищаДанных, false);
				if (cleanup != null) действия.AddRange(cleanup.Actions);
				действия.Add(this);
				return действия.ToArray();
			}
		}

		#endregion

		#region Код, автоматически добавленный конструктором компонентов

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаВыбораПоставщикаХранилищаДанных));
			_ОбразецКнопкиВыбораПоставщика = new System.Windows.Forms.RadioButton();
			_ОбразецМеткиКнопкиВыбораПоставщика = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _ОбразецКнопкиВыбораПоставщика
			// 
			resources.ApplyResources(_ОбразецКнопкиВыбораПоставщика, "_ОбразецКнопкиВыбораПоставщика");
			_ОбразецКнопкиВыбораПоставщика.Name = "_ОбразецКнопкиВыбораПоставщика";
			_ОбразецКнопкиВыбораПоставщика.TabStop = true;
			_ОбразецКнопкиВыбораПоставщика.UseVisualStyleBackColor = true;
			// 
			// _ОбразецМеткиКнопкиВыбораПоставщика
			// 
			resources.ApplyResources(_ОбразецМеткиКнопкиВыбораПоставщика, "_ОбразецМеткиКнопкиВыбораПоставщика");
			_ОбразецМеткиКнопкиВыбораПоставщика.AutoEllipsis = true;
			_ОбразецМеткиКнопкиВыбораПоставщика.Name = "_ОбразецМеткиКнопкиВыбораПоставщика";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(_ОбразецКнопкиВыбораПоставщика);
			this.Controls.Add(_ОбразецМеткиКнопкиВыбораПоставщика);
			this.Name = "СтраницаВыбораПоставщикаХранилищаДанных";
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.DatabaseProvider;
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаВыбораПоставщикаХранилищаДанных_ShowPage);
			this.ValidatedPage += new System.EventHandler(this.СтраницаВыбораПоставщикаХранилищаДанных_ValidatedPage);
			this.ResetPage += new System.EventHandler(this.СтраницаВыбораПоставщикаХранилищаДанных_ResetPage);
			this.Controls.SetChildIndex(this._ОбразецМеткиКнопкиВыбораПоставщика, 0);
			this.Controls.SetChildIndex(this._ОбразецКнопкиВыбораПоставщика, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
