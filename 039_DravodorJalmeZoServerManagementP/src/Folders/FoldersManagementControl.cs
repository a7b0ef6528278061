/*
 * Settings panel that opens folder tools from the management host. The move button shows a modal
 * move dialog, and the add button lets the user pick a folder and runs the deploy wizard on it. It
 * edits no values itself, so Dirty is always false and the save hooks are empty. ActivateRoutine
 * attaches the click handlers and stores the session they use, and Shutdown detaches the handlers,
 * so calling ActivateRoutine twice without Shutdown would attach them twice.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders
{
   internal partial class FoldersManagementControl : UserControl, IManagementSettingsControl
   {
      public IManagementHostForm HostForm { get; set; }

      public bool Dirty
      {
         get { return false; }
      }

      public FoldersManagementControl()
      {
         InitializeComponent();
      }

      public void SaveCompleted()
      {
      }

      public void SaveRoutine()
      {
      }

      private IJalmeZoSession _Session;

      public void ActivateRoutine(IObjectHolder objectHolder)
      {
         // The add button is hidden here, so its handler only runs if something makes the button
         // visible again.
         _ButtonFolderAdd.Visible = false;

         _ButtonFolderMove.Click += _ButtonFolderMove_Click;
         _ButtonFolderAdd.Click += _ButtonFolderAdd_Click;

         // The holder must also implement ISessionHolder, otherwise this cast throws.
         _Session = ((ISessionHolder)objectHolder).Session;
      }

      public void Shutdown()
      {
         _ButtonFolderMove.Click -= _ButtonFolderMove_Click;
         _ButtonFolderAdd.Click -= _ButtonFolderAdd_Click;
      }

      private void _ButtonFolderMove_Click(object sender, EventArgs e)
      {
         var moveProcessor = new Folders.Move.MoveFoldersProcessor(_Session.ObjectDataManager, _Session.AccessControlManager.UserManagment);

         // The form is disposed when the modal dialog closes.
         using (var form = new Folders.Move.MoveFolderForm { MoveProcessor = moveProcessor, Session = _Session })
            form.ShowDialog(this);
      }

      private void _ButtonFolderAdd_Click(object sender, EventArgs e)
      {
         // The deploy wizard of the data representation works on one chosen folder.
         var folders = new FoldersSelector(_Session).SelectFolders(this, Resources.SelectFolderForOperation, ApplicationServer.Converters.OID.Unspecified);
         if (folders == null || folders.Length == 0)
            return;
         var form = new ObjectModel.DataRepresentation.View.BusinessLogic.FolderDeployWizard.FolderDeployWizard(_Session, folders[0]);
         form.ShowDialog(this);
      }
   }
}
