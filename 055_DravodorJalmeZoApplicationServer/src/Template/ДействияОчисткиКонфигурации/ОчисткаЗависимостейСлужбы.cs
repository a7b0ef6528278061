/*
 * Reversible cleanup action for service dependencies, driven by the IAction transaction protocol:
 * BeginTransaction, then Perform, then CommitTransaction or RollbackTransaction. Perform asks the
 * template site to clean up the configurator site's dependencies and keeps the returned names;
 * rollback re-adds them to the configurator site, while commit just drops them. A flag enforces
 * this order, and out-of-order calls throw InvalidOperationException.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.ДействияОчисткиКонфигурации
{
	internal class ОчисткаЗависимостейСлужбы
		: IAction
	{
		private IConfiguratorSite _СайтКонфигуратора;
		private ISite _СайтШаблона;
		private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;

		private bool _ТранзакцияНачата;
		/// <summary>
		/// Null until Perform runs, and null again after commit or rollback.
		/// </summary>
		private string[] _СтарыеЗависимостиСлужбы;

		public ОчисткаЗависимостейСлужбы
			(IConfiguratorSite сайтКонфигуратора,
			ISite сайтШаблона,
			INonTemplatableConfigurator нешаблонизируемыйКонфигуратор)
		{
			_СайтКонфигуратора = сайтКонфигуратора;
			_СайтШаблона = сайтШаблона;
			_НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
		}

		private void _УбедитьсяЧтоТранзакцияНачата()
		{
			if (!_ТранзакцияНачата)
			{
				throw new InvalidOperationException();
			}
		}

		private void _УбедитьсяЧтоТранзакцияНеНачата()
		{
			if (_ТранзакцияНачата)
			{
				throw new InvalidOperationException();
			}
		}

		private void _ЗабытьТранзакцию()
		{
			_СтарыеЗависимостиСлужбы = null;
			_ТранзакцияНачата = false;
		}

		public string Description
		{
			get
			{
				return string.Format
					(Resource.String2,
					_НешаблонизируемыйКонфигуратор.DisplayName);
			}
		}

		public void BeginTransaction()
		{
			// A second BeginTransaction before commit or rollback throws here.
			_УбедитьсяЧтоТранзакцияНеНачата();
			_ТранзакцияНачата = true;
		}

		public void Perform(INotificatable actionProgressNotificatable)
		{
			_УбедитьсяЧтоТранзакцияНачата();
			_СтарыеЗависимостиСлужбы = _СайтШаблона.CleanUpServicesDependentOn(_СайтКонфигуратора);
		}

		public void CommitTransaction()
		{
			_УбедитьсяЧтоТранзакцияНачата();
			_ЗабытьТранзакцию();
		}

		public void RollbackTransaction()
		{
			_УбедитьсяЧтоТранзакцияНачата();
			// Restores the names Perform received, undoing the cleanup.
			_СайтКонфигуратора.AddServicesDependedOn(_СтарыеЗависимостиСлужбы);
			_ЗабытьТранзакцию();
		}
	}
}
