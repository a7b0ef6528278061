namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema
{
	using DS;
	using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

	/// <summary>
	/// Tags of the folder-associated message that publishes a view to a mail client
	/// ("IPM.Microsoft.FolderDesign.NamedView"). Version, Flags and the binary descriptor carry
	/// the MAPI view-descriptor ids (0x7007, 0x7003, 0x7001); no part held the other tags, so their
	/// ids are this build's own.
	/// </summary>
	public static class OutlookView
	{
		public static class Attributes
		{
			/// <summary>View descriptor version (always 8); PT_LONG.</summary>
			public static class Version
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x70070003);
			}

			/// <summary>View descriptor flags; PT_LONG.</summary>
			public static class Flags
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x70030003);
			}

			/// <summary>The binary view settings of the older mail clients; PT_BINARY.</summary>
			public static class BinarySettingsForOffice2000
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x70010102);
			}

			/// <summary>Kind of the view; PT_LONG.</summary>
			public static class TypeIdentifier
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x7C000003);
			}

			/// <summary>The view name as UTF-8 bytes; PT_BINARY.</summary>
			public static class NameBinary
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x7C010102);
			}

			/// <summary>Whether the view is listed in the client's view settings; PT_LONG.</summary>
			public static class ShowInSettings
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x7C020003);
			}

			/// <summary>The fixed 16-byte view identifier; PT_BINARY.</summary>
			public static class ConstantIdentifier
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x7C030102);
			}

			/// <summary>The same identifier, written a second time; PT_BINARY.</summary>
			public static class ConstantIdentifier2
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x7C040102);
			}

			/// <summary>The view as XML (Views.OutlookView.view); PT_BINARY, written as a stream.</summary>
			public static class XmlSettings
			{
				public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x7C050102);
			}
		}
	}
}
