using System;
using Converters=Dravodor.JalmeZo.ApplicationServer.Converters;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Export universal object.
	/// </summary>
	internal class Object : BaseDependenceFeed
	{
		/// <summary>
		/// Create new instance of universal feed object.
		/// </summary>
		/// <param name="session">Current session.</param>
		/// <param name="host">Export host.</param>
		/// <param name="objectID">Object OID.</param>
		public Object(DS.OID objectID, ApplicationServer.ISession session, IExportHost host)
			: base(objectID,session,host)
		{
		}
	}
}
