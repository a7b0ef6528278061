/*
 * Pairs document files with their detached signature files. Files with a .p7s extension, compared
 * case-insensitively, are set aside as signatures. Each other file then claims every remaining
 * signature whose name starts with its own name. Claimed signatures leave the pool, so each is
 * attached at most once, and unclaimed signatures are returned as entries of their own with no
 * signatures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BrimeTro.Express.Plugin
{
    class GroupFilesByDigitSign
    {
        public const string EXT_P7S = ".p7s";

        /// <summary>
        /// Throws for a null or empty array or a null element. Example: a.pdf, a.pdf.p7s and x.p7s
        /// give (a.pdf, [a.pdf.p7s]) followed by (x.p7s, null). Non-signature files keep their
        /// input order, and an earlier file wins a signature that matches several prefixes.
        /// </summary>
        public FileAndSignatures[] GroupFiles(DocumentFile[] files)
        {
            if (files == null || files.Length == 0)
                throw new ArgumentException("files");

            List<DocumentFile> signFiles = new List<DocumentFile>();
            List<DocumentFile> filesToSign = new List<DocumentFile>();
            for (int i = 0; i < files.Length; i++)
            {
                DocumentFile file = files[i];
                if (file == null)
                    throw new ArgumentNullException("files", string.Format("files[{0}] null", i));

                if (string.Compare(Path.GetExtension(file.FileName), EXT_P7S, true) == 0)
                    signFiles.Add(file);
                else
                    filesToSign.Add(file);
            }

            List<FileAndSignatures> result = new List<FileAndSignatures>();
            foreach (DocumentFile fts in filesToSign)
            {
                string filename = fts.FileName;
                List<DocumentFile> signs = null;
                for (int i = 0; i < signFiles.Count; i++)
                {
                    DocumentFile signFile = signFiles[i];
                    // This is a case-sensitive prefix test, so a file named "a" would also claim
                    // "a.pdf.p7s".
                    if (signFile.FileName.StartsWith(filename))
                    {
                        if (signs == null)
                            signs = new List<DocumentFile>();
                        signs.Add(signFile);
                    }
                }

                // Stays null rather than an empty array when no signature matched.
                DocumentFile[] digSigns = null;
                if (signs != null)
                {
                    digSigns = signs.ToArray();
                    // Claimed signatures are removed only after the index-based scan above has
                    // finished, so that scan is not disturbed.
                    foreach (DocumentFile signFile in signs)
                        signFiles.Remove(signFile);
                }
                FileAndSignatures fas = new FileAndSignatures(fts, digSigns);
                result.Add(fas);
            }

            if (signFiles.Count > 0)
            {
                foreach (DocumentFile signFile in signFiles)
                {
                    FileAndSignatures fas = new FileAndSignatures(signFile, null);
                    result.Add(fas);
                }
            }
            return result.ToArray();
        }
    }
}
