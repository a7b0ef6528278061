/*
 * Builds the list of cleanup actions for a configurator: the service dependency cleanup when the
 * template site can manage dependencies, followed by the data storage removal when the constructor
 * flag asks for it.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.ДействияОчисткиКонфигурации
{
	internal class Поставщик
		: IActionsSupplier
	{
		private IConfiguratorSite _СайтКонфигуратора;
		private bool _УдалятьХранилищеДанных;
		private ISite _СайтШаблона;
		private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;

		public Поставщик
			(IConfiguratorSite сайтКонфигуратора,
			bool удалятьХранилищеДанных,
			ISite сайтШаблона,
			INonTemplatableConfigurator нешаблонизируемыйКонфигуратор)
		{
			_СайтКонфигуратора = сайтКонфигуратора;
			_УдалятьХранилищеДанных = удалятьХранилищеДанных;
			_СайтШаблона = сайтШаблона;
			_НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
		}

		public IAction[] Actions
		{
			// Each read builds new action instances, so transaction state is never shared between
			// two reads.
			get
			{
				// Capacity 2 matches the most actions that can be added; with both conditions
				// false an empty array comes back.
				List<IAction> действия = new List<IAction>(2);
				if (_СайтШаблона.CanManageServiceDependencies)
				{
					действия.Add
						(new ОчисткаЗависимостейСлужбы
						(_СайтКонфигуратора,
						_СайтШаблона,
						_НешаблонизируемыйКонфигуратор));
				}
				if (_УдалятьХранилищеДанных)
				{
					действия.Add
						(new УдалениеХранилищаДанных
						(_СайтКонфигуратора,
						_СайтШаблона,
						_НешаблонизируемыйКонфигуратор));
				}
				return действия.ToArray();
			}
		}
	}
}
