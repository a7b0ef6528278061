/*
 * An in-place container form, kept out of the designer's property browser and toolbox, that shows
 * the numerators-for-automatic-registration attribute of the current object's category. It
 * identifies itself by the name published in its info class and hides the append-reference action.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Department
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class NumeratorForAutomaticRegistartionControl : ObjectContainerInplaceForm
    {
        protected override string FormUniqueName
        {
            get { return NumeratorForAutomaticRegistartionControlInfo.UniqueName; }
        }

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            // Set after the base call so that whatever visibility the base update gives this
            // button is overridden.
            _ActionAppendReference.Visible = false;
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // Null when no object is bound, so the category lookup is never made on a missing
                // holder.
                return ObjectHolder == null ? null : ObjectHolder.Category[PropertyTags.Department_EDMS_Autoregistration.NumeratorsForAutomaticRegistration.Tag];
            }
        }
    }
}
