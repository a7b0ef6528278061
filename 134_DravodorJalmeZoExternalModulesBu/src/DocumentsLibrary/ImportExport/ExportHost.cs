using System.Collections.Generic;
using Converters=Dravodor.JalmeZo.ApplicationServer.Converters;
using OM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
	/// <summary>
	/// Implements internal interface IExportHost.
	/// </summary>
	internal class ExportHost : IExportHost
	{
		private DS.OID _LibraryID;
		private ApplicationServer.ISession _Session;
		private LibraryCategories _LibCats;

		/// <summary>
		/// Create new instance of ExportHost.
		/// </summary>
		/// <param name="libraryID">OID of library.</param>
		/// <param name="session">Current session.</param>
		public ExportHost(DS.OID libraryID, ApplicationServer.ISession session)
			: base()
		{
			_LibraryID = libraryID;
			_Session = session;
		}
		/// <summary>
		/// <see cref="ExportHost.LibraryCategories">see</see>
		/// </summary>
		public Dictionary<DS.OID, object> LibraryCategories
		{
			get
			{
				if (_LibCats == null)
				{
					_LibCats = new LibraryCategories(_Session, _LibraryID);
				}
				// The category set is built on first access and then reused for the lifetime of
				// this host, so every feed sharing the host sees one dictionary.
				return _LibCats.Categories;
			}
		}
	}
}
