using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataSerialization
{
	/// <summary>
	/// Фабрика сериализаторов, используемых на стороне сервера.
	/// </summary>
	internal static class SerializationFormatter
	{
		/// <summary>
		/// Форматтер текущего потока.
		/// </summary>
		[ThreadStatic]
		private static IFormatter _Instance;

		#region public members

		/// <summary>
		/// Создает форматтер.
		/// </summary>
		/// <returns>Созданный форматтер.</returns>
		public static IFormatter CreateInstance()
		{
			if (_Instance == null)
			{
				_Instance = new BinaryFormatter();
				_Instance.Context = new StreamingContext(StreamingContextStates.Persistence);
			}
			return _Instance;
		}

		#endregion
	}
}
