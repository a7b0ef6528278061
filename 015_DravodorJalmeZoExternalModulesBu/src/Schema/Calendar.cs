/*
 * Defines two separate categories. Calendar has a single attribute, the calendar body.
 * CalendarObject covers objects that carry calendars and has attributes for the calendar list and
 * the default calendar. Every attribute has a name, an identifier and a tag, and every tag is
 * parsed from hexadecimal text. The two classes do not reference each other, so any link between
 * an object's calendars and the Calendar category comes from the code that reads these values.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    #region Calendar category
    public static class Calendar
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Calendar";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000049A7AA7AA9CE94B058ECF99023D2CEB5F");
        }

        public static class Attributes
        {
            public static class BodyOfTheCalendar
            {
                public const string Name = "The body of the calendar";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000046A5938E8EA7E46FCA95859B295B4904C");
                /// <summary>
                /// The tag is given as the string "0x80090102" and parsed by the converter. The
                /// compiler cannot catch a typo in it, so the error would only appear when
                /// Calendar.Attributes.BodyOfTheCalendar is first initialized.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80090102");
            }
        }
    }
    #endregion Calendar category

    #region Object with calendar category
    public static class CalendarObject
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Object with calendar";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B4AA20C5777D4C918250CE5A1DEED559");
        }

        public static class Attributes
        {
            public static class Calendars
            {
                public const string Name = "Calendars";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F3CC1A4AD644418586C12D59BBAC5ABF");
                /// <summary>
                /// The calendar list and the default calendar are separate attributes with
                /// different tags. Reading one does not give the other.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x802B1F00");
            }
            public static class DefaultCalendar
            {
                public const string Name = "Default Calendar";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000040FB95E72E028455FA3F465873388DC15");
                /// <summary>
                /// Like the other tags in this file, this one is parsed from text at static
                /// initialization.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x800C0F00");
            }
        }
    }
    #endregion Object with calendar category
}
