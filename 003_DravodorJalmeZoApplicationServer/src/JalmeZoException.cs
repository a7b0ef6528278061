using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer
{
	/// <summary>
	/// Базовый тип для всех исключений JalmeZo.
	/// </summary>
	[Serializable]
	public class JalmeZoException : Exception
	{
		/// <summary>
		/// Создает новый экземпляр класса System.Exception.
		/// </summary>
		public JalmeZoException()
		{
		}

		/// <summary>
		/// Создает новый экземпляр класса System.Exception с заданным сообщением о
		/// ошибке.
		/// </summary>
		/// <param name="message">Сообщение, описывающее исключение.</param>
		public JalmeZoException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Создает новый экземпляр класса System.Exception с заданным сообщением о
		/// ошибке и ссылкой на внутреннее исключение, вызвавшее данное исключение.
		/// </summary>
		/// <param name="message">Сообщение об ошибке.</param>
		/// <param name="innerException">
		/// Исключение, вызвавшее данное исключение. Если параметр
		/// innerException не равен null, текущее исключение возникло в области
		/// действия обработчика catch внутреннего исключения.
		/// </param>
		public JalmeZoException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>Creates a new JalmeZoException instance.</summary>
		/// <param name="message">The message</param>
		/// <param name="args">The args to the message format string</param>
		public JalmeZoException(string message, params object[] args) : base(String.Format(message, args))
		{
		}

		/// <summary>Creates a new JalmeZoException instance.</summary>
		/// <param name="innerException">An optional inner exception that triggered this exception</param>
		/// <param name="message">The message</param>
		/// <param name="args">The params to the message format string</param>
		public JalmeZoException(Exception innerException, string message, params object[] args) : base(String.Format(message, args), innerException)
		{
		}



		/// <summary>
		/// Инициализирует новый экземпляр класса System.Exception с сериализованными
		/// данными.
		/// </summary>
		/// <param name="info">
		/// Объект System.Runtime.Serialization.SerializationInfo, в котором хранятся
		/// данные об исключении.
		/// </param>
		/// <param name="context">
		/// Объект System.Runtime.Serialization.StreamingContext, содержащий
		/// контекставные сведения об источнике или назначении исключения.
		/// </param>
		protected JalmeZoException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context) { }
	}
}
