/*
 * Edits which script a route point runs and shows whether it has run. ActivateRoutine binds the
 * reference editor to the point's script attribute, loads the current script or flags a missing
 * one, subscribes the change handler, locks the editor once the route has a start date, and then
 * fills the status label and text. CanSave refuses to save while no script is chosen. SaveRoutine
 * copies the chosen script's display name before the base save. Shutdown undoes ActivateRoutine
 * and must run before any later activation, because each activation subscribes the change handler
 * again.
 */
using System;
using System.Windows.Forms;
using DC = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using symbols = Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Scripts
{
    /// <summary>
    /// User control, that represents "Script" route point in inplace form (if route point is script)
    /// </summary>
    internal partial class ScriptRoutePointInplaceForm : RoutePointControl
    {
        internal static readonly string UniqName = typeof(ScriptRoutePointInplaceForm).FullName;

        #region constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public ScriptRoutePointInplaceForm()
        {
            InitializeComponent();
        }
        #endregion

        #region overrides

        /// <see cref="IModalApplicatorDataDrivenRoutine.FormUniqueName"/>
        protected override string FormUniqueName
        {
            get
            {
                return ScriptRoutePointInplaceForm.UniqName;
            }
        }

        /// <see cref="IModalApplicatorDataDrivenRoutine.FormText"/>
        protected override string FormText
        {
            get
            {
                return Resources.FormName;
            }
        }

        /// <see cref="BaseInplaceRouteControl.ActivateRoutine"/>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Binds the editor to the script attribute's definition from the object's category.
            // The next lines limit choices to the scripts dictionary in a drop-down list.
            _ScriptReferenceValueEditorControl.Attribute = ObjectHolder.Category[RoutePoint.Attributes.Script.Tag];
            _ScriptReferenceValueEditorControl.FormManager = FormManager;
            _ScriptReferenceValueEditorControl.DictionaryContainerContents = symbols.Dictionary.Attributes.Scripts.Tag;
            _ScriptReferenceValueEditorControl.ReadOnly = false;
            _ScriptReferenceValueEditorControl.DropDownStyle = ComboBoxStyle.DropDownList;
            // Cleared first so that a value from an earlier activation does not stay when this
            // point has no script.
            _ScriptReferenceValueEditorControl.Value = null;

            var scriptOID = ScriptOID;
            // ScriptOID returns Unspecified when the attribute is absent, so this test covers both
            // a missing reference and an empty one.
            if (!scriptOID.IsEmptyOrUnspecified())
            {
                _ScriptReferenceValueEditorControl.Value = scriptOID;
            }
            else
            {
                _ErrorProvider.SetError(_ScriptReferenceValueEditorControl, Resources.ChooseScript);
                // A padding of -55 moves the error icon 55 pixels inward from the editor's right
                // edge, so it sits over the control rather than beside it.
                _ErrorProvider.SetIconPadding(_ScriptReferenceValueEditorControl, -55);
            }

            // Subscribed only after the initial Value is set, so loading the stored script does
            // not reach the handler.
            _ScriptReferenceValueEditorControl.OnValueChanged += _ScriptReferenceValueEditorControl_OnValueChanged;

            var route = RouteObject;
            if (route != null)
            {
                // A route that has a StartDate counts as started. This overrides the ReadOnly =
                // false set above, locking the editor and disabling its select button.
                bool routeStarted = route[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.StartDate.Tag].Exists;
                _ScriptReferenceValueEditorControl.ReadOnly = routeStarted;
                _ScriptReferenceValueEditorControl.EnableSelectButton = !routeStarted;
            }

            _LoadStatusLabel();
            _LoadStatusText();
        }

        /// <summary>
        /// Gets script object identifier
        /// </summary>
        protected DS.OID ScriptOID
        {
            get
            {
                var script = ObjectHolder[RoutePoint.Attributes.Script.Tag];
                // Returns Unspecified rather than null, so callers can test the result with
                // IsEmptyOrUnspecified.
                return script.Exists ? script.OID : DC.OID.Unspecified;
            }
        }

        /// <summary>
        /// _ScriptReferenceValueEditorControl.OnValueChanged event handler
        /// </summary>
        private void _ScriptReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e)
        {
            // Passes the stored OID and the editor to the base handler. The error is cleared only
            // when a script is selected. A null value leaves any existing error, and CanSave sets
            // it again.
            ProcessObjectReferenceValueChanged(ScriptOID, _ScriptReferenceValueEditorControl);
            if (_ScriptReferenceValueEditorControl.Value != null)
            {
                _ErrorProvider.SetError(_ScriptReferenceValueEditorControl, string.Empty);
            }
        }

        /// <see cref="IModalApplicatorDataDrivenRoutine.SaveRoutine"/>
        protected override void SaveRoutine()
        {
            if (_ScriptReferenceValueEditorControl.Value != null)
            {
                var scriptOID = (DS.OID)_ScriptReferenceValueEditorControl.Value;
                // Empty or unspecified OIDs are skipped, so the display name is only taken from a
                // real script object.
                if (!scriptOID.IsEmptyOrUnspecified())
                {
                    using (var script = ObjectHolder.Session.OpenObject(scriptOID))
                    {
                        // Asks the opened script to fetch DisplayName so the next line can read
                        // it. The using block disposes the script after the name is copied.
                        script.ReSetFetchedAttributes(new DS.TPropertyTag[] { PropertyTags.DisplayName });
                        ProcessStringValueChanged(script.DisplayName, PropertyTags.DisplayName);
                    }
                }
            }
            // The display name change is made before the base save runs.
            base.SaveRoutine();
        }

        /// <see cref="IModalApplicatorDataDrivenRoutine.CanSave"/>
        public override bool CanSave
        {
            get
            {
                // Before activation, the editor is not bound to the point, so validation is
                // skipped and saving is allowed.
                if (!Activated)
                {
                    return true;
                }
                // With no script chosen, the error is shown again and saving is blocked.
                if (_ScriptReferenceValueEditorControl != null && _ScriptReferenceValueEditorControl.Value == null)
                {
                    _ErrorProvider.SetError(_ScriptReferenceValueEditorControl, Resources.ChooseScript);
                    _ErrorProvider.SetIconPadding(_ScriptReferenceValueEditorControl, -55);
                    return false;
                }
                // Clears an error left by an earlier failed check, then applies the base class
                // rules.
                _ErrorProvider.SetError(_ScriptReferenceValueEditorControl, string.Empty);
                return base.CanSave;
            }
        }

        /// <see cref="IModalApplicatorDataDrivenRoutine.Shutdown"/>
        public override void Shutdown()
        {
            // Mirrors ActivateRoutine by detaching the attribute and handler and clearing the
            // shown values, so a later activation starts empty.
            _ScriptReferenceValueEditorControl.Attribute = null;
            _ScriptReferenceValueEditorControl.OnValueChanged -= _ScriptReferenceValueEditorControl_OnValueChanged;
            _ScriptReferenceValueEditorControl.Value = null;
            _StatusTextBox.Text = string.Empty;
            _StatusLabel.Text = string.Empty;
            base.Shutdown();
        }

        /// <see cref="RoutePointControl.UpdateActionsButtons"/>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            // Runs after the base call, so the close action is hidden for script points even if
            // the base update made it visible.
            var action = _FindActionByName(ActionNames.ActionRoutePointClose);
            if (action != null)
            {
                action.Visible = false;
            }
        }

        /// <summary>
        /// searches for action by action name
        /// </summary>
        /// <param name="name">action name</param>
        /// <returns>action or null in case of failed search</returns>
        private IAction _FindActionByName(string name)
        {
            // Without an action manager there is nothing to find, and UpdateActionsButtons then
            // skips hiding the close action.
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Update status text box
        /// </summary>
        private void _LoadStatusText()
        {
            // Shows the point's Content attribute as the status text, normalized to a string by
            // the shared helper.
            _StatusTextBox.Text = BasePropertiesControl.GetNormalizedStringValue(ObjectHolder[RoutePoint.Attributes.Content.Tag]);
        }


        /// <summary>
        /// loads and show result execution as a status label
        /// </summary>
        private void _LoadStatusLabel()
        {
            var finishDate = DateFinish;
            // With no finish date the point counts as not executed, so the label turns red and the
            // coordination result is not read.
            if (!finishDate.HasValue)
            {
                _StatusLabel.ForeColor = System.Drawing.Color.Red;
                _StatusLabel.Text = Resources.StatusNotExecuted;
                return;
            }
            _StatusLabel.ForeColor = System.Drawing.Color.Green;
            _StatusLabel.Text = Resources.StatusExecuted;

            // A coordination result refines the executed status. NotAgree shows an error in red,
            // and TakenOffFromConcordance shows skipped in the default text color. Any other
            // result, or none, keeps the green executed text.
            var status = ObjectHolder[CoordinatePoint.Attributes.CoordinationResult.Tag];
            if(status.Exists)
            {
                var result = status.OID;
                if (result.IsEquals(Result.NotAgreeOID))
                {
                    _StatusLabel.ForeColor = System.Drawing.Color.Red;
                    _StatusLabel.Text = Resources.StatusExecutedWithError;
                }
                if (result.IsEquals(Result.TakenOffFromConcordanceOID))
                {
                    _StatusLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                    _StatusLabel.Text = Resources.StatusExecutionSkipped;
                }
            }            
        }
        #endregion
    }
}
