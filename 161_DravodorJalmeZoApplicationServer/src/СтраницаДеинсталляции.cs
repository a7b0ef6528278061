/*
 * Drives the wizard page that removes the server instances held by the controller and lets the
 * user choose whether their settings are deleted or kept. The page is both the action supplier and
 * the action itself. Perform walks every instance, sets its keep-data flag from the checkbox,
 * removes it, saves the change and reports progress. CommitTransaction does extra work only in
 * update mode. ShowPage and Load apply the silent-mode and AllRemove choices and skip the page
 * when there are no instances or during an update. ValidatedPage queues the finish page after this
 * one, preceded by an actions page only when instances exist.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.FUIS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	/// <summary>
	/// Страница для инициализации удаления выбранных экземпляров сервера.
	/// </summary>
	class СтраницаДеинсталляции: Dravodor.FUIS.Wizard.Page, IActionSupplier, IAction
	{
		/// <summary>
		/// Mode flags read throughout the page: update mode, silent mode and the AllRemove command
		/// value.
		/// </summary>
		private РежимРаботы _РежимРаботыМастера;
		/// <summary>
		/// Source of the instances removed in Perform and of the no-instances check used to skip
		/// the page.
		/// </summary>
		private Контроллер _КонтроллерЭкземпляровСервера;
		private ФабрикаФинишнойСтраницы _ФабрикаФинишнойСтраницы;
		/// <summary>
		/// Its Checked state is data-bound to the DeleteServerConfigurationWhenDeinstalling setting
		/// with OnPropertyChanged, so each change is written to that setting at once; checked means
		/// delete the settings.
		/// </summary>
		private System.Windows.Forms.CheckBox _ФлажокУдаленияНастроекЭкземпляров;
		private System.Windows.Forms.Label _InfoLabel;
		private System.Windows.Forms.PictureBox _WarningPictureBox;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Создаёт и инициализирует новый экземпляр класса СтраницаДеинсталляции.
		/// </summary>
		private СтраницаДеинсталляции()
		{
			InitializeComponent();
			_ФлажокУдаленияНастроекЭкземпляров.Text = string.Format(Resource.ФлажокУдаленияНастроекЭкземпляров_Text,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			PageDescription = string.Format(Resource.СтраницаДеинсталляции_PageDescription,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			PageTitle = string.Format(Resource.СтраницаДеинсталляции_PageTitle,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}

		/// <summary>
		/// Besides the shared UI text, stores the mode, controller and finish-page factory that the
		/// event handlers and Perform rely on.
		/// </summary>
		public СтраницаДеинсталляции(
			РежимРаботы режимРаботыМастера, 
			Контроллер контроллерЭкземпляровСервера, 
			СтраницаЗагрузки страницаЗагрузкиКомпонентовНастройки, 
			ФабрикаФинишнойСтраницы фабрикаФинишнойСтраницы)
		{
			InitializeComponent();
			_ФлажокУдаленияНастроекЭкземпляров.Text = string.Format(Resource.ФлажокУдаленияНастроекЭкземпляров_Text,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			PageDescription = string.Format(Resource.СтраницаДеинсталляции_PageDescription,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			PageTitle = string.Format(Resource.СтраницаДеинсталляции_PageTitle,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_РежимРаботыМастера = режимРаботыМастера;
			_КонтроллерЭкземпляровСервера = контроллерЭкземпляровСервера;
			_ФабрикаФинишнойСтраницы = фабрикаФинишнойСтраницы;
		}

		/// <summary>
		/// Inverse view of the checkbox: true means keep instance data. When read from a thread
		/// other than the control's (InvokeRequired), the getter re-reads itself through
		/// SynchronizeInvoker.
		/// </summary>
		private bool _СохранятьНастройки
		{
			get
			{
				if ( InvokeRequired )
				{
					return SynchronizeInvoker.Invoke(this,() => { return _СохранятьНастройки; } );
				}
				return !_ФлажокУдаленияНастроекЭкземпляров.Checked;
			}
			set
			{
				this._ФлажокУдаленияНастроекЭкземпляров.Checked = !value;
			}
		}

		/// <summary>
		/// Text shown for the action, with the product name inserted; the resource used depends
		/// only on whether the wizard is updating an installation.
		/// </summary>
		public string Description
		{
			get
			{
				if (_РежимРаботыМастера.ОбновлениеИнсталляции)
				{
					return string.Format(Resource.String5,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
				}
				return string.Format(Resource.String4,Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			}
		}

		#region IAction Members

		/// <summary>
		/// Nothing to prepare here, because all the work happens in Perform.
		/// </summary>
		public void BeginTransaction()
		{
		}

		public void Perform(INotificatable actionProgressNotificatable)
		{
			// Read once before the loop, so every instance gets the same keep-data choice and the
			// checkbox is not queried for each instance.
			bool сохранятьДанныеПриУдалении = _СохранятьНастройки;
			int _КоличествоЭкземпляров = _КонтроллерЭкземпляровСервера.ЭкземплярыСервера.Length;
			int _СчётчикПрогресса = 0;
			foreach (ЭкземплярСервера экземплярСервера in _КонтроллерЭкземпляровСервера.ЭкземплярыСервера)
			{
				actionProgressNotificatable.Description = string.Format(Resource.String3, экземплярСервера);
				// Progress is the integer percent of instances finished before this one. With 4
				// instances it reports 0, 25, 50 and 75; with 3 it reports 0, 33 and 66. This loop
				// never reports 100.
				actionProgressNotificatable.Progress = _СчётчикПрогресса * 100 / _КоличествоЭкземпляров;
				try
				{
					// The keep-data flag is set before Удалить is called, and СохранитьИзменения
					// runs only after the removal.
					экземплярСервера.СохранятьДанныеПриУдалении = сохранятьДанныеПриУдалении;
					экземплярСервера.Удалить();
					экземплярСервера.СохранитьИзменения();
				}
				catch (ThreadAbortException)
				{
					// A thread abort is rethrown so that it is not swallowed by the general catch
					// below.
					throw;
				}
				catch (Exception ex)
				{
					// Any other failure is only traced and the loop moves on to the next instance,
					// so one failed removal does not stop the rest.
					Trace.TraceError(Resource.String2 + " ", ex);
				}
				_СчётчикПрогресса++;
			}
		}

		/// <summary>
		/// Runs only in update mode; a plain uninstall does nothing at commit.
		/// </summary>
		public void CommitTransaction()
		{
			if ( _РежимРаботыМастера.ОбновлениеИнсталляции )
			{
				Обновление.СохранитьИнформациюДляВыполнения();
			}
		}

		/// <summary>
		/// Empty, so removals already done in Perform are not undone.
		/// </summary>
		public void RollbackTransaction()
		{
		}

		#endregion

        private void СтраницаДеинсталляции_ValidatedPage(object sender, EventArgs e)
        {
			// The finish page comes from the shared factory, so the flags set here apply to the
			// same instance that other pages use.
			var страницаФинишная =  _ФабрикаФинишнойСтраницы.ФинишнаяСтраница;
			страницаФинишная.АвтоЗакрытие = true;
			if ( _РежимРаботыМастера.SilentMode )
			{
                страницаФинишная.ПоказЧекбокса = false;
			}

            // With no instances there is nothing to perform, so null is passed in place of a new
            // ActionsPage.
            object страницыДляВыполнения = _КонтроллерЭкземпляровСервера.НетНиОдногоЭкземпляраСервера ?
				(object)null :
				(object)new ActionsPage();

			SetSequence( страницыДляВыполнения, страницаФинишная );
        }

        private void СтраницаДеинсталляции_ShowPage(object sender, Page.ShowEventArgs e)
        {
			// In a silent run with an AllRemove value, the choice is applied without user input
			// and the wizard moves straight on, bypassing the skip checks below.
			if (_РежимРаботыМастера.SilentMode && !String.IsNullOrEmpty(_РежимРаботыМастера.AllRemove))
			{
				if (_РежимРаботыМастера.ОбновлениеИнсталляции)
				{
					_СохранятьНастройки = true;
				}
				else if (_РежимРаботыМастера.AllRemove.ToLower().CompareTo("delete") == 0)
				{
					// Only the text delete, in any letter case, selects deleting settings; other
					// values leave the checkbox as it is.
					_ФлажокУдаленияНастроекЭкземпляров.Checked = true;
				}
				Master.MoveNext();
				return;
			}
            if (_РежимРаботыМастера.ОбновлениеИнсталляции)
            {
                // An update always keeps instance data.
                _СохранятьНастройки = true;
            }
            if (_КонтроллерЭкземпляровСервера.НетНиОдногоЭкземпляраСервера
                || _РежимРаботыМастера.ОбновлениеИнсталляции)
			{
				// When there is nothing to remove or an update is in progress, the page is skipped
				// in the direction the user was moving.
				Master.Skip(e.Direction);
			}
        }

        private void _ФлажокУдаленияНастроекЭкземпляров_CheckedChanged(object sender, EventArgs e)
        {
			// The warning picture and label are visible exactly while deletion is checked.
			if (_ФлажокУдаленияНастроекЭкземпляров.Checked)
			{
				_WarningPictureBox.Visible = true;
				_InfoLabel.Visible = true;
				return;
			}
			_WarningPictureBox.Visible = false;
			_InfoLabel.Visible = false;
		}

        private void СтраницаДеинсталляции_Load(object sender, EventArgs e)
        {
			// Without an AllRemove value, the page starts with deletion unchecked and the warning
			// hidden, which overrides the bound setting.
			if ( string.IsNullOrEmpty( _РежимРаботыМастера.AllRemove ) )
			{
				_ФлажокУдаленияНастроекЭкземпляров.Checked = false;
				_WarningPictureBox.Visible = false;
				_InfoLabel.Visible = false;
				return;
			}

			// A non-empty AllRemove other than delete leaves the bound checkbox state and the
			// warning visibility unchanged.
			if ( _РежимРаботыМастера.AllRemove.ToLower().CompareTo("delete") == 0 )
			{
				_ФлажокУдаленияНастроекЭкземпляров.Checked = true;
				_WarningPictureBox.Visible = true;
				_InfoLabel.Visible = true;
			}
        }

		#region Code generated by Windows Forms Designer

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаДеинсталляции));
			this._ФлажокУдаленияНастроекЭкземпляров = new System.Windows.Forms.CheckBox();
			this._InfoLabel = new System.Windows.Forms.Label();
			this._WarningPictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._WarningPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _ФлажокУдаленияНастроекЭкземпляров
			// 
			resources.ApplyResources(this._ФлажокУдаленияНастроекЭкземпляров, "_ФлажокУдаленияНастроекЭкземпляров");
			this._ФлажокУдаленияНастроекЭкземпляров.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Settings.Default, "DeleteServerConfigurationWhenDeinstalling", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this._ФлажокУдаленияНастроекЭкземпляров.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.Delete_22x221;
			this._ФлажокУдаленияНастроекЭкземпляров.Name = "_ФлажокУдаленияНастроекЭкземпляров";
			this._ФлажокУдаленияНастроекЭкземпляров.UseVisualStyleBackColor = true;
			this._ФлажокУдаленияНастроекЭкземпляров.CheckedChanged += new System.EventHandler(this._ФлажокУдаленияНастроекЭкземпляров_CheckedChanged);
			// 
			// _InfoLabel
			// 
			resources.ApplyResources(this._InfoLabel, "_InfoLabel");
			this._InfoLabel.Name = "_InfoLabel";
			this._InfoLabel.UseCompatibleTextRendering = true;
			// 
			// _WarningPictureBox
			// 
			resources.ApplyResources(this._WarningPictureBox, "_WarningPictureBox");
			this._WarningPictureBox.Name = "_WarningPictureBox";
			this._WarningPictureBox.TabStop = false;
			// 
			// СтраницаДеинсталляции
			// 
			this.Controls.Add(this._WarningPictureBox);
			this.Controls.Add(this._InfoLabel);
			this.Controls.Add(this._ФлажокУдаленияНастроекЭкземпляров);
			this.Name = "СтраницаДеинсталляции";
			resources.ApplyResources(this, "$this");
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.Delete_16x16;
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаДеинсталляции_ShowPage);
			this.ValidatedPage += new System.EventHandler(this.СтраницаДеинсталляции_ValidatedPage);
			this.Load += new System.EventHandler(this.СтраницаДеинсталляции_Load);
			this.Controls.SetChildIndex(this._ФлажокУдаленияНастроекЭкземпляров, 0);
			this.Controls.SetChildIndex(this._InfoLabel, 0);
			this.Controls.SetChildIndex(this._WarningPictureBox, 0);
			((System.ComponentModel.ISupportInitialize)(this._WarningPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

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
		#endregion
	}
}
