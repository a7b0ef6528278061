using System;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Management.Smo;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
	/// <summary>
	/// Поиск серверов MSSQL.
	/// </summary>
	internal static class ЛокаторСерверов
	{
		#region Constants

		/// <summary>
		/// ODBC handle types and attribute values passed to the odbc32 calls below; they must equal
		/// the ODBC header values.
		/// </summary>
		const Int16 SQL_HANDLE_ENV = 1;
		const Int16 SQL_HANDLE_DBC = 2;
		const Int32 SQL_ATTR_ODBC_VERSION = 200;
		const Int32 SQL_OV_ODBC3 = 3;

		const Int16 SQL_SUCCESS = 0;
		/// <summary>
		/// SQLBrowseConnect returns SQL_NEED_DATA when it wants more attributes, and the output
		/// then lists the choices for the next one. Here that return is the success case.
		/// </summary>
		const Int16 SQL_NEED_DATA = 99;
		/// <summary>
		/// Initial output buffer size in characters. A larger need reported by the driver triggers
		/// exactly one retry with a bigger buffer.
		/// </summary>
		const Int16 DEFAULT_RESULT_SIZE = 16384; // 1024 * 16;

		/// <summary>
		/// Префикс, который предпосылается всем сообщениям, выдаваемым сервером, в журнал.
		/// </summary>
		const string _ПрефиксЛога = "MSSQL Server Locator: ";

		#endregion

		#region API Calls

		// declare SQL functions
		[DllImport("odbc32.dll")]
		private static extern Int16 SQLAllocHandle(Int16 hType, IntPtr inputHandle, out IntPtr outputHandle);

		[DllImport("odbc32.dll")]
		private static extern Int16 SQLSetEnvAttr(IntPtr henv, Int32 attribute, IntPtr valuePtr, Int32 strLength);

		[DllImport("odbc32.dll")]
		private static extern Int16 SQLFreeHandle(Int16 hType, IntPtr handle);

		[DllImport("odbc32.dll", CharSet = CharSet.Ansi)]
		private static extern Int16 SQLBrowseConnect(IntPtr hconn,
			StringBuilder inString, Int16 inStringLength,
			StringBuilder outString, Int16 outStringLength, out Int16 outLengthNeeded);

		#endregion

		#region ODBC Browse
		// http://support.microsoft.com/kb/406406/en-us
		private static string[] _ODBCМетод()
		{
			string servers = string.Empty;
			IntPtr henv = IntPtr.Zero;
			IntPtr hconn = IntPtr.Zero;

			// for safe build connection string, this default value will be otherwise update 
			// depends of what just be returned.
			StringBuilder szInConnString = new System.Text.StringBuilder("DRIVER=SQL SERVER");
			StringBuilder szOutConnString = new System.Text.StringBuilder(DEFAULT_RESULT_SIZE);

			// should be ( 1024 * 16 ) = 16384 which equal 16K SIZE

			Int16 cbInConnString = (Int16)szInConnString.Length;  // just length of in string
			Int16 cbOutConnString = 0;  // get when connecct was called

			try
			{
				// allocate environment handle 
				if (SQLAllocHandle(SQL_HANDLE_ENV, henv, out henv) == SQL_SUCCESS)
				{
					// set ODBC ver to 3 
					if (SQLSetEnvAttr(henv, SQL_ATTR_ODBC_VERSION, (System.IntPtr)SQL_OV_ODBC3, 0) == SQL_SUCCESS)
					{
						// allocation connection handle
						if (SQLAllocHandle(SQL_HANDLE_DBC, henv, out hconn) == SQL_SUCCESS)
						{
							// browse connect call SQL_NEED_DATA returned in necessary SUCCESS 
							if (SQLBrowseConnect(hconn, szInConnString, cbInConnString,
								szOutConnString, (Int16)szOutConnString.Capacity, out cbOutConnString) == SQL_NEED_DATA)
							{
								// A second browse happens only if the first result did not fit. If
								// it fails, the exception is turned into an empty result by the
								// catch below.
								if (DEFAULT_RESULT_SIZE < cbOutConnString)
								{

									szOutConnString.Capacity = (Int32)cbOutConnString; //set buffer according to just introspected requirements

									if (SQLBrowseConnect(hconn, szInConnString, cbInConnString,
										szOutConnString, (Int16)szOutConnString.Capacity, out cbOutConnString) != SQL_NEED_DATA)
									{
										throw new ApplicationException("Unable to aquire SQL Servers from ODBC driver.");
									}
								}

								// have something server exists, split them up
								servers = szOutConnString.ToString();
								// The list is the text between the first '{' and the first '}',
								// e.g. "...={A,B}..." gives "A,B".
								int starchar = servers.IndexOf("{") + 1;
								int len = servers.IndexOf("}") - starchar;
								// A missing brace makes starchar 0 or len not positive, and the
								// result is empty.
								if (starchar > 0 && len > 0)
								{
									servers = servers.Substring(starchar, len);
								}
								else
								{
									servers = string.Empty;
								}
							}
						} // SQL_HANDLE_DBC
					} // SQLSetEnv
				} // SQL_HANDLE_ENV
			}
			catch (System.Threading.ThreadAbortException)
			{
				// Thread aborts pass through. Any other failure empties the list, so the method
				// returns null.
				throw;
			}
			catch (System.Exception)
			{
				servers = string.Empty;
			}
			finally
			{
				// The connection handle is freed before the environment handle it was allocated
				// from. Errors while freeing are swallowed.
				try
				{
					// Free handles
					if (hconn != IntPtr.Zero)
					{
						SQLFreeHandle(SQL_HANDLE_DBC, hconn);
					}
					if (henv != IntPtr.Zero)
					{
						SQLFreeHandle(SQL_HANDLE_ENV, henv);
					}
				}
				catch (System.Threading.ThreadAbortException)
				{
					throw;
				}
				catch (System.Exception)
				{
				}
			}

			// Returns null rather than an empty array when nothing was found. Names are not
			// trimmed.
			if (!string.IsNullOrEmpty(servers))
				return servers.Split(',');
			return null;
		} // _ODBCМетод
		#endregion

		#region SMO Enumerate Available SQL Servers
		//http://msdn.microsoft.com/en-us/library/microsoft.sqlserver.management.smo.smoapplication.enumavailablesqlservers.aspx

		private static string[] _SMOМетод()
		{
			// Dictionary keys drop names that SMO reports more than once; the values are unused.
			Dictionary<string, Object> servers = new Dictionary<string, Object>();

			System.Data.DataTable dt = Microsoft.SqlServer.Management.Smo.SmoApplication.EnumAvailableSqlServers();

			foreach (System.Data.DataRow rw in dt.Rows)
			{
				servers[rw["Name"].ToString()] = null;
			}
			return new List<string>(servers.Keys).ToArray();
		} // _SMOМетод
		#endregion

		#region OSQL

		private static string[] _OSQLМетод()
		{
			// Process.Start throws if osql cannot be found. Найти turns that into an empty array.
			ProcessStartInfo psi = new ProcessStartInfo("osql", "-L");
			psi.WindowStyle = ProcessWindowStyle.Hidden;
			psi.CreateNoWindow = true;
			psi.RedirectStandardOutput = true;
			psi.UseShellExecute = false;
			string data;
			using (Process p = Process.Start(psi))
			{
				// Output is read to the end before WaitForExit, so a full pipe buffer cannot block
				// the child process.
				data = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
			}
			List<string> serverList = new List<string>();
			if (!string.IsNullOrEmpty(data))
			{
				System.IO.StringReader sr = new System.IO.StringReader(data);
				int lineNum = 0;
				for (string line = sr.ReadLine(); line != null; line = sr.ReadLine())
				{
					if (lineNum != 0)
					{
						string txt = line.Trim();
						if (lineNum == 1)
						{
							if (txt.ToLowerInvariant() != "servers:")
							{
								throw new ApplicationException(Properties.Resources.String6);
							}
						}
						else
						{
							if (txt.ToLowerInvariant() != "(local)")
							{
								serverList.Add(txt);
							}
						}
					} //if (lineNum!=0)
					lineNum++;
				} //for
			} //if (!string.IsNullOrEmpty ( data )
			return serverList.ToArray();
		} //_OSQLМетод

		#endregion

		#region Функции Interface

		/// <summary>
		/// Возвращает имена серверов, которые нашлись в сети.
		/// </summary>
		/// <returns>Массив имена серверов.</returns>
		public static string[] Найти()
		{
			// SMO is tried first and osql only if SMO throws. An empty SMO result is returned as
			// is. If both methods fail, the result is an empty array, never null.
			try
			{
				try
				{
					// попытка получения через SMO
					return _SMOМетод();
				}
				catch (System.Threading.ThreadAbortException)
				{
					throw;
				}
				catch (System.Exception e)
				{
					Trace.TraceWarning(_ПрефиксЛога + "Failback from SMO to OSQL method due following error: " + e.ToString());
					// если по каким-либо причинам такой метод не сработает - попытка получения адреса
					// через OSQL
					return _OSQLМетод();
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch (Exception exc)
			{
				Trace.TraceError(_ПрефиксЛога + "Failure: " + exc.ToString());
				return new string[0];
			}
		} //Найти


		#endregion
	} //ЛокаторСерверов
}
