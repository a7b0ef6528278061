/*
 * Holds three property tags, one per control status, named like the ToControl, Control and
 * TakenOffFromControl values in StatusControl.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema
{
	public static class FoldersInObjects
	{
		public static DS.TPropertyTag ToControl = PropertyTag.FromUInt32(0x76440F00);
		public static DS.TPropertyTag Control = PropertyTag.FromUInt32(0x7ECE0F00);
		public static DS.TPropertyTag TakenOffFromControl = PropertyTag.FromUInt32(0x50310F00);
	}
}
