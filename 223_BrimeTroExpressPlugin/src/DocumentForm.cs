/*
 * Fills a properties panel for an e-mail object with the document it carries. Activation loads the
 * organization, gives one acknowledgement sender and one address extractor to both document
 * controls, then looks for a document attachment. If one is found, the cached document is shown
 * directly, or, when the cache holds nothing, a download control is shown. Without an attachment,
 * the no-document panel is shown. The organization must load first, because the acknowledgement
 * sender and the expiry date both come from it; if loading fails, the panel shows the error and
 * stops.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.ErrorUI;
using BrimeTro.Express.Plugin.Ack;




namespace BrimeTro.Express.Plugin
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class DocumentForm :  BasePropertiesControl
    {


        public DocumentForm()
        {
            InitializeComponent();
        }
          /// <summary>
          /// The setter ignores its value, so the icon is always this resource.
          /// </summary>
          public override System.Drawing.Icon FormIcon
        {
            get
            {
                return  Resource.icon_Document;
            }
            set { }
        }

        protected override void ActivateRoutine()
        {
           

            base.ActivateRoutine();

            Organization organization = new Organization();
            // Reset at the start so that the panel from an earlier activation does not remain
            // shown.
            _NoDocumentControl.Visible = false;

            try
            {
                // On failure the message goes into the no-document panel, and nothing below runs.
                organization.Load(Session.Session);
            }
            catch ( Exception ex )
            {
                _NoDocumentControl.Description = ex.Message;
                _NoDocumentControl.HeaderText = Resource.ErrorOccured;
                _NoDocumentControl.Visible = true;
                return;
            }

            // The same instances go to both controls, so the download control and the document
            // control send acknowledgements through one sender.
            var senderAddressExtractor = new SenderAddressExtractor(ObjectHolder);
            var ackSender = new ExpressAckSender(Session.Session, organization);
            
            _DocumentFoundControl.AckSender = ackSender;
            _DocumentFoundControl.EmailID = ObjectHolder.Id;
            _DocumentFoundControl.SenderAddressExtractor = senderAddressExtractor;

            _DocumentControl.AckSender = ackSender;
            _DocumentControl.EmailID = ObjectHolder.Id;
            _DocumentControl.SenderAddressExtractor = senderAddressExtractor;

            var documentDetector = new DocumentDetector(ObjectHolder);

            // The displayer receives both controls and the license expiry date, and it is
            // activated before the attachment search.
            var documentDisplayer = new DocumentDisplayer(_DocumentControl, _DocumentFoundControl,organization.Expires);
            documentDisplayer.ActivateRoutine();

            IObjectDataManager objectDataManager = Session.ObjectDataManager;
            
            IAttach documentAttach;
            // documentAttach is used only when this returns true.
            if (documentDetector.ContainsDocumentAttach(out documentAttach))
            {
               
                // Set only on this branch; DocumentControl needs it only for documents that carry
                // a department ID.
                var correspondentDepartment = new CorrespondentDepartment(objectDataManager);
                _DocumentControl.CorrespondentDepartment = correspondentDepartment;

                DS.OID attachId = documentAttach.ID;
                long attachSize = documentAttach.Size;
                
                var documentCacheManager = new DocumentCacheFolderIncoming(new XMLLoader());
                CachedDocumentInfo cachedDocumentInfo = null;

                try
                {
                    cachedDocumentInfo = documentCacheManager.GetCachedDocumentInfo(documentAttach);

                }
                catch ( Exception ex)
                {
                    // After the error is shown, the cache entry is cleared. Any exception while
                    // clearing is swallowed, so the user sees only the first error.
                    ExceptionForm.ShowException(Resource.ErrorOccuredReloadFormAndTryAgain, ex.ToString(), Resource.ErrorOccured);

                    try
                    {
                        documentCacheManager.ClearCachedDocument(documentAttach);
                    
                    }
                    catch ( Exception)
                    {

                    }

                    return;
                }
                
                try
                {
                    // A null info or a null Document means the cache is empty, not that an error
                    // occurred, so the manual download control is offered instead.
                    if (cachedDocumentInfo != null && cachedDocumentInfo.Document != null)
                    {
                        documentDisplayer.ShowDocument(cachedDocumentInfo.Document, cachedDocumentInfo.FolderForFiles);
                    }
                    else
                    {
                        // Ok, ne chyba, v tento okamzik je cache prazdna (uzivatel to nastavil tak, aby se to nenacitalo
                        // implicitne). Vse probehne pomoci ruční akce.
                        FileDownloader fileDownloader = new FileDownloader(objectDataManager);
                        // The download control receives the attachment ID and size, the info
                        // (which may be null), the downloader and the displayer. It is made
                        // visible before its ActivateRoutine runs.
                        _DocumentFoundControl.AttachID = attachId;
                        _DocumentFoundControl.AttachSize = attachSize;
                        _DocumentFoundControl.DocumentInfo = cachedDocumentInfo;
                        _DocumentFoundControl.FileDownloader = fileDownloader;
                        _DocumentFoundControl.DocumentDisplayer = documentDisplayer;
                        _DocumentFoundControl.Visible = true;
                        _DocumentFoundControl.ActivateRoutine();
                    }
                    
                }
                catch ( Exception ex)
                {
                    ExceptionForm.ShowException(Resource.ErrorOccuredReloadFormAndTryAgain, ex.ToString(), Resource.ErrorOccured);
                    return;
               
                }
                
            }
            else
            {
                // With no document attachment, only the no-document panel is shown and the
                // document controls stay hidden.
                _NoDocumentControl.Visible = true;
            }                   

           
            

        }



        public override void Shutdown()
        {
            // The download control is shut down before the base class shuts down.
            _DocumentFoundControl.Shutdown();
            base.Shutdown();
            
           
        }
    }
}
