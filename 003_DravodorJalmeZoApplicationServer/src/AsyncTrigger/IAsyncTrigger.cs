using System;
using System.Collections;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Scripting;

namespace Dravodor.JalmeZo.ApplicationServer.AsyncTrigger
{

	/// <summary>
	/// Интерфейс контекста выполнения асинхронного триггера
	/// </summary>
	public interface IAsyncTriggerContext : IScriptExecutionContext, IEnumerable
	{
		/// <summary>
		/// Идентификатор триггера 
		/// </summary>
		DS.OID TriggerOID { get; }
		
		/// <summary>
		/// Низкоприоритетное сообщение
		/// </summary>
		/// <param name="message"></param>
		void TraceInformation(string message);
		
		/// <summary>
		/// Фабрика сессий
		/// </summary>
		ISessionFactory SessionFactory { get; }
	}

	/// <summary>
	/// Интерфейс асинхронного триггера
	/// </summary>
	public interface IAsyncTrigger : IEventSubscriber, IDisposable
	{
		/// <summary>
		/// Задает контекст
		/// </summary>
		/// <param name="context">Контекст</param>
		void SetTriggerContext(IAsyncTriggerContext context);
	}

	
}
