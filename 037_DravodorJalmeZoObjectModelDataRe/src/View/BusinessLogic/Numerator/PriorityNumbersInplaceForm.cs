/*
 * Lists the object-container entries stored under a numerator's PriorityNumbers attribute, located
 * through the held object's category. ContainerAttribute returns that attribute for the base form,
 * or null with no object. After activation, UpdateActionsButtons performs the base refresh, then
 * hides the preview-manage action and sets ForceShowFormPreview to false.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class PriorityNumbersInplaceForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Uses the full type name, so it differs from the other numerator forms' keys.
        /// </summary>
        public static string UniqName = typeof(PriorityNumbersInplaceForm).FullName;
        public static string FormName = Properties.Resources.PriorityNumbersFormName;
        public static string Description = Properties.Resources.PriorityNumbersDescription;

        public PriorityNumbersInplaceForm()
        {
            InitializeComponent();
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                    return null;

                // The key is the PriorityNumbers tag of the Numerator schema type, looked up in
                // the held object's category.
                return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Attributes.PriorityNumbers.Tag];
            }
        }

        protected override void UpdateActionsButtons()
        {
            // An inactive form leaves its buttons untouched.
            if (!Activated)
                return;

            base.UpdateActionsButtons();

            // Hidden after the base refresh so it stays hidden; an action that cannot be found is
            // ignored.
            Plugins.Commands.IAction action = _FindActionByName(ObjectContainer.InplaceForm.Actions.PreviewManageButton);
            if (action != null)
                action.Visible = false;

            ForceShowFormPreview = false;
        }
        private Plugins.Commands.IAction _FindActionByName(string name)
        {
            // Without an action manager null is returned and no action is hidden.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

    }
}
