using System;

namespace JalmeZo.WebApi.Interfaces.Documents
{
	/// <summary>
	/// The numbers are fixed format codes, neither sequential nor flags, and the members are not in
	/// numeric order, so any new value needs an explicit number. Any code not listed here should be
	/// read as NotSupported (0). For example, StringMultiLine is 1177, while Date, declared after
	/// it, is 1001.
	/// </summary>
	public enum FieldFormat 
	{
		//
		// Summary:
		//     This or other values are not supported this library
		NotSupported = 0,
		//
		// Summary:
		//     Simple text formated string
		String = 1000,
		//
		// Summary:
		//     Multi line text formated string
		StringMultiLine = 1177,
		//
		// Summary:
		//     Value Format is Date
		Date = 1001,
		//
		// Summary:
		//     Value Format is Time
		Time = 1003,
		//
		// Summary:
		//     Value Format is Date & Time
		DateTime = 1004,
		//
		// Summary:
		//     Value Format is Date UTC
		DateUTC = 1011,
		//
		// Summary:
		//     Value Format is Time UTC
		TimeUTC = 1013,
		//
		// Summary:
		//     Value Format is Date & Time UTC
		DateTimeUTC = 1014,
		//
		// Summary:
		//     Value Format is Int32
		Int32 = 1007,
		//
		// Summary:
		//     Value Format is Double
		Double = 1008,
		//
		// Summary:
		//     Value Format is Currency
		Currency = 1009,
		//
		// Summary:
		//     Value Format is Boolean (String data type with value "Yes" or "No")
		Boolean = 1010,
		//
		// Summary:
		//     Text Format (multiline)
		Text = 1111,
		//
		// Summary:
		//     Reference to JALMEZO document or folder
		ObjectReference = 1002,
		//
		// Summary:
		//     Reference to some JALMEZO documents and folders
		ObjectReferences = 1211,
		//
		// Summary:
		//     Reference to JALMEZO document or folder in single line mode
		ObjectReferencesSingleLine = 1234,
		//
		// Summary:
		//     Reference to Linked JALMEZO document in single line mode
		LinkedDocumentsSingleLine = 1235,
		//
		// Summary:
		//     A dictionary of client-defined values
		MultiDitionary = 1221,
		//
		// Summary:
		//     ChildDocument
		ChildDocument = 1022
	}
	/// <summary>
	/// Информация для RPC-метода Document_Create
	/// </summary>
	public class DocumentCreateInfo
	{
		/// <summary>
		/// Папка порождения
		/// </summary>
		public string FolderOID { get; set; }
		/// <summary>
		/// Тег порождаемого объекта
		/// </summary>
		public string ContainerTag { get; set; }
		/// <summary>
		/// OID создаваемого документа
		/// </summary>
		public string DocumentOID { get; set; }
		/// <summary>
		/// Перечень доп.полей
		/// </summary>
		public FieldAndValue[] Fields { get; set; }
	}
}
