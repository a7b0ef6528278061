using DS;
namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FindFile
{
	/// <summary>
	/// Описывает объекы осуществляющий поиск файла.
	/// </summary>
	internal interface IFileSearch
	{
		/// <summary>
		/// Осуществляет поиск файлoв в документе по заданному наименованию файла.
		/// </summary>
		/// <param name="documentID"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		DS.OID[] FindFiles(DS.OID documentID, string fileName);
	}
}
