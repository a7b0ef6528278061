/*
 * Serializes private entry IDs that point to an object by OIDs. The layout is a 4-byte flag word,
 * a 16-byte GUID, then a session block, an object block and a store block, each a packed struct
 * with its own ToByteArray, FromStream and Size. FromByteArray reads the blocks from one shared
 * BinaryReader in the same order ToByteArray writes them, so each FromStream must consume exactly
 * its own bytes. Callers use ObjectInfo.ObjectOID to identify the referenced object.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
	using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

	public class EntryIDPrivateEntryID : EntryID
	{
		public EntryIDPrivateEntryID.SESSION_IDENTITY  SessionIdentity;
		public EntryIDPrivateEntryID.OBJECT_IDENTITY   ObjectInfo;
		public EntryIDPrivateEntryID.STORE_IDENTITY    ObjectInStoreInfo;

		public EntryIDPrivateEntryID()
		{
			// A new instance starts with ItemObjectN set to UInt32.MaxValue and FrameStorageUID
			// set to OID.Unspecified, not zero. These defaults are serialized unless they are
			// overwritten.
			this.ObjectInStoreInfo.ItemObjectN = UInt32.MaxValue;
			this.ObjectInStoreInfo.FrameStorageUID = OID.Unspecified;
		}

		public override byte[]  ToByteArray()
		{
			using(MemoryStream bs = new MemoryStream())
			{
				using(BinaryWriter bw = new BinaryWriter(bs))
				{
					// GUID is not set by the constructor and must be assigned before this is
					// called. The block order must match FromByteArray.
					bw.Write(this.abFlags);
					bw.Write(this.GUID);
					bw.Write(this.SessionIdentity.ToByteArray());
					bw.Write(this.ObjectInfo.ToByteArray());
					bw.Write(this.ObjectInStoreInfo.ToByteArray());

					return bs.ToArray();
				}
			}
		}

		public byte[]   GUID
		{
			get;
			set;
		}
        

		/// <exception cref="System.ArgumentNullException"><paramref name="value"/> is <c>null</c></exception>
		/// <exception cref="System.ArgumentException"><paramref name="value"/> is empty buffer</exception>
		/// <exception cref="System.IO.EndOfStreamException">The specified <paramref name="value"/> buffer is too small to contain parse all struct fields</exception>
		public static EntryIDPrivateEntryID FromByteArray(byte[] value)
		{
			// The reads follow the blocks in order and use the reader's current position. A buffer
			// that ends inside a block throws EndOfStreamException. Bytes after the store block
			// are ignored.
			using(MemoryStream ms = new MemoryStream(value))
			{
				using(BinaryReader br = new BinaryReader(ms))
				{
					EntryIDPrivateEntryID result = new EntryIDPrivateEntryID();

					result.abFlags = br.ReadUInt32();
					result.GUID = br.ReadBytes(16);
					result.SessionIdentity = SESSION_IDENTITY.FromStream(br);
					result.ObjectInfo = OBJECT_IDENTITY.FromStream(br);
					result.ObjectInStoreInfo = STORE_IDENTITY.FromStream(br);

					return result;
				}
			}
		}

		public static int  Size
		{
			get
			{
				// 4 + 16 + 44 + 60 + 24 = 148 bytes: the flag word, the GUID, then the object,
				// session and store blocks.
				return 4 + Marshal.SizeOf(Guid.Empty) + OBJECT_IDENTITY.Size + SESSION_IDENTITY.Size + STORE_IDENTITY.Size;
			}
		}


		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct SESSION_IDENTITY
		{
			public DS.OID  CurrentUserOID;
			public DS.OID  ActAsUserOID;
			public DS.OID  IPMSubTreeOID;


			public byte[]   ToByteArray()
			{
				using(MemoryStream bs = new MemoryStream())
				{
					using(BinaryWriter bw = new BinaryWriter(bs))
					{
						bw.Write(OID.ToByteArray(this.CurrentUserOID));
						bw.Write(OID.ToByteArray(this.ActAsUserOID));
						bw.Write(OID.ToByteArray(this.IPMSubTreeOID));
						return bs.ToArray();
					}
				}
			}

			public static SESSION_IDENTITY  FromStream(BinaryReader br)
			{
				SESSION_IDENTITY sid = new SESSION_IDENTITY();

				// Each OID is read as a 4-byte integer followed by 16 GUID bytes, 20 bytes in all,
				// which is why Size counts 4 + 16 per OID: 3 × 20 = 60.
				sid.CurrentUserOID = OID.FromGuid(br.ReadInt32(), new System.Guid(br.ReadBytes(16)));
				sid.ActAsUserOID = OID.FromGuid(br.ReadInt32(), new System.Guid(br.ReadBytes(16)));
				sid.IPMSubTreeOID = OID.FromGuid(br.ReadInt32(), new System.Guid(br.ReadBytes(16)));

				return sid;
			}

			public static int   Size
			{
				get
				{
					return 4 + 16 + 4 + 16 + 4 + 16;
				}
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct OBJECT_IDENTITY
		{
			public DS.OID             ObjectOID;
			public DS.TPropertyTag    ContainerPropertyTag;
			public DS.OID             ParentOID;


			public byte[]   ToByteArray()
			{
				using(MemoryStream bs = new MemoryStream())
				{
					using(BinaryWriter bw = new BinaryWriter(bs))
					{
						bw.Write(OID.ToByteArray(this.ObjectOID));
						bw.Write(PropertyTag.ToUInt32(this.ContainerPropertyTag));
						bw.Write(OID.ToByteArray(this.ParentOID));
						return bs.ToArray();
					}
				}
			}

			public static OBJECT_IDENTITY  FromStream(BinaryReader br)
			{
				OBJECT_IDENTITY oi = new OBJECT_IDENTITY();

				oi.ObjectOID = OID.FromGuid(br.ReadInt32(), new System.Guid(br.ReadBytes(16)));
				// The container tag sits between the two OIDs as a raw 32-bit value. With the two
				// OIDs this gives 20 + 4 + 20 = 44 bytes.
				oi.ContainerPropertyTag = PropertyTag.FromUInt32(br.ReadUInt32());
				oi.ParentOID = OID.FromGuid(br.ReadInt32(), new System.Guid(br.ReadBytes(16)));

				return oi;
			}

			public static int  Size
			{
				get
				{
					return 4 + 16 + 4 + 4 + 16;
				}
			}
		}

		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct STORE_IDENTITY
		{
			public UInt32       ItemObjectN;
			public DS.OID       FrameStorageUID;


			public byte[]   ToByteArray()
			{
				using(MemoryStream bs = new MemoryStream())
				{
					using(BinaryWriter bw = new BinaryWriter(bs))
					{
						bw.Write(ItemObjectN);
						bw.Write(OID.ToByteArray(this.FrameStorageUID));
						return bs.ToArray();
					}
				}
			}

			public static STORE_IDENTITY  FromStream(BinaryReader br)
			{
				STORE_IDENTITY si = new STORE_IDENTITY();

				si.ItemObjectN = br.ReadUInt32();
				si.FrameStorageUID = Converters.OID.FromGuid(br.ReadInt32(), new System.Guid(br.ReadBytes(16)));

				return si;
			}

			public static int  Size
			{
				get
				{
					// 4 bytes for ItemObjectN plus 20 for the OID, 24 in all. FromStream reads the
					// same two fields in this order.
					return 4 + 4 + 16;
				}
			}
		}
	}
}
