/*
 * Exposes a read-only IConfigurator instance to any holder of the implementing object.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	public interface IConfiguratorAccessor
	{
		IConfigurator Configurator
		{
			get;
		}
	}
}
