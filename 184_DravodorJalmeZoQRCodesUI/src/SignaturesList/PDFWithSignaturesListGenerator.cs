/*
 * Builds the signature-list PDF. It downloads the selected document file into a fresh temporary
 * folder, converts .docx and .rtf files to PDF, and takes any other file as a PDF as it stands. It
 * then passes that file, the document properties and the user positions to
 * PDFRepackWithDigitalSignsSheet, which writes the final file. The output name is the source name
 * with a .pdf extension, made unique against the names already in the document, and the full
 * temp-folder path is returned to the base class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.OfficeToPDF;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFWithDigitalSignSheet;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose;
using Dravodor.JalmeZo.QRCodes.Plugin;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using System.IO;
using Dravodor.TemplateLibrary.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using OID = DS.OID;

namespace Dravodor.JalmeZo.QRCodes.UI.SignaturesList
{
	public class PDFWithSignaturesListGenerator
		: PDFWithSignaturesListGeneratorBase
	{
		#region Поля

		/// <summary>
		/// Property tag used by _GetDocumentProps to read the document's content text.
		/// </summary>
		private static readonly TPropertyTag EDMS_FIELD_DOCUMENT_CONTENT = PropertyTag.FromUInt32( 2154102814);

		#endregion

		public PDFWithSignaturesListGenerator( IUniqFileNameComposer uniqFileNameComposer)
			: base( uniqFileNameComposer)
		{
		}

		#region Реализация

		protected override string _Generate( IJalmeZoSession session, IWin32Window parentWindow, IViewSite viewSite, IForm parentForm, IDataImageGenerationSettings settings, Dictionary<string, object> filesInDocument,
			IObjectHolder documentHolder,
			DocumentFileInfo selectedFile)
		{
			IObjectDataManager obj = session.ObjectDataManager;
			// Формируем файл
			string srcFileExt = Path.GetExtension( selectedFile.FileName);

			// Each call creates a new temporary folder, which holds the download, any intermediate
			// PDF and the result.
			string tempFoler = TempFolder.CreateTempFolder( "Dravodor-On-Line", "PDF_CONV");

			string destFileName;
			// The comparison ignores case: "Scan.PDF" keeps its name, while "Order.docx" becomes
			// "Order.pdf" and "Memo.rtf" becomes "Memo.pdf".
			if( string.Compare( srcFileExt, ".pdf", true) == 0)
			{
				// Это PDF файл
				destFileName = selectedFile.FileName;
			}
			else
			{
				// это word
				destFileName = Path.ChangeExtension( selectedFile.FileName, ".pdf");
			}
			// Made unique against filesInDocument, so the result does not clash with the name of a
			// file already in the document.
			string destFileNameU = _UniqFileNameComposer.GetUniqueFileName( filesInDocument, destFileName);
			string destFullFileName = Path.Combine( tempFoler, destFileNameU);
			string srcSelectedFileName;
			if( string.Compare( srcFileExt, ".docx", true) == 0 ||
				string.Compare( srcFileExt, ".rtf", true) == 0)
			{
				// передаём word в pdf
				srcSelectedFileName = _ConvertDocxToPDF( obj, filesInDocument, selectedFile.FileID, selectedFile.FileName, tempFoler);
			}
			else
			{
				// Поумолчанию считаем что это PDF. Т.к. нам передают файлы только 3 видов.: docx, rtf и pdf. Это сделано потому что я не хочу распаковывать Word.
				srcSelectedFileName = Attach.DownloadAttach( obj, selectedFile.FileID, tempFoler, selectedFile.FileName, 0);
			}

			// добавляем подпись и штамп
			string docName, docCatName, regNumber, regDateStr, content;
			_GetDocumentProps( documentHolder, out docName, out docCatName, out regNumber, out regDateStr, out content);
			UserPositions up = new UserPositions( obj);
			PDFRepackWithDigitalSignsSheet re = new PDFRepackWithDigitalSignsSheet();
			// Repack reads srcSelectedFileName, which is either the downloaded PDF or the
			// converted one, and writes the result to destFullFileName.
			re.Repack( settings, srcSelectedFileName, destFullFileName, selectedFile, tempFoler, up, docName, docCatName, regNumber, regDateStr, content);

			return destFullFileName;
		}

		/// <summary>
		/// Конвертируем файл docx или rtf в pdf.
		/// </summary>
		private string _ConvertDocxToPDF( IObjectDataManager obj, Dictionary<string, object> fileNamesInDocument, OID fileID, string sourceFileName, string tempFolder)
		{
			string docxPath = Attach.DownloadAttach( obj, fileID, tempFolder, sourceFileName, 0);
			// A random name, "clean_" followed by the 32 hex digits of a GUID without hyphens,
			// avoids clashing with the downloaded file or the final name in the same folder.
			string pdfFN = "clean_" + Guid.NewGuid().ToString().Replace( "-", string.Empty) + ".pdf";
			string pdfPath = Path.Combine( tempFolder, pdfFN);

			DocxConverterToPDF pdfConv = new DocxConverterToPDF();
			pdfConv.Convert( docxPath, pdfPath);

			return pdfPath;
		}

		/// <summary>
		/// Missing or non-existent properties come out as empty strings; DateTime.MinValue marks an
		/// absent registration date, so a stored MinValue also gives an empty date string.
		/// </summary>
		private void _GetDocumentProps( IObjectHolder documentHolder, out string docName, out string docCatName, out string regNumber, out string regDateStr, out string content)
		{
			docName = documentHolder.DisplayName;
			docCatName = documentHolder.Category.DisplayName;
			regNumber = string.Empty;
			IObjectPropertyHolder pRegNumber = documentHolder[ Document.Attributes.RegNumber.Tag];
			if( pRegNumber != null && pRegNumber.Exists)
			{
				regNumber = pRegNumber.StringValue;
			}
			DateTime regDate = DateTime.MinValue;
			IObjectPropertyHolder pRegDate = documentHolder[ Document.Attributes.RegDate.Tag];
			if( pRegDate != null && pRegDate.Exists)
			{
				regDate = pRegDate.DateValue;
			}
			content = string.Empty;
			IObjectPropertyHolder pContent = documentHolder[ PDFWithSignaturesListGenerator.EDMS_FIELD_DOCUMENT_CONTENT];
			if( pContent != null && pContent.Exists)
			{
				content = pContent.StringValue;
			}
			regDateStr = string.Empty;
			if( regDate != DateTime.MinValue)
			{
				// The dots in the pattern are literal, so the output is day, month and four-digit
				// year whatever the culture's date separator.
				regDateStr = string.Format( "{0:dd.MM.yyyy}", regDate);
			}
		}
		#endregion
	}
}
