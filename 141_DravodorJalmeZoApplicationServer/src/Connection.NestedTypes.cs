/*
 * Adds helpers to the partial Connection class that turn integer and tag arrays into
 * comma-separated text and bind typed values to SqlCommand objects, plus nested types built on the
 * connection's shared SqlConnection and current SqlTransaction. BinaryStream exposes one stored
 * binary property as a seekable Stream, with stored procedures doing each read, write, length
 * query and truncation. StreamEnumerator calls UpdateBinaryProperties once when it is built,
 * caches one row per object and then creates a BinaryStream per object on demand. Transaction
 * opens the connection, may begin a SqlTransaction that the streams then pick up, and holds the
 * connection's ReaderWriterLock until Commit, Rollback or Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.AccessControl;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndex;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using OID = DS.OID;


namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
	/// <summary>
	/// Состояние подключения клиента к серверу.
	/// </summary>
	partial class Connection : 
		IConnection, IFullDataIndexProvider2
	{
		/// <summary>
		/// Joins the IDs with commas in plain decimal with no padding, so {3, -7} gives "3,-7" and
		/// an empty array gives an empty string.
		/// </summary>
		string _IntsToString(int[] oidIDs)
		{
			StringBuilder result = new StringBuilder();
			for(int i = 0; i < oidIDs.Length; i++)
			{
				if (result.Length != 0)
				{
					result.Append(",");
				}
				result.Append(oidIDs[i]);
			}
			return result.ToString();
		}

		/// <summary>
		/// Each tag becomes an int written with a fixed width of 11 characters: D10 after the minus
		/// sign for negatives, D11 otherwise. So 42 gives "00000000042" and -42 gives
		/// "-0000000042".
		/// </summary>
		string _TagsToString(UserPropertyTag[] tags)
		{
			StringBuilder result = new StringBuilder();
			for(int i = 0; i < tags.Length; i++)
			{
				if (result.Length != 0)
				{
					result.Append(",");
				}
				int value = Converters.PropertyTag.ToInt32(tags[i].Tag);
				result.AppendFormat((value < 0) ? "{0:D10}" : "{0:D11}", value);
			}
			return result.ToString();
		}

		/// <summary>
		/// Same fixed 11-character format as the UserPropertyTag overload, but a null or empty
		/// array returns an empty string instead of failing.
		/// </summary>
		string _TagsToString(DS.TPropertyTag[] tags)
		{
			if (tags == null || tags.Length == 0)
			{
				return string.Empty;
			}
			StringBuilder result = new StringBuilder();
			for(int i = 0; i < tags.Length; i++)
			{
				if (result.Length != 0)
				{
					result.Append(",");
				}
				int value = Converters.PropertyTag.ToInt32(tags[i]);
				result.AppendFormat((value < 0) ? "{0:D10}" : "{0:D11}", value);
			}
			return result.ToString();
		}

		static void _AppendInts(StringBuilder stringBuilder, params int[] values)
		{
			_AppendIntsEx(stringBuilder, 0, values.Length, values);
		}

		/// <summary>
		/// Loops from startIndex up to, but not including, length, which acts as an end index
		/// rather than a count. A comma comes before every entry except the one at startIndex, and
		/// each entry uses the 11-character padded format.
		/// </summary>
		static void _AppendIntsEx(StringBuilder stringBuilder, int startIndex, int length, params int[] values)
		{
			for(int i = startIndex; i < length; i++)
			{
				if (i != startIndex)
				{
					stringBuilder.Append(",");
				}
				stringBuilder.AppendFormat((values[i] < 0) ? "{0:D10}" : "{0:D11}", values[i]);
			}
		}

		/// <summary>
		/// The initial capacity of values.Length * 11 matches the fixed entry width; the commas
		/// grow the builder beyond it.
		/// </summary>
		static string _AppendInts(params int[] values)
		{
			StringBuilder result = new StringBuilder(values.Length * 11);
			_AppendInts(result, values);
			return result.ToString();
		}

		/// <summary>
		/// For Text commands, no parameter is added: every occurrence of the name in CommandText is
		/// replaced with the value's decimal text. Only other command types, such as stored
		/// procedures, get a real Int parameter.
		/// </summary>
		private static void AddIntParameter(SqlCommand command, string name, int value)
		{
			if (command.CommandType == CommandType.Text)
			{
				command.CommandText = command.CommandText.Replace(name, value.ToString());
			}
			else
			{
				SqlParameter parameter = new SqlParameter(name, SqlDbType.Int);
				parameter.Value = value;
				command.Parameters.Add(parameter);
			}
		}

		/// <summary>
		/// The whole list travels as one Text parameter holding the OID strings from OIDsToString.
		/// </summary>
		private static void AddOIDsParameter(SqlCommand command, string name, IList<OID> value)
		{
			SqlParameter parameter = new SqlParameter(name, SqlDbType.Text);
			parameter.Value = OIDsToString(value);
			command.Parameters.Add(parameter);
		}

		/// <summary>
		/// Bound as a fixed-length Char(40) value, using the text form produced by the OID
		/// converter.
		/// </summary>
		private static void AddOIDParameter(SqlCommand command, string name, OID value)
		{
			SqlParameter parameter = new SqlParameter(name, SqlDbType.Char, 40);
			parameter.Value = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(value);
			command.Parameters.Add(parameter);
		}

		private static void AddTagParameter(SqlCommand command, string name, DS.TPropertyTag value)
		{
			SqlParameter parameter = new SqlParameter(name, SqlDbType.Int);
			parameter.Value = Converters.PropertyTag.ToInt32(value);
			command.Parameters.Add(parameter);
		}

		/// <summary>
		/// The bool is sent as 1 or 0 in a Bit parameter.
		/// </summary>
		private static void AddBooleanParameter(SqlCommand command, string name, bool value)
		{
			SqlParameter parameter = new SqlParameter(name, SqlDbType.Bit);
			parameter.Value = value ? 1 : 0;
			command.Parameters.Add(parameter);
		}

		private static void AddBinaryParameter(SqlCommand command, string name, object value)
		{
			SqlParameter parameter = new SqlParameter(name, SqlDbType.Binary);
			parameter.Value = value;
			command.Parameters.Add(parameter);
		}

		/// <summary>
		/// Concatenates the converted OIDs with no separator between them; an empty list gives an
		/// empty string.
		/// </summary>
		private static string OIDsToString(IList<OID> oids)
		{
			StringBuilder sb = new StringBuilder();
			for(int i = 0; i < oids.Count; i++)
			{
				sb.Append(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(oids[i]));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Computed once, when the type is initialized, from the default user OID.
		/// </summary>
		private static string DefaultUserStringOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(UserPropertyTag.DefaultUserOID);

		#region enum FillObjectPropertiesSiteSimple

		/// <summary>
		/// Reports the same tag count for every object index, whatever index is asked for.
		/// </summary>
		private class FillObjectPropertiesSiteSimple : IFillObjectPropertiesSite
		{
			private int _TagsCount;

			public FillObjectPropertiesSiteSimple(int tagsCount)
			{
				_TagsCount = tagsCount;
			}

			public int GetTagsCount(int objectIndex)
			{
				return _TagsCount;
			}
		}

		#endregion

		#region enum FillObjectPropertiesSiteComplex

		/// <summary>
		/// Reports each object's own tag count from the jagged array; an index outside the array
		/// throws.
		/// </summary>
		private class FillObjectPropertiesSiteComplex : IFillObjectPropertiesSite
		{
			private UserPropertyTag[][] _Tags;

			public FillObjectPropertiesSiteComplex(UserPropertyTag[][] tags)
			{
				_Tags = tags;
			}

			public int GetTagsCount(int objectIndex)
			{
				return _Tags[objectIndex].Length;
			}
		}

		#endregion

		#region IFullDataIndex

		/// <summary>
		/// Полный индекс данных
		/// </summary>
		private class ReferenceInfo
		{
			/// <summary>
			/// Read-only property over a list created with the instance, so callers add to that
			/// same list rather than replacing it.
			/// </summary>
			public List<ThreeDimensionIndex> Indexes
			{
				get
				{
					return _Indexes;
				}
			}
			private List<ThreeDimensionIndex> _Indexes = new List<ThreeDimensionIndex>();

			public PropertyResult Result
			{
				get;
				set;
			}
		}

		#region enum BinaryStream

		/// <summary>
		/// Поток данных, отображающий бинарное свойство.
		/// </summary>
		class BinaryStream : Stream
		{
			/// <summary>
			/// The connection and transaction references are copied at construction. A transaction
			/// begun on the Connection later is not seen by this stream.
			/// </summary>
			private SqlConnection _SqlConnection;
			private SqlTransaction _SqlTransaction;
			private Connection _Connection;
			private object _DataPointer;
			private int _ID;
			private int _OIDID;
			private int _TagId;
			private int _TagUserOIDID;
			/// <summary>
			/// A value of -1 means the length is unknown; the Length getter then queries the
			/// database and caches the result.
			/// </summary>
			private int _Length;
			/// <summary>
			/// Kept as a long, but cast to int each time it is passed to the stored procedures.
			/// </summary>
			private long _Position;
			private bool _CanRead = true;
			private bool _CanSeek = true;
			private bool _CanWrite = true;

			public BinaryStream(Connection connection, int id, object dataPointer, int oidid, DS.TPropertyTag tag, int tagUserOIDID, int length)
			{
				_Connection = connection;
				_SqlConnection = connection._DatabaseConnection;
				_SqlTransaction = connection._DatabaseTransaction;
				_DataPointer = dataPointer;
				_ID = id;
				_OIDID = oidid;
				_TagId = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToInt32(tag);
				_TagUserOIDID = tagUserOIDID;
				_Length = length;
			}

			/// <summary>
			/// Выполняется ли операция Read.
			/// </summary>
			public override bool CanRead
			{
				get { return _CanRead; }
			}

			/// <summary>
			/// Выполняется ли операция Write.
			/// </summary>
			public override bool CanWrite
			{
				get { return _CanWrite; }
			}

			/// <summary>
			/// Выполняется ли операция Seek.
			/// </summary>
			public override bool CanSeek
			{
				get { return _CanSeek; }
			}

			/// <summary>
			/// длина потока
			/// </summary>
			public override long Length
			{
				// Lazy length: when the cached value is -1, it runs GetBinaryPropertyLength for
				// this row ID and caches the scalar. Write and SetLength reset the cache, so the
				// next call queries again.
				get {
					if (_Length == -1)
					{
						_Connection._EnsureTextSizeWasSet();

						using(SqlCommand getLengthCommand = new SqlCommand("GetBinaryPropertyLength", _SqlConnection, _SqlTransaction))
						{
							getLengthCommand.CommandType = CommandType.StoredProcedure;
							AddIntParameter(getLengthCommand, "@ID", _ID);
							PrepareCommand(getLengthCommand);
							_Length = (int)getLengthCommand.ExecuteScalar();
						}
					}
					return _Length;
				}
			}

			/// <summary>
			/// Положение текущего потока.
			/// </summary>
			public override long Position
			{
				get
				{
					return _Position;
				}
				// Moving past the current end grows the stored value at once through SetLength, so
				// a plain assignment can write to the database.
				set
				{
					_Position = value;
					if (_Position > Length)
					{
						SetLength(_Position);
					}
				}
			}

			/// <summary>
			/// Сохранение буфера
			/// </summary>
			public override void Flush()
			{
			}

			/// <summary>
			/// Считывает содержимое потока в буфер.
			/// </summary>
			/// <param name="buffer">Буфер данных.</param>
			/// <param name="offset">Смещение относительно начала буфера для размещения считанных данных.</param>
			/// <param name="count">Количество считываемых байт.</param>
			/// <returns>Возвращает количество считанных байт. Если больше нет
			/// данных, возвращает ноль.</returns>
			public override int Read(byte[] buffer, int offset, int count)
			{
				// The buffer length is passed in before the read, and the parameterless call in
				// finally runs even when the command throws or count is not positive.
				_Connection._EnsureTextSizeWasSet(buffer.Length);
				try
				{
					if (count <= 0)
					{
						return 0;
					}
					using(SqlCommand readCommand = new SqlCommand("ReadBinaryProperty", _SqlConnection, _SqlTransaction))
					{
						readCommand.CommandType = CommandType.StoredProcedure;
						readCommand.Parameters.AddWithValue("@PropertyPointer", _DataPointer);
						// Reads from the current position; the database returns up to count bytes,
						// fewer near the end of the data.
						AddIntParameter(readCommand, "@Offset", (int)_Position);
						AddIntParameter(readCommand, "@Count", count);
						AddIntParameter(readCommand, "@ROWID", _ID);
						PrepareCommand(readCommand);
						byte[] readedBytes = (byte[])readCommand.ExecuteScalar();
						// Only as many bytes as the procedure returned are copied and added to the
						// position, so a return of 0 signals end of data.
						Array.Copy(readedBytes, 0, buffer, offset, readedBytes.Length);
						_Position += readedBytes.Length;
						return readedBytes.Length;
					}
				}
				finally
				{
					_Connection._EnsureTextSizeWasSet();
				}
			}

			/// <summary>
			/// Переход в другую позицию потока. При переходе за конец потока поток удлиняется.
			/// </summary>
			/// <param name="offset">Смещение относительно точки отсчета.</param>
			/// <param name="origin">Точка отсчета</param>
			/// <returns>Новое значение позиции.</returns>
			public override long Seek(long offset, SeekOrigin origin)
			{
				// -1 marks that Length has not been fetched yet, so the growth check below fetches
				// it at most once.
				long EndOfStreamPosition = -1;
				switch(origin)
				{
				case SeekOrigin.Begin:
					if (offset < 0)
					{
						throw new ArgumentException("offset");
					}
					_Position = offset;
					break;
				case SeekOrigin.Current:
					// Rejects only moves that would land before the start; forward moves past the
					// end are allowed and grow the stream below.
					if (offset < 0 && _Position + offset < 0)
					{
						throw new ArgumentException("offset");
					}
					_Position += offset;
					break;
				case SeekOrigin.End:
					EndOfStreamPosition = Length;
					if (EndOfStreamPosition + offset < 0)
					{
						throw new ArgumentException("offset");
					}
					_Position = EndOfStreamPosition + offset;
					break;
				}

				// Any non-zero position beyond the current length triggers growth. For example,
				// with length 100, Seek(10, SeekOrigin.End) sets the position to 110 and
				// SetLength(110) writes 10 zero bytes. An origin value outside the three cases
				// leaves the position unchanged but still goes through this check.
				if (_Position != 0)
				{
					if (EndOfStreamPosition == -1)
					{
						EndOfStreamPosition = Length;
					}

					if (_Position > EndOfStreamPosition)
					{
						SetLength(_Position);
					}
				}
				return _Position;
			}

			/// <summary>
			/// Устанавливает длину потока.
			/// </summary>
			/// <param name="value">Заданная длина потока.</param>
			public override void SetLength(long value)
			{
				// Growing saves the position, seeks to the end and writes zero-filled 4096-byte
				// chunks until the difference is covered, then restores the position. For example,
				// going from 100 to 9000 bytes writes 4096, 4096 and then 708 bytes. Shrinking
				// calls TruncateBinaryProperty with the new length as the offset. Either way, the
				// cached length is reset afterwards.
				long lengthDelta = value - Length;
				if (lengthDelta > 0)
				{
					long position = Position;
					try
					{
						// Seeking to the end with offset 0 sets the position equal to Length, so
						// the growth check in Seek does not call back into SetLength.
						Seek(0, SeekOrigin.End);
						byte[] filler = new byte[0x1000];
						while (lengthDelta > 0)
						{
							int fillLength = (lengthDelta > filler.Length) ? filler.Length : (int)lengthDelta;
							Write(filler, 0, fillLength);
							lengthDelta -= fillLength;
						}
					}
					finally
					{
						Position = position;
					}
				}
				else
				{
					if (lengthDelta == 0)
					{
						return;
					}
					using(SqlCommand setLengthCommand = new SqlCommand("TruncateBinaryProperty", _SqlConnection, _SqlTransaction))
					{
						setLengthCommand.CommandType = CommandType.StoredProcedure;
						AddBinaryParameter(setLengthCommand, "@pointer", _DataPointer);
						AddIntParameter(setLengthCommand, "@offset", (int)value);
						PrepareCommand(setLengthCommand);
						setLengthCommand.ExecuteNonQuery();
					}
				}
				_Length = -1;
			}

			/// <summary>
			/// Записывает блок байт из буфера в потоке.
			/// </summary>
			/// <param name="buffer">Ссылка на буфер, содержащий данные для записи</param>
			/// <param name="offset">Смещение относительно начала буфера, с которого идут данные для записи.</param>
			/// <param name="count">Количество записываемых байт.</param>
			public override void Write(byte[] buffer, int offset, int count)
			{
				// Writes count bytes at the current position through UpdateBinaryProperty, then
				// advances the position and marks the length unknown, because the write may have
				// extended the value.
				using(SqlCommand writeCommand = new SqlCommand("UpdateBinaryProperty", _SqlConnection, _SqlTransaction))
				{
					writeCommand.CommandType = CommandType.StoredProcedure;
					AddBinaryParameter(writeCommand, "@PropertyPointer", _DataPointer);
					AddIntParameter(writeCommand, "@Offset", (int)_Position);
					AddIntParameter(writeCommand, "@Count", count);
					// When only part of the buffer is to be written, that slice is copied into an
					// array of exactly count bytes, so @Value carries only the bytes meant for
					// this write.
					if (offset != 0 || count != buffer.Length)
					{
						byte[] newBuffer = new byte[count];
						Buffer.BlockCopy(buffer, offset, newBuffer, 0, count);
						buffer = newBuffer;
					}
					writeCommand.Parameters.AddWithValue("@Value", buffer);
					AddIntParameter(writeCommand, "@ROWID", _ID);
					PrepareCommand(writeCommand);
					writeCommand.ExecuteNonQuery();
				}
				_Position += count;
				_Length = -1;
			}

			/// <summary>
			/// Начинает операцию асинхронного чтения.
			/// </summary>
			/// <param name="buffer">Ссылка на буфер, содержащий данные для записи</param>
			/// <param name="offset">Смещение относительно начала буфера, с которого идут данные для записи.</param>
			/// <param name="count">Количество записываемых байт.</param>
			/// <param name="callback">Делегат асинхронного вызова.</param>
			/// <param name="state">Переменная состояния.</param>
			/// <returns>Ссылка на операцию записи.</returns>
			public override IAsyncResult BeginRead(byte[] buffer, int offset,
				int count, AsyncCallback callback, object state)
			{
				// The asynchronous Begin and End methods all throw NotSupportedException; only the
				// synchronous Read and Write do any work.
				throw new NotSupportedException();
			}

			/// <summary>
			/// Начинает операцию асинхронной записи.
			/// </summary>
			/// <param name="buffer">Ссылка на буфер, содержащий данные для записи</param>
			/// <param name="offset">Смещение относительно начала буфера, с которого идут данные для записи.</param>
			/// <param name="count">Количество записываемых байт.</param>
			/// <param name="callback">Делегат асинхронного вызова.</param>
			/// <param name="state">Переменная состояния.</param>
			/// <returns>Ссылка на операцию записи.</returns>
			public override IAsyncResult BeginWrite(byte[] buffer,
				int offset, int count, AsyncCallback callback, object state)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Ожидает конца операции асинхронной чтения.
			/// </summary>
			/// <param name="asyncResult">Ссылка на операцию записи.</param>
			/// <returns>Возвращает количество считанных байт.</returns>
			public override int EndRead(IAsyncResult asyncResult)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Ожидает конца операции асинхронной записи.
			/// </summary>
			/// <param name="asyncResult">Ссылка на операцию записи.</param>
			public override void EndWrite(IAsyncResult asyncResult)
			{
				throw new NotSupportedException();
			}

			/// <summary>
			/// Считывает следующий байт потока. Невероятно медленный метод работы с потоком.
			/// </summary>
			/// <returns>Прочитанный байт.</returns>
			public override int ReadByte()
			{
				// Maps a read of zero bytes to -1, as the Stream contract requires for end of
				// stream.
				byte[] buffer = new byte[1];
				if (Read(buffer, 0, 1) == 0)
				{
					return -1;
				}
				return buffer[0];
			}

			/// <summary>
			/// Записывает следующий байт потока. Невероятно медленный метод работы с потоком.
			/// </summary>
			/// <param name="value">Байт для записи</param>
			public override void WriteByte(byte value)
			{
				Write(new byte[]{ value }, 0, 1);
			}

			/// <summary>
			/// Закрывает поток.
			/// </summary>
			public override void Close()
			{
				// Drops only this stream's reference to the connection and marks the length
				// unknown; the shared SqlConnection itself is not closed here.
				lock(this)
				{
					_SqlConnection = null;
					_Length = -1;
				}
			}
		}

		#endregion

		#region enum StreamEnumerable

		/// <summary>
		/// Перечисляет потоки значений свойств.
		/// </summary>
		class StreamEnumerable : IEnumerable<Stream>
		{
			/// <summary>
			/// Only stores the arguments. Each GetEnumerator call builds a new StreamEnumerator, so
			/// every enumeration runs UpdateBinaryProperties again.
			/// </summary>
			private readonly Connection _Connection;
			private readonly UserPropertyTag _Tag;
			private readonly IList<OID> _ObjectOIDs;
			private readonly bool _CreatePropertyIfNotExist;
			private readonly int _UserOIDID;

			public StreamEnumerable(Connection connection, IList<OID> objectOIDs, UserPropertyTag userPropertyTag, bool createPropertyIfNotSet, int userOIDID)
			{
				_Connection = connection;
				_Tag = userPropertyTag;
				_ObjectOIDs = objectOIDs;
				_CreatePropertyIfNotExist = createPropertyIfNotSet;
				_UserOIDID = userOIDID;
			}

			#region IEnumerable<Stream> Members

			public IEnumerator<Stream> GetEnumerator()
			{
				return new StreamEnumerator(
					_Connection,
					_ObjectOIDs,
					_Tag,
					_CreatePropertyIfNotExist,
					_UserOIDID);
			}

			#endregion

			#region IEnumerable Members

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			#endregion
		}

		/// <summary>
		/// Перечисляет потоки значений свойств.
		/// </summary>
		class StreamEnumerator : IEnumerator<Stream>
		{
			/// <summary>
			/// The arrays below are parallel arrays indexed by each object's position in the
			/// objectOIDs list passed to the constructor.
			/// </summary>
			private Connection _Connection;
			private readonly DS.TPropertyTag _Tag;
			private readonly bool[] _DataReaded;
			private readonly int[] _IDs;
			private readonly int[] _OIDIDs;
			private readonly int[] _TagUserOIDIDs;
			private readonly bool[] _ReadAllowed;
			private readonly object[] _DataPointers;
			private readonly int[] _DataLengths;
			private readonly int _StreamCount;
			/// <summary>
			/// Starts at -1 so that the first MoveNext moves to index 0.
			/// </summary>
			private int _CurrentIndex = -1;

			public StreamEnumerator(
				Connection connection,
				IList<OID> objectOIDs,
				UserPropertyTag userPropertyTag,
				bool createPropertyIfNotSet,
				int userOIDID)
			{
				_Connection = connection;
				_Tag = userPropertyTag.Tag;
				// Runs UpdateBinaryProperties once, with the OID list, the tag, the tag's user
				// OID, the create flag and the current user ID, inside the connection's current
				// transaction. The result rows are cached before the reader closes.
				using(SqlCommand command = new SqlCommand("UpdateBinaryProperties", connection._DatabaseConnection, connection._DatabaseTransaction))
				{
					PrepareCommand(command);
					command.CommandType = CommandType.StoredProcedure;
					AddOIDsParameter(command, "@strOIDs", objectOIDs);
					AddTagParameter(command, "@TAGID", userPropertyTag.Tag);
					AddOIDParameter(command, "@UserTagOID", userPropertyTag.UserOID);
					AddBooleanParameter(command, "@CreatePropertyIfNotExist", createPropertyIfNotSet);
					AddIntParameter(command, "@CurrentUserOIDID", userOIDID);
					using (SqlDataReader reader = command.ExecuteReader())
					{
						// The arrays are sized to the number of OIDs. Column 0 of each row picks
						// the slot it fills, so objects with no row keep _DataReaded false, and a
						// repeated index means the later row wins.
						_StreamCount = objectOIDs.Count;
						_DataReaded = new bool[_StreamCount];
						_IDs = new int[_StreamCount];
						_OIDIDs = new int[_StreamCount];
						_TagUserOIDIDs = new int[_StreamCount];
						_ReadAllowed = new bool[_StreamCount];
						_DataPointers = new object[_StreamCount];
						_DataLengths = new int[_StreamCount];
						while (reader.Read())
						{
							int index = reader.GetInt32(0);
							_DataReaded[index] = true;
							_IDs[index] = reader.GetInt32(1);
							_OIDIDs[index] = reader.GetInt32(2);
							_TagUserOIDIDs[index] = reader.GetInt32(3);
							// Reading is allowed only when column 4 is NULL.
							_ReadAllowed[index] = reader.IsDBNull(4);
							_DataPointers[index] = reader.GetValue(5);
							_DataLengths[index] = reader.GetInt32(6);
						}
					}
				}
			}

			#region IEnumerator<Stream> Members

			/// <summary>
			/// Throws before the first MoveNext or after the last one. Returns null for objects
			/// that got no row; otherwise each access builds a new BinaryStream from the cached
			/// row, wrapped with that row's read-allowed flag.
			/// </summary>
			public Stream Current
			{
				get {
					if (_CurrentIndex < 0 || _CurrentIndex >= _StreamCount)
					{
						throw new InvalidOperationException();
					}
					if (!_DataReaded[_CurrentIndex])
					{
						return null;
					}
					return new StreamReadAccessControl(
						new BinaryStream(
							_Connection,
							_IDs[_CurrentIndex],
							_DataPointers[_CurrentIndex],
							_OIDIDs[_CurrentIndex],
							_Tag,
							_TagUserOIDIDs[_CurrentIndex],
							_DataLengths[_CurrentIndex]),
						_ReadAllowed[_CurrentIndex]);
				}
			}

			#endregion

			#region IDisposable Members

			/// <summary>
			/// Nothing to release: the command and reader were already disposed in the constructor.
			/// </summary>
			void IDisposable.Dispose()
			{
			}

			#endregion

			#region IEnumerator Members

			/// <summary>
			/// Moves through the cached rows only. Reset starts over without running the stored
			/// procedure again.
			/// </summary>
			public bool MoveNext()
			{
				_CurrentIndex++;
				return _CurrentIndex < _StreamCount;
			}

			public void Reset()
			{
				_CurrentIndex = -1;
			}

			object IEnumerator.Current
			{
				get {
					return Current;
				}
			}

			#endregion
		}

		#endregion

		#region enum Transaction

		class Transaction : ITransaction
		{
			/// <summary>
			/// Kinds of lock operation passed to _LogMessage before each acquire or release.
			/// </summary>
			private enum LogLockType
			{
				AcquireRead,
				AcquireWrite,
				ReleaseRead,
				ReleaseWrite,
				UpgradeToWrite
			}

			private LockType _TransactionLockType;
			private ReaderWriterLock _ReaderWriterLock;
			private ServerControlledLockType _ServerControlledLockType;
			private Connection _Connection;
			/// <summary>
			/// -1 is an infinite timeout for ReaderWriterLock, so acquiring a lock waits as long as
			/// it takes.
			/// </summary>
			private int _LockLifeTime = (-1);
			/// <summary>
			/// Stays true when the provider's isolation level is Unspecified. In that case no
			/// SqlTransaction is ever begun and only the lock is taken.
			/// </summary>
			private bool _TransactionNotStarted = true;

			/// <summary>
			/// Reopens the shared connection if it is Closed or Broken before beginning. Failures
			/// are traced and then rethrown to the caller.
			/// </summary>
			public Transaction(Connection connection, bool bulkOperation, LockType transactionLockType)
			{
				_TransactionLockType = transactionLockType;
				_Connection = connection;
				_ReaderWriterLock = connection._ReaderWriterLock;
				_ServerControlledLockType = connection._ServerControlledLockType;

				try
				{
					if (_Connection._DatabaseConnection.State == ConnectionState.Closed || _Connection._DatabaseConnection.State == ConnectionState.Broken)
					{
						_Connection._DatabaseConnection.Open();
					}
					
					_BeginTransaction();
				}
				catch(Exception ex)
				{
					TraceSources.Main.Instance.TraceError("MSSQL.Transaction.Transaction(): " + ex.ToString());
					throw;
				}
			}

			/// <summary>
			/// The SqlTransaction is stored on the Connection, which is where BinaryStream and
			/// StreamEnumerator pick it up. The lock is taken after the transaction is begun,
			/// whether or not a transaction was started.
			/// </summary>
			private void _BeginTransaction()
			{
				if (_TransactionNotStarted)
				{
					if (_Connection._Provider.TransactionIsolationLevel != IsolationLevel.Unspecified)
					{
						_Connection._DatabaseTransaction = _Connection._DatabaseConnection.BeginTransaction(_Connection._Provider.TransactionIsolationLevel);
						_TransactionNotStarted = false;
					}
					_AcquireLock(_TransactionLockType);
				}
			}

			/// <summary>
			/// Throws only when a SqlTransaction was begun and has since been cleared by
			/// _ReleaseLock. Without a transaction, the checks pass and the database calls below
			/// are skipped.
			/// </summary>
			private void _ValidateTransactionExistance()
			{
				if (_Connection._DatabaseTransaction == null && !_TransactionNotStarted)
				{
					throw new InvalidOperationException("Transaction not exists or was terminated already.");
				}
			}

			public void Save(string SavePointName)
			{
				_ValidateTransactionExistance();
				if(_Connection._DatabaseTransaction != null)
				{
					_Connection._DatabaseTransaction.Save(SavePointName);
				}
			}
			/// <summary>
			/// Rolls back only to the savepoint and keeps the lock held, unlike the parameterless
			/// Rollback.
			/// </summary>
			public void Rollback(string SavePointName)
			{
				_ValidateTransactionExistance();
				if(_Connection._DatabaseTransaction != null)
				{
					_Connection._DatabaseTransaction.Rollback(SavePointName);
				}
			}

			/// <summary>
			/// A Read request takes the reader lock only in ReadAndWrite mode. A Write request
			/// takes the writer lock in any mode except None. The requested type is recorded so
			/// that _ReleaseLock releases the matching kind.
			/// </summary>
			private void _AcquireLock(LockType transactionLockType)
			{
				if (_ReaderWriterLock != null)
				{
					switch(transactionLockType)
					{
					case LockType.Read:
						if (_ServerControlledLockType == ServerControlledLockType.ReadAndWrite)
						{
							_LogMessage(LogLockType.AcquireRead);
							_ReaderWriterLock.AcquireReaderLock(_LockLifeTime);
						}
						break;
					case LockType.Write:
						if (_ServerControlledLockType != ServerControlledLockType.None)
						{
							_LogMessage(LogLockType.AcquireWrite);
							_ReaderWriterLock.AcquireWriterLock(_LockLifeTime);
						}
						break;
					}
				}
				_TransactionLockType = transactionLockType;
			}

			/// <summary>
			/// Disposes the SqlTransaction and traces any error instead of throwing, then clears
			/// the shared field in finally. It releases the same lock kind under the same mode
			/// rules used to acquire it, and nulls the lock reference so a second call releases
			/// nothing.
			/// </summary>
			private void _ReleaseLock()
			{
				if (_Connection._DatabaseTransaction != null)
				{
					try
					{
						_Connection._DatabaseTransaction.Dispose();
					}
					catch(Exception ex)
					{
						TraceSources.Main.Instance.TraceError("MSSQL.Transaction._ReleaseLock: " + ex.ToString());
					}
					finally
					{
						_Connection._DatabaseTransaction = null;
					}
				}
				if (_ReaderWriterLock != null)
				{
					switch(_TransactionLockType)
					{
					case LockType.Read:
						if (_ServerControlledLockType == ServerControlledLockType.ReadAndWrite)
						{
							_LogMessage(LogLockType.ReleaseRead);
							_ReaderWriterLock.ReleaseReaderLock();
						}
						break;
					case LockType.Write:
						if (_ServerControlledLockType != ServerControlledLockType.None)
						{
							_LogMessage(LogLockType.ReleaseWrite);
							_ReaderWriterLock.ReleaseWriterLock();
						}
						break;
					}
					_ReaderWriterLock = null;
				}
			}

			/// <summary>
			/// The lock is released in finally even if the database rollback throws.
			/// </summary>
			public void Rollback()
			{
				_ValidateTransactionExistance();
				try
				{
					if(_Connection._DatabaseTransaction != null)
					{
						_Connection._DatabaseTransaction.Rollback();
					}
				}
				finally
				{
					_ReleaseLock();
				}
			}

			/// <summary>
			/// As with Rollback, the lock and the transaction field are cleared even when Commit
			/// throws.
			/// </summary>
			public void Commit()
			{
				_ValidateTransactionExistance();
				try
				{
					if(_Connection._DatabaseTransaction != null)
					{
						_Connection._DatabaseTransaction.Commit();
					}
				}
				finally
				{
					_ReleaseLock();
				}
			}

			public IConnection Connection
			{
				get
				{
					return _Connection;
				}
			}

			public void Upgrade(LockType transactionLockType)
			{
			}

			private void _LogMessage(LogLockType logLockType)
			{
			}

			/// <summary>
			/// Rolls back a SqlTransaction that was never committed or rolled back; otherwise it
			/// only releases the lock, which does nothing after Commit. Errors are traced and not
			/// rethrown.
			/// </summary>
			public void Dispose()
			{
				try
				{
					if (_Connection._DatabaseTransaction != null)
					{
						Rollback();
					}
					else
					{
						_ReleaseLock();
					}
				}
				catch(Exception ex)
				{
					TraceSources.Main.Instance.TraceError("MSSQL.Transaction.Dispose: " + ex.ToString());
				}
			}
		}

		#endregion

		/// <summary>
		/// The hash is X ^ Y ^ Z, so permutations collide: (1,2,3) and (3,2,1) both hash to 0.
		/// Equality uses the default field-by-field comparison for value types.
		/// </summary>
		struct ThreeDimensionIndex
		{
			public int X;
			public int Y;
			public int Z;

			public ThreeDimensionIndex(int x, int y, int z)
			{
				X = x;
				Y = y;
				Z = z;
			}

			public override int GetHashCode()
			{
				return X ^ Y ^ Z;
			}
		}

		/// <summary>
		/// Supplies the number of tags for a given object index, implemented by the Simple and
		/// Complex sites above.
		/// </summary>
		interface IFillObjectPropertiesSite
		{
			int GetTagsCount(int objectIndex);
		}
		#endregion
	}
}
