using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
	/// <summary>
	/// Методы для работы с сервером MS SQL.
	/// </summary>
	internal static class УправлениеСУБД
	{
		/// <summary>
		/// Получить все базы данных на сервере.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения сервера.</param>
		/// <returns>Базы данных на сервере.</returns>
		public static string[] ПолучитьВсеБазыДанных(string строкаПодключения)
		{
			// Connects to master with Persist Security Info stripped, so the catalog named in the
			// string need not exist.
			строкаПодключения =
				УправлениеСтрокойПодключения.УдалитьPersistSecurityInfoИУстановитьMasterInitialCatalog(
					строкаПодключения);

			using (SqlConnection connection = new SqlConnection(строкаПодключения))
			{
				connection.Open();
				try
				{
					// sp_helpdb with no arguments returns one row per database, including system
					// databases. Only the name column is read.
					SqlCommand sqlCommand = new SqlCommand("sp_helpdb", connection);
					sqlCommand.CommandType = CommandType.StoredProcedure;
					List<string> databases = new List<string>();

					using (SqlDataReader dr = sqlCommand.ExecuteReader())
					{
						while (dr.Read())
						{
							databases.Add(dr["name"].ToString());
						} // while
					} // using

					return databases.ToArray();
				}
				finally
				{
					connection.Close();
				}
			} //using
		} //ПолучитьВсеБазыДанных

		/// <summary>
		/// Проверить подключение к серверу.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		public static void ПроверитьПодключение(string строкаПодключения)
		{
			строкаПодключения =
				УправлениеСтрокойПодключения.УдалитьPersistSecurityInfoИУстановитьMasterInitialCatalog(
					строкаПодключения);

			using (SqlConnection connection = new SqlConnection(строкаПодключения))
			{
				connection.Open();
				connection.Close();
			} //using
		} //ПроверитьПодключение

		/// <summary>
		/// Выполнить команду MSSQL с переданными строкой подключения и произвольными параметрами.
		/// </summary>
		/// <typeparam name="T">Тип, который ожидается в качестве результата выполнения команды.</typeparam>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="команда">Текст выполняемой MSSQL-команды.</param>
		/// <param name="параметр">Параметр команды - необязательное значение.</param>
		/// <param name="выполнениеMSSQLКоманды">Результат выполнения команды MSSQL.</param>
		/// <returns>Результат выполнения команды.</returns>
		private static T _ВыполнитьMSSQLКоманду<T>(string строкаПодключения, string команда, string параметр,
			ВыполнениеMSSQLКоманды<T> выполнениеMSSQLКоманды)
		{
			// Every helper command runs in master on the server named by the string.
			строкаПодключения =
				УправлениеСтрокойПодключения.УдалитьPersistSecurityInfoИУстановитьMasterInitialCatalog(
					строкаПодключения);

			using (SqlConnection connection = new SqlConnection(строкаПодключения))
			{
				connection.Open();
				try
				{
					SqlCommand sqlКомманда = new SqlCommand(команда, connection);
					if (параметр != null)
					{
						// Only one value parameter, named @parameter, is supported, and the
						// command text must use that name. Identifiers cannot be parameters, so
						// CREATE and DROP rely on escaping instead.
						sqlКомманда.Parameters.AddWithValue("@parameter", параметр);
					}
					return выполнениеMSSQLКоманды(sqlКомманда);
				}
				finally
				{
					connection.Close();
				}
			} //using
		} //_ВыполнитьMSSQLКоманду<T>

		/// <summary>
		/// Lets one connection routine serve both ExecuteNonQuery and ExecuteScalar callers. The
		/// delegate runs while the connection is open.
		/// </summary>
		private delegate T ВыполнениеMSSQLКоманды<T>(SqlCommand sqlКоманда);

		/// <summary>
		/// Выполнить команду MSSQL с переданными строкой подключения и произвольными параметрами.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="команда">Текст выполняемой MSSQL-команды.</param>
		/// <param name="параметр">Параметр команды - необязательное значение.</param>
		/// <returns>Результат выполнения команды.</returns>
		private static int _ВыполнитьMSSQLКоманду(string строкаПодключения, string команда,
			string параметр)
		{
			return
				_ВыполнитьMSSQLКоманду<int>(строкаПодключения, команда, параметр,
				delegate (SqlCommand sqlКомманда)
				{
					 return
						 sqlКомманда.ExecuteNonQuery();
				});
		} //_ВыполнитьMSSQLКоманду ( string, string, string )

		/// <summary>
		/// Выполнить команду MSSQL с переданными строкой подключения и произвольными параметрами.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="команда">Текст выполняемой MSSQL-команды.</param>
		/// <param name="параметр">Параметр команды - необязательное значение.</param>
		/// <returns>Результат выполнения команды.</returns>
		private static object _ВыполнитьMSSQLКомандуСоСкалярнымРезультатом(string строкаПодключения, string команда, string параметр)
		{
			return
				_ВыполнитьMSSQLКоманду<object>(строкаПодключения, команда, параметр,
				delegate (SqlCommand sqlКомманда)
				{
					return
						sqlКомманда.ExecuteScalar();
				});
		} //_ВыполнитьMSSQLКомандуСоСкалярнымРезультатом(string, string, string)

		/// <summary>
		/// Экранировать закрывающую кавычку в имени, подставляемом в ограниченный идентификатор.
		/// </summary>
		/// <param name="имя">Имя объекта.</param>
		/// <param name="кавычка">Закрывающая кавычка идентификатора.</param>
		/// <returns>Имя с удвоенными закрывающими кавычками.</returns>
		private static string _Экранировать(string имя, char кавычка)
		{
			// Doubles the closing delimiter, e.g. a"b inside double quotes becomes a""b, and x]y
			// inside brackets becomes x]]y. Null stays null.
			return имя == null ? null : имя.Replace(кавычка.ToString(), new string(кавычка, 2));
		} //_Экранировать

		/// <summary>
		/// Определить, существует ли база данных.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="имяБазыДанных">Имя базы данных.</param>
		/// <returns>True, если база данных существует.</returns>
		public static bool БазаДанныхСуществует(string строкаПодключения, string имяБазыДанных)
		{
			// COUNT(*) returns int, so the unboxing cast holds. The name is compared as a
			// parameter under the server's collation.
			return
				(int)_ВыполнитьMSSQLКомандуСоСкалярнымРезультатом(строкаПодключения,
					 "SELECT COUNT(*) FROM sysdatabases WHERE name = @parameter",
					 имяБазыДанных) != 0;
		} //БазаДанныхСуществует

		/// <summary>
		/// Создать базу данных.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="имяБазыДанных">Имя базы данных.</param>
		public static void СоздатьБазуДанных(string строкаПодключения, string имяБазыДанных)
		{
			// The double-quoted identifier is read as a name because SqlClient connections run
			// with QUOTED_IDENTIFIER on.
			_ВыполнитьMSSQLКоманду(строкаПодключения,
				string.Format("CREATE DATABASE \"{0}\"", _Экранировать(имяБазыДанных, '"')), null);
			// Runs on a separate connection. If it fails, the database already exists with the
			// default recovery model. SIMPLE lets the log be reused after checkpoints instead of
			// growing until a log backup.
			_ВыполнитьMSSQLКоманду(строкаПодключения,
				string.Format("ALTER DATABASE [{0}] SET RECOVERY {1}", _Экранировать(имяБазыДанных, ']'),
					"simple"), null);
		} //СоздатьБазуДанных

		/// <summary>
		/// Удалить базу данных.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		/// <param name="имяБазыДанных">Имя базы данных.</param>
		public static void УдалитьБазуДанных(string строкаПодключения, string имяБазыДанных)
		{
			// DROP DATABASE fails while other sessions are using the database.
			_ВыполнитьMSSQLКоманду(строкаПодключения,
				string.Format("DROP DATABASE \"{0}\"", _Экранировать(имяБазыДанных, '"')), null);
		} //УдалитьБазуДанных

		/// <summary>
		/// Проверить подключение к серверу и к базе данных, доступной на этом сервере.
		/// </summary>
		/// <param name="строкаПодключения">Строка подключения.</param>
		public static void ПроверитьПодключениеИБазуДанных(string строкаПодключения)
		{
			// Initial Catalog is kept, so a successful open proves access to that database, not
			// just to the server.
			строкаПодключения =
				УправлениеСтрокойПодключения.УдалитьPersistSecurityInfo(строкаПодключения);

			using (SqlConnection connection = new SqlConnection(строкаПодключения))
			{
				connection.Open();
				connection.Close();
			} //using
		} //ПроверитьПодключениеИБазуДанных
	} //УправлениеСУБД
}
