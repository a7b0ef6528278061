/*
 * Settings panel for an executable path stored in the LibreOfficeProgrammPath attribute, typed
 * into a text box or picked with a file dialog. ActivateRoutine loads the stored path as the
 * _InitialPath baseline and attaches the handlers. Every text change is reported to the host form,
 * and SaveCompleted moves the baseline to the current text.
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
   public partial class SettingsForConvertingToPdfInWebClient : UserControl, IManagementSettingsControl
   {
      public IManagementHostForm HostForm { get; set; }

      public bool Dirty
      {
         get { return false; }
      }

      private IObjectHolder _ObjectHolder;

      /// <summary>
      /// Stays empty when no path is stored; this baseline is passed as the old value until
      /// SaveCompleted updates it.
      /// </summary>
      private string _InitialPath = string.Empty;

      public SettingsForConvertingToPdfInWebClient()
      {
         InitializeComponent();
      }

      public void ActivateRoutine(IObjectHolder objectHolder)
      {
         _ObjectHolder = objectHolder;
         var path = objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.LibreOfficeProgrammPath.Tag];
         if (path != null && path.Exists)
         {
            _PathTextBox.Text = _InitialPath = path.StringValue;
         }
         // Handlers are attached after the text is filled, so loading does not report a change.
         _PathTextBox.TextChanged += _PathTextBox_TextChanged;
         _OpenButton.Click += _OpenButton_Click;
      }

      private void _OpenButton_Click(object sender, EventArgs e)
      {
         using (OpenFileDialog dlg = new OpenFileDialog())
         {
            dlg.Multiselect = false;
            dlg.Filter = "Exe files|*.exe";
            if (dlg.ShowDialog(this) == DialogResult.Cancel)
            {
               return;
            }
            string path = dlg.FileName;
            // Setting Text raises TextChanged, which reports the picked path to the host.
            _PathTextBox.Text = path;
         }
      }

      private void _PathTextBox_TextChanged(object sender, EventArgs e)
      {
         // Clearing the box deletes the attribute instead of storing an empty string.
         if (string.IsNullOrEmpty(_PathTextBox.Text))
         {
            HostForm.ProcessValueDeleted(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.LibreOfficeProgrammPath.Tag);
            return;
         }
         HostForm.ProcessValueChanged(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.LibreOfficeProgrammPath.Tag, _InitialPath, _PathTextBox.Text);
      }


      public void SaveCompleted()
      {
         _InitialPath = _PathTextBox.Text;
      }

      public void SaveRoutine()
      {
      }

      public void Shutdown()
      {
         _PathTextBox.TextChanged -= _PathTextBox_TextChanged;
         _OpenButton.Click -= _OpenButton_Click;
      }
   }
}
