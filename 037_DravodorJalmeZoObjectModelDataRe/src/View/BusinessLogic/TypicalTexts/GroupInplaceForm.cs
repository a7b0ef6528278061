/*
 * Edits the display name of a group object in place and decides whether it may be saved. The
 * constructor builds the controls and sends every text change through ProcessStringValueChanged
 * under the DisplayName tag. ActivateRoutine loads the stored name only for objects that already
 * exist. CanSave rejects a blank name, or one already used by another child of the same parent,
 * and shows the reason with an error icon next to the text box. If both checks pass, the base
 * class decides.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using FODL = Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts
{
    [Browsable(false), ToolboxItem(false)]
    public class GroupInplaceForm : BasePropertiesControl
    {
        public GroupInplaceForm() : base()
        {
            this.InitializeComponent();

            FontApplier.ApplyFont(this);

            _NameTextBox.TextChanged += new EventHandler(_NameTextBox_TextChanged);
        }
       
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // A new object has no stored name, so the text box keeps whatever the designer
            // resources put in it.
            if (this.ObjectHolder.IsNew == true)
                return;
            
            _NameTextBox.Text = this.ObjectHolder.DisplayName;
        }

        void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke passes the untrimmed text on, and any error icon is cleared so the
            // next CanSave call shows a fresh result.
            this.ProcessStringValueChanged(_NameTextBox.Text, PropertyTags.DisplayName);

            if (_ErrorProvider != null)
                _ErrorProvider.Clear();
        }

        public override bool CanSave
        {
            get
            {
                // Whitespace-only input counts as empty, for example "   " trims to "".
                if (string.IsNullOrEmpty(_NameTextBox.Text.Trim()) == true)
                {
                    if (_ErrorProvider == null)
                        _ErrorProvider = new ErrorProvider();
                    // A padding of -20 pulls the icon 20 pixels back over the right end of the
                    // text box instead of placing it beside the box.
                    _ErrorProvider.SetIconAlignment(_NameTextBox,
                                                     ErrorIconAlignment.MiddleRight);
                    _ErrorProvider.SetIconPadding(_NameTextBox,
                                                   -20);
                    _ErrorProvider.SetError(_NameTextBox,
                      Resource.NameIsEmptyText);
                    return false;
                }
                // The duplicate lookup queries the server, so it runs only once the name is known
                // to be non-blank.
                if (_WhereThereSuchName() == true)
                {
                    if (_ErrorProvider == null)
                        _ErrorProvider = new ErrorProvider();
                    _ErrorProvider.SetIconAlignment(_NameTextBox,
                                                     ErrorIconAlignment.MiddleRight);
                    _ErrorProvider.SetIconPadding(_NameTextBox,
                                                   -20);
                    _ErrorProvider.SetError(_NameTextBox,
                      string.Format(Resource.ViewAlreadyExist, _NameTextBox.Text.Trim()));
                    return false;
                }
                if (_ErrorProvider != null)
                    _ErrorProvider.Clear();

                return base.CanSave;
            }
        }
        /// <summary>
        /// Returns true when some other child of the same parent, under the same container
        /// attribute, already has this trimmed name.
        /// </summary>
        private bool _WhereThereSuchName()
        {

            string name = _NameTextBox.Text.Trim();
            // If the trimmed name equals the holder's current DisplayName, the lookup is skipped
            // and the result is false.
            if( name != this.ObjectHolder.DisplayName)
            {
                FODL.IObjectHolder parent = this.ObjectHolder.Parent;
                // Asks the session's data manager for the parent's children under this object's
                // container attribute, filtered to those whose DisplayName equals the name.
                DS.OID[] existOids = this.ObjectHolder.Session.ObjectDataManager.GetChildren
                          (new DS.OID[] {parent.Id}, new DS.TPropertyTag[] { this.ObjectHolder.ParentContainerAttribute.Tag },
                          new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] 
                                       {
                                           new PropertyRestrictionHelper(PropertyTags.DisplayName, name,DS.relopEQ.ConstVal)
                                       }).GetTableRestriction(), true, true);
              if(existOids != null && existOids.Length > 0)
              {
                // A single match that is this object itself is not a conflict; two or more matches
                // always count as a duplicate.
                if(existOids.Length == 1)
                {
                    if(existOids[0].IsEquals(this.ObjectHolder.Id) == false)
                        return true;
                }
                else
                    return true;
              }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the handler before the text box is disposed, so later text changes no
                // longer reach ProcessStringValueChanged.
                _NameTextBox.TextChanged -= new System.EventHandler(this._NameTextBox_TextChanged);
                if (_ErrorProvider != null)
                {
                    _ErrorProvider.Dispose();
                    _ErrorProvider = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupInplaceForm));
            this._NameLabel = new System.Windows.Forms.Label();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _NameLabel
            // 
            resources.ApplyResources(this._NameLabel, "_NameLabel");
            this._NameLabel.Name = "_NameLabel";
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            // 
            // GroupInplaceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NameTextBox);
            this.Controls.Add(this._NameLabel);
            this.Name = "GroupInplaceForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private ErrorProvider _ErrorProvider;
        private IContainer components;
        private Label _NameLabel;
        private TextBox _NameTextBox;       
        /// <summary>
        /// Holds the full type name, for example for looking up or registering this control by
        /// name.
        /// </summary>
        public static string UniqueName = typeof(GroupInplaceForm).FullName;

    }
}
