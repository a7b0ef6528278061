using System;

namespace Dravodor.JalmeZo.ApplicationServer.Time
{
	/// <summary>
	/// Provides unique UTC time on each call
	/// </summary>
	public static class ContinualTimeSource
	{
		static DateTime _LastTime = DateTime.MinValue;
		
		public static DateTime GetTime()
		{
			lock (typeof(ContinualTimeSource))
			{
				DateTime utcNow = DateTime.UtcNow;
				// If the clock has not moved past the last value, one tick is added so results
				// strictly increase.
				if (utcNow > _LastTime)
					_LastTime = utcNow;
				else
					_LastTime = _LastTime.AddTicks(1);
				return _LastTime;
			}
		}
	}
}
