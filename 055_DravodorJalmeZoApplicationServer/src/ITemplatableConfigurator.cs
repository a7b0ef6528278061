/*
 * Disposable configurator that attaches to a site and creates GUI suppliers and cleanup action
 * suppliers, optionally removing storage.
 */
using System;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	public interface ITemplatableConfigurator
		: IDisposable
	{
		IGUISupplier CreateGUISupplier();
		IActionsSupplier CreateConfigurationCleanupActionSupplier
			(IConfiguratorSite site, 
			bool removeDataStorage);
		void Attach(IConfiguratorSite site);
	}
}
