/*
 * Static logging entry points for inserts, updates, deletes and messages; every body is empty, so
 * each call returns without recording anything.
 */
using System.Data.SqlClient;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;


namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
	/// <summary>
	/// Заглушка.
	/// </summary>
	class Loger
	{
		public static void WriteInsert(int objectOIDID, DS.TPropertyTag tag)
		{
		}

		public static void WriteUpdate(int objectOIDID, DS.TPropertyTag tag)
		{
		}

		internal static void WriteDelete(int objectOIDID)
		{
		}

		public static void WriteLog(string message)
		{
		}

		internal static void WriteDelete(string ids)
		{
		}
	}
}
