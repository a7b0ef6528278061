/*
 * Computes the current time as the application start time plus the run time measured with the
 * system tick counter, and never returns a value earlier than ContinualTimeSource.GetTime(). The
 * start time and start tick count are captured once in the static constructor; calling the empty
 * Initialize just forces that to happen early.
 */
using Dravodor.TemplateLibrary;
using System;
using System.Runtime.CompilerServices;

namespace Dravodor.JalmeZo.ApplicationServer.Time
{
	internal static class UnhackableTimeSource
	{
		static readonly DateTime _ApplicationStartTime;
		static readonly uint _ApplicationStartTickCount;

		static UnhackableTimeSource()
		{
			_ApplicationStartTime = ContinualTimeSource.GetTime();
			_ApplicationStartTickCount = _SystemTickCount;
		}

		public static void Initialize()
		{
		}

		/// <summary>
		/// Casting to uint turns the signed counter's wrap into negative values into one continuous
		/// 0 to uint.MaxValue range.
		/// </summary>
		static uint _SystemTickCount { get { return unchecked((uint)Environment.TickCount); } }

		static ulong _ApplicationRunTimeTicksAccumulator;
		static bool _ApplicationRunTimeTicksAccumulatorOverflowed;

		static TimeSpan ApplicationRunTime
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			get
			{
				if (!_ApplicationRunTimeTicksAccumulatorOverflowed)
				{
					unchecked
					{
						ulong ticks = _ApplicationRunTimeTicksAccumulator + _SystemTickCount;

						// A sum below the start tick means the counter wrapped; e.g. start
						// 4294967000 and current 500 gives 500, so 0xFFFFFFFF is added and the
						// result is 795 ms.
						if (ticks < _ApplicationStartTickCount)
						{
							try
							{
								_ApplicationRunTimeTicksAccumulator = checked(_ApplicationRunTimeTicksAccumulator + 0xFFFFFFFF);
								ticks = checked(ticks + 0xFFFFFFFF);
							}
							catch (OverflowException)
							{
								_ApplicationRunTimeTicksAccumulatorOverflowed = true;
							}
						}

						if (!_ApplicationRunTimeTicksAccumulatorOverflowed)
							return TimeSpan.FromMilliseconds(ticks - _ApplicationStartTickCount);
					}
				}

				return TimeSpan.FromMilliseconds((double)ulong.MaxValue);
			}
		}

		public static DateTime Time { get { return GetTime(_ApplicationStartTime); } }

		public static DateTime GetTime(DateTime processStartTime)
		{
			return Algorithms.Max(ContinualTimeSource.GetTime(), processStartTime + ApplicationRunTime);
		}

		public static DateTime GetTime(DateTime processStartTime, DateTime processLastCheckTime)
		{
			return Algorithms.Max(GetTime(processStartTime), processLastCheckTime);
		}
	}
}
