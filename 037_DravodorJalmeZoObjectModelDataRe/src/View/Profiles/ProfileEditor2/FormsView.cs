using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2
{
    /// <summary>
    /// Profile page listing the registered object forms; a cleared check box hides the form for
    /// users of the profile.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    internal class FormsView : BasePropertiesControl, IPersistProfileForm
    {
        public static readonly string UniqName = typeof(FormsView).FullName;

        private readonly ListView _FormsListView;

        /// <summary>
        /// Forms whose check box was toggled since the last save, with the new state (true: shown).
        /// </summary>
        private readonly Dictionary<IFormInfo, bool> _ModifiedForms = new Dictionary<IFormInfo, bool>();
        private bool _Loading;

        public FormsView()
        {
            _FormsListView = new ListView
            {
                Dock = DockStyle.Fill,
                CheckBoxes = true,
                View = System.Windows.Forms.View.List,
                Sorting = SortOrder.Ascending
            };
            _FormsListView.ItemChecked += _FormsListView_ItemChecked;
            Controls.Add(_FormsListView);
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        protected override string MessageBoxCaption
        {
            get { return Resources.FormsViewName; }
        }

        public override bool Dirty
        {
            get { return _ModifiedForms.Count != 0 || base.Dirty; }
        }

        void IPersistProfileForm.Load(IProfile profile)
        {
            var configuration = profile as IConfigurationProvider;
            if (configuration == null)
            {
                return;
            }

            _Loading = true;
            try
            {
                _FormsListView.Items.Clear();
                _ModifiedForms.Clear();
                var listed = new HashSet<string>();
                foreach (IFormInfo info in PluginManagment.GetFormInfo(FormContext.Inplace | FormContext.InplaceContainer, null, null))
                {
                    // A form registered for several categories or attributes is listed once.
                    if (!listed.Add(info.UniqueName))
                    {
                        continue;
                    }
                    var item = new ListViewItem(string.IsNullOrEmpty(info.Name) ? info.UniqueName : info.Name) { Tag = info };
                    item.Checked = configuration.IsFormDisplayable(info.Context, info.UniqueName)[0] >= Visibility.Ignore;
                    _FormsListView.Items.Add(item);
                }
            }
            finally
            {
                _Loading = false;
            }
        }

        private void _FormsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (_Loading)
            {
                return;
            }

            bool oldDirty = Dirty;
            var info = (IFormInfo)e.Item.Tag;
            // A second toggle brings the form back to its loaded state.
            if (!_ModifiedForms.Remove(info))
            {
                _ModifiedForms[info] = e.Item.Checked;
            }
            RaiseDirtyChanged(oldDirty);
        }

        void IPersistProfileForm.Save(IProfile profile)
        {
            foreach (KeyValuePair<IFormInfo, bool> pair in _ModifiedForms)
            {
                if (pair.Value)
                {
                    profile.RemoveForm(pair.Key.UniqueName, pair.Key.Context);
                }
                else
                {
                    profile.AddForm(pair.Key.UniqueName, pair.Key.Context, Visibility.Invisible);
                }
            }
        }

        void IPersistProfileForm.SaveCompleted()
        {
            _ModifiedForms.Clear();
        }

        public override void Shutdown()
        {
            _FormsListView.Items.Clear();
            _ModifiedForms.Clear();
            base.Shutdown();
        }
    }
}
