/*
 * Flag set choosing how service names compare; IgnoreCase (0x100) combines with any mode.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator
{
	[Flags]
	public enum ServiceNameMatch
	{
		Strict = 1,
		Prefix = 2,
		Suffix = 4,
		FullComparisionMask = Strict | Prefix | Suffix,
		IgnoreCase = 0x100
	}
}
