/*
 * Checks a MySQL connection string by opening and closing a connection; a missing database is
 * tolerated, and any other failure propagates to the caller.
 */
using MySql.Data.MySqlClient;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	internal static class УправлениеСУБД
	{
		public static void ПроверитьПодключениеИБазуДанных(
			string строкаПодключения)
		{
			using(var connection = new MySqlConnection( строкаПодключения ))
			{
				try
				{
					connection.Open();
					connection.Close();
				}
				catch(MySqlException e)
				{
					if(e.Number != 1049)	// unknown db error code
						throw e;
				}
			}
		}
	}
}
