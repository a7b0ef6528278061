/*
 * Switches a container of inplace forms into and out of a form design mode, in which tab order and
 * tab visibility can be edited and then kept as personal or global field settings. Each design
 * action sets ShowPersonalSettings and goes through _InitFormDesignMode, which asks about unsaved
 * object changes and then calls ShowDesignMode. ShowDesignMode turns FormDesignMode on, which
 * refreshes the caption, tool strips, tab activation and enable state, and passes the mode to
 * every child form that supports design. It then loads the stored settings, or resets to defaults
 * when none exist. Load, save and reset each handle the tab settings first and then forward the
 * same collection to each child form that implements IFormDesignSupport. _FormDesignSettings must
 * be initialized before design mode is entered, and the flags _NeedResetTabPageVisiblity and
 * _ResetSettings are set around single calls to change how tab settings are loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS.ErrorUI;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;

using Dravodor.JalmeZo.Preview;

using DS;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
	/// Container for Inplace forms
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
    public partial class InplaceFormCollectionContainerControl : UserControl, IInplaceFormCollectionContainer, IInplaceForm, IForm, IDisposable, IEnumerable,
        IPersistObjectReadonly, IPersistObject, IObjectSite4, IObjectSite3, IObjectSite2, IObjectSite, ICommandsExtSupport,
        ISelectionContext2, ISelectionContext, ISelectionProvider2, ISelectionProvider, ISelectionProviderFilterByUserGroup,
        IViewSite, IToolStripProvider, IForm2, System.Configuration.IPersistComponentSettings, IFormDesignSupport
    {
        #region Fields

        /// <summary>
        /// Created by _InitializeFormDesignSettings and cleared by _UnitializeFormDesignSettings;
        /// ShowDesignMode, _RefreshFormCaption and the FormDesignMode setter read it without a null
        /// check, so it must be set before design mode is turned on.
        /// </summary>
        private FormDesignSettings _FormDesignSettings = null;
        /// <summary>
        /// Set to true only for the duration of the default reset in _FormDesignReset; while true,
        /// _LoadTabSettings resets tab page visibility and never marks a tab as hidden at runtime.
        /// </summary>
        private bool _NeedResetTabPageVisiblity = false;
        /// <summary>
        /// Set to true only while _FormDesignReset loads the public settings into personal mode; it
        /// makes _LoadTabSettings run the user-group access check for every tab.
        /// </summary>
        private bool _ResetSettings = false;

        /// <summary>
        /// Backing field for FormDesignMode; the setter returns early when the value does not
        /// change, so the refresh steps run only on a real switch.
        /// </summary>
        private bool _FormDesignMode = false;

        // FormDesignModeQueryChange support
        private InplaceFormHolder _ActiveInplaceFormHolderBeforeFormDesignMode = null;
        /// <summary>
        /// The Enabled value of that holder's control before design mode changed it; written back
        /// when design mode ends.
        /// </summary>
        private bool _ActiveInplaceFormHolderBeforeFormDesignModeEnableState = false;

        // FormDesignModeAware support
        private string _FormCaption = null;
        /// <summary>
        /// Location of the main menu saved on entering design mode and restored on leaving it.
        /// </summary>
        private Point _MenuLocation;
        private ToolStripButton _ToolStripButtonOK;
        private ToolStripButton _ToolStripButtonCancel;
        private ToolStripButton _ToolStripButtonReset;
        private ToolStripButton _ToolStripButtonClearAllSettings;
        /// <summary>
        /// Built on first use by the DesignModeToolStrip getter and then reused; null until design
        /// mode needs it.
        /// </summary>
        private ToolStrip _DesignModeToolStrip = null;
        /// <summary>
        /// Visibility of each other tool strip in the host's top panel before design mode hid it;
        /// paired with _ControlLocations, and a control without an entry is shown again on restore.
        /// </summary>
        private Dictionary<Control, bool> _ControlVisibility = new Dictionary<Control, bool>();

        private bool _IsNew = false;
        private ToolStripMenuItem _HelpShowItem;
        private CommandsExtSupport _CommandsExtSupport;
        private IViewSite _ViewSite = null;
        private InplaceFormHolder _ActiveInplaceFormHolder = null;
        private readonly ViewContext _ViewContext;
        private MenuStrip _MenuStrip;
        private StatusStrip _StatusStrip;
        private ObjectHolderEventsHandler _ObjectHolderEventsHandler = null;

        private Icon _FormIcon;
        private ToolStripMenuItem _ViewToolStrip;
        private FormContext _FormContext;
        private EmptyForm.EmptyControl _EmptyControl;
        private bool _DelayInitializeSelectedTab = false;

        private IObjectHolder _NewObject = null;
        private IObjectHolder _LoadedObject = null;
        private IAttributeDescriptionHolder _ContextContainerAttribute = null;
        private IObjectSite _ObjectSite = null;

        private View.BusinessLogic.ViewSite _BusinessLogicViewSite;
        private IForm _ParentForm;
        private string _SettingsKey = null;

        private bool _SelectionModeChanged = false;
        private SelectionModeEnum _SelectionMode = SelectionModeEnum.SingleSelect;

        private bool _ContentsRestrictionChanged = false;
        private TableRestriction? _ContentsRestriction = null;
        private OID _UserGroupFilter = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        private FilePreviewHandlerHostControl _FilePreviewHandlerHostControl;
        private QuestionFilePreviewControl _QuestionFilePreviewControl;
        private bool _ShowAttachmentsBar;
        private bool _ForceSelectFirstAttachemnt;
        private FormsSupport _PreviewFormsSupport;
        private IObjectHolder _PreviewObject;
        private bool _InSelectedIndexChanged;
        private System.Windows.Forms.Timer _AttachmentsListViewSelectedIndexTimer;
        private AttachmentsInplaceForm _AttachmentsInplaceForm;
        private Size _PreviewInplaceFormsTabControlSizeLast;
        private bool _SplitterMoving;
        private bool _SplitterMovingVertical;
        private bool _ReadOnly;
        private bool _IgnoreHiddenAttach;

        private System.ComponentModel.IContainer components = null;
        private ToolStrip _MainToolStrip;
        private TabControlEx _InplaceFormsTabControl;
        private ImageList _TabPagesImageList;
        private AttachmentsListViewWithPreview _DocumentCardListView;
        private AttachmentsListViewWithPreview _AttachmentsListView;
        private Splitter _Splitter;

        #endregion

        #region Properties

        #region Design Mode

        /// <summary>
        /// Form design settings
        /// </summary>
        public IFormDesignSettings FormDesignSettings
        {
            get
            {
                // Null until _InitializeFormDesignSettings has run, and again after
                // _UnitializeFormDesignSettings.
                return _FormDesignSettings;
            }
        }

        /// <summary>
        /// Initializes form design settings
        /// </summary>
        /// <param name="jalmeZoSession"></param>
        /// <param name="category"></param>
        private void _InitializeFormDesignSettings(IJalmeZoSession jalmeZoSession, ICategoryDescriptionHolder category)
        {
            // Each call replaces any earlier settings object with a new one for the given session
            // and category.
            _FormDesignSettings = new FormDesignSettings(jalmeZoSession, category);
        }

        /// <summary>
        /// Release design mode settings
        /// </summary>
        private void _UnitializeFormDesignSettings()
        {
            _FormDesignSettings = null;
        }

        /// <summary>
        /// Initialize design mode actions
        /// </summary>
        private void _InitializeDesignModeActions()
        {
            // Visibility starts as shown and is switched off by any of the four conditions below;
            // the later "?? false" treats a null value as hidden.
            bool? visibleActionActionPersonalDesignMode = true;
            // The personal design action is hidden when there is no view site, when the context
            // form is not an IDefaultWindowForm, when design settings are not initialized, or when
            // the form context includes the SelectionProvider flag.
            if (_ViewSite == null ||
                (!(_ViewSite.ContextForm is IDefaultWindowForm)) ||
                _FormDesignSettings == null ||
                (_FormContext & FormContext.SelectionProvider) != 0)
            {
                visibleActionActionPersonalDesignMode = false;
            }

            Dravodor.FUIS.Action action;
            // If no action with this name is registered the lookup gives null and nothing changes.
            action = _FindFUISActionByName(StandardActionNames.ActionPersonalDesignMode);
            if (action != null)
            {
                action.Visible = (visibleActionActionPersonalDesignMode ?? false);
                if (visibleActionActionPersonalDesignMode ?? false)
                {
                    // The action is added to the menu only when it is shown.
                    _AddMenuItem(action, null, 0);
                }
            }
        }

        /// <summary>
        /// Action PersonalDesignMode visibility.
        /// </summary>
        public bool ActionDesignModeVisibility
        {
            get 
            {
                // Reports false when the action is not registered, so callers cannot tell a
                // missing action from a hidden one.
                Dravodor.FUIS.Action action = _FindFUISActionByName(StandardActionNames.ActionPersonalDesignMode);
                if (action == null)
                {
                    return false;
                }
                return action.Visible;
            }
            set
            {
                // Setting the value does nothing when the action is not registered.
                Dravodor.FUIS.Action action = _FindFUISActionByName(StandardActionNames.ActionPersonalDesignMode);
                if (action != null)
                {
                    action.Visible = value;
                }
            }
        }

        /// <summary>
        /// Determines whether should show ActionGlobalDesignModeSettings
        /// </summary>
        private bool ShowActionGlobalDesignModeSettings
        {
            get
            {
                // Global design settings are offered only to administrators, and never before the
                // settings are initialized.
                if (_FormDesignSettings == null)
                {
                    return false;
                }
                return _FormDesignSettings.IsAdministrator;
            }
        }

        /// <summary>
        /// Message box caption
        /// </summary>
        private string MessageBoxCaption
        {
            get
            {
                // Falls back to an empty caption when the control is not hosted in a form.
                if (ParentForm != null)
                {
                    return ParentForm.Text;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Invoked when form is shutting down
        /// <returns>0 = continue the shutdown, 1 = shutdown is aborted, 2 = closing form and discard changes, 3 = object saved by user independently</returns>
        /// </summary>
        private ShutdownStatus _FormDesignModeQueryShutdown(ShutdownMode shutdownMode)
        {
            // Done is the default: Yes saves and still returns Done, No returns
            // UserWantForgetChanges, and Cancel returns UserCancel at once; when nothing is dirty,
            // or the mode is neither QuerySaveChanges nor SaveChanges, Done is returned without
            // any prompt.
            ShutdownStatus result = ShutdownStatus.Done;
            if (FormDesignDirty)
            {
                if (shutdownMode == ShutdownMode.QuerySaveChanges)
                {
                    DialogResult answer = MessageBox.Show(this, Resource.SaveDesignSettingsQuestion, MessageBoxCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                    switch (answer)
                    {
                        case DialogResult.Yes:
                            _SaveFormDesignSettings();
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
                    // SaveChanges saves the design settings without asking the user.
                    _SaveFormDesignSettings();
                }
            }
            return result;
        }

        /// <summary>
        /// Action GlobalDesignMode Perform
        /// </summary>
        private void _ActionGlobalDesignMode_Perform()
        {
            // ShowPersonalSettings must be set before design mode starts, because the caption, the
            // reset tooltip and the visibility of the clear-all button are all chosen from it.
            FormDesignSettings.ShowPersonalSettings = false;
            _InitFormDesignMode();
        }

        /// <summary>
        /// Uninitializes design mode actions
        /// </summary>
        private void _UninitializeDesignModeActions()
        {
        }

        /// <summary>
        /// Action PersonalDesignMode Perform
        /// </summary>
        private void _ActionPersonalDesignMode_Perform()
        {
            // Personal mode: the flag is set first for the same reason as in the global action.
            FormDesignSettings.ShowPersonalSettings = true;
            _InitFormDesignMode();
        }

        /// <summary>
        /// Initialize Form Design Mode
        /// </summary>
        private void _InitFormDesignMode()
        {
            // If the query is cancelled design mode is not entered; if it reports
            // UserWantSaveChanges the object is saved first; any other result goes straight on to
            // design mode.
            ShutdownStatus shutdownStatus = QueryShutdown(ShutdownMode.QuerySaveChanges);
            if (shutdownStatus == ShutdownStatus.UserCancel)
            {
                return;
            }
            else if (shutdownStatus == ShutdownStatus.UserWantSaveChanges)
            {
                ObjectSite.SaveObject();
            }
            ShowDesignMode();
        }

        /// <summary>
        /// Set design mode for all design mode supports and load settings
        /// </summary>
        public void ShowDesignMode()
        {
            // The mode is set before the settings are loaded so that _LoadTabSettings sees design
            // mode and keeps tabs that are hidden at runtime visible for editing.
            FormDesignMode = true;
            // With neither public nor personal settings stored, defaults are applied; both
            // branches run _LoadTabSettings and then forward to the child forms, and differ only
            // in which child method they call.
            if (!_FormDesignSettings.IsPublicSettingsExist &&
                !_FormDesignSettings.IsPersonalSettingsExist)
            {
                FormDesignReset(FormDesignSettings.FieldSettings);
            }
            else
            {
                FormDesignLoad(FormDesignSettings.FieldSettings);
            }
        }

        /// <summary>
        /// Saves design settings
        /// </summary>
        /// <param name="fieldsSettings"></param>
        public void FormDesignSave(IFieldSettingsCollection fieldsSettings)
        {
            // Tab order and visibility are written first, then each child form that supports
            // design adds its own fields to the same collection; only the container's own dirty
            // flag is cleared here.
            _SaveTabSettings(fieldsSettings);

            foreach (KeyValuePair<string, InplaceFormHolder> formInfoPair in _KnownFormInfos)
            {
                IFormDesignSupport supportForm = formInfoPair.Value.InplaceForm as IFormDesignSupport;
                if (supportForm != null)
                {
                    supportForm.FormDesignSave(fieldsSettings);
                }
            }
            InternalFormDesignDirty = false;
        }

        /// <summary>
        /// Saves Tabs settings
        /// </summary>
        /// <param name="settings"></param>
        private void _SaveTabSettings(IFieldSettingsCollection settings)
        {
            // Holders in priority order; each one is matched to a settings entry below.
            List<InplaceFormHolder> formInfosByPriority = FormsByPriority;
            // Existing entries indexed by DisplayName; if two entries share a name, the later one
            // wins.
            Dictionary<string, IFieldSettings> existingFieldSettings = new Dictionary<string, IFieldSettings>();

            if (settings != null)
            {
                foreach (IFieldSettings fieldSetting in settings)
                {
                    existingFieldSettings[fieldSetting.DisplayName] = fieldSetting;
                }
            }
            
            foreach (InplaceFormHolder formInfo in formInfosByPriority)
            {
                IFieldSettings fieldSetting = null;
                // The entry key is FormUniqueName, unless the form is a container bound to an
                // attribute with a non-blank name, in which case the attribute name is used both
                // for the lookup and for any new entry.
                string settingsTabName = formInfo.FormUniqueName;

                IInplaceContainerInfo containerInfo = formInfo.FormInfo as IInplaceContainerInfo;
                if (containerInfo != null && containerInfo.ContainerAttribute != null && 
                    !string.IsNullOrWhiteSpace(containerInfo.ContainerAttribute.AttributeDescription.Name))
                {
                    string fieldName = containerInfo.ContainerAttribute.AttributeDescription.Name;
                    settingsTabName = fieldName;
                    existingFieldSettings.TryGetValue(fieldName, out fieldSetting);
                }
                
                // If no entry matches the attribute name, an entry under FormUniqueName is reused;
                // if neither exists a new entry is appended under settingsTabName with an empty
                // property tag. For example, a container bound to attribute "Notes" with unique
                // name "F1" and no entries gets a new entry named "Notes". When settings is null
                // nothing is created and the tab is skipped.
                if (fieldSetting == null && !existingFieldSettings.TryGetValue(formInfo.FormUniqueName, out fieldSetting) && settings != null)
                {
                    fieldSetting = settings.Add(new Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx.AttributeDescriptionHolderSimple(settingsTabName, PropertyTag.Empty));
                }
                if (fieldSetting == null)
                {
                    continue;
                }
                // Visible is stored as true for a tab that cannot be hidden or is not hidden at
                // runtime; the display index is copied as it is.
                fieldSetting.Visible = formInfo.CantBeHiddenAtRuntime || !formInfo.HiddenAtRuntime; 
                fieldSetting.DisplayIndex = formInfo.DisplayIndex;
            }
        }

        /// <summary>
        /// Loads design settings
        /// </summary>
        /// <param name="fieldsSettings"></param>
        public void FormDesignLoad(IFieldSettingsCollection fieldsSettings)
        {
            _LoadTabSettings(fieldsSettings);
            foreach (KeyValuePair<string, InplaceFormHolder> formInfoPair in _KnownFormInfos)
            {
                IFormDesignSupport supportForm = formInfoPair.Value.InplaceForm as IFormDesignSupport;
                if (supportForm != null)
                {
                    supportForm.FormDesignLoad(fieldsSettings);
                }
            }
        }
        
        /// <summary>
        /// Loads Tabs settings
        /// </summary>
        /// <param name="fieldsSettings"></param>
        private void _LoadTabSettings(IFieldSettingsCollection fieldsSettings)
        {
            // Without settings, a category, a session or a collection the method returns and the
            // tabs keep their current state.
            if (_FormDesignSettings == null || 
                _FormDesignSettings.Category == null || 
                _FormDesignSettings.Category.Session == null || 
                fieldsSettings == null)
            {
                return;
            }

            bool needReset = false;
            // With no stored settings, or with a forced reset, tab visibility is reset first, and
            // needReset later keeps stored display indexes from overriding the default order.
            if ((!_FormDesignSettings.IsPublicSettingsExist &&
                !_FormDesignSettings.IsPersonalSettingsExist) ||
                _NeedResetTabPageVisiblity == true)
            {
                _ResetTabPageVisiblity();
                needReset = true;
            }

            List<InplaceFormHolder> formInfosByPriority = FormsByPriority;
            Dictionary<string, IFieldSettings> existingFieldSettings = new Dictionary<string, IFieldSettings>();

            foreach (IFieldSettings fieldSetting in fieldsSettings)
            {
                existingFieldSettings[fieldSetting.DisplayName] = fieldSetting;
            }

            bool needCheckAccessRights = false;

            // Access rights are checked only when personal settings are shown but none are stored,
            // or when _FormDesignReset forces the check through _ResetSettings.
            if ((FormDesignSettings.ShowPersonalSettings &&
                !FormDesignSettings.IsPersonalSettingsExist) ||
                _ResetSettings == true)
            {
                needCheckAccessRights = true;
            }

            foreach (InplaceFormHolder formInfo in formInfosByPriority)
            {
                bool needHideTab = false;
                if (needCheckAccessRights)
                {
                    // A tab is hidden when its form lists user groups and the current user belongs
                    // to none of them.
                    needHideTab = _ValidateNeedHideForm(_FormDesignSettings.Category.Session, formInfo);
                }
                

                // Uses the same key rule as _SaveTabSettings so that saved and loaded entries
                // match.
                string settingsTabName = formInfo.FormUniqueName;
                IInplaceContainerInfo containerInfo = formInfo.FormInfo as IInplaceContainerInfo;
                if (containerInfo != null && containerInfo.ContainerAttribute != null && 
                    !string.IsNullOrWhiteSpace(containerInfo.ContainerAttribute.AttributeDescription.Name))
                {
                    settingsTabName = containerInfo.ContainerAttribute.AttributeDescription.Name;
                }

                IFieldSettings fieldSetting = null;
                existingFieldSettings.TryGetValue(settingsTabName, out fieldSetting);

                // No stored entry: visibility depends only on the access check, and in design mode
                // the tab stays visible so it can be edited.
                if (fieldSetting == null)
                {
                    formInfo.HiddenAtRuntime = needHideTab;
                    formInfo.SetVisibleState(FormDesignMode || !needHideTab);
                }
                else
                {
                    IFieldSettings2 fieldSetting2 = fieldSetting as IFieldSettings2;
                    // Tabs whose attribute is value-required are always shown and marked
                    // CantBeHiddenAtRuntime, so _SaveTabSettings later stores them as visible;
                    // their stored index is applied only when the form is enabled, the index is
                    // not -1 and no reset is running.
                    if (fieldSetting2 != null && fieldSetting2.AttributeDescription2 != null &&
                        fieldSetting2.AttributeDescription2.ValueRequired == true)
                    {
                        formInfo.SetVisibleState(true);
                        if (formInfo.Enabled)
                        {
                            if (fieldSetting.DisplayIndex != -1 && needReset == false)
                            {
                                formInfo.DisplayIndex = fieldSetting.DisplayIndex;
                            }
                        }
                        formInfo.CantBeHiddenAtRuntime = true;
                    }
                    else
                    {
                        // Other tabs are hidden at runtime when stored as invisible or blocked by
                        // the access check, except during a forced reset. For example,
                        // Visible=false with access allowed and no reset gives
                        // HiddenAtRuntime=true, with the tab shown only in design mode.
                        formInfo.HiddenAtRuntime = (!fieldSetting.Visible || needHideTab) && !_NeedResetTabPageVisiblity;
                        formInfo.SetVisibleState(FormDesignMode || (fieldSetting.Visible && !needHideTab));
                        if (formInfo.Enabled)
                        {
                            // A stored index of -1 is ignored; during a reset the stored index is
                            // still applied when there is only one form.
                            if (fieldSetting.DisplayIndex != -1 && (needReset == false || formInfosByPriority.Count == 1))
                            {
                                formInfo.DisplayIndex = fieldSetting.DisplayIndex;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates if tab needs to be hidden
        /// </summary>
        /// <param name="jalmeZoSession"></param>
        /// <param name="form"></param>
        /// <returns></returns>
        private bool _ValidateNeedHideForm(IJalmeZoSession jalmeZoSession, InplaceFormHolder form)
        {
            // Returns true only when the form lists a non-empty set of user groups and
            // IsUserInGroups gives false for every one of them; with no session, no group info or
            // an empty list the tab stays visible. For example, groups {A, B} with results {false,
            // true} give false.
            if (jalmeZoSession == null)
            {
                return false;
            }

            IFormInfoUserGroup formInfoUserGroup = form.FormInfo as IFormInfoUserGroup;
            if (formInfoUserGroup == null)
            {
                return false;
            }

            OID[] userGroups = formInfoUserGroup.UserGroups;
            if (userGroups == null || userGroups.Length == 0)
            {
                return false;
            }

            bool isCurrentUserInGroup = false;
            foreach (bool isUserInGroup in jalmeZoSession.IsUserInGroups(userGroups))
            {
                if (isUserInGroup)
                {
                    isCurrentUserInGroup = true;
                    break;
                }
            }
            if (!isCurrentUserInGroup)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reset Form Design Settings
        /// </summary>
        private void _FormDesignReset()
        {
            IFieldSettingsCollection fieldSettings;

            // In personal mode with public settings present, a reset brings back the public
            // layout: the public collection is read while ShowPersonalSettings is false, and the
            // flag is then switched back on.
            if (_FormDesignSettings.ShowPersonalSettings && _FormDesignSettings.IsPublicSettingsExist)
            {
                // reload settings for public
                _FormDesignSettings.ShowPersonalSettings = false;
                IFieldSettingsCollection settingsPublic = _FormDesignSettings.FieldSettings;
                _FormDesignSettings.ShowPersonalSettings = true;

                // check access rights for personal
                _ResetSettings = true;
                // _ResetSettings is true only for this load so that access rights are checked;
                // because it is a load and not a reset, the public display indexes apply.
                FormDesignLoad(settingsPublic);
                _ResetSettings = false;
            }
            else
            {
                fieldSettings = _FormDesignSettings.FieldSettings;
                // Otherwise defaults are applied with a forced visibility reset, and the flag is
                // cleared again once the reset returns.
                _NeedResetTabPageVisiblity = true;

                FormDesignReset(fieldsSettings: fieldSettings);
                _NeedResetTabPageVisiblity = false;
            }
            
        }

        #region IFormDesignSupport Members

        /// <summary>
        /// Sets default settings
        /// </summary>
        /// <param name="fieldsSettings"></param>
        public void FormDesignReset(IFieldSettingsCollection fieldsSettings)
        {
            // Same tab handling as FormDesignLoad; only the method forwarded to the child forms
            // differs.
            _LoadTabSettings(fieldsSettings);

            foreach (KeyValuePair<string, InplaceFormHolder> formInfoPair in _KnownFormInfos)
            {
                IFormDesignSupport supportForm = formInfoPair.Value.InplaceForm as IFormDesignSupport;
                if (supportForm != null)
                {
                    supportForm.FormDesignReset(fieldsSettings);
                }
            }
        }

        /// <summary>
        /// Design dirty state change notification; not raised by this container.
        /// </summary>
        public event EventHandler OnDesignDirtyChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Store affective form design dirty flag
        /// </summary>
        private bool InternalFormDesignDirty
        {
            // The container's own dirty state; it is cleared on save and on every change of
            // FormDesignMode.
            get;
            set;
        }

        /// <summary>
        /// Shows that form is in design mode and any changes were made
        /// </summary>
        public bool FormDesignDirty
        {
            get 
            {
                // The form counts as dirty if the container's flag is set or any child form that
                // supports design reports dirty.
                bool dirty = InternalFormDesignDirty;
                foreach (KeyValuePair<string, InplaceFormHolder> formInfoPair in _KnownFormInfos)
                {
                    IFormDesignSupport supportForm = formInfoPair.Value.InplaceForm as IFormDesignSupport;
                    if (supportForm != null)
                    {
                        dirty |= supportForm.FormDesignDirty;
                    }
                }
                return dirty;
            }
        }

        #endregion

        /// <summary>
        /// Fires when Form Design Mode is chenged
        /// </summary>
        public event EventHandler DesignModeChanged;

        /// <summary>
        /// Invokes DesignModeChanged;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnDesignModeChanged(object sender, EventArgs e)
        {
            // Always raised with this control as sender, whatever sender is passed in.
            if (DesignModeChanged != null)
            {
                DesignModeChanged(this, e);
            }
        }

        #region IFormDesignModeAware Members

        /// <summary>
        /// Determines whether form is in design mode (for admin or for user).
        /// </summary>
        public bool FormDesignMode
        {
            get
            {
                return _FormDesignMode;
            }
            set
            {
                if (_FormDesignMode == value)
                {
                    return;
                }

                _FormDesignMode = value;

                // The caption is refreshed first so the current parent caption is saved before it
                // is replaced; the enable-state change runs after activation and after the child
                // forms get the mode, so it acts on the holder that is active at that point.
                _RefreshFormCaption();
                _RefreshToolStripAndMenu();
                _ActivateFirstDesignSupportForm();

                foreach (KeyValuePair<string, InplaceFormHolder> formInfoPair in _KnownFormInfos)
                {
                    formInfoPair.Value.RefreshIcon();
                    IFormDesignSupport supportForm = formInfoPair.Value.InplaceForm as IFormDesignSupport;
                    if (supportForm != null)
                    {
                        supportForm.FormDesignMode = value;
                    }
                }
                // Drops on the tab control are accepted only in design mode.
                _InplaceFormsTabControl.AllowDrop = value;
                // The buttons exist only once the design tool strip has been built; the tooltip
                // and the clear-all visibility are refreshed because the mode may have switched
                // between personal and global since the strip was created.
                if (_ToolStripButtonReset != null)
                {
                    if (_FormDesignSettings.ShowPersonalSettings)
                    {
                        _ToolStripButtonReset.ToolTipText = Resource.ResetPersonalSettings;
                    }
                    else
                    {
                        _ToolStripButtonReset.ToolTipText = Resource.ResetGlobalSettings;
                    }
                }
                if (_ToolStripButtonClearAllSettings != null)
                {
                    _ToolStripButtonClearAllSettings.Visible = !_FormDesignSettings.ShowPersonalSettings;
                }

                InternalFormDesignDirty = false;
                _ChangeCurrentFormEnableState();
                OnDesignModeChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Activates first form that supports design mode
        /// </summary>
        private void _ActivateFirstDesignSupportForm()
        {
            // Only acts in design mode, so leaving design mode never changes the selected tab.
            if (FormDesignMode == false)
            {
                return;
            }
            TabPage selectedTab;
            // A NullReferenceException from SelectedTab is treated as nothing to activate.
            try
            {
                selectedTab = _InplaceFormsTabControl.SelectedTab;
            }
            catch (NullReferenceException)
            {
                // sometimes .net fails
                return;
            }

            if (selectedTab != null)
            {
                InplaceFormHolder selectedTabHolder = selectedTab.Tag as InplaceFormHolder;

                if (selectedTabHolder != null && selectedTabHolder.InplaceForm is IFormDesignSupport)
                {
                    // it is already suppoted
                    return;
                }
            }

            InplaceFormHolder formToShow = null;
            // Picks the first holder in _KnownFormInfos enumeration order whose form supports
            // design, which is not necessarily the first tab shown.
            foreach (KeyValuePair<string, InplaceFormHolder> formInfoPair in _KnownFormInfos)
            {   
                IFormDesignSupport supportForm = formInfoPair.Value.InplaceForm as IFormDesignSupport;
                if (supportForm != null)
                {
                    formToShow = formInfoPair.Value;
                    break;
                }
            }

            if (formToShow != null)
            {
                formToShow.TryActivate();
            }
        }

        /// <summary>
        /// Changes current form enable state
        /// </summary>
        private void _ChangeCurrentFormEnableState()
        {
            if (_ActiveInplaceFormHolder == null || _ActiveInplaceFormHolder.InplaceForm == null)
            {
                return;
            }

            // On entering design mode the active holder and its Enabled value are saved, and the
            // control stays enabled only if its form supports design; on leaving, the saved holder
            // gets its old value back.
            if (_FormDesignMode == true)
            {
                _ActiveInplaceFormHolderBeforeFormDesignMode = _ActiveInplaceFormHolder;
                _ActiveInplaceFormHolderBeforeFormDesignModeEnableState = _ActiveInplaceFormHolder.InplaceForm.Control.Enabled;
                _ActiveInplaceFormHolder.InplaceForm.Control.Enabled = _ActiveInplaceFormHolder.InplaceForm is IFormDesignSupport;
            }
            else
            {
                if (_ActiveInplaceFormHolderBeforeFormDesignMode != null)
                {
                    _ActiveInplaceFormHolderBeforeFormDesignMode.InplaceForm.Control.Enabled =
                        _ActiveInplaceFormHolderBeforeFormDesignModeEnableState;
                }
                _ActiveInplaceFormHolderBeforeFormDesignMode = null;
            }
        }

        /// <summary>
        /// Sets caption for form in design mode.
        /// </summary>
        private void _RefreshFormCaption()
        {
            // In design mode the caption becomes "<mode text> - <category display name>", for
            // example the personal mode text followed by the category's display name; on leaving,
            // the saved caption is restored, which is null if design mode was never entered.
            string formCaption;
            if (FormDesignMode)
            {
                if (ParentForm != null)
                {
                    _FormCaption = ParentForm.Text;
                }
                if (_FormDesignSettings.ShowPersonalSettings)
                {
                    formCaption = string.Format("{0} - {1}", Resource.ActionPersonalDesignModeItemText, _FormDesignSettings.Category.DisplayName);
                }
                else
                {
                    formCaption = string.Format("{0} - {1}", Resource.ActionGlobalDesignModeText, _FormDesignSettings.Category.DisplayName);
                }
            }
            else
            {
                formCaption = _FormCaption;
            }

            if (ParentForm != null)
            {
                ParentForm.Text = formCaption;
            }
        }

        /// <summary>
        /// Refreshes main menu and toolstrip for form in design mode
        /// </summary>
        private void _RefreshToolStripAndMenu()
        {
            if (FormDesignMode)
            {
                // On entering, the menu location is saved and, when there is a view site and tool
                // strips are visible, every other strip in the host's top panel is hidden after
                // its location and visibility are recorded; the design strip is then placed at the
                // origin.
                _MenuLocation = MainMenu.Location;
                if (_ViewSite != null && this.ToolStripVisible == true)
                {
                    IToolStripProvider toolStripForm = _ViewSite.ContextForm as IToolStripProvider;
                    if (toolStripForm != null)
                    {
                        foreach (Control toolStripControl in toolStripForm.ToolStripContainer.TopToolStripPanel.Controls)
                        {
                            if (_DesignModeToolStrip != toolStripControl)
                            {
                                _ControlLocations[toolStripControl] = toolStripControl.Location;
                                _ControlVisibility[toolStripControl] = toolStripControl.Visible;
                                toolStripControl.Visible = false;
                            }
                        }
                    }
                }
                if (_DesignModeToolStrip != null)
                {
                    _DesignModeToolStrip.Location = new Point(0, 0);
                }

                // Setting this property builds the design strip if it does not exist yet.
                DesignModeToolStripVisible = true;
            }
            else
            {
                // On leaving, the design strip is hidden if it was built, and every recorded strip
                // gets its saved visibility and location back; the recorded entries are
                // overwritten on each later entry.
                if (_DesignModeToolStrip != null)
                {
                    DesignModeToolStripVisible = false;
                }
                foreach (KeyValuePair<Control, Point> controlLocation in _ControlLocations)
                {
                    bool wasVisible;
                    if (!_ControlVisibility.TryGetValue(controlLocation.Key, out wasVisible))
                    {
                        wasVisible = true;
                    }
                    controlLocation.Key.Visible = wasVisible;
                    controlLocation.Key.Location = controlLocation.Value;
                }
                MainMenu.Location = _MenuLocation;
            }
            // The main menu is hidden for the whole time design mode is on.
            MainMenu.Visible = !FormDesignMode;
        }

        /// <summary>
        /// Perform tool strip with design mode actions
        /// </summary>
        private ToolStrip DesignModeToolStrip
        {
            get 
            {
                if (_DesignModeToolStrip != null)
                {
                    return _DesignModeToolStrip;
                }

                // Returns null when the context form provides no tool strip container; _ViewSite
                // must not be null here.
                IToolStripProvider toolStripForm = _ViewSite.ContextForm as IToolStripProvider;
                if (toolStripForm == null)
                {
                    return null;
                }

                // Built only once: the strip goes into the host's top panel with the OK, Cancel,
                // Reset and Clear all buttons, shown in the order they are added.
                _DesignModeToolStrip = new ToolStrip();
                _DesignModeToolStrip.Name = StandardToolStripNames.DesignModeToolStrip;
                toolStripForm.ToolStripContainer.TopToolStripPanel.Controls.Add(_DesignModeToolStrip);
                _ToolStripButtonOK = new ToolStripButton(Resource.SaveChanges);
                _ToolStripButtonOK.Image = Resource.imageAgree;
                _ToolStripButtonOK.Click += new EventHandler(_ToolStripButtonOK_Click);
                _ToolStripButtonCancel = new ToolStripButton(Resource.Cancel);
                _ToolStripButtonCancel.Image = Resource.imageCancel;
                _ToolStripButtonCancel.Click += new EventHandler(_ToolStripButtonCancel_Click);
                _ToolStripButtonReset = new ToolStripButton(Resource.ResetToDefault);
                _ToolStripButtonReset.Image = Resource.imageReload;
                _ToolStripButtonReset.Click += new EventHandler(_ToolStripButtonReset_Click);
                if (_FormDesignSettings.ShowPersonalSettings)
                {
                    _ToolStripButtonReset.ToolTipText = Resource.ResetPersonalSettings;
                }
                else
                {
                    _ToolStripButtonReset.ToolTipText = Resource.ResetGlobalSettings;
                }
                _ToolStripButtonClearAllSettings = new ToolStripButton(Resource.ClearAllSettings);
                _ToolStripButtonClearAllSettings.Image = Resource.imageGarbage;
                _ToolStripButtonClearAllSettings.Click += new EventHandler(_ToolStripButtonClearAllSettings_Click);
                _ToolStripButtonClearAllSettings.ToolTipText = Resource.RemoveUsersSettings;

                _DesignModeToolStrip.Items.Add(_ToolStripButtonOK);
                _DesignModeToolStrip.Items.Add(_ToolStripButtonCancel);
                _DesignModeToolStrip.Items.Add(_ToolStripButtonReset);
                _DesignModeToolStrip.Items.Add(_ToolStripButtonClearAllSettings);
                // Clearing all settings is offered only in global mode.
                _ToolStripButtonClearAllSettings.Visible = !_FormDesignSettings.ShowPersonalSettings;

                FontApplier.ApplyFontToolStrip(_DesignModeToolStrip);

                return _DesignModeToolStrip;
            }
        }

        /// <summary>
        /// Clear All settings button click handler;
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ToolStripButtonClearAllSettings_Click(object sender, EventArgs e)
        {
            // Any answer other than OK leaves the settings untouched.
            if (MessageBox.Show(Resource.ClearAllSettingsQuestion, MessageBoxCaption, MessageBoxButtons.OKCancel,
                MessageBoxIcon.Exclamation) != DialogResult.OK)
            {
                return;
            }
            try
            {
                // delete user property (it doesn't depend on session user)
                CurrentObject.Session.ObjectDataManager.DeleteAllUserProperties(
                    new OID[] { _FormDesignSettings.Category.Id },
                    new TPropertyTag[][] { new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PersonalFieldsCardSettings.Tag } });

                // The cached field settings are dropped so the reset that follows reads the state
                // after the deletion.
                _FormDesignSettings.ResetCacheFieldSettings();

                _FormDesignReset();
            }
            catch (Exception ex)
            {
                // Any failure is shown wrapped in the ServerIsOld message, with the original
                // exception as its inner exception.
                ExceptionForm.ShowException(new Exception(Resource.ServerIsOld, ex), MessageBoxCaption);
            }
        }

        /// <summary>
        /// Reset button click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ToolStripButtonReset_Click(object sender, EventArgs e)
        {
            _FormDesignReset();
        }

        /// <summary>
        /// Cancel button click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ToolStripButtonCancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves design mode and reloads the stored settings, which discards the tab
            // changes made in this session.
            _ReloadSettigns();
        }

        /// <summary>
        /// OK button click handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _ToolStripButtonOK_Click(object sender, EventArgs e)
        {
            // Saving comes before the reload, so the reload reads the settings that were just
            // stored.
            _SaveFormDesignSettings();
            _ReloadSettigns();
        }

        /// <summary>
        /// Reload settigns and set FormDesignMode to false
        /// </summary>
        private void _ReloadSettigns()
        {
            // Design mode is turned off first so that the reload applies runtime visibility
            // without the design-mode override; if no settings exist, only the mode changes.
            FormDesignMode = false;
            if (_FormDesignSettings == null)
            {
                return;
            }
            // After the cache reset, personal settings are made the active view, whatever mode
            // design ran in.
            _FormDesignSettings.ResetCacheFieldSettings();
            // reload settings
            _FormDesignSettings.ShowPersonalSettings = true;
            if (!_FormDesignSettings.IsPersonalSettingsExist &&
                !_FormDesignSettings.IsPublicSettingsExist)
            {
                FormDesignReset(FormDesignSettings.FieldSettings);
            }
            else
            {
                FormDesignLoad(FormDesignSettings.FieldSettings);
            }
        }

        /// <summary>
        /// Writes tab and child form settings into the collection, then stores them through
        /// SaveFieldSettings; the write must come first or the stored data would not include these
        /// changes.
        /// </summary>
        private void _SaveFormDesignSettings()
        {
            FormDesignSave(FormDesignSettings.FieldSettings);
            _FormDesignSettings.SaveFieldSettings();
        }

        /// <summary>
        /// Design Mode Toolstrip Visible
        /// </summary>
        private bool DesignModeToolStripVisible
        {
            get
            {
                // Reports false without building the strip when it does not exist yet.
                if (_DesignModeToolStrip == null)
                {
                    return false;
                }
                return DesignModeToolStrip.Visible;
            }
            set
            {
                // Hiding a strip that was never built does nothing; showing it builds it through
                // the getter.
                if (_DesignModeToolStrip == null && !value)
                {
                    return;
                }
                DesignModeToolStrip.Visible = value;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
