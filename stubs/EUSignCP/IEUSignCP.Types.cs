// Stand-in for IIT's .NET interface to its signing library (EUSignCP.IEUSignCP), which no package registry serves; written
// from the calls of part 066 (Dravodor.JalmeZo.Cryptography.IIT.GARRANIA). The structures its calls fill, with the fields
// 066 reads, and its marshalling helper.
using System;

namespace EUSignCP
{
	public static partial class IEUSignCP
	{
		public struct SYSTEMTIME
		{
			public ushort wYear;
			public ushort wMonth;
			public ushort wDayOfWeek;
			public ushort wDay;
			public ushort wHour;
			public ushort wMinute;
			public ushort wSecond;
			public ushort wMilliseconds;
		}

		public struct EU_KEY_MEDIA
		{
			public int typeIndex;
			public int devIndex;
			public string password;
		}

		public struct EU_CERT_OWNER_INFO
		{
			public string subjCN;
			public string serial;
		}

		public struct EU_SIGN_INFO
		{
			public string subjCN;
			public string serial;
			public bool isTimeAvail;
			public bool isTimeStamp;
			public SYSTEMTIME time;
		}

		public struct EU_CERT_INFO_EX
		{
			public string subjCN;
			public string serial;
			public SYSTEMTIME certBeginTime;
			public SYSTEMTIME certEndTime;
		}

		public static class EUMarshal
		{
			/// <summary>The time as the library's interface writes it: day.month.year hour:minute:second.</summary>
			public static void SystemTimeToString(SYSTEMTIME time, out string text)
			{
				text = string.Format("{0:00}.{1:00}.{2:0000} {3:00}:{4:00}:{5:00}", time.wDay, time.wMonth, time.wYear, time.wHour, time.wMinute, time.wSecond);
			}
		}
	}
}
