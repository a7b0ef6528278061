/*
 * Hosts a document's signature records inside the object container and drives the two ways of
 * adding them. The sign action marks the current user's signature, and the add action opens a
 * route wizard to pick signers. Both first apply a digital signature to the document when the
 * library setting requires one, and stop if that fails. The helper is created in ActivateRoutine
 * and disposed in Shutdown, and every path that uses it checks it for null. While the wizard
 * dialog is open, the _RouteWizard field holds it, so SaveRoute can read the wizard's points and
 * executors and turn them into signature entries linked to the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.DigitalSignature;
using Dravodor.JalmeZo.DigitalSignature.Sign;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentSignature;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentSignature
{
    /// <summary>
    /// Action keys registered for this form; ActionSign is the one matched in ActionPerform and
    /// UpdateActionsButtons.
    /// </summary>
    public static class ActionNames
    {
        #region Константы

        public static readonly string ActionAdd = "DocumentSignatureInplaceContainerForm.ActionAdd";

        public static readonly string ActionDelete =
            "DocumentSignatureInplaceContainerForm.ActionDelete";

        public static readonly string ActionSign = "DocumentSignatureInplaceContainerForm.ActionSign";

        #endregion
    }

    [Browsable(false)]
    [ToolboxItem(false)]
    public class DocumentSignatureInplaceContainerForm :
        PreviewInplaceContainerForm,
        IRouteWizardSite
    {
        #region Константы

        public static string UniqueName = typeof(DocumentSignatureInplaceContainerForm).FullName;

        #endregion
        #region Закрытые поля

        /// <summary>
        /// Created in ActivateRoutine and disposed and cleared in Shutdown, so it is null before
        /// activation and after shutdown.
        /// </summary>
        private DocumentSignatureHelper _DocumentSignatureHelper;
        /// <summary>
        /// Set only for the lifetime of the wizard dialog in CreateObject and reset in its finally
        /// block, so SaveRoute does nothing outside that window.
        /// </summary>
        private IRouteWizard _RouteWizard;
        private IContainer components;

        #endregion

        #region Конструкторы

        public DocumentSignatureInplaceContainerForm()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Returns null when no object is loaded; otherwise the document's signatures attribute,
        /// whose children are the signature entries shown here.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                    return null;
                return ObjectHolder.Category[DocumentWithSignature.Attributes.DocumentSignatures.
                                                 Tag];
            }
        }

        #region Закрытые свойства

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override string MessageBoxCaption
        {
            get { return Resource.DocumentSignatureInplaceContainerFormName; }
        }

        /// <summary>
        /// Hides the standard delete-object action, so entries are removed through the relabelled
        /// DeleteObjectsReferences action, which DeleteSelectedObjects gates by group.
        /// </summary>
        protected override string[] StandardActionNamesToHide
        {
            get
            {
                return new[]
                           {
                               Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.
                                   ActionDeleteObject
                           };
            }
        }

        #endregion

        #region Перекрытие методов работы с действиями

        /// <summary>
        /// Runs the base setup first so the standard actions exist, then hides Open and relabels
        /// Create and Delete-references as add and delete of signature entries; each step is
        /// skipped if its action is absent.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();


            var openAction = _FindActionByName(ObjectModel.DataRepresentation.View.ObjectContainer.
                                                   InplaceForm.Actions.OpenObjects);
            if (openAction != null)
            {
                openAction.Visible = false;
                openAction.Enabled = false;
            }

            var addAction = _FindActionByName(ObjectModel.DataRepresentation.View.ObjectContainer.
                                                  InplaceForm.Actions.CreateObject);

            if (addAction != null)
            {
                addAction.Text = Resource.ActionAddText;
                addAction.Image = Resource.ImageAdd;
                addAction.Description = Resource.ActionAddDescription;
            }

            var deleteAction = _FindActionByName(
                ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.
                    DeleteObjectsReferences);

            if (deleteAction != null)
            {
                deleteAction.Text = Resource.ActionDeleteText;
                deleteAction.Description = Resource.ActionDeleteDescription;
                deleteAction.Image = Resource.ImageDelete;
            }
        }

        /// <summary>
        /// Yields null while no action manager exists, so every caller null-checks the result.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            return _ActionManager == null ? null : _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Opens the library object with only the one attribute loaded and reads its flag; a
        /// missing or non-existent value counts as false. Each read opens the object again.
        /// </summary>
        private bool _AgreeRequiredDocumentDigitalSign
        {
            get
            {
                using (
                    var libraryObject = Session.OpenObject(ExternalModules.EDMS.Library.Schema.Library.Objects.LibraryOID,
                                                           ExternalModules.EDMS.Library.Schema.Library.Attributes.
                                                               DocumentSignRequiresDigitalSignature.
                                                               Tag)
                    )
                {
                    var param = libraryObject[ExternalModules.EDMS.Library.Schema.Library.Attributes.
                                                  DocumentSignRequiresDigitalSignature.Tag];

                    if (param != null && param.Exists)
                        return param.BoolValue;
                }
                return false;
            }
        }

        /// <summary>
        /// Refuses with an information box if the helper reports an existing signature. Otherwise
        /// the optional digital signature must succeed before SignDocument records the signature,
        /// and any failure in that first block returns without recording.
        /// </summary>
        private void _ActionSign_Perform()
        {
            using (new SystemWaitCursor())
            {
                if (_DocumentSignatureHelper.IsAlreadySigned)
                {
                    MessageBox.Show(Resource.AlreadySigned, MessageBoxCaption,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                try
                {
                    if (_AgreeRequiredDocumentDigitalSign)
                    {
                        // The document is reopened by Id into a separate holder that this using
                        // block disposes, and TestSign runs before Sign.
                        var id = ObjectHolder.Id;
                        using (var objectHolder = Session.OpenObject(id))
                        {
                            var manager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(
                                Session);
                            manager.TestSign();
                            manager.Sign(objectHolder, OID.Unspecified, false);
                        }
                    }
                }
                catch (CryptographyException ex)
                {
                    // Cryptography errors flagged DisplayingNotRequired end the action silently;
                    // all others are shown.
                    if (!ex.Status.HasFlag(Dravodor.JalmeZo.Cryptography.Inter.ExceptionStatus.DisplayingNotRequired))
                        ExceptionForm.ShowException(ex.Message, ex.ToString(), Text);
                    return;
                }
                catch (AccessDenied ex)
                {
                    AccessDeniedForm.ShowForm(ObjectHolder.Session, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions.ExceptionHelper.GetExceptionMessage(ex, Session), ex.ToString(),
                                                Resource.ActionSignDescription);
                    return;
                }


                // Errors from recording the signature are shown by type. DS.AccessDenied and lock
                // errors are caught before the general AccessDenied and Exception handlers.
                try
                {
                    _DocumentSignatureHelper.SignDocument();
                }
                catch (DS.AccessDenied e)
                {
                    ExceptionForm.ShowException(Resource.AccessDenied, e.StackTrace,
                                                Resource.ActionSignText);
                }
                catch (JalmeZoObjectLockedException exception)
                {
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UIException.ShowJalmeZoObjectLockedException(ObjectHolder.Session, exception,
                                                                 Resource.AccessDenied);
                }
                catch (AccessDenied exception)
                {
                    AccessDeniedForm.ShowForm(this, ObjectHolder.Session, exception);
                }
                catch (Exception e)
                {
                    ExceptionForm.ShowException(e, Resource.ActionSignText);
                }
            }
        }

        #endregion
        #region Перекрытие методов отображения, скрытия

        /// <summary>
        /// Applies the same digital-signature precondition as the sign action, then runs the route
        /// wizard so the operator can choose signers. The wizard calls back into SaveRoute through
        /// IRouteWizardSite, because WizardSite is set to this form.
        /// </summary>
        public override void CreateObject()
        {
            using (new SystemWaitCursor())
            {
                try
                {
                    if (_AgreeRequiredDocumentDigitalSign)
                    {
                        var id = ObjectHolder.Id;
                        using (var objectHolder = Session.OpenObject(id))
                        {
                            var manager = new Dravodor.JalmeZo.DigitalSignature.
                                Sign.Manager(Session);
                            manager.TestSign();
                            manager.Sign(objectHolder, OID.Unspecified, false);
                        }
                    }
                }
                catch (CryptographyException ex)
                {
                    if (!ex.Status.HasFlag(Dravodor.JalmeZo.Cryptography.Inter.ExceptionStatus.DisplayingNotRequired))
                        ExceptionForm.ShowException(ex.Message, ex.ToString(), Text);
                    return;
                }
                catch (AccessDenied ex)
                {
                    AccessDeniedForm.ShowForm(ObjectHolder.Session, ex);
                    return;
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions.ExceptionHelper.GetExceptionMessage(ex, Session), ex.ToString(),
                                                Resource.ActionSignDescription);
                    return;
                }

                try
                {
                    using (IRouteWizard wizard = ViewSite.BusinessLogic.CreateRouteWizard())
                    {
                        var persistComponentSettings = wizard as IPersistComponentSettings;
                        IJalmeZoSession mainSession = ObjectHolder.Session;
                        _RouteWizard = wizard;

                        // Route points are created in the helper's signature entry storage, under
                        // its Entries attribute, with the category that this container holds.
                        wizard.RouteObject = _DocumentSignatureHelper.SignEntryStorage;
                        wizard.WizardSite = this;
                        wizard.Caption = Resource.ActionAddDescription;
                        wizard.Session = mainSession;
                        wizard.DepartmentControl.MultiSelect = true;


                        // Only members of the document-signing authority group can be picked.
                        wizard.DepartmentControl.RestrictUserGroup =
                            Groups.AuthorityDocumentsSign.OID;
                        wizard.DepartmentControl.ShowAddressBooks = false;
                        wizard.CanCreatePointToMySelf = true;
                        wizard.RoutePointsCategory = ObjectContainerControl.ObjectContainer.
                                                         ContainerAttribute.ContainedCategory;
                        wizard.RoutePointContainerAttribute =
                            _DocumentSignatureHelper.SignEntryStorage.Category[
                                SignaturesStorage.Attributes.Entries.Tag];
                        wizard.ShowStartRoutePage = false;

                        // Employees who already signed are hidden, so the same person cannot be
                        // chosen twice.
                        wizard.DepartmentControl.HiddenUsers =
                            _DocumentSignatureHelper.EmployeesOIDsWhoSignedDocument;


                        // Settings are keyed by this form's full type name, loaded before the
                        // dialog and saved after it closes.
                        if (persistComponentSettings != null)
                        {
                            persistComponentSettings.SettingsKey = GetType().FullName;
                            persistComponentSettings.LoadComponentSettings();
                        }

                        wizard.WizardMasterForm.ShowDialog();

                        if (persistComponentSettings != null)
                            persistComponentSettings.SaveComponentSettings();
                    }
                }
                catch (JalmeZoObjectLockedException exception)
                {
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UIException.ShowJalmeZoObjectLockedException(ObjectHolder.Session, exception,
                                                                 Resource.AddingEntries);
                }
                finally
                {
                    _RouteWizard = null;
                }
            }
        }

        /// <summary>
        /// Does nothing when the container has no attribute. IsUserInGroups returns one result per
        /// group passed, so [0] is the answer for the single operators group; non-operators get a
        /// warning and nothing is deleted.
        /// </summary>
        public override void DeleteSelectedObjects()
        {
            if (ObjectContainerControl.ContainerAttribute == null)
                return;

            if (!ObjectHolder.Session.IsUserInGroups(
                new[] { Groups.DocumentsSignatureOperators.OID })[ 0 ])
            {
                MessageBox.Show(Resource.NoRightsForDeleteRecordAboutSignatureDocument,
                                Resource.DocumentSignatureInplaceContainerFormName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            base.DeleteSelectedObjects();
        }

        /// <summary>
        /// The helper is built after the base activation so that ObjectHolder is the activated
        /// document.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            _DocumentSignatureHelper =
                new DocumentSignatureHelper(ObjectHolder);
        }

        /// <summary>
        /// The caption embeds the container attribute's display name into the RemovingObjects
        /// format string.
        /// </summary>
        protected override string DeleteObjectsMessageBoxCaption
        {
            get
            {
                return string.Format(Resource.RemovingObjects,
                                     ObjectContainerControl.ContainerAttribute.DisplayName);
            }
        }

        /// <summary>
        /// Actions keep their base state until the container, sign action and helper all exist and
        /// the form is activated. For a new, unsaved document, sign, add and delete are all
        /// disabled.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            var signAction = _FindActionByName(ActionNames.ActionSign);
            var addAction = _FindActionByName(ObjectModel.DataRepresentation.View.ObjectContainer.
                                                  InplaceForm.Actions.CreateObject);
            var deleteAction =
                _FindActionByName(
                    ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.
                        DeleteObjectsReferences);
            var moveAction = _FindActionByName(ObjectModel.DataRepresentation.View.ObjectContainer.
                                                   InplaceForm.Actions.MoveToFolder);

            if (ObjectContainerControl == null || signAction == null
                || _DocumentSignatureHelper == null)
            {
                return;
            }

            if (!Activated)
                return;

            if (IsNew)
            {
                signAction.Enabled = false;
                if (addAction != null)
                    addAction.Enabled = false;
                if (deleteAction != null)
                    deleteAction.Enabled = false;
                return;
            }


            // Signing follows the signing-authority group, while add and delete follow the
            // operators group; delete also needs at least one selected row (first selected index 0
            // or above).
            signAction.Enabled = _DocumentSignatureHelper.IsUserHaveAuthorityDocumentsSign;

            var selected = ObjectContainerControl.Selection.GetFirstSelectedIndex() >= 0;

            if (addAction != null)
                addAction.Enabled = _DocumentSignatureHelper.IsUserDocumentsSignatureOperators;

            if (deleteAction != null)
                deleteAction.Enabled = selected &&
                                       _DocumentSignatureHelper.IsUserDocumentsSignatureOperators;

            // Move-to-folder is hidden only on this final path, not on the early returns.
            if (moveAction != null)
                moveAction.Visible = false;
        }

        #endregion
        #region IRouteWizardSite

        /// <summary>
        /// Always true.
        /// </summary>
        public bool CustomSaving
        {
            get { return true; }
        }

        public void OnBeforeSave(IProgressInfo progressInfo)
        {
        }

        public void OnAfterSave(bool completed)
        {
        }

        /// <summary>
        /// Counts one progress step even when it returns early. Starts from the route points the
        /// wizard already saved, optionally fans the template out to every executor, then attaches
        /// all collected entries to the document in one AddChildren call.
        /// </summary>
        public void SaveRoute(IProgressInfo progressInfo)
        {
            progressInfo.DoStep();
            if (_RouteWizard == null
                || _DocumentSignatureHelper == null)
                return;

            // BeginTransactionIfNotExist may return null; Commit runs only when a transaction
            // object was returned.
            using (ITransaction trans = Session.TransactionManager.BeginTransactionIfNotExist())
            {
                var listCreatedPointsOids = new List<DS.OID>();
                listCreatedPointsOids.AddRange(_RouteWizard.SavedRoutePointsOIDs);

                #region Применение ко всем исполнителям

                // The display-name date comes from the first saved point's SignatureDate, stored
                // as a file time and converted to local time. If no point was saved or the
                // property is missing, DateTime.Now at this moment is used.
                if (_RouteWizard.ApplyToAllExecutors)
                {
                    DateTime registratingDate = DateTime.Now;

                    if (listCreatedPointsOids != null && listCreatedPointsOids.Count > 0)
                    {
                        var prop =
                            ObjectHolder.Session.ObjectDataManager.GetProperties(
                                listCreatedPointsOids[ 0 ],
                                Signature.Attributes.SignatureDate.Tag);

                        if (prop != null && prop.Length > 0 &&
                            DS.TPropertyTagExtensions.IsEquals(prop[ 0 ].PropertyTag,
                                Signature.Attributes.SignatureDate.Tag))
                        {
                            registratingDate =
                                DateTime.FromFileTime(prop[ 0 ].Value.GettVal()).ToLocalTime();
                        }
                    }


                    var template = _RouteWizard.NewRoutePointTemplateObject;

                    RoutePointExecutor[] executors = _RouteWizard.TemplateRoutePointExecutors2;

                    var arr = new DS.OID[executors.Length];
                    // An executor with an empty or unspecified ID throws before any entry is
                    // created in this branch.
                    for (int i = 0; i < executors.Length; ++i)
                    {
                        RoutePointExecutor executorOID = executors[ i ];

                        if (DS.OIDExtensions.IsEmptyOrUnspecified(executorOID.ExecutorID))
                            throw new ApplicationException(
                                "exec.ExecutorID.IsEmptyOrUnspecified - report to developer!");

                        arr[ i ] = executorOID.ExecutorID;
                    }

                    // A new, unsaved template is copied into a fresh entry per executor, and the
                    // executor is then applied through the helper. For example, 3 executors give 3
                    // saved entries appended to the list.
                    if (template.IsNew)
                    {
                        for (int i = 0; i < arr.Length; ++i)
                        {
                            using (
                                var resultObject =
                                    _DocumentSignatureHelper.SignEntryStorage.CreateObject(
                                            _RouteWizard.RoutePointContainerAttribute,
                                            _RouteWizard.RoutePointsCategory)
                                )
                            {
                                template.CopyTo(resultObject);

                                ApplyRoutePointExecutor(resultObject, arr[ i ]);

                                resultObject.SaveChanges();

                                listCreatedPointsOids.Add(resultObject.Id);
                            }
                        }
                    }
                    else if (arr.Length > 0)
                    {
                        var linkedOids = new List<DS.OID>();
                        var properties = new List<DS.ObjectProperty[]>();
                        for (int i = 0; i < arr.Length; ++i)
                        {
                            linkedOids.Add(template.Id);
                            properties.Add(new[]
                                               {
                                                   ObjectPropertyBuilder.Create(arr[ i ],
                                                                                Signature.
                                                                                    Attributes.
                                                                                    SignatureAuthor
                                                                                    .Tag),
                                                   ObjectPropertyBuilder.Create(
                                                       DocumentSignatureHelper.
                                                           GetFormattedDisplayName(
                                                               ObjectHolder.Session.GetObjectDisplayName
                                                                   (arr[ i ]),
                                                               registratingDate),
                                                       PropertyTags.DisplayName)
                                               });
                        }

                        var copied = template.Session.ObjectDataManager.CopyObjects(
                            linkedOids.ToArray(), _DocumentSignatureHelper.SignEntryStorage.Id,
                            _RouteWizard.RoutePointContainerAttribute.Tag);

                        template.Session.ObjectDataManager.SetProperties(
                            copied, properties.ToArray());

                        listCreatedPointsOids.AddRange(copied);
                    }
                }

                #endregion

                // The AddChildren call is skipped when no entry was created or saved.
                if (listCreatedPointsOids.Count > 0)
                {
                    ObjectHolder.Session.ObjectDataManager.AddChildren(ObjectHolder.Id,
                                                                       ObjectContainerControl.
                                                                           ObjectContainer.
                                                                           ContainerAttribute.Tag,
                                                                       listCreatedPointsOids.
                                                                           ToArray());
                }

                if (trans != null)
                    trans.Commit();
            }
        }

        /// <summary>
        /// On route point pages, the close-after-finish and start-route options are hidden, since
        /// no route is started from here.
        /// </summary>
        public void OnPageLoad(object pageObject, IForm pageForm)
        {
            var routePointPage = pageObject as RoutePointFormPage;
            if (routePointPage != null)
            {
                routePointPage.CloseMainFormAfterWizardFinishedVisible = false;
                routePointPage.StartRouteOnFinishVisible = false;
            }
        }

        /// <summary>
        /// Always returns true without changing the point.
        /// </summary>
        public bool ApplyRoutePointAuthor(IObjectHolder routePointObject,
                                          DS.OID authorOID)
        {
            return true;
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Disposes the helper and clears the field through the ref argument, which the null
            // checks elsewhere rely on.
            Disposable.TryDisposeAndClear(ref _DocumentSignatureHelper);
        }

        /// <summary>
        /// Returns false when the helper does not exist; otherwise the helper sets the executor on
        /// the point.
        /// </summary>
        public bool ApplyRoutePointExecutor(IObjectHolder routePointObject,
                                            DS.OID executorOID)
        {
            if (_DocumentSignatureHelper == null)
                return false;

            _DocumentSignatureHelper.ApplyRoutePointExecutor(routePointObject, executorOID);
            return true;
        }

        #endregion
        #region Перекрытый метод выполнения действия

        /// <summary>
        /// The base class handles every action first; only ActionSign is additionally handled here.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionNames.ActionSign)
            {
                _ActionSign_Perform();
                return;
            }
        }

        #endregion

        #region Члены IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DocumentSignatureInplaceContainerForm));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "DocumentSignatureInplaceContainerForm";
            ResumeLayout(false);
        }
    }
}
