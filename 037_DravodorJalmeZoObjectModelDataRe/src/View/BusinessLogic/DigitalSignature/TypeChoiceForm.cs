/*
 * Lets the user pick the dictionary's default digital-signature type from a drop-down list and
 * reports each choice back as a property change. On activation, and again each time the list drops
 * down, the items are rebuilt: an Unspecified entry at index 0, then each DS type held in the
 * dictionary's DS types container, excluding the object being edited. The current text is kept
 * across each rebuild. Choosing a type records its Id as the new default, while choosing
 * Unspecified deletes the default property.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
    public partial class TypeChoiceForm : BasePropertiesControl
    {
        /// <summary>
        /// The control UniqueName for component factories
        /// </summary>
        public static readonly string UniqueName = typeof(TypeChoiceForm).ToString();

        public TypeChoiceForm()
        {
            this.InitializeComponent();
        }

        #region overrides
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The list is filled first so that the text set next can match one of its items.
            FillTypesComboBox();
            // select the values without propagating them
            SetComboBoxText(_DefaultType_ComboBox, GetObjectName(this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag]));
        }

        #region tabs

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Fills the combo box content with the possible values
        /// </summary>
        private void FillTypesComboBox()
        {
            // remember existing selection, if any
            string selectedType = _DefaultType_ComboBox.Text;
            ClearComboBox(_DefaultType_ComboBox);

            //insert the basic values
            System.Windows.Forms.ComboBox.ObjectCollection items = _DefaultType_ComboBox.Items;

            // Index 0 stays reserved for this entry, and the selection handler treats index 0 as
            // removing the default.
            items.Add(Resource.Unspecified);

            //and fill the combo with special preferred types
            using (IObjectHolder dictionary = ((ISessionHolder)this.ObjectHolder).Session.OpenObject(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.OID))
            {
				IObjectPropertyHolder containerList = dictionary[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.DSTypes.Name];
				IterateContainerAction iterationFunction =
					delegate(IObjectHolder objectHolder)
					{
						// Only objects whose category is or inherits from DSType are kept, and the
						// object being edited is left out. Each skipped holder is disposed here
						// because it is never stored in the list.
						if (!objectHolder.Category.IsOrInheritedFrom("JalmeZo.Business logic.DigitalSignature.DSType")
							|| OID.Equals(objectHolder.Id, ObjectHolder.Id))
						{
							objectHolder.Dispose();
							return; //skip itself
						}
						// Every item after index 0 is an IObjectHolder, which the selection
						// handler depends on when it casts SelectedItem.
						items.Add(objectHolder);
					};

				IterateContainer(containerList, iterationFunction, new string[] { "Display name" });
            }
            // select the default value
            _DefaultType_ComboBox.Text = selectedType;
            
        }

        protected override void Clear()
        {
            ClearComboBox(_DefaultType_ComboBox);
        }

        private void _DefaultType_ComboBox_DropDown(object sender, EventArgs e)
        {
            //do not precede in unactivated states
            if (ObjectHolder == null)
                return;
            // The list is queried again on every drop-down, so DS types added since activation
            // appear.
            FillTypesComboBox();
       }

        private void _DefaultType_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IObjectPropertyHolder defaultDsType = ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag];

            //the default DS type has been changed
            if (_DefaultType_ComboBox.SelectedIndex != 0)
            {
                // The old value falls back to the unspecified object OID when no default exists
                // yet. The new value is the chosen holder's Id.
                ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag,
                (defaultDsType != null && defaultDsType.Exists) ? defaultDsType.OID : Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID,
                ((IObjectHolder)_DefaultType_ComboBox.SelectedItem).Id);
            }
            // remove the default 
            else
            {
                // Choosing Unspecified deletes the property instead of storing an unspecified OID
                // in it.
                ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault.Tag);
            }
        }
    }
}
