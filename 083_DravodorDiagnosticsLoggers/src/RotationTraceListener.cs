/*
 * Trace listener that passes all output to an inner listener writing one log file, and rotates
 * that file by age or size. _Initialize reads the inner listener's type, the file path and
 * optional limits from one initializeData string, then builds the inner listener through its
 * string constructor. Each Flush also calls _Analyze, which runs the rotation test no more often
 * than an adaptive interval allows. _Rotate releases the file, renames it to an archive name,
 * prunes archives and reopens the original path. Errors on the write and flush paths are
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Dravodor.Diagnostics.Loggers {
	public class RotationTraceListener : TraceListener {
		/// <summary>
		/// Accepts an optional K, M or G suffix in either case, as powers of 1024: "10M" gives 10 *
		/// 1048576 = 10485760, and "500" gives 500. The suffix is looked for only when the string
		/// is longer than one character.
		/// </summary>
		private static long _ParseSize(string s) {
			s = s.ToUpper();
			var magnitude = 1L;
			if (s.Length > 1) {
				switch (s[s.Length - 1]) {
					case 'K': magnitude = 1024; break;
					case 'M': magnitude = 1024 * 1024; break;
					case 'G': magnitude = 1024 * 1024 * 1024; break;
				}
			}
			if (magnitude != 1) {
				s = s.Remove(s.Length - 1);
			}
			return long.Parse(s) * magnitude;
		}

		/// <summary>
		/// The only keys accepted in the rotation part of initializeData; any other key makes
		/// _Initialize throw.
		/// </summary>
		private static class ParameterNames {
			public const string Time = "Time";
			public const string Size = "Size";
			public const string ArchiveFileNamePattern = "ArchiveFileNamePattern";
			public const string ArchiveTime = "ArchiveTime";
			public const string ArchiveSize = "ArchiveSize";
			public const string ArchiveEntriesCount = "ArchiveEntriesCount";
		}

		private System.Diagnostics.TraceListener _DownlevelTraceListener;
		/// <summary>
		/// Kept so that each rotation can build a fresh inner listener on the same path.
		/// </summary>
		private System.Reflection.ConstructorInfo _DownlevelTraceListenerTypeConstructorInfo;
		private string _FilePath;
		private string _FileDirectory;
		private string _FileName;
		/// <summary>
		/// Compared in UTC; DateTime.MinValue makes the next Flush run the test at once.
		/// </summary>
		private DateTime _LastAnalysisTime;
		/// <summary>
		/// Local time used as the start of the Time interval; null means the next test starts the
		/// interval at the current time.
		/// </summary>
		private DateTime? _LogCreationTime;

		#region Параметры

		/// <summary>
		///		Интервал перемены файла
		/// </summary>
		private System.TimeSpan _Time = System.TimeSpan.FromDays(1);

		/// <summary>
		///		Размер файла - триггер смены
		/// </summary>
		private long _Size = 10 * 1024 * 1024; // 10 M

		/// <summary>
		///		Шаблон имени файла архивацции
		///		
		///		{0}: имя файла
		///		{1}: дата создания файла
		///		{2}: имя файла без расширения
		///		{3}: расширение файла без точки
		/// </summary>
		private string _ArchiveFileNamePattern = "{2}.{1:yyyy.MM.dd HH.mm.ss}.{3}";

		/// <summary>
		///		Интервал жизни файлов архивации
		/// </summary>
		private System.TimeSpan _ArchiveTime = System.TimeSpan.FromDays(60);

		/// <summary>
		///		Размер папки архивации
		/// </summary>
		private long _ArchiveSize = 100 * 1024 * 1024; // 100 M

		/// <summary>
		///		Максимальное количество файлов архивации
		/// </summary>
		private long _ArchiveEntriesCount = 60;

		/// <summary>
		///		Интервал между анализами файла
		/// </summary>
		private System.TimeSpan _AnalysisTimeThreshold = System.TimeSpan.FromSeconds(10);
		private readonly System.TimeSpan _AnalysisTimeThresholdMin = System.TimeSpan.FromSeconds(1);
		private readonly System.TimeSpan _AnalysisTimeThresholdMax = System.TimeSpan.FromSeconds(60);

		#endregion

		#region Конструкторы

		public RotationTraceListener(string initializeData)
			: base() {
			_Initialize(initializeData);
		}

		public RotationTraceListener (string initializeData, string name)
			: base(name) {
			_Initialize(initializeData);
		}

		/// <summary>
		/// initializeData is "rotations;type;path", or "type;path" with default limits. An example
		/// is "Size=5M,Time=12:00:00;System.Diagnostics.TextWriterTraceListener;logs\app.log".
		/// Parts beyond the third are ignored.
		/// </summary>
		private void _Initialize(string initializeData) {
			var args = initializeData.Split(';');
			if (args.Length < 2) {
				throw new ArgumentException("initializeData");
			}
			if (args.Length == 2) {
				args = new string[] { null, args[0], args[1] };
			}
			var rotations = args[0];
			var downlevelTraceListenerTypeName = args[1];
			_FilePath = args[2];

			// если путь файла относительный, то определяем абсолютный путь относительно файла конфигурации (app.config или web.config)...
			var configFilePath = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
			// Path.Combine returns a rooted second argument unchanged, so absolute paths stay as
			// they are and relative ones resolve against the config file's folder.
			if (!string.IsNullOrEmpty(configFilePath)) {
				var configDirectoryPath = Path.GetDirectoryName(configFilePath);
				if (configDirectoryPath != null) {
					_FilePath = Path.Combine(configDirectoryPath, _FilePath);
				}
			}
			_FileDirectory = Path.GetDirectoryName(_FilePath);
			_FileName = Path.GetFileName(_FilePath);

			if (!string.IsNullOrEmpty(rotations)) {
				var rotationsParts = rotations.Split(',');
				var rotationsDictionary = new Dictionary<string, string>(rotationsParts.Length);
				// Each part must be exactly Key=Value. Keys are case-sensitive, and a repeated key
				// makes Dictionary.Add throw.
				foreach (var rotationsPart in rotationsParts) {
					var pair = rotationsPart.Split('=');
					if (pair.Length != 2) {
						throw new ArgumentException(string.Format("Ошибка в строке параметров ротации возле {0}.", rotationsPart));
					}
					rotationsDictionary.Add(pair[0], pair[1]);
				}
				string value;
				// Each recognized key is removed once applied, so anything left afterwards is
				// unknown. A value of zero for any limit turns that limit off later.
				if (rotationsDictionary.TryGetValue(ParameterNames.Time, out value)) {
					_Time = System.TimeSpan.Parse(value);
					rotationsDictionary.Remove(ParameterNames.Time);
				}
				if (rotationsDictionary.TryGetValue(ParameterNames.Size, out value)) {
					_Size = _ParseSize(value);
					rotationsDictionary.Remove(ParameterNames.Size);
				}
				if (rotationsDictionary.TryGetValue(ParameterNames.ArchiveTime, out value)) {
					_ArchiveTime = System.TimeSpan.Parse(value);
					rotationsDictionary.Remove(ParameterNames.ArchiveTime);
				}
				if (rotationsDictionary.TryGetValue(ParameterNames.ArchiveSize, out value)) {
					_ArchiveSize = _ParseSize(value);
					rotationsDictionary.Remove(ParameterNames.ArchiveSize);
				}
				if (rotationsDictionary.TryGetValue(ParameterNames.ArchiveFileNamePattern, out value)) {
					_ArchiveFileNamePattern = value;
					rotationsDictionary.Remove(ParameterNames.ArchiveFileNamePattern);
				}
				if (rotationsDictionary.TryGetValue(ParameterNames.ArchiveEntriesCount, out value)) {
					_ArchiveEntriesCount = int.Parse(value);
					rotationsDictionary.Remove(ParameterNames.ArchiveEntriesCount);
				}
				if (rotationsDictionary.Count > 0) {
					var en = rotationsDictionary.Keys.GetEnumerator();
					en.MoveNext();
					throw new ArgumentException(string.Format("Неизвестный параметр ротации '{0}'.", en.Current));
				}
			}

			System.Type downlevelTraceListenerType;
			// The type name is looked up first in the assembly that defines TraceListener and then
			// in this one; if both fail, TypeLoadException is thrown.
			try {
				downlevelTraceListenerType = typeof (TraceListener).Assembly.GetType(downlevelTraceListenerTypeName, true);
			} catch (TypeLoadException) {
				downlevelTraceListenerType = Assembly.GetExecutingAssembly().GetType(downlevelTraceListenerTypeName, true);
			}
			_DownlevelTraceListenerTypeConstructorInfo = downlevelTraceListenerType.GetConstructor(new System.Type[] {typeof (string)});
			if (_DownlevelTraceListenerTypeConstructorInfo == null) {
				throw new ApplicationException("Невозможно найти подходящий конструктор.");
			}

			_ResetAnalysisTime();
			// An existing file keeps its creation time as the start of the Time interval, so a
			// restart does not reset the interval.
			if (File.Exists(_FilePath)) {
				_LogCreationTime = File.GetCreationTime(_FilePath);
			}

			_CreateDownlevelTraceListener();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				_DisposeDownLevelTraceListener();
			}
			base.Dispose(disposing);
		}

		private void _DisposeDownLevelTraceListener() {
			if (_DownlevelTraceListener != null) {
				_DownlevelTraceListener.Dispose();
			}
		}

		private void _CreateDownlevelTraceListener() {
			_DownlevelTraceListener = (System.Diagnostics.TraceListener)_DownlevelTraceListenerTypeConstructorInfo.Invoke(new object[] { _FilePath });
		}

		#endregion

		#region TraceListener

		public override void Close() {
			try {
				_DownlevelTraceListener.Close();
				base.Close();
			} catch (Exception) {
			}
		}

		public override void Write(string message) {
			try {
				_DownlevelTraceListener.Write(message);
			} catch (Exception) {
			}
		}

		public override void WriteLine(string message) {
			try {
				_DownlevelTraceListener.WriteLine(message);
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Flush is the only trigger for rotation. The inner listener is flushed first, so the size
		/// test counts buffered output.
		/// </summary>
		public override void Flush() {
			try {
				_DownlevelTraceListener.Flush();
				_Analyze();
				base.Flush();
			} catch (Exception) {
			}
		}

		#endregion

		#region Протокол 

		/// <summary>
		/// Synchronized locks the instance, so concurrent Flush calls cannot run the test twice at
		/// once. The timestamp is set after the test finishes.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void _Analyze() {
			if (DateTime.UtcNow - _LastAnalysisTime < _AnalysisTimeThreshold) {
				return;
			}
			_RotateIfNeccesary();
			_LastAnalysisTime = DateTime.UtcNow;
		}

		private void _ResetAnalysisTime() {
			_LastAnalysisTime = DateTime.MinValue;
		}

		/// <summary>
		/// FileShare.ReadWrite lets the length be read while the inner listener still holds the
		/// file open.
		/// </summary>
		private static long _GetFileSize(string path) {
			using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				return fs.Length;
			}
		}

		/// <summary>
		/// Returns true when the file is older than _Time or larger than _Size. Any failure, such
		/// as a missing file, returns false, and writing carries on without a rotation.
		/// </summary>
		private bool _IsRotationNeccesary() {
			try {
				var fileDirectoryPath = Path.GetDirectoryName(_FilePath);
				if (!Directory.Exists(fileDirectoryPath)) {
					Directory.CreateDirectory(fileDirectoryPath);
				}

				if (_Time != System.TimeSpan.Zero) {
					var now = DateTime.Now;
					if (_LogCreationTime == null) {
						_LogCreationTime = now;
					}
					if (now - _LogCreationTime.Value > _Time) {
						return true;
					}
				}

				if (_Size != 0) {
					var fileSize = _GetFileSize(_FilePath);

					var thresholdTotalSeconds = _AnalysisTimeThreshold.TotalSeconds;
					try {
						// Adapts the interval to how full the file is: new = 0.9 * old * _Size /
						// fileSize - 0.1 * old. With old = 10 s and _Size = 10 MB, a 5 MB file
						// gives 18 s and a 20 MB file gives 3.5 s. An empty file gives infinity,
						// which FromSeconds rejects with OverflowException, so the maximum is
						// used.
						_AnalysisTimeThreshold = System.TimeSpan.FromSeconds(thresholdTotalSeconds * (0.9 - 1) + thresholdTotalSeconds / ((double)fileSize / _Size) * 0.9);
					} catch (OverflowException) {
						_AnalysisTimeThreshold = _AnalysisTimeThresholdMax;
					}
					if (_AnalysisTimeThreshold > _AnalysisTimeThresholdMax) {
						_AnalysisTimeThreshold = _AnalysisTimeThresholdMax;
					} else if (_AnalysisTimeThreshold < _AnalysisTimeThresholdMin) {
						_AnalysisTimeThreshold = _AnalysisTimeThresholdMin;
					}

					if (fileSize > _Size) {
						return true;
					}
				}

				return false;
			} catch (ThreadInterruptedException) {
				return false;
			} catch (ThreadAbortException) {
				throw;
			} catch (Exception) {
				// протоколирование исключительных условий не нужна
				return false;
			}
		}

		private void _RotateIfNeccesary() {
			if (_IsRotationNeccesary()) {
				_Rotate();
			}
		}

		/// <summary>
		/// Locking the type makes rotations of all instances in the process run one at a time.
		/// </summary>
		private void _Rotate() {
			// ReSharper disable once LockThisWarning
			lock (typeof(RotationTraceListener)) {
				// Disposing first releases the inner listener's handle, so the file can be moved.
				_DisposeDownLevelTraceListener();

				// переименовываем
				var rotatedFileName = _GetRotatedFileName();
				// A name clash, such as two rotations in the same second under the default
				// pattern, gets a GUID suffix instead of overwriting the older archive.
				if (File.Exists(rotatedFileName)) {
					rotatedFileName = rotatedFileName + "." + Guid.NewGuid().ToString();
				}
				// Keeps only the first failure from the move steps or from pruning. Rotation goes
				// on regardless, and the failure is written into the reopened log.
				Exception exception = null;
				try {
					// описание процедуры ротации взято отсюда: http://logging.apache.org/log4net/release/faq.html#fixforlocking2guid
					// &1. Перемещаем
					File.Move(_FilePath, rotatedFileName);
					// &2. Создаём новый
					using (File.Create(_FilePath)) {
						// noop
					}
					try {
						File.SetCreationTime(_FilePath, DateTime.Now);
					} catch (UnauthorizedAccessException) {
						// выскакивает при FileAccessRights = System.Security.AccessControl.FileSystemRights.Write
						// в принципе, мы этого не заметим
					}
					// &3. Удаляем
					File.Delete(_FilePath);
				} catch (Exception ex) {
					exception = ex;
				}

				// Pruning runs even when the move failed, and it runs before the inner listener
				// reopens the path.
				try {
					_MaintainArchive();
				} catch (Exception ex) {
					if (exception == null) {
						exception = ex;
					}
				}

				// With no creation time and a reset timestamp, the next test starts a new Time
				// interval.
				_LogCreationTime = null;
				_ResetAnalysisTime();
				_CreateDownlevelTraceListener();

				if (exception != null) {
					_DownlevelTraceListener.WriteLine("Error: Unable to rotate log file: " + exception.ToString());
				}
			}
		}

		/// <summary>
		/// Sorting compares last write times, so index 0 is always the oldest file.
		/// </summary>
		private class VictimFile : IComparable<VictimFile> {
			public readonly string Path;
			public readonly DateTime LastWriteTime;
			public readonly long Size;
			public VictimFile(string path, DateTime lastWriteTime, long size) {
				Path = path;
				LastWriteTime = lastWriteTime;
				Size = size;
			}
			public int CompareTo(VictimFile other) {
				return LastWriteTime.CompareTo(other.LastWriteTime);
			}
			/// <summary>
			/// Keeps the running total and the list in step; callers pass the oldest entry.
			/// </summary>
			public void Delete(IList<VictimFile> container, ref long totalSize) {
				File.Delete(Path);
				totalSize = totalSize - Size;
				container.Remove(this);
			}
		}

		/// <summary>
		/// Prunes archives in three passes, each deleting oldest first: first by age, then by
		/// number of files, then by total size.
		/// </summary>
		private void _MaintainArchive() {
			// Used as a set, so a path that matches both masks is counted once. The first mask
			// matches names that start with the log file name; the second matches names made from
			// the archive pattern.
			var allVictimFilesOppSet = new Dictionary<string, object>();
			foreach (var filePath in Directory.GetFiles(_FileDirectory, _FileName + "*", SearchOption.TopDirectoryOnly)) {
				allVictimFilesOppSet[filePath] = null;
			}
			foreach (var filePath in Directory.GetFiles(_FileDirectory, _GetRotatedFileNameMask(), SearchOption.TopDirectoryOnly)) {
				allVictimFilesOppSet[filePath] = null;
			}

			var allVictimFilePaths = new List<string>(allVictimFilesOppSet.Keys).ToArray();

			var denyLifetime = _ArchiveTime != System.TimeSpan.Zero;
			var denyFolderSize = _ArchiveSize != 0;
			var denyFileSetCount = _ArchiveEntriesCount != 0;

			if (!denyFolderSize && !denyLifetime && !denyFileSetCount) {
				return;
			}

			var victimFiles = new List<VictimFile>(allVictimFilePaths.Length);

			var totalSize = 0L;
			for (var i = 0; i < allVictimFilePaths.Length; ++i) {
				var victimPath = allVictimFilePaths[i];
				var victimFileLastWriteTime = File.GetLastWriteTime(victimPath);
				// Expired files are deleted at once and do not count toward the file or size
				// limits. A failed delete is skipped.
				if (denyLifetime && DateTime.Now - victimFileLastWriteTime > _ArchiveTime) {
					try {
						File.Delete(victimPath);
					} catch (Exception) {
						// раз не удалилось, ну и ладно - удалим при следующем запуске сопровождения архива
					}
				} else if (denyFolderSize || denyFileSetCount) {
					var fileSize = _GetFileSize(victimPath);
					totalSize += fileSize;
					victimFiles.Add(new VictimFile(victimPath, victimFileLastWriteTime, fileSize));
				}
			}

			if (victimFiles.Count == 0) {
				return;
			}
			// With 60 entries allowed and 63 left, the 3 oldest are deleted first; after that,
			// more files go only while the total exceeds _ArchiveSize.
			victimFiles.Sort();

			if (denyFileSetCount) {
				while (victimFiles.Count > _ArchiveEntriesCount) {
					victimFiles[0].Delete(victimFiles, ref totalSize);
				}
			}

			if (denyFolderSize) {
				while (totalSize > _ArchiveSize) {
					victimFiles[0].Delete(victimFiles, ref totalSize);
				}
			}
		}

		/// <summary>
		/// With the default pattern and "app.log", the result is "app.&lt;local time as yyyy.MM.dd
		/// HH.mm.ss&gt;.log" in the log folder.
		/// </summary>
		private string _GetRotatedFileName() {
			return Path.Combine(_FileDirectory, string.Format(_ArchiveFileNamePattern,
				_FileName, // файл
				DateTime.Now, // дата
				Path.GetFileNameWithoutExtension(_FileName), // имя без расширения
				Path.GetExtension(_FileName).TrimStart('.') // расширение без точки
				));
		}

		/// <summary>
		/// A string argument ignores the date format specifier, so "*" is inserted as is, giving
		/// for example "app.*.log" for Directory.GetFiles.
		/// </summary>
		private string _GetRotatedFileNameMask() {
			return string.Format(_ArchiveFileNamePattern,
				_FileName, // файл
				"*", // дата
				Path.GetFileNameWithoutExtension(_FileName), // имя без расширения
				Path.GetExtension(_FileName).TrimStart('.') // расширение без точки
				);
		}

		#endregion
	}
}
