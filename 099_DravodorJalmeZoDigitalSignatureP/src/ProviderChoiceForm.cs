/*
 * Lets the user pick the default provider of a providers dictionary object from a drop-down list.
 * The list is rebuilt on activation and on each drop-down from the Providers children of the
 * providers dictionary that belong to the provider category, with an Unspecified entry first at
 * index 0. Choosing an entry records a value change on the default provider property, and choosing
 * index 0 deletes that property. ProviderChoiceFormInfo registers the form as a normal-priority
 * inplace form for the providers dictionary category.
 */
using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class ProviderChoiceForm : BasePropertiesControl
    {
        public static readonly string UniqueName = typeof(ProviderChoiceForm).ToString();
        /// <summary>
        /// Attribute holding the list of candidate providers, property storing the chosen default,
        /// and category that every list entry must inherit from.
        /// </summary>
        private const string _HierarchyAttributeName = "Providers";
        private const string _DefaultProvidersName = "Default provider";
        private const string _CategoryName = "JalmeZo.System.Data.DigitalSignature.Digital signature provider";
        private OID _OldDefaultProvider = ApplicationServer.Converters.OID.Unspecified;

        public ProviderChoiceForm()
        {
            InitializeComponent();
            JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The list is filled before the text is set, so the current default provider's name
            // can match one of its items.
            FillProvidersComboBox();
            SetComboBoxText(_DefaultProvider_ComboBox, GetObjectName(this.ObjectHolder[_DefaultProvidersName]));                      
        }

        public override void Activate()
        {
            base.Activate();

            _HideButton();
        }

        /// <summary>
        /// Hides the personal design mode action in the container's toolbar; the explicit cast
        /// requires the container control to be an InplaceFormCollectionContainerControl, and a
        /// null control skips the step.
        /// </summary>
        private void _HideButton()
        {
            InplaceFormCollectionContainerControl con =  ((InplaceFormCollectionContainerControl)this.InplaceFormCollectionContainer.Control);
            if (con != null)
            {
                JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction item = con.ActionManager.FindAction(JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionPersonalDesignMode);
                if (item != null)
                {
                    item.Visible = false;
                }
            }
        }


        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// Rebuilds the items and then restores the text shown before the rebuild, so the displayed
        /// choice survives a refill.
        /// </summary>
        private void FillProvidersComboBox()
        {
            String oldValue = _DefaultProvider_ComboBox.Text;

            ClearComboBox(_DefaultProvider_ComboBox);

            System.Windows.Forms.ComboBox.ObjectCollection coll = _DefaultProvider_ComboBox.Items;
            // Index 0 is the Unspecified placeholder, which SelectedIndexChanged treats as
            // clearing the property.
            coll.Add(Resource.Unspecified);

            using (IObjectHolder oh = this.ObjectHolder.Session.OpenObject(Objects.ProvidersDictionary))
            {
                 IterateContainer(oh[_HierarchyAttributeName],
                        delegate(IObjectHolder objectHolder) 
                            {
                            // Holders of other categories, and the edited object itself, are
                            // disposed and skipped; accepted holders stay open because they become
                            // the combo box items.
                            if (!objectHolder.Category.IsOrInheritedFrom(_CategoryName) || ApplicationServer.Converters.OID.Equals(objectHolder.Id, this.ObjectHolder.Id))
                            {
                                objectHolder.Dispose();
                                return;
                            }                           
                            coll.Add(objectHolder);
                            }, new string[] { "Display name" } );
            }

            _DefaultProvider_ComboBox.Text = oldValue;
        }

        protected override void Clear()
        {
            ClearComboBox(_DefaultProvider_ComboBox);
        }

        private void _DefaultProvider_ComboBox_DropDown(object sender, EventArgs e)
        {
            if (this.ObjectHolder == null)
                return;

            // The list is refilled on each drop-down so that providers added since activation
            // appear; without an object there is nothing to read.
            FillProvidersComboBox();
        }

        private void _DefaultProvider_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1 occurs when the list is cleared or its text matches no item, and then
            // nothing is recorded.
            if (_DefaultProvider_ComboBox.SelectedIndex < 0) return;
            IObjectPropertyHolder props = this.ObjectHolder[_DefaultProvidersName];
            if (_DefaultProvider_ComboBox.SelectedIndex != 0)
            {
                // The old value is the current property's OID, or the unspecified object OID when
                // no value exists; the new value is the Id of the selected holder.
                ProcessValueChanged(_DefaultProvidersName, (props != null && props.Exists) ? props.OID : Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, ((IObjectHolder)_DefaultProvider_ComboBox.SelectedItem).Id);
            }
            else
            {
                // Picking Unspecified deletes the property instead of storing a placeholder value.
                ProcessValueDeleted(PropertyTags.DefaultProvider);
            }
        }
    }

    public class ProviderChoiceFormInfo : JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo,
                                          JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo,
                                          JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        public static readonly string UniqueName = typeof(ProviderChoiceForm).FullName;

        public JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get { return JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace; }
        }

        public JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }

        public JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        { return new ProviderChoiceForm(); }

        public JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        { return null; }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        string JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName { get { return UniqueName; } }
        string JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Name
        {
            get { return Resource.ProviderChoiceForm_Name; }
        }
        public string Description
        {
            get { return Resource.ProviderChoiceForm_Description; }
        }
        public string URL
        {
            get { return "00000004CE8C5767585B4055BAFC6DEE0C15BE60"; }
        }
        public string[] CategoryNames
        {
            get
            {
                return new string[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories.ProvidersDictionary.Name };
            }
        }
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            // Only the base properties-control actions are offered; this form adds no commands of
            // its own.
            get { return BasePropertiesControlActions.ActionInfos; }
        }
    }
}
