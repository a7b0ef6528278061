/*
 * Carries out the action chosen for a generated PDF. It can open the file with the shell, put it
 * on the clipboard as a file drop, pass it to the overridable mail method, or add it to the
 * document's inplace attachments form. For the attach-and-delete action it queues the source
 * file's OID and subscribes to the object holder's AfterSave event. After the next successful save
 * to the server, the handler unsubscribes, deletes the queued source files and resets the pending
 * state.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.QRCodes.Plugin;
using System.Collections.Specialized;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.QRCodes.UI
{
	/// <summary>
	/// Базовый класс для обработки результата действий.
	/// </summary>
	public class PdfActionFileManagerBasic
		: IPdfActionFileManager
	{
		#region Поля

		protected IObjectHolder _ObjectHolder;
		protected IInplaceFormCollectionContainer _InplaceFormCollectionContainer;
		protected IViewSite _ViewSite;
		protected IBaseControlWithQuietActivation _BaseControlWithQuietActivation;
		protected bool _NeedDeleteSourceFile;
		protected OID _SourceFileOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		/// <summary>
		/// Source OIDs queued for deletion after the next server save; empty, unspecified and
		/// duplicate OIDs are never added.
		/// </summary>
		private readonly List<OID> _SourceFileOIDs = new List<OID>();

		#endregion

		/// <summary>
		/// All four dependencies are required; any null argument throws ArgumentNullException.
		/// </summary>
		public PdfActionFileManagerBasic( IObjectHolder objectHolder, IInplaceFormCollectionContainer inplaceFormCollectionContainer, IViewSite viewSite,
			IBaseControlWithQuietActivation baseControlWithQuietActivation)
		{
			_ObjectHolder = objectHolder ?? throw new System.ArgumentNullException( "objectHolder");
			_InplaceFormCollectionContainer = inplaceFormCollectionContainer ?? throw new ArgumentNullException( "inplaceFormCollectionContainer");
			_ViewSite = viewSite ?? throw new ArgumentNullException( "viewSite");
			_BaseControlWithQuietActivation = baseControlWithQuietActivation ?? throw new ArgumentNullException( "baseControlWithQuietActivation");
		}

		#region IPdfActionFileManager Members

		public void DoActions( PDFActions actionToPerform, string destPDFFileName, OID sourceFileID)
		{
			if( actionToPerform == PDFActions.OpenFile)
			{
				// Если выбрано откырыть
				System.Diagnostics.Process.Start( destPDFFileName);
			}
			else if( actionToPerform == PDFActions.SaveToClipboard)
			{
				// Копировать в буфер обмена
				System.Windows.Forms.Clipboard.Clear();
				System.Windows.Forms.Clipboard.SetFileDropList( new StringCollection(){ destPDFFileName});
			}
			else if( actionToPerform == PDFActions.SendByEmail)
			{
				// Оправка по почте
				_SendByMail( destPDFFileName, sourceFileID);
			}
			else if( actionToPerform == PDFActions.AttachToDocumentCard ||
				actionToPerform == PDFActions.AttachToDocumentCardAndDeleteBase)
			{
				// Ищем компонент который показывает вложения.
				IInplaceFormView[] forms = _InplaceFormCollectionContainer.FindFormView( AttachmentsInplaceForm.UniqName);
				// Nothing happens, and no message is shown, when the attachments form is missing
				// or found more than once, or when its InplaceForm is not an
				// IAttachmentInplaceForm.
				if( forms != null && forms.Length == 1)
				{
					if( !forms[ 0].WasActivated)
					{
						// An inactive form is activated quietly before its InplaceForm is read.
						_BaseControlWithQuietActivation.DoPerformQuietActivation( forms[ 0]);
					}
					IAttachmentInplaceForm attachForm = forms[ 0].InplaceForm as IAttachmentInplaceForm;
					if( attachForm != null)
					{
						attachForm.AttachmentContainerView.Attachments.Add( destPDFFileName, true);

						if( actionToPerform == PDFActions.AttachToDocumentCardAndDeleteBase)
						{
							_NeedDeleteSourceFile = true;
							_SourceFileOID = sourceFileID;
							// Repeated attach-and-delete calls for the same source queue it only
							// once.
							if( !sourceFileID.IsEmptyOrUnspecified() && !_SourceFileOIDs.Contains( sourceFileID))
								_SourceFileOIDs.Add( sourceFileID);
							// The source is not deleted here; deletion happens only in the
							// AfterSave handler after a successful server save.
							_ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler( _ObjectHolder_AfterSave);
						}
					}
				}
			}
		}

		/// <summary>
		/// Вызывается когда необходимо отправить полученный pdf документ по почте.
		/// </summary>
		protected virtual void _SendByMail( string destPDFFileName, OID sourceFileID)
		{
			// Reached for PDFActions.SendByEmail; the base version throws, so any subclass used
			// with that action must override it.
			throw new NotImplementedException( "Override and implement in child class");
		}
		#endregion

		private void _ObjectHolder_AfterSave( object sender, AfterSaveObjectHolderEventArgs e)
		{
			// A failed save or one not going to the server leaves the handler subscribed and the
			// queue intact, so deletion waits for a later successful server save.
			if( e.Succeeded && e.SavingToServer)
			{
				_ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler( _ObjectHolder_AfterSave);
				if( _NeedDeleteSourceFile &&
					_SourceFileOIDs.Count > 0)
				{
					_ObjectHolder.Session.ObjectDataManager.DeleteObjects( _SourceFileOIDs.ToArray());
				}
				_SourceFileOIDs.Clear();
				_NeedDeleteSourceFile = false;
				_SourceFileOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			}
		}
	}
}
