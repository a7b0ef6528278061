/*
 * IGUISupplier for MySQL that returns the MySQL logo bitmap from the strongly typed resources as
 * its thumbnail; Dispose has nothing to release.
 */
using System;
using System.Drawing;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator.Properties;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	/// <summary>
	/// Поставщик пользовательского интерфейса MySQL.
	/// </summary>
	class ПоставщикПользовательскогоИнтерфейса : IGUISupplier, IDisposable
	{
		#region Implementation of IGUISupplier

		public Image Thumbnail
		{
			// Same resource as СайтШаблонногоКонфигуратора.ThumbnailImage.
			get { return Resources.Логотип_MySQL; }
		}

		public Page CreateWizardPages(Page[] nextPages, IConfiguratorSite site)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		#endregion

		#region Implementation of IDisposable

		public void Dispose()
		{
		}

		#endregion
	}
}
