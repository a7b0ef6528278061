/*
 * Offers a context-menu command that reloads the selected schema object through the session's XML
 * object deployer while a progress window is shown. GetContextMenuCommands keeps the view site and
 * supplies the menu item, and UpdateCommands keeps the selection and enables the item only when
 * its first entry holds an object. The reload handler asks for confirmation, registers this object
 * as the deployer's progress callback and runs Reload inside a ProgressExecutor. The callback
 * methods forward position and text to that window only while _CurrentOperationProgressWindow is
 * set, which is only during the handler.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using DS;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement
{
    /// <summary>
    /// Расширение для управления командами у пользовательского интерфейса приложения.
    /// </summary>
    internal class SchemaManagementCommandExtension : MarshalByRefObject, ICommandsExtension, IProgressCallbackEx
    {
        /// <summary>
        /// Создает новый экземпляр расширения управления командами.
        /// </summary>
        public SchemaManagementCommandExtension()
        {
            _ActionReload.Name = Resources.Name;
            _ActionReload.Description = Resources.Description;
            _ActionReload.Image = Resources.load;
            _ActionReload.Text = Resources.Text;
            _ActionReload.Perform += new EventHandler(_ActionReload_Perform);
        }

        #region ActionsHandlers

        private void _ActionReload_Perform(object sender, EventArgs e)
        {
            #region ArgChecking
            // Answering No leaves without creating a progress window or touching the deployer.
            if (MessageBox.Show(Resources.Question, Resources.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                == DialogResult.No)
                return;

            // Assigned before the callback is registered, so progress reported during Reload finds
            // a window to update.
            _CurrentOperationProgressWindow = new ProgressExecutor();

            // The id is read here, before the progress window runs, and captured by the delegate
            // below.
            OID schemaId = (OID)_CurrentContext[0].Object.Id;

            IXmlObjectDeployer deployer = _CurrentContext[0].Object.Session.ObjectDataManager.XmlObjectDeployer;

            // Progress from the deployer now arrives in SetPosition and SetDescription of this
            // object.
            deployer.Progress = (IProgressCallback)this;

            _CurrentOperationProgressWindow.Text = Resources.Caption;
            _CurrentOperationProgressWindow.ProgressString = Resources.Progress;
            _CurrentOperationProgressWindow.ManualProgress = true;

            try
            {
                IWindowForm wForm = _ViewSite.ContextForm as IWindowForm;
                // The same form is passed twice as both arguments, and the delegate runs
                // deployer.Reload with the captured id.
                _CurrentOperationProgressWindow.ExecuteWithProgressForm(wForm.Form,
                    wForm.Form, new MethodInvoker(delegate()
                    {
                        deployer.Reload(schemaId);
                    }));
            }
            catch(Exception ex)
            {
                // Shows the inner exception when the error arrives wrapped by the progress executor,
                // otherwise the exception itself.
                ExceptionForm.ShowException(ex.InnerException ?? ex, Resources.Caption);
            }

            // From here on late progress callbacks find null and are ignored.
            _CurrentOperationProgressWindow = null;
            #endregion
        }

        #endregion

        #region ICommandsExtension Members

        /// <summary>
        /// Installs nothing into menus and always reports success; the command appears only through
        /// the context menu.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            return true;
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            // Kept so the reload handler can find the owning window form.
            _ViewSite = viewSite;

            // A new menu item is created on each request, all bound to the same action.
            contextMenuItems = new ToolStripItem[]{_ActionReload.CreateToolStripMenuItem()};

            return true;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            _CurrentContext = selectionContext;
            // The selection is kept for the reload handler, which reads its first entry.
            _ActionReload.Enabled = (_CurrentContext[0] != null && _CurrentContext[0].Object != null);
        }

        public void Shutdown()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }
        #endregion

        #region IProgressCallback Members

        /// <summary>
        /// Ignored when no reload is running.
        /// </summary>
        public void SetDescription(string description)
        {
            if (_CurrentOperationProgressWindow == null)
                return;
            _CurrentOperationProgressWindow.ProgressString = description;
        }

        /// <summary>
        /// Sets the position before the text, each with its own null check.
        /// </summary>
        public void SetPositionAndDescription(float Position, string description)
        {
            SetPosition(Position);
            SetDescription(description);
        }

        public void SetPosition(float Position)
        {
            if (_CurrentOperationProgressWindow == null)
                return;
            // The cast truncates toward zero, so 42.9 shows as 42.
            _CurrentOperationProgressWindow.Progress = (int)Position;
        }

        #endregion

        #region private

        private ISelectionContext _CurrentContext;
        private IViewSite _ViewSite;
        private ProgressExecutor _CurrentOperationProgressWindow;
        private Dravodor.FUIS.Action _ActionReload = new Dravodor.FUIS.Action();
        private System.Collections.Generic.Dictionary<ViewContext, object> _InstalledContexts = new System.Collections.Generic.Dictionary<ViewContext, object>();
                
        #endregion

    }
}
