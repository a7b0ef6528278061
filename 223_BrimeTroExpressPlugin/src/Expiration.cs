/*
 * Reports whether a date is at most 30 days from now, or already past, using local time.
 */
using System;

namespace BrimeTro.Express.Plugin
{
	class Expiration
	{
		public const int EXPIRE_WARNING_DAYS = 30;

		public static bool IsWarningRequired(DateTime expireDate)
		{
			TimeSpan period = expireDate - DateTime.Now;
			if (period.TotalDays <= EXPIRE_WARNING_DAYS)
			{
				return true;
			}

			return false;
		}
	}
}
