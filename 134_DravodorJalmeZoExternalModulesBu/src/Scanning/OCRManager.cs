/*
 * Feeds bitmaps to an external OCR host in one of two ways. PerformOCR returns a stream over a
 * single new temp .bmp file and hands its path, the session, destination, format and Tesseract
 * flag to a ScanStreamEx. The queued path needs the calls in order: BeginOCR records destination
 * and format and gets an input folder, each AddToQueue stream writes one bitmap there, and EndOCR
 * runs OCRStarter over that folder and deletes both folders. OCRStarter builds the command line,
 * runs the host executable from the current process's directory, turns a reported error into an
 * exception and uploads each result file as an attachment of the destination document.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Scanning
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	using DS;
	using Dravodor.TemplateLibrary;
	using Dravodor.TemplateLibrary.IO;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.IO;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using SortOrderSet = DS.SortOrderSet;
	using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
	using OID = DS.OID;

	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

	public class OCRManager : DisposableMarshalByRefObject, IOCRManager
	{
		/// <summary>
		/// Key of the license user value that is parsed as a bool to choose Tesseract mode.
		/// </summary>
		public const string TESSERACT_LICENSE_KEY = "OCRTesseract";
		public const string DIR_OCR = "OCR";

		ISession _Session;
		bool _TesseractMode;

		OID _DestinationDocumentID;
		OcrFormat _Format;
		string _FolderPath;
		/// <summary>
		/// Shared by reference with every AddInQueueStreamEx from AddToQueue, which add their paths
		/// on dispose; EndOCR clears it.
		/// </summary>
		List<string> _Files = new List<string>();

		public OCRManager(ISession session)
		{
			_Session = session;

			string optionTesseractMode = _Session.LicensingManager.GetLicenseUserValue(TESSERACT_LICENSE_KEY);

			bool tesseractMode;
			// An empty, missing or unparsable value leaves _TesseractMode false; for example
			// "True" sets it, while "yes" or "1" leave it false.
			if (!string.IsNullOrWhiteSpace(optionTesseractMode) &&
					bool.TryParse(optionTesseractMode, out tesseractMode))
			{
				_TesseractMode = tesseractMode;
			}
		}

		public StreamEx PerformOCR(OID destinationDocumentID, OcrFormat format, string fileName)
		{
            string tempPath = TempFolder.CreateTempFolder("Dravodor-On-Line", DIR_OCR);
            
			// A GUID name keeps files from colliding inside the shared OCR temp folder.
			string fileNameTemp = Guid.NewGuid().ToString() + ".bmp";
            string fullPathToTmp = System.IO.Path.Combine(tempPath, fileNameTemp);
            // The file is created empty here; the caller writes the bitmap through the returned
            // stream, which takes over the BufferedStream.
            var fs = new BufferedStream(File.Create(fullPathToTmp));

            return new ScanStreamEx(fs, fullPathToTmp, _Session, destinationDocumentID, format, fileName, _TesseractMode);
		}

		/// <summary>
		/// Must come before AddToQueue and EndOCR, because AddToQueue combines a file name with
		/// _FolderPath, and Path.Combine throws ArgumentNullException while it is still null.
		/// </summary>
		public void BeginOCR(OID destinationDocumentID, OcrFormat format)
		{
			_DestinationDocumentID = destinationDocumentID;
			_Format = format;
			_FolderPath = TempFolder.CreateTempFolder("Dravodor-On-Line", DIR_OCR);
		}

		public StreamEx AddToQueue()
		{
			string fileNameTemp = Guid.NewGuid().ToString() + ".bmp";
			string fullPathToTmp = System.IO.Path.Combine(_FolderPath, fileNameTemp);
			var fs = new BufferedStream(File.Create(fullPathToTmp));

			// The caller must dispose the returned stream for its path to reach _Files; the OCR
			// host later reads the whole input folder.
			return new AddInQueueStreamEx(fs, fullPathToTmp, _Files);
		}

		public void EndOCR()
		{
			string resultFolderPath = null;
			try
			{
				// Results go to a separate folder so the host's output never mixes with the queued
				// bitmaps it reads.
				resultFolderPath = TempFolder.CreateTempFolder("Dravodor-On-Line", DIR_OCR);
				var starter = new OCRStarter(_Session, _FolderPath, resultFolderPath,
					_TesseractMode, _Format, _DestinationDocumentID);
				// Any exception from the OCR run propagates to the caller after the finally block
				// has cleaned up.
				starter.Perform();
				// The input and result folders are deleted and _Files is cleared in every case.
			}
			finally
			{
				_Files.Clear();
				if ((resultFolderPath != null) && Directory.Exists(resultFolderPath))
				{
					Directory.Delete(resultFolderPath, true);
				}
				if ((_FolderPath != null) && Directory.Exists(_FolderPath))
				{
					Directory.Delete(_FolderPath, true);
				}
			}
		}
	}

	/// <summary>
	/// Runs one OCR pass: builds arguments from the input folder, result folder, format, languages
	/// and engine flag, runs the host, then uploads its results to the destination document.
	/// </summary>
	class OCRStarter
	{
		public const string OCR_HOST_EXE = "Dravodor.OCRHost.exe";
		/// <summary>
		/// Used when the server library has no LanguagesForOCR value or the value is an empty list.
		/// </summary>
		public const string LANGS_DEFAULT = "English,Russian,Ukrainian";

		string _FolderResultPath;
		OcrFormat _Format;
		ISession _Session;
		bool _TesseractMode;
		OID _DestinationDocumentID;
		string _TempFolderPath;

		public OCRStarter(ISession session, string tempFolderPath, string folderResultPath,
				bool tesseractMode, OcrFormat format, OID destinationDocumentID)
		{
			_Session = session;
			_TempFolderPath = tempFolderPath;
			_FolderResultPath = folderResultPath;
			_Format = format;
			_TesseractMode = tesseractMode;
			_DestinationDocumentID = destinationDocumentID;
		}

		public void Perform()
		{
			string langs = LANGS_DEFAULT;
			var serverLibraryProperties = _Session.ObjectDataManager.GetProperties(DocumentsLibrary.Objects.LibraryOfTheServerOID,
					new TPropertyTag[] { ServerLibraries.Attributes.LanguagesForOCR.Tag });
			// The tag check guards the case where the returned property does not carry the
			// requested LanguagesForOCR tag; then the default list is kept.
			if ((serverLibraryProperties != null) &&
					TPropertyTagExtensions.IsEquals(serverLibraryProperties[0].PropertyTag, ServerLibraries.Attributes.LanguagesForOCR.Tag))
			{
				string[] languagesOcr = serverLibraryProperties[0].Value.GetMVstrVal();
				if ((languagesOcr != null) && (languagesOcr.Length > 0))
				{
					var languagesBuilder = new System.Text.StringBuilder();
					for (int i = 0; i < languagesOcr.Length; i++)
					{
						if (languagesBuilder.Length > 0)
						{
							languagesBuilder.Append(",");
						}

						// Quotes and backslashes are stripped because the list is embedded in a
						// quoted argument, and null entries become empty; for example ["English",
						// "Ger\"man"] becomes English,German, and ["A", null] becomes "A,".
						languagesBuilder.Append((languagesOcr[i] ?? string.Empty).Replace("\"", string.Empty).Replace("\\", string.Empty));
					}
					langs = languagesBuilder.ToString();
				}
			}
			// For example: -path "in" -ext <format name> -pathRes "res" -langs
			// "English,Russian,Ukrainian" -tessengine False -inOneFile; the bool prints as True or
			// False.
			string parameters = string.Format("-path \"{0}\" -ext {1} -pathRes \"{2}\" -langs \"{3}\" -tessengine {4} -inOneFile",
				_TempFolderPath, _Format.ToString(), _FolderResultPath, langs, _TesseractMode);
			// error.txt is checked only when the host exited with code 1 or 2, and its text
			// becomes the exception message; any other exit code goes straight to uploading.
			if (_ProcessStart(parameters))
			{
                string resultErrorFileName = System.IO.Path.Combine(_FolderResultPath, "error.txt");
				if (System.IO.File.Exists(resultErrorFileName))
				{
                    throw new JalmeZoException(System.IO.File.ReadAllText(resultErrorFileName));
				}
			}

			// Every file in the result folder whose name does not contain "error" is uploaded;
			// failures here are rewrapped as JalmeZoException with the original as inner
			// exception, while the error.txt exception above is thrown outside this try.
			try
			{
                string[] resultFiles = System.IO.Directory.GetFiles(_FolderResultPath);
				if (resultFiles != null)
				{
					foreach (var resultFile in resultFiles)
					{
                        if (!System.IO.Path.GetFileName(resultFile).Contains("error"))
							_UploadFileToDocument(resultFile);
					}
				}
			}
			catch (Exception ex)
			{
				throw new JalmeZoException(ex.Message, ex);  
			}
		}

		/// <summary>
		/// Creates an attachment object in the destination document's PR_MESSAGE_ATTACHMENTS, named
		/// "Document" plus the result's extension and made unique by _FileName, then copies the
		/// file's bytes into its PR_ATTACH_DATA_BIN stream opened with CreateAndReadWrite.
		/// </summary>
		void _UploadFileToDocument(string resultFileName)
		{
			string ext = System.IO.Path.GetExtension(resultFileName);
			string name = "Document" + ext;
			name = _FileName(name);

			var props = new ObjectProperty[]{
                ObjectPropertyBuilder.Create(Attachment.CategoryOID,
					PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name,
					PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create((int)Dravodor.JalmeZo.Messaging.MailMessageAdapting.AttachMethod.ByValue,
					Attachment.PR_ATTACH_METHOD),
				ObjectPropertyBuilder.Create(name,
					Attachment.PR_ATTACH_LONG_FILENAME),
                ObjectPropertyBuilder.Create(name,
					Attachment.PR_ATTACH_FILENAME),
                ObjectPropertyBuilder.Create(ext,
					Attachment.PR_ATTACH_EXTENSION)
            };
			var attachOID = _Session.ObjectDataManager.CreateObject(_DestinationDocumentID,
				Message.PR_MESSAGE_ATTACHMENTS, props);

            using (FileStream fs = File.OpenRead(resultFileName))
            {
				using (var streamExOptimizator = StreamAccessOptimizer.WrapStream(_Session.ObjectDataManager.UpdateBinaryStream(attachOID,
					Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite)))
				{
					StreamCopy.Copy(fs, streamExOptimizator);
				}
            }
		}

		/// <summary>
		/// Finds attachments whose parent is the destination document, collects their display names
		/// and returns the given name if it is free; otherwise it adds a numeric suffix. Names are
		/// compared ignoring case under the current culture, so with "Document.txt" and
		/// "document(1).txt" present the result is "Document(2).txt".
		/// </summary>
		string _FileName(string fileName)
		{
			var propertyRestrictionHelper = new PropertyRestrictionHelper(AccessControlSchema.PropertyTags.
				ParentObjectOID, _DestinationDocumentID, DS.relopEQ.ConstVal);
			var tableRestrictionHelper = new TableRestrictionHelper(DS.resProperty.ConstVal,
				propertyRestrictionHelper);

			OID[] fileInDocument = _Session.ObjectDataManager.GetObjectsInContainers(new TPropertyTag[] { Message.PR_MESSAGE_ATTACHMENTS },
				tableRestrictionHelper.GetTableRestriction(),
				new SortOrderSet());
			// No existing attachments means the name cannot clash.
			if ((fileInDocument == null) || (fileInDocument.Length == 0))
			{
				return fileName;
			}

			var properties = _Session.ObjectDataManager.GetProperties(fileInDocument,
				new TPropertyTag[] { PropertyTags.DisplayName });
			if (properties == null)
			{
				return fileName;
			}

			var existingfileNames = new HashSet<string>(StringComparer.CurrentCultureIgnoreCase);
			for (var i = 0; i < properties.Length; i++)
			{
				// Entries whose first property is not DisplayName are skipped and so never block a
				// name.
				if (TPropertyTagExtensions.IsEquals(properties[i][0].PropertyTag, PropertyTags.DisplayName))
				{
					existingfileNames.Add(properties[i][0].Value.GetstrVal());
				}
			}

			if ((fileName != null) && !existingfileNames.Contains(fileName))
			{
				return fileName;
			}

            string ext = System.IO.Path.GetExtension(fileName);
            string fileNameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(fileName);
			int i2 = 0;
			return _InternalCountFileIndex(existingfileNames, fileNameWithoutExt, ext, ref i2);
		}
		/// <summary>
		/// Tries fileIndex + 1 and recurses until a free "name(n)ext" is found; the first candidate
		/// is (1), and recursion depth equals the number of taken suffixes.
		/// </summary>
		string _InternalCountFileIndex(HashSet<string> fileNames, string fileNameWithoutExt,
			string ext, ref int fileIndex)
		{
			fileIndex++;
			string tryName = string.Format("{0}({1}){2}", fileNameWithoutExt, fileIndex, ext);
			if (!fileNames.Contains(tryName))
			{
				return tryName;
			}

			return _InternalCountFileIndex(fileNames, fileNameWithoutExt, ext, ref fileIndex);
		}

		/// <summary>
		/// Starts the OCR host from the current process's main module directory with a hidden
		/// window and waits for it with no timeout. Returns true only for exit codes 1 or 2 and
		/// logs the elapsed time from Environment.TickCount.
		/// </summary>
		bool _ProcessStart(string parameters)
		{
			bool hasErrors = false;

			System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
            string pathFolderBinary = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            
			processStartInfo.FileName = System.IO.Path.Combine(pathFolderBinary, OCR_HOST_EXE);
			processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

			processStartInfo.Arguments = parameters;

			string message = string.Format("ProcessStart: starting {0}", processStartInfo.FileName);
			TraceSources.Main.Instance.TraceInformation(message);

			int startTime = Environment.TickCount;
			using (System.Diagnostics.Process processStart = System.Diagnostics.Process.Start(processStartInfo))
			{
				processStart.WaitForExit();
				TraceSources.Main.Instance.TraceInformation("Exit Code: {0}", processStart.ExitCode);

				if ((processStart.ExitCode == 1) || (processStart.ExitCode == 2))
				{
					hasErrors = true;
				}

				startTime = Environment.TickCount - startTime;
			}
			message = string.Format("ProcessStart: finished for {0} ms", startTime);
			TraceSources.Main.Instance.TraceInformation(message);

			return hasErrors;
		}
	}
}
