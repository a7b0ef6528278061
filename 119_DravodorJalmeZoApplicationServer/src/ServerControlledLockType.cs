/*
 * Three levels: no lock, write lock, or read-and-write lock.
 */
#define TRACE
using MySql.Data.MySqlClient;
using System.Data.Common;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
	enum ServerControlledLockType
	{
		None = 0,
		Write = 1,
		ReadAndWrite = 2
	}
}
