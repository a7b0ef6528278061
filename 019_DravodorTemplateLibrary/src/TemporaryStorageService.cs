/*
 * Wraps a read-write file in a 256 KiB buffered stream and forwards the overridden Stream members
 * to it, so data can be spooled to disk as an ordinary stream. The file is opened as soon as an
 * instance is built, by default under a random name below the system temp directory. Dispose
 * closes the buffer and deletes the file unless the caller chose to keep it, while DetachFile
 * closes it and returns the path so the file survives.
 */
using System;
using System.IO;

namespace Dravodor.TemplateLibrary
{
	public class TemporaryStorageService:Stream
	{
		protected readonly string _Path;
		/// <summary>
		/// Static and shared by all instances; while null or empty, TempPath falls back to a fixed
		/// folder under the system temp directory.
		/// </summary>
		private static string _TempPath;
		protected Stream _Stream;

		public TemporaryStorageService() : this( Path.Combine(TempPath, Path.GetRandomFileName()))
		{

		}

		/// <summary>
		/// Defaults to true, so only the two-argument constructor can keep the file after Dispose.
		/// </summary>
		private bool _NeedToDeleteFile = true;
		public TemporaryStorageService(string path)
		{
			_Path = path;
			// Opening here creates the file if absent, so it exists on disk from construction
			// onward.
			InitStream();
		}

		public TemporaryStorageService(string path, bool deleteFile) : this(path)
		{
			_NeedToDeleteFile = deleteFile;
		}

		public static string TempPath
		{
			get
			{
				if (string.IsNullOrEmpty(_TempPath))
				{
					// Directory.CreateDirectory returns the existing folder when present, so this
					// runs on every read until a path is set.
					return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), @"Dravodor-On-Line", @"TemporaryStorageService")).FullName;
				}
				else
				{
					return _TempPath;
				}
			}
			protected set
			{
				_TempPath = value;
			}
		}

		public static bool CheckAvailableDiskSpace(long minDiskSize)
		{
			DirectoryInfo directoryInfo = new DirectoryInfo(TempPath);
			DriveInfo driveInfo = new DriveInfo(directoryInfo.Root.Name);
			return driveInfo.AvailableFreeSpace >= minDiskSize;
		}

		public string FilePath
		{
			get
			{
				return _Path;
			}
		}

		public static TemporaryStorageService CreateStream(string path, bool deleteFile)
		{
			return new TemporaryStorageService(path, deleteFile);
		}

		public static TemporaryStorageService CreateStream()
		{
			return new TemporaryStorageService();
		}

		public static TemporaryStorageService CreateStream(long size)
		{
			return new TemporaryStorageService();
		}


		public Stream Stream
		{
			get
			{
				return InitStream();
			}
		}

		protected virtual Stream InitStream()
		{
			// Opens the file only once; after Dispose or DetachFile clears _Stream, reading Stream
			// opens the same path again. FileShare.ReadWrite lets other handles open the file
			// meanwhile.
			return _Stream??(_Stream = new BufferedStream(File.Open(_Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite), 256 * 1024));
		}

		#region Stream Members 

		protected override void Dispose(bool disposing)
		{
			// The finalizer still closes and removes a file that is to be deleted; a kept file is
			// left alone there, since its pending writes cannot be reported.
			if (!disposing && !_NeedToDeleteFile)
				return;
			bool del = false;
			try
			{
				// Deletion happens only while a stream is still open; after DetachFile _Stream is
				// null, so the detached file is kept.
				del = _Stream != null && _NeedToDeleteFile;
				if (_Stream != null)
					_Stream.Dispose();
			}
			catch
			{
				// A failed close is swallowed when the file is about to be deleted anyway, and
				// rethrown otherwise.
				if (!del)
					throw;
			}
			finally
			{
				// Clearing _Stream makes later reads, writes and seeks throw
				// ObjectDisposedException.
				_Stream = null;
			}
			if (del)
				try
				{
					File.Delete(_Path);
				}
				catch
				{
				}
		}

		public string DetachFile()
		{
			//close file stream
			try
			{
				if (_Stream != null)
					_Stream.Dispose();
				_Stream = null;
			}
			catch
			{
				throw;
			}
			return _Path;
		}

		~TemporaryStorageService()
		{
			Dispose(false);
		}

		public override bool CanRead
		{
			get
			{
				if (_Stream == null)
					return false;
				return _Stream.CanRead;
			}
		}

		public override bool CanSeek
		{
			get
			{
				if (_Stream == null)
					return false;
				return _Stream.CanSeek;
			}
		}

		public override bool CanWrite
		{
			get
			{
				if (_Stream == null)
					return false;
				return _Stream.CanWrite;
			}
		}

		public override void Flush()
		{
			if (_Stream != null)
				_Stream.Flush();
		}

		public override long Length
		{
			get
			{
				// A closed instance reports length and position 0 rather than throwing.
				if (_Stream == null)
					return 0;
				return _Stream.Length;
			}
		}

		public override long Position
		{
			get
			{
				if (_Stream == null)
					return 0;
				return _Stream.Position;
			}
			set
			{
				if (_Stream == null)
					throw new ObjectDisposedException(this.GetType().FullName);

				_Stream.Position = value;
			}
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (_Stream == null)
				throw new ObjectDisposedException(this.GetType().FullName);

			return _Stream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			if (_Stream == null)
				throw new ObjectDisposedException(this.GetType().FullName);

			return _Stream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			if (_Stream == null)
				throw new ObjectDisposedException(this.GetType().FullName);

			_Stream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (_Stream == null)
				throw new ObjectDisposedException(this.GetType().FullName);


			_Stream.Write(buffer, offset, count);
		}

		#endregion
	}
}
