/*
 * Manages two check items, "notify on agree" and "notify on not agree", for a route point. One
 * pair sits in a drop-down under a split button on the main toolbar and the other under an entry
 * in the main menu. Their checked states become the flags of NotifyPointClosedType. Init must run
 * first: it builds a helper over the object holder, reads the disable flag and creates the toolbar
 * items; InitializeActionsButtons then places the controls in the toolbar and the menu. Clicks and
 * ActionNotifyPointClosed_Perform change the checks, mark the helper's settings dirty and send the
 * new flags through the NotifyPointClosed setter, which stores them in the helper and reports
 * property changes to the process host. LoadComponentSettings sets the checks from the object's
 * properties or from saved settings, and the action's description and image are refreshed from the
 * checks after each change.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.PointAgreeNotify
{
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;
    using Dravodor.JalmeZo.EDMS.Plugins.Approval;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.FUIS;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Object = System.Object;

    /// <summary>
    /// One instance serves one object holder; most public members do nothing when the helper
    /// reports the notifications feature as disabled.
    /// </summary>
    internal class PointAgreeNotifyActionsManager
    {
        /// <summary>
        /// The menu notify by result agree name
        /// </summary>
        public const String MenuNotifyByResultAgreeName = "_MenuNotifyByResultAgree";
        /// <summary>
        /// The menu notify by result not agree name
        /// </summary>
        public const String MenuNotifyByResultNotAgreeName = "_MenuNotifyByResultNotAgree";

        private IToolStripProvider _ToolStripProvider;
        /// <summary>
        /// Split button made from the action in InitializeActionsButtons; it stays null until then
        /// and is set back to null by Shutdown.
        /// </summary>
        private ToolStripSplitButton _ActionNotifyPointClosed;
        /// <summary>
        /// Toolbar drop-down items; Init creates them checked, and their Checked values are the
        /// only source _GetNotifyPointClosedState and the description logic read.
        /// </summary>
        private ToolStripMenuItem _NotifyByResultAgree;
        private ToolStripMenuItem _NotifyByResultNotAgree;
        /// <summary>
        /// Main-menu counterpart of _NotifyByResultNotAgree, null unless InitializeActionsButtons
        /// built or found the menu entry.
        /// </summary>
        private ToolStripMenuItem _MenuNotifyByResultNotAgree;
        private PointNotifactionHelper2 _PointNotifactionHelper2;
        private IObjectHolder _ObjectHolder;
        private IProcessValueChangedHost _ProcessValueChangedHost;
        private IModifiedPropertiesHost _ModifiedPropertiesHost;
        private IsNewHost _IsNewHost;
        private IActionManagerHost _ActionManagerHost;
        /// <summary>
        /// Copied from the helper in Init; when true, most public methods return at once, while the
        /// NotifyPointClosed property does not check it.
        /// </summary>
        private Boolean _DisableNotificationsFeature;

        /// <summary>
        /// Main-menu entry for the action, built or found in InitializeActionsButtons; the menu
        /// sub-item fields stay null while this is null.
        /// </summary>
        private ToolStripMenuItem _MenuActionNotifyPointClosed;
        private ToolStripMenuItem _MenuNotifyByResultAgree;

        /// <summary>
        /// Each host is required, and a null one throws ArgumentNullException naming the parameter;
        /// the object holder is supplied later through Init.
        /// </summary>
        public PointAgreeNotifyActionsManager(IToolStripProvider toolStripProvider, IProcessValueChangedHost processValueChangedHost, IModifiedPropertiesHost modifiedPropertiesHost, IsNewHost isNewHost, IActionManagerHost actionManagerHost)
        {
            _ToolStripProvider = toolStripProvider ?? throw new ArgumentNullException("toolStripProvider");
            _ProcessValueChangedHost = processValueChangedHost ?? throw new ArgumentNullException("processValueChangedHost");
            _ModifiedPropertiesHost = modifiedPropertiesHost ?? throw new ArgumentNullException("modifiedPropertiesHost");
            _IsNewHost = isNewHost ?? throw new ArgumentNullException("isNewHost");
            _ActionManagerHost = actionManagerHost ?? throw new ArgumentNullException("actionManagerHost");
        }

        /// <summary>
        /// Must run before the other members: the click handlers, the NotifyPointClosed property
        /// and LoadComponentSettings all use the helper and toolbar items created here. It runs
        /// fully even when the feature is disabled.
        /// </summary>
        public void Init(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder ?? throw new ArgumentNullException("objectHolder");
            _PointNotifactionHelper2 = new PointNotifactionHelper2(objectHolder);
            // Read once here, so later changes to the helper's flag have no effect on this
            // manager.
            _DisableNotificationsFeature = _PointNotifactionHelper2.DisableNotificationsFeature;
            // Both items start checked, so before any load the state read back from the items is
            // Agree plus NotAgree.
            _Initialize_NotifyByResultAgree();
            _Initialize_NotifyByResultNotAgree();
        }

        public void UpdateActionButtons(Boolean isNotificationsVisible, Boolean isNotificationsEnabled)
        {
            // The action itself always ends hidden, because Visible is written false after the
            // parameter; only its Enabled follows the argument, while the split button and the
            // menu entry take both values.
            var actionNotifyPointClosed = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed);
            if (actionNotifyPointClosed != null)
            {
                actionNotifyPointClosed.Visible = isNotificationsVisible;
                actionNotifyPointClosed.Enabled = isNotificationsEnabled;
                actionNotifyPointClosed.Visible = false;
            }
            if (_DisableNotificationsFeature)
            {
                return;
            }
            // Needs the split button from InitializeActionsButtons; if it was never made (no
            // toolbar, or the action is not IAction2), this dereference throws
            // NullReferenceException.
            _ActionNotifyPointClosed.Visible = isNotificationsVisible;
            _ActionNotifyPointClosed.Enabled = isNotificationsEnabled;
            if (_MenuActionNotifyPointClosed != null)
            {
                _MenuActionNotifyPointClosed.Visible = isNotificationsVisible;
                _MenuActionNotifyPointClosed.Enabled = isNotificationsEnabled;
            }
            _ResetActionNotifyPointClosedDescription();
        }

        /// <summary>
        /// Returns null when the host has no action manager yet, so every caller checks the result
        /// before use.
        /// </summary>
        private IAction _FindActionByName(String name)
        {
            if (_ActionManagerHost.ActionManager == null)
            {
                return null;
            }
            return _ActionManagerHost.ActionManager.FindAction(name);
        }

        /// <summary>
        /// Same null rule as _FindActionByName, but returns the FUIS action, whose MenuPath and
        /// MenuMergeIndex place the menu entry.
        /// </summary>
        private Dravodor.FUIS.Action _FindFUISActionByName(String name)
        {
            if (_ActionManagerHost.ActionManager == null)
            {
                return null;
            }
            return _ActionManagerHost.ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// The four checks cover each pair of Checked values exactly once, so exactly one
        /// description is set; for example, agree checked and not-agree unchecked gives
        /// NotifyByResultAgreeText. Only the toolbar items are read, and the image is updated even
        /// when the description is skipped.
        /// </summary>
        private void _ResetActionNotifyPointClosedDescription()
        {
            var action = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed);
            if (_NotifyByResultAgree != null && _NotifyByResultNotAgree != null && action != null)
            {
                if (!_NotifyByResultAgree.Checked && _NotifyByResultNotAgree.Checked)
                {
                    action.Description = Resources.NotifyByResultNotAgreeText;
                }
                if (_NotifyByResultAgree.Checked && !_NotifyByResultNotAgree.Checked)
                {
                    action.Description = Resources.NotifyByResultAgreeText;
                }
                if (_NotifyByResultAgree.Checked && _NotifyByResultNotAgree.Checked)
                {
                    action.Description = Resources.NotifyRegardlessResultText;
                }
                if (!_NotifyByResultAgree.Checked && !_NotifyByResultNotAgree.Checked)
                {
                    action.Description = Resources.NotNotifyText;
                }
            }
            // пытаемся установить иконку действия
            _SetImageForNotifyButton();
        }

        /// <summary>
        /// Starts from ImageNotify and switches to ImageNotNotify only when both toolbar items
        /// exist and are unchecked; every other combination keeps ImageNotify.
        /// </summary>
        private void _SetImageForNotifyButton()
        {
            var action = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed);
            if (action == null)
            {
                return;
            }
            action.Image = Resources.ImageNotify;
            if (_NotifyByResultAgree != null && _NotifyByResultNotAgree != null && _NotifyByResultAgree.Checked == false && _NotifyByResultNotAgree.Checked == false)
            {
                action.Image = Resources.ImageNotNotify;
            }
        }

        /// <summary>
        /// Replaces the field with a new checked item on each call and wires its Click;
        /// InitializeActionsButtons calls it again, so the item made in Init is then dropped from
        /// the field.
        /// </summary>
        private ToolStripMenuItem _Initialize_NotifyByResultAgree()
        {
            _NotifyByResultAgree = new ToolStripMenuItem();
            _NotifyByResultAgree.Name = "_NotifyByResultAgree";
            _NotifyByResultAgree.Text = Resources.NotifyByResultAgreeText;
            _NotifyByResultAgree.CheckState = CheckState.Checked;
            _NotifyByResultAgree.Checked = true;
            _NotifyByResultAgree.Click += _NotifyByResultAgree_Click;
            return _NotifyByResultAgree;
        }

        /// <summary>
        /// Same as the toolbar item, but named with MenuNotifyByResultAgreeName so another manager
        /// can find it, and wired to the same click handler as the toolbar item.
        /// </summary>
        private ToolStripMenuItem _Initialize_MenuNotifyByResultAgree()
        {
            _MenuNotifyByResultAgree = new ToolStripMenuItem();
            _MenuNotifyByResultAgree.Name = MenuNotifyByResultAgreeName;
            _MenuNotifyByResultAgree.Text = Resources.NotifyByResultAgreeText;
            _MenuNotifyByResultAgree.CheckState = CheckState.Checked;
            _MenuNotifyByResultAgree.Checked = true;
            _MenuNotifyByResultAgree.Click += _NotifyByResultAgree_Click;
            return _MenuNotifyByResultAgree;
        }

        /// <summary>
        /// Fired by both the toolbar item and the menu item. Each item is negated on its own, so
        /// the two stay equal only if they were equal before, and the new flags come from the
        /// toolbar item. Example: with both checked, a click leaves agree unchecked and the state
        /// NotAgree.
        /// </summary>
        private void _NotifyByResultAgree_Click(Object sender, EventArgs e)
        {
            _NotifyByResultAgree.Checked = !_NotifyByResultAgree.Checked;
            if (_MenuNotifyByResultAgree != null)
            {
                _MenuNotifyByResultAgree.Checked = !_MenuNotifyByResultAgree.Checked;
            }
            _PointNotifactionHelper2.SetSettingsDirty(true);
            _SetNitifyPointClosed();
        }

        /// <summary>
        /// Sends the flags through the NotifyPointClosed setter before the description is
        /// refreshed, so the process host sees the change first.
        /// </summary>
        private void _SetNitifyPointClosed()
        {
            NotifyPointClosed = _GetNotifyPointClosedState();
            _ResetActionNotifyPointClosedDescription();
        }

        /// <summary>
        /// Builds flags from the toolbar items only: agree adds Agree, not-agree adds NotAgree, and
        /// none checked gives 0.
        /// </summary>
        private NotifyPointClosedType _GetNotifyPointClosedState()
        {
            NotifyPointClosedType notifyPointClosed = 0;
            if (_NotifyByResultAgree.Checked == true)
            {
                notifyPointClosed |= NotifyPointClosedType.Agree;
            }
            if (_NotifyByResultNotAgree.Checked == true)
            {
                notifyPointClosed |= NotifyPointClosedType.NotAgree;
            }
            return notifyPointClosed;
        }

        /// <summary>
        /// Sets all four items from the flags, so toolbar and menu end up equal; for example, flags
        /// of NotAgree leave both agree items unchecked and both not-agree items checked. Unlike
        /// the click handlers, it neither marks settings dirty nor refreshes the description.
        /// </summary>
        private void _SetNotifyPointClosedButtonsState(NotifyPointClosedType notifyPointClosed)
        {
            _NotifyByResultAgree.Checked = ((notifyPointClosed & NotifyPointClosedType.Agree) == NotifyPointClosedType.Agree);
            if (_MenuNotifyByResultAgree != null)
            {
                _MenuNotifyByResultAgree.Checked = ((notifyPointClosed & NotifyPointClosedType.Agree) == NotifyPointClosedType.Agree);
            }
            _NotifyByResultNotAgree.Checked = ((notifyPointClosed & NotifyPointClosedType.NotAgree) == NotifyPointClosedType.NotAgree);
            if (_MenuNotifyByResultNotAgree != null)
            {
                _MenuNotifyByResultNotAgree.Checked = ((notifyPointClosed & NotifyPointClosedType.NotAgree) == NotifyPointClosedType.NotAgree);
            }
        }

        private ToolStripMenuItem _Initialize_NotifyByResultNotAgree()
        {
            _NotifyByResultNotAgree = new ToolStripMenuItem();
            _NotifyByResultNotAgree.Name = "_NotifyByResultNotAgree";
            _NotifyByResultNotAgree.Text = Resources.NotifyByResultNotAgreeText;
            _NotifyByResultNotAgree.CheckState = CheckState.Checked;
            _NotifyByResultNotAgree.Checked = true;
            _NotifyByResultNotAgree.Click += _NotifyByResultNotAgree_Click;
            return _NotifyByResultNotAgree;
        }

        private ToolStripMenuItem _Initialize_MenuNotifyByResultNotAgree()
        {
            _MenuNotifyByResultNotAgree = new ToolStripMenuItem();
            _MenuNotifyByResultNotAgree.Name = MenuNotifyByResultNotAgreeName;
            _MenuNotifyByResultNotAgree.Text = Resources.NotifyByResultNotAgreeText;
            _MenuNotifyByResultNotAgree.CheckState = CheckState.Checked;
            _MenuNotifyByResultNotAgree.Checked = true;
            _MenuNotifyByResultNotAgree.Click += _NotifyByResultNotAgree_Click;
            return _MenuNotifyByResultNotAgree;
        }

        /// <summary>
        /// Mirror of the agree click handler for the not-agree pair, with the same independent
        /// toggling of the toolbar and menu items.
        /// </summary>
        private void _NotifyByResultNotAgree_Click(Object sender, EventArgs e)
        {
            _NotifyByResultNotAgree.Checked = !_NotifyByResultNotAgree.Checked;
            if (_MenuNotifyByResultNotAgree != null)
            {
                _MenuNotifyByResultNotAgree.Checked = !_MenuNotifyByResultNotAgree.Checked;
            }
            _PointNotifactionHelper2.SetSettingsDirty(true);
            _SetNitifyPointClosed();
        }

        /// <summary>
        /// Adds the split button to the end of the main toolbar and the action entry into its menu
        /// container. Both parts need MainToolStrip to be non-null, and the menu part runs even
        /// when no toolbar action was found.
        /// </summary>
        public void InitializeActionsButtons()
        {
            if (_DisableNotificationsFeature)
            {
                return;
            }
            if (_ToolStripProvider != null && _ToolStripProvider.MainToolStrip != null)
            {
                var actionNotifyPointClosed = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed);
                if (actionNotifyPointClosed != null)
                {
                    var actionNotifyPointClosed2 = (actionNotifyPointClosed as IAction2);
                    if (actionNotifyPointClosed2 != null)
                    {
                        _ActionNotifyPointClosed = actionNotifyPointClosed2.CreateToolStripSplitButton();
                        // If an item with this key already exists, the new split button is kept in
                        // the field but never added to the toolbar. Its sub-items are not added
                        // either, so the toolbar item fields keep the detached items made in Init.
                        if (_ToolStripProvider.MainToolStrip.Items.ContainsKey(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed) == false)
                        {
                            // Inserting at Count appends; the sub-items are created fresh here, so
                            // the fields then point at these attached items.
                            _ToolStripProvider.MainToolStrip.Items.Insert(_ToolStripProvider.MainToolStrip.Items.Count, _ActionNotifyPointClosed);
                            var mainSubToolStripButtonCollection = new List<ToolStripMenuItem>();
                            mainSubToolStripButtonCollection.Add(_Initialize_NotifyByResultAgree());
                            mainSubToolStripButtonCollection.Add(_Initialize_NotifyByResultNotAgree());
                            if (mainSubToolStripButtonCollection.Count > 0)
                            {
                                var mainSubToolStripButtonArray = mainSubToolStripButtonCollection.ToArray();
                                _ActionNotifyPointClosed.DropDownItems.AddRange(mainSubToolStripButtonArray);
                            }
                        }
                    }
                }
                var menu = _ToolStripProvider.MainMenu;
                var actionNotifyPointClosedInMenu = _FindFUISActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed);
                if (menu != null && actionNotifyPointClosedInMenu != null && actionNotifyPointClosedInMenu.MenuPath != null)
                {
                    // Searches the whole menu tree by the menu path name and uses the first match,
                    // but only if it is a ToolStripMenuItem.
                    var menuContainers = menu.Items.Find(actionNotifyPointClosedInMenu.MenuPath.Name, true);
                    if (menuContainers != null && menuContainers.Length > 0)
                    {
                        var menuContainer = (menuContainers[0] as ToolStripMenuItem);
                        if (menuContainer != null)
                        {
                            if (menuContainer.DropDownItems.ContainsKey(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed) == false)
                            {
                                _MenuActionNotifyPointClosed = actionNotifyPointClosedInMenu.CreateToolStripMenuItem();
                                // A merge index of -1 or one past the count appends, and any other
                                // index inserts at that position. Example: with 3 items, index 5
                                // appends and index 1 puts the entry second.
                                if (actionNotifyPointClosedInMenu.MenuMergeIndex == -1 || actionNotifyPointClosedInMenu.MenuMergeIndex > menuContainer.DropDownItems.Count)
                                {
                                    menuContainer.DropDownItems.Add(_MenuActionNotifyPointClosed);
                                }
                                else
                                {
                                    menuContainer.DropDownItems.Insert(actionNotifyPointClosedInMenu.MenuMergeIndex, _MenuActionNotifyPointClosed);
                                }
                                var mainSubToolStripButtonCollection = new List<ToolStripMenuItem>();
                                mainSubToolStripButtonCollection.Add(_Initialize_MenuNotifyByResultAgree());
                                mainSubToolStripButtonCollection.Add(_Initialize_MenuNotifyByResultNotAgree());
                                if (mainSubToolStripButtonCollection.Count > 0)
                                {
                                    var mainSubToolStripButtonArray = mainSubToolStripButtonCollection.ToArray();
                                    _MenuActionNotifyPointClosed.DropDownItems.AddRange(mainSubToolStripButtonArray);
                                }
                            }
                            else
                            {
                                // Another manager already placed the entry, so the entry and its
                                // sub-items are taken by name and shared; no Click handler of this
                                // manager is attached to them here.
                                _MenuActionNotifyPointClosed = ((ToolStripMenuItem)menuContainer.DropDownItems[Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed]);
                                if (_MenuActionNotifyPointClosed != null && _MenuActionNotifyPointClosed.DropDownItems != null)
                                {
                                    if (_MenuActionNotifyPointClosed.DropDownItems.ContainsKey(MenuNotifyByResultAgreeName))
                                    {
                                        _MenuNotifyByResultAgree = ((ToolStripMenuItem)_MenuActionNotifyPointClosed.DropDownItems[MenuNotifyByResultAgreeName]);
                                    }
                                    if (_MenuActionNotifyPointClosed.DropDownItems.ContainsKey(MenuNotifyByResultNotAgreeName))
                                    {
                                        _MenuNotifyByResultNotAgree = ((ToolStripMenuItem)_MenuActionNotifyPointClosed.DropDownItems[MenuNotifyByResultNotAgreeName]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the toolbar split button and clears the field; the main-menu entry and its
        /// sub-items stay in the menu.
        /// </summary>
        public void Shutdown()
        {
            if (_DisableNotificationsFeature)
            {
                return;
            }
            // удаляем кнопку "Уведомлять"
            if (_ActionNotifyPointClosed != null)
            {
                // удаляем кнопку из панелей
                if (_ToolStripProvider != null && _ToolStripProvider.MainToolStrip != null)
                {
                    _ToolStripProvider.MainToolStrip.Items.Remove(_ActionNotifyPointClosed);
                }
                _ActionNotifyPointClosed = null;
            }
        }

        /// <summary>
        /// Toggles the pair as a whole: if both are checked, both become unchecked; otherwise both
        /// become checked. For example, agree on and not-agree off gives both on. Menu items are
        /// set to the same value rather than negated, which brings them back in line with the
        /// toolbar.
        /// </summary>
        public void ActionNotifyPointClosed_Perform()
        {
            if (_DisableNotificationsFeature)
            {
                return;
            }
            Boolean isAllStateChecked = _NotifyByResultAgree.Checked && _NotifyByResultNotAgree.Checked;
            _NotifyByResultAgree.Checked = _NotifyByResultNotAgree.Checked = !isAllStateChecked;
            if (_MenuNotifyByResultAgree != null)
            {
                _MenuNotifyByResultAgree.Checked = !isAllStateChecked;
            }
            if (_MenuNotifyByResultNotAgree != null)
            {
                _MenuNotifyByResultNotAgree.Checked = !isAllStateChecked;
            }
            NotifyPointClosed = _GetNotifyPointClosedState();
            _PointNotifactionHelper2.SetSettingsDirty(true);
            _ResetActionNotifyPointClosedDescription();
        }

        /// <summary>
        /// Reads and writes the flags kept in the helper; setting it also reports the matching
        /// property changes to the process host.
        /// </summary>
        public NotifyPointClosedType NotifyPointClosed
        {
            get
            {
                return _PointNotifactionHelper2.NotifactionState;
            }
            set
            {
                _PointNotifactionHelper2.NotifactionState = value;
                // Stays null unless a new object has a pending "Notification mode" value; only
                // then is that pending value passed on unchanged.
                Boolean? resultNotNeeded = null;

                Boolean allowNotificationByPoints = false;
                Boolean notificationNeeded = false;

                // For a new object, the current values come from pending modified properties,
                // where a stored null counts as false. For an existing object, they come from the
                // holder's properties when those exist, and otherwise stay false.
                if (_IsNewHost.IsNew)
                {
                    Object allowNotificationByPointsObj;
                    if (_ModifiedPropertiesHost.ModifiedProperties.TryGetValue(PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification_Name, out allowNotificationByPointsObj))
                    {
                        if (allowNotificationByPointsObj == null)
                        {
                            allowNotificationByPointsObj = false;
                        }
                        // The cast expects the pending value to be a Boolean; any other type
                        // throws InvalidCastException.
                        allowNotificationByPoints = (Boolean)allowNotificationByPointsObj;
                    }

                    Object resultNotNeededObj;
                    if (_ModifiedPropertiesHost.ModifiedProperties.TryGetValue("Notification mode", out resultNotNeededObj))
                    {
                        resultNotNeeded = true;
                        if (resultNotNeededObj == null)
                        {
                            resultNotNeededObj = false;
                        }
                        notificationNeeded = (Boolean)resultNotNeededObj;
                    }
                }
                else
                {
                    var pointClosedNotificationObjProp = _ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification];
                    if (pointClosedNotificationObjProp != null && pointClosedNotificationObjProp.Exists)
                    {
                        allowNotificationByPoints = pointClosedNotificationObjProp.BoolValue;
                    }
                    var resultNotNeededObjProp = _ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.NotificationMode];
                    if (resultNotNeededObjProp != null && resultNotNeededObjProp.Exists)
                    {
                        notificationNeeded = resultNotNeededObjProp.BoolValue;
                    }
                }
                // None writes only the point-closed notification property, with its current value
                // and false as the third argument, and skips the notification-mode step.
                if (value == NotifyPointClosedType.None)
                {
                    _ProcessValueChangedHost.ProcessValueChanged(PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification_Name, allowNotificationByPoints, false);
                    return;
                }

                // Only the exact Agree value sets this; NotAgree and every other combination leave
                // it false.
                Boolean disallowPointResultAgreeNotification = false;
                if (value == NotifyPointClosedType.Agree)
                {
                    disallowPointResultAgreeNotification = true;
                }
                // All removes the notification-mode property instead of writing it.
                if (value == NotifyPointClosedType.All)
                {
                    _ProcessValueChangedHost.ProcessValueDeleted(PropertyTags.EDMS_Routes_BasePoint.NotificationMode);
                }
                else
                {
                    // Trace: Agree with no pending mode writes false with true as the third
                    // argument, and NotAgree writes true with false. With a pending mode value,
                    // that value is written and only the third argument follows the flags.
                    _ProcessValueChangedHost.ProcessValueChanged("Notification mode", resultNotNeeded == true ? notificationNeeded : !disallowPointResultAgreeNotification, disallowPointResultAgreeNotification);
                }
                // When the point-closed notification is currently false, it is written again as
                // false with true as the third argument; when it is true, nothing is written.
                if (allowNotificationByPoints == false)
                {
                    _ProcessValueChangedHost.ProcessValueChanged(PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification_Name, allowNotificationByPoints, true);
                }
            }
        }

        /// <summary>
        /// Clears the flags through the setter, then writes StepClosedNotification as true; the
        /// check items are not changed here.
        /// </summary>
        public void StopNotifications()
        {
            if (_DisableNotificationsFeature)
            {
                return;
            }
            NotifyPointClosed = NotifyPointClosedType.None;
            _ProcessValueChangedHost.ProcessValueChanged(PropertyTags.EDMS_Routes_BasePoint.StepClosedNotification, true, false);
        }

        public void ResetComponentSettings()
        {
            if (_DisableNotificationsFeature)
            {
                return;
            }
            _PointNotifactionHelper2.ResetSettings();
        }

        /// <summary>
        /// Delegates to the helper, which holds the flags and the dirty mark set by the click
        /// handlers and ActionNotifyPointClosed_Perform.
        /// </summary>
        public void SaveComponentSettings()
        {
            if (_DisableNotificationsFeature)
            {
                return;
            }
            _PointNotifactionHelper2.SaveSettings();
        }

        /// <summary>
        /// saveSettings becomes true only on the new-object path when saved settings were applied;
        /// every other path, including a disabled feature, leaves it false.
        /// </summary>
        public void LoadComponentSettings(out Boolean saveSettings)
        {
            saveSettings = false;
            if (_DisableNotificationsFeature)
            {
                return;
            }
            var resultNotNeededObjProp = _ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.NotificationMode];
            var allowNotificationByPointsObjProp = _ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification];
            var enabledByDefault = _PointNotifactionHelper2.DefaultEnableNotificationsByRoutePoints;
            if (_IsNewHost.IsNew)
            {
                // Applies saved settings only when the notification-mode property object is
                // non-null but does not exist yet and no pending mode is modified; a null property
                // object loads nothing. With DefaultEnableNotificationsByRoutePoints set, All
                // replaces the loaded flags.
                if (resultNotNeededObjProp != null && !resultNotNeededObjProp.Exists && !_ModifiedPropertiesHost.ModifiedProperties.ContainsKey("Notification mode"))
                {
                    var notifyPointClosed = _PointNotifactionHelper2.LoadSettings();
                    NotifyPointClosed = enabledByDefault ? NotifyPointClosedType.All : notifyPointClosed;
                    // Reads the getter back, so the items follow whatever the helper now holds.
                    _SetNotifyPointClosedButtonsState(NotifyPointClosed);
                    _ResetActionNotifyPointClosedDescription();
                    saveSettings = true;
                }
            }
            else
            {
                // For an existing object, only the check items are set and the helper's flags are
                // not written. A missing or false point-closed notification leaves both unchecked,
                // and a true one with no mode leaves both checked.
                if (enabledByDefault == false)
                {
                    if (allowNotificationByPointsObjProp == null || !allowNotificationByPointsObjProp.Exists)
                    {
                        if (_NotifyByResultAgree != null && _NotifyByResultNotAgree != null)
                        {
                            _NotifyByResultAgree.Checked = _NotifyByResultNotAgree.Checked = false;
                        }
                        if (_MenuNotifyByResultAgree != null && _MenuNotifyByResultNotAgree != null)
                        {
                            _MenuNotifyByResultAgree.Checked = _MenuNotifyByResultNotAgree.Checked = false;
                        }
                    }
                    else
                    {
                        if (allowNotificationByPointsObjProp.BoolValue == false)
                        {
                            _NotifyByResultAgree.Checked = _NotifyByResultNotAgree.Checked = false;
                            if (_MenuNotifyByResultAgree != null && _MenuNotifyByResultNotAgree != null)
                            {
                                _MenuNotifyByResultAgree.Checked = _MenuNotifyByResultNotAgree.Checked = false;
                            }
                        }
                        else
                        {
                            if (resultNotNeededObjProp == null || !resultNotNeededObjProp.Exists)
                            {
                                _NotifyByResultAgree.Checked = _NotifyByResultNotAgree.Checked = true;
                                if (_MenuNotifyByResultAgree != null && _MenuNotifyByResultNotAgree != null)
                                {
                                    _MenuNotifyByResultAgree.Checked = _MenuNotifyByResultNotAgree.Checked = true;
                                }
                            }
                            else
                            {
                                // A mode of true checks agree only, and false checks not-agree
                                // only, in both the toolbar and the menu.
                                var resultNotNeededObjPropValue = resultNotNeededObjProp.BoolValue;
                                if (resultNotNeededObjPropValue)
                                {
                                    _NotifyByResultAgree.Checked = true;
                                    _NotifyByResultNotAgree.Checked = false;
                                    if (_MenuNotifyByResultAgree != null)
                                    {
                                        _MenuNotifyByResultAgree.Checked = true;
                                    }
                                    if (_MenuNotifyByResultNotAgree != null)
                                    {
                                        _MenuNotifyByResultNotAgree.Checked = false;
                                    }
                                }
                                else
                                {
                                    _NotifyByResultAgree.Checked = false;
                                    _NotifyByResultNotAgree.Checked = true;
                                    if (_MenuNotifyByResultAgree != null)
                                    {
                                        _MenuNotifyByResultAgree.Checked = false;
                                    }
                                    if (_MenuNotifyByResultNotAgree != null)
                                    {
                                        _MenuNotifyByResultNotAgree.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // When notifications are on by default, the stored properties are ignored and
                    // both pairs are checked.
                    _NotifyByResultAgree.Checked = _NotifyByResultNotAgree.Checked = true;
                    if (_MenuNotifyByResultAgree != null)
                    {
                        _MenuNotifyByResultAgree.Checked = true;
                    }
                    if (_MenuNotifyByResultNotAgree != null)
                    {
                        _MenuNotifyByResultNotAgree.Checked = true;
                    }
                }
                // Runs after every existing-object branch, so the description and image match the
                // new checks.
                _ResetActionNotifyPointClosedDescription();
            }
        }
    }
}
