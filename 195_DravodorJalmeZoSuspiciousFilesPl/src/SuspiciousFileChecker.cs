/*
 * Decides whether an attachment may be opened without a warning, and shows the warning dialog when
 * it may not. CheckFile returns false, with the offending name in reasonDescription, when the
 * attachment's own extension is in DeniedExtensions. It also returns false for a .zip that
 * server-library settings ask to check when an entry has a denied extension or the archive cannot
 * be read. ShowDialog passes that name to SuspiciousFileForm and returns the user's choice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.FUIS.Util;
using Ionic.Zip;
using DocumentsLibraryObjects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Objects;
using ServerLibrariesAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes;


namespace Dravodor.JalmeZo.SuspiciousFiles.Plugin
{
    class SuspiciousFileChecker : ISuspiciousFileChecker
    {
        /// <summary>
        /// Compared with the lower-cased extension, so names ending in ".ZIP" or ".Zip" match too.
        /// </summary>
        public const String ZIP_EXT = ".zip";

        /// <summary>
        /// The form is disposed on return; its OK button is enabled only while the risk checkbox is
        /// ticked.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window parentWindow, String reasonDescription)
        {
            using (SuspiciousFileForm suspiciousFileForm = new SuspiciousFileForm())
            {
                suspiciousFileForm.FileName = reasonDescription;
                DialogResult dialogResult = suspiciousFileForm.ShowDialog(parentWindow);
                return dialogResult;
            }
        }

        /// <summary>
        /// A true result means no reason was found, and reasonDescription is then left null.
        /// </summary>
        public Boolean CheckFile(IAttachment attach, out String reasonDescription)
        {
            reasonDescription = null;
            // The normalized path is used only to take the extension; reasons for non-zip files
            // report the unnormalized LongFileName.
            String fileName = FilePathNormalizer.NormalizePath(attach.LongFileName);
            try
            {
                String extension = Path.GetExtension(fileName).ToLower();
                if (extension == ZIP_EXT)
                {
                    // Both settings are fetched in one call, and the code below expects them in
                    // request order: index 0 the check flag, index 1 the size limit.
                    ObjectProperty[] props = attach.ObjectHolder.Session.ObjectDataManager
                        .GetProperties(DocumentsLibraryObjects.LibraryOfTheServerOID,
                            new TPropertyTag[]
                            {
                                ServerLibrariesAttributes.CheckZipArchive.Tag,
                                ServerLibrariesAttributes.MaximumSizeZipArchiveChecked.Tag
                            });

                    // With no settings returned, the archive is accepted without being opened.
                    if (props == null || props.Length == 0)
                    {
                        return true;
                    }
                    // The tag is compared first, so an answer whose first entry is a different
                    // property leaves the flag false and the archive is accepted unchecked.
                    Boolean isCheckZipArchive = false;
                    if (props[0].PropertyTag.IsEquals(ServerLibrariesAttributes.CheckZipArchive.Tag)) 
                    {
                        isCheckZipArchive = props[0].Value.GetbVal();
                    }
                    if (!isCheckZipArchive)
                    {
                        return true;
                    }

                    Int64 valueMaxSizeZipArchiveChecked = 0;
                    if (props[1].PropertyTag.IsEquals(ServerLibrariesAttributes.MaximumSizeZipArchiveChecked.Tag)) 
                    {
                        valueMaxSizeZipArchiveChecked = props[1].Value.GetliVal();
                    }
                    Boolean isArchiveSizeOk = true;
                    // A limit of 0 means no limit. With a limit of 1048576 and an archive of
                    // 2000000 bytes, isArchiveSizeOk turns false, the archive is not opened, and
                    // the method returns true.
                    if (valueMaxSizeZipArchiveChecked != 0)
                    {
                        Int64 archiveSize = 0;
                        // If the ObjectSize property is missing, the size stays 0 and passes any
                        // limit.
                        IObjectPropertyHolder objectPropertyHolder = attach.ObjectHolder[PropertyTags.ObjectSize];
                        if (objectPropertyHolder != null && objectPropertyHolder.Exists)
                        {
                            archiveSize = objectPropertyHolder.LongValue;
                        }
                        if (archiveSize > valueMaxSizeZipArchiveChecked)
                        {
                            isArchiveSizeOk = false;
                        }
                    }
                    if (isArchiveSizeOk)
                    {
                        // The attachment is written to a temporary file so that Ionic.Zip can open
                        // it by path.
                        String archiveFilePath = attach.CreateFileInTempDirectory();
                        try
                        {
                            using (ZipFile zipFile = new ZipFile(archiveFilePath))
                            {
                                foreach (ZipEntry entry in zipFile.Entries)
                                {
                                    // Example: the entry "Bin/Setup.EXE" becomes "bin/setup.exe",
                                    // its extension is ".exe", and that lower-cased entry name is
                                    // reported as the reason.
                                    String zipItemName = entry.FileName.ToLower();
                                    String zipItemExt = Path.GetExtension(zipItemName);
                                    if (DeniedExtensions.ContainsKey(zipItemExt))
                                    {
                                        reasonDescription = zipItemName;
                                        return false;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // An archive whose contents cannot be read cannot be confirmed as harmless.
                            reasonDescription = attach.LongFileName;
                            return false;
                        }
                    }
                }
                else if (DeniedExtensions.ContainsKey(extension))
                {
                    // A non-archive file is judged only by its own extension.
                    reasonDescription = attach.LongFileName;
                    return false;
                }
            }
            catch (Exception)
            {
            }
            // Reached when no denied extension matched, and also when any exception escapes the
            // steps above, since the outer catch is empty.
            return true;
        }
            
        /// <summary>
        /// Used as a set: the values are unused. Keys include the leading dot to match
        /// Path.GetExtension output, so a name without an extension yields "" and never matches.
        /// Case is ignored in lookups.
        /// </summary>
        public static readonly Dictionary<String, Object> DeniedExtensions = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase)
            {
                {".exe", null},
                {".dll", null},
                {".reg", null},
                {".pif", null},
                {".bat", null},
                {".gs", null},
                {".vbs", null},
                {".js", null},
                {".pl", null},
                {".com", null},
                {".ocx", null}
            };
    }
}
