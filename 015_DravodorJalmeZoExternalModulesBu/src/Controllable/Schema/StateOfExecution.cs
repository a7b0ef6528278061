/*
 * Gives the identifiers of the execution-state dictionary, laid out like DictionaryStatusControl:
 * a category OID and name, one attribute with an OID and a property tag, and a dictionary object
 * OID. StateOfExecution lists the two state values, Full and Partly.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema
{
	public static class DictionaryStateOfExecution
	{
		public static class Category
		{
			public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D0215BC43C1F4847A5D45C2D6CD6B0D4");
			public static string Name = "JalmeZo.Business logic.Document monitoring.State of executing.Dictionary";
		}

		public static class Attributes
		{
			public static class StateOfExecution
			{
				/// <summary>
				/// This OID string is shared with DictionaryStatusControl.Attributes.Status; only
				/// the tag, 0x502C1F00 here, differs.
				/// </summary>
				public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EA4EB815FCCE4167ABED79CA0E8158F2");
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x502C1F00);
				public static string Name = "State of execution";
			}
		}

		public static class Object
		{
			public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000423843DE4FE9442579AC9CD3CC2AA1E3E");
		}
	}

	/// <summary>
	/// This is a different class from Controllable.Attributes.StateOfExecution, which holds a
	/// property tag rather than state values.
	/// </summary>
	public class StateOfExecution
	{
		public static DS.OID Full = OID.FromString("0000000433227B10E9254D279BA452F0DA6D5D26");
		public static DS.OID Partly = OID.FromString("00000004BDA8265E5C7246B18D6EC42B74E2DE37");
	}
}
