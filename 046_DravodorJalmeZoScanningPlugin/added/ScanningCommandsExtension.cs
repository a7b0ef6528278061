using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Scanning;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.Scanning.Plugin.OCR;
using ImageScanner = global::Dravodor.ImageScanning.ImageScanning;
using PdfScanner = global::Dravodor.ImageScanning.PDFScanning;

namespace Dravodor.JalmeZo.Scanning.Plugin
{
    /// <summary>
    /// The scanning commands of an object's window: scan pages (as JPEG images), scan to PDF, and scan and recognize the
    /// text (the business-logic module's OCR makes a PDF of the pages on the document). Scanned files are attached
    /// through the window's attachments form; the recognized document is written by the module itself. Scanning goes
    /// through the scanning library (145), which reports its own failures (no scanner, no PDF application) and then
    /// gives back no files.
    /// </summary>
    public class ScanningCommandsExtension : ICommandsExtension, IDisposable
    {
        private readonly Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        private readonly List<FUIS.Action> _Actions = new List<FUIS.Action>();
        private readonly List<ToolStripItem> _Buttons = new List<ToolStripItem>();
        private IToolStripProvider _ToolStripProvider;
        private IInplaceFormCollectionContainer _FormContainer;
        private IObjectHolder _Object;

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (viewContext != ViewContext.WindowForm || toolStripProvider.MainToolStrip == null)
                return false;

            // The window's attachments form is reached through its inplace form container (a default window form wraps it).
            _FormContainer = viewSite.ContextForm as IInplaceFormCollectionContainer;
            if (_FormContainer == null)
            {
                IDefaultWindowForm defaultWindow = viewSite.ContextForm as IDefaultWindowForm;
                if (defaultWindow != null)
                    _FormContainer = defaultWindow.InplaceFormCollectionContainer;
            }

            if (_InstalledContexts.ContainsKey(viewContext))
                return true;
            _InstalledContexts[viewContext] = null;

            _ToolStripProvider = toolStripProvider;
            _AddAction(toolStripProvider, ScanOption.InJPG, Resources.ActionScanDocumentText, Resources.Image_Scanning);
            _AddAction(toolStripProvider, ScanOption.InPDF, Resources.ActionScanDocumentToPDFText, Resources.Image_ScanDocumentToPdf);
            _AddAction(toolStripProvider, ScanOption.InOCR, Resources.ActionScanAndRecognizeDocumentText, Resources.Image_ScanAndRecognizeDoc);
            return true;
        }

        private void _AddAction(IToolStripProvider toolStripProvider, ScanOption option, string text, System.Drawing.Image image)
        {
            var action = new FUIS.Action();
            action.Name = "ActionScan" + option;
            action.Text = text;
            action.Description = text;
            action.Image = image;
            action.Tag = option;
            action.Perform += _Action_Perform;
            _Actions.Add(action);
            ToolStripItem button = action.CreateToolStripButton();
            toolStripProvider.MainToolStrip.Items.Add(button);
            _Buttons.Add(button);
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        /// <summary>
        /// The commands work on one saved object: the pages are attached to it, the recognized text is written to it.
        /// </summary>
        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            _Object = null;
            if (selectionContext != null && selectionContext.Count == 1 && selectionContext[0] != null &&
                selectionContext[0].Object != null && !selectionContext[0].Object.IsNew)
            {
                _Object = selectionContext[0].Object;
            }
            foreach (FUIS.Action action in _Actions)
                action.Enabled = _Object != null;
        }

        private void _Action_Perform(object sender, EventArgs e)
        {
            Scan((ScanOption)((FUIS.Action)sender).Tag);
        }

        /// <summary>
        /// Scans with the chosen option and puts the result on the object.
        /// </summary>
        public void Scan(ScanOption option)
        {
            if (_Object == null)
                return;

            // One scanning dialog at a time: the scanning library keeps the device while its dialog is open.
            if (ImageScanner.IsScanning || PdfScanner.IsScanningPDF)
            {
                MessageBox.Show(Resources.ScanningDialogIsOpen, Resources.ScanningText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string[] files;
            using (new FUIS.SystemWaitCursor())
            {
                files = option == ScanOption.InPDF ? PdfScanner.Scan() : ImageScanner.Scan();
            }
            // Nothing scanned: cancelled, or the scanning library failed and has already said so.
            if (files == null || files.Length == 0)
                return;

            if (option == ScanOption.InOCR)
            {
                var processor = new OCRProcessor(_Object.Session.Session, _Object.Id, OcrFormat.pdf, true, files);
                using (var progress = new OcrProgressForm(processor))
                {
                    progress.ShowDialog();
                }
                return;
            }

            IInplaceFormView[] views = _FormContainer == null ? null : _FormContainer.FindFormView(AttachmentsInplaceForm.UniqName);
            if (views == null || views.Length != 1)
            {
                MessageBox.Show(Resources.AttachmentsFormIsHidden, Resources.AttachmentsFormName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!views[0].WasActivated)
                views[0].Activate();
            var attachments = views[0].InplaceForm as IAttachmentInplaceForm;
            if (attachments == null)
                return;
            foreach (string file in files)
                attachments.AttachmentContainerView.Attachments.Add(file);
        }

        public void ActionPerform(string actionUniqueName)
        {
        }

        public void Shutdown()
        {
            foreach (FUIS.Action action in _Actions)
            {
                action.Perform -= _Action_Perform;
                action.Dispose();
            }
            _Actions.Clear();
            if (_ToolStripProvider != null && _ToolStripProvider.MainToolStrip != null)
            {
                foreach (ToolStripItem button in _Buttons)
                    _ToolStripProvider.MainToolStrip.Items.Remove(button);
            }
            _Buttons.Clear();
            _ToolStripProvider = null;
            _FormContainer = null;
            _Object = null;
        }

        public void Dispose()
        {
        }
    }
}
