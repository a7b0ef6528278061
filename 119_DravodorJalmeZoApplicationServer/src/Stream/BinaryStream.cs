/*
 * Wraps a stream holding one blob property value and writes its whole content to the BLOB_DATA
 * table when flushed or disposed. Writes, SetLength, and seeks past the old end mark it dirty;
 * reads and other calls go straight to the inner stream. A commit runs in the connection's current
 * transaction, first as an INSERT and, after one has succeeded or when the row already existed, as
 * an UPDATE. The object and user database ids come from the shared OID-to-id dictionary, which
 * must already hold both OIDs.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Stream
{
	internal class BinaryStream : System.IO.Stream, IDisposable
	{
		bool _IsDirty;
		bool _DataAlreadyExists;

		System.IO.Stream _Stream;

		Connection _Connection;

		DS.OID _ObjectOID;

		ApplicationServer.ObjectDataManagment.UserPropertyTag _UserPropertyTag;

		/// <summary>
		/// This dictionary contains relationship between objects and their database identifiers
		/// </summary>
		Dictionary<DS.OID, int> _OIDIDs;

		public BinaryStream(System.IO.Stream stream, Connection connection, DS.OID objectOID, ApplicationServer.ObjectDataManagment.UserPropertyTag userPropertyTag, Dictionary<DS.OID, int> oidids, bool dataAlreadyExists)
		{
			_Connection = connection;
			_Stream = stream;
			_ObjectOID = objectOID;
			_UserPropertyTag = userPropertyTag;
			_OIDIDs = oidids;

			_DataAlreadyExists = dataAlreadyExists;
		}

		public override bool CanRead
		{
			get
			{
				return _Stream.CanRead;
			}
		}

		public override bool CanSeek
		{
			get
			{
				return _Stream.CanSeek;
			}
		}

		public override bool CanWrite
		{
			get
			{
				return _Stream.CanWrite;
			}
		}

		public override void Flush()
		{
			_Stream.Flush();

			_CommitDirtyData();
		}

		public override long Length
		{
			get
			{
				return _Stream.Length;
			}
		}

		public override long Position
		{
			get
			{
				return _Stream.Position;
			}
			set
			{
				_Stream.Position = value;
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			return _Stream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			long oldLength = _Stream.Length;

			long result = _Stream.Seek(offset, origin);

			// Landing past the old end changes what a later write produces, so it counts as a
			// change; for example with length 10, Seek(20, Begin) marks the stream dirty.
			if (_Stream.Position > oldLength)
			{
				_IsDirty = true;
			}

			return result;
		}

		public override void SetLength(long value)
		{
			this._IsDirty = true;
			_Stream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			_IsDirty = true;

			_Stream.Write(buffer, offset, count);
		}

		public override void WriteByte(byte value)
		{
			_IsDirty = true;

			_Stream.WriteByte(value);
		}

		protected override void Dispose(bool disposing)
		{
			// Runs even when disposing is false; it does nothing when the stream is already null
			// or nothing changed.
			_CommitDirtyData();

			if ((disposing) && (_Stream != null))
			{
				_Stream.Dispose();
				_Stream = null;
			}

			base.Dispose(disposing);
		}

		public override int ReadByte()
		{
			return _Stream.ReadByte();
		}

		void _CommitDirtyData()
		{
			if (_Stream == null || !_IsDirty)
			{
				return;
			}

			try
			{
				// The blob may use at most 90% of the maximum command size; for a limit of
				// 1,000,000 bytes, more than 900,000 bytes throws before any SQL is built.
				if (_Stream.Length > 0.9 * _Connection.Provider.Features.MaxAllowedCommandSize)
				{
					throw new ApplicationException(string.Format(Resource.BlobDataOutOfRestrictions, this._Connection.Provider.Features.MaxAllowedCommandSize));
				}

				// A missing OID in the dictionary throws KeyNotFoundException; this lookup runs
				// before either branch.
				int userOIDId = _OIDIDs[_UserPropertyTag.UserOID];

				// Negative user ids are stored as 0.
				if (userOIDId < 0)
				{
					userOIDId = 0;
				}

				string cmd;

				if (_DataAlreadyExists)
				{
					cmd = string.Format("UPDATE BLOB_DATA SET VALUE = @VALUE WHERE OBJECTS_ID ={0} AND TAGID={1} AND OBJECTS_USER_ID={2}",
										_OIDIDs[_ObjectOID],
										ApplicationServer.Converters.PropertyTag.ToInt32(_UserPropertyTag.Tag),
										userOIDId);
				}
				else
				{
					cmd = string.Format("INSERT INTO BLOB_DATA(OBJECTS_ID, TAGID, OBJECTS_USER_ID, VALUE) VALUES({0}, {1}, {2}, @VALUE)",
										_OIDIDs[_ObjectOID],
										ApplicationServer.Converters.PropertyTag.ToInt32(_UserPropertyTag.Tag),
										userOIDId);
				}

				using (MySqlCommand command = new MySqlCommand(cmd, _Connection._DatabaseConnection, _Connection._DatabaseTransaction))
				{
					// The whole content is read from position 0 into one buffer, so the caller's
					// position is saved and restored in finally whether or not the command
					// succeeds.
					long positionBeforeCommit = _Stream.Position;

					try
					{
						_Stream.Position = 0;
						byte[] buffer = new byte[_Stream.Length];
						_Stream.Read(buffer, 0, buffer.Length);
						command.Parameters.AddWithValue("@VALUE", buffer);

						command.ExecuteNonQuery();

						// Later commits of the same stream then update the row inserted here
						// instead of inserting it again.
						_DataAlreadyExists = true;
					}
					finally
					{
						_Stream.Position = positionBeforeCommit;
					}

				}
			}
			finally
			{
				// Cleared even when the commit throws, so the same data is not sent again unless
				// the stream changes once more.
				_IsDirty = false;
			}
		}
	}
}
