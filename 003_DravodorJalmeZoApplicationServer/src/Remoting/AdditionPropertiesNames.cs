/*
 * Static string names for channel attributes such as "bindTo", "priority" and "ref". They are
 * static readonly rather than const, so other assemblies read the values at run time instead of
 * copying them in when they compile.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
	public static class AdditionPropertiesNames
	{
		public static readonly string BindTo = "bindTo";
		public static readonly string MachineName = "machineName";
		public static readonly string Ifr = "ifr";
		public static readonly string IsBidirChannel = "isBidirChannel";
		public static readonly string Priority = "priority";
		public static readonly string Type = "type";
		public static readonly string Ref = "ref";
	}
}
