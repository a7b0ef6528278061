/*
 * Drives the generation of a PDF with a signatures list for a document. Under a wait cursor it
 * collects the document's files that match FilterFilesExtensions, then shows
 * GeneratePDFWithSignListForm so the user can pick a file and an action. It calls the overridable
 * _Generate to build the PDF and passes the result path, with the selected file's ID, to the
 * IPdfActionFileManager. If there are no files, the dialog is cancelled or no file is selected,
 * the method ends without generating anything.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.QRCodes.UI.SignaturesList
{
	/// <summary>
	/// Базовый класс формирования pdf файла содержащего список подписей.
	/// </summary>
	public class PDFWithSignaturesListGeneratorBase
	{
		#region Поля

		protected IUniqFileNameComposer _UniqFileNameComposer;

		#endregion

		public PDFWithSignaturesListGeneratorBase( IUniqFileNameComposer uniqFileNameComposer)
		{
			_UniqFileNameComposer = uniqFileNameComposer ?? throw new ArgumentNullException("uniqFileNameComposer");

			// The default array is assigned by reference, so changing its elements through
			// FilterFilesExtensions changes them for every instance.
			FilterFilesExtensions = DEFAULT_DOCUMENT_FILES_EXTS;
		}

		#region Свойства

		/// <summary>
		/// Возвращает или устанавливает по каким расширениям файлов выбирать отображаемый файл в документе.
		/// </summary>
		public string[] FilterFilesExtensions { get; set; }
		/// <summary>
		/// Возвращает или устанавливает прятать ли пункт Оправить по почте.
		/// </summary>
		public bool HideSendByMail { get; set; }

		#endregion

		#region Методы

		public void Generate( IJalmeZoSession session, IWin32Window parentWindow, IViewSite viewSite, IForm parentForm, IFileDigitSignPreload signPreloader, 
			IObjectHolder documentHolder, 
			IDataImageGenerationSettings settings,
			IPdfActionFileManager pdfActionFileManager)
		{
			// Сбор имён файлов в документе
			Dictionary<string, object> filesInDocument;
			DocumentFileInfo[] srcFiles;
			using( new SystemWaitCursor())
			{
				IFilesSelector filess = new FilesSelector( session.Session, signPreloader, false, FilterFilesExtensions);
				filess.AllowChoiseIfPrefferedFound = true;

				srcFiles = filess.GetSourceFiles( documentHolder.Id, out filesInDocument);
				// When no file is found the user only gets a message, shown while the wait cursor
				// is still active.
				if( srcFiles == null || srcFiles.Length == 0)
				{
					MessageBox.Show( parentWindow, Resource.DocFilesNotFound, 
						Resource.FormationPDFCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}

			// Выбор файла
			GeneratePDFWithSignListForm form = new GeneratePDFWithSignListForm( srcFiles);
			// hide send by mail action
			form.ActionControl.SendByMailHidden = HideSendByMail;
			// SendByMailHidden has to be set before ShowDialog, because PdfActionControl applies
			// it only on Load.
			if( form.ShowDialog( parentWindow) != DialogResult.OK)
			{
				form.Dispose();
				return;
			}

			// The action and the file are read before Dispose, while the dialog's controls still
			// exist.
			PDFActions action = form.ActionControl.SelectedAction;
			DocumentFileInfo selectedFile = form.SelectedFile;
			form.Dispose();
			if( selectedFile == null)
			{
				return;
			}

			// _Generate must be overridden, since the base version throws; the source file's ID is
			// passed on so that an attach-and-delete action deletes that file.
			string destFullFileName = _Generate( session, parentWindow, viewSite, parentForm, settings, filesInDocument, documentHolder, selectedFile);

			// Выполняем опперацию
			pdfActionFileManager.DoActions( action, destFullFileName, selectedFile.FileID);
		}

		protected virtual string _Generate(IJalmeZoSession session, IWin32Window parentWindow, IViewSite viewSite, IForm parentForm, IDataImageGenerationSettings settings, Dictionary<string, object> filesInDocument,
			IObjectHolder documentHolder,
			DocumentFileInfo selectedFile)
		{
			throw new NotImplementedException( "Implement in child class");
		}
		#endregion

		/// <summary>
		/// Допустимые расширения выбираемых файлов документов
		/// </summary>
		public static readonly string[] DEFAULT_DOCUMENT_FILES_EXTS = new string[] { ".docx", ".pdf", ".rtf" };
	}
}
