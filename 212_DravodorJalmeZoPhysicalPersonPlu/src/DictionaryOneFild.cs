/*
 * Edits one dictionary record whose only editable value is its display name. When a record is
 * created or loaded, two system tab forms are disabled; loading also copies the stored display
 * name into the text box under a flag, so that assignment raises no dirty notification. Typing
 * raises DirtyChanged, and pressing Enter asks the site to save. Before saving, SaveAllowed counts
 * children of the parent that have the same name. SaveRoutine then writes the text to the
 * DisplayName property, and SaveCompleted makes the saved text the box's new initial value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using DS = Dravodor.JalmeZo.ApplicationServer.DataStructures;

using Dravodor.JalmeZo.PhysicalPerson.Plugin.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    public partial class DictionaryOneFild : BasePropertiesControl
    {
        /// <summary>
        /// Set only while _ReloadData assigns the initial value, so textBox1_TextChanged does not
        /// report that assignment as a user edit.
        /// </summary>
        private bool _fReloadData;

        public DictionaryOneFild()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get { return DictionaryOneFildFormInfo.UniqueName; }
        }

        public override Icon FormIcon
        {
            get
            {
                return Resources.note;
            }
            set
            {
                base.FormIcon = value;
            }
        }

        protected override string MessageBoxCaption
        {
            get
            {
                return Resources.RecordDictionary;
            }
        }

        public override bool Dirty
        {
            get 
            { 
                // An empty name makes the control report itself not dirty, whatever the base state
                // is, and shows the NeedFillValue error next to the box.
                if (textBox_DisplayName.Text == "")
                {
                    errorProvider1.SetIconPadding(textBox_DisplayName, -17);
                    errorProvider1.SetError(textBox_DisplayName, Resources.NeedFillValue);
                    return false;
                }
                else
                {
                    // Clear removes every error on the provider, including a duplicate-name error
                    // set by SaveAllowed, each time Dirty is read with a non-empty name.
                    errorProvider1.Clear();
                }

                return base.Dirty || textBox_DisplayName.Dirty; 
            }
        }

        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            // New and loaded records disable the same system forms.
            _HideSystemForms();
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
        }

        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            _HideSystemForms();
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);

            // Runs after base.LoadObject so that ObjectHolder already refers to the loaded object
            // when its display name is read.
            _ReloadData();
        }

        protected override bool SaveAllowed
        {
            get 
            {
                // While the control is not activated, a save is allowed without the duplicate
                // check.
                if (!this.Activated)
                {
                    return true;
                }

                // Refuses the save when any child of the parent already has exactly this display
                // name under the Documents property; a stored record keeping its own name is not checked.
                if ((IsNew || textBox_DisplayName.Text != base.ObjectHolder.DisplayName) && _FindInDictionaryValue(textBox_DisplayName.Text))
                {
                    errorProvider1.SetIconPadding(textBox_DisplayName, -17);
                    errorProvider1.SetError(textBox_DisplayName, Resources.DictionaryRecordIsExist);
                    return false;
                }                
                
                return true; 
            }
        }


        public override void SaveCompleted()
        {
            // Sets the saved text as the box's initial value, the same way _ReloadData does on
            // load.
            textBox_DisplayName.InitializeValue = textBox_DisplayName.Text;
            base.SaveCompleted();
        }

        protected override void SaveRoutine()
        {
            // The text is assigned to the DisplayName property before base.SaveRoutine runs.
            base.ObjectHolder[PropertyTags.DisplayName].StringValue = textBox_DisplayName.Text;
            base.SaveRoutine();
        }

        /// <summary>
        /// Prepairs the values of controls
        /// </summary>
        private void _ReloadData()
        {
            _fReloadData = true;
            this.textBox_DisplayName.InitializeValue = base.ObjectHolder.DisplayName;
            _fReloadData = false;
        }

        private void _HideSystemForms()
        {
            //Hide form with 'Object properties' tab
            IInplaceFormView formView = null;
            // Looked up by exact form name; if no form is found, nothing is disabled.
            formView = this.InplaceFormCollectionContainer.GetFormView("Object base properties form");
            if (formView != null)
            {
                formView.Enabled = false;
            }

            //Hide form with 'Attached files' tab
            IInplaceFormView[] foundForms = this.InplaceFormCollectionContainer.FindFormView("Attached files");
            // FindFormView may return null or an empty array, and only the first match is
            // disabled.
            if (foundForms == null || foundForms.Length == 0)
            {
                return;
            }
            formView = foundForms[0];
            if (formView != null)
            {
                formView.Enabled = false;
            }
        }

        /// <summary>
        /// Finds in container of dictionary this value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>True if value exist</returns>
        private bool _FindInDictionaryValue(string value)
        {
            DS.OID parentID;
            // A new object takes its parent from ObjectHolder.Parent, while a stored object asks
            // the AccessControlManager for the parent of its own id.
            if (IsNew)
            {
                parentID = base.ObjectHolder.Parent.Id;
            }
            else
            {
                parentID = base.ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParent(base.ObjectHolder.Id);
            }

            // Builds one exact-match condition on DisplayName and wraps it in an AND table
            // restriction with that single condition.
            DS.ObjectProperty objProp = ObjectPropertyBuilder.Create(value, PropertyTags.DisplayName);
            DS.ContentRestriction[] restrs = new DS.ContentRestriction[]
            {
                new DS.ContentRestriction(DS.ContentFlagMask.Exact, PropertyTags.DisplayName, objProp)
            };

            //Filter the collection of search choose
            DS.TableRestriction criteriaRestr = new DS.TableRestriction(DS.RelOp.And, restrs);

            IObjectDataManager objManager = base.ObjectHolder.Session.ObjectDataManager;

            // The first argument is an array of parent groups; the result holds one count per
            // group, and [0] reads the only group. For example, if two children of the parent
            // under Documents are named "A", typing "A" gives a count of 2, so the method returns
            // true.
            int count = objManager.GetChildrenCount(new DS.OID[][] { new DS.OID[] { parentID } }, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Documents }, criteriaRestr, true)[0];

            if (count > 0)
            {
                return true;
            }

            return false;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (!_fReloadData)
            {
                // Only user edits notify listeners; the assignment made by _ReloadData is skipped.
                RaiseDirtyChanged(EventArgs.Empty);
            }
        }

        private void textBox_DisplayName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter triggers a save through the object site and is marked handled, so the text box
            // does not process the key itself.
            if (e.KeyChar == '\r')
            {
                this.ObjectSite.SaveObject();
                e.Handled = true;
            }
        }
    }
}
