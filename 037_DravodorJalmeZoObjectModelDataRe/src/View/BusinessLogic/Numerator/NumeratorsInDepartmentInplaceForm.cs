/*
 * Lists the object-container entries stored under the department's UsedNumerators attribute, using
 * the held object's category to find that attribute. ContainerAttribute hands the base form that
 * attribute, or null while no object is held. UpdateActionsButtons does nothing before activation;
 * once the form is active it runs the base refresh, then hides the preview-manage action and
 * clears ForceShowFormPreview.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class NumeratorsInDepartmentInplaceForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// The full type name, so two form types never share this key.
        /// </summary>
        public static string UniqName = typeof(NumeratorsInDepartmentInplaceForm).FullName;
        public static string FormName = Properties.Resources.NumeratorsFormName;
        public static string Description = Properties.Resources.NumeratorsFormDescription;

        public NumeratorsInDepartmentInplaceForm()
        {
            InitializeComponent();
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                    return null;

                // The key is the department schema's UsedNumerators tag, looked up in the category
                // of the held object.
                return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Department.Attributes.UsedNumerators.Tag];
            }
        }
        protected override void UpdateActionsButtons()
        {
            if (!Activated)
                return;

            base.UpdateActionsButtons();

            // This runs after the base refresh, so the base cannot make the preview button visible
            // again; a missing action is simply skipped.
            Plugins.Commands.IAction action = _FindActionByName(ObjectContainer.InplaceForm.Actions.PreviewManageButton);
            if (action != null)
                action.Visible = false;

            ForceShowFormPreview = false;
        }
        private Plugins.Commands.IAction _FindActionByName(string name)
        {
            // With no action manager there is nothing to search, so null is returned and the
            // caller skips hiding.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

    }
}
