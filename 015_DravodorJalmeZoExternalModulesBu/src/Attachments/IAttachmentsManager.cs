using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments
{
	/// <summary>
	/// Методы внешнего модуля
	/// </summary>
	public interface IAttachmentsManager: IDisposable
	{
		/// <summary>
		/// Утанавливает основное вложение документа
		/// </summary>
		/// <param name="documentID">OID документа</param>
		/// <param name="attachID">OID вложения</param>
		void SetMainAttachment(OID documentID, OID attachID);
	}
}
