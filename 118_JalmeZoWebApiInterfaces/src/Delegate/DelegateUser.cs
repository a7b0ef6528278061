using System;

namespace JalmeZo.WebApi.Interfaces.Delegate
{
		/// <summary>
		/// Пользователь или группа, от имени которых
		/// можно совершать действия вместо данного пользователя
		/// </summary>
	public class DelegateUser
	{
			//Имя пользователя/группы
		public String Name;
			//Id - шник
		public String OID;
	}
}
