/*
 * Settings panel for the number of lines in a multiline field, edited with a spinner whose minimum
 * is 3. ActivateRoutine loads the stored attribute, keeps it in _InitializeValue as the baseline
 * and attaches the handler. Each spinner change reports the baseline and the new value to the host
 * form, and SaveCompleted moves the baseline to the current value.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
   internal partial class SettingViewCardControl : UserControl, IManagementSettingsControl
   {
      public IManagementHostForm HostForm { get; set; }

      public bool Dirty
      {
         get { return false; }
      }


      private int _InitializeValue = 3;

      public SettingViewCardControl()
      {
         InitializeComponent();
      }

      public void ActivateRoutine(IObjectHolder objectHolder)
      {
         // Reset to 3 first so a missing attribute starts from the spinner minimum.
         _NumberOfLines.Value = _InitializeValue = 3;
         var numberOfLines = objectHolder[ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.TheNumberOfLinesInMultilineField.Tag];
         if (numberOfLines != null && numberOfLines.Exists)
         {
            // A stored value below the spinner minimum of 3 or above its maximum is clamped to
            // the spinner range, since NumericUpDown rejects out-of-range values.
            _NumberOfLines.Value = _InitializeValue = (int)Math.Max(_NumberOfLines.Minimum, Math.Min(_NumberOfLines.Maximum, numberOfLines.IntValue));
         }

         // Attached after the value is set, so loading never reports a change; the clamped value
         // becomes the baseline, so clamping itself is not reported either.
         _NumberOfLines.ValueChanged += _NumberOfLines_ValueChanged;
      }

      private void _NumberOfLines_ValueChanged(object sender, EventArgs e)
      {
         HostForm.ProcessValueChanged(ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.TheNumberOfLinesInMultilineField.Tag, _InitializeValue, (int)_NumberOfLines.Value);
      }

      public void SaveCompleted()
      {
         _InitializeValue = (int)_NumberOfLines.Value;
      }

      public void SaveRoutine()
      {
      }
      
      public void Shutdown()
      {
         _NumberOfLines.ValueChanged -= _NumberOfLines_ValueChanged;
      }
   }
}
