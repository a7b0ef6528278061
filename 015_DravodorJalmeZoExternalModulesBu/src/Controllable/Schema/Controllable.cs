/*
 * Holds fixed identifiers for the controllable-object category: a category OID parsed from a hex
 * string, and under Attributes one nested class per attribute that pairs a property tag built from
 * a 32-bit value with its display name. Code elsewhere reads these static members directly.
 * Nothing here is created or has to be called in any order.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Controllable.Schema
{
	public class Controllable
	{
		public class Category
		{
			/// <summary>
			/// Being static readonly, the OID is parsed once, before Category is first used, and
			/// cannot be replaced afterwards.
			/// </summary>
			public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000438FD1C226CFC46628DA836900CE703D0");
			public const string Name = "JalmeZo.Business logic.Controllable object";
		}

		public class Attributes
		{
			public class SupervisoryPerson
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x504A0F00);
				public const string Name = "Supervisory person";
			}

			public class PlannedDateOfExecution
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7F5A0040);
				public const string Name = "Planned date of execution";
			}

			public class AdvancedDateOfExecution
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7FFB0040);
				/// <summary>
				/// The display name differs from the class name, so code that looks an attribute up
				/// by Name must use this string.
				/// </summary>
				public const string Name = "Intermediate date of execution";
			}

			public class ActualDateOfExecution
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7F5B0040);
				public const string Name = "Actual date of execution";
			}

			public class StateOfExecution
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7ECF0F00);
				public const string Name = "State of execution";
			}

			public class MotionOfExecution
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5030001E);
				public const string Name = "Motion of execution";
			}

			public class Control
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x507A0F00);
				public const string Name = "Control";
			}

			public class GroundsForRemovalFromControl
			{
				/// <summary>
				/// This tag value is the same as the one in Report.Attributes.HeaderOfReport, so a
				/// tag comparison alone does not tell these two attributes apart.
				/// </summary>
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7647001E);
				public const string Name = "Grounds for a removal from control";
			}

			public class InformationAboutTransferenceOfTerms
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7FF0001E);
				public const string Name = "Information about transference of terms";
			}

			public class ControlInFolder
			{
				public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x502B0F00);
				/// <summary>
				/// Unlike the other names here, this one matches the class name and has no spaces.
				/// </summary>
				public const string Name = "ControlInFolder";
			}
		}
	}
}
