/*
 * Console entry point that OCRs the image files of one folder and writes the results to another.
 * Main parses the arguments and, depending on -tessengine, either runs the external tesseract.exe
 * over a list of all input files or drives FREngine in-process and exports one document in the
 * requested format. Any exception ends the process with exit code 1, after its message is appended
 * to error.txt in the result folder once that path is known. A Tesseract run that exits non-zero
 * also yields 1 and appends the tool's filtered output to the same file.
 */
using FREngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OCRHost
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            // Формат консольной команды
            // Dravodor.OCRHost.exe -path "c:\Program Files\JalmeZo\FREngineServerEx\TempDir\1a34ca2e9d4041919d707b50d7c5ab52\Origin\" -pathRes "c:\Program Files\JalmeZo\FREngineServerEx\TempDir\1a34ca2e9d4041919d707b50d7c5ab52\" -ext docx -langs "Ukrainian, Russian, English"
            // Для пакетной обработки добавляется "-inOneFile"
            // параметр "-langs" является необязательным

            ArgumentParser argParser = null;
            String errorFile = null;
            try
            {
                // errorFile is still null at this point, so this failure only sets the exit code
                // and writes no file.
                if (args == null || args.Length == 0)
                    throw new System.ApplicationException(@"Not arguments for ""Dravodor.OCRHost.exe""");

                argParser = new ArgumentParser(args);
                // If -pathRes was not given, Path.Combine throws on the null path before errorFile
                // is assigned, so again nothing is written.
                errorFile = Path.Combine(argParser.ResultFilesPath, "error.txt");

                int resultCode = 0;
                // The FREngine branch reports failure only through exceptions; when it returns
                // normally the exit code is always 0.
                if (argParser.TesseractEngine)
                {
                    if (_ProcessingTesseract(argParser, errorFile) != 0)
                        resultCode = 1;
                }
                else
                    _Processing(argParser);

                Environment.Exit(resultCode);
            }
            catch(Exception ex)
            {
                if(errorFile != null)
                    File.AppendAllText(errorFile, ex.Message);

                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Maps comma-separated English language names to three-letter ISO codes joined with "+",
        /// the form Tesseract's -l option takes; e.g. "Ukrainian, Russian, English" becomes
        /// "ukr+rus+eng". Names are trimmed and matched case-sensitively against
        /// CultureInfo.EnglishName, unmatched names are dropped, and an empty input or no match at
        /// all falls back to "ukr+rus+eng".
        /// </summary>
        private static String _GetTesseractLanguagesFromLongEnglishNames(String englishNames)
        {
            String res = String.Empty;

            var allCultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);
            Dictionary<String, String> cultureDic = new Dictionary<string, string>();
            if (allCultures != null)
            {
                // Several cultures can share an EnglishName; the one enumerated last wins.
                foreach (var nc in allCultures)
                   cultureDic[nc.EnglishName] = nc.ThreeLetterISOLanguageName;
            }
            if (!string.IsNullOrWhiteSpace(englishNames))
            {
                string[] englishNamesArray = englishNames.Split(new char[] { ',' });
                if (englishNamesArray != null)
                {
                    foreach (var itm in englishNamesArray)
                    {
                        String isoName;
                        if(cultureDic.TryGetValue(itm.Trim(), out isoName))
                        {
                            if (!String.IsNullOrWhiteSpace(res))
                                res += @"+";
                            res += isoName;
                        }
                    }
                }
            }
            else
                res = @"ukr+rus+eng";

            if (String.IsNullOrWhiteSpace(res))
                res = @"ukr+rus+eng";

            return res;
        }

        /// <summary>
        /// Runs tesseract.exe from the tesseract folder next to this executable over every file in
        /// FilesPath, writing document.pdf (base name "document" plus the "pdf" output config) into
        /// ResultFilesPath, and returns the tool's exit code.
        /// </summary>
        private static Int32 _ProcessingTesseract(ArgumentParser argParser, String errorFileName)
        {
            // Only the top level of the folder is listed, and the listing happens before
            // ocr_input.txt is written, so a list file created by this run is not itself an input.
            String[] fileNames = Directory.GetFiles(argParser.FilesPath);
            if (fileNames == null || fileNames.Length == 0)
                throw new ApplicationException(@"No files found for OCR");

            String rootDir = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            
            String tessDataDir = Path.Combine(rootDir, "tesseract\\tessdata");
            String tessExe = Path.Combine(rootDir, "tesseract\\tesseract.exe");
            String listOfImagesFileName = Path.Combine(argParser.FilesPath, "ocr_input.txt");
            String languages = _GetTesseractLanguagesFromLongEnglishNames(argParser.Languages);
            String documentFileName = Path.Combine(argParser.ResultFilesPath, "document");

            // Tesseract accepts a text file with one image path per line as its input, which puts
            // all pages into a single output document.
            using (StreamWriter w = File.CreateText(listOfImagesFileName))
            {
                foreach (String itm in fileNames)
                    w.WriteLine(itm);
            }

            // The whole command line is one string, so paths with spaces need quotes; the language
            // list is built from ISO codes and passed bare.
            tessDataDir = _ApplyQuotes(tessDataDir);
            listOfImagesFileName = _ApplyQuotes(listOfImagesFileName);
            documentFileName = _ApplyQuotes(documentFileName);

            String param = String.Format(@"--tessdata-dir {0} {1} {2} -l {3} pdf", tessDataDir, listOfImagesFileName, documentFileName, languages);

            Starter starter = new Starter(tessExe, param);
            int exitCode = starter.Start();
            if(exitCode != 0)
                File.AppendAllLines(errorFileName, _PrepareForException(starter.OutputAll));

            // The .txt pass over ResultFilesPath runs whether or not Tesseract succeeded.
            _PatchTxtResult(argParser.ResultFilesPath);

            return exitCode;
        }

        /// <summary>
        /// Filters the collected console output for error.txt: empty lines, the version banner and
        /// TESSDATA_PREFIX hints are dropped and the rest kept in order. If any line reports a
        /// failed language load, a localized hint to check the settings is put first.
        /// </summary>
        private static List<String> _PrepareForException(List<String> srcLines)
        {
            List<String> res = new List<string>();
            String firstErrorLine = null;
            foreach (var itm in srcLines)
            {
                if (String.IsNullOrEmpty(itm))
                    continue;

                if (itm.Contains(@"Tesseract Open Source OCR Engine"))
                    continue;
                if (itm.Contains(@"TESSDATA_PREFIX environment variable"))
                    continue;

                if (itm.Contains(@"Failed loading language"))
                    firstErrorLine = Resource.UnableLoadLanguageCheckSettings;

                res.Add(itm);
            }

            if (firstErrorLine != null)
                res.Insert(0, firstErrorLine);

            return res;
        }

        /// <summary>
        /// Wraps a value in double quotes only when it contains a space and does not already start
        /// with a quote; e.g. C:\Program Files\x becomes "C:\Program Files\x" while C:\temp\x is
        /// returned as is.
        /// </summary>
        private static String _ApplyQuotes(String line)
        {
            if (line.Contains(@" ") && !line.StartsWith(@"""")) // еще не закрутчено
                return String.Format(@"""{0}""", line);
            return line;
        }

        /// <summary>
        /// Applies _PatchTextFile to each .txt file directly inside the given folder.
        /// </summary>
        private static void _PatchTxtResult(String folderWithTextFile)
        {
            String[] fileNames = Directory.GetFiles(folderWithTextFile, @"*.txt");
            if (fileNames == null)
                return;
            foreach(var fn in fileNames)
                _PatchTextFile(fn);
        }

        /// <summary>
        /// Converts LF line endings to CRLF, but only in a file that contains no
        /// Environment.NewLine sequence at all; a file already holding one CRLF is left untouched
        /// even if other lines end in a bare LF.
        /// </summary>
        private static void _PatchTextFile(String fileName)
        {
            String textContent = File.ReadAllText(fileName);
            if (textContent == null)
                return ;
            if (textContent.Contains(Environment.NewLine))
                return;
            String newContent = textContent.Replace( "\n", "\r\n");
            File.WriteAllText(fileName, newContent);
        }

        /// <summary>
        /// FREngine path: creates the engine, recognises the input with the languages from -langs
        /// and exports the result under a new GUID file name in ResultFilesPath.
        /// </summary>
        private static void _Processing(ArgumentParser argParser)
        {
            EngineLoader eLoader = new EngineLoader();
            eLoader.CreateEngine();

            eLoader.Engine.LoadPredefinedProfile(@"DocumentConversion_Speed");
            TextLanguage textLanguage = eLoader.Engine.CreateLanguageDatabase().CreateCompoundTextLanguage(argParser.Languages);
            FRDocument document;
            // With -inOneFile every file of the folder becomes a page of one document; otherwise
            // only the first file listed is recognised, and an empty folder throws at the [0]
            // index, which Main turns into exit code 1.
            if (argParser.InOneFile)
            {
                String[] names = Directory.GetFiles(argParser.FilesPath);
                document = eLoader.Engine.CreateFRDocument();
                for (int i = 0; i < names.Length; i++)
                    document.AddImageFile(names[i], null, null);
            }
            else
            {
                String srcFileName = Directory.GetFiles(argParser.FilesPath)[0]; // Всегда берем первый файл
                document = eLoader.Engine.CreateFRDocumentFromImage(srcFileName, null);
            }

            DocumentProcessingParams documentProcessingParams = eLoader.Engine.CreateDocumentProcessingParams();
            documentProcessingParams.PageProcessingParams.RecognizerParams.TextLanguage = textLanguage;
            document.Process(documentProcessingParams);

            // Extensions match case-sensitively; any other value exports nothing and returns
            // normally, so Main still exits with 0.
            switch (argParser.ResultFileExtension)
            {
                case @"docx":
                    {
                        string guidString = Guid.NewGuid().ToString() + @".docx";
                        String newFileName = Path.Combine (argParser.ResultFilesPath, guidString);
                        document.Export(newFileName, FileExportFormatEnum.FEF_DOCX, null);
                        document.Close();
                        return;
                    }
                case @"odt":
                    {
                        string guidString = Guid.NewGuid().ToString() + @".odt";
                        String newFileName = Path.Combine(argParser.ResultFilesPath, guidString);
                        document.Export(newFileName, FileExportFormatEnum.FEF_ODT, null);
                        document.Close();
                        return;
                    }
                case @"pdf":
                    {
                        string guidString = Guid.NewGuid().ToString() + @".pdf";
                        String newFileName = Path.Combine(argParser.ResultFilesPath, guidString);
                        var itemParams = eLoader.Engine.CreatePDFExportParams();
                        itemParams.TextExportMode = PDFExportModeEnum.PEM_ImageOnText;
                        document.Export(newFileName, FileExportFormatEnum.FEF_PDF, itemParams);
                        document.Close();
                        return;
                    }
                case @"rtf":
                    {
                        string guidString = Guid.NewGuid().ToString() + @".rtf";
                        String newFileName = Path.Combine(argParser.ResultFilesPath, guidString);
                        document.Export(newFileName, FileExportFormatEnum.FEF_RTF, null);
                        document.Close();
                        return;
                    }
                case @"xlsx":
                    {
                        string guidString = Guid.NewGuid().ToString() + @".xlsx";
                        String newFileName = Path.Combine(argParser.ResultFilesPath, guidString);
                        document.Export(newFileName, FileExportFormatEnum.FEF_XLSX, null);
                        document.Close();
                        return;
                    }
            }
        }
    }
}
