
/*
 * Maps the user address category to the address properties it uses, in two forms. Attributes gives
 * plain property tags: home and other variants of city, state or province, postal code, country
 * and street, plus the postal address, each with a name, OID and tag, and five unprefixed tags
 * with no name or OID. NamedProperties gives named properties, each built from a shared
 * property-set string, an "Id:" name and a type, covering work address parts, three country codes
 * and the full home, work and other address strings. SelectedPostMailAddress lists the choices
 * None, Home, Work and Other.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
	public static class UserAddress
	{
        public static class Category
        {
            public const string Name = "JalmeZo.System.Messaging.User address";
			public static readonly DS.OID OID = Converters.OID.FromString("000000041BFFE9B9583342EA8093F870D726A41B");
        }
		
		/// <summary>
		/// Every tag here is a hex literal below 0x80000000 passed to FromInt32; each ends in
		/// 0x001E, that is 30, the same number the named properties below mark as PT_STRING8.
		/// </summary>
		public static class Attributes
        { 
			/// <summary>
			/// Home and Other classes come in pairs with identical members, covering city, state or
			/// province, postal code, country and street. The semicolon after each closing brace is
			/// an empty declaration C# allows and has no effect.
			/// </summary>
			public static class PR_HOME_ADDRESS_CITY {
				public const string Name = "PR_HOME_ADDRESS_CITY";
				public static readonly DS.OID OID = Converters.OID.FromString("000000044190332286D64790A48F485978BA9F31");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A59001E);
            };
			
			public static class PR_OTHER_ADDRESS_CITY {
				public const string Name = "PR_OTHER_ADDRESS_CITY";
				public static readonly DS.OID OID = Converters.OID.FromString("00000004F4899A7C9F9A44B69E04DC2C55E5B665");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A5F001E);
            };
			
			public static class PR_HOME_ADDRESS_STATE_OR_PROVINCE {
				public const string Name = "PR_HOME_ADDRESS_STATE_OR_PROVINCE";
				public static readonly DS.OID OID = Converters.OID.FromString("00000004D002FEA282D34007B6CEF8BF8BDB84E5");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A5C001E);
            };
			
			public static class PR_OTHER_ADDRESS_STATE_OR_PROVINCE {
				public const string Name = "PR_OTHER_ADDRESS_STATE_OR_PROVINCE";
				public static readonly DS.OID OID = Converters.OID.FromString("000000040064C626FE5F4A67A6A527A0ADF8F403");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A62001E);
            };
			
			/// <summary>
			/// PR_POSTAL_ADDRESS has no Home or Other counterpart; among the attributes with a name
			/// and OID it is the only unpaired one.
			/// </summary>
			public static class PR_POSTAL_ADDRESS {
				public const string Name = "PR_POSTAL_ADDRESS";
				public static readonly DS.OID OID = Converters.OID.FromString("00000004889086B96C8F479CA4D2F6A606C92FCF");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A15001E);
            };
            
            public static class PR_HOME_ADDRESS_POSTAL_CODE {
				public const string Name = "PR_HOME_ADDRESS_POSTAL_CODE";
				public static readonly DS.OID OID = Converters.OID.FromString("000000045E36ADCBE9B94FDDAEB78C3426007B20");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A5B001E);
            };
			
			public static class PR_OTHER_ADDRESS_POSTAL_CODE {
				public const string Name = "PR_OTHER_ADDRESS_POSTAL_CODE";
				public static readonly DS.OID OID = Converters.OID.FromString("0000000477F5F3771E9146CEB83F51740563050A");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A61001E);
            };
			
			public static class PR_HOME_ADDRESS_COUNTRY {
				public const string Name = "PR_HOME_ADDRESS_COUNTRY";
				public static readonly DS.OID OID = Converters.OID.FromString("000000041B948D9958DB4FF3AF1DAD471E6D20BE");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A5A001E);
            };
			
			public static class PR_OTHER_ADDRESS_COUNTRY  {
				public const string Name = "PR_OTHER_ADDRESS_COUNTRY";
				public static readonly DS.OID OID = Converters.OID.FromString("000000047329D353696D401E926B66892CD3C4B2");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A60001E);
            };
			
			
			public static class PR_HOME_ADDRESS_STREET {
				public const string Name = "PR_HOME_ADDRESS_STREET";
				public static readonly DS.OID OID = Converters.OID.FromString("00000004C6A591866A154E2AB7F3D5D838E91CD1");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A5D001E);
            };
			
			public static class PR_OTHER_ADDRESS_STREET {
				public const string Name = "PR_OTHER_ADDRESS_STREET";
				public static readonly DS.OID OID = Converters.OID.FromString("000000044915EE3B25B9426AA9FEF9734D0D14BA");
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A63001E);
            };

			
			/// <summary>
			/// These five classes expose only a Tag, so there is no Name or OID to read for them;
			/// they are the unprefixed locality, state or province, postal code, country and street
			/// address tags.
			/// </summary>
			public static class PR_LOCALITY {
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A27001E);
			};
			
			public static class PR_STATE_OR_PROVINCE {
				public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A28001E);
            };

			public static class PR_POSTAL_CODE {
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A2A001E);
			};
			
			public static class PR_COUNTRY {
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A26001E);
			};
			
			public static class PR_STREET_ADDRESS {
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromInt32(0x3A29001E);
			};


        }

		
		/// <summary>
		/// Each class follows one pattern: a Category property-set string, a Name made of "Id:" and
		/// a hexadecimal number, a Type, and a MAPINameID built from Category, MNID_ID and Name.
		/// All of them share the same Category string. Static field initializers run in textual
		/// order, so Category and Name must stay above MAPIName; moved below it, MAPIName would be
		/// constructed while both strings are still null.
		/// </summary>
		public static class NamedProperties
		{
            /// <summary>
            /// This is the only named property with Type 3 (PT_LONG); every other one uses 30
            /// (PT_STRING8).
            /// </summary>
            public static class PidLidPostalAddressId
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:8022";
                public static readonly short Type = 3; //PT_LONG
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            
            /// <summary>
            /// Work address parts (postal code, city, street, state, country) exist only as named
            /// properties; Attributes has no work-prefixed tags.
            /// </summary>
            public static class PidLidWorkAddressPostalCode
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:8048";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidWorkAddressCity
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:8046";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidWorkAddressStreet
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:8045";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidWorkAddressState
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:8047";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            /// <summary>
            /// The three country-code properties cover home, work and other, with the names 80DA,
            /// 80DB and 80DC in that order.
            /// </summary>
            public static class PidLidHomeAddressCountryCode
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:80DA";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidWorkAddressCountryCode
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:80DB";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidOtherAddressCountryCode
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:80DC";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidWorkAddressCountry
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:8049";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            /// <summary>
            /// The full address strings for work, home and other use the names 801B, 801A and 801C.
            /// </summary>
            public static class PidLidWorkAddress
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:801B";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidHomeAddress
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:801A";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };

            public static class PidLidOtherAddress
            {
                public static readonly string Category = "MAPI.00062004-0000-0000-C000-000000000046";
                public static readonly string Name = "Id:801C";
                public static readonly short Type = 30; //PT_STRING8
                public static readonly MAPINameID MAPIName = new MAPINameID(Category, MAPINameIDKind.MNID_ID, Name);
            };
		}


        /// <summary>
        /// The underlying type is int. None = 0 is also default(SelectedPostMailAddress), so an
        /// unset field or a stored zero reads as None; Home, Work and Other take 1 to 3.
        /// </summary>
        public enum SelectedPostMailAddress : int
        {
            None = 0,
            Home = 1,
            Work = 2,
            Other = 3,
            /// <summary>
            /// MaxValue is an alias for Other (3), not a fifth choice, so a check 0 &lt;= value
            /// &lt;= MaxValue accepts exactly the four real members. Because two names share 3,
            /// ToString and Enum.GetName on that value may return either name, and Enum.GetValues
            /// lists 3 twice.
            /// </summary>
            MaxValue = Other
        }

	}
}
