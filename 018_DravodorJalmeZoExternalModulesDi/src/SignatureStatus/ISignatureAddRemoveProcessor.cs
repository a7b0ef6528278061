using DS;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus
{
	/// <summary>
	/// Обработчик изменения изображения документа, при добавлении/удалении подписи.
	/// </summary>
	internal interface ISignatureAddRemoveProcessor
	{

		/// <summary>
		/// Обрабатывает добавление или удаление записи подписи.
		/// </summary>
		/// <param name="parentObjectID">Идентификатор документа, владельца записи подписи.</param>
		/// <param name="parentObjectCategoryID">Идентификатор категории документа.</param>
		/// <param name="objectCategoryID">Идентификатор категории записи подписи.</param>
		/// <param name="containerTag"></param>
		void ProcessAddRemoveSignature(DS.OID parentObjectID, DS.OID parentObjectCategoryID,
			DS.OID objectCategoryID, DS.TPropertyTag containerTag);
	}
}
