using System;
using Ch.Elca.Iiop.Idl;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics;

namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	/// <summary>
	/// Интерфейс, предоставляющий метод взаимодействия с документом, отображая факт работы пользователя с документом
	/// </summary>
	public interface IWorkStatistics : IDisposable
	{
		/// <summary>
		/// Подтверждает факт работы с документом. 
		/// При этом OID родительского объекта, в котором находится документ, вычисляется автоматически.
		/// </summary>
		/// <param name="documentOID">Документ, с которым работает сотрудник</param>
		/// <param name="categoryOID">Категория документа, с которым работает пользователь</param>
		[FirstOverloadSignature]
		void BeginWork(OID documentOID, OID categoryOID);

		/// <summary>
		/// Подтверждает факт работы с документом
		/// </summary>
		/// <param name="parentOID">OID родительского объекта документа (каталог или документ)</param>
		/// <param name="documentOID">Документ, с которым работает сотрудник</param>
		/// <param name="categoryOID">Категория документа, с которым работает пользователь</param>
		void BeginWork(OID parentOID, OID documentOID, OID categoryOID);

		/// <summary>
		/// Marks the document as the active one. Deactivate takes no document, so it applies to
		/// whichever document is currently active.
		/// </summary>
		void Activate(OID documentOID);

		/// <summary>
		/// Clears the active document set by Activate.
		/// </summary>
		void Deactivate();

		/// <summary>
		/// Сообщает о том, что работа с документом закончилась
		/// </summary>
		/// <param name="documentOID">Документ, с которым работал сотрудник</param>
		void EndWork(OID documentOID);

		/// <summary>
		/// Сообщает о продолжительноси работы, в соответствии с которой объект будет жить
		/// </summary>
		TimeSpan LeaseTime { get; }


		/// <summary>
		/// Registers a callback for work events. Unsubscribe takes the same instance to remove it.
		/// </summary>
		void Subscribe(IWorkCallback workCallback);

		/// <summary>
		/// Pass the same callback instance that was subscribed.
		/// </summary>
		void Unsubscribe(IWorkCallback workCallback);
	}
}
