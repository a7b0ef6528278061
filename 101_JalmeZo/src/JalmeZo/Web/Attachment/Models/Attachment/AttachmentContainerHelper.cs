/*
 * Opens the attachment container of one object and keeps it for the lifetime of the helper. The
 * constructor only stores the session, OID and settings. Initialize opens the object through the
 * session, opens the children container of its attached-files attribute and sets a restriction on
 * it, so AttachmentContainer stays null until Initialize has run. Dispose releases the container
 * first, then the holder it was opened from.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using JalmeZo.Web.Attachment.Helpers;
using System;



namespace JalmeZo.Web.Attachment.Models.Attachment
{
	public class AttachmentContainerHelper:IDisposable
	{
		private readonly IJalmeZoSession _JalmeZoSession;
		private readonly WebClientSettings _WebClientSettings;
		private IObjectHolder _ObjectHolder;
		private IObjectContainer _ObjectContainer;


		public OID ObjectOID { get; private set; }


		public IObjectContainer AttachmentContainer
		{
			get
			{
				return _ObjectContainer;
			}
		}


		public AttachmentContainerHelper(IJalmeZoSession jalmeZoSession, OID objectOID, WebClientSettings webClientSettings)
		{
			_JalmeZoSession = jalmeZoSession;
			_WebClientSettings = webClientSettings;


			ObjectOID = objectOID;
		}



		public void Initialize()
		{
			_LoadContainer();
			_InitializeRestriction();
		}



		/// <summary>
		/// Runs after _LoadContainer and relies on it for a non-null container.
		/// </summary>
		private	void _InitializeRestriction()
		{
			_ObjectContainer.Restriction = AttachmentRestrictionHelper.HiddenAttachmentIgnorRestriction;
		}



		private void _LoadContainer()
		{
			_ObjectHolder = _JalmeZoSession.OpenObject(ObjectOID);
			_ObjectContainer = _ObjectHolder[ObjectWithAttachedFile.Attributes.AttachedFiles.Tag].OpenChildrenObjectsContainer();
		}



		public void Dispose()
		{
			Disposable.TryDisposeAndClear(ref _ObjectContainer);
			Disposable.TryDisposeAndClear(ref _ObjectHolder);
		}


	}
}
