/*
 * Employee state identifiers: the state category, seven named states each with a unique name and
 * an OID, and a prebuilt table restriction on the employee State attribute set to the Active
 * state's OID.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class EmployeeState
    {
        /// <summary>
        /// Built from Employee.Attributes.State.Tag and States.Active.OID. States.Active is its own
        /// nested class, so its OID is initialized when first touched, before this restriction is
        /// built. The numeric arguments are passed through as written.
        /// </summary>
        public static readonly TableRestrictionHelper ACTIVE_USER_STATUS_RESTRICT = new TableRestrictionHelper(4, new IRestrictionHelper[] { new PropertyRestrictionHelper(Employee.Attributes.State.Tag, States.Active.OID, 4) });

        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Employee state";

            /// <summary>
            /// OID of the category that describes employee states, parsed once on first use.
            /// </summary>
            public static readonly DS.OID OID = Converters.OID.FromString("00000004D17A729914A94F878D67D022A366BC17");
        }

        public static class States
        {
            /// <summary>
            /// UniqueName is a const string, so its text is compiled into callers, while the OID is
            /// parsed on first use of the nested class. Every state below follows the same pattern.
            /// </summary>
            public static class Absent
            {
                public const string UniqueName = "Absent";

                public static readonly DS.OID OID = Converters.OID.FromString("00000004AE94F73C607342E5AD1F2BBFB600674D");
            }

            public static class Active
            {
                public const string UniqueName = "Active";

                public static readonly DS.OID OID = Converters.OID.FromString("000000042BE2A6C6385748AD87F481042D1C3557");
            }

            public static class Fired
            {
                public const string UniqueName = "Fired";

                public static readonly DS.OID OID = Converters.OID.FromString("00000004EFE97FD1B5AF4CACAF720D5DFCE11092");
            }

            public static class Moved
            {
                public const string UniqueName = "Moved";

                public static readonly DS.OID OID = Converters.OID.FromString("0000000459461F585F934C349168D8C6628E6BA5");
            }

            public static class OnBusinessTrip
            {
                public const string UniqueName = "OnBusinessTrip";

                public static readonly DS.OID OID = Converters.OID.FromString("00000004CBD462E2163248AF81C39C4523EE9E75");
            }

            public static class OnLeave
            {
                public const string UniqueName = "OnLeave";

                public static readonly DS.OID OID = Converters.OID.FromString("0000000449BEDDF1000B48808C31A7EB6A7C7ADE");
            }

            public static class Sick
            {
                public const string UniqueName = "Sick";

                public static readonly DS.OID OID = Converters.OID.FromString("000000047AF3B608AA8445FEA7E51FCBD085B366");
            }
        }
    }
}
