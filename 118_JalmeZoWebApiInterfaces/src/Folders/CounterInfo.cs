namespace JalmeZo.WebApi.Interfaces.Folders
{
	/// <summary>
	/// Same values as FolderCounter in the Home namespace; keep both enums in step, since a cast
	/// between them relies on equal numbers. DontShow (3) is a separate value, not ShowNewCount
	/// combined with ShowAllCount.
	/// </summary>
	public enum TypesCounter 
	{
		//
		// Summary:
		//     счетчик должен быть выключен родительским объектом
		Unspecified = 0x0,
		//
		// Summary:
		//     Счетчик показывает документы всех видов, не просмотренные текущим пользователем
		ShowNewCount = 0x1,
		//
		// Summary:
		//     Счетчик показывает все документы, относящиеся к данному объекту (входящие в папку
		//     и т.д.)
		ShowAllCount = 0x2,
		//
		// Summary:
		//     Счетчик вообще не будет показываться.
		DontShow = 0x3
	}

	/// <summary>
	/// Информация о папке
	/// </summary>
	public class CounterInfo
	{
		/// <summary>
		/// Тип счётчика
		/// </summary>
		public TypesCounter TypeCounter { get; set; }
		/// <summary>
		/// Счётчик для отображения
		/// </summary>
		public int DisplayCounter { get; set; }
	}
}
