/*
 * Maps CallaTia IDL definitions onto .NET types that the IIOP.NET channel can marshal. The structs
 * carry location strings, names and descriptions of document fields and document types, and the
 * sealed classes hold integer importance constants. The TFieldValue union holds one field value,
 * and the interfaces describe remote documents, attached files, dictionaries and field
 * descriptions. Data moves mostly through IDocument, whose methods return TFieldValue unions and
 * TInformation snapshots. RepositoryIDAttribute ties each type to its IDL repository id, and
 * FromIdlNameAttribute ties each member to its IDL operation name.
 */
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;

	/// <summary>
	/// Pairs a location string with a name in one IDL struct, so both travel together in a single
	/// marshaled value.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	[RepositoryIDAttribute("IDL:CallaTia/TLocationStringAndName:1.0")]
	[IdlStructAttribute()]
	public struct TLocationStringAndName : IIdlEntity {
		/// <summary>
		/// Every string in these types carries both WideCharAttribute(true) and
		/// StringValueAttribute, so it is marshaled as a wide IDL string rather than a boxed value;
		/// the order of the two attributes makes no difference.
		/// </summary>
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string LocationString;
		
		[StringValueAttribute()]
		[WideCharAttribute(true)]
		public string Name;
		
		/// <summary>
		/// Parameters share the field names, so the this qualifier is needed to assign the fields
		/// instead of the parameters.
		/// </summary>
		public TLocationStringAndName(string LocationString, string Name) {
			this.LocationString = LocationString;
			this.Name = Name;
		}
	}
}
namespace CallaTia.IDocumentFieldDescription_package {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;
	using CallaTia;

	/// <summary>
	/// Holds in one value the same data that IDocumentFieldDescription exposes as separate
	/// attributes, so a whole description can be read or written in one remote call through its
	/// Information property.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	[IdlStructAttribute()]
	[RepositoryIDAttribute("IDL:CallaTia/IDocumentFieldDescription/TInformation:1.0")]
	public struct TInformation : IIdlEntity {
		/// <summary>
		/// Field kind, of the TType enumeration from this package, matching
		/// IDocumentFieldDescription.Type.
		/// </summary>
		public TType Type;
		
		/// <summary>
		/// Property tag from the DS module, matching IDocumentFieldDescription.PropertyTag.
		/// </summary>
		public TPropertyTag PropertyTag;
		
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string Name;
		
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string Comment;
		
		/// <summary>
		/// The three location strings mirror the interface attributes of the same names and refer
		/// to other stored objects by location rather than by object reference.
		/// </summary>
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string ValueDocumentTypeLocationString;
		
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string FieldsDisplaySettingsLocationString;
		
		[StringValueAttribute()]
		[WideCharAttribute(true)]
		public string ValueFolderLocationString;
		
		/// <summary>
		/// Arguments are positional and follow the field declaration order, so callers must pass
		/// the three location strings in exactly this order to avoid silently swapping them.
		/// </summary>
		public TInformation(TType Type, TPropertyTag PropertyTag, string Name, string Comment, string ValueDocumentTypeLocationString, string FieldsDisplaySettingsLocationString, string ValueFolderLocationString) {
			this.Type = Type;
			this.PropertyTag = PropertyTag;
			this.Name = Name;
			this.Comment = Comment;
			this.ValueDocumentTypeLocationString = ValueDocumentTypeLocationString;
			this.FieldsDisplaySettingsLocationString = FieldsDisplaySettingsLocationString;
			this.ValueFolderLocationString = ValueFolderLocationString;
		}
	}
}
namespace CallaTia.IDocumentType_package {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;
	using CallaTia;

	/// <summary>
	/// Describes a whole document type. It nests the descriptions of all its fields, so one struct
	/// carries both the type and its field layout.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	[RepositoryIDAttribute("IDL:CallaTia/IDocumentType/TInformation:1.0")]
	[IdlStructAttribute()]
	public struct TInformation : IIdlEntity {
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string Name;
		
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string Comment;
		
		[WideCharAttribute(true)]
		[StringValueAttribute()]
		public string DocumentClass;
		
		/// <summary>
		/// Three independent switches that are sent as IDL booleans; none of them depends on the
		/// others in this code.
		/// </summary>
		public bool DocumentHistoryEnabled;
		
		public bool DocumentRegistrationEnabled;
		
		public bool DocumentAttachedFilesControlEnabled;
		
		/// <summary>
		/// IdlSequenceAttribute(0) declares an unbounded IDL sequence, so the array may hold any
		/// number of field descriptions.
		/// </summary>
		[IdlSequenceAttribute(0)]
		public CallaTia.IDocumentFieldDescription_package.TInformation[] DocumentFieldDescriptionsInformation;
		
		public TInformation(string Name, string Comment, string DocumentClass, bool DocumentHistoryEnabled, bool DocumentRegistrationEnabled, bool DocumentAttachedFilesControlEnabled, CallaTia.IDocumentFieldDescription_package.TInformation[] DocumentFieldDescriptionsInformation) {
			this.Name = Name;
			this.Comment = Comment;
			this.DocumentClass = DocumentClass;
			this.DocumentHistoryEnabled = DocumentHistoryEnabled;
			this.DocumentRegistrationEnabled = DocumentRegistrationEnabled;
			this.DocumentAttachedFilesControlEnabled = DocumentAttachedFilesControlEnabled;
			this.DocumentFieldDescriptionsInformation = DocumentFieldDescriptionsInformation;
		}
	}
}
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;

	/// <summary>
	/// Each IDL constant becomes a sealed class with a private constructor and a single ConstVal.
	/// Reading spMediumImportance.ConstVal gives 500, which lies between spLowestImportance at 1
	/// and spHighestImportance at 1000, with spNothing at 0 below all of them.
	/// </summary>
	[RepositoryIDAttribute("IDL:CallaTia/spNothing:1.0")]
	public sealed class spNothing : IIdlEntity {
		/// <summary>
		/// The private constructor stops instances; the classes exist only to carry the constant
		/// and its repository id.
		/// </summary>
		private spNothing() {}
		public const int ConstVal = 0;
	}
	
	[RepositoryIDAttribute("IDL:CallaTia/spLowestImportance:1.0")]
	public sealed class spLowestImportance : IIdlEntity {
		private spLowestImportance() {}
		public const int ConstVal = 1;
	}
	
	[RepositoryIDAttribute("IDL:CallaTia/spMediumImportance:1.0")]
	public sealed class spMediumImportance : IIdlEntity {
		private spMediumImportance() {}
		public const int ConstVal = 500;
	}
	
	[RepositoryIDAttribute("IDL:CallaTia/spHighestImportance:1.0")]
	public sealed class spHighestImportance : IIdlEntity {
		private spHighestImportance() {}
		public const int ConstVal = 1000;
	}
}
namespace CallaTia.IDocument_package {
	using System.Runtime.Serialization;
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;
	using CallaTia;
	
	/// <summary>
	/// Discriminated union for one document field value. A setter stores one branch and records it
	/// in m_discriminator, and the matching getter returns it only when that branch is the active
	/// one.
	/// </summary>
	[global::System.Serializable()]
	[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	[IdlUnionAttribute()]
	[RepositoryIDAttribute("IDL:CallaTia/IDocument/TFieldValue:1.0")]
	public struct TFieldValue : global::System.Runtime.Serialization.ISerializable, IIdlEntity {
		/// <summary>
		/// Stays false in a default struct until a setter or SetDefault runs; every getter and the
		/// serializer check it first.
		/// </summary>
		private bool m_initalized;
		private TFieldValueType m_discriminator;
		/// <summary>
		/// The simple branch has its own field, separate from the overlaid reference storage below.
		/// </summary>
		private PropertyValue m_SimpleValue;
		

		
		/// <summary>
		/// Explicit layout puts both collection references at offset 0, so they share one slot.
		/// Writing one branch overwrites the other, and only m_discriminator tells them apart.
		/// </summary>
		[global::System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
		private struct ReferenceTypes {
			[global::System.Runtime.InteropServices.FieldOffset(0)]
			internal IDocumentsCollection m_SubdocumentsValue;
			[global::System.Runtime.InteropServices.FieldOffset(0)]
			internal IDocumentsCollection m_DocumentRefsValue;
			/// <summary>
			/// Cached Type used by GetFieldForDiscriminator to find the overlaid fields by name
			/// through reflection.
			/// </summary>
			public static global::System.Type s_type = typeof(ReferenceTypes);
		}
		
		
		/// <summary>
		/// Storage for the two reference branches; reach it only through the branch accessors so
		/// the discriminator stays in step.
		/// </summary>
		ReferenceTypes _ReferenceTypes;
		
		public bool IsInitalized 
		{
			get
			{
				return m_initalized;
			}
		}
		
		/// <summary>
		/// Cached Type used by GetFieldForDiscriminator to find m_SimpleValue by name.
		/// </summary>
		public static global::System.Type s_type = typeof(TFieldValue);
		
		public TFieldValueType Discriminator
		{
			get
			{
				return m_discriminator;
			}
		}
		
		/// <summary>
		/// Lists the three discriminator values that have a branch, in the same order as the
		/// branches are declared.
		/// </summary>
		private static object[] GetCoveredDiscrValues() {
			object[] discrVals = new object[3];
			discrVals[0] = TFieldValueType.eSimpleValue;
			discrVals[1] = TFieldValueType.eSubdocumentsValue;
			discrVals[2] = TFieldValueType.eDocumentRefsValue;
			return discrVals;
		}
		
		/// <summary>
		/// Throws BAD_OPERATION with minor code 34 when the union is uninitialized or holds another
		/// branch, so an empty or mismatched union never yields a value.
		/// </summary>
		public global::DS.PropertyValue GetSimpleValue()
		{
			if (m_initalized != true) {
				throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
			}
			if (m_discriminator != TFieldValueType.eSimpleValue) {
				throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
			}
			return m_SimpleValue;
		}
		
		/// <summary>
		/// Setting the value and the discriminator together switches the active branch; there is no
		/// separate clear step.
		/// </summary>
		public void SetSimpleValue(global::DS.PropertyValue val)
		{
			m_initalized = true;
			m_SimpleValue = val;
			m_discriminator = TFieldValueType.eSimpleValue;
		}
		
		/// <summary>
		/// Because the slot is shared, a value stored by SetDocumentRefsValue is the same
		/// reference, but this getter still throws because the discriminator differs.
		/// </summary>
		public global::CallaTia.IDocumentsCollection GetSubdocumentsValue()
		{
			if (m_initalized != true) {
				throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
			}
			if (m_discriminator != TFieldValueType.eSubdocumentsValue) {
				throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
			}
			return _ReferenceTypes.m_SubdocumentsValue;
		}
		
		/// <summary>
		/// Example: after SetSubdocumentsValue(c), Discriminator is eSubdocumentsValue,
		/// GetSubdocumentsValue returns c, and GetDocumentRefsValue throws BAD_OPERATION.
		/// </summary>
		public void SetSubdocumentsValue(global::CallaTia.IDocumentsCollection val)
		{
			m_initalized = true;
			this._ReferenceTypes.m_SubdocumentsValue = val;
			m_discriminator = TFieldValueType.eSubdocumentsValue;
		}
		
		/// <summary>
		/// Same checks as the other getters, applied to the eDocumentRefsValue branch.
		/// </summary>
		public global::CallaTia.IDocumentsCollection GetDocumentRefsValue()
		{
			if (m_initalized != true) {
				throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
			}
			if (m_discriminator != TFieldValueType.eDocumentRefsValue) {
				throw new omg.org.CORBA.BAD_OPERATION(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
			}
			return _ReferenceTypes.m_DocumentRefsValue;
		}
		
		/// <summary>
		/// Writes the shared slot and marks the union as holding document references.
		/// </summary>
		public void SetDocumentRefsValue(global::CallaTia.IDocumentsCollection val)
		{
			m_initalized = true;
			this._ReferenceTypes.m_DocumentRefsValue = val;
			m_discriminator = TFieldValueType.eDocumentRefsValue;
		}
		
		/// <summary>
		/// Only for discriminator values that have no branch. Passing any of the three covered
		/// values throws BAD_PARAM with minor code 34.
		/// </summary>
		public void SetDefault(TFieldValueType discrVal)
		{
			m_initalized = true;
			m_discriminator = discrVal;
			switch (m_discriminator) {
				case TFieldValueType.eSimpleValue:
				case TFieldValueType.eSubdocumentsValue:
				case TFieldValueType.eDocumentRefsValue:
					throw new omg.org.CORBA.BAD_PARAM(34, omg.org.CORBA.CompletionStatus.Completed_MayBe);
				default:
					break;
			}
		}
		
		/// <summary>
		/// Maps a discriminator to the FieldInfo of its backing field. The two reference branches
		/// resolve on ReferenceTypes, not on TFieldValue, so a caller must read them from the
		/// _ReferenceTypes instance. Any other value returns null.
		/// </summary>
		private static System.Reflection.FieldInfo GetFieldForDiscriminator(TFieldValueType discrVal) {
			switch (discrVal) {
				case TFieldValueType.eSimpleValue:
					return TFieldValue.s_type.GetField("m_SimpleValue",
						System.Reflection.BindingFlags.NonPublic
							| System.Reflection.BindingFlags.Instance);
				case TFieldValueType.eSubdocumentsValue:
					return ReferenceTypes.s_type.GetField("m_SubdocumentsValue",
						System.Reflection.BindingFlags.NonPublic
							| System.Reflection.BindingFlags.Instance);
				case TFieldValueType.eDocumentRefsValue:
					return ReferenceTypes.s_type.GetField("m_DocumentRefsValue",
						System.Reflection.BindingFlags.NonPublic
							| System.Reflection.BindingFlags.Instance);
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Returns null because the union declares no default branch with its own field.
		/// </summary>
		private static System.Reflection.FieldInfo GetDefaultField() {
			return null;
		}
		
		/// <summary>
		/// Always writes m_initalized. The discriminator and the active branch value are written
		/// only when the union is initialized, and under the same key names that the deserializing
		/// constructor reads.
		/// </summary>
		public void GetObjectData(SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("m_initalized", m_initalized, typeof(bool));
			if (m_initalized == true) {
				info.AddValue("m_discriminator", m_discriminator, typeof(TFieldValueType));
				switch (m_discriminator) {
					case TFieldValueType.eSimpleValue:
						info.AddValue("m_SimpleValue", m_SimpleValue, typeof(global::DS.PropertyValue));
						break;
					case TFieldValueType.eSubdocumentsValue:
						info.AddValue("m_SubdocumentsValue", _ReferenceTypes.m_SubdocumentsValue, typeof(global::CallaTia.IDocumentsCollection));
						break;
					case TFieldValueType.eDocumentRefsValue:
						info.AddValue("m_DocumentRefsValue", _ReferenceTypes.m_DocumentRefsValue, typeof(global::CallaTia.IDocumentsCollection));
						break;
				}
			}
		}
		
		/// <summary>
		/// Mirrors GetObjectData key for key. If the keys in the two methods do not match,
		/// deserialization fails. A discriminator with no branch restores no value.
		/// </summary>
		private TFieldValue(SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
			m_initalized = (bool)info.GetValue("m_initalized", typeof(bool));
			if (m_initalized == true) {
				m_discriminator = (TFieldValueType)info.GetValue("m_discriminator", typeof(TFieldValueType));
				switch (m_discriminator) {
					case TFieldValueType.eSimpleValue:
						m_SimpleValue = (global::DS.PropertyValue)info.GetValue("m_SimpleValue", typeof(global::DS.PropertyValue));
						break;
					case TFieldValueType.eSubdocumentsValue:
						_ReferenceTypes.m_SubdocumentsValue = (global::CallaTia.IDocumentsCollection)info.GetValue("m_SubdocumentsValue", typeof(global::CallaTia.IDocumentsCollection));
						break;
					case TFieldValueType.eDocumentRefsValue:
						_ReferenceTypes.m_DocumentRefsValue = (global::CallaTia.IDocumentsCollection)info.GetValue("m_DocumentRefsValue", typeof(global::CallaTia.IDocumentsCollection));
						break;
				}
			}
		}
	}
}
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;

	/// <summary>
	/// Remote attached file that is storable and exposes its display name, file name and path as
	/// read-write IDL attributes.
	/// </summary>
	[InterfaceTypeAttribute((Ch.Elca.Iiop.Idl.IdlTypeInterface)(0))]
	[RepositoryIDAttribute("IDL:CallaTia/IAttachedFile:1.0")]
	public interface IAttachedFile : DS.IStorable, FD.XInterface, IIdlEntity {
		[WideCharAttribute(true)]
		[FromIdlNameAttribute("DisplayName")]
		[StringValueAttribute()]
		string DisplayName {
			// FromIdlNameAttribute maps each accessor to the standard _get_ and _set_ IDL
			// operation names.
			[FromIdlNameAttribute("_get_DisplayName")]
			[return: WideCharAttribute(true)]
			[return: StringValueAttribute()]
			get;
			[FromIdlNameAttribute("_set_DisplayName")]
			[param: WideCharAttribute(true)]
			[param: StringValueAttribute()]
			set;
		}

		[StringValueAttribute()]
		[FromIdlNameAttribute("FileName")]
		[WideCharAttribute(true)]
		string FileName {
			[FromIdlNameAttribute("_get_FileName")]
			[return: StringValueAttribute()]
			[return: WideCharAttribute(true)]
			get;
			[FromIdlNameAttribute("_set_FileName")]
			[param: StringValueAttribute()]
			[param: WideCharAttribute(true)]
			set;
		}

		[StringValueAttribute()]
		[FromIdlNameAttribute("PathName")]
		[WideCharAttribute(true)]
		string PathName {
			[FromIdlNameAttribute("_get_PathName")]
			[return: WideCharAttribute(true)]
			[return: StringValueAttribute()]
			get;
			[FromIdlNameAttribute("_set_PathName")]
			[param: StringValueAttribute()]
			[param: WideCharAttribute(true)]
			set;
		}

		/// <summary>
		/// Opens the file body as a stream iterator in the requested access mode from the DS
		/// module.
		/// </summary>
		[FromIdlNameAttribute("GetFileBodyStreamIterator")]
		DS.IStreamIterator GetFileBodyStreamIterator(global::DS.IObject_package.PropertyAccessMode AccessMode);

	}
}
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;

	[InterfaceTypeAttribute((Ch.Elca.Iiop.Idl.IdlTypeInterface)(0))]
	[RepositoryIDAttribute("IDL:CallaTia/IAttachedFilesManager:1.0")]
	public interface IAttachedFilesManager : IIdlEntity {
		/// <summary>
		/// Resolves an attached file from its location string.
		/// </summary>
		[FromIdlNameAttribute("OpenAttachedFile")]
		CallaTia.IAttachedFile OpenAttachedFile([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);

	}
}
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;

	/// <summary>
	/// Adds one read-write Comment attribute, marshaled as a wide string.
	/// </summary>
	[InterfaceTypeAttribute((Ch.Elca.Iiop.Idl.IdlTypeInterface)(0))]
	[RepositoryIDAttribute("IDL:CallaTia/ICommentable:1.0")]
	public interface ICommentable : IIdlEntity {
		[WideCharAttribute(true)]
		[FromIdlNameAttribute("Comment")]
		[StringValueAttribute()]
		string Comment {
			[FromIdlNameAttribute("_get_Comment")]
			[return: WideCharAttribute(true)]
			[return: StringValueAttribute()]
			get;
			[FromIdlNameAttribute("_set_Comment")]
			[param: StringValueAttribute()]
			[param: WideCharAttribute(true)]
			set;
		}

	}
}
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;

	/// <summary>
	/// Entry point to the three dictionaries of document types, enumerators and field display
	/// settings; each getter takes no arguments.
	/// </summary>
	[RepositoryIDAttribute("IDL:CallaTia/IDictionariesManager:1.0")]
	[InterfaceTypeAttribute((Ch.Elca.Iiop.Idl.IdlTypeInterface)(0))]
	public interface IDictionariesManager : IIdlEntity {
		[FromIdlNameAttribute("GetDocumentTypesDictionary")]
		CallaTia.IDocumentTypesDictionary GetDocumentTypesDictionary();

		[FromIdlNameAttribute("GetEnumeratorsDictionary")]
		CallaTia.IEnumeratorsDictionary GetEnumeratorsDictionary();

		[FromIdlNameAttribute("GetFieldsDisplaySettingsDictionary")]
		CallaTia.IFieldsDisplaySettingsDictionary GetFieldsDisplaySettingsDictionary();

	}
}
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;
	using CallaTia;

	/// <summary>
	/// Remote document. It lists and manages its attached files and reads and writes field values
	/// by location string, by name or by field description.
	/// </summary>
	[InterfaceTypeAttribute((Ch.Elca.Iiop.Idl.IdlTypeInterface)(0))]
	[RepositoryIDAttribute("IDL:CallaTia/IDocument:1.0")]
	public interface IDocument : DS.IStorable, FD.XInterface, IIdlEntity {
		/// <summary>
		/// The leading underscore keeps this method from hiding object.GetType, and
		/// FromIdlNameAttribute still maps it to the IDL operation GetType.
		/// </summary>
		[FromIdlNameAttribute("GetType")]
		CallaTia.IDocumentType _GetType();

		/// <summary>
		/// Read-only: there is only a getter, so attached files change only through
		/// CreateAttachedFile and DeleteAttachedFile.
		/// </summary>
		[IdlSequenceAttribute(0)]
		[WideCharAttribute(true)]
		[FromIdlNameAttribute("AttachedFileLocationStrings")]
		[StringValueAttribute()]
		string[] AttachedFileLocationStrings {
			[FromIdlNameAttribute("_get_AttachedFileLocationStrings")]
			[return: StringValueAttribute()]
			[return: IdlSequenceAttribute(0)]
			[return: WideCharAttribute(true)]
			get;
		}

		[FromIdlNameAttribute("OpenAttachedFile")]
		CallaTia.IAttachedFile OpenAttachedFile([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);

		[FromIdlNameAttribute("CreateAttachedFile")]
		CallaTia.IAttachedFile CreateAttachedFile();

		[FromIdlNameAttribute("DeleteAttachedFile")]
		void DeleteAttachedFile([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);

		/// <summary>
		/// Returns a TFieldValue union, so the caller must check Discriminator before calling the
		/// matching getter, or catch BAD_OPERATION.
		/// </summary>
		[FromIdlNameAttribute("GetFieldValue")]
		CallaTia.IDocument_package.TFieldValue GetFieldValue([WideCharAttribute(true)] [StringValueAttribute()] string FieldLocationString);

		/// <summary>
		/// The plural forms take and return unbounded sequences, so several fields can be fetched
		/// in one remote call.
		/// </summary>
		[FromIdlNameAttribute("GetFieldValues")]
		[return: IdlSequenceAttribute(0)]
		CallaTia.IDocument_package.TFieldValue[] GetFieldValues([WideCharAttribute(true)] [StringValueAttribute()] [IdlSequenceAttribute(0)] string[] FieldLocationStrings);

		[FromIdlNameAttribute("GetFieldValueByName")]
		CallaTia.IDocument_package.TFieldValue GetFieldValueByName([StringValueAttribute()] [WideCharAttribute(true)] string FieldName);

		[FromIdlNameAttribute("GetFieldValuesByName")]
		[return: IdlSequenceAttribute(0)]
		CallaTia.IDocument_package.TFieldValue[] GetFieldValuesByName([IdlSequenceAttribute(0)] [WideCharAttribute(true)] [StringValueAttribute()] string[] FieldNames);

		[FromIdlNameAttribute("GetFieldValuesByFieldDescriptionsInformation")]
		[return: IdlSequenceAttribute(0)]
		CallaTia.IDocument_package.TFieldValue[] GetFieldValuesByFieldDescriptionsInformation([IdlSequenceAttribute(0)] CallaTia.IDocumentFieldDescription_package.TInformation[] Information);

		/// <summary>
		/// Returns the values and, through the out parameter, the field descriptions in the same
		/// call.
		/// </summary>
		[FromIdlNameAttribute("GetFieldValuesAndFieldDescriptionsInformation")]
		[return: IdlSequenceAttribute(0)]
		CallaTia.IDocument_package.TFieldValue[] GetFieldValuesAndFieldDescriptionsInformation([IdlSequenceAttribute(0)] out CallaTia.IDocumentFieldDescription_package.TInformation[] Information);

		/// <summary>
		/// Returns the values together with the full document type snapshot through the out
		/// parameter.
		/// </summary>
		[FromIdlNameAttribute("GetFieldValuesAndTypeInformation")]
		[return: IdlSequenceAttribute(0)]
		CallaTia.IDocument_package.TFieldValue[] GetFieldValuesAndTypeInformation(out CallaTia.IDocumentType_package.TInformation Information);

		/// <summary>
		/// Setters take a plain DS.PropertyValue rather than a TFieldValue union.
		/// </summary>
		[FromIdlNameAttribute("SetFieldValue")]
		void SetFieldValue([StringValueAttribute()] [WideCharAttribute(true)] string FieldLocationString, DS.PropertyValue FieldValue);

		/// <summary>
		/// Field locators and values are passed as two separate unbounded sequences.
		/// </summary>
		[FromIdlNameAttribute("SetFieldValues")]
		void SetFieldValues([IdlSequenceAttribute(0)] [StringValueAttribute()] [WideCharAttribute(true)] string[] FieldLocationStrings, [IdlSequenceAttribute(0)] DS.PropertyValue[] FieldValues);

		[FromIdlNameAttribute("SetFieldValueByName")]
		void SetFieldValueByName([StringValueAttribute()] [WideCharAttribute(true)] string FieldName, DS.PropertyValue FieldValue);

		[FromIdlNameAttribute("SetFieldValuesByName")]
		void SetFieldValuesByName([IdlSequenceAttribute(0)] [StringValueAttribute()] [WideCharAttribute(true)] string[] FieldNames, [IdlSequenceAttribute(0)] DS.PropertyValue[] FieldValues);

		/// <summary>
		/// Read-write boolean IDL attribute with _get_Unread and _set_Unread operations.
		/// </summary>
		[FromIdlNameAttribute("Unread")]
		bool Unread {
			[FromIdlNameAttribute("_get_Unread")]
			get;
			[FromIdlNameAttribute("_set_Unread")]
			set;
		}

	}
}
namespace CallaTia {
	using Ch.Elca.Iiop.Idl;
	using DS;
	using FD;
	using CallaTia;

	/// <summary>
	/// Remote field description. Its attributes match the fields of
	/// IDocumentFieldDescription_package.TInformation, and Information reads or writes them all at
	/// once.
	/// </summary>
	[InterfaceTypeAttribute((Ch.Elca.Iiop.Idl.IdlTypeInterface)(0))]
	[RepositoryIDAttribute("IDL:CallaTia/IDocumentFieldDescription:1.0")]
	public interface IDocumentFieldDescription : CallaTia.INameableCommentableStorable, FD.XInterface, IIdlEntity {
		[FromIdlNameAttribute("Type")]
		CallaTia.IDocumentFieldDescription_package.TType Type {
			[FromIdlNameAttribute("_get_Type")]
			get;
			[FromIdlNameAttribute("_set_Type")]
			set;
		}

		[FromIdlNameAttribute("PropertyTag")]
		DS.TPropertyTag PropertyTag {
			[FromIdlNameAttribute("_get_PropertyTag")]
			get;
			[FromIdlNameAttribute("_set_PropertyTag")]
			set;
		}

		[WideCharAttribute(true)]
		[FromIdlNameAttribute("ValueDocumentTypeLocationString")]
		[StringValueAttribute()]
		string ValueDocumentTypeLocationString {
			[FromIdlNameAttribute("_get_ValueDocumentTypeLocationString")]
			[return: StringValueAttribute()]
			[return: WideCharAttribute(true)]
			get;
			[FromIdlNameAttribute("_set_ValueDocumentTypeLocationString")]
			[param: StringValueAttribute()]
			[param: WideCharAttribute(true)]
			set;
		}

		[StringValueAttribute()]
		[FromIdlNameAttribute("FieldsDisplaySettingsLocationString")]
		[WideCharAttribute(true)]
		string FieldsDisplaySettingsLocationString {
			[FromIdlNameAttribute("_get_FieldsDisplaySettingsLocationString")]
			[return: WideCharAttribute(true)]
			[return: StringValueAttribute()]
			get;
			[FromIdlNameAttribute("_set_FieldsDisplaySettingsLocationString")]
			[param: WideCharAttribute(true)]
			[param: StringValueAttribute()]
			set;
		}

		[StringValueAttribute()]
		[FromIdlNameAttribute("ValueFolderLocationString")]
		[WideCharAttribute(true)]
		string ValueFolderLocationString {
			[FromIdlNameAttribute("_get_ValueFolderLocationString")]
			[return: StringValueAttribute()]
			[return: WideCharAttribute(true)]
			get;
			[FromIdlNameAttribute("_set_ValueFolderLocationString")]
			[param: WideCharAttribute(true)]
			[param: StringValueAttribute()]
			set;
		}

		/// <summary>
		/// Gets or sets the whole description as one struct, in place of several separate attribute
		/// calls.
		/// </summary>
		[FromIdlNameAttribute("Information")]
		CallaTia.IDocumentFieldDescription_package.TInformation Information {
			[FromIdlNameAttribute("_get_Information")]
			get;
			[FromIdlNameAttribute("_set_Information")]
			set;
		}

	}
}
