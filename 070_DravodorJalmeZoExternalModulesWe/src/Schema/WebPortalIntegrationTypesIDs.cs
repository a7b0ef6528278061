/*
 * Holds the fixed identifiers of the web portal integration schema. Each category class gives its
 * unique name and OID, and each attribute class gives a display name, an OID and a property tag.
 * Object OIDs for the queue folder, the document statuses and the library records sit beside them.
 * Every value is parsed from a literal string when its nested class is first touched, and nothing
 * else runs here. A string changed here changes what every reader of that field gets.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebPortalIntegration.Schema {
	using OID = DS.OID;

	using Tag = DS.TPropertyTag;

	using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

	using Dravodor.JalmeZo.ApplicationServer.Converters;
	
	public class DocumentInQueue {
		public class Objects {
			/// <summary>
			/// Object and attribute OIDs and tags are assignable static fields, not readonly like
			/// the Category OIDs. Each holds its initializer value only until something assigns to
			/// it.
			/// </summary>
			public static OID QueueFodlerOID = OIDConverter.FromString( "00000004DC91A1EC353E4CA5B74A40789622AEE3" );
		}

		public class Attributes {
			public class LinkForDocumentFromPortal {
				public const string Name = "Link for document from portal";

				public static OID OID = OIDConverter.FromString( "000000046861DA9226AD4D088E3F655FE18B1A92" );

				/// <summary>
				/// Each nested class initializes its OID and Tag together on first access. If
				/// either FromString call throws, the class reports a TypeInitializationException
				/// and stays unusable for the rest of the process.
				/// </summary>
				public static Tag Tag = PropertyTag.FromString( "0x83010F00" );
			}

			public class NumberInQueue {
				public const string Name = "Number in queue";

				public static OID OID = OIDConverter.FromString( "000000042208E59CE56A40D3828890ABC0649F1B" );

				public static Tag Tag = PropertyTag.FromString( "0x83020003" );
			}

			/// <summary>
			/// Its Name matches the StatusDocument attribute of DocumentFromPortal, but its OID and
			/// Tag differ, so the Name alone does not tell the two apart.
			/// </summary>
			public class StatusDocument {
				public const string Name = "Status document";

				public static OID OID = OIDConverter.FromString( "00000004D3A4F3999E3F44EB8430C170A129971B" );

				public static Tag Tag = PropertyTag.FromString( "0x83030F00" );
			}

			public class NeedCreateSchema {
				public const string Name = "Do need to create a schema";

				public static OID OID = OIDConverter.FromString( "000000043650484E3CBF4A7DA57D5DFC9A5E2BB4" );

				public static Tag Tag = PropertyTag.FromString( "0x8304000B" );
			}

			public class Group {
				public const string Name = "Group";

				public static OID OID = OIDConverter.FromString( "000000043F252FF9134C46A5942621B88DF89635" );

				public static Tag Tag = PropertyTag.FromString( "0x83050F00" );
			}

			public class NeedDeleteSchema {
				public const string Name = "Do need to delete a schema";

				public static OID OID = OIDConverter.FromString( "0000000462D206B193A94E9B9BF317C9A9A63AA5" );

				public static Tag Tag = PropertyTag.FromString( "0x8306000B" );
			}

			public class Identifier {
				public const string Name = "Identifier";

				public static OID OID = OIDConverter.FromString( "00000004A88A634D0EC4496FA6BDE54423F9FD85" );

				public static Tag Tag = PropertyTag.FromString( "0x8307001E" );
			}
		}

		public class CategoryFolder {
			/// <summary>
			/// This is Category's UniqueName with ".Folder" appended. The folder and the category
			/// keep separate OIDs.
			/// </summary>
			public const string UniqueName = "Dravodor.JalmeZo.Web Portal Integration.Document in queue.Folder";

			public static readonly OID OID = OIDConverter.FromString( "0000000419F4F330B3EC41D19ADE43D50D632253" );
		}

		public class Category {
			public const string UniqueName = "Dravodor.JalmeZo.Web Portal Integration.Document in queue";

			/// <summary>
			/// Category OIDs are readonly, so they keep their parsed value once the class is
			/// initialized.
			/// </summary>
			public static readonly OID OID = OIDConverter.FromString( "00000004264B028A3BB147EBAACAD63DCA1679C5" );
		}
	}

	public static class ExternalModule {
		public const string Name = "WebPortalIntegration";
	}

	public static class Licensing {
		/// <summary>
		/// Both values are const, so the compiler copies the module name into LicenseKey. Renaming
		/// the module changes the license key with it. Assemblies compiled against the old constant
		/// keep the old text until they are rebuilt.
		/// </summary>
		public const string LicenseKey = ExternalModule.Name;
	}
	public class DocumentFromPortal {
		public class Objects {
			/// <summary>
			/// Holds four status object OIDs: New, Registered, OnExecution and Completed. Nothing
			/// here orders them or ties them to the StatusDocument attribute.
			/// </summary>
			public class StatusDocument {
				public static OID RegisteredOID = OIDConverter.FromString( "00000004D6EB60EE368A4D42A7A39913543DA6D9" );

				public static OID OnExecutionOID = OIDConverter.FromString( "000000041036C711DC3142658C9D2E7BB4E71A1E" );

				public static OID CompletedOID = OIDConverter.FromString( "000000040D2B807877E0477C886F7402F5C4F0DF" );

				public static OID NewOID = OIDConverter.FromString( "00000004CD5A63F8E2CF408B8581E2E8596CAA1D" );
			}
		}

		public class Attributes {
			public class Content {
				/// <summary>
				/// Unlike the other attribute names, this Name is an upper-case field identifier,
				/// not a readable phrase.
				/// </summary>
				public const string Name = "EDMS_FIELD_DOCUMENT_CONTENT";

				public static OID OID = OIDConverter.FromString( "000000045D40090EFD4945FEBD308E39A6EDA401" );

				public static Tag Tag = PropertyTag.FromString( "0x8065001E" );
			}

			public class AuthorDocument {
				public const string Name = "Author of document";

				public static OID OID = OIDConverter.FromString( "000000048240AFA98855427EB5BF99E88D567219" );

				public static Tag Tag = PropertyTag.FromString( "0x81EB0F00" );
			}

			public class ExecutionResultText {
				public const string Name = "Execution result text";

				public static OID OID = OIDConverter.FromString( "000000041DB040E13BBE48459249F6BEBB01A3F4" );

				public static Tag Tag = PropertyTag.FromString( "0x5009001E" );
			}

			public class StatusDocument {
				public const string Name = "Status document";

				public static OID OID = OIDConverter.FromString( "00000004590D614D6B63497E8777AFB65414979B" );

				public static Tag Tag = PropertyTag.FromString( "0x83000F00" );
			}

			/// <summary>
			/// Only a Tag is defined here and in DocumentAlreadyExecutioning. Neither has a Name or
			/// OID to resolve it by.
			/// </summary>
			public class IsDocumentFromPortal {
				public static Tag Tag = PropertyTag.FromString( "0x830A000B" );
			}

			public class DocumentAlreadyExecutioning {
				public static Tag Tag = PropertyTag.FromString( "0x830B000B" );
			}
		}

		public class Category {
			public const string UniqueName = "Dravodor.JalmeZo.Web Portal Integration.Document from portal";

			public static readonly OID OID = OIDConverter.FromString( "00000004A13212C011524EB39B6EA1C14F436561" );
		}
	}

	public class Library {
		public class Objects {
			public static OID LibraryOID = OIDConverter.FromString( "00000004F685898E859E4F19BCFE98F286DBBDF3" );

			public static OID IntegrationWithTheWebPortalOperatorsOID = OIDConverter.FromString( "00000004A277DB3CE54D4948BBEE4727A74A6FB0" );
		}

		public class Attributes {
			public class ServerUrl {
				public const string Name = "Server url";

				public static OID OID = OIDConverter.FromString( "00000004968C1F0013A34C6E970AB09C99A60813" );

				public static Tag Tag = PropertyTag.FromString( "0xC010001E" );
			}

			public class DatabaseName {
				public const string Name = "Database name";

				public static OID OID = OIDConverter.FromString( "000000046547B64ECAE54C5194364F405C6C9564" );

				public static Tag Tag = PropertyTag.FromString( "0xC011001E" );
			}

			public class UserName {
				public const string Name = "User name";

				public static OID OID = OIDConverter.FromString( "0000000409489BE868B64AA29F71CBB552258D85" );

				public static Tag Tag = PropertyTag.FromString( "0xC012001E" );
			}

			public class UserPassword {
				public const string Name = "User password";

				public static OID OID = OIDConverter.FromString( "000000041EB7DBBA5C5D4393B15F28A05A7F706A" );

				public static Tag Tag = PropertyTag.FromString( "0xC013001E" );
			}

			public class UserPasswordBinary {
				/// <summary>
				/// Has only a Tag, separate from UserPassword's tag, with no Name or OID of its
				/// own.
				/// </summary>
				public static Tag Tag = PropertyTag.FromString( "0xC0130102" );
			}

			public class EmployeeCreator {
				public const string Name = "Employee creator";

				public static OID OID = OIDConverter.FromString( "00000004EDDC3215B9FF49B6B7595DE8B9F31A90" );

				public static Tag Tag = PropertyTag.FromString( "0xC0190F00" );
			}
		}

		public class Category {
			/// <summary>
			/// This name ends in " library" and does not extend the dotted "Web Portal
			/// Integration." prefix used by the other categories.
			/// </summary>
			public const string UniqueName = "Dravodor.JalmeZo.Web Portal Integration library";

			public static readonly OID OID = OIDConverter.FromString( "000000041723B5D74395468291152B12B7EFECB1" );
		}
	}

	public class DocumentPublishedPortal {
		public class Attributes {
			/// <summary>
			/// DatePublication and UpdateDatePublication are separate attributes with their own
			/// OIDs and tags. Setting one does not set the other.
			/// </summary>
			public class DatePublication {
				public const string Name = "Date of publication";

				public static OID OID = OIDConverter.FromString( "00000004615E362AAC9A4DED8593E45CFFAE04F3" );

				public static Tag Tag = PropertyTag.FromString( "0xC0150040" );
			}

			public class AuthorPublication {
				public const string Name = "Author of publication";

				public static OID OID = OIDConverter.FromString( "00000004086D548EE8244750A5D21212F95DA0F3" );

				public static Tag Tag = PropertyTag.FromString( "0xC0160F00" );
			}

			public class UpdateDatePublication {
				public const string Name = "Update date of publication";

				public static OID OID = OIDConverter.FromString( "000000041C6A50922D26425684FD95178EFEC811" );

				public static Tag Tag = PropertyTag.FromString( "0xC0170040" );
			}
		}

		public class Category {
			public const string UniqueName = "Dravodor.JalmeZo.Web Portal Integration.Document of the published";

			public static readonly OID OID = OIDConverter.FromString( "00000004056FCB651DBA48C1B77EB8AFC1D50B39" );
		}
	}

	public class GroupsPublishedDocuments {
		public class Attributes {
			public class GroupOfPublishedDocuments {
				public const string Name = "Group of published documents";

				public static OID OID = OIDConverter.FromString( "000000042A9E033B5D684F88B2B5000F5F193B7C" );

				/// <summary>
				/// This is the only attribute of this category.
				/// </summary>
				public static Tag Tag = PropertyTag.FromString( "0x82AA0F00" );
			}
		}

		public class Category {
			public const string UniqueName = "Dravodor.JalmeZo.Web Portal Integration.Groups of published documents";

			public static readonly OID OID = OIDConverter.FromString( "000000042AEEFEC0F10147FEB27FAACA2CA24A75" );
		}
	}
}
