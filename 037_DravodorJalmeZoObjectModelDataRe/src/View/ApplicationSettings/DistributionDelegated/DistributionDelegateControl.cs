/*
 * Shows and edits the list of employees who carry out the duties of the user the session acts as,
 * stored as child links under one property of that user. Initialize only keeps the session, and
 * each Activate reloads the list from the server. The reload fills both the visible ActorsList and
 * a snapshot list with the same item objects. The add and delete buttons edit only the visible
 * list and recompute Dirty by comparing it with the snapshot. SaveChanges diffs the two lists by
 * OID, sends removals and then additions to the server, and reloads. The info class registers the
 * control with the settings host.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System;
using OID = DS.OID;
using String = System.String;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.DistributionDelegated
{
    /// <summary>
    /// Дополнительные настройки делегирования
    /// </summary>
    public class DistributionDelegatedControl : BaseGlobalSettingsControl
    {
        #region Private fields

        /// <summary>
        /// Set by Initialize; Activate does nothing while it is null, and the button handlers and
        /// saving use it without a check.
        /// </summary>
        IJalmeZoSession _Session;
        /// <summary>
        /// Opened again on every Activate for the acting user and handed to the plan control.
        /// </summary>
        IObjectHolder _UserHolder;

        /// <summary>
        /// Тег делегатов-исполнителей обязательств
        /// </summary>
        TPropertyTag _TagEmployeesExecutingObligations = PropertyTag.FromUInt32(907026176);

        /// <summary>
        /// Snapshot of the list as last loaded from the server. It is the baseline for Dirty and
        /// for the add and remove sets in saving, and only _Load_EmployeesExecutingObligations
        /// changes it.
        /// </summary>
        List<ActorsListItem> _ActorsListItemEmployeesExecuting = new List<ActorsListItem>();

        #endregion

        public DistributionDelegatedControl()
        {
            InitializeComponent();
        }

        protected override bool NeedValidateConnectionToServer
        {
            get
            {
                return true;
            }
        }

        #region Initialize

        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            _Session = jalmeZoSession;

            base.Initialize(jalmeZoSession);
        }

        #endregion

        #region GlobalSettings.IGlobalSettingsControl members

        public override void Activate()
        {
            // The base runs first, then the list is rebuilt from the server, so any unsaved list
            // edits are dropped on each activation.
            base.Activate();

            if (_Session != null)
            {
                // The label text names the acting user, resolved from ActAsUserOID.
                _InfoLabel.Text = string.Format(Resources.UsersWhoPerformDutiesText, _Session.ObjectDataManager.GetObjectDisplayName(_Session.ActAsUserOID));
                _Load_EmployeesExecutingObligations();

                // _JalmeZoSession is read here while the null check above tests _Session; both
                // are expected to point to the same session after Initialize.
                _UserHolder = _JalmeZoSession.OpenObject(_JalmeZoSession.ActAsUserOID);

                // The form manager comes from the view site of the holder's session and goes, with
                // the holder, to the plan control.
                IFormManager formManager = _UserHolder.Session.ViewSite.CreateFormManager();
                _PlanDistributionDelegationControl.InitializeControl(_UserHolder, formManager, null);
            }
        }

        #region Сотрудники ("Распределение" / "Делегирование"),выполняющие обязанности

        private void _Load_EmployeesExecutingObligations()
        {
            // The visible list and the snapshot are cleared together, so they stay empty if the
            // property is not returned.
            _Users.Items.Clear();
            _ActorsListItemEmployeesExecuting.Clear();

            ObjectProperty[] objProperty = _Session.ObjectDataManager.GetProperties(_Session.ActAsUserOID, new TPropertyTag[] { _TagEmployeesExecutingObligations });
            // If the first returned property does not carry the requested tag, nothing is loaded.
            if (!PropertyTag.Equals(objProperty[0].PropertyTag, _TagEmployeesExecutingObligations))
                return;

            // Получим OID'ы делегатов-исполнителей обязательств
            OID[] oidEmployeesExecuting = objProperty[0].Value.GetMVoidVal();
            // Display names are fetched in one call and matched to OIDs by index.
            string[] displayNamesEmployeesExecuting = _Session.ObjectDataManager.GetObjectDisplayNames(oidEmployeesExecuting);

            for (int i = 0; i < oidEmployeesExecuting.Length; i++)
            {
                // The same item object goes into both the snapshot and the visible list, so
                // untouched entries in the two lists are the very same objects.
                var _actorsListItemEmployee = new ActorsListItem(displayNamesEmployeesExecuting[i], ActorsListItemType.User, oidEmployeesExecuting[i]);
                _ActorsListItemEmployeesExecuting.Add(_actorsListItemEmployee);
                _Users.Items.Add(_actorsListItemEmployee);
            }
        }

        #endregion

        public override void SaveChanges()
        {
            #region Сохранение сотрудников ("Распределение" / "Делегирование"),выполняющих обязанности

            // Saving the employee list is the only work done before the base class is notified.
            _SaveEmployeesExecutingObligations();

            #endregion

            base.SaveChanges();
        }

        public override Control SettingsControl { get { return this; } }

        public override void ResetToDefault()
        {
            // Only the base class is involved here; the employee list is left as it is.
            base.ResetToDefault();
        }

        #endregion

        #region Действия по кнопкам

        /// <summary>
        /// нажатие кнопки "Добавить" 
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            using (ChooseActorsForm actorsListForm = new ChooseActorsForm())
            {
                List<OID> removedOID = new List<OID>();
                // The acting user and every OID already listed are hidden in the dialog, so it
                // cannot offer the user themself or a duplicate.
                removedOID.Add(_Session.ActAsUserOID); // добавляем сотрудника текущего делегата
                for (int i = 0; i < _Users.Items.Count; i++)
                {
                    removedOID.Add((OID)_Users.Items[i].Tag);
                }
                actorsListForm.ActorsListEx.HideActors(removedOID.ToArray());
                actorsListForm.ActorsListEx.ActorsVisibility = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListEx.ActorsVisibilityEnum.User;
                // Loaded with the session after the hidden set and visibility are applied.
                actorsListForm.ActorsListEx.Load(_Session);
                actorsListForm.ActorsListEx.SetShowDisabledUsersCheckBoxVisible(false);

                // A cancelled dialog returns before Dirty is recomputed, since the list is
                // unchanged.
                if (actorsListForm.ShowDialog(this) != DialogResult.OK)
                    return;

                OID[] addedOIDs = SelectionProviderHelper.GetSelectedOIDs( actorsListForm.ActorsListEx.SelectionProvider).ToArray();
                if (addedOIDs.Length == 0) return;

                // One DisplayName value is requested per selected OID, and rows line up with
                // addedOIDs; a missing name shows as "Unknown".
                IPropertyValueHolder[][] addedPropsHolder = _Session.GetObjectsProperties(addedOIDs, new TPropertyTag[] { PropertyTags.DisplayName });

                for (int i = 0; i < addedOIDs.Length; i++)
                {
                    OID addedOID = addedOIDs[i];
                    string displayName = "Unknown";
                    if (addedPropsHolder[i][0].Exists)
                        displayName = addedPropsHolder[i][0].Property.GetstrVal();

                    var _actorsListItemEmployee = new ActorsListItem(displayName, ActorsListItemType.User, addedOID);
                    _Users.Items.Add(_actorsListItemEmployee);
                }
            }

            // For example, with snapshot [A, B], adding C gives three items against two, so Dirty
            // is true.
            Dirty = _IsChangedEmployeesExecutingObligations();
        }

        /// <summary>
        /// нажатие кнопки "Удалить"
        /// </summary>
        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            ActorsList.SelectedActorsListItemCollection selectedDelegateUsers = _Users.SelectedItems;

            // The first selected item is removed each time and the count is checked again, so the
            // loop relies on the selection shrinking as items leave the list.
            while (selectedDelegateUsers.Count != 0)
            {
                _Users.Items.Remove(selectedDelegateUsers[0]);
            }

            // Deleting a just-added C from [A, B, C] restores [A, B] with the snapshot's own
            // objects, so Dirty turns false again.
            Dirty = _IsChangedEmployeesExecutingObligations();
        }

        #endregion

        #region Сохранение сотрудников,выполняющих функции делегата

        /// <summary>
        /// Both sets are found by OID. With snapshot {A, B} and list {B, C}, A is removed and C is
        /// added. Removals are sent before additions, and the list is reloaded only if something
        /// was sent, which also renews the snapshot.
        /// </summary>
        private void _SaveEmployeesExecutingObligations()
        {
            ActorsListItem[] actorsListItem = new ActorsListItem[_Users.Items.Count];
            for (int i = 0; i < _Users.Items.Count; i++)
            {
                actorsListItem[i] = _Users.Items[i];
            }

            List<ActorsListItem> removeEmployeesExecuting = SubActorsListItem(_ActorsListItemEmployeesExecuting.ToArray(), actorsListItem);
            List<ActorsListItem> addEmployeesExecuting = SubActorsListItem(actorsListItem, _ActorsListItemEmployeesExecuting.ToArray());

            OID[] removeOIDsEmployeesExecuting = new OID[removeEmployeesExecuting.Count];
            OID[] addOIDsEmployeesExecuting = new OID[addEmployeesExecuting.Count];

            for (int i = 0; i < removeOIDsEmployeesExecuting.Length; i++)
            {
                removeOIDsEmployeesExecuting[i] = (OID)removeEmployeesExecuting[i].Tag;
            }
            for (int i = 0; i < addOIDsEmployeesExecuting.Length; i++)
            {
                addOIDsEmployeesExecuting[i] = (OID)addEmployeesExecuting[i].Tag;
            }

            bool LoadFlag = false;

            if (removeOIDsEmployeesExecuting.Length != 0)
            {
                _Session.ObjectDataManager.RemoveChildren(_Session.ActAsUserOID, _TagEmployeesExecutingObligations, removeOIDsEmployeesExecuting);
                LoadFlag = true;
            }
            if (addOIDsEmployeesExecuting.Length != 0)
            {
                _Session.ObjectDataManager.AddChildren(_Session.ActAsUserOID, _TagEmployeesExecutingObligations, addOIDsEmployeesExecuting);
                LoadFlag = true;
            }

            if (LoadFlag)
                _Load_EmployeesExecutingObligations();
        }

        #endregion

        #region Проверка изменения Ответственных лиц

        /// <summary>
        /// Compares the visible list with the snapshot item by item, in order.
        /// </summary>
        public bool _IsChangedEmployeesExecutingObligations()
        {

            List<ActorsListItem> currentActorsListItemEmployeesExecuting = new List<ActorsListItem>();
            ActorsList.ActorsListItemCollection collection = _Users.Items;
            for (int i = 0; i < collection.Count; i++)
            {
                currentActorsListItemEmployeesExecuting.Add(collection[i]);
            }

            bool EqualsEmployeeExecuting = _EqualsActorsListItem(_ActorsListItemEmployeesExecuting.ToArray(), currentActorsListItemEmployeesExecuting.ToArray());

            return !EqualsEmployeeExecuting;
        }

        /// <summary>
        /// Lengths must match, two empty arrays are equal, and otherwise items are compared by
        /// position with Equals. The same members in a different order count as a change.
        /// </summary>
        private bool _EqualsActorsListItem(ActorsListItem[] a, ActorsListItem[] b)
        {
            if (a.Length != b.Length)
            {
                return false;
            }
            else if (a.Length == 0)
            // if a.Length == 0 && b.Length == 0
            {
                return true;
            }
            else
            {
                int equalsCount = 0;
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i].Equals(b[i]))
                        equalsCount++;
                }

                if (equalsCount == a.Length)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the items of a whose OID does not appear among b's OIDs, in a's order; a
        /// repeated item in a is returned each time.
        /// </summary>
        private List<ActorsListItem> SubActorsListItem(ActorsListItem[] a, ActorsListItem[] b)
        {
            List<ActorsListItem> retActorsListItem = new List<ActorsListItem>();

            for (int i = 0; i < a.Length; i++)
            {
                if (!_ActorsListItemInArray(b, a[i]))
                    retActorsListItem.Add(a[i]);
            }

            return retActorsListItem;
        }

        /// <summary>
        /// The OID array is rebuilt from b's Tags on every call, so each lookup scans all of b.
        /// </summary>
        private bool _ActorsListItemInArray(ActorsListItem[] a, ActorsListItem ActorsListItems)
        {
            OID[] oids = new OID[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                oids[i] = (OID)a[i].Tag;
            }

            return _ElementInArray(oids, (OID)ActorsListItems.Tag);
        }

        private bool _ElementInArray(OID[] userInConteiner, OID oidElement)
        {
            for (int i = 0; i < userInConteiner.Length; i++)
            {
                // OIDs are compared with the converter's Equals rather than with the == operator.
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(userInConteiner[i], oidElement))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private GroupBox _DistributionDelegatedGroupBox;
        private Button _AddButton;
        private Button _DeleteButton;
        private ActorsList _Users;
        private Label _InfoLabel;
        private PlanDistributionDelegationControl _PlanDistributionDelegationControl;
        private TableLayoutPanel tableLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the info label, buttons and user list sit in a group box in row 0 of a
        /// table, the plan control sits in row 1, and the button click handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistributionDelegatedControl));
            this._DistributionDelegatedGroupBox = new System.Windows.Forms.GroupBox();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._AddButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._Users = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsList();
            this._PlanDistributionDelegationControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.PlanDistributionDelegationControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._DistributionDelegatedGroupBox.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DistributionDelegatedGroupBox
            // 
            this._DistributionDelegatedGroupBox.Controls.Add(this._InfoLabel);
            this._DistributionDelegatedGroupBox.Controls.Add(this._AddButton);
            this._DistributionDelegatedGroupBox.Controls.Add(this._DeleteButton);
            this._DistributionDelegatedGroupBox.Controls.Add(this._Users);
            resources.ApplyResources(this._DistributionDelegatedGroupBox, "_DistributionDelegatedGroupBox");
            this._DistributionDelegatedGroupBox.Name = "_DistributionDelegatedGroupBox";
            this._DistributionDelegatedGroupBox.TabStop = false;
            // 
            // _InfoLabel
            // 
            this._InfoLabel.AutoEllipsis = true;
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _Users
            // 
            resources.ApplyResources(this._Users, "_Users");
            this._Users.Name = "_Users";
            // 
            // _PlanDistributionDelegationControl
            // 
            resources.ApplyResources(this._PlanDistributionDelegationControl, "_PlanDistributionDelegationControl");
            this._PlanDistributionDelegationControl.Name = "_PlanDistributionDelegationControl";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._DistributionDelegatedGroupBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._PlanDistributionDelegationControl, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // DistributionDelegatedControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DistributionDelegatedControl";
            this._DistributionDelegatedGroupBox.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Registers DistributionDelegatedControl with the settings host. Its key is the control type's
    /// full name, the display name and description share one resource text, and its priority value
    /// is 2000.
    /// </summary>
    internal class DistributionDelegatedControlInfo : Plugins.GlobalSettings.IGlobalSettingsInfo
    {
        #region Реализация IGlobalSettingsInfo

        public String UniqueName { get { return typeof(DistributionDelegatedControl).FullName; } }

        public String DisplayName { get { return Resources.DistributionDelegatedText; } }

        public String Description { get { return Resources.DistributionDelegatedText; } }

        public FormPriority Priority { get { return (FormPriority)2000; } }

        public System.Drawing.Image Image { get { return Resources.image_delegatedUsers; } }

        /// <summary>
        /// Each call builds a new control, which stays inactive until Initialize supplies a
        /// session.
        /// </summary>
        public Plugins.GlobalSettings.IGlobalSettingsControl CreateInstance() { return new DistributionDelegatedControl(); }

        #endregion
    }
}
