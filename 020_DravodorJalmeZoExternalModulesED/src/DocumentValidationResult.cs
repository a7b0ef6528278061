using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI
{
	/// <summary>
	/// Класс, содержащий информацию о результатах проверки
	/// документа и об отправителях, получателях, подписантах.
	/// </summary>
	[Serializable]
	public class DocumentValidationResult
	{
		/// <summary>
		/// Признак многостороннего режима.
		/// </summary>
		public bool MultisideMode { get; set; }

		/// <summary>
		/// Заполненные корреспонденты.
		/// </summary>
		public OID[] Correspondends { get; set; }

		/// <summary>
		/// ЭЦП, относящиеся к подписантам документа.
		/// </summary>
		public UserSignature[] SignAuthors { get; set; }

		/// <summary>
		/// Файлы, которые могут быть отображены интерфейсом просмотра.
		/// </summary>
		public ViewFile[] ViewFiles { get; set; }

		/// <summary>
		/// Иные файлы (необходимы при создании задания на подтверждение).
		/// </summary>
		public GenericFile[] OtherFiles { get; set; }
	}

	/// <summary>
	/// Название файла определённого типа.
	/// </summary>
	[Serializable]
	public class GenericFile
	{
		/// <summary>
		/// Идентификатор файла в Аспне.
		/// </summary>
		public OID FileID { get; set; }

		/// <summary>
		/// Имя файла.
		/// </summary>
		public string FileName { get; set; }
	}

	/// <summary>
	/// Пользователь, подписавший электронный документ в определённой подсистеме.
	/// </summary>
	[Serializable]
	public class UserSignature
	{
		/// <summary>
		/// Идентификатор подписанта.
		/// </summary>
		public OID UserID { get; set; }

		/// <summary>
		/// Имя подписанта.
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// Shows the signer's name in lists; returns null when UserName was never set.
		/// </summary>
		public override string ToString()
		{
			return UserName;
		}
	}

	/// <summary>
	/// Файл для отображения в просмотровике.
	/// </summary>
	[Serializable]
	public class ViewFile
	{
		/// <summary>
		/// Идентификатор файла в Аспне.
		/// </summary>
		public OID FileID { get; set; }

		/// <summary>
		/// Имя файла.
		/// </summary>
		public string FileName { get; set; }
	}
}
