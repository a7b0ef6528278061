namespace JalmeZo.WebApi.Interfaces.Mails
{
	/// <summary>
	/// Записи в адресной книге пользователя
	/// </summary>
	public class UserAvailableAddresses
	{
		/// <summary>
		/// Адрес по умолчанию
		/// </summary>
		public AddressDescription DefaultAddress { get; set; }
		/// <summary>
		/// Перечень групп адресов. Каждая группа имеет описатель и перечень адресов
		/// </summary>
		public ContactRecord[] AddressDescriptionsGroups { get; set; }
	}

	/// <summary>
	/// Describes one folder in a recipients address book; RecordsCount gives its size without
	/// loading the records themselves.
	/// </summary>
	public class RecipientsAddressesFolders
	{
		///<summary>OID папки</summary>
		public string OID { get; set; }
		///<summary>Имя для ОИ</summary>
		public string DisplayName { get; set; }
		///<summary>Количество записей в папке</summary>
		public int RecordsCount { get; set; }
	}
}
