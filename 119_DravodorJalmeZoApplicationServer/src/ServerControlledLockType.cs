#define TRACE
using DS = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.ObjectData;
using Dravodor.JalmeZo.ApplicationServer.ObjectAccessControlListManagment;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.RDB.ObjectData;
using MySql.Data.MySqlClient;
using System.Data.Common;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
	/// <summary>
	/// The numeric values are explicit, so existing values must not be renumbered.
	/// </summary>
	enum ServerControlledLockType
	{
		None = 0,
		Write = 1,
		ReadAndWrite = 2
	}
}
