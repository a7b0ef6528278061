using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus
{
	/// <summary>
	/// Объект определяющий статус документа по его подписям.
	/// </summary>
	internal interface IStatusEvaluator
	{

		/// <summary>
		/// Выполняет определение статуса подписей у заданного документа (определяется статус полной подписанности документа).
		/// </summary>
		/// <param name="documentID"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException">Документ с заданным идентификатором отсутствует.</exception>
		string GetStatusDescriptionForDocument(DS.OID documentID);

	}
}
