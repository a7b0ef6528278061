namespace Dravodor.Logger
{
	using System;
	using System.Reflection;
	using System.Diagnostics;
	using System.IO;
	using System.Collections;
	using System.Resources;
	using System.Windows.Forms;

	public class CategorialTraceListener : TraceListener 
	{
		/// <summary>
		/// Static fields: every instance shares one folder and file name, and the last constructor
		/// to run sets them for all.
		/// </summary>
		protected static string strLogStoreFolder;
		protected static string strLogFileName;
		public string LogStoreFolder{get{return strLogStoreFolder;}}
		public string LogFileName{get{return strLogFileName;}}
		public string LogFileNamePath{get{return strLogStoreFolder+strLogFileName;}}
		protected string _strCategoryName;
		protected System.Text.Encoding LogFileEncoding = System.Text.Encoding.Default;
		protected Hashtable m_CategoryCollection;
		protected ResourceManager m_ResManager;
		/// <summary>
		/// Static as well, so a later constructor that sets it to false also turns off writing on
		/// instances already registered.
		/// </summary>
		private static bool _AllowWriteLog;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strPathOrEnvVar">logging dir or environment variable containg full path to logging folder</param>
		/// <param name="strCategoryName">log category name</param>
		public CategorialTraceListener(string strPathOrEnvVar, string strCategoryName) 
		{
			Init();
			_AllowWriteLog = true;

			//get environment variable value if exists
			strLogStoreFolder = System.Environment.GetEnvironmentVariable(strPathOrEnvVar);

			if(strLogStoreFolder == null)
			{
				//Check for folder path existence - disallow write log due to parameter is absolute or relative pathname (relative from working directory)  
				if(strPathOrEnvVar.IndexOf("\\") == -1 
					&& strPathOrEnvVar.IndexOf("/") == -1)
				{
					_AllowWriteLog = false;
					return;
				}
				strLogStoreFolder = this.GetAbsolutePath(strPathOrEnvVar);
			} // if(strLogStoreFolder == null)

			_AllowWriteLog = true;
			strLogStoreFolder = this.CheckEndOfPath(strLogStoreFolder);
			_strCategoryName = strCategoryName;
			// The file is named after this category alone; every category this listener writes to
			// shares this single file.
			strLogFileName = DateTime.Today.ToString("yyMMdd")+"_"+strCategoryName+".log";
		} // Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="Dictionary">Parameter name/value pairs</param>
		public CategorialTraceListener(System.Collections.IDictionary Dictionary)
		{
			Init();
			string LogDirKeyString = m_ResManager.GetString("DictionaryNodeName");
			if(Dictionary.Contains(LogDirKeyString))
			{
				strLogStoreFolder = Dictionary[LogDirKeyString].ToString();
				strLogStoreFolder = this.GetAbsolutePath(strLogStoreFolder);  //determine absolute path
			}
			else
			{
				strLogStoreFolder = this.GetAbsolutePath(m_ResManager.GetString("DefaultLogStoreFolder"));
			}
			strLogStoreFolder = this.CheckEndOfPath(strLogStoreFolder);
			// This constructor sets neither the category nor the file name, so those keep the
			// static values from an earlier instance.
			_AllowWriteLog = true;
		} // Constructor

		/// <summary>
		/// Check and eventualy add backslash to the end of string
		/// </summary>
		/// <param name="strPath">path</param>
		/// <returns>output path</returns>
		protected string CheckEndOfPath(string strPath)
		{
			string strOut = strPath;

			if(strOut != null && strOut.Trim() != "" && strOut[strOut.Length-1] != '\\') 
			{
				strOut += @"\";
			}

			return strOut;
		} // CheckEndOfPath

		/// <summary>
		/// Check and eventualy remove backslash from the beginning of string
		/// </summary>
		/// <param name="strPath">relative or absolute path</param>
		protected void CheckBeginOfPath(ref string strPath)
		{
			if(strPath != null && strPath.Trim() != "" && strPath[0] == '\\')
			{
				// Removes at most one leading backslash, so a relative path does not become rooted
				// when combined.
				strPath = strPath.Remove(0, 1);
			}
		} // CheckBeginOfPath

		/// <summary>
		/// Check and eventualy remove bakslash from the deginning of string
		/// </summary>
		/// <param name="strPath">relative or absolute path</param>
		/// <returns>output path</returns>
		protected string CheckBeginOfPath(string strPath)
		{
			string strOut = strPath;

			if(strOut != null && strOut.Trim() != "" && strOut[0] == '\\') 
			{
				strOut = strOut.Remove(0, 1);
			}

			return strOut;
		} // CheckBeginOfPath

		/// <summary>
		/// Init object variables
		/// </summary>
		protected void Init()
		{
			this.m_CategoryCollection = new Hashtable();
			m_ResManager = new ResourceManager("Dravodor.Logger.Resource", 
				System.Reflection.Assembly.GetExecutingAssembly());
		} // Init

		/// <summary>
		/// This method is used for log folder path correction.
		/// </summary>
		/// <param name="strPath">absolute or relative (from current folder) path</param>
		/// <returns>absolute path</returns>
		protected string GetAbsolutePath(string strPath)
		{
			string strOut = strPath;

			if(Path.IsPathRooted(strPath) == false) 
			{
				// Relative paths are resolved against the current directory at construction time,
				// not against the executable's folder.
				strOut = Path.Combine(this.CheckEndOfPath(Environment.CurrentDirectory), 
					this.CheckBeginOfPath(strPath));
			}

			return strOut;
		} // GetAbsolutePath

		/// <summary>
		/// Writes message to file
		/// </summary>
		/// <param name="strSource">Message text</param>
		public override void Write(string strSource)
		{
			// Write and WriteLine both end up in writer.WriteLine, so each Write call also adds a
			// line break.
			this.Write(strSource, _strCategoryName);
		}
		/// <summary>
		/// Writes message to file
		/// </summary>
		/// <param name="strSource">Message text</param>
		public override void WriteLine(string strSource) 
		{
         this.WriteLine(strSource, this._strCategoryName);
		}//WriteLine

		/// <summary>
		/// Writes message to file
		/// </summary>
		/// <param name="strSource">Message text</param>
		/// <param name="strCategoryName">Category for message</param>
		public override void Write(string strSource, string strCategoryName) 
		{
			if(_AllowWriteLog == false)
			{
				return;
			}

			try
			{
				AddCategoryToCollection(strCategoryName);
				StreamWriter writer = (StreamWriter)m_CategoryCollection[strCategoryName];
				if(writer != null)
				{
					writer.BaseStream.Seek(0, SeekOrigin.End);
					writer.WriteLine(strSource);
				}//if(writer != null)
			}
			catch (Exception)
			{
			}
		}//Write

		/// <summary>
		/// Writes message to file
		/// </summary>
		/// <param name="strSource">Message text</param>
		/// <param name="strCategoryName">Category for message</param>
		public override void WriteLine(string strSource, string strCategoryName) 
		{
			if(_AllowWriteLog == false)
			{
				return;
			}

			try
			{
				AddCategoryToCollection(strCategoryName);
				StreamWriter writer = (StreamWriter)m_CategoryCollection[strCategoryName];
				if(writer != null)
				{
					writer.BaseStream.Seek(0, SeekOrigin.End);
					writer.WriteLine(strSource);
				}//if(writer != null)
			}
			catch (Exception)
			{
			}
		}//WriteLine

		/// <summary>
		/// Adds category to the collection
		/// </summary>
		/// <param name="strCategoryName">category name</param>
		protected void AddCategoryToCollection(string strCategoryName) 
		{
			if(!m_CategoryCollection.Contains(strCategoryName)) 
			{
				// The writer is made before it is stored; if opening the file throws, nothing is
				// cached and the next write tries again.
				m_CategoryCollection.Add(strCategoryName, GetStreamWriter(strCategoryName));
			}//if(!m_CategoryCollection.Contains(strCategoryName)) 
		}//AddCategoryToCollection

		/// <summary>
		/// Returns stream writer for specific category
		/// </summary>
		/// <param name="strCategoryName">Name of category</param>
		/// <returns>stream writer of the log file</returns>
		protected StreamWriter GetStreamWriter(string strCategoryName) 
		{
			// Every category opens its own stream on the same path; FileShare.ReadWrite lets them
			// coexist, and each write goes to the end of the file as it is then.
			string fileName = strLogStoreFolder+strLogFileName;
			FileStream traceStream = File.Open(
				fileName,
				FileMode.Append,
				FileAccess.Write,
				FileShare.ReadWrite);
			StreamWriter writer = new StreamWriter(
				traceStream,
				this.LogFileEncoding);
			// AutoFlush on every line keeps the file current if the process ends without Dispose.
			writer.AutoFlush = true;
			return writer;
		}//GetStreamWriter

		/// <summary>
		/// Checks, if CategorialTraceListener already exist
		/// </summary>
		/// <returns>true for existing listener</returns>
		protected static bool Exist()
		{
			bool exist = false;

			//jsem to navrhoval na kontrolu tím, že se zkontroluje zda je daný typ listeneru již
			//v kolekci Trace.Listeners. Tady je pokus o tu kontrolu.
			foreach(TraceListener listener in Trace.Listeners)
			{
				if(listener is CategorialTraceListener)
				{
					exist = true;
					break;
				}
			} // foreach(TraceListener listener in Trace.Listeners)
			return exist;
		} // Exist

		/// <summary>
		/// Registers TraceListener class
		/// </summary>
		/// <param name="Listener">instance of CategorialTraceListener</param>
		public static void AddTraceListener(CategorialTraceListener Listener) 
		{
			if(_AllowWriteLog == false)
			{
				return;
			}

			// Only the first CategorialTraceListener is ever registered; later instances are
			// ignored, apart from the static fields they have already changed.
			if(!Exist()) 
			{
				Trace.Listeners.Add(Listener);
				//create folder if neccesary
				if(!System.IO.Directory.Exists(strLogStoreFolder))
				{
					// The folder is created only when the listener is first registered, before any
					// file is opened in it.
					System.IO.Directory.CreateDirectory(strLogStoreFolder);
				}//if(!System.IO.Directory.Exists(strLogStoreFolder))
			}//if(!Exist()) 
		}//AddTraceListener

		/// <summary>
		/// Closes the stream writers of all categories
		/// </summary>
		/// <param name="disposing">true when called from Dispose</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing) 
			{
				if(m_CategoryCollection != null)
				{
					foreach(StreamWriter sw in m_CategoryCollection.Values) 
					{
						sw.Close();
					}//foreach(StreamWriter sw in m_CategoryCollection.Values) 
				}//if(m_CategoryCollection != null)
				// After Dispose the collection is null, so a later write throws inside the try and
				// is dropped.
				m_CategoryCollection = null;
			}//if(disposing) 
         
			base.Dispose(disposing);
		}//Dispose

	} // CategorialTraceListener
} // namespace Dravodor.Logger
