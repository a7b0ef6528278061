/*
 * Fills a Word template for the document with the given OID, either from the selected source file
 * or from a template given by OID, and returns a string.
 */
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using DS;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate
{
	public interface ITemplateFill
	{
		string FillTemplateFile(DocumentFileInfo sourceFile, OID documentID, string tempPDFFolder);
		string FillNewTemplate(OID templateID, OID documentID, string templateFileName, string destFolder);
	}
}
