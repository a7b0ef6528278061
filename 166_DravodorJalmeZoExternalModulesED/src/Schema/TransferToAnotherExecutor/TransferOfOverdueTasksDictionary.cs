/*
 * Defines the dictionary for transferring overdue tasks. It holds its category name and OID, the
 * OID of the dictionary object itself, and tags for its records, the extend-execution-time flag
 * and the term in days.
 */
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor
{
	public static class TransferOfOverdueTasksDictionary
	{
		public static class Category
		{
			public const string Name = "JalmeZo.EDMS.Task Subsystem.Transfer of overdue tasks dictionary";
            public static DS.OID ID = Converters.OID.FromString("00000004F5872C3FD7534DFCAD170D719BED700B");

        }
		
        public static class Objects
		{
            /// <summary>
            /// This object OID is a different value from the category ID above, so code must not
            /// use one in place of the other.
            /// </summary>
            public static DS.OID TransferOfOverdueTasksDictionaryOID = Converters.OID.FromString("00000000276E5C22E651466294971BFFB0C33030");
		}

        public static class Attributes
        {
            public static class Records
            {
                /// <summary>
                /// The stored name is "Documents", although the class is called Records.
                /// </summary>
                public const string Name = "Documents";
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x360F1F00);
            }

            public static class ExtendTaskExecutionTime
            {
                public const string Name = "Extend task execution time";
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x5C85000B);
            }

            public static class TermInDays
            {
                public const string Name = "Term in days";
                public static DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(0x5C860003);
            }
        }

	}


}
