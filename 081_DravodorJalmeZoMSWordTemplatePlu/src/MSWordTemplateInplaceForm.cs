/*
 * Hosts a Word template editor inside a property form, and builds Word reports from such
 * templates. In design mode the edit and import actions open a .docx from a temp folder in a Word
 * session, with a settings .xml beside it. Toolbar buttons in Word start tree-view forms on their
 * own STA threads, and the attributes picked there become fields, tables and lists through the
 * WordTemplateManager. Saving renames both files after the template name and stores them in
 * attachments of the edited object. Report mode is entered by setting SourceDataObject or
 * SourceDataObjectContainer after LoadObject; the template and settings are then fetched, fields
 * and tables filled through ValueExtractor2, and the result left in Word, saved, or exported to
 * PDF. _CurrentDocumentFullName ties these together: it finds the open document, names the
 * settings file and tells Shutdown what to delete.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using MSWord = Microsoft.Office.Interop.Word;
using Dravodor.JalmeZo.Reporting.Templates;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using MSWE = Microsoft.Office.Interop.Excel;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;


using Microsoft.Office.Core;
using DS;
using SortOrderSet = DS.SortOrderSet;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using OID = DS.OID;

    internal partial class MSWordTemplateInplaceForm : BasePropertiesControl, IReport, IPersistReport, IReportSupport, IReportForm, IReportDesign
    {
        /// <summary>
        /// Word session used by both modes. InitWordSession or the action handlers create it, only
        /// the BeginSession calls start Word, and Shutdown sets it to null.
        /// </summary>
        private WinWordSession _WordSession = null;
        /// <summary>
        /// Buttons are kept so that _AddToolBar creates and hooks each one only once per form;
        /// Shutdown clears them so the next session adds them again.
        /// </summary>
        private CommandBarButton _InsertFieldButton = null;
        private CommandBarButton _InsertParentFieldNutton = null;
        /// <summary>
        /// Cache for the attachments container of the edited object and the objects queried from
        /// it; ReloadAttachmentList disposes and re-queries both, and Shutdown disposes the
        /// container.
        /// </summary>
        private IObjectContainer _AttachmentContainer = null;
        private IObjectHolder[] _AttachmentList = null;
        /// <summary>
        /// Report sources. A single object drives BuildSingleReport, a container goes to
        /// BuildMultiReport, and setting either property switches the form into report mode.
        /// </summary>
        private IObjectContainer _SourceDataObjectContainer = null;
        private IObjectHolder _SourceDataObjectHolder = null;

        /// <summary>
        /// Container tag and restriction handed to every ValueExtractor2 built here, both for the
        /// source object and for each table row object.
        /// </summary>
        private TPropertyTag _ContainerTag;
        private TableRestriction _ContentsRestriction = new TableRestriction();
        /// <summary>
        /// Set when a template is opened or imported into Word, so Dirty reports a change even when
        /// no property of the object changed; cleared in SaveCompleted once Word no longer has the
        /// document open, and in Shutdown.
        /// </summary>
        private bool _DocumentWasChanged = false;

        private WordTemplateManager _WordTemplateManager = null;

        /// <summary>
        /// Returned by FormUniqueName; it is the full type name of this form.
        /// </summary>
        public static readonly string UniqueName = typeof(MSWordTemplateInplaceForm).ToString();

        /// <summary>
        /// Action names looked up through the action manager in InitializeActionsButtons and
        /// UpdateActionsButtons, and compared in ActionPerform to run the matching handler.
        /// </summary>
        public static string ActionEditTemplateName = "_ActionEditTemplate";
        public static string ActionImportTemplateName = "_ActionImportTemplate";

        /// <summary>
        /// Compared with COMException.ErrorCode in _ConvertDOCXToPDF to choose which message is
        /// thrown when Word fails.
        /// </summary>
        public const int REGDB_E_CLASSNOTREG = -2147221164;

        /// <summary>
        /// Tag type that the last selected attribute must have to be inserted as a table or a list;
        /// any other attribute becomes a single field.
        /// </summary>
        private const short ObjectPropertyType = 7936;

        /// <summary>
        /// Starts in design mode. LoadObject and InitNewObject set it back to design, so the report
        /// source setters must be called after them for report mode to hold.
        /// </summary>
        private WorkingMode _WorkingMode = WorkingMode.DesignMode;

        /// <summary>
        /// Full path of the template document as Word reports it. GetCurrentDocument matches it
        /// against Word's open documents, XMLFileFullName derives the settings path from it, and
        /// Shutdown deletes its folder.
        /// </summary>
        private string _CurrentDocumentFullName = string.Empty;
        /// <summary>
        /// Display name at the last load or save, passed as the old value whenever the name box
        /// changes.
        /// </summary>
        private string _OldDisplayName = string.Empty;

        /// <summary>
        /// Used as a set of the characters Path.GetInvalidFileNameChars reports; only the keys are
        /// read, by IsTemplateNameCorrect.
        /// </summary>
        private Dictionary<char, object> _InvalidChars = new Dictionary<char, object>();

        /// <summary>
        /// Generated lazily by DocumentId and reset to Unspecified in Shutdown.
        /// </summary>
        private OID _DocumentId = ApplicationServer.Converters.OID.Unspecified;

        /// <summary>
        /// Saved values of the three check boxes. Each change handler passes the saved value as the
        /// old one, SaveCompleted copies the boxes back into them, and Shutdown resets them to
        /// false.
        /// </summary>
        private bool _DontTruncateStrings = false;

        private bool _UseClientEngine = false;
        private bool _ResultIntoPDF = false;

        /// <summary>
        /// Maps parent containers and their child categories to display names for the parent
        /// attribute form, keyed through OID.EqualityComparer. Entries from earlier openings stay,
        /// and a repeated key is overwritten.
        /// </summary>
        private Dictionary<OID, string> _ParentsOID = new Dictionary<OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

        public MSWordTemplateInplaceForm()
        {
            InitializeComponent();
            ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);

            // Fills _InvalidChars once; the set does not change afterwards.
            Dravodor.TemplateLibrary.Sets.FillDictionary(_InvalidChars, System.IO.Path.GetInvalidFileNameChars());
            // The cultures of the constructing thread are captured so that the tree-view form
            // threads started later can be given the same cultures.
            _CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            _CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
        }

        protected override string FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }

        /// <summary>
        /// Runs on every edit of the name box. It clears the empty-name error as soon as text
        /// appears, reports the change against _OldDisplayName, and writes the text straight into
        /// the object's DisplayName. LoadControlValues also calls it directly for a new object,
        /// before the handler is subscribed.
        /// </summary>
        private void _TextBox_TemplateName_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_TextBox_TemplateName.Text))
                this._ErrorProvider.SetError(_TextBox_TemplateName, null);

            // Обработка смены атрибута isDirty для сохранения различий в старом и новом наименовании шаблонов
            ProcessValueChanged<string>(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                _OldDisplayName, this._TextBox_TemplateName.Text);

            this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue =
                _TextBox_TemplateName.Text;
        }

        /// <summary>
        /// Prepares the session objects without starting Word, then forces design mode; a report
        /// source must be set after this call to switch modes.
        /// </summary>
        public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
            InitWordSession();
            _WorkingMode = WorkingMode.DesignMode;
        }

        /// <summary>
        /// Same preparation as LoadObject, for a new template object.
        /// </summary>
        public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
        {
            base.InitNewObject(newObject, contextContainerAttribute, objectSite);
            InitWordSession();
            _WorkingMode = WorkingMode.DesignMode;
        }

        /// <summary>
        /// Order matters here: values are loaded and the boxes set before any handler is attached,
        /// so filling the controls reports no change.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            LoadControlValues();
            this._TextBox_TemplateName.TextChanged += new EventHandler(this._TextBox_TemplateName_TextChanged);
            this._CheckBoxDontTruncateStrings.Checked = _DontTruncateStrings;
            this._UseClientEngineCheckBox.Checked = _UseClientEngine;
            // The PDF box is shown only while the client engine is on.
            this._ResultInPDFCheckBox.Visible = _UseClientEngine;
            this._ResultInPDFCheckBox.Checked = _ResultIntoPDF;
            this._CheckBoxDontTruncateStrings.CheckedChanged += new EventHandler(this._CheckBoxDontTruncateStrings_CheckedChanged);
            this._UseClientEngineCheckBox.CheckedChanged += new EventHandler(this._UseClientEngineCheckBox_CheckedChanged);
            this._ResultInPDFCheckBox.CheckedChanged += new EventHandler(this._ResultInPDFCheckBox_CheckedChanged);
            // Disables the name box in report mode.
            _UpdateControls();

            // In report mode the report is built as soon as the form activates; inside a default
            // window ShutdownFormException is thrown after that.
            if (_WorkingMode == WorkingMode.ReportMode)
            {
                ShowReport();
                if (this.ViewSite.ContextForm is IDefaultWindowForm)
                    throw new ShutdownFormException();
            }
        }

        /// <summary>
        /// Reports the PDF box change with _ResultIntoPDF as the old value.
        /// </summary>
        private void _ResultInPDFCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool val = this._ResultInPDFCheckBox.Checked;
            ProcessValueChanged<bool>(
                "Result in PDF", _ResultIntoPDF, val);
        }

        /// <summary>
        /// Reports the engine change, then ties the PDF box to it: visible only while the engine is
        /// on. Turning the engine off also unchecks the PDF box, which raises that box's handler
        /// and reports its change too.
        /// </summary>
        private void _UseClientEngineCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool val = this._UseClientEngineCheckBox.Checked;
            ProcessValueChanged<bool>(
                "Use client engine", _UseClientEngine, val);

            this._ResultInPDFCheckBox.Visible = val;
            if (!val)
            {
                this._ResultInPDFCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Reports the change with _DontTruncateStrings as the old value.
        /// </summary>
        private void _CheckBoxDontTruncateStrings_CheckedChanged(object sender, EventArgs e)
        {
            bool val = this._CheckBoxDontTruncateStrings.Checked;
            ProcessValueChanged<bool>(
                "Do not truncate long strings", _DontTruncateStrings, val);
        }

        /// <summary>
        /// Text taken from the plug-in resources.
        /// </summary>
        protected override string DisplayName
        {
            get
            {
                return Resources.ControlDisplayName_Text;
            }
        }

        /// <summary>
        /// Creates the session and its template manager once. Word itself is started later, by
        /// BeginSession in the action handlers or in BuildSingleReport.
        /// </summary>
        private void InitWordSession()
        {
            if (_WordSession != null)
                return;
            _WordSession = new WinWordSession();
            _WordTemplateManager = new WordTemplateManager(_WordSession);
        }

        /// <summary>
        /// The template document open in Word, found among Word's documents by its full name;
        /// null without a Word session or when the document is no longer open.
        /// </summary>
        private MSWord.Document GetCurrentDocument()
        {
            // The path is compared exactly with each document's FullName, so the template is found
            // only while Word keeps it under the name it was opened with.
            if (this._WordSession == null || !this._WordSession.SessionStarted || string.IsNullOrEmpty(this._CurrentDocumentFullName))
                return null;
            foreach (MSWord.Document doc in this._WordSession.WordApp.Documents)
            {
                if (doc.FullName == this._CurrentDocumentFullName)
                    return doc;
            }
            return null;
        }

        /// <summary>
        /// Subscribes the form to the events of the session's Word application: saving of the
        /// template, switching of Word windows (the toolbar follows the template) and Word's quit.
        /// </summary>
        private void AdviseOnWordEvents()
        {
            // The Word application object is cast to Word's event interface to add the handlers.
            // Both action handlers call this right after BeginSession, so each started session
            // gets one set of handlers.
            MSWord.ApplicationEvents4_Event wordEvents = (MSWord.ApplicationEvents4_Event)this._WordSession.WordApp;
            wordEvents.DocumentBeforeSave += this.wordAppEvent_DocumentBeforeSave;
            wordEvents.WindowActivate += this.wordAppEvent_WindowActivateDeactivate;
            wordEvents.WindowDeactivate += this.wordAppEvent_WindowActivateDeactivate;
            wordEvents.Quit += this.wordAppEvent_Quit;
        }

        /// <summary>
        /// Adds the plug-in's toolbar to Word with the buttons that insert a field and a parent
        /// field into the template; the buttons are hooked up once per session.
        /// </summary>
        private void _AddToolBar()
        {
            // The toolbar is requested on every call, while each button is added only while its
            // field is still null.
            CommandBar toolBar = this._WordSession.AddToolbar(Resources.ToolbarName);
            if (this._InsertFieldButton == null)
            {
                this._InsertFieldButton = this._WordSession.AddButton(toolBar, MsoButtonStyle.msoButtonCaption, Resources.InsertField_Text, null);
                this._InsertFieldButton.Click += this.OnInsertField;
            }
            if (this._InsertParentFieldNutton == null)
            {
                this._InsertParentFieldNutton = this._WordSession.AddButton(toolBar, MsoButtonStyle.msoButtonCaption, Resources.InserParentField_Text, null);
                this._InsertParentFieldNutton.Click += this.OnInsertParentField;
            }
        }

        /// <summary>
        /// Creates the template document in a new temp folder under templateName (".docx" is added
        /// to a name without an extension): a copy of sourceFileName when one is given, otherwise
        /// a blank Word document. Its field settings start empty in the .xml file beside it.
        /// </summary>
        private MSWord.Document CreateNewTemplate(string templateName, string sourceFileName = null)
        {
            // Returns null when Word is not available.
            if (this._WordSession == null || this._WordSession.WordApp == null)
                return null;
            // An extension is added only when Path.GetExtension finds none; a name such as "Sales
            // 1.2" counts as having ".2" and keeps it.
            if (string.IsNullOrEmpty(System.IO.Path.GetExtension(templateName)))
                templateName += ".docx";
            // Each character invalid in a file name becomes '_'; for example "Q1/Q2" first gets
            // ".docx" and then becomes "Q1_Q2.docx".
            foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars())
                templateName = templateName.Replace(invalidChar, '_');
            // Every template created here gets its own new temp folder, which Shutdown later
            // deletes as a whole.
            string fileName = System.IO.Path.Combine(Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "WORD"), templateName);
            MSWord.Document doc;
            // A blank document is opened and saved under the new path; a source file is copied
            // first and the copy is opened, so the chosen file itself is not opened.
            if (string.IsNullOrEmpty(sourceFileName))
            {
                doc = this._WordSession.OpenDocument(null, true);
                object name = fileName;
                doc.SaveAs2(ref name);
            }
            else
            {
                System.IO.File.Copy(sourceFileName, fileName);
                doc = this._WordSession.OpenDocument(fileName, false);
            }
            // The path Word reports is kept, since GetCurrentDocument compares it with Word's
            // FullName.
            this._CurrentDocumentFullName = doc.FullName;
            // The cleared settings are written to XMLFileFullName, which follows the path set just
            // above unless SaveRoutine has pinned one, so a settings file sits beside the new
            // template.
            this._WordTemplateManager.Clear();
            this._WordTemplateManager.Save(this.XMLFileFullName);
            return doc;
        }

        /// <summary>
        /// Raised for every document Word saves; only the template is acted on, and nothing happens
        /// while no template path is known.
        /// </summary>
        private void wordAppEvent_DocumentBeforeSave(
            MSWord.Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            if (string.IsNullOrEmpty(this._CurrentDocumentFullName)
                )
            {
                return;
            }

            if (Doc.FullName == _CurrentDocumentFullName)
            {
                // Marks Word's Normal template as saved, so Word does not prompt to save it
                // because of this session.
                this._WordSession.WordApp.NormalTemplate.Saved = true;

                // A Save As is cancelled, so the template keeps the path that GetCurrentDocument
                // and the settings file depend on.
                if (SaveAsUI)
                {
                    Cancel = true;
                    return;
                }

                // A plain save binds the document to the manager, writes the field settings to the
                // .xml and raises DirtyChanged, so the settings on disk follow every save of the
                // document.
                _WordTemplateManager.CurrentDocument = Doc;
                this._WordTemplateManager.Save(XMLFileFullName);

                RaiseDirtyChanged(System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called on both activation and deactivation of any Word window: the toolbar is visible
        /// only while the template is Word's active document.
        /// </summary>
        void wordAppEvent_WindowActivateDeactivate(MSWord.Document Doc, MSWord.Window Wn)
        {
            if(_WordSession == null || this._WordSession.WordApp == null)
                return ;
			if (this._WordSession.WordApp.ActiveDocument.FullName == this._CurrentDocumentFullName)
			{
                this._WordSession.ShowToolbar(Resources.ToolbarName, true);
			}
			else
			{
                this._WordSession.ShowToolbar(Resources.ToolbarName, false);
			}
        }

        /// <summary>
        /// When Word quits, the attribute tree form is closed first, then the toolbar is removed
        /// and the session released; the session field itself stays set.
        /// </summary>
        private void wordAppEvent_Quit()
        {
            if (this._AttributeTreeViewForm != null)
            {
                if (this._AttributeTreeViewForm.InvokeRequired)
                {
                    // The form runs on its own thread, so Close is called through
                    // SynchronizeInvoker when invoking is required.
                    Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this._AttributeTreeViewForm, delegate() { this._AttributeTreeViewForm.Close(); });
                }
                else
                    this._AttributeTreeViewForm.Close();
            }

            if (_WordSession == null)
                return;
            _WordSession.RemoveToolbar(Resources.ToolbarName);
            _WordSession.Release();
        }

        /// <summary>
        /// Names the attachment after the file, then copies the file's bytes into its binary data
        /// property.
        /// </summary>
        private static void SetAttachmentProps(IObjectHolder attachment, System.IO.FileInfo fileInfo)
        {
            SetAttachmentProps(attachment, fileInfo.Name);

            using (System.IO.FileStream fs = System.IO.File.OpenRead(fileInfo.FullName))
            {
                long fileLength = fs.Length;
                using (System.IO.Stream s = attachment[Attachment.PR_ATTACH_DATA_BIN].
                    OpenStream(ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadAndWrite, false))
                {
                    StreamCopy.Perform(fs, s, 0x10000);
                    // The stream is cut to the file length, so a longer earlier content leaves no
                    // trailing bytes.
                    s.SetLength(fileLength);
                }
            }
        }

        /// <summary>
        /// Display name, file name and long file name all get the same text, and the extension
        /// comes from Path.GetExtension: "Report.v2.docx" gives ".docx", "Report" gives an empty
        /// string.
        /// </summary>
        private static void SetAttachmentProps(IObjectHolder attachment, string fileName)
        {
            string ext = string.Empty;
            ext = System.IO.Path.GetExtension(fileName);

            attachment[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].
                StringValue = fileName;

            attachment[Attachment.PR_ATTACH_FILENAME].StringValue =
                fileName;
            attachment[Attachment.PR_ATTACH_LONG_FILENAME].StringValue =
                fileName;
            attachment[Attachment.PR_ATTACH_EXTENSION].StringValue = ext;
        }

        /// <summary>
        /// Creates a new OID on the first read and returns that same one until Shutdown resets it.
        /// </summary>
        public OID DocumentId
        {
            get
            {
                if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_DocumentId))
                    return _DocumentId;
                _DocumentId = ApplicationServer.Converters.OID.NewOID();
                return _DocumentId;
            }
        }

        /// <summary>
        /// In design mode the edit action shows the icon of the edited object's category; the base
        /// then sets up the buttons.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            if (_WorkingMode == WorkingMode.DesignMode)
            {
                IAction act = _FindActionByName(ActionEditTemplateName);
                if (act != null)
                {
                    int idx = ObjectModel.DataRepresentation.View.Category.IconManager.GetIconIndex(
                        this.ObjectHolder.Session, this.ObjectHolder.Category, ObjectModel.DataRepresentation.View.Category.IconManager.IconTypes.CategoryObject);
                    act.Image = ObjectModel.DataRepresentation.View.Category.IconManager.ImageList.Images[idx];
                }
            }
            base.InitializeActionsButtons();
        }

        /// <summary>
        /// Import is offered only for a new object in design mode, edit is shown throughout design
        /// mode, and both are hidden in report mode. The base runs last.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            IAction actImport = _FindActionByName(MSWordTemplateInplaceForm.ActionImportTemplateName);
            IAction actEditTemplate = _FindActionByName(MSWordTemplateInplaceForm.ActionEditTemplateName);

            if (_WorkingMode == WorkingMode.DesignMode)
            {
                if (actImport != null)
                {
                    actImport.Visible = false;
                    if (this.IsNew)
                    {
                        actImport.Visible = true;
                    }
                }
                if (actEditTemplate != null)
                {
                    actEditTemplate.Visible = true;
                }
            }
            else
            {
                if (actEditTemplate != null)
                {
                    actEditTemplate.Visible = false;
                }
                if (actImport != null)
                {
                    actImport.Visible = false;
                }
            }
            base.UpdateActionsButtons();
        }

        /// <summary>
        /// Returns null while no action manager exists.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (this._ActionManager == null)
                return null;
            return this._ActionManager.FindAction(name);
        }

        /// <summary>
        /// Lets the user pick a .docx and makes a copy of it the template. Cancelling the dialog
        /// leaves everything unchanged.
        /// </summary>
        private void _ActionImportTemplate_Perform()
        {
            string sourceFullFileName = "";
            string docName = "";
            OpenFileDialog fDialog = new OpenFileDialog();
            fDialog.Filter = "Office Files|*.docx";
            if (fDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            sourceFullFileName = fDialog.FileName;
            docName = System.IO.Path.GetFileNameWithoutExtension(sourceFullFileName);

            // Setting the box fires TextChanged, so the object's DisplayName follows the file name
            // before the name is checked.
            this._TextBox_TemplateName.Text = docName;

            using (new FUIS.SystemWaitCursor())
            {
                // A new object needs a valid name before Word is started; the check trims the box
                // and shows the error icon on failure.
                if (this.IsNew && !this.IsTemplateNameCorrect(false))
                    return;
                if (_WordSession == null)
                    _WordSession = new WinWordSession();
                try
                {
                    // Word events are subscribed only when this call starts the session, so a
                    // running session is not subscribed twice.
                    if (!_WordSession.SessionStarted)
                    {
                        _WordSession.BeginSession();
                        this.AdviseOnWordEvents();
                    }
                    // An existing manager keeps its settings and is only pointed at the current
                    // session.
                    if (this._WordTemplateManager == null)
                        this._WordTemplateManager = new WordTemplateManager(this._WordSession);
                    else
                        this._WordTemplateManager.WordSession = this._WordSession;

                    this._AddToolBar();
                    if (docName.Contains("."))
                        docName = docName + ".docx";
                    // The chosen file is copied into a new temp folder, and that copy is the
                    // document opened in Word.
                    MSWord.Document currentDoc = this.CreateNewTemplate(docName, sourceFullFileName);

                    if (_WordSession.WordApp == null)
                        return;
                    _WordSession.WordApp.Visible = true;
                    _WordSession.WordApp.Activate();
                    currentDoc.Activate();
                    // Marks the document as changed and raises DirtyChanged with the Dirty value
                    // read before the change.
                    bool oldDirty = this.Dirty;
                    _DocumentWasChanged = true;
                    this.RaiseDirtyChanged(oldDirty);
                }
                catch(Exception exc)
                {
                    // Any failure ends the session and shows the exception; it is not rethrown.
                    if (_WordSession != null)
                        _WordSession.EndSession(true);
                    FUIS.ErrorUI.ExceptionForm.ShowException(exc.Message, exc.ToString(), "JalmeZo");
                }
            }
        }

        /// <summary>
        /// Checked before a save. It reloads the attachments, fills an empty name box from
        /// DisplayName, and recovers the template name from a Word attachment when no template file
        /// object is found and the temp document is gone; that recovery also rewrites the
        /// TemplateFileName property. The result is whether the name passes IsTemplateNameCorrect,
        /// and in the recovery case an empty name is allowed.
        /// </summary>
        protected override bool SaveAllowed
        {
            get
            {
                ReloadAttachmentList();
                IObjectHolder wordFile = this.FindFirstWordFile();
                IObjectPropertyHolder templNameProp = this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
                if (templNameProp != null && templNameProp.Exists && string.IsNullOrEmpty(this._TextBox_TemplateName.Text))
                {
                    this._TextBox_TemplateName.Text = templNameProp.StringValue;
                }

                bool isNew = false;
                if (wordFile != null && this.TemplateFileObject == null && !System.IO.File.Exists(this._CurrentDocumentFullName))
                {
                    isNew = wordFile != null;
                    string docName;
                    string docExt;
                    IObjectPropertyHolder wfn = wordFile[Attachment.PR_ATTACH_FILENAME];
                    ParseFileName(wfn.StringValue, out docName, out docExt);
                    this._TextBox_TemplateName.Text = docName;
                    this.ObjectHolder[ReportWinWord.Attributes.TemplateFileName.Tag].StringValue = wfn.StringValue;
                }
                
                if (!this.IsTemplateNameCorrect(isNew))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Finds the attachment whose file name equals fileName exactly, with case; null when none
        /// matches or the list could not be read.
        /// </summary>
        private IObjectHolder GetAttachFile(string fileName)
        {
            if (this.AttachmentList != null)
            {
                for (int i = 0; i < _AttachmentList.Length; i++)
                {
                    IObjectPropertyHolder attFN = _AttachmentList[i][Attachment.PR_ATTACH_FILENAME];
                    if (attFN != null && attFN.Exists && attFN.StringValue == fileName)
                        return _AttachmentList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// A FileReportOID that is set wins and opens that object, caching it in
        /// _TemplateFileObject; otherwise the attachment named by the TemplateFileName property is
        /// used. Null when neither applies.
        /// </summary>
        private IObjectHolder TemplateFileObject
        {
            get
            {
                if(!DS.OIDExtensions.IsEmptyOrUnspecified(this.FileReportOID))
                {
                    this._TemplateFileObject = this.ObjectHolder.Session.OpenObject(this.FileReportOID);
                    return this._TemplateFileObject;
                }

                IObjectPropertyHolder WordFileName =
                this.ObjectHolder[ReportWinWord.Attributes.TemplateFileName.Tag];

                if (WordFileName != null && WordFileName.Exists)
                {
                    return this.GetAttachFile(WordFileName.StringValue);
                }

                return null;
            }
        }

        /// <summary>
        /// Attachment named by the TemplateSettingsFileName property, or null when the property is
        /// missing or no attachment has that name.
        /// </summary>
        private IObjectHolder SettingsFileObject
        {
            get
            {
                IObjectPropertyHolder WordSettingsFileName =
                (IObjectPropertyHolder)this.ObjectHolder[ReportWinWord.Attributes.TemplateSettingsFileName.Tag];

                if (WordSettingsFileName != null && WordSettingsFileName.Exists)
                {
                    return this.GetAttachFile(WordSettingsFileName.StringValue);
                }

                return null;
            }
        }

        /// <summary>
        /// Looked up once and cached; an ArgumentException is thrown when the category cannot be
        /// found.
        /// </summary>
        private ICategoryDescriptionHolder AttachementCategory
        {
            get
            {
                if (this._AttachementCategory == null)
                {
                    ICategoryDescriptionHolder[] catHolders
                        = this.ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Attachment.CategoryOID });
                    if (catHolders != null && catHolders.Length != 0 && catHolders[0] != null)
                        this._AttachementCategory = catHolders[0];
                }
                if (this._AttachementCategory == null)
                    throw new ArgumentException("Немогу найти категорию Вложенные файлы");
                return this._AttachementCategory;
            }
        }

        /// <summary>
        /// Opened lazily and cached. A missing container shows a message box and returns null
        /// without caching, so the next read tries again.
        /// </summary>
        private IObjectHolder[] AttachmentList
        {
            get
            {
                if (this._AttachmentList != null)
                    return this._AttachmentList;
                this._AttachmentContainer = this.ObjectHolder[ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS].OpenChildrenObjectsContainer();
                if (this._AttachmentContainer == null)
                {
                    System.Windows.Forms.MessageBox.Show("Не найден контейнер вложенных файлов");
                    return null;
                }
                this._AttachmentList = this._AttachmentContainer.QueryObjects(0, false);
                return this._AttachmentList;
            }
        }

        /// <summary>
        /// Disposes the cached container and queries again, so attachments created by a save are
        /// seen; SaveAllowed, LoadTemplate and SaveCompleted call it before reading attachments.
        /// </summary>
        private void ReloadAttachmentList()
        {
            if (this._AttachmentContainer != null)
                this._AttachmentContainer.Dispose();
            this._AttachmentContainer = null;
            this._AttachmentList = null;
            this._AttachmentList = this.AttachmentList;
        }

        /// <summary>
        /// Report mode ignores _DocumentWasChanged and reports only the base state.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                if (_WorkingMode == WorkingMode.ReportMode)
                    return base.Dirty;
                return _DocumentWasChanged || base.Dirty;
            }
        }

        /// <summary>
        /// Reopens a template that is already on disk and loads its settings. It works only when
        /// the file at _CurrentDocumentFullName exists, and both callers pass that same path. A
        /// missing .xml is created from cleared settings, so the document never opens without one.
        /// </summary>
        private MSWord.Document _LoadTemplateFromFile(string fileName)
        {
            if (this._WordSession == null || this._WordSession.WordApp == null)
                return null;
            object missing = System.Reflection.Missing.Value;
            if (System.IO.File.Exists(this._CurrentDocumentFullName))
            {
                MSWord.Document doc = this._WordSession.OpenDocument(fileName, false);
                string tmpStr2 = this._GetXMLFileName(fileName);
                if (!System.IO.File.Exists(tmpStr2))
                {
                    this._WordTemplateManager.Clear();
                    this._WordTemplateManager.Save(tmpStr2);
                    return doc;
                }
                this._WordTemplateManager.Load(tmpStr2);
                return doc;
            }
            return null;
        }

        /// <summary>
        /// Returns the first attachment with a file name and a .doc or .docx extension, compared in
        /// lower case, that is not the object TemplateFileObject returns; null when there is none.
        /// </summary>
        private IObjectHolder FindFirstWordFile()
        {
            if (this.AttachmentList != null)
            {
                for (int i = 0; i < _AttachmentList.Length; i++)
                {
                    IObjectPropertyHolder ext = _AttachmentList[i][Attachment.PR_ATTACH_EXTENSION];
                    IObjectPropertyHolder fName = _AttachmentList[i][Attachment.PR_ATTACH_FILENAME];
                    if (fName != null && fName.Exists && ext != null && ext.Exists)
                    {
                        string extS = ext.StringValue.ToLower();
                        if (extS == ".doc" || extS == ".docx")
                        {
                            // TemplateFileObject is read again for each candidate attachment.
                            if (!ReferenceEquals(_AttachmentList[i], this.TemplateFileObject))
                                return _AttachmentList[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Matches by file name only, ignoring case and folders: "Invoice.docx" matches
        /// "C:\In\INVOICE.DOCX". Returns the first match, or null when nothing matches or there is
        /// no list.
        /// </summary>
        private string _FindTemplateFile(string templateFileName, string[] sourceFiles)
        {
            string foundName = null;
            if (sourceFiles != null)
            {
                string templName = System.IO.Path.GetFileName(templateFileName);
                for (int i = 0; i < sourceFiles.Length; i++)
                {
                    if (string.Compare(System.IO.Path.GetFileName(sourceFiles[i]), templName, true) == 0)
                    {
                        foundName = sourceFiles[i];
                        break;
                    }
                }
            }
            return foundName;
        }

        /// <summary>
        /// Finds or creates the template document in Word. In design mode a temp copy still on disk
        /// is reopened first. Otherwise the name comes from the TemplateFileName property, the
        /// first Word attachment, the display name, the name box or a default, in that order. An
        /// existing object then takes the file from SourceReportFiles or its attachment, and the
        /// settings from the settings attachment. Design mode falls back to a new blank template;
        /// report mode throws when a needed file is missing.
        /// </summary>
        private MSWord.Document LoadTemplate()
        {
            if (this._WordSession == null || this._WordSession.WordApp == null)
                return null;

            MSWord.Document doc = null;
            object missing = System.Reflection.Missing.Value;

            if (this._WorkingMode == WorkingMode.DesignMode)
            {
                doc = this._LoadTemplateFromFile(this._CurrentDocumentFullName);
                if (doc != null)
                    return doc;
            }
            string templateName = string.Empty;

            IObjectPropertyHolder tempFNProp =
                this.ObjectHolder[ReportWinWord.Attributes.TemplateFileName.Tag];

            IObjectPropertyHolder tempSNProp =
                this.ObjectHolder[ReportWinWord.Attributes.TemplateSettingsFileName.Tag];

            IObjectPropertyHolder nameProp =
                this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];

            IObjectPropertyHolder dontTruncateLongStringsProp =
                this.ObjectHolder[ReportWinWord.Attributes.DoNotTruncateLongStrings.Tag];

            // The flag from the object's property is applied after the settings file is loaded, so
            // the property value is what the manager ends up with.
            bool dontTruncateLongStrings = false;

            if (dontTruncateLongStringsProp != null && dontTruncateLongStringsProp.Exists)
            {
                dontTruncateLongStrings = dontTruncateLongStringsProp.BoolValue;
            }

            if (tempFNProp != null && tempFNProp.Exists)
            {
                templateName = tempFNProp.StringValue;
            }

            else
            {
                // Without the property, the first Word attachment is adopted: its name fills the
                // name box through TextChanged and is written back to the TemplateFileName
                // property.
                this.ReloadAttachmentList();
                IObjectHolder wordFile = this.FindFirstWordFile();
                if (wordFile != null)
                {
                    templateName = wordFile[Attachment.PR_ATTACH_FILENAME].StringValue;
                    string docName;
                    string docExt;
                    ParseFileName(templateName, out docName, out docExt);
                    this._TextBox_TemplateName.Text = docName;
                    this.ObjectHolder[ReportWinWord.Attributes.TemplateFileName.Tag].StringValue = templateName;
                }
            }

            // Fallback order for a name: DisplayName, then the name box, then the default resource
            // name.
            if (string.IsNullOrEmpty(templateName))
            {
                if (nameProp != null && nameProp.Exists)
                {
                    templateName = nameProp.StringValue;
                }
                else if (!string.IsNullOrEmpty(this._TextBox_TemplateName.Text))
                {
                    templateName = this._TextBox_TemplateName.Text;
                }
                else
                {
                    templateName = Resources.DefaultDocumentName;
                }
                if (templateName.Contains("."))
                    templateName = templateName + ".docx";
            }

            if (!this.IsNew)
            {
                // A file in SourceReportFiles with the same name takes precedence over the stored
                // attachment.
                string foundFullPathToTemplateFile = this._FindTemplateFile(templateName, this.SourceReportFiles);
                IObjectHolder templateFile = this.TemplateFileObject;
                IObjectHolder settingsTemplateFile = this.SettingsFileObject;
                // doc is null at this point, since a reopened copy has already been returned, so
                // the file is opened only when the TemplateFileName property exists.
                if (doc == null && tempFNProp != null && tempFNProp.Exists)
                {
                    string fileName = null;
                    bool deleteAfterClose;
                    if (!string.IsNullOrEmpty(foundFullPathToTemplateFile))
                    {
                        fileName = foundFullPathToTemplateFile;
                        if (!System.IO.File.Exists(foundFullPathToTemplateFile))
                        {
                            System.Windows.Forms.MessageBox.Show(foundFullPathToTemplateFile);
                        }
                    }
                    else
                    {
                        // Otherwise the attachment's bytes are copied into a file with the stored
                        // name in a new temp folder; without an attachment, report mode throws
                        // MissingTemplateDocFile.
                        fileName = System.IO.Path.Combine(Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "WORD"), tempFNProp.StringValue);
                        if (templateFile != null)
                        {
                            using (System.IO.FileStream fs = System.IO.File.OpenWrite(fileName))
                            {
                                using (System.IO.Stream stm = StreamAccessOptimizer.WrapStream(this.ObjectHolder.Session.ObjectDataManager.UpdateBinaryStream(templateFile.Id, Attachment.PR_ATTACH_DATA_BIN, ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
                                    StreamCopy.Perform(stm, fs, 0xFFFF);
                            }
                        }
                        else if (this._WorkingMode == WorkingMode.ReportMode)
                            throw new ApplicationException(Resources.MissingTemplateDocFile);
                    }
                    deleteAfterClose = true;
                    if (this.ReportMode == ReportModeEnum.SaveToFile)
                        deleteAfterClose = false;
                    doc = _WordSession.OpenDocument(fileName, false);
                    // The path is recorded at once, because XMLFileFullName below derives the
                    // settings path from it.
                    _CurrentDocumentFullName = doc.FullName;
                }
                // The settings attachment is copied to the .xml beside the document and loaded;
                // report mode cannot go on without it.
                if (settingsTemplateFile != null)
                {
                    using (System.IO.FileStream fs = System.IO.File.OpenWrite(this.XMLFileFullName))
                    {
                        using (System.IO.Stream stm = StreamAccessOptimizer.WrapStream(this.ObjectHolder.Session.ObjectDataManager.UpdateBinaryStream(settingsTemplateFile.Id, Attachment.PR_ATTACH_DATA_BIN, ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
                            StreamCopy.Perform(stm, fs, 0xFFFF);
                    }
                    this._WordTemplateManager.Load(this.XMLFileFullName);

                    // Загрузка настроек отсутствия усечения длинных строк из атрибута шаблона

                    this._WordTemplateManager.DontTruncateLongStrings = dontTruncateLongStrings;
                }
                else if (this._WorkingMode == WorkingMode.ReportMode)
                    throw new ApplicationException(Resources.MissingTemplateXMLFile);
            }

            // Only design mode falls back to a blank template, so report mode can return null
            // here, for example for a new object.
            if (doc == null && this._WorkingMode == WorkingMode.DesignMode)
            {
                doc = CreateNewTemplate(templateName);
            }

            return doc;
        }

        /// <summary>
        /// Opens the template in Word for editing, after the same name check, session start, event
        /// subscription and toolbar setup as the import. A document that Word already has open is
        /// reused; otherwise LoadTemplate finds or creates one.
        /// </summary>
        private void _ActionEditTemplate_Perform()
        {
            using (new FUIS.SystemWaitCursor())
            {
                if (this.IsNew && !this.IsTemplateNameCorrect(false))
                    return;
                if (_WordSession == null)
                    _WordSession = new WinWordSession();
                try
                {
                    if (!_WordSession.SessionStarted)
                    {
                        _WordSession.BeginSession();
                        this.AdviseOnWordEvents();
                    }
                    if (this._WordTemplateManager == null)
                        this._WordTemplateManager = new WordTemplateManager(this._WordSession);
                    else
                        this._WordTemplateManager.WordSession = this._WordSession;

                    this._AddToolBar();

                    MSWord.Document currentDoc = GetCurrentDocument();
                    if (currentDoc == null)
                        currentDoc = LoadTemplate();

                    if (_WordSession.WordApp == null)
                        return;
                    _WordSession.WordApp.Visible = true;
                    _WordSession.WordApp.Activate();
                    currentDoc.Activate();
                    bool oldDirty = this.Dirty;
                    _DocumentWasChanged = true;
                    this.RaiseDirtyChanged(oldDirty);
                }
                catch(Exception exc)
                {
                    if (_WordSession != null)
                        _WordSession.EndSession(true);
                    FUIS.ErrorUI.ExceptionForm.ShowException(exc.Message, exc.ToString(), "JalmeZo");
                }
            }
        }

        /// <summary>
        /// After a save the attachment list is reloaded, and the saved name and check box values
        /// become the baseline for later change reports.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            this.ReloadAttachmentList();
            IObjectPropertyHolder propDisplayName = this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
            if (propDisplayName != null && propDisplayName.Exists)
            {
                _OldDisplayName = propDisplayName.StringValue;

                this._TextBox_TemplateName.Text = propDisplayName.StringValue;
            }

            // Сохранение последних настроек отсутствия усечения длинных строк
            this._OldDisplayName = this._TextBox_TemplateName.Text;
            this._UseClientEngine = this._UseClientEngineCheckBox.Checked;
            this._DontTruncateStrings = this._CheckBoxDontTruncateStrings.Checked;
            this._ResultIntoPDF = this._ResultInPDFCheckBox.Checked;

            // The changed flag is cleared only once Word no longer has the template open; while it
            // is open the form stays dirty.
            if (this.GetCurrentDocument() == null)
            {
                bool oldDirty = this.Dirty;
                _DocumentWasChanged = false;
                this.RaiseDirtyChanged(oldDirty);
            }

            // Clears any name error left from validation.
            this._ErrorProvider.SetError(this._TextBox_TemplateName, null);
        }

        /// <summary>
        /// Moves a temp file to newFileName plus its own extension in the same folder, updates
        /// fullFileName, and stores the file: in a new attachment for a new object or a null
        /// attachObject, otherwise in attachObject. With no file on disk an existing attachment is
        /// only renamed, keeping its extension. The fileNameTag property is set whenever a file
        /// existed or the property already did. Example: no file, property "Old.docx", attachment
        /// extension ".docx" and newFileName "Invoice" make both the attachment and the property
        /// "Invoice.docx".
        /// </summary>
        private void SaveFileToAttach(ref string fullFileName,
            string newFileName, IObjectHolder attachObject, TPropertyTag fileNameTag)
        {
            System.IO.FileInfo fInfo = null;
            bool isNewAttach = false;

            string fileExt = string.Empty;

            bool fileExists = false;

            if (System.IO.File.Exists(fullFileName))
            {
                fileExists = true;
                fInfo = new System.IO.FileInfo(fullFileName);
                // The new name keeps the file's own extension: "C:\Temp\x\Report.docx" with
                // "Invoice" becomes "C:\Temp\x\Invoice.docx".
                string tmpStr = fInfo.DirectoryName + "\\" + newFileName + fInfo.Extension;
                fInfo.MoveTo(tmpStr);
                fullFileName = fInfo.FullName;
                fileExt = fInfo.Extension;
                if (this.ObjectHolder.IsNew || attachObject == null)
                {
                    using (IObjectHolder newAttach = this.ObjectHolder.CreateObject(
                                this.ObjectHolder.Category[ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS], this.ObjectHolder.Category[ApplicationServer.Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS].ContainedCategory))
                    {
                        SetAttachmentProps(newAttach, fInfo);
                        newAttach.SaveChanges();
                        // isNewAttach keeps the branch below from writing the same file into
                        // attachObject a second time.
                        isNewAttach = true;
                    }
                }
            }

            if (!isNewAttach && attachObject != null)
            {
                if (fInfo != null)// set props from scanned file
                {
                    SetAttachmentProps(attachObject, fInfo);
                }

                else// rename attach
                {
                    // Without a file, the extension is taken from the attachment so the renamed
                    // attachment keeps it.
                    IObjectPropertyHolder attachExt = attachObject[Attachment.PR_ATTACH_EXTENSION];
                    if (attachExt != null && attachExt.Exists)
                    {
                        fileExt = attachExt.StringValue;
                    }
                    SetAttachmentProps(attachObject, newFileName + fileExt);
                }
                attachObject.SaveChanges();
            }

            IObjectPropertyHolder prop = this.ObjectHolder[fileNameTag];
            bool nameEpxists = prop != null && prop.Exists;
            // When neither a file nor the attachment gave an extension, it is parsed from the
            // stored property value.
            if (nameEpxists && string.IsNullOrEmpty(fileExt))
            {
                string newName;
                ParseFileName(prop.StringValue, out newName, out fileExt);
            }
            if (fileExists || nameEpxists)
            {
                this.ObjectHolder[fileNameTag].StringValue = newFileName + fileExt;
            }
        }

        /// <summary>
        /// Splits at the last '.': "report.v2.docx" gives "report.v2" and ".docx"; "readme" gives
        /// "readme" and an empty extension.
        /// </summary>
        private static void ParseFileName(string fileName, out string name, out string extension)
        {
            extension = string.Empty;
            name = fileName;
            int lastPointIdx = fileName.LastIndexOf('.');
            if (lastPointIdx >= 0)
            {
                extension = fileName.Substring(lastPointIdx);
                name = fileName.Remove(lastPointIdx);
            }
        }

        /// <summary>
        /// Report mode saves only the base properties. Design mode renames and attaches the
        /// settings file first and the document second, both after the name box, and reopens the
        /// document in Word if it was open.
        /// </summary>
        protected override void SaveRoutine()
        {
            if (this._WorkingMode == WorkingMode.ReportMode)
            {
                base.SaveRoutine();
                return;
            }

            // The settings path is pinned before the document is renamed, because XMLFileFullName
            // would otherwise derive it from the new document name; SaveFileToAttach then updates
            // the pinned path to the renamed .xml.
            _XMLFileFullName = this.XMLFileFullName;

            this.SaveFileToAttach(
                ref _XMLFileFullName, this._TextBox_TemplateName.Text,
                this.SettingsFileObject, ReportWinWord.Attributes.TemplateSettingsFileName.Tag);

            // сохраняю документ если он существует
            MSWord.Document gotDoc = null;
            // An open document is closed with saving, so its latest content is on disk before the
            // file is moved and read.
            if (System.IO.File.Exists(this._CurrentDocumentFullName))
            {
                gotDoc = GetCurrentDocument();
                if (gotDoc != null)
                {
                    this._CloseCurrentWordDocument(true);
                }
            }

            this.SaveFileToAttach(
                ref _CurrentDocumentFullName, this._TextBox_TemplateName.Text,
                this.TemplateFileObject, ReportWinWord.Attributes.TemplateFileName.Tag);

            // Reopening goes through _LoadTemplateFromFile, which derives the .xml from the
            // renamed document and so loads the renamed settings file.
            if (gotDoc != null)
                this._LoadTemplateFromFile(this._CurrentDocumentFullName);
            base.SaveRoutine();
        }

        /// <summary>
        /// Renames an attachment to name, extension included, and saves it; a null attachment is
        /// ignored.
        /// </summary>
        private void SetAttachName(IObjectHolder attachObject, string name)
        {
            if (attachObject == null)
                return;
            string ext = System.IO.Path.GetExtension(name);

            attachObject[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = name;
            attachObject[Attachment.PR_ATTACH_FILENAME].StringValue = name;
            attachObject[Attachment.PR_ATTACH_LONG_FILENAME].StringValue = name;
            attachObject[Attachment.PR_ATTACH_EXTENSION].StringValue = ext;
            attachObject.SaveChanges();
        }

        /// <summary>
        /// In design mode with Word running, the form answers the shutdown request itself;
        /// otherwise the base decides.
        /// </summary>
        public override Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.ShutdownStatus QueryShutdown(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.ShutdownMode shutdownMode)
        {
            if (_WorkingMode == WorkingMode.DesignMode && this._WordSession != null && this._WordSession.WordApp != null)
            {
                switch (shutdownMode)
                {
                    // Asks only when Dirty. Cancel aborts the shutdown; Yes closes the document
                    // with saving, then saves the object and aborts if that fails; No goes
                    // straight on to closing.
                    case ShutdownMode.QuerySaveChanges:
                        if (this.Dirty)
                        {
                            DialogResult result = MessageBox.Show(this, Resources.SaveChanges_Question, this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (result == DialogResult.Cancel)
                                return ShutdownStatus.UserCancel;
                            if (result == DialogResult.Yes)
                            {
                                this._CloseCurrentWordDocument(true);
                                if (this.ObjectSite.SaveObject() == ActionStatus.Failed)
                                    return ShutdownStatus.UserCancel;
                            }
                        }
                        goto default;
                    // Saves without asking, through the same close and save as a Yes answer.
                    case ShutdownMode.SaveChanges:
                        this._CloseCurrentWordDocument(true);
                        if (this.ObjectSite.SaveObject() == ActionStatus.Failed)
                            return ShutdownStatus.UserCancel;
                        goto default;
                    // Every path that does not abort ends here: the document is closed without
                    // saving, which does nothing when it was already closed above, and the session
                    // ends with true only when Word has no documents left.
                    default:
                        if (this._WordSession.WordApp != null && this._WordSession.SessionStarted)
                        {
                            this._CloseCurrentWordDocument(false);
                            this._WordSession.EndSession(this._WordSession.WordApp.Documents.Count == 0);
                        }
                        return ShutdownStatus.Done;
                }
            }
            else
                return base.QueryShutdown(shutdownMode);
        }

        /// <summary>
        /// Closes the template if Word still has it open; save decides whether its changes are
        /// written.
        /// </summary>
        private void _CloseCurrentWordDocument(bool save)
        {
            MSWord.Document cDoc = GetCurrentDocument();
            if (cDoc != null)
            {
                object isSave = save;
                object missing = System.Reflection.Missing.Value;
                cDoc.Close(ref isSave, ref missing, ref missing);
            }
        }

        /// <summary>
        /// Releases everything in a fixed order. Handlers are detached first, so clearing the
        /// controls reports no change; then the design-mode temp folder is deleted, the attribute
        /// form closed, attachments disposed, the open document closed with saving, the manager
        /// cleared, and the session ended and released. base.Shutdown runs last.
        /// </summary>
        public override void Shutdown()
        {
            // A new delegate to the same method on the same target removes the earlier
            // subscription.
            this._TextBox_TemplateName.TextChanged -= new EventHandler(this._TextBox_TemplateName_TextChanged);
            this._CheckBoxDontTruncateStrings.CheckedChanged -= new EventHandler(this._CheckBoxDontTruncateStrings_CheckedChanged);
            this._UseClientEngineCheckBox.CheckedChanged -= new EventHandler(this._UseClientEngineCheckBox_CheckedChanged);
            this._ResultInPDFCheckBox.CheckedChanged -= new EventHandler(this._ResultInPDFCheckBox_CheckedChanged);
            _TextBox_TemplateName.Clear();
            _InsertFieldButton = null;
            _InsertParentFieldNutton = null;
            _DontTruncateStrings = false;
            _UseClientEngine = false;
            _ResultIntoPDF = false;
            try
            {
                // The whole temp folder is deleted, taking the document and its .xml with it;
                // errors here are ignored.
                if (System.IO.File.Exists(this._CurrentDocumentFullName) && _WorkingMode == WorkingMode.DesignMode)
                {
                    System.IO.FileInfo fInfo = new System.IO.FileInfo(this._CurrentDocumentFullName);
                    System.IO.Directory.Delete(fInfo.DirectoryName, true);
                }
            }
            catch
            { }
            try
            {
                if (this._AttributeTreeViewForm != null)
                {
                    // The form runs on its own thread, so Close is called through
                    // SynchronizeInvoker when invoking is required.
                    if (this._AttributeTreeViewForm.InvokeRequired)
                    {
                        Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this._AttributeTreeViewForm, delegate() { this._AttributeTreeViewForm.Close(); });
                    }
                    else
                        this._AttributeTreeViewForm.Close();
                    this._AttributeTreeViewForm = null;
                }
            }
            catch
            { }

            // Disposes the attachments container and nulls the field; the list is dropped too, so
            // the next read queries again.
            Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref this._AttachmentContainer);
            this._AttachmentList = null;
            this._DocumentId = ApplicationServer.Converters.OID.Unspecified;

            if (this.GetCurrentDocument() != null)
            {
                _CloseCurrentWordDocument(true);
            }
        	this._CurrentDocumentFullName = null;
            this._DocumentWasChanged = false;

            if (this._WordTemplateManager != null)
                this._WordTemplateManager.Clear();

            // Only design mode removes the toolbar and ends the session, quitting only when no
            // documents are left; the session is released in both modes.
            if (this._WordSession != null)
            {
                if (this._WordSession.WordApp != null && _WorkingMode == WorkingMode.DesignMode)
                {
                    this._WordSession.RemoveToolbar(Resources.ToolbarName);
                    bool quit = this._WordSession.WordApp.Documents.Count == 0;
                    this._WordSession.EndSession(quit);
                }
                this._WordSession.Release();
            }
            this._WordSession = null;
            this._ErrorProvider.Clear();
            this._XMLFileFullName = string.Empty;
            this._WordTemplateManager = null;
            this._TemplateFileObject = null;
            base.Shutdown();
        }

        /// <summary>
        /// Splits a path after each backslash, keeping the backslash on each piece: "a\b\c" gives
        /// "a\", "b\" and "c". An empty path gives an empty array.
        /// </summary>
        private string[] _ConvertPathToArray(string path)
        {
            List<string> retArray = new List<string>();
            int i = 0;
            while (i < path.Length)
            {
                int pos = path.IndexOf('\\', i);
                if (pos < 0)
                    pos = path.Length - 1;
                string val = path.Substring(i, pos - i + 1);
                retArray.Add(val);
                i = pos + 1;
            }
            return retArray.ToArray();
        }

        /// <summary>
        /// Joins two arrays with path1 first; for sizing the list, a null array counts as length
        /// zero.
        /// </summary>
        private string[] _ConcatPaths(string[] path1, string[] path2)
        {
            int len1 = path1 != null ? path1.Length : 0;
            int len2 = path2 != null ? path2.Length : 0;
            List<string> retList = new List<string>(len1 + len2);
            retList.AddRange(path1);
            retList.AddRange(path2);
            return retList.ToArray();
        }

        /// <summary>
        /// Maps ascending and descending to the DS constants; None or any other value throws, so
        /// callers check for None first.
        /// </summary>
        private short _ToDSSortOrder(FieldSortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case FieldSortOrder.Ascending:
                    return DS.TABLE_SORT_ASCEND.ConstVal;
                case FieldSortOrder.Descending:
                    return DS.TABLE_SORT_DESCEND.ConstVal;
                default:
                    throw new ApplicationException("Invalid sort order direction");
            }
        }

        /// <summary>
        /// Fills the template's form fields: each field of the settings gets the value of its
        /// attribute path, read by the extractor with the field's options (numbers in words,
        /// format, currency symbol), in every form field of the document that carries one of its
        /// names.
        /// </summary>
        private void _FillTemplateFields(MSWord.Document templateDoc, ValueExtractor2 valueExtractor)
        {
            WordDocumentHelper documentHelper = new WordDocumentHelper(templateDoc);
            // Uses the manager's long-string setting, which LoadTemplate sets from the object's
            // property.
            documentHelper.DontTruncateLongStrings = this._WordTemplateManager.DontTruncateLongStrings;
            foreach (FieldInfo fieldInfo in this._WordTemplateManager.TemplateFieldSettings.Fields)
            {
                string value = valueExtractor.GetValue(fieldInfo.CategoriesUniqueNames, fieldInfo.AttributeUniqueNames,
                    fieldInfo.NumbersInWords, fieldInfo.CustomFormat, fieldInfo.InsertCurrencySymbol);
                foreach (string fieldName in fieldInfo.TemplateFieldNames)
                {
                    // A template field name with no form field in the document is skipped.
                    MSWord.FormField field = documentHelper.GetFieldByName(fieldName);
                    if (field != null)
                        documentHelper.FillField(field, value);
                }
            }
        }

        /// <summary>
        /// For each table definition, the Word table of that name gets one new row per object the
        /// extractor returns. The marker row is the first cell found, column by column, whose text
        /// matches a field's first attribute name or its backslash-joined path; its cells name the
        /// attribute shown in each column. Values go into rows appended at the end, with the marker
        /// cell's paragraph format, and then the marker row and the table name row are deleted.
        /// Without a marker row the table is left as it is.
        /// </summary>
        private void _FillTemplateTables(MSWord.Document templateDoc, ValueExtractor2 valueExtractor)
        {
            TabularFieldInfo[] tables = _WordTemplateManager.TemplateFieldSettings.Tables;
            if (tables == null || tables.Length == 0)
                return;

            WordDocumentHelper doc = new WordDocumentHelper(templateDoc);

            object missing = System.Reflection.Missing.Value;
            foreach (TabularFieldInfo tabInfo in tables)
            {
                // получаю таблицу по его имени
                string tableName = tabInfo.TableName;
                MSWord.Table tab = doc.GetTableByName(tableName, true);
                if (tab != null)
                {
                    WordTableHelper currTable = new WordTableHelper(tab);
                    MSWord.Row tableNameRow;

                    SortedDictionary<int, SortInfo> sortInfoByIndex = new SortedDictionary<int, SortInfo>();

                    // The row returned here holds the table's name and is deleted after filling.
                    currTable.GetTableName(out tableNameRow);

                    // определяю строку ключей
                    // строка ключей получается из названий атрибутов
                    // все атрибуты должны иметь одниакововые иерархические имена по длине
                    int attrRow = -1;

                    // Fields without a category name are skipped, both for the marker search and
                    // for sorting.
                    foreach (TableFieldSettings currField in tabInfo.Fields)
                    {
                        if (currField.CategoryUniqueNames.Length < 1)
                        {
                            continue;
                        }
                        string attribUnioNameArray = string.Empty;
                        // The backslash path is built only for paths of two or more names, e.g.
                        // "Client" and "Name" give "Client\Name"; a single name is compared as it
                        // is.
                        if (currField.AttributeUniqueNames.Length > 1)
                        {
                            for (int j = 0; j < currField.AttributeUniqueNames.Length; j++)
                            {
                                if (j == 0)
                                {                                    
                                    attribUnioNameArray = currField.AttributeUniqueNames[0];
                                }
                                else
                                {
                                    attribUnioNameArray = string.Format("{0}\\{1}", 
                                        attribUnioNameArray, currField.AttributeUniqueNames[j]);
                                }
                            }
                        }

                        // The search runs only until some field has found a marker row; that row
                        // then serves every field.
                        if (attrRow == -1)
                        {
                            for (int i = 1; i <= currTable.TableColumnCount; i++)
                            {
                                if (attrRow != -1)
                                {
                                    break;
                                }

                                for (int j = 1; j <= currTable.TableRowCount; j++)
                                {
                                    string cutCellText = string.Empty;
                                    MSWord.Cell cell;
                                    // A cell that cannot be fetched is skipped, and an error while
                                    // comparing its text is ignored.
                                    try
                                    {
                                        cell = currTable.GetTableCell(j, i);
                                    }
                                    catch { continue; }
                                    if (cell != null)
                                    {
                                        cutCellText = TemplateFieldSettings.RemoveSepator(cell.Range.Text, '$');
                                        try
                                        {
                                            if (string.Compare(currField.AttributeUniqueNames[0], cutCellText) == 0)
                                            {
                                                attrRow = j;
                                                break;
                                            }
                                            else
                                            {
                                                if (currField.AttributeUniqueNames.Length > 1 &&
                                                    string.Compare(attribUnioNameArray, cutCellText) == 0)
                                                {                                                    
                                                    attrRow = j;
                                                    break;
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }

                            }
                        }

                        // Only fields with a sort index of zero or more and an order other than
                        // None are sorted. Their attribute is looked up by the first category and
                        // attribute name, and a repeated index keeps the last field.
                        if (currField.SortIndex >= 0 &&
                            currField.SortOrder != FieldSortOrder.None)
                        {                            
                            SortInfo sinfo = new SortInfo();
                            sinfo.Order.Order = _ToDSSortOrder(currField.SortOrder);
                            ICategoryDescriptionHolder category = this.Session.CategoriesManager.FindCategories(new string[] { currField.CategoryUniqueNames[0] })[0];
                            if (category != null)
                            {
                                IAttributeDescriptionHolder attr = category[currField.AttributeUniqueNames[0]];
                                if (attr != null)
                                {
                                    sinfo.Tag = attr.Tag;
                                    sortInfoByIndex[currField.SortIndex] = sinfo;
                                }
                                
                            }                            

                        }
                    }

                    // The array length equals the number of sort entries, and the entries are
                    // written one after another in ascending sort index order, so the indexes
                    // may start anywhere and have gaps.
                    if (sortInfoByIndex.Count > 0)
                    {
                        SortOrderSet sortOrder = new SortOrderSet();
                        sortOrder.SortOrders = new DS.SortOrder[sortInfoByIndex.Count];
                        int i = -1;
                        foreach (KeyValuePair<int, SortInfo> row in sortInfoByIndex)
                        {
                            i++;
                            sortOrder.SortOrders[i].Order = row.Value.Order.Order;

                            // A tag of type DS.ptOID is sorted through an ObjectSortTag on
                            // DisplayName; any other tag sorts on its own value.
                            if (row.Value.Tag.Type == DS.ptOID.ConstVal)
                            {
                                var ObjectTag = new DS.ObjectSortTag(row.Value.Tag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                                sortOrder.SortOrders[i].SortProperty.SetObjectPropertyTag(ObjectTag);
                            }
                            else
                                sortOrder.SortOrders[i].SortProperty.SetPropertyTag(row.Value.Tag);
                        }
                        valueExtractor.SortOrderInfo = sortOrder;
                    }

                    OID[] valueOIDs = valueExtractor.GetValueOIDs(tabInfo.CategoriesUniqueNames, tabInfo.AttributeUniqueNames);
                    // The sort order is cleared after each query, so the next table is not sorted
                    // by this one's order.
                    valueExtractor.SortOrderInfo = null;

                    // заполняем таблицу данными:
                    //  вычисляем колличество строк в базе
                    //  добавляем необходимое количество строк в таблицу
                    //  если оно больше 0

                    Dictionary<string, TableFieldSettings> settingList =
                        new Dictionary<string, TableFieldSettings>();
                    // Field settings keyed by the backslash-joined attribute path, which is what
                    // the marker cells hold; a later field with the same path replaces an earlier
                    // one.
                    for (int i = 0; i < tabInfo.Fields.Length; i++)
                    {
                        TableFieldSettings setting = tabInfo.Fields[i];
                        string[] sArr = setting.AttributeUniqueNames;
                        if (sArr != null)
                        {
                            string unionatedAttrNames = string.Empty;
                            for (int j = 0; j < sArr.Length; j++)
                            {
                                if (!string.IsNullOrWhiteSpace(unionatedAttrNames))
                                    unionatedAttrNames += "\\";
                                unionatedAttrNames += sArr[j];
                            }
                            settingList[unionatedAttrNames] = setting;
                        }
                    }
                    if (attrRow == -1)
                        continue;
                    MSWord.Row attributeRow = tab.Rows[attrRow];
                    if(valueOIDs != null)
                    {                        
                        for (int rowI = 0; rowI < valueOIDs.Length; rowI++)
                        {                           
                            // Rows.Add with Missing appends a row at the end of the table, below
                            // the marker row.
                            MSWord.Row newRow = tab.Rows.Add(ref missing);
                            // Each row object gets its own extractor, so that row's values are
                            // read for that object.
                            OID CurrentOid = valueOIDs[rowI];

                            // extractor stuff
                            ValueExtractor2 extractor =
                                new ValueExtractor2(this.ObjectHolder.Session.Session, CurrentOid, this._ContainerTag, this._ContentsRestriction);

                            // заполняем строку
                            for (int j = 0; j < tab.Columns.Count; j++)
                            {
                                MSWord.Cell cell = currTable.GetTableCell(attrRow, j + 1);
                                string cutCellText = TemplateFieldSettings.RemoveSepator(cell.Range.Text, '$');
                                TableFieldSettings tableFieldSetting;
                                // A column whose marker text names no field stays empty in the new
                                // row.
                                if (settingList.TryGetValue(cutCellText, out tableFieldSetting))
                                {
                                    string fieldValue =
                                        extractor.GetValue(
                                            tableFieldSetting.CategoryUniqueNames,
                                            tableFieldSetting.AttributeUniqueNames,
                                            false,
                                            tableFieldSetting.ValueFormat,
                                            false);
                                    // The value goes into the new row's cell in the same column
                                    // and takes the marker cell's paragraph format.
                                    MSWord.Cell val = newRow.Cells[j + 1];
                                    val.Range.Text = fieldValue;
                                    val.Range.ParagraphFormat = cell.Range.ParagraphFormat;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null result deletes the whole table when RemoveEmptyTable is set;
                        // otherwise only the marker rows are removed below. An empty array adds no
                        // rows and keeps the table.
                        if (tabInfo.RemoveEmptyTable)
                        {
                            tab.Delete();
                            continue;
                        }
                    }
                    if (tableNameRow != null)
                    {
                        tableNameRow.Delete();
                    }
                    attributeRow.Delete();
                }

            }
        }
        /// <summary>
        /// Pairs an attribute tag with its sort order while the sort entries of a table are
        /// collected.
        /// </summary>
        class SortInfo
        {
            public TPropertyTag Tag;
            public DS.SortOrder Order;
        }

        /// <summary>
        /// Design mode edits the template in Word; report mode fills it from source data.
        /// </summary>
        private enum WorkingMode
        {
            DesignMode = 0,
            ReportMode = 1,
        }

        /// <summary>
        /// Fills the template for the single source object and returns the path of the result. An
        /// empty path without the PDF flag leaves the filled document open in a visible Word;
        /// otherwise it is saved and closed and the session ended. Only whether path is empty is
        /// used, not its text. With the PDF flag and an empty path the document is converted to a
        /// .pdf of the same name, that file is started as a process, and its path is returned.
        /// </summary>
        private string BuildSingleReport(string path)
        {
            bool exportPdf = false;
            bool saveAs = string.IsNullOrEmpty(path);

            IObjectPropertyHolder pdfProp = this.ObjectHolder[ReportWinWord.Attributes.ResultInPDF.Tag];
            if (pdfProp != null && pdfProp.Exists)
            {
                exportPdf = pdfProp.BoolValue;
            }

            using (new FUIS.SystemWaitCursor())
            {
                // The session is started here when needed; Word events are not subscribed in this
                // path.
                if (!_WordSession.SessionStarted)
                    _WordSession.BeginSession();
                MSWord.Document currentDoc = GetCurrentDocument();
                if (currentDoc == null)
                    currentDoc = LoadTemplate();

                // An interactive report without PDF export makes Word visible before filling, so
                // the filling happens in view.
                if ((string.IsNullOrEmpty(path) && !exportPdf))
                    _WordSession.WordApp.Visible = true;

                // The extractor is built for the source object's Id with the form's ContainerTag
                // and ContentsRestriction.
                ValueExtractor2 valExtractor = new ValueExtractor2(this._SourceDataObjectHolder.Session.Session,
                    this._SourceDataObjectHolder.Id, this._ContainerTag, this._ContentsRestriction);
                // Fields are filled before tables; _FillTemplateTables sets and clears the
                // extractor's sort order, so the fields never see it.
                this._FillTemplateFields(currentDoc, valExtractor);
                this._FillTemplateTables(currentDoc, valExtractor);

                string fullFileName = currentDoc.FullName;

                if ((string.IsNullOrEmpty(path) && !exportPdf))
                    _WordSession.WordApp.Activate();
                else              
                {                    
                    object missing = System.Reflection.Missing.Value;
                    currentDoc.Save();
                    currentDoc.Close(ref missing, ref missing, ref missing);

                    // EndSession gets true only when Word has no documents left.
                    _WordSession.EndSession(this._WordSession.WordApp.Documents.Count == 0);
                }
                // The session is released in both cases, even when the document stays open in
                // Word.
                _WordSession.Release();

                if (exportPdf && saveAs)
                {
                    string fn = System.IO.Path.ChangeExtension(fullFileName, "pdf");
                    _ConvertDOCXToPDF(fullFileName, fn);
                    new System.Diagnostics.Process() { StartInfo = { FileName = fn } }.Start();
                    return fn;
                }

                return fullFileName;
            }
        }

        /// <summary>
        /// Converts with a separate hidden Word instance: it opens sourceFile, exports it to
        /// destFile as PDF, closes it without saving and quits. Quitting this instance does not
        /// touch the session's Word.
        /// </summary>
        private void _ConvertDOCXToPDF(string sourceFile, string destFile)
        {
            try
            {
                Microsoft.Office.Interop.Word.ApplicationClass app = new Microsoft.Office.Interop.Word.ApplicationClass(){ Visible = false };
                Microsoft.Office.Interop.Word.Document doc = null;
                bool quitDone = false;
                try
                {
                    Microsoft.Office.Interop.Word.Documents docs = app.Documents;
                    object fn = sourceFile;
                    object m = Type.Missing;
                    object a = Type.Missing;
                    object a1 = Type.Missing;
                    object a2 = Type.Missing;
                    object a3 = Type.Missing;
                    object a4 = Type.Missing;
                    object a5 = Type.Missing;
                    object a6 = Type.Missing;
                    object a7 = Type.Missing;
                    object a8 = Type.Missing;
                    object a9 = Type.Missing;
                    object a10 = Type.Missing;
                    object a11 = Type.Missing;
                    object a12 = Type.Missing;
                    object a13 = Type.Missing;
                    object a14 = Type.Missing;
                    doc = docs.Open(ref fn, ref m, ref a, ref a1, ref a2, ref a3, ref a4, ref a5, ref a6, ref a7, ref a8, ref a9, ref a10, ref a11, ref a12, ref a14);
                    Microsoft.Office.Interop.Word.Document x = doc;
                    string destFName = destFile;
                    Microsoft.Office.Interop.Word.WdExportFormat fmt = Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF;
                    bool open = false;
                    Microsoft.Office.Interop.Word.WdExportOptimizeFor optFor = Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint;
                    Microsoft.Office.Interop.Word.WdExportRange rng = Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument;
                    int f = 1;
                    int f2 = 1;
                    Microsoft.Office.Interop.Word.WdExportItem item = Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentContent;
                    bool incDocProps = false;
                    bool keepIRM = true;
                    Microsoft.Office.Interop.Word.WdExportCreateBookmarks creater = Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateNoBookmarks;
                    bool docStructureTags = true;
                    bool bitmapMissingFonts = true;
                    bool useISO19005_1 = false;
                    m = Type.Missing;
                    // Export options in order: PDF, not opened afterwards, optimized for print,
                    // whole document, document content only, no document properties, IRM kept, no
                    // bookmarks, structure tags and bitmaps for missing fonts on, and no PDF/A.
                    x.ExportAsFixedFormat(destFName, fmt, open, optFor, rng, f, f2, item, incDocProps, keepIRM, creater, docStructureTags, bitmapMissingFonts, useISO19005_1, ref m);
                    Microsoft.Office.Interop.Word.Document xq1 = doc;
                    m = false;
                    a14 = Type.Missing;
                    a12 = Type.Missing;
                    xq1.Close(ref m, ref a14, ref a12);
                    Microsoft.Office.Interop.Word.ApplicationClass xq = app;
                    a12 = false;
                    a14 = Type.Missing;
                    m = Type.Missing;
                    xq.Quit(ref a12, ref a14, ref m);
                    quitDone = true;
                }
                finally
                {
                    // If anything failed before Quit, the instance is still quit without saving,
                    // ignoring errors; the COM references are released in every case.
                    if (!quitDone)
                    {
                        try
                        {
                            object noSave = false;
                            object none = Type.Missing;
                            object none2 = Type.Missing;
                            app.Quit(ref noSave, ref none, ref none2);
                        }
                        catch { }
                    }
                    if (doc != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(doc);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
                }
            }
            catch (System.Runtime.InteropServices.COMException exc)
            {
                // A class-not-registered error is reported separately from other Word failures.
                // Both are rethrown as JalmeZoException, so the COM exception details do not
                // reach the caller.
                if (exc.ErrorCode == REGDB_E_CLASSNOTREG)
                    throw new ApplicationServer.JalmeZoException(Resources.MsOfficeErrorNotFound);
                else
                    throw new ApplicationServer.JalmeZoException(Resources.MsWordError);
            }
        }

        private void BuildMultiReport()
        {
        }

        /// <summary>
        /// Returns null when the form's object has no session.
        /// </summary>
        private OID[] _GetCategoryAttributes(OID categoryId)
        {
            IJalmeZoSession session = this.ObjectHolder.Session;
            if (session == null)
                return null;
            return session.ObjectDataCategoriesManager.GetAttributes(categoryId, true);
        }

        /// <summary>
        /// Thread body behind the insert-field button. It creates the attribute tree form once,
        /// lists the source category's attributes in it, preselects the attribute of the form field
        /// selected in Word, and then runs the form's message loop on this thread.
        /// </summary>
        private void ShowAttributeTreeViewForm(object data)
        {
            try
            {
                if(this._AttributeTreeViewForm == null)
                {
                    this._AttributeTreeViewForm = new AttributeTreeViewForm();
                    this._AttributeTreeViewForm.Session = this.ObjectHolder.Session;
                    this._AttributeTreeViewForm.OnInsertField +=
                        new EventHandler(this._AttributeTreeViewForm_OnInsertField);
                    this._AttributeTreeViewForm.OnFormClose +=
                        new EventHandler(this._AttributeTreeViewForm_OnFormClose);
                }
                // The category is looked up once by the parent object's Id, falling back to the
                // parent's own category.
                if(this._SourceFiledsCategory == null)
                {
                    this._SourceFiledsCategory =
                            this.ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { this.ObjectHolder.Parent.Id })[0];
                }
                if (this._SourceFiledsCategory == null)
                {
                    this._SourceFiledsCategory = this.ObjectHolder.Parent.Category;
                }
                this._AttributeTreeViewForm.AttributeTreeViewControl2.AppendAttributes(
                    this._SourceFiledsCategory);
                // The manager is bound to the open template if it has no document yet.
                if (this._WordTemplateManager.CurrentDocument == null)
                {
                    _WordTemplateManager.CurrentDocument = this.GetCurrentDocument();
                }
                this._AttributeTreeViewForm.WordTemplateManager = _WordTemplateManager;
                if (this._WordTemplateManager  != null && 
                    this._WordTemplateManager.CurrentDocument != null)
                {
                    List<string> FieldNames = new List<string>();
                    try
                    {
                        // When Word's selection holds a form field that the settings know by its
                        // first template name, the tree opens on that field's attribute path, e.g.
                        // "Client" and "Address" become "Client\Address". Any error here only
                        // skips the preselection.
                        if (this._WordTemplateManager.CurrentDocument.Application.Selection.FormFields.Count > 0)
                        {
                            foreach (Microsoft.Office.Interop.Word.FormField fld in
                                this._WordTemplateManager.CurrentDocument.Application.Selection.FormFields)
                                FieldNames.Add(fld.Name);
                            string CurrentField = string.Empty;
                            if(FieldNames.Count > 0)
                                CurrentField = FieldNames[0];
                            foreach(FieldInfo fieldInfo in this._WordTemplateManager.TemplateFieldSettings.Fields)
                            {
                                if(string.Compare(fieldInfo.TemplateFieldNames[0], CurrentField) == 0)
                                {
                                    string attrPath = string.Empty;
                                    for (int i = 0; i < fieldInfo.AttributeUniqueNames.Length;
                                        i++)
                                    {
                                        attrPath += fieldInfo.AttributeUniqueNames[i];
                                        if (i != fieldInfo.AttributeUniqueNames.Length - 1)
                                            attrPath += @"\";
                                    }
                                    this._AttributeTreeViewForm.AttributeTreeViewControl2.ChangeSelectionPath = true;
                                    this._AttributeTreeViewForm.AttributeTreeViewControl2.SelectionPath = attrPath;
                                    break;
                                }
                            }
                        }
                    }

                    catch
                    {
                    }
                }
                this._AttributeTreeViewForm.SettingsKey = "InsertFieldContext2";
                // Application.Run keeps this thread in the form's message loop until the form
                // closes.
                System.Windows.Forms.Application.Run(this._AttributeTreeViewForm);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // A thread abort is passed on as it is and does not reach the error form.
                throw;
            }
            catch (Exception exc)
            {
                // Clearing the thread field lets the toolbar button start a new form after a
                // failure.
                this._ThreadAttributeTreeViewForm = null;
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, "JalmeZo");
            }
        }

        /// <summary>
        /// Toolbar handler in Word. When the template is Word's active document and no form thread
        /// is running, it starts a thread that shows the attribute tree form.
        /// </summary>
        private void OnInsertField(CommandBarButton ctrl, ref bool cancel)
        {
            try
            {
                MSWord.Document cDoc = this.GetCurrentDocument();
                if (cDoc == null)
                    return;
                if (this._WordSession.WordApp.ActiveDocument.FullName == (cDoc as Microsoft.Office.Interop.Word._Document).FullName)
                {
                    if (this._ThreadAttributeTreeViewForm == null)
                    {
                        // The thread gets the constructor's cultures and a single-threaded
                        // apartment, which Windows Forms needs for the form it runs.
                        this._ThreadAttributeTreeViewForm = new System.Threading.Thread(
                            new System.Threading.ParameterizedThreadStart(
                                ShowAttributeTreeViewForm));
                        this._ThreadAttributeTreeViewForm.CurrentCulture = this._CurrentCulture;
                        this._ThreadAttributeTreeViewForm.CurrentUICulture = this._CurrentUICulture;
                        this._ThreadAttributeTreeViewForm.SetApartmentState(System.Threading.ApartmentState.STA);
                        this._ThreadAttributeTreeViewForm.Name = "AttributeTreeViewForm thread";
                        this._ThreadAttributeTreeViewForm.Start(this);
                    }
                }
            }
            catch (Exception exc)
            {
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, "");
            }
        }

        /// <summary>
        /// Thread body behind the insert-parent-field button. It collects the parent containers
        /// that relate to the edited object's parent, with their categories, into _ParentsOID,
        /// hands them to the parent attribute form and runs that form's message loop.
        /// </summary>
        private void ShowParentAttributeTreeViewForm(object data)
        {
            try
            {
                if (this._ParentAttributeTreeViewForm == null)
                {
                    this._ParentAttributeTreeViewForm = new ParentAttributeTreeViewForm();

                    this._ParentAttributeTreeViewForm.ObjectHolder = this.ObjectHolder;

                    this._ParentAttributeTreeViewForm.OnInsertField +=
                        new EventHandler(_ParentAttributeTreeViewForm_OnInsertField);
                    this._ParentAttributeTreeViewForm.OnFormClose +=
                        new EventHandler(_ParentAttributeTreeViewForm_OnFormClose);
                }

                // All categories in the categories storage are read first, then their attributes
                // are filtered by a restriction on ContainedCategory and the parent object's Id.
                var allClassReportedCategories = this.ObjectHolder.Session.ObjectDataManager.GetChildren(
                        new OID[] { ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID },
                        new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer },
                        default(TableRestriction), true, true);

                // Nothing is shown when the storage holds no categories.
                if (allClassReportedCategories.Length != 0)
                {
                    var currentCategoryRestriction =
                        new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ContainedCategory,
                             this.ObjectHolder.Parent.Id, 4);
                    var restriction = new TableRestrictionHelper(
                        4, currentCategoryRestriction);

                    var orderedClassReportedCategories =
                        this.ObjectHolder.Session.ObjectDataManager.GetChildren(
                        allClassReportedCategories, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer },
                        restriction, true, true);
                    if (orderedClassReportedCategories.Length != 0)
                    {
                        // Get parents containers
                        var parentContainersOID = 
                            this.ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetParents(orderedClassReportedCategories);

                        // There is "Reported classes" holder with single parent object "Storage"
                        for(int i=0; i<parentContainersOID.Length; i++)
                        {
                            try
                            {
                                OID parentOID = parentContainersOID[i];
                                var categoriesOfParentContainers = this.ObjectHolder.Session.ObjectDataCategoriesManager.GetChildCategories(parentOID, false);
                                if (categoriesOfParentContainers != null)
                                {
                                    var relatedNames = this.ObjectHolder.Session.GetObjectsDisplayNames(categoriesOfParentContainers);
                                    for (int k = 0; k < categoriesOfParentContainers.Length; k++)
                                    {
                                        // A category with a blank display name is listed by its
                                        // OID's string form.
                                        _ParentsOID[categoriesOfParentContainers[k]] =
                                            string.IsNullOrWhiteSpace(relatedNames[k]) ?
                                            DS.OIDExtensions.ToStringRepresentation(categoriesOfParentContainers[k]) : relatedNames[k];
                                    }
                                }
                                // The container itself is listed under its display name; a failure
                                // on one container only skips that container.
                                _ParentsOID[
                                    parentOID] = this.ObjectHolder.Session.GetObjectsDisplayNames(
                                    new OID[] { parentOID })[0];
                            }
                            catch { }
                        }
                    }

                    _ParentAttributeTreeViewForm.ParentsOID = _ParentsOID;
                    System.Windows.Forms.Application.Run(this._ParentAttributeTreeViewForm);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception exc)
            {
                // Clearing the thread field lets the toolbar button start a new form after a
                // failure.
                this._ThreadParentAttributeTreeViewForm = null;
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, "JalmeZo");
            }
        }

        /// <summary>
        /// Same as OnInsertField, for the parent attribute form and its own thread field.
        /// </summary>
        private void OnInsertParentField(CommandBarButton ctrl, ref bool cancel)
        {
            try
            {
                MSWord.Document cDoc = this.GetCurrentDocument();
                if (cDoc == null)
                    return;
                if (this._WordSession.WordApp.ActiveDocument.FullName == (cDoc as Microsoft.Office.Interop.Word._Document).FullName)
                {
                    if (this._ThreadParentAttributeTreeViewForm == null)
                    {
                        this._ThreadParentAttributeTreeViewForm = new System.Threading.Thread(
                            new System.Threading.ParameterizedThreadStart(
                                ShowParentAttributeTreeViewForm));
                        this._ThreadParentAttributeTreeViewForm.CurrentCulture = this._CurrentCulture;
                        this._ThreadParentAttributeTreeViewForm.CurrentUICulture = this._CurrentUICulture;
                        this._ThreadParentAttributeTreeViewForm.SetApartmentState(System.Threading.ApartmentState.STA);
                        this._ThreadParentAttributeTreeViewForm.Name = "ParentAttributeTreeViewForm thread";
                        this._ThreadParentAttributeTreeViewForm.Start(this);
                    }
                }
            }
            catch (Exception exc)
            {
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, "");
            }
        }

        /// <summary>
        /// Runs when the parent form closes: saves its settings when asked and clears both fields,
        /// so the button can open a new form.
        /// </summary>
        void _ParentAttributeTreeViewForm_OnFormClose(object sender, EventArgs e)
        {
            if (this._ParentAttributeTreeViewForm.SaveSettings == true)
            {
                this._ParentAttributeTreeViewForm.SaveComponentSettings();
            }
            this._ParentAttributeTreeViewForm = null;
            this._ThreadParentAttributeTreeViewForm = null;
        }

        /// <summary>
        /// Turns the selection in the parent attribute form into a table, a list or a single parent
        /// field at Word's selection.
        /// </summary>
        void _ParentAttributeTreeViewForm_OnInsertField(object sender, System.EventArgs e)
        {
            string[] attributeUniqueNames;
            string[] categoryUniqueNames;

            this._WordTemplateManager.CurrentDocument = this.GetCurrentDocument();

            ICategoryDescriptionHolder[] categories;
            IAttributeDescriptionHolder[] attributes;

            this._ParentAttributeTreeViewForm.AttributeTreeViewControl2.GetSelectedAttributes(
                out attributes, out categories);
            // Nothing is inserted when the form returns no selection.
            if (attributes == null || categories == null)
                return;
            ObjectModel.DataRepresentation.View.Tree.AttributeTreeView.AttributeTreeViewControl.GetAttributeUniqueNames(
                attributes, out attributeUniqueNames, categories, out categoryUniqueNames);
            // The last selected attribute decides: only one whose tag type equals
            // ObjectPropertyType can become a table or a list.
            short attrType = attributes[attributes.Length - 1].Tag.Type;
            bool needInsertTable = this._ParentAttributeTreeViewForm.InsertAsTable && attrType == ObjectPropertyType;
            bool needInsertList = this._ParentAttributeTreeViewForm.InsertAsList && attrType == ObjectPropertyType;
            bool removeEmptyTable = this._ParentAttributeTreeViewForm.RemoveEmptyTable;
            bool needInsertFieldName = this._ParentAttributeTreeViewForm.InsertFieldName;
            bool changeVis = (this._ParentAttributeTreeViewForm != null & needInsertTable);
            // The tree form is hidden while a table is being built and shown again afterwards.
            if (changeVis)
                this._ParentAttributeTreeViewForm.Visible = false;
            {
                // The Word edits run through SynchronizeInvoker.Invoke on this control, since the
                // tree form lives on its own thread.
                Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate()
                {
                    if (needInsertTable)
                    {
                        _AddTabularAttribute(attributes[attributes.Length - 1].DisplayName, attributeUniqueNames, categoryUniqueNames, attributes[attributes.Length - 1], removeEmptyTable, needInsertFieldName);
                    }
                    else
                    {
                        if (needInsertList)
                        {
                            _AddListAttribute(attributes[attributes.Length - 1].DisplayName, attributeUniqueNames, categoryUniqueNames, attributes[attributes.Length - 1], needInsertFieldName);
                        }
                        else
                        {
                            if (needInsertFieldName)
                            {
                                // With the field name option, the attribute's display name and a
                                // space are typed before the field.
                                this.Selection.TypeText(attributes[attributes.Length - 1].DisplayName + " ");
                            }
                            // Parent fields are added with true and the parent object's display
                            // name; the plain field handler passes false and an empty string.
                            this._WordTemplateManager.AddNewField(attributeUniqueNames, categoryUniqueNames,
                                this._ParentAttributeTreeViewForm.NumbersInWords,
                                this._ParentAttributeTreeViewForm.CustomFormat, true, this.ObjectHolder.Parent.DisplayName,
                                this._ParentAttributeTreeViewForm.InsertCurrencySymbol);
                        }
                    }
                });
            }
            if (changeVis)
                this._ParentAttributeTreeViewForm.Visible = true;
        }

        /// <summary>
        /// Runs when the attribute form closes: saves its settings when asked and clears both
        /// fields, so the button can open a new form.
        /// </summary>
        private void _AttributeTreeViewForm_OnFormClose(object sender, EventArgs e)
        {
            if (this._AttributeTreeViewForm.SaveSettings == true)
            {
                this._AttributeTreeViewForm.SaveComponentSettings();
            }
            this._AttributeTreeViewForm = null;
            this._ThreadAttributeTreeViewForm = null;
        }

        /// <summary>
        /// Turns the selection in the attribute tree into a table, a list or a single field at
        /// Word's selection, as for the parent form but without the parent name.
        /// </summary>
        private void _AttributeTreeViewForm_OnInsertField(object sender, EventArgs e)
        {
            string[] attributeUniqueNames;
            string[] categoryUniqueNames;

            this._WordTemplateManager.CurrentDocument = this.GetCurrentDocument();

            ICategoryDescriptionHolder[] categories;
            IAttributeDescriptionHolder[] attributes;

            this._AttributeTreeViewForm.AttributeTreeViewControl2.GetSelectedAttributes(
                out attributes, out categories);
            if (attributes == null || categories == null)
                return;
            ObjectModel.DataRepresentation.View.Tree.AttributeTreeView.AttributeTreeViewControl.GetAttributeUniqueNames(
                attributes, out attributeUniqueNames, categories, out categoryUniqueNames);

            short attrType = attributes[attributes.Length - 1].Tag.Type;
            bool needInsertTable = this._AttributeTreeViewForm.InsertAsTable && attrType == ObjectPropertyType;
            bool needInsertList = this._AttributeTreeViewForm.InsertAsList && attrType == ObjectPropertyType;
            bool removeEmptyTable = this._AttributeTreeViewForm.RemoveEmptyTable;
            bool needInsertFieldName = this._AttributeTreeViewForm.InsertFieldName;

            // True when a table is inserted, or whenever a list is, since & binds tighter than |;
            // the tree form is hidden meanwhile.
            bool changeVis = (this._AttributeTreeViewForm != null & needInsertTable | needInsertList);

            if (changeVis)
                this._AttributeTreeViewForm.Visible = false;
            {
                Dravodor.TemplateLibrary.SynchronizeInvoker.Invoke(this, delegate()
                {
                    if (needInsertTable)
                    {
                        _AddTabularAttribute(attributes[attributes.Length - 1].DisplayName, attributeUniqueNames, categoryUniqueNames, attributes[attributes.Length - 1], removeEmptyTable, needInsertFieldName);
                    }
                    else
                        if (needInsertList)
                        {
                            _AddListAttribute(attributes[attributes.Length - 1].DisplayName, attributeUniqueNames, categoryUniqueNames, attributes[attributes.Length - 1], needInsertFieldName);
                        }
                        else
                        {
                            if (needInsertFieldName)
                            {
                                this.Selection.TypeText(attributes[attributes.Length - 1].DisplayName + " ");
                            }
                            this._WordTemplateManager.AddNewField(attributeUniqueNames, categoryUniqueNames,
                                this._AttributeTreeViewForm.NumbersInWords, this._AttributeTreeViewForm.CustomFormat, false, string.Empty,
                                this._AttributeTreeViewForm.InsertCurrencySymbol);
                        }
                });
            }
            if (changeVis)
                this._AttributeTreeViewForm.Visible = true;
        }

        /// <summary>
        /// Shows the table builder for the category the attribute points to: its ContainedCategory,
        /// else its ViewCategory, else the generic object category. On OK a table with the chosen
        /// column settings is added through the manager; Cancel adds nothing.
        /// </summary>
        private void _AddTabularAttribute(string tableName,
            string[] attributesUniqueNames, string[] categoriesUniqueNames,
            Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attribute, bool removeEmptyTable, bool needInsertTableName)
        {
            if (this._WordSession == null)
                return;
            OID parentOID = ApplicationServer.Converters.OID.Unspecified;

            ICategoryDescriptionHolder attributeContainedCategory = attribute.ContainedCategory;
            if (attributeContainedCategory == null)
                attributeContainedCategory = attribute.ViewCategory;
            if (attributeContainedCategory == null)
                attributeContainedCategory = this.Session.CategoriesManager.GetCategories(
                    new OID[] { ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID })[0];

            using (TableBuilderForm frm = new TableBuilderForm())
            {
                frm.Session = this.Session;
                frm.AttributeTreeViewControl2.AppendAttributes(
                    attributeContainedCategory);
                Microsoft.Office.Interop.Word.Application app = (Microsoft.Office.Interop.Word.Application)_WordSession.WordApp;
                // The builder is modal, so the manager is called only after it closes.
                frm.ShowDialog();
                if (frm.DialogResult != DialogResult.OK)
                {
                    return;
                }
                _WordTemplateManager.AddNewTable(tableName, attributesUniqueNames, categoriesUniqueNames, frm.FieldSettingsList, removeEmptyTable, needInsertTableName);
            }

        }

        /// <summary>
        /// Same as _AddTabularAttribute with the list builder; on OK the list is added with its
        /// field settings and the builder's HideFieldNames choice.
        /// </summary>
        private void _AddListAttribute(string listName,
            string[] attributesUniqueNames, string[] categoriesUniqueNames,
            Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attribute, bool needInsertListName)
        {
            if (this._WordSession == null)
                return;
            OID parentOID = ApplicationServer.Converters.OID.Unspecified;

            ICategoryDescriptionHolder attributeContainedCategory = attribute.ContainedCategory;
            if (attributeContainedCategory == null)
                attributeContainedCategory = attribute.ViewCategory;
            if (attributeContainedCategory == null)
                attributeContainedCategory = this.Session.CategoriesManager.GetCategories(
                    new OID[] { ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.CategoryObjectOID })[0];

            using (ListBuilderForm frm = new ListBuilderForm())
            {
                frm.Session = this.Session;
                frm.AttributeTreeViewControl2.AppendAttributes(
                    attributeContainedCategory);
                Microsoft.Office.Interop.Word.Application app = (Microsoft.Office.Interop.Word.Application)_WordSession.WordApp;
                frm.ShowDialog();
                if (frm.DialogResult != DialogResult.OK)
                {
                    return;
                }
                _WordTemplateManager.AddNewList(listName, attributesUniqueNames, categoriesUniqueNames,
                    frm.FieldSettingsList, needInsertListName, frm.HideFieldNames);
            }
        }

        /// <summary>
        /// Fills the controls from the object before any handler is attached. Each check box is
        /// shown only when the data store reports its attribute as existing, and its value is
        /// loaded only when the object holds the property.
        /// </summary>
        private void LoadControlValues()
        {
            this._CheckBoxDontTruncateStrings.Visible = false;

            if (this.ObjectHolder.Session.ObjectDataManager.GetExistance(
                ReportWinWord.Attributes.DoNotTruncateLongStrings.Id))
            {
                this._CheckBoxDontTruncateStrings.Visible = true;
            }

            this._UseClientEngineCheckBox.Visible = false;

            if (this.ObjectHolder.Session.ObjectDataManager.GetExistance(
                ReportWinWord.Attributes.UseClientEngine.Id))
            {
                this._UseClientEngineCheckBox.Visible = true;
            }

            IObjectPropertyHolder dontTruncateLongStringsProp =
                this.ObjectHolder[ReportWinWord.Attributes.DoNotTruncateLongStrings.Tag];

            if (dontTruncateLongStringsProp != null && dontTruncateLongStringsProp.Exists)
            {
                this._DontTruncateStrings = dontTruncateLongStringsProp.BoolValue;
                this._CheckBoxDontTruncateStrings.Checked = this._DontTruncateStrings;
            }

            IObjectPropertyHolder useClientEngineProp =
                            this.ObjectHolder[ReportWinWord.Attributes.UseClientEngine.Tag];

            if (useClientEngineProp != null && useClientEngineProp.Exists)
            {
                this._UseClientEngine = useClientEngineProp.BoolValue;
                this._UseClientEngineCheckBox.Checked = this._UseClientEngine;
            }

            IObjectPropertyHolder templNameProp = this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
            if (templNameProp != null && templNameProp.Exists)
            {
                this._TextBox_TemplateName.Text = templNameProp.StringValue;
                // An existing object takes the name as the baseline for change reports; a new one
                // selects the text and runs the change handler by hand, because the handler is not
                // subscribed yet.
                if (!this.IsNew)
                    _OldDisplayName = templNameProp.StringValue;
                else
                {
                    this._TextBox_TemplateName.SelectAll();
                    this._TextBox_TemplateName_TextChanged(this._TextBox_TemplateName, EventArgs.Empty);
                }
            }

            // The PDF flag is read only when the client engine is on, matching the PDF box's
            // visibility.
            if (this._UseClientEngine)
            {
                IObjectPropertyHolder resultIntoPDFProp = this.ObjectHolder[ReportWinWord.Attributes.ResultInPDF.Tag];
                if (resultIntoPDFProp != null && resultIntoPDFProp.Exists)
                {
                    this._ResultIntoPDF = resultIntoPDFProp.BoolValue;
                    this._ResultInPDFCheckBox.Checked = this._ResultIntoPDF;
                }
            }
        }

        /// <summary>
        /// Word's current selection, where field names are typed before fields; null without a Word
        /// application.
        /// </summary>
        private Microsoft.Office.Interop.Word.Selection Selection
        {
            get
            {
                if (this._WordSession.WordApp == null)
                    return null;
                return this._WordSession.WordApp.Selection;
            }
        }

        /// <summary>
        /// Builds the settings path beside an existing document: "C:\Temp\x\Invoice.docx" gives
        /// "C:\Temp\x\Invoice.xml". Returns null when the document file does not exist.
        /// </summary>
        private string _GetXMLFileName(string documentFileName)
        {
            string settingsFileName = null;
            if (System.IO.File.Exists(documentFileName))
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(documentFileName);
                string justPath = fileInfo.DirectoryName;
                string justName = (fileInfo.Extension.Length == 0) ? fileInfo.Name : fileInfo.Name.Remove(fileInfo.Name.Length - fileInfo.Extension.Length);
                settingsFileName = justPath + "\\" + justName + ".xml";
            }
            return settingsFileName;
        }

        /// <summary>
        /// A path pinned by SaveRoutine wins; otherwise the path follows the current document and
        /// is null while that file is missing.
        /// </summary>
        private string XMLFileFullName
        {
            get
            {
                if (!string.IsNullOrEmpty(this._XMLFileFullName))
                    return this._XMLFileFullName;
                return this._GetXMLFileName(this._CurrentDocumentFullName);
            }
        }

        #region IReport Members

        /// <summary>
        /// Valid only in report mode, and otherwise throws InvalidOperationException. With a single
        /// source object it builds the report for path and returns the result's path; fileType and
        /// progressInfo are not used here, and an empty string comes back without a source object.
        /// </summary>
        public string SaveToFile(string path, string fileType, Dravodor.JalmeZo.ObjectModel.Data.IProgressInfo progressInfo)
        {
            if (this._WorkingMode != WorkingMode.ReportMode)
                throw new InvalidOperationException();
            
            if (this._SourceDataObjectHolder != null)
            {
                return this.BuildSingleReport(path);
            }

            return string.Empty;
        }

        public Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder SourceDataObject
        {
            get
            {
                return this._SourceDataObjectHolder;
            }
            // Setting the source switches to report mode.
            set
            {
                this._WorkingMode = WorkingMode.ReportMode;
                this._SourceDataObjectHolder = value;
            }
        }

        public Dravodor.JalmeZo.ObjectModel.Data.IObjectContainer SourceDataObjectContainer
        {
            get
            {
                return this._SourceDataObjectContainer;
            }
            // Setting a container also switches to report mode.
            set
            {
                this._WorkingMode = WorkingMode.ReportMode;
                this._SourceDataObjectContainer = value;
            }
        }

        #endregion

        #region IReport Members

        public IAttributeDescriptionHolder SourceContainerAttribute { get; set; }
        #endregion

        #region IReport Members
        public ObjectModel.Data.Reporting.ReportModeEnum ReportMode
        {
            get;
            set;
        }
        #endregion

        #region IReport Members

        /// <summary>
        /// Full paths searched by file name in LoadTemplate before the template attachment is used.
        /// </summary>
        public string[] SourceReportFiles
        {
            get;
            set;
        }

        /// <summary>
        /// When set, TemplateFileObject opens this object instead of looking up the attachment by
        /// name.
        /// </summary>
        public OID FileReportOID
        {
            get;
            set;
        }
        #endregion

        #region IReport Members
        public TPropertyTag ContainerTag
        {
            get
            {
                return this._ContainerTag;
            }
            set
            {
                this._ContainerTag = value;
            }
        }
        #endregion

        #region IReport Members

        public TableRestriction ContentsRestriction
        {
            get
            {
                return this._ContentsRestriction;
            }
            set
            {
                this._ContentsRestriction = value;
            }
        }

        #endregion

        #region IReportSupport Members

        /// <summary>
        /// The form serves as its own report.
        /// </summary>
        public IReport Report
        {
            get { return this; }
        }

        #endregion

        #region IReportDesign Members

        //Атрибуты окна report plugin-а
        private void _UpdateControls()
        {
            // The name can be edited only in design mode.
            this._TextBox_TemplateName.Enabled = true;
            if (this._WorkingMode == WorkingMode.ReportMode)
            {
                this._TextBox_TemplateName.Enabled = false;
            }
        }


        /// <summary>
        /// Copies each attribute's and category's Name into parallel arrays; null inputs give null
        /// outputs, and arrays of different lengths throw ArgumentException.
        /// </summary>
        public void GetAttributesUniqueNames(
            IAttributeDescriptionHolder[] attributes, out string[] attributeUniqueNames,
            ICategoryDescriptionHolder[] categories, out string[] categoryUniqueNames)
        {
            attributeUniqueNames = null;
            categoryUniqueNames = null;
            if (attributes == null || categories == null)
                return;
            if (attributes.Length != categories.Length)
                throw new ArgumentException("attributes.Length != categories.Length");
            // В отчете сохраняется путь атрибутов от того класса к которому
            // подключен этот отчет
            attributeUniqueNames = new string[attributes.Length];
            categoryUniqueNames = new string[attributes.Length];
            for (int i = 0; i < attributes.Length; i++)
            {
                attributeUniqueNames[i] = attributes[i].Name;
                categoryUniqueNames[i] = categories[i].Name; ;
            }
        }

        /// <summary>
        /// Normalizes the name in the box and checks it. Surrounding spaces, dots and commas are
        /// removed, e.g. " Report., " becomes "Report", and the result is written back, which fires
        /// TextChanged. An empty name fails unless allowEmpty, and so does any invalid file name
        /// character; each failure sets an error on the box and returns false.
        /// </summary>
        private bool IsTemplateNameCorrect(bool allowEmpty)
        {
            int start = this._TextBox_TemplateName.SelectionStart;
            int length = this._TextBox_TemplateName.SelectionLength;
            string newName = this._TextBox_TemplateName.Text.Trim();
            newName = this._TextBox_TemplateName.Text = newName.Trim('.', ',').Trim();
            if (start >= newName.Length)
                start = newName.Length - 1;
            if (start + length >= newName.Length)
                length = newName.Length - start;

            this._ErrorProvider.SetError(this._TextBox_TemplateName, null);
            this._ErrorProvider.SetIconAlignment(this._TextBox_TemplateName, ErrorIconAlignment.MiddleRight);

            if (!allowEmpty && string.IsNullOrEmpty(newName))
            {
                this._ErrorProvider.SetIconPadding(this._TextBox_TemplateName, -18);
                this._ErrorProvider.SetError(this._TextBox_TemplateName, Resources.YouMustEnterTemplateName_Msg);
                return false;
            }

            for (int i = 0; i < newName.Length; i++)
            {
                if (_InvalidChars.ContainsKey(newName[i]))
                {
                    this._ErrorProvider.SetIconPadding(this._TextBox_TemplateName, -18);
                    this._ErrorProvider.SetError(this._TextBox_TemplateName, Resources.FileNameContainsInvalidCharacters_Msg);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the report for display; nothing happens outside report mode.
        /// </summary>
        public void ShowReport()
        {
            if (_WorkingMode != WorkingMode.ReportMode)
                return;
            if (this._SourceDataObjectHolder != null)
            {
                // An empty path leaves the filled document open in Word, unless the PDF flag sends
                // it to a .pdf.
                this.BuildSingleReport(string.Empty);
            }
            else if (this._SourceDataObjectContainer != null)
            {
                this.BuildMultiReport();
            }
        }

        /// <summary>
        /// Category whose attributes the attribute tree lists; ShowAttributeTreeViewForm fills it
        /// on first use while it is null.
        /// </summary>
        public ICategoryDescriptionHolder SourceFiledsCategory
        {
            get
            {
                return this._SourceFiledsCategory;
            }
            set
            {
                this._SourceFiledsCategory = value;
            }
        }

        /// <summary>
        /// Stored and returned as given.
        /// </summary>
        public ICategoryDescriptionHolder SourceParentFiledsCategory
        {
            get
            {
                return this._SourceParentFiledsCategory;
            }
            set
            {
                this._SourceParentFiledsCategory = value;
            }
        }
        #endregion

        /// <summary>
        /// Set by TemplateFileObject when FileReportOID is used, and cleared in Shutdown.
        /// </summary>
        private IObjectHolder _TemplateFileObject = null;
        private ICategoryDescriptionHolder _AttachementCategory = null;
        /// <summary>
        /// Each form and its thread field are non-null while that form's thread runs; the toolbar
        /// handlers start a new thread only while the thread field is null.
        /// </summary>
        private AttributeTreeViewForm _AttributeTreeViewForm = null;
        private System.Threading.Thread _ThreadAttributeTreeViewForm = null;
        private ParentAttributeTreeViewForm _ParentAttributeTreeViewForm = null;
        private System.Threading.Thread _ThreadParentAttributeTreeViewForm = null;
        /// <summary>
        /// Cultures captured in the constructor and given to the tree form threads.
        /// </summary>
        private System.Globalization.CultureInfo _CurrentCulture;
        private System.Globalization.CultureInfo _CurrentUICulture;
        /// <summary>
        /// Settings path pinned by SaveRoutine; while it is empty, XMLFileFullName derives the path
        /// from the document.
        /// </summary>
        private string _XMLFileFullName = string.Empty;
        private ICategoryDescriptionHolder _SourceFiledsCategory = null;
        private ICategoryDescriptionHolder _SourceParentFiledsCategory = null;

        /// <summary>
        /// The base handles the action first; the edit and import actions are then run by name.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if(actionUniqueName == ActionEditTemplateName)
            {
                this._ActionEditTemplate_Perform();
            }
            else
            if (actionUniqueName == ActionImportTemplateName)
            {
                this._ActionImportTemplate_Perform();
            }
        }
    }
}
