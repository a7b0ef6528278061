using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport
{
	class SourceFoldersInfoMessage
	{
		/// <summary>
		/// Сформировать информационное сообщение по исходным папкам
		/// </summary>
		public static string GetSourceFoldersInfoMessage(IObjectDataManager obj, DS.OID[] sourceFolderIDs)
		{
			//Если не указана исходная папка
			if (sourceFolderIDs == null || sourceFolderIDs.Length == 0)
			{
				// A null or empty folder list means the query covers the whole database, so the
				// message reports that instead of listing folders.
				return Resource.QueryDocumentsFromAllDatabase;
			}

			//Определить имена папок
			string[] folderNames = obj.GetObjectDisplayNames(sourceFolderIDs);
			//Сформировать список папок
			string list = string.Join(";", folderNames);
			//Сформировать сообщение и вернуть
			return string.Format(Resource.QueryDocumentsInfo, sourceFolderIDs.Length, list);
		}
	}
}
