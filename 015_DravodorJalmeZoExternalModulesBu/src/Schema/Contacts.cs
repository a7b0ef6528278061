/*
 * Lists the contacts category and eight contact attributes: fax, e-mail, IP phone, web page, home,
 * mobile and business telephone numbers, and phone notes. Each has a display name and a tag but no
 * object identifier. The names are static readonly strings, so callers read them at run time.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class Contacts
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Contacts";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000499407F8EAAEE4ADC959CE07884E889A4");
        }

        public static class Attributes
        {
            public static class Fax
            {
                public static readonly string Name = "Fax";
                /// <summary>
                /// The tags here run from 0x3307101E to 0x3311101E, and none uses 0x330E, 0x330F or
                /// 0x3310 in its upper half. A new contact attribute should be checked against
                /// these values so that it does not clash with them.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3309101E);
            }
            public static class EMail
            {
                public static readonly string Name = "E-mail";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x330C101E);
            }
            public static class IPPhone
            {
                public static readonly string Name = "IP phone";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x330A101E);
            }
            public static class WebPage
            {
                public static readonly string Name = "Web page";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x330D101E);
            }

            public static class HomePhone
            {
                public static readonly string Name = "Home telephone number";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3307101E);
            }
            public static class MobilePhone
            {
                public static readonly string Name = "Mobile telephone number";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3308101E);
            }
            public static class PhoneNotes
            {
                public static readonly string Name = "Phone notes";
                /// <summary>
                /// Phone notes is the only tag in this class that ends in 001E instead of 101E.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x330B001E);
            }

            public static class BusinessPhone
            {
                public static readonly string Name = "Business telephone number";
                /// <summary>
                /// Business phone is declared last and has the highest tag value in this class.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x3311101E);
            }

        }
    }
}
