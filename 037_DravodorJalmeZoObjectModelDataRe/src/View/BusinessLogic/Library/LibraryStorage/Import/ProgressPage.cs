/*
 * Runs the import step of the library import wizard, copying data into the business-logic document
 * library. Perform takes the file name stored by the ChooseFilePage earlier in the wizard
 * sequence. It gets the library interface through the session of the object holder supplied by the
 * wizard. A ".ordlib" file is read as an XML-serialized OrderLibrary whose Import entries are file
 * paths relative to that file's folder, and each entry is streamed into the library. Any other
 * file is streamed in directly. The transaction methods do nothing, so a failure partway leaves
 * the files already copied in place.
 */
using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;
using System.IO;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import
{
    /// <summary>
    /// Summary description for ProgressPage.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ProgressPage : Dravodor.FUIS.Wizard.Blocks.ActionsPage, Dravodor.FUIS.Wizard.Blocks.IAction
    {
        private IObjectHolder m_ObjectHolder;

        #region methods
        public ProgressPage(IObjectHolder objectHolder)
        {
            m_ObjectHolder = objectHolder;
            InitializeComponent();
        }
        #endregion

        #region IAtomicAction Members

		public string Description
		{
			get { return Resources.ImportText; }
		}

		public void BeginTransaction()
        {
        }

        public void Perform(FUIS.ActionProgress.INotificatable actionProgressNotificatable)
        {
            ChooseFilePage importPage = (ChooseFilePage)GetPreviousPage(typeof(ChooseFilePage));
            // The holder passed to the constructor must also implement ISessionHolder, or this
            // cast throws InvalidCastException.
            Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder sessionHolder = (Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)m_ObjectHolder;
            IDocumentLibraryManagement envStore = ( IDocumentLibraryManagement)
				sessionHolder.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IDocumentLibraryManagement).FullName);

            // Both the library interface and the wait cursor are disposed when the import finishes
            // or throws.
            using (envStore)
            using (new FUIS.SystemWaitCursor())
            {
                // The comparison is ordinal and case-sensitive, so a name ending in ".ORDLIB" goes
                // to the single-file branch.
                if (string.Compare(System.IO.Path.GetExtension(importPage._FileName), ".ordlib") == 0)
                {
                    OrderLibrary orderLibrary = new OrderLibrary();
                    Stream myStream = null;
                    try
                    {
                        myStream = File.Open(importPage._FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                       
                        orderLibrary =(OrderLibrary)new System.Xml.Serialization.XmlSerializer(typeof(OrderLibrary)).Deserialize(myStream);
                        myStream.Close();
                        myStream = null;
                    }
                    catch
                    {
                        if (myStream != null)
                        {
                            myStream.Close();
                            myStream = null;
                        }
                        throw new System.ApplicationException(string.Format(Resources.InvalidFileFormatText, System.IO.Path.GetFileName(importPage._FileName)));
                    }

                    string directoryPath = System.IO.Path.GetDirectoryName(importPage._FileName);

                    // Every entry is checked before its copy starts, so an entry that escapes the
                    // folder stops the loop, while the entries before it stay imported.
                    for (int i = 0; i < orderLibrary.Import.Count; i++)
                    {
                        string fileName=Path.Combine(directoryPath, orderLibrary.Import[i]);
                        if (!IsInsideDirectory(directoryPath, fileName))
                        {
                            if (myStream != null)
                            {
                                myStream.Close();
                                myStream = null;
                            }
                            throw new System.ApplicationException(string.Format(Resources.InvalidFileFormatText, System.IO.Path.GetFileName(importPage._FileName)));
                        }
                        // Each entry opens its own Import stream, so each listed file is imported
                        // separately.
                        using (Stream output = StreamAccessOptimizer.WrapStream(envStore.Import()))
                        using (Stream input = File.Open(fileName, FileMode.Open, FileAccess.Read))
                        {
                            StreamCopy.Perform(input, output, 262144);
                        }    
                    }
                    if (myStream != null)
                    {
                        myStream.Close();
                        myStream = null;
                    }
                }
                else
                {
                    using (Stream output = StreamAccessOptimizer.WrapStream(envStore.Import()))
                    using (Stream input = File.Open(importPage._FileName, FileMode.Open, FileAccess.Read))
                    {
                        StreamCopy.Perform(input, output, 262144);
                    }           
                }
            }
        }

        /// <summary>
        /// Both paths are resolved to full paths before comparing, so "..\" segments are applied
        /// first. For example, folder "C:\lib" with entry "..\x.bin" resolves to "C:\x.bin", which
        /// does not start with "C:\lib\" and is rejected. An empty folder name is treated as the
        /// current directory.
        /// </summary>
        private static bool IsInsideDirectory(string directoryPath, string filePath)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(directoryPath) ? "." : directoryPath);
            // The trailing separator stops a sibling folder such as "C:\library" from matching the
            // prefix "C:\lib".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            // The match ignores case.
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }
        #endregion IAtomicAction Members

        #region designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region designer support
        /// <summary>
        /// Required method for Designer support - do not modify:
        /// the contents of this method with the code editor
        /// Don't insert lines: " // ..." after InitializeComponent statement
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
