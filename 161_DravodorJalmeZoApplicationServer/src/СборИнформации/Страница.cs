using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации
{
    /// <summary>
    /// Страница сбора информации о настройках сервера JalmeZo
    /// </summary>
    internal class Страница : БазоваяСтраница
    {
        /// <summary>
        /// Содержит информацию, введённую пользователем
        /// </summary>
        private РежимРаботы _РежимРаботыМастера;
        /// <summary>
        /// Фабрика для финишной страницы
        /// </summary>
        private ФабрикаФинишнойСтраницы _ФабрикаФинишнойСтраницы;
        /// <summary>
        /// Папка сервера JalmeZo
        /// </summary>
        private string _ИмяПапкиСервера;
        /// <summary>
        /// Класс для получения информации об имеющихся на сервере экземплярах
        /// сервера
        /// </summary>
        private Контроллер _КонтроллерЭкземпляровСервера;

        /// <summary> 
        /// Запрещает непараметрический конструктор
        /// </summary>
        private Страница()
        {
            // Private, so code outside the class must supply the settings and a finish-page
            // factory.
            InitializeComponent();
        }
        /// <summary>
        /// Создаёт экземпляр страницы сбора
        /// </summary>
        /// <param name="режимРаботыМастера"></param>
        public Страница( РежимРаботы режимРаботыМастера, 
            ФабрикаФинишнойСтраницы фабрикаФинишнойСтраницы)
        {
            InitializeComponent();
            _РежимРаботыМастера = режимРаботыМастера;
            _ФабрикаФинишнойСтраницы = фабрикаФинишнойСтраницы;
            
            // The fields are assigned before the background task starts. ВыполнитьРаботу fills
            // _ИмяПапкиСервера and _КонтроллерЭкземпляровСервера, which ValidatedPage reads later.
            ЗапуститьФоновуюЗадачу();
        }
        protected override void ВыполнитьРаботу()
        {
            // The progress percentage stays 0; only the status text changes.
            ФоноваяЗадача.ReportProgress(0, ПроверкаИНастройкаОС.Resource.String8);
            string имяПапкиКонфигуратора = ЛокаторПапкиКонфигуратора.Найти();
            // If the lookup throws, the controller below is never created and stays null.
            _ИмяПапкиСервера = ЛокаторПапкиСервера.Найти(имяПапкиКонфигуратора);
            ФоноваяЗадача.ReportProgress(0, string.Format(ПроверкаИНастройкаОС.Resource.String7, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));

            _КонтроллерЭкземпляровСервера = new Контроллер();
            _КонтроллерЭкземпляровСервера.ИмяПапкиСервера = _ИмяПапкиСервера;
        }
        /// <summary>
        /// Событие успешного завершения работы страницы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void СтраницаСбораИнформации_ValidatedPage(object sender, System.EventArgs e)
        {
            // After a failed background task the server folder and controller may be unset, so no
            // follow-up pages are built.
            if (ПроизошлаОшибкаПриВыполненииФоновойЗадачи)
                return;

            // One loading page is shared by both branches and passed to the pages that follow.
            СтраницаЗагрузки страницыЗагрузки = new СтраницаЗагрузки(_ИмяПапкиСервера);

            // Uninstall shows only the uninstall page; any other action shows the loading page's
            // displayed page and then the restore page.
            if (_РежимРаботыМастера.Действие == РежимРаботы.Действия.Деинсталляция)
            {
                //Деинсталляционная фаза установки
                this.SetSequence(new СтраницаДеинсталляции(_РежимРаботыМастера,
                    _КонтроллерЭкземпляровСервера,
                    страницыЗагрузки,
                    _ФабрикаФинишнойСтраницы));
            }
            else
            {
                //Установочная фаза установки
                this.SetSequence(страницыЗагрузки.ПолучитьОтображаемуюСтраницу(),
                    new ЭкземплярыСервера.СтраницаВосстановления(_РежимРаботыМастера,
                        _КонтроллерЭкземпляровСервера,
                        страницыЗагрузки,
                        _ФабрикаФинишнойСтраницы));
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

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

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Страница));
            ((System.ComponentModel.ISupportInitialize)(this.Картинка)).BeginInit();
            this.SuspendLayout();
            // 
            // Картинка
            // 
            this.Картинка.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.FINDCOMP_00;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Страница";
            this.ValidatedPage += new System.EventHandler(this.СтраницаСбораИнформации_ValidatedPage);
            ((System.ComponentModel.ISupportInitialize)(this.Картинка)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
