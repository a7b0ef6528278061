using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;

using BasePublication = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Publication.BasePublication;
using Categories = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories;
using FolderSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder
{
    /// <summary>
    /// Form of a publication's "Access" list: the users and groups the folder is opened to.
    /// Its action sets the unique name under which the folder is shared.
    /// </summary>
    [ToolboxItem(false)]
    public class FolderAccessForm : BasePropertiesControl
    {
        public static readonly string UniqueName = typeof(FolderAccessForm).FullName;
        public static readonly string UniqueFolderNameForSharingActionName = "_ActionUniqueFolderNameForSharing";

        private readonly ActorsList _ActorsList;
        private readonly Button _AddButton;
        private readonly Button _RemoveButton;
        private readonly List<DS.OID> _ActorOIDs = new List<DS.OID>();
        private bool _ActorsChanged;

        public FolderAccessForm()
        {
            _ActorsList = new ActorsList { Dock = DockStyle.Fill, MultiSelect = true };
            _ActorsList.SelectionChanged += (sender, e) => _UpdateButtons();

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            _AddButton = new Button { Text = Resources.AddActors, AutoSize = true };
            _AddButton.Click += (sender, e) => _AddActors();
            _RemoveButton = new Button { Text = Resources.RemoveActors, AutoSize = true };
            _RemoveButton.Click += (sender, e) => _RemoveActors();
            buttons.Controls.Add(_AddButton);
            buttons.Controls.Add(_RemoveButton);

            Controls.Add(_ActorsList);
            Controls.Add(buttons);
        }

        public override bool Dirty
        {
            get { return base.Dirty || _ActorsChanged; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _ActorsList.Items.Clear();
            _ActorOIDs.Clear();
            _ActorsChanged = false;

            IObjectPropertyHolder access = ObjectHolder[BasePublication.Attributes.Access.Tag];
            if (access.Exists)
            {
                _AppendActors(access.OIDs);
            }
            _UpdateButtons();
        }

        /// <summary>
        /// Lists the actors with their display names, as groups or users after their category.
        /// </summary>
        private void _AppendActors(DS.OID[] actorOIDs)
        {
            if (actorOIDs.Length == 0)
            {
                return;
            }

            string[] names = Session.GetObjectsDisplayNames(actorOIDs);
            DS.OID[] categoryOIDs = Session.CategoriesManager.GetObjectsCategoryOIDs(actorOIDs);
            var groupOIDs = new DS.OID[actorOIDs.Length];
            for (int i = 0; i < groupOIDs.Length; i++)
            {
                groupOIDs[i] = Categories.CategoryGroupOID;
            }
            bool[] isGroups = Session.CategoriesManager.IsOrInheritedFrom(categoryOIDs, groupOIDs);

            for (int i = 0; i < actorOIDs.Length; i++)
            {
                _ActorsList.Items.Add(new ActorsListItem(names[i],
                    isGroups[i] ? ActorsListItemType.Group : ActorsListItemType.User, actorOIDs[i]));
                _ActorOIDs.Add(actorOIDs[i]);
            }
        }

        private void _UpdateButtons()
        {
            _AddButton.Enabled = !ReadOnly;
            _RemoveButton.Enabled = !ReadOnly && _ActorsList.SelectedItems.Count != 0;
        }

        private void _SetActorsChanged()
        {
            bool oldDirty = Dirty;
            _ActorsChanged = true;
            RaiseDirtyChanged(oldDirty);
            _UpdateButtons();
        }

        private void _AddActors()
        {
            using (var chooseForm = new ChooseActorsForm())
            {
                chooseForm.ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.AllActors;
                chooseForm.ActorsListEx.HideActors(_ActorOIDs.ToArray());
                chooseForm.ActorsListEx.Load(Session);
                if (chooseForm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                DS.OID[] selected = SelectionProviderHelper.GetSelectedOIDs(chooseForm.ActorsListEx.SelectionProvider).ToArray();
                if (selected.Length == 0)
                {
                    return;
                }
                _AppendActors(selected);
                _SetActorsChanged();
            }
        }

        private void _RemoveActors()
        {
            var items = new List<ActorsListItem>();
            for (int i = 0; i < _ActorsList.SelectedItems.Count; i++)
            {
                items.Add(_ActorsList.SelectedItems[i]);
            }
            foreach (ActorsListItem item in items)
            {
                _ActorOIDs.Remove((DS.OID)item.Tag);
                _ActorsList.Items.Remove(item);
            }
            if (items.Count != 0)
            {
                _SetActorsChanged();
            }
        }

        private void _AssignUniqueFolderNameForSharing()
        {
            IObjectPropertyHolder property = ObjectHolder[FolderSchema.Attributes.UniqueFolderNameForSharing.Tag];
            string stored = property.Exists ? property.StringValue : string.Empty;

            using (var form = new UniqueFolderNameForSharingForm(GetCurrentValue<string>(FolderSchema.Attributes.UniqueFolderNameForSharing.Tag)))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    ProcessValueChanged(FolderSchema.Attributes.UniqueFolderNameForSharing.Tag, stored, form.UniqueFolderName);
                }
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == UniqueFolderNameForSharingActionName)
            {
                _AssignUniqueFolderNameForSharing();
            }
        }

        protected override void SaveRoutine()
        {
            if (_ActorsChanged)
            {
                ObjectHolder[BasePublication.Attributes.Access.Tag].OIDs = _ActorOIDs.ToArray();
            }
            base.SaveRoutine();
        }

        public override void SaveCompleted()
        {
            _ActorsChanged = false;
            base.SaveCompleted();
        }
    }
}
