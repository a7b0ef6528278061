/*
 * Builds the template configurator for a database provider. It holds the template site and the
 * non-templatable configurator and passes them to each GUI supplier and cleanup-action supplier it
 * creates. Unless the site asks for the connection-string UI only, the constructor starts an
 * asynchronous server search. The locator for that search is shared with every GUI supplier and
 * released in Dispose. Attach registers service dependencies for a configured site when the
 * template site allows it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template
{
    /// <summary>
    /// Represents a templatable configurator of a database provider.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class Configurator : ITemplatableConfigurator, IDisposable
    {
        private ISite _СайтШаблона;
        private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;
        private ЛокаторСерверов _ЛокаторСерверов;

        public Configurator(ISite site, INonTemplatableConfigurator nonTemplatableConfigurator)
        {
            // site must not be null, since its flag is read first. With ConnectionStringUIOnly
            // set, no search runs and _ЛокаторСерверов stays null, so GUI suppliers receive null.
            if (!site.ConnectionStringUIOnly)
            {
                this._ЛокаторСерверов = new ЛокаторСерверов();
                this._ЛокаторСерверов.СайтШаблона = site;
                // Returns once the background search has started; the locator raises its event
                // again when results arrive.
                this._ЛокаторСерверов.Найти();
            }
            
            this._СайтШаблона = site;
            this._НешаблонизируемыйКонфигуратор = nonTemplatableConfigurator;
        }

        public static IConfigurator CreateCombined(ISite сайтШаблона, INonTemplatableConfigurator нешаблонизируемыйКонфигуратор)
        {
            return new КомбинированныйКонфигуратор(сайтШаблона, нешаблонизируемыйКонфигуратор);
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (this._ЛокаторСерверов != null)
            {
                this._ЛокаторСерверов.Dispose();
            }
        }

        #endregion

        #region IConfigurator Members

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public IGUISupplier CreateGUISupplier()
        {
            // Every supplier gets the same locator instance; this object, not the supplier,
            // disposes it.
            return new ПоставщикПользовательскогоИнтерфейса(this._СайтШаблона, this._НешаблонизируемыйКонфигуратор, this._ЛокаторСерверов);
        }

        public IActionsSupplier CreateConfigurationCleanupActionSupplier(IConfiguratorSite site, bool removeDataStorage)
        {
            return new Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.ДействияОчисткиКонфигурации.Поставщик(site, removeDataStorage, this._СайтШаблона, this._НешаблонизируемыйКонфигуратор);
        }
        public void Attach(IConfiguratorSite site)
        {
            if (this._СайтШаблона.CanManageServiceDependencies)
            {
                string[] nothingToStart, nothingToStop;
                // The returned lists of services to start and to stop are discarded.
                _СайтШаблона.SetServicesDependentOn(site, site.ConnectionString, out nothingToStart, out nothingToStop);
            }
        }

        #endregion
    }
}
