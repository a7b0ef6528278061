using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataSerialization
{
	/// <summary>
	/// Фабрика сериализаторов, используемых на стороне сервера.
	/// </summary>
	internal static class DeserializationFormatter
	{
		/// <summary>
		/// Привязчик типов, используемый при десериализации.
		/// Оставляет поведение привязки типов по умолчанию.
		/// </summary>
		private sealed class DeserializationBinder : SerializationBinder
		{
			#region Singleton implementation

			/// <summary>
			/// Экземпляр класса.
			/// </summary>
			[ThreadStatic]
			private static DeserializationBinder _Instance;

			/// <summary>
			/// Создает экземпляр класса.
			/// </summary>
			/// <remarks>
			/// Так как класс имеет единственный экземпляр, конструктор помечен как закрытый.
			/// </remarks>
			private DeserializationBinder()
			{
			}

			/// <summary>
			/// Основной метод-фабрика, возвращающий единственный экземпляр класса.
			/// </summary>
			public static DeserializationBinder Instance
			{
				get
				{
					if (_Instance == null)
						_Instance = new DeserializationBinder();
					return _Instance;
				}
			}

			#endregion

			#region overrides

			/// <summary>
			/// Пытается получить CLR-класс по его имени и сборки, в котором он определен.
			/// </summary>
			/// <param name="assemblyName">Имя сборки, в котрой определен класс.</param>
			/// <param name="typeName">Имя класса.</param>
			/// <returns>null - значит следует предоставить дефолтное поведение.</returns>
			public override Type BindToType(string assemblyName, string typeName)
			{
				return null;
			}

			#endregion
		}

		/// <summary>
		/// Форматтер текущего потока.
		/// </summary>
		[ThreadStatic]
		private static BinaryFormatter _Instance;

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
				_Instance.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			}
			return _Instance;
		}

		#endregion
	}
}
