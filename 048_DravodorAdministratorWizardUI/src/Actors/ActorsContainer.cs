/*
 * A Windows Forms control that lists either users or groups, chosen once by the constructor's
 * ActrosType, and lets an administrator add, edit and delete them from a toolbar or from a context
 * menu that mirrors it. Both sets of entry points funnel into three methods, _CreateActorForm,
 * _OpenActorForm and _DeleteActor; the last two read the selection through SelectedActorOIDs, and
 * all three call _IsShowAD once they have something to act on. Enabled states of buttons and menu
 * items are kept in step by _UpdateActionButtons on selection change, on menu opening and after
 * setup. Category and attribute descriptions needed to create actors are fetched lazily from the
 * session and cached in fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.AdministratorWizard.UI.Properties;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.HelpLink;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes;

namespace Dravodor.AdministratorWizard.UI.Actors
{
    public partial class ActorsContainer : UserControl, IHelpLink
    {
        /// <summary>
        /// Session used by every operation here: it supplies the JalmeZo session for lookups and
        /// deletes, and the form manager that opens create and edit forms.
        /// </summary>
        private IDravodorAdministrativeSession _RalteVanAdministrativeSession;

        /// <summary>
        /// Fixed at construction; it picks texts, images, the list filter, the container attribute
        /// and category for new actors, and the help Url. In _Relaod, _GetContainerAttribute and
        /// _GetCategoryDescription any value other than User gets the group settings.
        /// </summary>
        private ActrosType _ActrosType;

        /// <summary>
        /// Context menu built in code and attached to the list; its three items mirror the toolbar
        /// buttons and are enabled together with them.
        /// </summary>
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripItem _ToolStripItemAdd;
        private ToolStripItem _ToolStripItemEdit;
        private ToolStripItem _ToolStripItemDelete;

        /// <summary>
        /// Caches behind the lazy properties below; null means not fetched yet, after which each is
        /// looked up at most once per control.
        /// </summary>
        private ICategoryDescriptionHolder _UsersAndGroupsDictionary;
        private IAttributeDescriptionHolder _UserAttribute;
        private IAttributeDescriptionHolder _GroupAttribute;
        private ICategoryDescriptionHolder _UserCategory;
        private ICategoryDescriptionHolder _GroupCategory;

        public ActorsContainer(
            IDravodorAdministrativeSession ralteVanAdministrativeSession,
            ActrosType ActrosType
        )
        {
            // The designer call must come first because the context menu copies text and images
            // from the toolbar buttons it creates.
            InitializeComponent();
            _ActrosType = ActrosType;
            // Menu items must exist before _Relaod, which writes texts and images to both the
            // buttons and these items; reversing the two calls would dereference null items.
            _InitializeContextMenuStrip();
            _RalteVanAdministrativeSession = ralteVanAdministrativeSession;

            _Relaod();

            _ActorsListEx.HideAdministratorsGroup = false;
            // The administrator user is hidden unless the session acts as that user itself, while
            // the administrators group stays visible.
            _ActorsListEx.HideAdministrator = !ralteVanAdministrativeSession.JalmeZoSession.ActAsUserOID.IsEquals(JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID);
            // Multi-select lets _DeleteActor remove several actors at once; editing is still
            // limited to one actor by _UpdateActionButtons.
            _ActorsListEx.SelectionProvider.SelectionMode = SelectionModeEnum.MultiSelect;

            _ActorsListEx.Load(_RalteVanAdministrativeSession.JalmeZoSession);
            // Choosing an object in the list opens its edit form, the same action as the Edit
            // button.
            _ActorsListEx.SelectionProvider.SelectedObjectsChoosed += new CancelEventHandler(SelectionProvider_SelectedObjectsChoosed);
            _ActorsListEx.HideActors(new[] { JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID });
            _ActorsListEx.ShowFilter = true;
            _ActorsListEx.SelectionChanged += new EventHandler(_ActorsListEx_SelectionChanged);
        }

        void _ActorsListEx_SelectionChanged(object sender, EventArgs e)
        {
            _UpdateActionButtons();
        }

        private void _InitializeContextMenuStrip()
        {
            _ContextMenuStrip = new ContextMenuStrip();
            // Each item starts with the designer button's text and image; _Relaod then overwrites
            // both for the chosen actor type.
            _ToolStripItemAdd = _ContextMenuStrip.Items.Add(_AddActorToolStripButton.Text, _AddActorToolStripButton.Image);
            _ToolStripItemAdd.Click += new EventHandler(_ToolStripItemAdd_Click);
            _ToolStripItemEdit = _ContextMenuStrip.Items.Add(_EditActorToolStripButton.Text, _EditActorToolStripButton.Image);
            _ToolStripItemEdit.Click += new EventHandler(_ToolStripItemEdit_Click);
            _ToolStripItemDelete = _ContextMenuStrip.Items.Add(_DeleteActorToolStripButton.Text, _DeleteActorToolStripButton.Image);
            _ToolStripItemDelete.Click += new EventHandler(_ToolStripItemDelete_Click);

            // Recomputing on Opening makes the menu reflect the selection at the moment it is
            // shown.
            _ContextMenuStrip.Opening += new CancelEventHandler(_ContextMenuStrip_Opening);
            _ActorsListEx.ContextMenuStrip = _ContextMenuStrip;
        }

        private void _ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            _UpdateActionButtons();
        }

        private void _ToolStripItemDelete_Click(object sender, EventArgs e)
        {
            _DeleteActor();
        }

        private void _ToolStripItemEdit_Click(object sender, EventArgs e)
        {
            _OpenActorForm();
        }

        private void _ToolStripItemAdd_Click(object sender, EventArgs e)
        {
            _CreateActorForm();
        }

        /// <summary>
        /// Both actions are disabled when nothing real is selected, which SelectedActorOIDs reports
        /// as a single Unspecified OID; Edit is further limited to exactly one actor. For example,
        /// three selected groups leave Delete on and Edit off, and no selection turns both off.
        /// </summary>
        private void _UpdateActionButtons()
        {
            bool canEdit = true;
            bool canDelete = true;

            OID[] selectedActorOIDs = SelectedActorOIDs;
            if (selectedActorOIDs == null || selectedActorOIDs.Length == 0 || (selectedActorOIDs.Length == 1 && selectedActorOIDs[0].IsEmptyOrUnspecified()))
            {
                canDelete = false;
                canEdit = false;
            }
            if (selectedActorOIDs.Length > 1)
                canEdit = false;

            // Button and matching menu item are assigned the same flag so they never disagree.
            _EditActorToolStripButton.Enabled = _ToolStripItemEdit.Enabled = canEdit;
            _DeleteActorToolStripButton.Enabled = _ToolStripItemDelete.Enabled = canDelete;
        }

        /// <summary>
        /// Applies type-specific texts, images and list visibility to both toolbar and context
        /// menu, then recomputes enabled states. Only ActrosType.User gets the user set; every
        /// other value falls to the default branch.
        /// </summary>
        private void _Relaod()
        {
            switch (_ActrosType)
            {
                case ActrosType.User:
                    _ToolStripItemAdd.Text = _AddActorToolStripButton.Text = Resources.AddUser;
                    _ToolStripItemAdd.Image = _AddActorToolStripButton.Image = Properties.Resources.user1_add;
                    _ToolStripItemEdit.Text = _EditActorToolStripButton.Text = Resources.EditUser;
                    _ToolStripItemEdit.Image = _EditActorToolStripButton.Image = Properties.Resources.user1_edit;
                    _ToolStripItemDelete.Text = _DeleteActorToolStripButton.Text = Resources.DeleteUser;
                    _ToolStripItemDelete.Image = _DeleteActorToolStripButton.Image = Properties.Resources.user1_delete;

                    _ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.User;
                    break;

                default:
                    _ToolStripItemAdd.Text = _AddActorToolStripButton.Text = Resources.AddGroup;
                    _ToolStripItemAdd.Image = _AddActorToolStripButton.Image = Properties.Resources.users4_add;
                    _ToolStripItemEdit.Text = _EditActorToolStripButton.Text = Resources.EditGroup;
                    _ToolStripItemEdit.Image = _EditActorToolStripButton.Image = Properties.Resources.users4_edit;
                    _ToolStripItemDelete.Text = _DeleteActorToolStripButton.Text = Resources.DeleteGroup;
                    _ToolStripItemDelete.Image = _DeleteActorToolStripButton.Image = Properties.Resources.users4_delete;

                    _ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.Group;
                    break;
            }

            _UpdateActionButtons();
        }

        private void _AddActorToolStripButton_Click(object sender, EventArgs e)
        {
            _CreateActorForm();
        }

        private void _EditActorToolStripButton_Click(object sender, EventArgs e)
        {
            _OpenActorForm();
        }

        private void _DeleteActorToolStripButton_Click(object sender, EventArgs e)
        {
            _DeleteActor();
        }

        private void SelectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            _OpenActorForm();
        }

        /// <summary>
        /// Opens a create form for a new actor inside the actors dictionary object, using the
        /// container attribute and category that match ActrosType. The form manager returns the new
        /// object's holder, and the list reloads only when that holder reports a successful server
        /// save.
        /// </summary>
        private void _CreateActorForm()
        {
            _IsShowAD();
            // The dictionary holder is disposed when this block ends; the AfterSave handler stays
            // on newActorHolder, which the block does not dispose.
            using (IObjectHolder actorsDictionaryHolder = _RalteVanAdministrativeSession.JalmeZoSession.OpenObject(JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
            {
                IObjectHolder newActorHolder;
                _RalteVanAdministrativeSession.FormManager.CreateNewForm(
                    actorsDictionaryHolder,
                    _GetContainerAttribute(),
                    _GetCategoryDescription(),
                    null,
                    out newActorHolder);
                newActorHolder.AfterSave += new AfterSaveObjectHolderEventHandler(NewActor_AfterSave);
            }
        }

        void NewActor_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            IObjectHolder newActorHolder = sender as IObjectHolder;
            // A failed save or one not going to the server leaves the handler attached, so a later
            // successful server save still triggers the reload.
            if (e.Succeeded && e.SavingToServer)
            {
                // Removing a newly built delegate works because delegate equality compares target
                // and method, so the handler added in _CreateActorForm is detached and the reload
                // runs once per new actor.
                newActorHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(NewActor_AfterSave);
                // Список сотрудников обновлялся после сохранения замещающего атрибута, что приводило к тому, что сохранение на сервере проходило 2 раза.
                // Второй раз по какой-то причине произошло до окончания сохранения данных о сотруднике на флексе
                // Решение: воспользоваться событием AfterSave, которое вызывается собственно после обновления сотрудника, произошедшего в результате применения замещающего атрибута.
                _ActorsListEx.Reload();
            }
        }

        /// <summary>
        /// User mode takes the user container attribute; every other type takes the group container
        /// attribute.
        /// </summary>
        private IAttributeDescriptionHolder _GetContainerAttribute()
        {
            if (_ActrosType == ActrosType.User) return UserAttribute;
            return GroupAttribute;
        }

        /// <summary>
        /// Category of actors dictionary
        /// </summary>
        private ICategoryDescriptionHolder UsersAndGroupsDictionary
        {
            get
            {
                if (_UsersAndGroupsDictionary == null)
                {
                    // GetCategories is given a single OID and its first result is cached; both
                    // container attributes are read from this category.
                    _UsersAndGroupsDictionary = _RalteVanAdministrativeSession.JalmeZoSession.CategoriesManager.GetCategories(new[] { JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryActorsDictionaryOID })[0];
                }
                return _UsersAndGroupsDictionary;
            }
        }

        private IAttributeDescriptionHolder UserAttribute
        {
            get
            {
                if (_UserAttribute == null)
                {
                    _UserAttribute = UsersAndGroupsDictionary[JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer];
                }
                return _UserAttribute;
            }
        }

        /// <summary>
        /// Group container attribute
        /// </summary>
        private IAttributeDescriptionHolder GroupAttribute
        {
            get
            {
                if (_GroupAttribute == null)
                {
                    _GroupAttribute = UsersAndGroupsDictionary[JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer];
                }
                return _GroupAttribute;
            }
        }

        private ICategoryDescriptionHolder _GetCategoryDescription()
        {
            // A new user is created with the employee category, any other actor with the group
            // category.
            if (_ActrosType == ActrosType.User) return UserCategory;
            return GroupCategory;
        }

        /// <summary>
        /// User category
        /// </summary>
        private ICategoryDescriptionHolder UserCategory
        {
            get
            {
                if (_UserCategory == null)
                {
                    _UserCategory = _RalteVanAdministrativeSession.JalmeZoSession.CategoriesManager.GetCategories(new[] { JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID })[0];
                }
                return _UserCategory;
            }
        }

        /// <summary>
        /// Group category
        /// </summary>
        private ICategoryDescriptionHolder GroupCategory
        {
            get
            {
                if (_GroupCategory == null)
                {
                    _GroupCategory = _RalteVanAdministrativeSession.JalmeZoSession.CategoriesManager.GetCategories(new[] { JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryGroupOID })[0];
                }
                return _GroupCategory;
            }
        }

        private void _OpenActorForm()
        {
            // Only the first selected actor is edited. SelectedActorOIDs never returns an empty
            // array, so index 0 is always in range, and an empty selection arrives as Unspecified
            // and returns here.
            OID selectedActorOID = SelectedActorOIDs[0];
            if (selectedActorOID.IsEmptyOrUnspecified())
            {
                return;
            }

            _IsShowAD();
            _RalteVanAdministrativeSession.FormManager.OpenForm(
                _RalteVanAdministrativeSession.JalmeZoSession,
                null,
                selectedActorOID,
                null,
                true);
        }

        protected OID[] SelectedActorOIDs
        {
            get
            {
                // Walks the selection from GetFirstSelectedIndex through GetNextSelectedIndex
                // until a negative index, collecting each row's OID in order; with rows 2 and 5
                // selected it adds the OIDs of 2 then 5 and stops. With nothing selected (-1) it
                // returns a one-element array holding OID.Unspecified rather than an empty array,
                // which callers test with IsEmptyOrUnspecified.
                int index = _ActorsListEx.SelectionProvider.GetFirstSelectedIndex();
                if (index == -1)
                {
                    return new[] { Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified };
                }
                List<OID> result = new List<OID>();
                while (true)
                {
                    result.Add(_ActorsListEx.SelectionProvider.GetObjectOID(index));
                    index = _ActorsListEx.SelectionProvider.GetNextSelectedIndex(index);
                    if (index < 0)
                        break;
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Deletes the selected actors after confirmation, skipping and listing any whose
        /// DenyRemove property is true.
        /// </summary>
        private void _DeleteActor()
        {
            OID[] selectedActorOIDs = SelectedActorOIDs;

            if (selectedActorOIDs == null || selectedActorOIDs.Length == 0 || (selectedActorOIDs.Length == 1 && selectedActorOIDs[0].IsEmptyOrUnspecified()))
            {
                return;
            }

            _IsShowAD();

            // Any answer other than Yes cancels before a server call is made.
            if (MessageBox.Show(Resources.MoveToWasteBasket, Resources.DeleteGroupsCaption,
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return;
            }

            // The flags line up index for index with selectedActorOIDs, so each OID is split by
            // its own flag; OIDs A, B, C with flags false, true, false give deleteList A, C and
            // noDeleteList B.
            bool[] denyRemoves = _GetDenyRemove(selectedActorOIDs);

            List<OID> noDeleteList = new List<OID>();
            List<OID> deleteList = new List<OID>();
            for (int i = 0; i < selectedActorOIDs.Length; i++)
            {
                if (denyRemoves[i])
                {
                    noDeleteList.Add(selectedActorOIDs[i]);
                }
                else
                {
                    deleteList.Add(selectedActorOIDs[i]);
                }
            }

            if (noDeleteList.Count != 0)
            {
                // Protected actors are named in one warning, each on its own line prefixed by a
                // dash; the remaining actors are still deleted afterwards.
                string[] actorNames = _RalteVanAdministrativeSession.JalmeZoSession.GetObjectsDisplayNames(noDeleteList.ToArray());
                string names = string.Empty;
                foreach (string name in actorNames)
                {
                    names += string.Format("{0}- {1}", System.Environment.NewLine, name);
                }

                MessageBox.Show(string.Format(Resources.DenyRemove, names), Resources.DeleteGroupsCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            try
            {
                // Deletes run one at a time; an exception shows the error, so actors after the
                // failing one are not attempted and the list is not reloaded.
                for (int i = 0; i < deleteList.Count; i++)
                {
                    _RalteVanAdministrativeSession.JalmeZoSession.Session.AccessControlManager.GroupManagment.Delete(deleteList[i]);
                }

                _ActorsListEx.Reload();
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, Resources.ProductName);
            }
        }

        private bool[] _GetDenyRemove(OID[] groupOIDs)
        {
            // Reads only the DenyRemove property for all OIDs in one call. A null result, a count
            // other than one or a nonexistent value leaves the flag false, so such actors count as
            // removable.
            IPropertyValueHolder[][] results = _RalteVanAdministrativeSession
                .JalmeZoSession
                .GetObjectsProperties(groupOIDs, new[] { DenyRemove.Tag });
            bool[] denyRemove = new bool[groupOIDs.Length];
            for (int i = 0; i < groupOIDs.Length; i++)
            {
                if (results[i] != null && results[i].Length == 1 && results[i][0].Exists)
                {
                    denyRemove[i] = results[i][0].Property.GetbVal();
                }
            }
            return denyRemove;
        }

        private void _IsShowAD()
        {
            // Shows the advertising form over this control only when the session implements
            // IAdvertisingSession and has a manager; otherwise nothing happens.
            IAdvertisingSession session = _RalteVanAdministrativeSession.JalmeZoSession as IAdvertisingSession;
            if (session != null && session.AdvertisingManager != null)
            {
                session.AdvertisingManager.ShowAdvertisingForm(this);
            }
        }


        /// <summary>
        /// Help link id for this view: one value for Group and the other for every other type.
        /// </summary>
        public string Url
        {
            get
            {
                if (_ActrosType == ActrosType.Group)
                {
                    return "000000044DDE1C0949B64CCAAFE51E5C170CDB27";
                }
                else
                {
                    return "000000042023799A98C247F89C08BDC292F587DE";
                }
            }
        }
    }
}
