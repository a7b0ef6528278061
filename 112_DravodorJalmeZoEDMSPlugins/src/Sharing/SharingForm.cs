/*
 * Properties-panel plugin that puts an "apply EDMS rights" button on the container's main tool
 * strip while the folder access form is active. InstallInContainerComplete looks for that access
 * form and subscribes to its activation events. Activation shows the action and, for a saved
 * object whose session knows the EDMS library category, adds the button or reuses an existing one;
 * deactivation hides the action again. Performing the action opens ApplyRightsForm for the current
 * object, and Shutdown removes the button and unsubscribes.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.PublishedFolder;

namespace Dravodor.JalmeZo.EDMS.Plugins.Sharing
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class SharingForm : BasePropertiesControl
    {
        #region Fields

        /// <summary>
        /// Shared with SharingFormInfo, which registers the action under this name; ActionPerform
        /// matches on it and the tool strip lookup uses it as the item key.
        /// </summary>
        public static string ActionApplyRightsName = "ApplyEDMSRights";

        /// <summary>
        /// The button this instance added or adopted; _UnInstallCommand removes only this one, and
        /// only when it is set.
        /// </summary>
        private ToolStripButton _ActionApplyRightsButton = null;
        private IInplaceFormView _AccessFormView;
        private IToolStripProvider _Provider = null;

        #endregion

        #region Override

        public override Control Control
        {
            get
            {
                return null;
            }
        }

        protected override string FormUniqueName
        {
            get
            {
                return @"EDMS.Plugins.SharingForm";
            }
        }

        public override void Activate()
        {
            base.Activate();

            // Hides the container's personal design mode action every time this form becomes
            // active.
            _HideButton();
        }

        private void _HideButton()
        {
            InplaceFormCollectionContainerControl inplaceFormCollectionContainerControl =
              (InplaceFormCollectionContainerControl)InplaceFormCollectionContainer.Control;

            if (inplaceFormCollectionContainerControl != null)
            {
                IAction action = inplaceFormCollectionContainerControl
                  .ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);

                if (action != null)
                    action.Visible = false;
            }
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);
        }

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            // Events are wired only when the folder access form is found in the same container;
            // otherwise the button is never installed and _Provider stays null.
            if (FindInplaceForm<FolderAccessForm>(FolderAccessForm.UniqueName,
                out _AccessFormView) != null)
            {
                _Provider = this.InplaceFormCollectionContainer as IToolStripProvider;
                
                _AccessFormView.OnInplaceFormActivated += _AccessFormActivated;

                _AccessFormView.OnInplaceFormDeactivated += _AccessFormDeactivated;
            }
        }

        void _AccessFormDeactivated()
        {
            IAction action = _FindActionByName(ActionApplyRightsName);

            if (action != null)
                action.Visible = false;
        }

        void _AccessFormActivated()
        {
            _InstallCommand();
        }

        private void _InstallCommand()
        {
            // The action is made visible before the checks below, so it appears even for new
            // objects or a missing category; those cases skip only the button insertion.
            IAction action = _FindActionByName(ActionApplyRightsName);
            if (action != null)
                action.Visible = true;

            if (ObjectHolder == null || ObjectHolder.IsNew)
                return;

            // The category lookup acts as a gate: if the session has no EDMS library category, no
            // button is added.
            ICategoryDescriptionHolder[] categories = ObjectHolder.Session.CategoriesManager.
                FindCategories(new string[] { "JalmeZo.EDMS.EDMS library" });

            if (categories == null || categories.Length == 0 || categories[0] == null)
                return;

            if (action != null)
            {
                // If the strip already holds an item under this name, it is adopted instead of
                // added again, so repeated activation does not duplicate the button.
                if (_Provider.MainToolStrip.Items.ContainsKey(ActionApplyRightsName))
                {
                    _ActionApplyRightsButton = (ToolStripButton)_Provider.MainToolStrip.Items[ActionApplyRightsName];
                    return;
                }

                _ActionApplyRightsButton = action.CreateToolStripButton();
                _Provider.MainToolStrip.Items.Add(_ActionApplyRightsButton);
            }
        }

        private void _UnInstallCommand()
        {
            // Nothing to remove if activation never added or adopted a button.
            if (_ActionApplyRightsButton == null)
                return;

            _Provider.MainToolStrip.Items.Remove(_ActionApplyRightsButton);
            _ActionApplyRightsButton = null;
        }

        private void _ActionApplyRights_Perform()
        {
            // Session and FolderID are set in the initializer because ApplyRightsForm's OK handler
            // needs both before ShowDialog returns.
            using (ApplyRightsForm form = new ApplyRightsForm { Session = ObjectHolder.Session, FolderID = ObjectHolder.Id })
                form.ShowDialog();
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Removal runs before _Provider is cleared below, since it needs the provider's tool
            // strip.
            _UnInstallCommand();

            if (_AccessFormView != null)
            {
                _AccessFormView.OnInplaceFormActivated -= _AccessFormActivated;

                _AccessFormView.OnInplaceFormDeactivated -= _AccessFormDeactivated;

                _AccessFormView = null;
                _Provider = null;
            }
        }

        private IAction _FindActionByName(string name)
        {
            // With no action manager available, callers get null and skip showing or hiding the
            // action.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            // The base handles its own actions first; only the rights action is handled here, and
            // other names fall through.
            if (actionUniqueName == ActionApplyRightsName)
            {
                _ActionApplyRights_Perform();
                return;
            }
        }
        #endregion
    }
}
