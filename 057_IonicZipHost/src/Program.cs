/*
 * Command-line tool that either extracts a zip archive or builds one from folders and files, using
 * the DotNetZip (Ionic.Zip) library. Main parses the flags into static fields, then runs
 * extraction when -pathToArchive was given and archiving otherwise. Extraction first checks every
 * entry's resolved path against the target folder and only then extracts the whole archive.
 * Archiving picks one of three layouts from the -folderPath list and -packRoot, saves the zip, and
 * afterwards can delete the sources. Any exception is printed and ends the process with exit code
 * 5; running with no arguments prints the flag names and exits with code 2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace Ionic.Zip.Host
{
    class Program
    {
        /// <summary>
        /// Every recognised flag; _GetArgumentValue stops collecting a value when it reaches one of
        /// these, matched ignoring case.
        /// </summary>
        static string[] ArgsKeys = { "-folderPath", "-fileExtension", "-archiveFilePath", "-deleteSourcefiles", "-pathToExtract", "-pathToArchive", "-packRoot", "-override" };
        /// <summary>
        /// A non-empty value here is what selects extract mode in Main; the other fields keep their
        /// defaults when their flag is absent.
        /// </summary>
        static string _PathToArchive = null;
        static string _PathToExtract = string.Empty;
        /// <summary>
        /// Filled from a comma-separated list, so one -folderPath value can name several folders
        /// and files.
        /// </summary>
        static string[] _FolderPath = null;
        static string _NewArchivePath = string.Empty;
        static string _FileExtension = null;
        static bool _DeleteSourceFiles = false;
        static bool _PackRootFolder = false;
        static bool _Override = false;
        /// <summary>
        /// Prints a success line only when the chosen operation finishes without throwing.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                _ParseArguments(args);

                if (!string.IsNullOrEmpty(_PathToArchive))
                {
                    _Extract();
                    Console.WriteLine($"Archive '{_PathToArchive}' is extracted successfully");

                }
                else
                {
                    _Archive();
                    Console.WriteLine($"Archive '{_NewArchivePath}' is created successfully");

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // Exit code 5 marks any failure, separate from the code 2 used when no arguments
                // are given.
                Environment.Exit(5);
            }

        }
        /// <summary>
        /// Requires _FolderPath to be set. Paths to delete are only collected while the archive is
        /// built, and deletion starts after Save and after the ZipFile is disposed, so nothing is
        /// removed unless the zip was written.
        /// </summary>
        static void _Archive()
        {

            List<string> files = new List<string>();
            List<string> directories = new List<string>();
            string folderPath = _FolderPath[0];
            using (ZipFile zipFile = new ZipFile())
            {
                // Zip64 extensions are written only when sizes or entry counts need them.
                zipFile.UseZip64WhenSaving = Ionic.Zip.Zip64Option.AsNecessary;

                // -packRoot takes effect only with exactly one path; the folder then sits inside
                // the zip under its own name, and the whole folder is queued for deletion.
                if (_PackRootFolder && _FolderPath.Length == 1)
                {
                    zipFile.AddDirectory(folderPath, _GetFolderName(folderPath));
                    if (_DeleteSourceFiles)
                        directories.Add(folderPath);

                }
                else if (_FolderPath.Length == 1)
                {
                    // Without -packRoot the folder's contents go to the zip root. Deletion then
                    // covers only its top-level files and subdirectories, so the emptied folder
                    // itself remains.
                    zipFile.AddDirectory(folderPath);
                    if (_DeleteSourceFiles)
                    {
                        var topdirectoryFiles = Directory.GetFiles(folderPath, "*.*", SearchOption.TopDirectoryOnly);
                        if (topdirectoryFiles != null && (topdirectoryFiles.Length > 0))
                        {
                            files.AddRange(topdirectoryFiles);
                        }

                        var subdirectories = Directory.GetDirectories(folderPath);
                        if (subdirectories != null && (subdirectories.Length > 0))
                        {
                            directories.AddRange(subdirectories);
                        }
                    }
                }


                else
                    foreach (string item in _FolderPath)
                    {
                        string rootpath = item.Trim();
                        // With several paths, each one is checked to see whether it is a directory
                        // or a file. Directories keep their own name as a folder in the zip, while
                        // files are added through AddFile.
                        if ((File.GetAttributes(rootpath) & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            zipFile.AddDirectory(rootpath, _GetFolderName(rootpath));
                            if (_DeleteSourceFiles)
                                directories.Add(rootpath);
                        }
                        else
                        {
                            zipFile.AddFile(rootpath);
                            if (_DeleteSourceFiles)
                                files.Add(rootpath);
                        }
                    }
                zipFile.Save(_NewArchivePath);
            }
            if (_DeleteSourceFiles)
            {
                // Each delete is attempted on its own and any failure is swallowed, so one locked
                // item does not stop the rest or change the exit code.
                foreach (string item in directories)
                {
                    try
                    {
                        Directory.Delete(item, true);
                    }
                    catch
                    {

                    }
                }
                foreach (string item in files)
                {
                    try
                    {
                        File.Delete(item);
                    }
                    catch
                    {

                    }
                }

            }
        }
        /// <summary>
        /// Returns the last path segment, e.g. "C:\Data\Logs\" trims to "C:\Data\Logs", its parent
        /// "C:\Data" is removed to leave "\Logs", and the final trim gives "Logs".
        /// </summary>
        static string _GetFolderName(string folderPath)
        {
            // Trailing separators are stripped unless that would leave nothing, so "/" stays "/".
            folderPath = folderPath.TrimEnd('\\', '/').Length > 0 ? folderPath.TrimEnd('\\', '/') : folderPath;
            string parentPath = Path.GetDirectoryName(folderPath);

            string lastFolderName = string.IsNullOrEmpty(parentPath) ? folderPath : folderPath.Replace(parentPath, "");
            return lastFolderName.Trim(new char[] { '\\', '/' });
        }


        static void _Extract()
        {

            // All entries are validated before ExtractAll, so a rejected archive writes no files
            // at all.
            using (ZipFile zip = ZipFile.Read(_PathToArchive))
            {
                _EnsureEntriesInsideFolder(zip, _PathToExtract);
                // With -override true existing files are overwritten silently; otherwise the first
                // existing file makes extraction throw.
                zip.ExtractAll(_PathToExtract, _Override ? ExtractExistingFileAction.OverwriteSilently : ExtractExistingFileAction.Throw);
            }
        }

        /// <summary>
        /// An empty target is checked as the current directory. The trailing separator on basePath
        /// keeps a sibling such as "/tmp/outside" from passing a prefix test against "/tmp/out".
        /// </summary>
        static void _EnsureEntriesInsideFolder(ZipFile zip, string targetPath)
        {
            string separator = Path.DirectorySeparatorChar.ToString();
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(targetPath) ? "." : targetPath);
            if (!basePath.EndsWith(separator))
                basePath += separator;
            foreach (ZipEntry entry in zip)
            {
                // Separators are unified and leading ones removed so Path.Combine cannot treat an
                // entry like "/etc/x" as a rooted path that replaces basePath.
                string name = entry.FileName.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
                // GetFullPath resolves "..", e.g. base "/tmp/out/" with entry "../x.txt" gives
                // "/tmp/x.txt", which fails the prefix test and throws.
                string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
                // The second test accepts an entry that resolves to the target folder itself,
                // whose full path lacks the trailing separator.
                if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) && !string.Equals(fullPath + separator, basePath, StringComparison.OrdinalIgnoreCase))
                    throw new ApplicationException($"Archive entry '{entry.FileName}' points outside of the folder '{targetPath}'");
            }
        }

        /// <summary>
        /// Joins the tokens after args[index] with spaces until the next known flag or the end,
        /// leaving index on the last consumed token. E.g. "-folderPath", "C:\My", "Docs",
        /// "-packRoot" yields "C:\My Docs" with index on "Docs".
        /// </summary>
        static string _GetArgumentValue(string[] args, ref int index)
        {
            // A flag given as the final argument has no value, so it is rejected here.
            if (index >= args.Length - 1)
                throw new ApplicationException(string.Format("No parameters", args[index]));
            string argument = string.Empty;
            var argsDict = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < ArgsKeys.Length; i++)
            {
                argsDict[ArgsKeys[i]] = null;
            }
            do
            {
                if (args.Length <= index + 1)
                    return argument;
                if (argsDict.ContainsKey(args[index + 1]))
                    return argument;
                index++;
                if (!string.IsNullOrEmpty(argument))
                    argument += " ";
                argument += args[index];

            } while (index < args.Length);
            return argument;
        }
        static void _ParseArguments(string[] arguments)
        {
            if (arguments == null || arguments.Length == 0)
            {
                _ShowInformationAndExit();
            }
            // The for loop's increment moves past the value tokens that _GetArgumentValue consumed
            // through ref i; tokens that match no case are skipped.
            for (int i = 0; i < arguments.Length; i++)
            {
                switch (arguments[i])
                {
                    case "-folderPath":
                        // Surrounding quotes are removed from the whole value before splitting on
                        // commas, and empty items are dropped.
                        _FolderPath = _GetArgumentValue(arguments, ref i).Trim(new char[] { '\'', '"' }).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        break;
                    case "-archiveFilePath":
                        _NewArchivePath = _GetArgumentValue(arguments, ref i).Trim(new char[] { '\'', '"' });
                        break;
                    case "-fileExtension":
                        _FileExtension = _GetArgumentValue(arguments, ref i).Trim(new char[] { '\'', '"' });
                        break;
                    case "-deleteSourcefiles":
                        string deleteFiles = _GetArgumentValue(arguments, ref i);
                        // Any value that contains "true" in any letter case turns the option on,
                        // and every other value turns it off.
                        if (deleteFiles.ToLower().Trim().Contains("true"))
                            _DeleteSourceFiles = true;
                        else
                            _DeleteSourceFiles = false;
                        break;
                    case "-pathToExtract":
                        _PathToExtract = _GetArgumentValue(arguments, ref i).Trim(new char[] { '\'', '"' });
                        break;
                    case "-pathToArchive":
                        _PathToArchive = _GetArgumentValue(arguments, ref i).Trim(new char[] { '\'', '"' });
                        break;
                    case "-packRoot":
                        string packRoot = _GetArgumentValue(arguments, ref i);
                        if (packRoot.ToLower().Trim().Contains("true"))
                            _PackRootFolder = true;
                        else
                            _PackRootFolder = false;
                        break;
                    case "-override":
                        string overRide = _GetArgumentValue(arguments, ref i);
                        if (overRide.ToLower().Trim().Contains("true"))
                            _Override = true;
                        else
                            _Override = false;
                        break;

                }
            }
        }
        /// <summary>
        /// Prints the flag names on one line and ends the process with exit code 2.
        /// </summary>
        static void _ShowInformationAndExit()
        {
            Console.WriteLine(string.Join(" ", new string[] { "-folderPath", "-archiveFilePath", "-fileExtension", "-deleteSourcefiles", "-pathToExtract", "-pathToArchive", "-packRoot", "-override" }));
            Environment.Exit(2);

        }

    }
}
