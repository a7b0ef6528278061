/*
 * Hosts the configuration wizard form. Command-line arguments are parsed into a РежимРаботы, and
 * when the form loads that value decides which sequence of pages the wizard shows. The Load
 * handler logs the start and creates one ФабрикаФинишнойСтраницы, which is shared by the pages
 * that need a final page. On uninstall it also stops the service-manager processes. It then hides
 * the splash form that ФормаЗапускаМастера shows on its own thread, and disposing the wizard
 * releases the application's single-instance lock.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
    #region Using directives

    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Host.Configurator;
    using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;

    using Конфиг = Dravodor.FUIS.Wizard;

    #endregion

    // Мастер
    internal class Мастер : Конфиг.Master
    {
        #region Поля

        // _РежимРаботы
        private РежимРаботы _РежимРаботы;

        // _ФабрикаФинишнойСтраницы
        private ФабрикаФинишнойСтраницы _ФабрикаФинишнойСтраницы;

        // _АвтоЭкземплярСервера
        private ЭкземплярыСервера.ЭкземплярСервера _АвтоЭкземплярСервера;

        private System.ComponentModel.IContainer components;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Parameterless constructor that never sets _РежимРаботы, so the field stays null here;
        /// only the constructor taking arguments builds a РежимРаботы.
        /// </summary>
        Мастер()
        {
            InitializeComponent();
            this.Text = string.Format(Resource.Мастер_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
        }

        /// <param name="аргументыКоманднойСтроки"></param>
        public Мастер(string[] аргументыКоманднойСтроки)
        {
            // Arguments are parsed before InitializeComponent, so the mode already exists by the
            // time the Load handler is hooked and can run.
            _УстановитьПараметрыКоманднойСтроки(аргументыКоманднойСтроки);
            InitializeComponent();
            this.Text = string.Format(Resource.Мастер_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
        }

        private void _УстановитьПараметрыКоманднойСтроки(string[] аргументыКоманднойСтроки)
        {
            // The parser turns the raw argument array into name/value pairs, and StringDictionary
            // compares keys case-insensitively.
            StringDictionary параметрыКоманднойСтроки = АнализаторКоманднойСтроки.Анализировать(аргументыКоманднойСтроки);
            this._РежимРаботы = new РежимРаботы(параметрыКоманднойСтроки);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Экземпляр сервера
        /// </summary>
        public JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера.ЭкземплярСервера АвтоЭкземплярСервера
        {
            get { return _АвтоЭкземплярСервера; }
            set { _АвтоЭкземплярСервера = value; }
        }

        public РежимРаботы РежимРаботы => _РежимРаботы;

        #endregion

        private void Мастер_Load(object sender, EventArgs e)
        {
            // При открытии формы
            // Для формы в режиме дизайнерского вида не нужно вычислять значения полей
            if (this.DesignMode)
            {
                // Дизайнерский вид не нуждается в последующей обработке
                return;
            }

            // Зафиксировать в журнале старт мастера
            Trace.TraceInformation(string.Format(Resource.String31, Dravodor.JalmeZo.ApplicationServer.ProductName.Name, _РежимРаботы));

            if (null == _ФабрикаФинишнойСтраницы)
            {
                // Последовательности, требующие использования окончательной страницы,
                // используют экземпляр фабрики для создания этой страницы.
                this._ФабрикаФинишнойСтраницы = new ФабрикаФинишнойСтраницы();
            }

            // Деинсталляция?
            bool Деинсталляция = (_РежимРаботы.Действие == РежимРаботы.Действия.Деинсталляция);

            if (Деинсталляция)
            {
                // Убить приложение-сторожа
                bool unwatchService = _РежимРаботы.SilentMode;
                // Every process with exactly this name is killed. Any failure, such as denied
                // access or a process that has already exited, is swallowed so the uninstall goes
                // on.
                try
                {
                    foreach (Process process in Process.GetProcessesByName("JalmeZo Service Manager"))
                        process.Kill();
                }
                catch (Exception)
                {
                }
            }

            // Восстановление?
            bool Восстановление = (_РежимРаботы.Действие == РежимРаботы.Действия.Восстановление);
            // An uninstall that is part of an installation update hides the splash here, before
            // the settings reload and page setup. The call at the end then finds no splash and
            // only re-activates the wizard.
            if (Деинсталляция && _РежимРаботы.ОбновлениеИнсталляции)
            {
                this._СпрятатьФормуЗапуска();
            }
            // Settings are reloaded so that DontShowWelcomePage is read from the stored values
            // rather than from values cached in memory.
            Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Settings.Default.Reload();
            // Auto mode never shows the welcome page. It starts with the OS check, then goes to
            // info gathering when old instances must be checked, and to the automatic installation
            // page otherwise.
            if (_РежимРаботы.Авто.Включен)
            {
                if (_РежимРаботы.ПроверкаНаличияСтарыхИнстансов)
                {
                    SetSequence(new Dravodor.FUIS.Wizard.Page[] 
				    { 
						new ПроверкаИНастройкаОС.Страница(this._РежимРаботы), 
						new СборИнформации.Страница(this._РежимРаботы, this._ФабрикаФинишнойСтраницы)
				    });
                }
                else
                {
                    SetSequence(new Dravodor.FUIS.Wizard.Page[] 
				    { 
						new ПроверкаИНастройкаОС.Страница(this._РежимРаботы), 
						new СтраницаАвтоматическойУстоновки(this._РежимРаботы, this._ФабрикаФинишнойСтраницы),
				    });
                }
            }
            else
            {
                // In interactive mode a null entry takes the welcome page's place when
                // DontShowWelcomePage is set or the action is uninstall, restore or an
                // installation update. A plain install with the welcome page enabled gets all
                // three pages.
                SetSequence(new Dravodor.FUIS.Wizard.Page[] 
				{ 
				    Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Settings.Default.DontShowWelcomePage || Деинсталляция || _РежимРаботы.ОбновлениеИнсталляции || Восстановление ? null : new СтраницаПриветствия(), 
					new ПроверкаИНастройкаОС.Страница(this._РежимРаботы), 
					new СборИнформации.Страница(this._РежимРаботы, this._ФабрикаФинишнойСтраницы)
				});
            }

            // Virgin is cleared on every load outside the designer, after the page sequence has
            // been set.
            Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Settings.Default.Virgin = false;
            this._СпрятатьФормуЗапуска();
        }

        /// <summary>
        /// Brings the wizard forward, then asks the splash to close. Спрятать returns true only if
        /// a splash existed, and in that case the wizard is activated again once the splash has
        /// been disposed on its own thread.
        /// </summary>
        private void _СпрятатьФормуЗапуска()
        {
            this.Activate();
            if (ФормаЗапускаМастера.Спрятать())
            {
                this.Activate();
            }
        }

        #region Методы

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The single-instance lock is released only on explicit disposal, not on the
                // finalizer path where disposing is false.
                УникальностьЭкземпляраПриложения.СнятьБлокировку();
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Applies the resource layout, sets the banner and sidebar images, clears the logo, hooks
        /// Мастер_Load and loads stored component settings through IPersistComponentSettings.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Мастер));
            this.WizardTop.SuspendLayout();
            ((ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // WizardTop
            // 
            this.WizardTop.BackgroundImage = Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.install_banner;

            // 
            // Мастер
            // 
            resources.ApplyResources(this, "$this");
            this.Logo = null;
            this.MinimizeBox = true;
            this.Name = "Мастер";
            this.SideBarImage = Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.install;
            this.Load += new EventHandler(this.Мастер_Load);
            this.WizardTop.ResumeLayout(false);
            ((ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.Configuration.IPersistComponentSettings)(this)).LoadComponentSettings();
            this.ResumeLayout(false);
        }
    }
}
