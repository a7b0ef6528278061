/*
 * Supplies the wizard pages and thumbnail for configuring the provider through the GUI. It uses
 * the template site, the non-templatable configurator and the server locator passed in by
 * Configurator. CreateWizardPages builds the page chain in front of nextPages and lets the site
 * wrap it when the site requires this.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
    /// <summary>
    /// Represents a supplier of wizard pages for configuring the database provider using GUI.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed")]
    internal class ПоставщикПользовательскогоИнтерфейса : IGUISupplier, IDisposable
    {
        private ISite _СайтШаблона;
        private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;
        /// <summary>
        /// May be null when the site asked for the connection-string UI only, because Configurator
        /// then creates no locator.
        /// </summary>
        private ЛокаторСерверов _ЛокаторСерверов;

        public ПоставщикПользовательскогоИнтерфейса(ISite сайтШаблона, INonTemplatableConfigurator нешаблонизируемыйКонфигуратор, ЛокаторСерверов локаторСерверов)
        {
            this._СайтШаблона = сайтШаблона;
            this._НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
            this._ЛокаторСерверов = локаторСерверов;
        }
        public Image Thumbnail
        {
            get
            {
                return this._СайтШаблона.ThumbnailImage;
            }
        }
        
        public Page CreateWizardPages(Page[] nextPages, IConfiguratorSite site)
        {
            // Falls back to DisplayName only when DatabaseServerTitle is null; an empty title is
            // kept as is.
            String название = this._СайтШаблона.DatabaseServerTitle ?? this._НешаблонизируемыйКонфигуратор.DisplayName;
            Page lastPage = ПроверкаДоступностиПоставщика.ПолучитьОтображаемуюСтраницу(nextPages, site, this._ЛокаторСерверов, this._СайтШаблона, this._НешаблонизируемыйКонфигуратор, название);
            if (this._СайтШаблона.UIWizardPagesWrappingRequired)
            {
                // The wrapped page replaces lastPage as the entry page returned to the wizard.
                lastPage = _СайтШаблона.WrapUIWizardPages(nextPages, site, lastPage);
            }
            return lastPage;
        }

        /// <summary>
        /// Only drops references; the locator is disposed by the Configurator that created it.
        /// After this call, Thumbnail and CreateWizardPages throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            this._СайтШаблона = null;
            this._НешаблонизируемыйКонфигуратор = null;
            this._ЛокаторСерверов = null;
        }
    }
}
