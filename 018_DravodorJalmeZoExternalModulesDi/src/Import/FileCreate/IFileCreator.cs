using DS;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FileCreate
{
	/// <summary>
	/// Описывает методы создания файлов.
	/// </summary>
	internal interface IFileCreator
	{
		/// <summary>
		/// Создает файл в заданном документе, так, что бы название созданного файла
		/// не совпадало ни с одним файлом документа.
		/// </summary>
		/// <param name="documentID"></param>
		/// <param name="fileName"></param>
		/// <returns></returns>
		DS.OID CreateFile(DS.OID documentID, string fileName);
	}
}
