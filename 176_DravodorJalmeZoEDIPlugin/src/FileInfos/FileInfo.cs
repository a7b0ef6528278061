using Dravodor.JalmeZo.ExternalModules.EDI;

namespace Dravodor.JalmeZo.EDI.Plugin.FileInfos
{
	/// <summary>
	/// Fájl információ
	/// </summary>
	public class FileInfo
	{
		/// <summary>
		/// Fájlnév
		/// </summary>
		public string FileName { get; set; }
		/// <summary>
		/// Fájlazonosítója
		/// </summary>
		public DS.OID FileID { get; set; }

		/// <summary>
		/// Fájlnév értékének adjunk string formát
		/// </summary>
		public override string ToString()
		{
			return FileName;
		}

		/// <summary>
		/// FileInfo-k előállítása forrásból
		/// </summary>
		/// <param name="files">Forrásfájlok</param>
		/// <returns>Létrehozott kiajánlott fájl</returns>
		public static FileInfo[] From(ViewFile[] files)
		{
			// Null or empty input gives null, not an empty array, and callers must check for null.
			if (files == null || files.Length == 0)
			{
				return null;
			}
			// The output keeps the input order one for one, with FileID and FileName copied from
			// each source file.
			var filesx = new FileInfo[files.Length];
			for (var i = 0; i < files.Length; ++i)
			{
				var vf = files[i];
				var fi = new FileInfo
				{
					FileID = vf.FileID,
					FileName = vf.FileName
				};
				filesx[i] = fi;
			}
			return filesx;
		}

		/// <summary>
		/// FileInfo-k előállítása forrásból
		/// </summary>
		/// <param name="files">Forrásfájlok</param>
		/// <returns>Létrehozott kiajánlott fájl</returns>
		public static FileInfo[] From(GenericFile[] files)
		{
			// Same rule as the ViewFile overload: null or empty input gives null.
			if (files == null || files.Length == 0)
			{
				return null;
			}
			var filesx = new FileInfo[files.Length];
			for (var i = 0; i < files.Length; ++i)
			{
				var vf = files[i];
				var fi = new FileInfo
				{
					FileID = vf.FileID,
					FileName = vf.FileName
				};
				filesx[i] = fi;
			}
			return filesx;
		}
	}
}
