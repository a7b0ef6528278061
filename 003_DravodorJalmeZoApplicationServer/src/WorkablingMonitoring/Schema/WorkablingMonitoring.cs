
/*
 * Declares the monitoring category, one object OID and twelve attributes, each given as a const
 * display name, an OID and a numeric tag. The attributes are an Active flag, sender and recipient
 * addresses, six counters named after levels from Verbose to Fatal, and the SMTP server, port and
 * user password. The category OID under Category and the object OID under Objects are distinct
 * values. Tags are decimal literals, all passed through FromUInt32.
 */
namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring.Schema
{
	public static class WorkablingMonitoring
	{
		public static class Category
		{
			public const string Name = "JalmeZo.System.WorkablingMonitoring";
			public static readonly DS.OID OID = Converters.OID.FromString("00000004FCA864F8FCBC411D9346B630A6F217BA");
		}

		/// <summary>
		/// Holds the OID of one specific object, kept apart from the category OID above.
		/// </summary>
		public static class Objects
		{
            public static readonly DS.OID WorkablingMonitoringOID = Converters.OID.FromString("000000009E10134BCB3243EEAAACAA3AB692C503");
		}

		public static class Attributes
		{
            /// <summary>
            /// Attribute tags are decimal literals above int.MaxValue; for example, 2433744907 &gt;
            /// 2147483647. A literal this size has type uint in C# and cannot be passed as int
            /// without an explicit cast, so FromUInt32 is required.
            /// </summary>
            public static class Active
            {
				/// <summary>
				/// Name is const and compiled into callers, while OID and Tag are evaluated at run
				/// time when Active is first accessed.
				/// </summary>
				public const string Name = "Active";
                public static DS.OID OID = Converters.OID.FromString("00000004D9680AF8C6934B94957D467D085F7519");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2433744907);    
            }

            public static class SenderAddress
            {
				public const string Name = "Sender address";
                public static DS.OID OID = Converters.OID.FromString("000000042E019DB295904398A223130D99F65292");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2433810462);    
            }
			
			public static class RecipientAddresses
			{
				public const string Name = "Recipient addresses";
                public static DS.OID OID = Converters.OID.FromString("000000047AEBF9EA61E6413AABAD552774378008");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2433875998);   
			}
			
			/// <summary>
			/// The six level counters, Verbose through Fatal, share the same members, and their
			/// tags rise in that order, each exactly 65536 above the previous one; for example,
			/// 2434007043 - 2433941507 = 65536.
			/// </summary>
			public static class NumberOfVerbose
			{
				public const string Name = "Number of Verbose";
                public static DS.OID OID = Converters.OID.FromString("000000044EC7EFFB026948D4A55558B7628AF51F");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2433941507);    
			}

			public static class NumberOfDebug
            {
				public const string Name = "Number of Debug";
                public static DS.OID OID = Converters.OID.FromString("000000045F87FFD493BF4F97B1F1A48BD43347C1");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434007043);    
			}
			
			public static class NumberOfInformation
			{
				public const string Name = "Number of Information";
                public static DS.OID OID = Converters.OID.FromString("00000004CC864E51C32343E3A9896B52360A5AF5");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434072579);    
			}
			
			public static class NumberOfWarning
			{
				public const string Name = "Number of Warning";
                public static DS.OID OID = Converters.OID.FromString("00000004FBBC49E122184E8D970FCE4915E046BB");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434138115);    
			}
			
			public static class NumberOfError
			{
				public const string Name = "Number of Error";
                public static DS.OID OID = Converters.OID.FromString("000000048C3C22D31AAD4F7782B549F91F6EC69A");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434203651);    
			}
			
			public static class NumberOfFatal
			{
				public const string Name = "Number of Fatal";
                public static DS.OID OID = Converters.OID.FromString("00000004D4F3101E4AB644968D722478FD9CE4AE");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434269187);    
			}
			
			public static class SMTPServer
			{
				public const string Name = "SMTP Server";
                public static DS.OID OID = Converters.OID.FromString("000000048D26F5ADE31A456497091994E99F4A02");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434334750);    
			}
			
			/// <summary>
			/// Port is its own attribute with its own tag beside SMTPServer, so the server and port
			/// are read separately.
			/// </summary>
			public static class Port
			{
				public const string Name = "Port";
                public static DS.OID OID = Converters.OID.FromString("00000004E247BE1A753B4A69A2E29EDCA1E048C9");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434400259);  
			}
			
			public static class UserPassword
            {
				public const string Name = "User password";
                public static DS.OID OID = Converters.OID.FromString("00000004988B30EA6C8A4858B3269C6E088018E3");
                public static readonly DS.TPropertyTag Tag = Converters.PropertyTag.FromUInt32(2434466050);
            }
		};
	}
}
