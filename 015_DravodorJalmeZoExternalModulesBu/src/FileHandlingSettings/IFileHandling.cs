/*
 * Declares a disposable contract giving allowed file extensions per document type and one
 * MaximumFileSize value.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings
{
	public interface IFileHandling : IDisposable
	{
		string[] GetAllowedFileExtensionsForDocumentType(OID documentTypeID);
		long MaximumFileSize { get; }
	}

}
