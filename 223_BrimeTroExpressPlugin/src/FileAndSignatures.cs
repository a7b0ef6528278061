/*
 * Pairs a document file with its signature files. The file is required, while a null signature
 * array makes DocumentReadyUI count the file as unsigned.
 */
using System;

namespace BrimeTro.Express.Plugin
{
	internal class FileAndSignatures
	{
		public FileAndSignatures(DocumentFile file, DocumentFile[] signatureFiles)
		{
			if (file == null)
			{
				throw new ArgumentNullException("file");
			}

			this.File = file;
			this.SignatureFiles = signatureFiles;
		}

		public DocumentFile File { get; private set; }
		public DocumentFile[] SignatureFiles { get; private set; }
	}
}
