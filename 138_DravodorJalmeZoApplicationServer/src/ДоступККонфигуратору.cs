/*
 * Exposes, through the accessor property, one configurator that combines the template configurator
 * site singleton with the non-templatable configurator singleton.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using HyperTemplate=Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
	/// <devdoc>
	/// Доступ к конфигуратору.
	/// </devdoc>
	public class ДоступККонфигуратору : IConfiguratorAccessor
	{
		/// <devdoc>
		/// Конфигуратор.
		/// </devdoc>
		public IConfigurator Configurator
		{
			get
			{
				return _Конфигуратор;
			}
		} //Configurator
		/// <summary>
		/// The field is static, so it is built once and every accessor instance returns the same
		/// combined configurator.
		/// </summary>
		private static IConfigurator _Конфигуратор =
			Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.Configurator.CreateCombined(
			(HyperTemplate.ISite)СайтШаблонногоКонфигуратора.Экземпляр,
			(INonTemplatableConfigurator)НешаблонизируемыйКонфигуратор.Экземпляр
			);
	} //ДоступККонфигуратору
}
