/*
 * Holds file bytes in one process-wide dictionary keyed by virtual path, ignoring case, with
 * leading "~" characters stripped. Because of that, "~/Content/x.png" and "/content/X.png" share
 * one entry. Every dictionary read or write happens under a lock on the dictionary itself, while
 * the entry found is inspected after the lock is released. Freshness is checked with the date
 * overload of FileInCache, bytes are stored with AddToCache, and they are served through OpenFile.
 */
namespace JalmeZo.Web.Helpers
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;

	using JalmeZo.Web.Models;

	public class BinnaryFilesCache
	{
		private static Dictionary<string, BinnaryFilesInfo> _Cache = new Dictionary<string, BinnaryFilesInfo>(StringComparer.InvariantCultureIgnoreCase);

		public static bool FileInCache(string virtualPath)
		{
			virtualPath = virtualPath.TrimStart('~');
			lock (_Cache)
			{
				return _Cache.ContainsKey(virtualPath);
			}
		}

		public static System.IO.Stream OpenFile(string virtualPath)
		{
			virtualPath = virtualPath.TrimStart('~');
			BinnaryFilesInfo binnaryFilesInfo;
			lock (_Cache)
			{
				_Cache.TryGetValue(virtualPath, out binnaryFilesInfo);
			}

			if (binnaryFilesInfo == null || binnaryFilesInfo.Data == null)
			{
				return null;
			}

			// Each call wraps the stored array in a new stream starting at position 0, so separate
			// readers never share a read position.
			return new MemoryStream(binnaryFilesInfo.Data);
		}

		public static void AddToCache(string virtualPath, byte[] data)
		{
			AddToCache(virtualPath, data, DateTime.UtcNow);
		}

		public static void AddToCache(string virtualPath, byte[] data, DateTime modificationTime)
		{
			virtualPath = virtualPath.TrimStart('~');
			// ToArray copies the caller's bytes, so later changes to that array do not reach the
			// cached entry. A null array fails here.
			BinnaryFilesInfo binnaryFilesInfo = new BinnaryFilesInfo()
			{
				Name = virtualPath,
				Data = data.ToArray(),
				ModificationDate = modificationTime
			};
			lock (_Cache)
			{
				_Cache[virtualPath] = binnaryFilesInfo;
			}
		}

		public static bool FileInCache(string virtualPath, DateTime date)
		{
			virtualPath = virtualPath.TrimStart('~');
			BinnaryFilesInfo binnaryFilesInfo;
			lock (_Cache)
			{
				if (!_Cache.TryGetValue(virtualPath, out binnaryFilesInfo))
				{
					return false;
				}
			}

			if (binnaryFilesInfo == null)
			{
				return false;
			}

			// DateTime equality compares ticks only. Any other date, whether newer or older,
			// counts as a miss.
			return binnaryFilesInfo.ModificationDate == date;
		}

		public static DateTime GetLastModified(string virtualPath)
		{
			virtualPath = virtualPath.TrimStart('~');
			BinnaryFilesInfo binnaryFilesInfo;
			lock (_Cache)
			{
				if (!_Cache.TryGetValue(virtualPath, out binnaryFilesInfo))
				{
					// DateTime.MinValue stands for an unknown path.
					return DateTime.MinValue;
				}
			}

			if (binnaryFilesInfo == null)
			{
				return DateTime.MinValue;
			}

			return binnaryFilesInfo.ModificationDate;
		}
	}
}
