namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.Export
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport;
    using Dravodor.JalmeZo.ObjectModel.Data;

    /// <summary>
    /// Export of a documents library to a file: asks for the file name, then writes the export
    /// stream that the business-logic module (IDocumentLibraryManagement.Export) returns for the
    /// library. Built in code (a save-file dialog), no wizard pages.
    /// </summary>
    public class Wizard : IDisposable
    {
        private readonly IObjectHolder _ObjectHolder;

        public Wizard(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
        }

        /// <summary>
        /// Asks for the file and exports the library. Returns OK when the file was written.
        /// </summary>
        public DialogResult ShowDialog()
        {
            if (_ObjectHolder == null)
                return DialogResult.Cancel;

            string fileName;
            using (var dialog = new SaveFileDialog())
            {
                dialog.Title = Resources.ExportLibraryText;
                dialog.Filter = Resources.ExportFilterText;
                dialog.DefaultExt = "xml";
                dialog.FileName = _ObjectHolder.DisplayName;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return DialogResult.Cancel;
                fileName = dialog.FileName;
            }

            try
            {
                var libraryManagement = (IDocumentLibraryManagement)_ObjectHolder.Session.ExternalModuleManager
                    .GetExternalModuleInterface("Business logic", typeof(IDocumentLibraryManagement).FullName);
                using (libraryManagement)
                using (new FUIS.SystemWaitCursor())
                using (Stream input = StreamAccessOptimizer.WrapStream(libraryManagement.Export(_ObjectHolder.Id)))
                using (Stream output = File.Create(fileName))
                {
                    StreamCopy.Perform(input, output, 262144);
                }
                return DialogResult.OK;
            }
            catch (Exception ex)
            {
                FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.ExportLibraryText);
                return DialogResult.Abort;
            }
        }

        public void Dispose()
        {
        }
    }
}
