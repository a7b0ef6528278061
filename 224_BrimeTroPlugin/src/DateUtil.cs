/*
 * Formats a DateTime with String.Format's default current-culture rendering, returning an empty
 * string for DateTime.MinValue.
 */
namespace BrimeTro.Plugin
{
	using System;
	
	class DateUtil
	{
		public static string GetDateTimeStr(DateTime dt)
		{
			string dtStr = String.Empty;
			if (dt != DateTime.MinValue)
			{
				dtStr = String.Format("{0}", dt);
			}
			return dtStr;
		}
	}
}
