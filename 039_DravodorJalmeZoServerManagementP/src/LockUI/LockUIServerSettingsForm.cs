/*
 * Property page for the lock UI policy, with a check box that enables it and a timeout in minutes.
 * ActivateRoutine loads both attributes from the object holder into the controls and into the
 * _Enabled/_Minutes baselines, then attaches the change handlers. Each edit reports the baseline
 * and the new value to ProcessValueChanged, and SaveCompleted moves the baselines to the current
 * values. _UpdateState keeps the spinner enabled only while the box is checked and flags an
 * invalid timeout, which also makes CanSave false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using static Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema.Policy;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.LockUI
{
   [Browsable(false)]
   [ToolboxItem(false)]
   public partial class LockUIServerSettingsForm : BasePropertiesControl
   {
      #region Init und Settings
      /// <summary>
      /// The info class returns this type's full name as the form's unique name.
      /// </summary>
      public static readonly string UniqueName = typeof(LockUIServerSettingsForm).FullName;

      private bool _Enabled;
      private int _Minutes;

      public LockUIServerSettingsForm()
      {
         InitializeComponent();

         FontApplier.ApplyFont(this);
      }

      protected override void ActivateRoutine()
      {
         base.ActivateRoutine();

         bool enabled = false;

         var propEnabled = ObjectHolder[Attributes.Enabled.Tag];
         if (propEnabled != null && propEnabled.Exists)
         {
            enabled = propEnabled.BoolValue;
         }
         _Enabled = _CheckBox_Enabled.Checked = enabled;

         int minutes = 0;

         var propMinutes = ObjectHolder[Attributes.TimeoutInMinutes.Tag];
         if (propMinutes != null && propMinutes.Exists)
         {
            minutes = propMinutes.IntValue;
         }
         // Stored values outside 0 to the spinner maximum (1440 in the designer) are reset to 0
         // instead of clamped, since assigning them to Value would throw.
         if (minutes > _NumericUpDownMinutes.Maximum || minutes < 0)
         {
            minutes = 0;
         }
         _Minutes = minutes;
         _NumericUpDownMinutes.Value = minutes;

         // Handlers are attached after the controls are filled, so loading does not report
         // changes.
         _Subscribe();
         _UpdateState();
      }

      private void _Subscribe()
      {
         _CheckBox_Enabled.CheckedChanged += _CheckBox_Enabled_CheckedChanged;
         _NumericUpDownMinutes.ValueChanged += _NumericUpDownMinutes_ValueChanged;
      }

      private void _Unsubscribe()
      {
         _CheckBox_Enabled.CheckedChanged -= _CheckBox_Enabled_CheckedChanged;
         _NumericUpDownMinutes.ValueChanged -= _NumericUpDownMinutes_ValueChanged;
      }

      private void _CheckBox_Enabled_CheckedChanged(object sender, EventArgs e)
      {
         ProcessValueChanged(Attributes.Enabled.Tag, _Enabled, _CheckBox_Enabled.Checked);
         _UpdateState();
      }

      private void _NumericUpDownMinutes_ValueChanged(object sender, EventArgs e)
      {
         ProcessValueChanged(Attributes.TimeoutInMinutes.Tag, _Minutes, (int)_NumericUpDownMinutes.Value);
         _UpdateState();
      }

      #endregion Init und Settings

      #region Logic

      public override bool CanSave
      {
         get
         {
            if (!_ValidMinutes())
            {
               return false;
            }

            return base.CanSave;
         }
      }

      public override void SaveCompleted()
      {
         base.SaveCompleted();

         _Enabled = _CheckBox_Enabled.Checked;
         _Minutes = (int)_NumericUpDownMinutes.Value;
      }

      private bool _ValidMinutes()
      {
         if (!Activated)
         {
            return true;
         }

         // Example: with the box checked, 0 minutes is invalid; unchecking disables the spinner
         // and makes 0 valid.
         if ((int)_NumericUpDownMinutes.Value <= 0 && _NumericUpDownMinutes.Enabled)
         {
            return false;
         }

         return true;
      }

      private void _UpdateState()
      {
         _NumericUpDownMinutes.Enabled = _CheckBox_Enabled.Checked;

         // Cleared first so a corrected value loses its error mark.
         _ErrorProvider.SetError(_NumericUpDownMinutes, null);
         if (!_ValidMinutes())
         {
            _ErrorProvider.SetError(_NumericUpDownMinutes, Resources.LockUITimeoutInvalid);
         }
      }

      public override void Shutdown()
      {
         // Detached before the base shutdown, so later control changes no longer reach
         // ProcessValueChanged.
         _Unsubscribe();
         base.Shutdown();
      }

      #endregion Logic
   }
}
