/*
 * Converts ObjectACLs to and from a flat binary layout. The layout is a 4-byte version header,
 * then the explicit and inherited actor sets, each written as a group dictionary and a user
 * dictionary keyed by OID; version 3 adds the inheritance flags and the parent and owner OIDs at
 * the end. CustomSerializer writes only version 3 to a stream. Deserialize reads the header from a
 * byte array and picks a reader for that version. Each newer reader subclasses the previous one
 * and overrides one step to read extra fields, so every version shares one read cursor. Numbers
 * use BitConverter's machine byte order on both sides.
 */
using System.Collections.Generic;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
	internal class ObjectACLsSerializationFactory
	{
		public static void Serialize(ObjectACLs value, Stream stream)
		{
			CustomSerializer serializer = new CustomSerializer(stream);
			serializer.Serialize(value);
		}

		public static ObjectACLs Deserialize(byte[] buffer)
		{
			// Only the header is length-checked here; later reads past the end of the buffer fail
			// inside BitConverter rather than with EndOfStreamException.
			if (buffer.Length < 4)
				throw new EndOfStreamException();

			// Version 1 data has no allowed-tag arrays, and version 2 data has no trailing
			// inheritance and owner fields. Reading resumes at offset 4, just past the header. Any
			// other header value, including 0, is rejected.
			switch (System.BitConverter.ToInt32(buffer, 0))
			{
				case 1:
					return new CustomDeserializerVersion1(buffer, 4).Deserialize();
				case 2:
					return new CustomDeserializerVersion2(buffer, 4).Deserialize();
				case 3:
					return new CustomDeserializerVersion3(buffer, 4).Deserialize();
				default:
					throw new System.ApplicationException("Invalid version");
			}
		}

		#region Nested type: CustomDeserializerVersion1

		/// <summary>
		/// Reader for the version 1 layout. _Position is the single cursor shared by every helper
		/// and subclass, and each read advances it, so the read order must match the write order
		/// exactly.
		/// </summary>
		private class CustomDeserializerVersion1
		{
			protected int _Position;
			protected byte[] _Buffer;

			public CustomDeserializerVersion1(byte[] buffer, int position)
			{
				_Position = position;
				_Buffer = buffer;
			}

			public virtual ObjectACLs Deserialize()
			{
				// Explicit ACLs precede inherited ones, the same order the serializer writes them
				// in.
				return new ObjectACLs
				{
					ExplicitActorsACLs = DeserializeActorsACLs(),
					InheritedActorsACLs = DeserializeActorsACLs()
				};
			}

			private ActorsACLs DeserializeActorsACLs()
			{
				return new ActorsACLs
				{
					GroupACLs = DeserializeDictionaryOIDToInternalACL(),
					UserACLs = DeserializeDictionaryOIDToInternalACL()
				};
			}

			/// <summary>
			/// A count of -1 stands for a null dictionary. Entries are stored through the indexer,
			/// so a duplicate OID keeps the last ACL read instead of throwing.
			/// </summary>
			private Dictionary<DS.OID, InternalACL> DeserializeDictionaryOIDToInternalACL()
			{
				var count = DeserializeInt();
				if (count == -1)
					return null;

				var acls = new Dictionary<DS.OID, InternalACL>(count, Converters.OID.EqualityComparer.Instance);
				for (var i = 0; i < count; i++)
				{
					var key = DeserializeOID();
					var value = DeserializeInternalACL();
					acls[key] = value;
				}

				return acls;
			}

			/// <summary>
			/// Reads eight permission states as 4-byte ints, then the two denied-tag arrays. The
			/// version 2 reader appends two more arrays after these.
			/// </summary>
			protected virtual InternalACL DeserializeInternalACL()
			{
				var value = new InternalACL();

				value.ACL.ChangeOwner = DeserializePermissionState();
				value.ACL.CreateChildren = DeserializePermissionState();
				value.ACL.Delegate = DeserializePermissionState();
				value.ACL.Delete = DeserializePermissionState();
				value.ACL.DeleteChildren = DeserializePermissionState();
				value.ACL.Modify = DeserializePermissionState();
				value.ACL.ModifyAccessRights = DeserializePermissionState();
				value.ACL.Read = DeserializePermissionState();
				value.ACL.DeniedPropertyTagsForChildCreation = DeserializeTPropertyTagArray();
				value.ACL.DeniedPropertyTagsForChildDeletion = DeserializeTPropertyTagArray();

				return value;
			}

			/// <summary>
			/// A count of -1 gives null and 0 gives an empty array. Each tag is two shorts, so a
			/// count of 2 consumes 4 + 2 × 4 = 12 bytes.
			/// </summary>
			protected DS.TPropertyTag[] DeserializeTPropertyTagArray()
			{
				var count = DeserializeInt();
				if (count == -1)
					return null;

				var value = new DS.TPropertyTag[count];
				for (var i = 0; i < count; i++)
					value[i] = DeserializeTPropertyTag();
				return value;
			}

			private DS.TPropertyTag DeserializeTPropertyTag()
			{
				return new DS.TPropertyTag
				{
					Id = DeserializeShort(),
					Type = DeserializeShort()
				};
			}

			protected PermissionState DeserializePermissionState()
			{
				return (PermissionState) DeserializeInt();
			}

			/// <summary>
			/// An OID takes 20 bytes: a 4-byte base, then uid as one int, two shorts and eight
			/// single bytes. The cursor moves only after all the fields are read.
			/// </summary>
			protected DS.OID DeserializeOID()
			{
				var value = new DS.OID();
				value._base = System.BitConverter.ToInt32(_Buffer, _Position);
				value.uid.Data1 = System.BitConverter.ToInt32(_Buffer, _Position + 4);
				value.uid.Data2 = System.BitConverter.ToInt16(_Buffer, _Position + 8);
				value.uid.Data3 = System.BitConverter.ToInt16(_Buffer, _Position + 10);
				value.uid.Data40 = _Buffer[_Position + 12];
				value.uid.Data41 = _Buffer[_Position + 13];
				value.uid.Data42 = _Buffer[_Position + 14];
				value.uid.Data43 = _Buffer[_Position + 15];
				value.uid.Data44 = _Buffer[_Position + 16];
				value.uid.Data45 = _Buffer[_Position + 17];
				value.uid.Data46 = _Buffer[_Position + 18];
				value.uid.Data47 = _Buffer[_Position + 19];
				_Position += 4 + 4 + 2 + 2 + 8;
				return value;
			}

			protected int DeserializeInt()
			{
				var value = System.BitConverter.ToInt32(_Buffer, _Position);
				_Position += 4;
				return value;
			}

			protected short DeserializeShort()
			{
				var value = System.BitConverter.ToInt16(_Buffer, _Position);
				_Position += 2;
				return value;
			}

			/// <summary>
			/// Unlike the int and short readers, this reader checks its own bounds.
			/// </summary>
			protected byte DeserializeByte()
			{
				if (_Position >= _Buffer.Length)
					throw new EndOfStreamException();

				var result = _Buffer[_Position];
				_Position++;
				return result;
			}
		}

		#endregion

		#region Nested type: CustomDeserializerVersion2

		/// <summary>
		/// Version 2 adds allowed-tag arrays for child creation and deletion to each ACL entry,
		/// read after the version 1 fields.
		/// </summary>
		private class CustomDeserializerVersion2 : CustomDeserializerVersion1
		{
			public CustomDeserializerVersion2(byte[] buffer, int position)
				: base(buffer, position)
			{
			}

			protected override InternalACL DeserializeInternalACL()
			{
				var result = base.DeserializeInternalACL();

				result.ACL.AllowedPropertyTagsForChildCreation = DeserializeTPropertyTagArray();
				result.ACL.AllowedPropertyTagsForChildDeletion = DeserializeTPropertyTagArray();

				return result;
			}
		}

		#endregion

		#region Nested type: CustomDeserializerVersion3

		/// <summary>
		/// Version 3 reads the inheritance flags as an int, then the parent and owner OIDs (20
		/// bytes each), after both actor sets.
		/// </summary>
		private class CustomDeserializerVersion3 : CustomDeserializerVersion2
		{
			public CustomDeserializerVersion3(byte[] buffer, int position)
				: base(buffer, position)
			{
			}

			public override ObjectACLs Deserialize()
			{
				var result = base.Deserialize();

				result.InheritACL = (InheritanceModificationFlags) DeserializeInt();
				result.ParentOID = DeserializeOID();
				result.OwnerOID = DeserializeOID();

				return result;
			}
		}

		#endregion

		/// <summary>
		/// Writes the version 3 layout only. Each overload emits fields in exactly the order the
		/// readers consume them.
		/// </summary>
		public class CustomSerializer
		{
			/// <summary>
			/// Written as the header, so Deserialize needs a matching case for this value.
			/// </summary>
			public const int Version = 3;

			private readonly Stream _Stream;

			public CustomSerializer(Stream stream)
			{
				_Stream = stream;
			}

			private void Serialize(int value)
			{
				var buffer = System.BitConverter.GetBytes(value);
				_Stream.Write(buffer, 0, buffer.Length);
			}

			private void Serialize(short value)
			{
				var buffer = System.BitConverter.GetBytes(value);
				_Stream.Write(buffer, 0, buffer.Length);
			}

			private void Serialize(byte value)
			{
				_Stream.WriteByte(value);
			}

			/// <summary>
			/// This order defines the version 3 layout: header, explicit set, inherited set, flags,
			/// parent OID, owner OID.
			/// </summary>
			public void Serialize(ObjectACLs value)
			{
				Serialize(Version);
				Serialize(value.ExplicitActorsACLs);
				Serialize(value.InheritedActorsACLs);
				Serialize((int) value.InheritACL);
				Serialize(value.ParentOID);
				Serialize(value.OwnerOID);
			}

			/// <summary>
			/// Null is written as a count of -1. Entries go out in the dictionary's enumeration
			/// order.
			/// </summary>
			private void Serialize(Dictionary<DS.OID, InternalACL> value)
			{
				if (value == null)
				{
					Serialize(-1);
					return;
				}

				Serialize(value.Count);

				foreach (var pair in value)
				{
					Serialize(pair.Key);
					Serialize(pair.Value);
				}
			}

			private void Serialize(ActorsACLs value)
			{
				Serialize(value.GroupACLs);
				Serialize(value.UserACLs);
			}

			private void Serialize(InternalACL value)
			{
				Serialize(value.ACL);
			}

			private void Serialize(PermissionState value)
			{
				Serialize((int) value);
			}

			/// <summary>
			/// Eight permission ints, then the denied arrays before the allowed arrays, matching
			/// the version 2 reader's base-then-override order.
			/// </summary>
			private void Serialize(ACL value)
			{
				Serialize(value.ChangeOwner);
				Serialize(value.CreateChildren);
				Serialize(value.Delegate);
				Serialize(value.Delete);
				Serialize(value.DeleteChildren);
				Serialize(value.Modify);
				Serialize(value.ModifyAccessRights);
				Serialize(value.Read);
				Serialize(value.DeniedPropertyTagsForChildCreation);
				Serialize(value.DeniedPropertyTagsForChildDeletion);
				Serialize(value.AllowedPropertyTagsForChildCreation);
				Serialize(value.AllowedPropertyTagsForChildDeletion);
			}

			private void Serialize(DS.TPropertyTag value)
			{
				Serialize(value.Id);
				Serialize(value.Type);
			}

			private void Serialize(DS.TPropertyTag[] value)
			{
				if (value == null)
				{
					Serialize(-1);
					return;
				}

				Serialize(value.Length);
				foreach (var tag in value)
					Serialize(tag);
			}

			/// <summary>
			/// Field order mirrors DeserializeOID: base, Data1 to Data3, then Data40 to Data47.
			/// </summary>
			private void Serialize(DS.OID value)
			{
				Serialize(value._base);
				Serialize(value.uid.Data1);
				Serialize(value.uid.Data2);
				Serialize(value.uid.Data3);
				Serialize(value.uid.Data40);
				Serialize(value.uid.Data41);
				Serialize(value.uid.Data42);
				Serialize(value.uid.Data43);
				Serialize(value.uid.Data44);
				Serialize(value.uid.Data45);
				Serialize(value.uid.Data46);
				Serialize(value.uid.Data47);
			}
		}
	}
}
