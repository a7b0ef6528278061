/*
 * Gives the identifiers of the monitoring status dictionary: its category OID and name, its Status
 * attribute as both an OID and a property tag, and one dictionary object OID. StatusControl then
 * lists one OID for each of four status values. All members are static fields that are read
 * directly.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema
{
	public static class DictionaryStatusControl
	{
		public static class Category
		{
			public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AD12D4EF381F4957A3C54B7F2B258F6C");
			public static string Name = "JalmeZo.Business logic.Document monitoring.Monitoring status dictionary";
		}

		public static class Attributes
		{
			public static class Status
			{
				/// <summary>
				/// This OID string is identical to the one in
				/// DictionaryStateOfExecution.Attributes.StateOfExecution; only the tags of the two
				/// attributes differ.
				/// </summary>
				public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EA4EB815FCCE4167ABED79CA0E8158F2");
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7FF71F00);
				public static string Name = "Status";
			}
		}

		public static class Object
		{
			public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BA27248BDC9F40168EA2923F1B176203");
		}
	}

	public class StatusControl
	{
		public static DS.OID ToControl = OID.FromString("00000004801809FE000C4B16B53B1FE51F4566AB");
		public static DS.OID Control = OID.FromString("000000049134D2CBE7F940FB9D89A353902C31B0");
		public static DS.OID TakenOffFromControl = OID.FromString("00000004AF1ADDA669964592A205937204FE2E5D");
		public static DS.OID NotControllable = OID.FromString("00000004C442670FE348451592A7068CE7FE2972");
	}
}
