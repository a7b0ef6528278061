/*
 * Shows one received document inside a user control: sender line, registration details or an
 * acknowledgement notice, content text, a read-only file list, a license-expiry warning and a link
 * that opens a folder of files. The caller sets the properties first and then calls
 * ActivateRoutine, which reads them and sets up the child controls. With no Document set,
 * activation changes nothing. If the document has a sender department ID, CorrespondentDepartment
 * must be set or activation throws. Errors from opening the folder are shown in a dialog rather
 * than passed up.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ObjectModel;
using BrimeTro.Client.Components;
using Dravodor.FUIS.ErrorUI;

using BrimeTro.Express.Plugin.Ack;

namespace BrimeTro.Express.Plugin
{
    public partial class DocumentControl : UserControl
    {
        /// <summary>
        /// Passed on to the acknowledgement control only for normal documents, never for
        /// acknowledgement messages.
        /// </summary>
        internal IExpressAckSender AckSender { get; set; }

        internal ISenderAddressExtractor SenderAddressExtractor { get; set; }

        /// <summary>
        /// ID of the e-mail object that carries the document, handed to the acknowledgement control
        /// together with the sender.
        /// </summary>
        internal DS.OID EmailID { get; set; }

        
        /// <summary>
        /// Folder opened by the link; a null or empty value produces an error dialog instead of
        /// opening anything.
        /// </summary>
        internal String FolderWithFiles { get; set; }
        internal IDocument Document { get; set; }


        internal ICorrespondentDepartment CorrespondentDepartment { get; set; }
        /// <summary>
        /// Expiry date that Expiration.IsWarningRequired checks to decide whether the warning is
        /// shown.
        /// </summary>
        internal DateTime LicenseExpires { get;set;}
        public DocumentControl()
        {
            InitializeComponent();
        }



        public void ActivateRoutine()
        {
            // With no document the child controls keep whatever a previous activation left in
            // them.
            if ( Document == null )
            {
                return;
            }
            // Hidden first so that a later activation, once no warning is required, also removes
            // an earlier warning.
            _LicenseExpiredControl.Visible = false;
            if ( Expiration.IsWarningRequired(LicenseExpires))
            {
                _LicenseExpiredControl.SetExpireDate(LicenseExpires);
                _LicenseExpiredControl.Visible = true;
            }
            
            // Sender 
            _LabelFrom.Text = String.Format(Resource.FromOrg, Document.FromOrganization);
            
            // Zprava o prijeti
            if ( Document.MessageType == MsgType.Acknowledgement)
            {
                // An acknowledgement has no files and cannot itself be acknowledged, so the file
                // list, folder link and acknowledgement control are all hidden.
                _LabelRegistrationInfo.Text = Resource.ThisIsAckDescription;
                _FilesControl.Visible = false;
                _LinkLabelClickToOpenFolderWithFiles.Visible = false;
                _RegAckControl.Visible = false;
            }
            else // Normalni dokument
            {
                _LabelRegistrationInfo.Text = String.Format(Resource.RegInfo, Document.RegNumber, Document.RegDate);
                _FilesControl.Visible = true;
                _LinkLabelClickToOpenFolderWithFiles.Visible = true;
                _RegAckControl.Visible = true;
                // Initialized only here, so the acknowledgement control gets no document when the
                // message is an acknowledgement.
                _RegAckControl.Initialize(Document, EmailID, AckSender, SenderAddressExtractor);
                
            }

            // Identifikace oddeleni
            if (!String.IsNullOrEmpty(Document.FromDepartmentID))
            {
                // A department ID cannot be resolved without the lookup, so activation stops with
                // an exception.
                if (CorrespondentDepartment == null) throw new ApplicationException("CorrespondentDepartment == null");

                

                var departmentCatalougeNotation = CorrespondentDepartment.GetCorrespondentDepartmentByID(Document.FromOrgID, Document.FromDepartmentID);
                // The department is added only when its looked-up name differs from the
                // organization name; if the lookup returns exactly FromOrganization, the label
                // keeps the organization-only text set above.
                if (departmentCatalougeNotation != Document.FromOrganization)
                {
                    _LabelFrom.Text = String.Format(Resource.FromOrgAndDepartment,
                        Document.FromOrganization,
                        departmentCatalougeNotation);
                }
                
            }


            _TextBoxContent.Text = Document.Content;

            // Set before Initialize so the file list opens in view-only mode.
            _FilesControl.AllowAddRemoveFiles = false;
            _FilesControl.Initialize(Document.Files);
        }

        private void _LinkLabelClickToOpenFolderWithFiles_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Thrown inside the try so a missing folder reaches the same error dialog as a
                // failing Process.Start.
                if ( String.IsNullOrEmpty(FolderWithFiles)) throw new ApplicationException("FolderWithFiles unspecified");
            
                Process.Start(FolderWithFiles);
            }
            catch ( Exception ex )
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resource.ErrorOccured);
            }

        }


    }
}
