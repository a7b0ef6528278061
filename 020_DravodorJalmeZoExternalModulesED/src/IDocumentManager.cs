using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
	/// <summary>
	/// Интерфейс клиентского объекта, предназначенного для работы с документами.
	/// Получается с помощью интегратора.
	/// </summary>
	public interface IDocumentManager : IPasswordChanger, IDisposable
	{
		/// <summary>
		/// Перенос данных из категории подразделений в категорию модуля EDI.
		/// </summary>
		/// <param name="departmentID">Идентификатор подразделения, которое содержит ключи.</param>
		void ApplyEDIPasswordToDepartment(OID departmentID);

		/// <summary>
		/// Выполняет проверку условий отправки документа и возвращает информацию для отправки.
		/// </summary>
		/// <param name="documentID">ID документа, который необходимо проверить.</param>
		/// <returns>Классы вида bindingName:OID содержат информацию об
		/// отправителе, получателе и др.</returns>
		DocumentValidationResult GetDocumentSendPrerequisites(OID documentID);

		/// <summary>
		/// Возвращает объект, реализующий интерфейс IDocumentSendManager для подготовки и отправки
		/// документа во внешнюю систему.
		/// </summary>
		/// <param name="documentID">ID документа, который будет отправлен.</param>
		/// <param name="viewFileID">ID файла для отображения в просмотровике.</param>
		/// <param name="additionalFilesIDs">ID дополнительных файлов документа.</param>
		/// <param name="correspondentsIDs">ID корреспондентов (отправитель в первую очередь).</param>
		/// <param name="multiSideMode">Признак многостороннего режима.</param>
		/// <param name="signatureAuthorsIDs">ID Авторов для подписывания (отправитель в первую очередь).</param>
		/// <returns>Объект для подготовки и отправки документа во внешнюю систему.</returns>
		IDocumentSendManager CreateSendManager(OID documentID, OID viewFileID, OID[] additionalFilesIDs,
			OID[] correspondentsIDs, bool multiSideMode, OID[] signatureAuthorsIDs);

		/// <summary>
		/// Возвращает объект, реализующий интерфейс IDocumentSendManager для подготовки и отправки
		/// документа во внешнюю систему.
		/// </summary>
		/// <param name="documentID">ID документа, который будет отправлен.</param>
		/// <param name="viewFileID">ID файла для отображения в просмотровике.</param>
		/// <param name="additionalFilesIDs">ID дополнительных файлов документа.</param>
		/// <param name="correspondentsIDs">ID корреспондентов (отправитель в первую очередь).</param>
		/// <param name="multiSideMode">Признак многостороннего режима.</param>
		/// <param name="signatureAuthorsIDs">ID Авторов для подписывания (отправитель в первую очередь).</param>
		/// <returns>Объект для подготовки и отправки документа во внешнюю систему.</returns>
		IDocumentSendManager CreateWebClientSendManager(OID documentID, OID viewFileID, OID[] additionalFilesIDs,
			OID[] correspondentsIDs, bool multiSideMode, OID[] signatureAuthorsIDs);

		/// <summary>
		/// Вызывается перед удалением квитанции из хранилища.
		/// </summary>
		/// <param name="departmentOID">OID подразделения, в котором удаляется квитанция.</param>
		/// <param name="fileNameUniqueName">UniqueName атрибута с ResultUniqueFileName.</param>
		/// <param name="receiptUniqueName">UniqueName квитанции.</param>
		void DeletingReceipt(OID departmentOID, string fileNameUniqueName, string receiptUniqueName);
	}
}
