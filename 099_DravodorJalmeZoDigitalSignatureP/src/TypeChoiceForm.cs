/*
 * An in-place properties control that lets the user pick the default signature type stored on an
 * object. On activation it fills a drop-down list with an "unspecified" entry followed by the
 * DSType entries from the dictionary's DSTypes container. It then shows the name of the object
 * currently held in the default-type attribute. Picking an entry reports a change or a deletion of
 * that attribute to the base control. TypeChoiceFormInfo registers the control as an in-place form
 * for the DS types dictionary category and supplies its name, description and the base actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using A_TypeDigitalSignatureDefault = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.Dictionary.Attributes.TypeDigitalSignatureDefault;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class TypeChoiceForm : BasePropertiesControl
    {
        #region Constants

        /// <summary>
        /// For this non-generic type, Type.ToString gives the full type name, so this matches
        /// TypeChoiceFormInfo.UniqueName, which uses FullName.
        /// </summary>
        public static readonly string UniqueName = typeof(TypeChoiceForm).ToString();

        #endregion

        #region Constructors

        public TypeChoiceForm() 
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        #endregion

        #region Overriden methods

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // The list is filled first, and the text restored by the fill is then replaced with
            // the display name of the stored default type.
            _FillTypesComboBox();
            SetComboBoxText(_DefaultType_ComboBox, GetObjectName(ObjectHolder[A_TypeDigitalSignatureDefault.Tag]));
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        private void _FillTypesComboBox()
        {
            // The shown text is saved before the items are cleared and written back at the end, so
            // refreshing on each drop-down keeps the visible choice.
            string selectedText = _DefaultType_ComboBox.Text;

            ClearComboBox(_DefaultType_ComboBox);

            ComboBox.ObjectCollection items = _DefaultType_ComboBox.Items;
            // Index 0 is always this entry, and the selection handler treats index 0 as removing
            // the attribute.
            items.Add(Resource.Unspecified);

            // The dictionary object is opened through the edited object's session and disposed
            // when the using block ends.
            using (IObjectHolder dict = ((ISessionHolder)ObjectHolder).Session.OpenObject(Dictionary.OID))
            {
                IterateContainer(dict[Dictionary.Attributes.DSTypes.Name], delegate(IObjectHolder objectHolder)
                {
                    // Entries that are not DSType objects, or that are the object being edited,
                    // are disposed and skipped. The entries that are kept become list items and
                    // are not disposed here.
                    if (!objectHolder.Category.IsOrInheritedFrom("JalmeZo.Business logic.DigitalSignature.DSType") ||
                        ApplicationServer.Converters.OID.Equals(objectHolder.Id, ObjectHolder.Id))
                    {
                        objectHolder.Dispose();
                        return;
                    }

                    items.Add(objectHolder);
                }, new string[] { "Display name" });
            }

            // With a DropDownList, setting Text selects the item whose text matches the saved one,
            // if there is one.
            _DefaultType_ComboBox.Text = selectedText;
        }

        protected override void Clear()
        {
            ClearComboBox(_DefaultType_ComboBox);
        }

        #endregion

        #region Event handlers

        private void _DefaultType_ComboBox_DropDown(object sender, EventArgs e)
        {
            // ObjectHolder is null until an object is bound, and there is no session to read the
            // dictionary from without it.
            if (ObjectHolder == null)
            {
                return;
            }
            _FillTypesComboBox();
        }

        private void _DefaultType_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            IObjectPropertyHolder defaultTypePropertyHolder = ObjectHolder[A_TypeDigitalSignatureDefault.Tag];
            // Example: picking index 2 reports a change from the current OID to the second
            // DSType's Id. If the attribute is missing, UnspecifiedObjectOID is used as the old
            // value. Picking index 0 deletes the attribute instead.
            if (_DefaultType_ComboBox.SelectedIndex != 0)
            {
                // The cast holds because every item after index 0 was added as an IObjectHolder.
                ProcessValueChanged(A_TypeDigitalSignatureDefault.Tag, defaultTypePropertyHolder != null && defaultTypePropertyHolder.Exists ? defaultTypePropertyHolder.OID : Objects.UnspecifiedObjectOID, ((IObjectHolder)_DefaultType_ComboBox.SelectedItem).Id);
            }
            else
            {
                ProcessValueDeleted(A_TypeDigitalSignatureDefault.Tag);
            }
        }

        #endregion
    }

    public class TypeChoiceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region Constants

        /// <summary>
        /// This is the same string as TypeChoiceForm.UniqueName, which links this info class to the
        /// control it creates.
        /// </summary>
        public static readonly string UniqueName = typeof(TypeChoiceForm).FullName;

        #endregion

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new TypeChoiceForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region IExtensionContextInfo Members
        
        public Image Icon
        {
            get { return null; }
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.TypeChoiceForm_Name; }
        }

        public string Description
        {
            get { return Resource.TypeChoiceForm_Description; }
        }

        public string[] CategoryNames
        {
            // The control is offered only for objects of the DS types dictionary category.
            get { return new[] { "JalmeZo.Business logic.DigitalSignature.DS types dictionary" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            // The control reuses the standard actions of the base properties control.
            get { return BasePropertiesControlActions.ActionInfos; }
        }

        #endregion
    }
}
