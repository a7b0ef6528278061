/*
 * Connects a create-version dialog to the shared version-creation logic of the base helper. The
 * constructor hooks the form's Shown and Closing events and sets the captions. Shown runs
 * initialization and fills in the version text. Closing with an OK result notifies listeners
 * first, then creates the version inside a progress form and a transaction; if anything fails, the
 * form stays open and the error is shown. Assigning either attachment container also passes it to
 * the matching dialog view, and Dispose unhooks the events and shuts the dialog down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.Versioning.Plugin.Data;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;
using OID = DS.OID;

namespace Dravodor.JalmeZo.Versioning.Plugin.Documents.Forms.NewVersionDialog
{
    public class NewVersionHelper : NewDataVersionHelper
    {
        /// <summary>
        /// The dialog is dereferenced right away, so it must not be null; the two handlers attached
        /// here are detached again in Dispose.
        /// </summary>
        public NewVersionHelper(ICreateVersionDialog dialog, IObjectHolder documentObject)
            : base(documentObject)
        {
            Dialog = dialog;
            // Initialization is deferred until the form is first shown, so it runs under a wait
            // cursor while the form is visible.
            Dialog.Form.Shown += new EventHandler(Form_Shown);
            Dialog.Form.Closing += new CancelEventHandler(Form_Closing);
            
            Dialog.Form.StartPosition = FormStartPosition.CenterParent;
            //Felirat beállítása
            Dialog.PreviewGroupBox.Text = Resources.NewVersionPreviewGroupBox;
            Dialog.ProjectGroupBox.Text = Resources.NewVersionProjectGroupBox;
            Dialog.UserGroupBox.Text = Resources.NewVersionUsersGroupBox;
            Dialog.BottomLabel.Text = Resources.NewVersionBottomLabel;
            Dialog.NoFormMessage = Resources.NewVersionNoFormMessage;
        }

        public ICreateVersionDialog Dialog { get; set; }

        public override IObjectContainer ProjectContainer
        {
            get
            {
                return base.ProjectContainer;
            }
            set
            {
                // The base state and the dialog's project view are updated together, so both work
                // on the same container instance.
                base.ProjectContainer = value;
                Dialog.ProjectsAttachmentContainerView.ObjectContainer = value;
            }
        }

        public override IObjectContainer UserContainer
        {
            get
            {
                return base.UserContainer;
            }
            set
            {
                // Same pairing as the project container, for the users' attachment view.
                base.UserContainer = value;
                Dialog.UsersAttachmentContainerView.ObjectContainer = value;
            }
        }

        #region Events

        void Form_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Any dialog result other than OK lets the form close without creating a version.
                if (Dialog.Form.DialogResult != DialogResult.OK)
                {
                    return;
                }
                using (new SystemWaitCursor())
                {
                    // The notification runs before creation; if it throws, creation is skipped and
                    // the catch below keeps the dialog open.
                    _AdviseBeforeVersionCreate();
                    _CreateNewVersionWithProgressForm();
                }
            }
            catch (Exception ex)
            {
                //The dialog stays open if the version creation failed
                e.Cancel = true;
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.MessageBoxCaption);
            }
        }

        //Execute() it in a ProgressForm
        private void _CreateNewVersionWithProgressForm()
        {
            // This holds any exception from the delegate so it can be rethrown after the progress
            // form returns, which brings it to Form_Closing's catch and cancels the close.
            Exception error = null;
            // Manual progress is used because the delegate sets the percentage itself at each
            // stage: 0, 20, 40, 60, 80, then 90.
            var progressExecutor = new ProgressExecutor
                               {
                                   ManualProgress = true, 
                                   Progress = 0,
                                   Text = Resources.MessageBoxCaption,
                                   ProgressString = Resources.ProgressStage1,
                                   ShowStopButton = true
                               };
            FontApplier.ApplyFont(progressExecutor.ProgressForm.Form);
            progressExecutor.ExecuteWithProgressForm(null, () =>
            {
                try
                {
                    // The later null check shows this call may give no transaction; in that case
                    // nothing is committed here.
                    using (var transaction = DocumentObject.Session.TransactionManager.BeginTransactionIfNotExist())
                    {
                        //Create Version object
                        progressExecutor.Progress = 0;
                        progressExecutor.ProgressString = Resources.ProgressStage1;
                        // The version object is created first because every later step works on
                        // the new version.
                        _CreateNewVersionOID(Dialog.DescriptionTextBox.Text);

                        var projectAttachments = Dialog.SelectedProjectFiles;
                        var userAttachments = Dialog.SelectedUserFiles;
                        
                        //Remove old project attachment stream from the newVersion
                        if (ProjectContainer != null)
                        {
                            // The container is rewound to its start before its contents are
                            // compared with the current project selection.
                            ProjectContainer.Position = 0;
                            //Attachments to delete from the copy
                            //If there is an attachment, that was created on this dialog, but inside it was deleted, it shouldn't delete it from the copy
                            //Delete them from the copy too, but only in ObjectModel, not from the Stream
                            var attachmentsToDelete = _GetAttachmentsToDelete(projectAttachments);

                            progressExecutor.Progress = 20;
                            progressExecutor.ProgressString = Resources.ProgressStage2;
                            _RemoveAttachments(attachmentsToDelete);
                        }

                        //Update project attachments
                        progressExecutor.Progress = 40;
                        progressExecutor.ProgressString = Resources.ProgressStage3;
                        // A null or empty selection skips this step.
                        if (projectAttachments != null && projectAttachments.Length > 0)
                        {
                            for (int i = 0; i < projectAttachments.Length; i++)
                            {
                                IAttachment attachment = null;
                                // Selected ids that have no entry in the view's attachment map are
                                // skipped without error.
                                if (Dialog.ProjectsAttachmentContainerView.Attachments.TryGetValue(projectAttachments[i], out attachment))
                                {
                                    // Only changed attachments are written, so unchanged ones keep
                                    // their stored state.
                                    if (attachment.Dirty)
                                    {
                                        //Save is needed, because the new version should have the changed state
                                        attachment.Save();
                                    }
                                }
                            }
                        }

                        var oldUserIds = new List<OID>();
                        var newUserIds = new List<OID>();
                        // The dictionary serves as a set keyed by OID with a matching comparer, so
                        // duplicate ids collapse into one entry.
                        var oldUserIdsNotNew = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                        //Update user attachments:
                        //-for selected Objects, save the stream, and copy them with the version
                        //-for non selected Objects, delete relation only
                        if (userAttachments != null && userAttachments.Length > 0)
                        {
                            for (int i = 0; i < userAttachments.Length; i++)
                            {
                                IAttachment attachment = null;
                                if (Dialog.UsersAttachmentContainerView.Attachments.TryGetValue(userAttachments[i], out attachment))
                                {
                                    if (attachment.Dirty)
                                    {
                                        // A changed user attachment becomes a new object in the
                                        // attachments container, with the same category as the
                                        // original.
                                        var newObject = DocumentObject.CreateObject(this.AttachmentsContainerAttribute, attachment.ObjectHolder.Category);
                                        //Save is needed, because the new version should have the changed state
                                        attachment.SyncStreamToObjectHolder();
                                        // The stream is synced into the holder first so that the
                                        // partial copy carries the current content.
                                        attachment.ObjectHolder.PartialCopyTo(newObject);
                                        newObject.SaveChanges();
                                        // Both ids are added together, so the same index in
                                        // oldUserIds and newUserIds pairs an original with its
                                        // copy.
                                        oldUserIds.Add(attachment.ObjectHolder.Id);
                                        newUserIds.Add(newObject.Id);
                                    }
                                    else
                                    {
                                        //We need to remove relations, those that are not marked with isNew
                                        oldUserIdsNotNew[userAttachments[i]] = null;
                                    }
                                }
                            }
                        }

                        //Objects to copy into the new version
                        //Remove those user objects, that are not marked isNew, but not selected any more.
                        progressExecutor.Progress = 60;
                        progressExecutor.ProgressString = Resources.ProgressStage4;
                        // The selected, unchanged user ids become the removal list passed on with
                        // the old-to-new id pairs.
                        var userIdsToRemove = Sets.GetKeyArray(oldUserIdsNotNew);
                        _CopyObjectAndSetProperties(userIdsToRemove, oldUserIds, newUserIds);

                        progressExecutor.Progress = 80;
                        progressExecutor.ProgressString = Resources.ProgressStage7;
                        // The commit happens only when this method opened the transaction.
                        if(transaction != null)
                            transaction.Commit();
                    }
                    //Reminder s etc.
                    progressExecutor.Progress = 90;
                    progressExecutor.ProgressString = Resources.ProgressStage6;
                    // The created-version notice runs after the transaction block has been
                    // disposed.
                    _AdviseVersionCreated();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            if (error != null)
                throw error;
        }

        void Form_Shown(object sender, EventArgs e)
        {
            //Show waiting cursor until initialization
            using (new SystemWaitCursor())
            {
                Initialize();
                // The version text is read only after Initialize has run.
                Dialog.VersionTextBox.Text = VersionText;
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Detaching with new delegate instances works because delegates compare equal by target
        /// and method. Setting Dialog to null makes a second call skip the dialog cleanup, while
        /// base.Dispose runs on every call.
        /// </summary>
        public override void Dispose()
        {
            if (Dialog != null)
            {
                Dialog.Form.Shown -= new EventHandler(Form_Shown);
                Dialog.Form.Closing -= new CancelEventHandler(Form_Closing);
                Dialog.Shutdown();
                Dialog = null;
            }
            base.Dispose();
        }

        #endregion
    }
}
