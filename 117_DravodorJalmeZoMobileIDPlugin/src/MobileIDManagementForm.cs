/*
 * Edits three MobileID settings stored on the current object in an in-place properties panel: an
 * authorization server URL, a signing server URL and a polling call count. ActivateRoutine copies
 * each existing attribute into its control and into a matching baseline field, then attaches
 * change handlers. Each handler reports to the base control either a deletion or a change from the
 * baseline to the new value. SaveCompleted makes the current control values the new baselines, and
 * Shutdown detaches the handlers.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.MobileID.Plugin
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class MobileIDManagementForm : BasePropertiesControl
    {
        /// <summary>
        /// These baselines hold the values last loaded or saved. The handlers pass them as the old
        /// value to ProcessValueChanged, so each reported change is measured against stored data
        /// rather than the previous keystroke.
        /// </summary>
        private int _NumberServerPollingCalls;
        private ErrorProvider _ErrorProvider = new ErrorProvider();
        private string _AuthorizationServerUrl = string.Empty;
        private string _SigningServerUrl = string.Empty;
        //---------------------------------------------------------------
        public MobileIDManagementForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
        }
        //---------------------------------------------------------------
        protected override string FormUniqueName
        {
            // Returns the same name that MobileIDManagementFormFormInfo reports as its unique
            // name, so the form and its descriptor share one identifier.
            get { return MobileIDManagementFormFormInfo.UniqueName; }
        }
        //---------------------------------------------------------------
        public override void Activate()
        {
            base.Activate();

            // Runs after the base activation on every activation and hides the personal design
            // mode action for this form.
            _HideButton();
        }
        //---------------------------------------------------------------
        private void _HideButton()
        {
            // Casting a null control gives null, and the check below then skips hiding. An action
            // the manager cannot find is also left alone.
            InplaceFormCollectionContainerControl form = (InplaceFormCollectionContainerControl)((IInplaceForm)InplaceFormCollectionContainer).Control;
            if (form != null)
            {
                IAction action = form.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);
                if (action != null)
                {
                    action.Visible = false;
                }
            }
        }
        //------------------------------------------------------
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Each attribute is copied only when it exists. A missing one leaves its control at
            // the designer default and its baseline at the field initializer (an empty string or
            // zero).
            if (ObjectHolder[ExternalModules.MobileID.Schema.Library.Attributes.AuthorizationServerUrl.Tag].Exists)
            {
                _AuthorizationServerUrlTextBox.Text = _AuthorizationServerUrl = ObjectHolder[ExternalModules.MobileID.Schema.Library.Attributes.AuthorizationServerUrl.Tag].StringValue;
            }

            if (ObjectHolder[ExternalModules.MobileID.Schema.Library.Attributes.SigningServerUrl.Tag].Exists)
            {
                _SigningServerUrlTextBox.Text = _SigningServerUrl = ObjectHolder[ExternalModules.MobileID.Schema.Library.Attributes.SigningServerUrl.Tag].StringValue;
            }

            if (ObjectHolder[ExternalModules.MobileID.Schema.Library.Attributes.NumberServerPollingCalls.Tag].Exists)
            {
                // IntValue is converted implicitly to decimal. It must lie within the up-down's
                // Minimum and Maximum, which come from resources, or the Value setter throws
                // ArgumentOutOfRangeException.
                _NumberServerPollingCallsNumericUpDown.Value = _NumberServerPollingCalls = ObjectHolder[ExternalModules.MobileID.Schema.Library.Attributes.NumberServerPollingCalls.Tag].IntValue;
            }

            // Handlers are attached only after the controls are filled, so loading the stored
            // values is not reported back as user edits.
            _AdviceEvents();
        }
        //------------------------------------------------------
        private void _AdviceEvents()
        {
            _AuthorizationServerUrlTextBox.TextChanged += new EventHandler(_AuthorizationServerUrlTextBox_TextChanged);
            _SigningServerUrlTextBox.TextChanged += new EventHandler(_SigningServerUrlTextBox_TextChanged);
            _NumberServerPollingCallsNumericUpDown.ValueChanged += new EventHandler(_NumberServerPollingCallsNumericUpDown_ValueChanged);

        }
        //------------------------------------------------------
        private void _NumberServerPollingCallsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Zero stands for no value. For example, lowering the count to 0 deletes the
            // attribute, while changing a stored 3 to 5 calls ProcessValueChanged(tag, 3, 5).
            if (_NumberServerPollingCallsNumericUpDown.Value == 0)
            {
                ProcessValueDeleted(ExternalModules.MobileID.Schema.Library.Attributes.NumberServerPollingCalls.Tag);
            }
            else
            {
                // The decimal is cast to int, which drops any fractional part.
                int numberServerPollingCalls = (int)_NumberServerPollingCallsNumericUpDown.Value;
                ProcessValueChanged(ExternalModules.MobileID.Schema.Library.Attributes.NumberServerPollingCalls.Tag, _NumberServerPollingCalls, numberServerPollingCalls );
            }
        }
        //------------------------------------------------------
        private void _UnadviceEvents()
        {
            // Removing a newly created delegate still detaches the handler, because delegates
            // compare equal by target and method.
            _AuthorizationServerUrlTextBox.TextChanged -= new EventHandler(_AuthorizationServerUrlTextBox_TextChanged);
            _SigningServerUrlTextBox.TextChanged -= new EventHandler(_SigningServerUrlTextBox_TextChanged);
            _NumberServerPollingCallsNumericUpDown.ValueChanged -= new EventHandler(_NumberServerPollingCallsNumericUpDown_ValueChanged);
        }
        //------------------------------------------------------
        private void _SigningServerUrlTextBox_TextChanged(object sender, EventArgs e)
        {
            // A null or empty text deletes the attribute rather than storing an empty string; the
            // URL handler below follows the same rule.
            if (String.IsNullOrEmpty(_SigningServerUrlTextBox.Text))
            {
                ProcessValueDeleted(ExternalModules.MobileID.Schema.Library.Attributes.SigningServerUrl.Tag);
            }
            else
            {
                ProcessValueChanged(ExternalModules.MobileID.Schema.Library.Attributes.SigningServerUrl.Tag, _SigningServerUrl, _SigningServerUrlTextBox.Text);
            }
        }
        //------------------------------------------------------
        private void _AuthorizationServerUrlTextBox_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(_AuthorizationServerUrlTextBox.Text))
            {
                ProcessValueDeleted(ExternalModules.MobileID.Schema.Library.Attributes.AuthorizationServerUrl.Tag);
            }
            else
            {
                ProcessValueChanged(ExternalModules.MobileID.Schema.Library.Attributes.AuthorizationServerUrl.Tag, _AuthorizationServerUrl, _AuthorizationServerUrlTextBox.Text);
            }
        }
        //---------------------------------------------------------------
        public override void SaveCompleted()
        {
            // After a save, the current control values become the baselines for later change
            // reports. An empty text box leaves an empty string here.
            _AuthorizationServerUrl = _AuthorizationServerUrlTextBox.Text;
            _SigningServerUrl = _SigningServerUrlTextBox.Text;
            _NumberServerPollingCalls = (int)_NumberServerPollingCallsNumericUpDown.Value;
            base.SaveCompleted();
        }
        //---------------------------------------------------------------
        public override void Shutdown()
        {
            base.Shutdown();

            // Detaching the handlers stops any later control changes from being reported.
            _UnadviceEvents();
        }
        //---------------------------------------------------------------
        public override void ActionPerform(string actionUniqueName)
        {
            // Adds no behavior of its own; every action is passed to the base control.
            base.ActionPerform(actionUniqueName);
        }
        //---------------------------------------------------------------
    }
}
