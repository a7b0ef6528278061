/*
 * Fixed identifiers for the password-policy settings. It holds the category name and OID and one
 * nested class per attribute, which carries the attribute's display name, an OID for some
 * attributes, and a property tag. It also holds the OID of the policy object and numeric bounds
 * for the lockout settings. Values are built once per class by the Converters parsers, so readers
 * look them up through these nested names instead of repeating literals.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema
{
    public static class PasswordPolicy
    {
        public static class Category
        {
            public const string Name = "JalmeZo.System.Settings.Password Policy";

            public static readonly DS.OID OID = Converters.OID.FromString("0000000412995EF9E55349F79550F568145B80D2");
        }

        public static class Attributes
        {
            public static class MinimumPasswordLength
            {
                public const string Name = "Minimum password length";

                public static DS.OID OID = Converters.OID.FromString("000000044F6316F708844C4E979EE796A5B6E4BC");

                /// <summary>
                /// PropertyTag.FromUInt32 takes these literals because a value above 0x7FFFFFFF,
                /// such as 0x80BB0003, is typed uint in C# and would not convert implicitly to int.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80BB0003);
            }

            public static class PasswordMustMeetComplexityRequirements
            {
                public const string Name = "Password must meet complexity requirements";

                public static DS.OID OID = Converters.OID.FromString("0000000413CF26F27C8546EF8421BA0399FFDFD8");

                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80BE000B);
            }

            public static class TermOfActionOfPasswords
            {
                public const string Name = "Term of action of passwords";

                public static DS.OID OID = Converters.OID.FromString("000000047A6E34E2E41343CDB9DAB35DB1915AE2");

                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80BF0003);
            }

            public static class IncorrectLoginAttemptsAfterAccountWillBeDisabled
            {
                public const string Name = "Incorrect login attempts after account will be disabled";

                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80C10003);
            }

            public static class ReenableAccountTimeInMinutes
            {
                public const string Name = "Re-enable account time in minutes";

                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80C20003);
            }

            public static class ResetIncorrectAttemptsCounterInMinutes
            {
                public const string Name = "Reset incorrect attempts counter in minutes";

                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80C30003);
            }
        }

        public static class Objects
        {
            /// <summary>
            /// Inside Objects, the name PasswordPolicy means this nested class, so code written
            /// here must qualify the outer class to reach it.
            /// </summary>
            public static class PasswordPolicy
            {
                public static readonly DS.OID OID = Converters.OID.FromString("00000000B0FD8EAFECAA4D91B4712B9C0292A9FF");
            }
        }

        /// <summary>
        /// Bounds and defaults named after the lockout attributes above; for example, the re-enable
        /// time spans 1 to 525600 minutes with a default of 5, and 525600 minutes is 365 days.
        /// </summary>
        public static class AccountLockoutThresholdParameters
        {
            public const int ReenableAccountTimeInMinutes_MIN = 1;
            public const int ReenableAccountTimeInMinutes_DEFAULT = 5;
            public const int ReenableAccountTimeInMinutes_MAX = 525600;

            /// <summary>
            /// Upper bound for the incorrect-attempts setting.
            /// </summary>
            public const int AccountLockout_Attempts_MAX = 1000;

            public const int ResetIncorrectAttemptsCounterInMinutes_MIN = 15;
            /// <summary>
            /// The counter-reset default of 360 minutes is six hours, inside its 15 to 525600
            /// range.
            /// </summary>
            public const int ResetIncorrectAttemptsCounterInMinutes_DEFAULT = 360;
            public const int ResetIncorrectAttemptsCounterInMinutes_MAX = 525600;
        }
    }
}
