/*
 * Disposable source of a thumbnail and of wizard pages built against a configurator site.
 */
using System;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	public interface IGUISupplier
		: IDisposable
	{
		System.Drawing.Image Thumbnail
		{
			get;
		}

		Page CreateWizardPages(Page[] nextPages, IConfiguratorSite site);
	}
}
