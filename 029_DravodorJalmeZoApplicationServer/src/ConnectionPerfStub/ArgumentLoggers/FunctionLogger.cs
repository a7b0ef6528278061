/*
 * Writes one text file for each slow call of a named function, placing it in a subfolder named
 * after that function under a root folder. Log drops calls faster than the threshold and puts a
 * header line with the work time and timestamp at the top of the lines. It then gets the subfolder
 * from _GetFolderPath and writes a file whose name combines a duration-bucket prefix, the function
 * name and a new GUID. The name-to-folder map is filled with nulls at construction, and each
 * folder is created under a lock the first time it is needed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.SQLLogger;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.ConnectionPerfStub.ArgumentLoggers
{
	//------------------------------------------------------------------------
	public class FunctionLogger
	{
		//------------------------------------------------------------------------
		string _Folder = null;
		/// <summary>
		/// Threshold in milliseconds; zero or a negative value turns off the skip check in Log.
		/// </summary>
		int _DontLogIfFastThanMS = 0;
		/// <summary>
		/// Only these names are accepted by _GetFolderPath, and any other name makes Log throw; a
		/// duplicate entry here would make the constructor's Add throw.
		/// </summary>
		string[] _FUNCTION_NAMES = new string[]
		{
			"AddObjectReferences",
			"BeginTransaction",
			"ChangeObjectOIDs",
			"ClearStorage",
			"CopyObjectProperties",
			"DeleteDeferredObjects",
			"DeleteObjectProperties",
			"DeleteObjects",
			"DeleteObjectUserProperties",
			"GetACLInfos",
			"GetBinaryProperyLength",
			"GetChildObjects1",
			"GetChildObjects2",
			"GetChildObjects3",
			"GetChildObjectsCount1",
			"GetChildObjectsCount2",
			"GetChildObjectsCount3",
			"GetChildObjectsSet",
			"GetChildObjectsWithDeepLevel",
			"GetChildObjectsWithInheritedACL",
			"GetIdByOID",
			"GetOIDById",
			"GetObjectAllPropertyTags",
			"GetObjectContainerPropertyTags",
			"GetObjectContainers",
			"GetObjectProperties1",
			"GetObjectProperties2",
			"GetObjectsExistance",
			"GetObjectSimplePropertyTags",
			"GetObjectsInContainers",
			"GetObjectsInContainersCount",
			"GetObjectSizes",
			"GetParentObjects1",
			"GetParentObjects2",
			"GetParentObjects3",
			"GetParentObjectsCount",
			"GetParentObjectsSet",
			"GetParentObjectsWithDeepLevel",
			"MarkObjectsToDeferredDelete",
			"MoveObjectReferences",
			"RemoveObjectReferences1",
			"RemoveObjectReferences2",
			"RestrictObjects",
			"SetACLInfos",
			"WriteObjectProperties",
		};
		/// <summary>
		/// Holds the created folder path for each known function name, or null until that function
		/// is first logged.
		/// </summary>
		Dictionary<string, string> _FunctionNameToLogFolder = new Dictionary<string, string>();
		/// <summary>
		/// Makes the null check, the directory creation and the map update one step when several
		/// threads log at once.
		/// </summary>
		object _LockRoot = new object();
		string _Ext = "log";
		//------------------------------------------------------------------------
		public FunctionLogger(string logFolder, int dontLogIfFastThanMS)
			: this(logFolder, dontLogIfFastThanMS, null)
		{
		}
		//------------------------------------------------------------------------
		public FunctionLogger(string logFolder, int dontLogIfFastThanMS, string logFileExt)
		{
			_Folder = logFolder;
			_DontLogIfFastThanMS = dontLogIfFastThanMS;

			// Null, empty or whitespace keeps the default "log" extension.
			if (!string.IsNullOrWhiteSpace(logFileExt))
			{
				_Ext = logFileExt;
			}

			foreach (string funcName in _FUNCTION_NAMES)
			{
				_FunctionNameToLogFolder.Add(funcName, null);
			}
		}
		//------------------------------------------------------------------------
		string _GetFolderPath(string funcName)
		{
			lock (_LockRoot)
			{
				string folderPath = null;
				// A name not in _FUNCTION_NAMES is not in the map, so it raises
				// ApplicationException here instead of creating an arbitrary folder.
				if (!_FunctionNameToLogFolder.TryGetValue(funcName, out folderPath))
					throw new ApplicationException("funcName: '" + funcName + "' not added to initial dictionary");

				// On the first call for a function the folder is created and its path cached, so
				// later calls skip CreateDirectory.
				if (folderPath == null)
				{
					folderPath = Path.Combine(_Folder, funcName);
					Directory.CreateDirectory(folderPath);
					_FunctionNameToLogFolder[funcName] = folderPath;
				}

				return folderPath;
			}
		}
		//------------------------------------------------------------------------
		string _GetPrefix(int workTime)
		{
			// Checks go from largest to smallest with strict greater-than, so 2500 gives
			// "Medium_2500", exactly 1000 gives "HalfSecond_1000" and 100 gives "UltraFast_100".
			if (workTime > 3000)
			{
				return string.Format("Big_{0}", workTime);
			}
			else if (workTime > 2000)
			{
				return string.Format("Medium_{0}", workTime);
			}
			else if (workTime > 1000)
			{
				return string.Format("Second_{0}", workTime);
			}
			else if (workTime > 500)
			{
				return string.Format("HalfSecond_{0}", workTime);
			}
			else if (workTime > 250)
			{
				return string.Format("QuarterSecond_{0}", workTime);
			}
			else if (workTime > 100)
			{
				return string.Format("Fast_{0}", workTime);
			}

			return string.Format("UltraFast_{0}", workTime);
		}
		//------------------------------------------------------------------------
		public void Log(string functionName, int workTime, List<string> logLines)
		{
			// With a threshold of 200, a work time of 150 returns without writing anything, while
			// 200 is logged.
			if (_DontLogIfFastThanMS > 0 && workTime < _DontLogIfFastThanMS)
				return;

			DateTime now = DateTime.Now;
			// Inserts the header into the caller's own list, so that list changes.
			logLines.Insert(0, string.Format("Time: {0}, Date: {1:dd.MM.yyyy HH:mm:ss}", workTime, now));

			var folderPath = _GetFolderPath(functionName);
			string prefix = _GetPrefix(workTime);
			// The GUID keeps file names distinct, so two calls with the same prefix and function
			// do not overwrite each other.
			string uniqueF = Guid.NewGuid().ToString().ToUpper();

			// Produces names such as "Fast_120__GetIdByOID_uniq" followed by the GUID, then the
			// extension.
			string fileName = prefix + "__" + functionName + "_uniq" + uniqueF + "." + _Ext;
			File.WriteAllLines(Path.Combine(folderPath, fileName), logLines);
		}
	}
}
