/*
 * Lists the object-container entries held under the numerator dictionary's Numerators attribute of
 * the current object. ContainerAttribute supplies that attribute to the base form, or null while
 * no object is held. Once the form is active, UpdateActionsButtons runs the base refresh, then
 * hides the preview-manage action and turns off forced form preview.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class NumeratorsInplaceForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Built from the full type name, so it differs from the other numerator forms.
        /// </summary>
        public static string UniqName = typeof(NumeratorsInplaceForm).FullName;
        public static string FormName = Properties.Resources.NumeratorsFormName;
        public static string Description = Properties.Resources.NumeratorsFormDescription;

        public NumeratorsInplaceForm()
        {
            InitializeComponent();
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                    return null;

                // Found by the NumeratorDictionary Numerators tag in the held object's category.
                return ObjectHolder.Category[NumeratorDictionary.Attributes.Numerators.Tag];
            }
        }

        protected override void UpdateActionsButtons()
        {
            // Before activation neither the base refresh nor the hiding below runs.
            if (!Activated)
                return;

            base.UpdateActionsButtons();

            // Done after the base call so the preview button stays hidden; null means no such
            // action exists and is ignored.
            Plugins.Commands.IAction action = _FindActionByName(ObjectContainer.InplaceForm.Actions.PreviewManageButton);
            if (action != null)
                action.Visible = false;

            ForceShowFormPreview = false;
        }
        private Plugins.Commands.IAction _FindActionByName(string name)
        {
            // Returns null when no action manager is set.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

    }
}
