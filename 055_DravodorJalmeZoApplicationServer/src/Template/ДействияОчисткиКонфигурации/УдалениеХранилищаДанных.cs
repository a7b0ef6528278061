/*
 * Data storage removal action whose destructive step is deferred to commit. BeginTransaction
 * snapshots the configurator site's connection string, Perform only checks that a transaction is
 * open, CommitTransaction removes the database through the template site using the snapshot, and
 * RollbackTransaction just forgets the snapshot since nothing was changed. Out-of-order calls
 * throw InvalidOperationException.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.ДействияОчисткиКонфигурации
{
	internal class УдалениеХранилищаДанных
		: IAction
	{
		private IConfiguratorSite _СайтКонфигуратора;
		private ISite _СайтШаблона;
		private INonTemplatableConfigurator _НешаблонизируемыйКонфигуратор;
		private string _СтрокаПодключенияКУдаляемомуХранилищуДанных;
		private bool _ТранзакцияНачата;

		public УдалениеХранилищаДанных
			(IConfiguratorSite сайтКонфигуратора,
			ISite сайтШаблона,
			INonTemplatableConfigurator нешаблонизируемыйКонфигуратор)
		{
			_СайтКонфигуратора = сайтКонфигуратора;
			_СайтШаблона = сайтШаблона;
			_НешаблонизируемыйКонфигуратор = нешаблонизируемыйКонфигуратор;
		}

		public string Description
		{
			get
			{
				// Reads the site's current connection string, not the snapshot taken in
				// BeginTransaction, so the text follows later changes to the site.
				string connectionString = _СайтКонфигуратора.ConnectionString;
				string хранилищеДанныхИмя = _НешаблонизируемыйКонфигуратор.
					GetDataStorageDisplayNameFromConnectionString(connectionString);
				return string.Format
					(Resource.String1,
					хранилищеДанныхИмя,
					_НешаблонизируемыйКонфигуратор.DisplayName);
			}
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
			_СтрокаПодключенияКУдаляемомуХранилищуДанных = null;
			_ТранзакцияНачата = false;
		}

		public void BeginTransaction()
		{
			_УбедитьсяЧтоТранзакцияНеНачата();
			// Snapshot taken here so a later change to the site's connection string does not
			// redirect the removal.
			_СтрокаПодключенияКУдаляемомуХранилищуДанных = _СайтКонфигуратора.ConnectionString;
			_ТранзакцияНачата = true;
		}

		public void Perform(INotificatable actionProgressNotificatable)
		{
			_УбедитьсяЧтоТранзакцияНачата();
		}

		public void CommitTransaction()
		{
			_УбедитьсяЧтоТранзакцияНачата();
			try
			{
				_СайтШаблона.RemoveDatabase(_СтрокаПодключенияКУдаляемомуХранилищуДанных);
			}
			finally
			{
				// Runs even when RemoveDatabase throws, so a failed commit still leaves the action
				// ready for a new transaction.
				_ЗабытьТранзакцию();
			}
		}

		public void RollbackTransaction()
		{
			_УбедитьсяЧтоТранзакцияНачата();
			_ЗабытьТранзакцию();
		}
	}
}
