/*
 * Flag values that can be combined to select time span edit modes.
 */
namespace Dravodor.FUIS.TimeSpanControl
{
	using System;

	[Flags]
	public enum TimeSpanEditTypeEnum
	{
		LongDate = 0x0001,
		ShortDate = 0x0002,
		Time = 0x0004,
		Days = 0x0008,
		Weeks = 0x0010,
		WithoutTerm = 0x0020
	}
}
