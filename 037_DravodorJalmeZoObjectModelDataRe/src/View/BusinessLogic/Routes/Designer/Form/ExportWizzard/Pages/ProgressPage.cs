/*
 * Writes the selected route templates to XML files as the working step of the export wizard. The
 * wizard runs Perform, which reads the target folder from the SelectPathPage shown earlier in the
 * same wizard, asks the session for display names, and exports each template through the route
 * manager module into its own file. The constructor only stores the session and template
 * identifiers. The transaction methods are empty, so files already written stay on disk if a later
 * template fails.
 */
using System.ComponentModel;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard.Pages
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class ProgressPage : ActionsPage, IAction
    {
        public ProgressPage(IJalmeZoSession session, DS.OID[] selectedRoutesTemplates)
        {
            InitializeComponent();
            // Both values are kept until Perform runs; nothing is exported at construction time.
            _Session = session;
            _SelectedRoutesTemplates = selectedRoutesTemplates;
        }

        public string Description
        {
            get { return string.Empty; }
        }

        #region IAction Members

        public void BeginTransaction()
        {
        }

        IJalmeZoSession _Session;
        DS.OID[] _SelectedRoutesTemplates;

        public void Perform(INotificatable actionProgressNotificatable)
        {
            // Looks up the path page among the pages before this one, so this page must come after
            // SelectPathPage in the wizard sequence.
            SelectPathPage selectPathPage = (SelectPathPage)GetPreviousPage(typeof(SelectPathPage));
            // The names are read with the same index i as the identifiers below, pairing each name
            // with the template at the same position.
            string[] displayNames = _Session.GetObjectsDisplayNames(_SelectedRoutesTemplates);
            string directoryPath = selectPathPage.DirectoryPath;
            // Creates the folder and any missing parents. SelectPathPage accepts a folder that
            // does not exist yet, as long as its parent exists.
            System.IO.Directory.CreateDirectory(directoryPath);
            using (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ITemplateRouteManager templateRouteManager = ((Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ITemplateRouteManager)_Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.ITemplateRouteManager).FullName)))
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                for (int i = 0; i < _SelectedRoutesTemplates.Length; i++)
                {
                    // Each invalid file-name character becomes a split point and is replaced by an
                    // underscore, so a display name "A/B" becomes "A_B".
                    string baseName = string.Join("_", displayNames[i].Split(System.IO.Path.GetInvalidFileNameChars()));
                    string fileName = System.IO.Path.Combine(directoryPath, baseName + ".xml");
                    if (System.IO.File.Exists(fileName))
                    {
                        // Existing files are not overwritten by name: if "Route.xml" exists,
                        // "Route (1).xml", "Route (2).xml" and so on are tried, and the first free
                        // name is kept.
                        for (int j = 1; j < 100000; j++)
                        {
                            fileName = System.IO.Path.Combine(directoryPath, baseName + " (" + j.ToString() + ").xml");
                            if (!System.IO.File.Exists(fileName))
                                break;
                        }
                    }
                    // The exported stream is wrapped before use and disposed when the block ends.
                    using (System.IO.Stream stream = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(templateRouteManager.Export(_SelectedRoutesTemplates[i])))
                    {
                        if (ReferenceEquals(stream, null))
                            throw new System.ApplicationException("stream == null");
                        using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
                        {
                            // Rewinds to the start so the copy takes the whole export even if the
                            // stream was left at its end.
                            stream.Position = 0;
                            Dravodor.TemplateLibrary.StreamCopy.Copy(stream, fileStream);
                            fileStream.Flush();
                            fileStream.Close();
                        }
                    }
                }
            }
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }
        #endregion

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(!ReferenceEquals(components, null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ProgressPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProgressPage";
            this.ResumeLayout(false);

        }
        #endregion       

        private System.ComponentModel.IContainer components;
    }
}
