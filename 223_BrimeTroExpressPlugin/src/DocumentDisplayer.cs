using System;

namespace BrimeTro.Express.Plugin
{
    internal class DocumentDisplayer : IDocumentDisplayer
    {

        private DocumentControl _DocumentControl;
        private DocumentFoundControl _DocumentFoundControl;
        private DateTime _LicenseExpires;

        /// <summary>
        /// The licence expiry date is fixed at construction and passed to the document control on
        /// every show.
        /// </summary>
        public DocumentDisplayer(DocumentControl documentControl, DocumentFoundControl documentFoundControl, DateTime licenseExpires)
        {
            _DocumentControl = documentControl ?? throw new ArgumentNullException("documentControl");
            _DocumentFoundControl = documentFoundControl ?? throw new ArgumentNullException("documentFoundControl");
            _LicenseExpires = licenseExpires;
        }

        /// <summary>
        /// In order to open correctly document control. Open message with document -> close -> re-open.
        /// </summary>
        public void ActivateRoutine()
        {
            // Hides both controls so nothing from the previously opened message shows until
            // ShowDocument runs.
            _DocumentControl.Visible = false;
            _DocumentFoundControl.Visible = false;
        }

        /// <summary>
        /// Show document or warning if the document is not present.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="folderWithFiles"></param>
        public void ShowDocument(IDocument document, string folderWithFiles)
        {
            bool found = (document != null);

            // The document and folder are assigned even when the document is null, so stale data
            // from an earlier message is cleared.
            _DocumentControl.Document = document;
            _DocumentControl.FolderWithFiles = folderWithFiles;
            _DocumentControl.LicenseExpires = _LicenseExpires;
            _DocumentControl.Visible = found;

            // Exactly one of the two controls is visible: the document view when found, the
            // not-found notice otherwise.
            _DocumentFoundControl.Visible = !found;

            _DocumentControl.ActivateRoutine();
        }
    }
}
