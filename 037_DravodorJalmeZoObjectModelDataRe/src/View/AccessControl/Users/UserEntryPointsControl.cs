/*
 * Edits three object references held as properties of one object: the entry point, the auxiliary
 * (system) folder and the private entry point, each shown by display name in a read-only text box.
 * The host first calls LoadObject or InitNewObject, and Activate then reads the three properties
 * once and fills the boxes. Each "choose" button opens a modal object tree, stores the picked
 * holder, marks only that reference dirty and raises DirtyChanged. Save writes only the dirty,
 * non-null references in one SetProperties call, SaveCompleted clears the flags, and QueryShutdown
 * prompts for or forces a save while anything is dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DS;

using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class UserEntryPointsControl : UserControl, IInplaceForm, IPersistObject
    {
        /// <summary>
        /// Key for this control's Events list. Being static, one key serves every instance, while
        /// each control keeps its own handler list.
        /// </summary>
        static object _DirtyChangedKey = new object();

        public const string UniqueName = "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E61}";

        #region Private Fields

        /// <summary>
        /// Guards Activate so the server read happens once per LoadObject or InitNewObject, both of
        /// which reset it to false.
        /// </summary>
        bool _Loaded;
        /// <summary>
        /// True after InitNewObject; while set, Activate skips the server read because a new object
        /// has no stored references yet. LoadObject, SaveCompleted and _ResetAll clear it.
        /// </summary>
        bool _IsNew;

        /// <summary>
        /// Object whose properties are edited; its Session serves reads, writes and the browser. It
        /// is null before LoadObject/InitNewObject and after Shutdown, and the button handlers
        /// return early in that state.
        /// </summary>
        IObjectHolder _Object;
        /// <summary>
        /// Used by QueryShutdown to run the save through the host rather than calling Save
        /// directly.
        /// </summary>
        IObjectSite _ObjectSite;

        /// <summary>
        /// Each holder/flag pair works the same way: the holder is the current selection and the
        /// flag marks a change not yet saved. Save writes the property only when both are set.
        /// </summary>
        IObjectHolder _UserSystemFolderObject;
        bool _UserSystemFolderDirty = false;

        IObjectHolder _UserPrivateFolderObject;
        bool _UserPrivateFolderDirty = false;

        IObjectHolder _UserEntryPointObject;
        bool _UserEntryPointDirty = false;

        /// <summary>
        /// Set by SetSite; _ChooseObject returns null while it is unset.
        /// </summary>
        IViewSite _FormSite;

        /// <summary>
        /// Hand-off slot between selectForm_OnObjectChoosed and _ChooseObject while the modal
        /// browser is open; it is cleared before and after each dialog.
        /// </summary>
        IObjectHolder _ChoosedObject;

        OID _AdminOID = ApplicationServer.Converters.OID.FromString(" 00000000C414898D5BDE4C03923DADFA1A171F30");

        #endregion

        #region Construction

        public UserEntryPointsControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Private Implementation

        /// <summary>
        /// Called by Shutdown. It drops the object, its site and all three selections and flags,
        /// and restores placeholder text in the entry point and system folder boxes. _Loaded is
        /// left as it is; LoadObject or InitNewObject clear it before the next Activate.
        /// </summary>
        void _ResetAll()
        {
            _IsNew = false;

            _Object = null;
            _ObjectSite = null;

            _UserPrivateFolderObject      = null;
            _UserPrivateFolderDirty       = false;
            _UserSystemFolderObject       = null;
            _UserEntryPointObject         = null;
            _UserEntryPointDirty          = false;
            _UserSystemFolderDirty        = false;

            _UserEntryPointTextBox.Text   = ObjectModel.Properties.Resources.UserManagmentEntryPointNotSpecified;
            _UserSystemFolderTextBox.Text = ObjectModel.Properties.Resources.UserManagmentSystemFolderNotSpecified;
        }

        /// <summary>
        /// Sets all three flags to one value and raises DirtyChanged even if nothing changed, so
        /// the host re-reads Dirty.
        /// </summary>
        void _SetDirty(bool dirty)
        {
            _UserEntryPointDirty   = dirty;
            _UserSystemFolderDirty = dirty;
            _UserPrivateFolderDirty = dirty;
            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        #endregion

        #region IForm Members

        /// <summary>
        /// The getter returns a fixed resource icon and the setter discards its value.
        /// </summary>
        public System.Drawing.Icon FormIcon
        {
            get
            {
                return Properties.Resources.IconShareDocuments;
            }

            set
            {
            }
        }

        #endregion

        #region IPluggableViewForm Members

        public Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// The placeholders are written first so that any reference that is absent or not matched
        /// below keeps its "not specified" text.
        /// </summary>
        public void Activate()
        {
            if (_Loaded)
            {
                return;
            }

            _UserEntryPointTextBox.Text   = ObjectModel.Properties.Resources.UserManagmentEntryPointNotSpecified;
            _UserSystemFolderTextBox.Text = ObjectModel.Properties.Resources.UserManagmentSystemFolderNotSpecified;
            _UserPrivateFolderTextBox.Text = ObjectModel.Properties.Resources.UserManagmentEntryPointNotSpecified;

            if (!_IsNew)
            {
                // One object id and three tags are requested. properties[0] is the row for
                // _Object.Id, and slots 0, 1 and 2 are expected in the same order as the tags.
                var properties = _Object.Session.ObjectDataManager.GetProperties(
                    new OID[] { _Object.Id },
                    new TPropertyTag[]
                    {
                        ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint,
                        ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint,
                        ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint
                    }
                );


                // A null row means no values came back, so all three placeholders stay.
                if (properties[0] != null)
                {
                    // A slot is used only when its tag equals the requested one. A mismatch leaves
                    // that text box showing its placeholder.
                    if (properties[0][0].PropertyTag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint))
                    {
                        // Opens the referenced object by the OID stored in the property. The
                        // fetched attributes are then narrowed to the category's display
                        // attribute, which DisplayName needs.
                        _UserEntryPointObject = _Object.Session.OpenObjectEx(
                            properties[0][0].Value.GetoidVal(), null, null, null);

                        _UserEntryPointObject.ReSetFetchedAttributes(
                            new IAttributeDescriptionHolder[] { _UserEntryPointObject.Category.DisplayAttribute });

                        _UserEntryPointTextBox.Text = _UserEntryPointObject.DisplayName;
                    }

                    // Same steps for slot 1, the auxiliary point shown as the system folder.
                    if (properties[0][1].PropertyTag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.UserAuxilaryPoint))
                    {
                        _UserSystemFolderObject = _Object.Session.OpenObjectEx(
                            properties[0][1].Value.GetoidVal(), null, null, null);

                        _UserSystemFolderObject.ReSetFetchedAttributes(
                            new IAttributeDescriptionHolder[] { _UserSystemFolderObject.Category.DisplayAttribute });

                        _UserSystemFolderTextBox.Text = _UserSystemFolderObject.DisplayName;
                    }

                    // Same steps for slot 2, the private entry point.
                    if (properties[0][2].PropertyTag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint))
                    {
                        _UserPrivateFolderObject = _Object.Session.OpenObjectEx(
                            properties[0][2].Value.GetoidVal(), null, null, null);

                        _UserPrivateFolderObject.ReSetFetchedAttributes(
                            new IAttributeDescriptionHolder[] { _UserPrivateFolderObject.Category.DisplayAttribute });

                        _UserPrivateFolderTextBox.Text = _UserPrivateFolderObject.DisplayName;
                    }

                }
            }

            // Set only after every read succeeds. If anything above throws, the flag stays false
            // and the next Activate tries again.
            _Loaded = true;
        }

        public void Deactivate()
        {
        }

        public void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
        }

        public void SetInplaceFormContainer(IInplaceFormCollectionContainer inplaceFormCollectionContainer)
        {
        }

        public void SetSite(IViewSite formSite)
        {
            _FormSite = formSite;
        }

        /// <summary>
        /// Clears all state through _ResetAll; the host must call LoadObject or InitNewObject again
        /// before this control is reused.
        /// </summary>
        public void Shutdown()
        {
            _ResetAll();
        }

        /// <summary>
        /// The user is asked only when something is dirty. QuerySaveChanges offers Yes/No/Cancel, while
        /// SaveChanges saves without asking. A failed save in either mode returns UserCancel. Any
        /// other mode, or a clean panel, returns Done.
        /// </summary>
        public ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            // Stays Done unless the prompt path changes it, so a successful forced save in
            // SaveChanges mode also returns Done rather than UserWantSaveChanges.
            ShutdownStatus result = ShutdownStatus.Done;

            if (this.Dirty)
            {
                if (shutdownMode == ShutdownMode.QuerySaveChanges)
                {
                    // The question is formatted with the edited object's display name, and the
                    // prompt is owned by this control.
                    DialogResult c = MessageBox.Show(
                            this,
                            String.Format(ObjectModel.Properties.Resources.UserManagmentSaveChangesQuestion, _Object.DisplayName),
                            ObjectModel.Properties.Resources.UserManagmentMessageBoxCaption,
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Warning);

                    switch (c)
                    {
                        case DialogResult.Yes:
                            // A failed save returns UserCancel at once so the host stops closing
                            // and the edits stay on screen.
                            if (_ObjectSite.SaveObject() == ActionStatus.Failed)
                            {
                                return ShutdownStatus.UserCancel;
                            }
                            result = ShutdownStatus.UserWantSaveChanges;
                            break;

                        case DialogResult.No:
                            result = ShutdownStatus.UserWantForgetChanges;
                            break;

                        case DialogResult.Cancel:
                            return ShutdownStatus.UserCancel;
                    }
                }
                else if (shutdownMode == ShutdownMode.SaveChanges)
                {
                    // A forced save that succeeds falls through and returns the default Done.
                    if (_ObjectSite.SaveObject() == ActionStatus.Failed)
                    {
                        return ShutdownStatus.UserCancel;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The accessors have empty bodies, so subscriptions are dropped and these events are never
        /// raised from this control.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler OnBeforeShutdown
        {
            add
            {
            }

            remove
            {
            }
        }

        public event EventHandler OnAfterShutdown
        {
            add
            {
            }

            remove
            {
            }
        }

        /// <summary>
        /// Deletion is not offered; Delete returns Ignored to match.
        /// </summary>
        public bool DeleteAllowed
        {
            get
            {
                return false;
            }
        }

        public bool IsNewObject
        {
            get
            {
                return _IsNew;
            }
        }

        /// <summary>
        /// True while any one of the three references has an unsaved change.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return _UserSystemFolderDirty || _UserEntryPointDirty || _UserPrivateFolderDirty;
            }
        }

        /// <summary>
        /// Unlike LoadObject, this does not check its arguments. Because _IsNew is set, the next
        /// Activate shows only placeholders.
        /// </summary>
        public void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            _IsNew = true;
            _Loaded = false;

            _Object = newObject;
            _ObjectSite = objectSite;
            // Clears all flags and raises DirtyChanged so the host starts from a clean state.
            _SetDirty(false);
        }

        /// <summary>
        /// Resets _Loaded so the next Activate re-reads the properties of the newly given object.
        /// </summary>
        public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            if (loadedObject == null)
            {
                throw new ArgumentNullException("loadedObject");
            }

            if (objectSite == null)
            {
                throw new ArgumentNullException("objectSite");
            }

            _IsNew = false;

            _Object = loadedObject;
            _ObjectSite = objectSite;
            _Loaded = false;
        }

        /// <summary>
        /// Always true; whether anything is written is decided inside Save.
        /// </summary>
        public bool CanSave
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Example: if only the entry point was chosen, the list holds one UserEntryPoint property
        /// and one SetProperties call is made. With nothing dirty it returns Ignored without
        /// contacting the server. The flags are not cleared here; SaveCompleted does that.
        /// </summary>
        public ActionStatus Save()
        {
            List<ObjectProperty> properties = new List<ObjectProperty>();

            if (_UserEntryPointDirty && _UserEntryPointObject != null)
            {
                properties.Add(ObjectPropertyBuilder.Create(_UserEntryPointObject.Id, PropertyTags.UserEntryPoint));
            }

            if (_UserSystemFolderDirty && _UserSystemFolderObject != null)
            {
                properties.Add(ObjectPropertyBuilder.Create(_UserSystemFolderObject.Id, PropertyTags.UserAuxilaryPoint));
            }

            if (_UserPrivateFolderDirty && _UserPrivateFolderObject != null)
            {
                properties.Add(ObjectPropertyBuilder.Create(_UserPrivateFolderObject.Id, PropertyTags.UserPrivateEntryPoint));
            }

            if (properties.Count == 0)
            {
                return ActionStatus.Ignored;
            }

            try
            {
                // All changed properties go in a single call for the edited object's id.
                _Object.Session.ObjectDataManager.SetProperties(_Object.Id, properties.ToArray());
            }
            catch (Exception ex)
            {
                ShowException(ex);
                return ActionStatus.Failed;
            }

            return ActionStatus.Done;
        }

        /// <summary>
        /// Static, so the message box has no owner window.
        /// </summary>
        public static void ShowException(Exception e)
        {
            MessageBox.Show(_BuildExceptionMessage(e), ObjectModel.Properties.Resources.UserManagmentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Recurses down the InnerException chain, one line per exception. Example: "A" wrapping
        /// "B" with no further inner exception yields "A", a newline, then "B".
        /// </summary>
        static string _BuildExceptionMessage(Exception e)
        {
            Exception innerException = e.InnerException;
            if (innerException == null)
            {
                return e.Message;
            }

            return String.Format("{0}" + Environment.NewLine + "{1}", e.Message, _BuildExceptionMessage(innerException));
        }

        /// <summary>
        /// Clears the flags without raising DirtyChanged.
        /// </summary>
        public void SaveCompleted()
        {
            _IsNew = false;
            _ClearDirty();
        }

        void _ClearDirty()
        {
            _UserSystemFolderDirty = false;
            _UserEntryPointDirty = false;
            _UserPrivateFolderDirty = false;
        }

        public ActionStatus Delete()
        {
            return ActionStatus.Ignored;
        }

        public void DeleteCompleted()
        {
        }

        /// <summary>
        /// Handlers are stored in the Component Events list under the shared static key.
        /// </summary>
        public event EventHandler DirtyChanged
        {
            add
            {
                this.Events.AddHandler(_DirtyChangedKey, value);
            }

            remove
            {
                this.Events.RemoveHandler(_DirtyChangedKey, value);
            }
        }

        /// <summary>
        /// The delegate is looked up at call time; with no subscribers, nothing happens.
        /// </summary>
        public void RaiseDirtyChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)this.Events[_DirtyChangedKey];
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// Does nothing without a loaded object. If the browser closes with no selection, the
        /// current reference and its flag stay unchanged.
        /// </summary>
        void _ChooseUserEntryPointButton_Click(object sender, EventArgs e)
        {
            if (_Object == null)
            {
                return;
            }

            IObjectHolder chosedObject = _OpenTreeInChooseMode(Resource.StemEntryPoint);

            if (chosedObject == null)
            {
                return;
            }

            // Only a real selection replaces the reference, updates the text box and marks this
            // one reference dirty.
            _UserEntryPointObject = chosedObject;
            _UserEntryPointTextBox.Text = _UserEntryPointObject.DisplayName;
            _UserEntryPointDirty        = true;
            
            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Returns null when the session's view site is not an IViewSite2, when the dialog closes
        /// without a selection, or when the selection is empty. Throws InvalidOperationException if
        /// the "JalmeZo.System.Object" category is missing.
        /// </summary>
        IObjectHolder _OpenTreeInChooseMode(string windowCaption)
        {
            IObjectHolder chosedObject = null;

            // The selection helper needs IViewSite2; any other view site makes the method return
            // null without showing a dialog.
            IViewSite2 viewSite = _Object.Session.ViewSite as IViewSite2;
            if (viewSite == null)
            {
                return chosedObject;
            }

            using (var selectionHelper = viewSite.CreateSelectionHelper())
            {
                // The key is the control's full type name, so all three buttons load and save the
                // same browser layout.
                System.Configuration.IPersistComponentSettings persist = selectionHelper.BrowserForm as System.Configuration.IPersistComponentSettings;
                if (persist != null)
                {
                    persist.SettingsKey = this.GetType().FullName;
                    persist.LoadComponentSettings();
                }

                // The tree is rooted at the whole session rather than at any one object.
                selectionHelper.BrowserForm.ObjectsTree.AppendRoot(_Object.Session, null);

                selectionHelper.BrowserForm.Text = windowCaption;
                selectionHelper.BrowserForm.FormIcon = Properties.Resources.IconSearchForDocument;

                ICategoryDescriptionHolder RestrictedCategory = null;
                // The category is looked up every time the dialog opens. If the lookup throws, the
                // using block still disposes the helper.
                var cdo = _Object.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Object" });
                if (cdo == null || cdo.Length == 0 || cdo[0] == null)
                {
                    throw new InvalidOperationException(String.Format(ObjectModel.DataRepresentation.View.Attribute.Resources.CannotFindCategoryP, "JalmeZo.System.Object"));
                }

                RestrictedCategory = cdo[0];

                // Only objects of the "JalmeZo.System.Object" category can be selected in the
                // tree.
                selectionHelper.SetSelectionRestrictCategory(RestrictedCategory, true);
                // Blocks until the browser closes; everything below reads the outcome.
                selectionHelper.BrowserForm.ShowModal();

                // Settings are saved whether or not a selection was made.
                if (persist != null)
                {
                    persist.SaveComponentSettings();
                }

                if (!selectionHelper.SelectionOccured)
                {
                    return chosedObject;
                }

                OID[] objectIds = selectionHelper.SelectedOIDs;

                if (objectIds == null || objectIds.Length == 0)
                {
                    return chosedObject;
                }

                // When several objects are selected, only the first OID is opened, through the
                // edited object.
                chosedObject = _Object.OpenObject(null, objectIds[0]);
            }

            return chosedObject;
        }

        /// <summary>
        /// A second chooser built on _FormSite and the IObjectChooser event. It returns the object
        /// set by selectForm_OnObjectChoosed during ShowModal, or null when no form site or chooser
        /// is available.
        /// </summary>
        IObjectHolder _ChooseObject(IObjectHolder objectToSelect, IObjectHolder rootObject, string windowCaption)
        {
            // The wait cursor stays active for the whole call, including the modal dialog.
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                if (_FormSite == null)
                {
                    return null;
                }

                using (IBrowserForm selectForm = _FormSite.CreateBrowserForm())
                {
                    IObjectChooser chooserForm = selectForm as IObjectChooser;
                    if (chooserForm == null)
                    {
                        return null;
                    }

                    System.Configuration.IPersistComponentSettings persist = selectForm as System.Configuration.IPersistComponentSettings;
                    if (persist != null)
                    {
                        // Prefixes the form's own settings key with this control's type name.
                        persist.SettingsKey = this.GetType().FullName + persist.SettingsKey;
                    }

                    // The handler writes _ChoosedObject and shuts the form down, which ends
                    // ShowModal.
                    chooserForm.OnObjectChoosed += new EventHandler(selectForm_OnObjectChoosed);

                    if (rootObject != null)
                    {
                        selectForm.ObjectsTree.AppendRootObject(rootObject, null);
                    }
                    else
                    {
                        selectForm.ObjectsTree.AppendRoot(_Object.Session, null);
                    }


                    // Pre-selection is best effort: a failure is shown in a warning and the dialog
                    // still opens.
                    if (objectToSelect != null)
                    {
                        try
                        {
                            selectForm.ObjectsTree.SelectedObject = objectToSelect;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, Properties.Resources.ACLManagmentMessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }

                    // The caption is a format string whose {0} gets the edited object's display
                    // name.
                    selectForm.Text = String.Format(windowCaption, _Object.DisplayName);

                    // Cleared so a value left from an earlier dialog is not returned when this one
                    // closes without a choice.
                    _ChoosedObject = null;

                    selectForm.ShowModal();

                    IObjectHolder res = _ChoosedObject;
                    _ChoosedObject = null;
                    // Empties the tree before the using block disposes the form.
                    selectForm.ObjectsTree.Clear();
                    return res;
                }
            }
        }

        /// <summary>
        /// Takes the first item of the active selection, records it, then asks the browser to
        /// close. If that close is cancelled, the form stays open but the recorded object remains
        /// in _ChoosedObject.
        /// </summary>
        void selectForm_OnObjectChoosed(object sender, EventArgs e)
        {
            IBrowserForm senderForm = sender as IBrowserForm;
            if (senderForm == null)
            {
                return;
            }

            if (senderForm.ActiveSelectionContext.Count == 0)
            {
                return;
            }


            ISelectedItem selectedItem = senderForm.ActiveSelectionContext[0];
            if (selectedItem == null || selectedItem.Object == null)
            {
                return;
            }

            _ChoosedObject = selectedItem.Object;

            if (senderForm.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel)
            {
                senderForm.Shutdown();
            }
        }

        /// <summary>
        /// Same flow as the entry point button, with its own caption, for the system folder
        /// reference.
        /// </summary>
        void _ChooseUserSystemFolderButton_Click(object sender, EventArgs e)
        {
            if (_Object == null)
            {
                return;
            }

            IObjectHolder chosedObject = _OpenTreeInChooseMode(Resource.UserSystemSettingsPoint);

            if (chosedObject == null)
            {
                return;
            }

            _UserSystemFolderObject = chosedObject;
            _UserSystemFolderTextBox.Text = _UserSystemFolderObject.DisplayName;
            _UserSystemFolderDirty = true;
            
            this.RaiseDirtyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Same flow for the private folder reference, which is saved under the
        /// UserPrivateEntryPoint tag.
        /// </summary>
        void _ChooseUserLocalFolderButton_Click(object sender, EventArgs e)
        {
            if (_Object == null)
            {
                return;
            }

            IObjectHolder chosedObject = _OpenTreeInChooseMode(Resource.UserPrivatePoint);

            if (chosedObject == null)
            {
                return;
            }

            _UserPrivateFolderObject = chosedObject;
            _UserPrivateFolderTextBox.Text = _UserPrivateFolderObject.DisplayName;
            _UserPrivateFolderDirty = true;

            this.RaiseDirtyChanged(EventArgs.Empty);
        }
        #endregion
    }
}
