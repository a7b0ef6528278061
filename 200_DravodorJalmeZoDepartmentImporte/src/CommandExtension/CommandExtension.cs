/*
 * Adds an import command to the Tools menu of the object browser's main menu and, when the command
 * is performed, shows a modal wizard for the current session. InstallCommands accepts only the
 * ObjectBrowser context and adds the menu item once per context. UpdateCommands enables the action
 * only when the first selected item carries an object, and takes the session from that object. The
 * wizard receives whichever session was captured last, whether at install or at update.
 */
namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.CommandExtension
{
   using System;
   using System.Globalization;
   using System.Threading;
   using System.Windows.Forms;
   using Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard;
   using Dravodor.JalmeZo.ObjectModel.Data;
   using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
   using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
   using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
   using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
   using Dravodor.FUIS;
   using Resource = Dravodor.JalmeZo.DepartmentImporter.Plugin.Resource;
   using System.Collections.Generic;

   public class CommandExtension : ICommandsExtension, IDisposable
   {
      #region Fields
      private ISelectionContext _Context;
      /// <summary>
      /// Serves as a set of contexts that already have the menu item; the values are always null.
      /// </summary>
      private readonly Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
      private IViewSite _ViewSite;

      private IJalmeZoSession _JalmeZoSession;

      /// <summary>
      /// The one action behind the menu item; UpdateCommands toggles its Enabled state.
      /// </summary>
      private readonly FUIS.Action _ActionImport = new FUIS.Action();
      #endregion

      #region //// Constructor ///////////////////////////////////////////////////////////////////////////
      public CommandExtension()
      {
         _ActionImport.Name = Resource.Name;
         _ActionImport.Image = Dravodor.JalmeZo.DepartmentImporter.Plugin.Resource.image_MainIcon;
         _ActionImport.Text = Resource.Name;
         _ActionImport.Perform += _ActionImport_Perform;
      }
      #endregion

      #region //// Actions ///////////////////////////////////////////////////////////////////////////////
      private void _ActionImport_Perform(object sender, EventArgs e)
      {
         using (var waitCursor = new SystemWaitCursor())
         {
            // The culture is saved before the wizard runs and restored afterwards, so a culture
            // change made inside the wizard does not stay on this thread.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            var wizard = new Wizard(_JalmeZoSession);
            wizard.StartPosition = FormStartPosition.CenterParent;
            // The owner is the underlying Form only when the context form implements IWindowForm;
            // otherwise the dialog is shown without an owner.
            var f = _ViewSite.ContextForm as IWindowForm;
            wizard.ShowDialog(f == null ? null : f.Form);
            wizard.Dispose();
            Thread.CurrentThread.CurrentCulture = ci;
         }
      }
      #endregion

      #region //// ICommandsExtension implementation /////////////////////////////////////////////////////
      public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext,
                                  IToolStripProvider toolStripProvider)
      {
         // Only MainMenu shown!
         if (viewContext != ViewContext.ObjectBrowser)
            return (false);

         // A repeated call reports success without adding a second menu item.
         if (_InstalledContexts.ContainsKey(viewContext))
            return (true);

         _InstalledContexts[viewContext] = null;
         _ViewSite = viewSite;

         MenuStrip menu = toolStripProvider.MainMenu;

         // The search includes nested items, and indexing the result throws if no Tools item is
         // found.
         var menuItem = (ToolStripMenuItem)menu.Items.Find(StandardMenuNames.MenuItemTools, true)[0];
         menuItem.DropDownItems.Add(_ActionImport.CreateToolStripMenuItem());
         // If nothing is selected yet, the session stays unset until UpdateCommands supplies one.
         if (selectionContext.Count > 0 && selectionContext[0].Object != null)
         {
            _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
         }
         return (true);
      }

      public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext,
                                         out ToolStripItem[] contextMenuItems)
      {
         // No view gets context menu entries from this extension.
         contextMenuItems = null;
         return (false);
      }

      public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
      {
         // An empty or missing selection only disables the action; the previously stored context
         // and session are kept.
         if (selectionContext == null || selectionContext.Count == 0 ||
             selectionContext[0] == null || selectionContext[0].Object == null)
         {
            _ActionImport.Enabled = false;
            return;
         }
         _Context = selectionContext;
         _ActionImport.Enabled = true;
         // The cast throws if the selected object does not implement ISessionHolder.
         _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
      }

      public void Shutdown()
      {

      }
      #endregion

      public void Dispose()
      {

      }
   }
}
