/*
 * Adds attachment commands to an object's attachments page without showing a control of its own:
 * convert Word and Excel attachments to PDF, refill attachments from matching report templates,
 * insert an attachment from a chosen template, and compare two Word attachments. Init finds the
 * attachments form through AttachFormGetter and appends the commands to its AdditionalActions.
 * InstallInContainerComplete then hooks the attachments view's activation events, which show the
 * template-insertion toolbar and menu entries and subscribe a selection handler that enables
 * commands by selection count. The host calls ActionPerform with an action name, which dispatches
 * to the matching handler, and Shutdown unhooks the events and releases the Word session.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates;
using Dravodor.JalmeZo.MSWordTemplate.Plugin.AttachForm;
using Dravodor.JalmeZo.MSWordTemplate.Plugin.AttachFromTemplate;
using Dravodor.JalmeZo.MSWordTemplate.Plugin.ToPDF;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using Word = Microsoft.Office.Interop.Word;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using DS;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
	/// <summary>
	/// This form is here because Attachment-forms can be:
	/// 1) subclassed from CustomActionForm and hence can't implement ActionPerform method
	/// 2) MSWordTemplate.Plugin must be comain compatible - hence AdditionalActions can't be set by MSWord.Plugin
	/// </summary>
	[Browsable(false)]
	[ToolboxItem(false)]
	partial class ConvertToPDFPhantomForm : BasePropertiesControl
	{
		#region Action constants
		/// <summary>
		/// ActionPerform compares incoming names with these strings by value, and the same strings
		/// serve as keys for the action manager lookups and for the toolbar and menu items.
		/// </summary>
		public static string ActionConvertToPDFName = "ConvertToPDFPhantomForm._ConvertToPDF";
		public static string ActionFillTemplateName = "ConvertToPDFPhantomForm._ActionFillTemplate";
		public static string ActionInsertAttachmentFromTemplate = "ConvertToPDFPhantomForm._ActionInsertAttachmentFromTemplate";
		public static string ActionCompareWord = "ConvertToPDFPhantomForm._ActionCompareWord";
		#endregion
		/// <summary>
		/// Lowercase extensions; _ConvertAttachesToPDF lowercases each file extension before
		/// comparing, so only these four, in any letter case, are converted.
		/// </summary>
		public const string DOCX = ".docx";
		public const string XLSX = ".xlsx";
		public const string DOC = ".doc";
		public const string XLS = ".xls";
		/// <summary>
		/// Created in Init and cleared in Shutdown; nearly every handler reads its AttachmentForm.
		/// </summary>
		AttachFormGetter                 _AttachFormGetter;
		/// <summary>
		/// Set, together with _Provider, only when InstallInContainerComplete finds the attachments
		/// view; otherwise no activation events are hooked.
		/// </summary>
		IInplaceFormView                   _AttachFormView;
		IToolStripProvider                   _Provider;
		/// <summary>
		/// Created or reused by _InstallCommand, hidden when the attachments page is deactivated
		/// and shown again on the next activation.
		/// </summary>
		System.Windows.Forms.ToolStripButton _InsertFromTemplateButton;
		System.Windows.Forms.ToolStripMenuItem _InsertFromTemplateMenuItem;
		/// <summary>
		/// Both flags come from the object's category in Init; incoming email gets no commands, and
		/// without reporting support the toolbar and menu entries are not installed.
		/// </summary>
		bool _IncomingEmail;
		bool _ReportingSupported;
		/// <summary>
		/// Released by Shutdown and by wordAppEvent_Quit.
		/// </summary>
		WinWordSession _WordSession;

		public override System.Windows.Forms.Control Control
		{
			get
			{
				// No visible control; the form contributes only actions to the attachments page.
				return null;
			}
		}
		/// <summary>
		/// Converts every selected attachment. Exceptions, COM ones included, are reported here, so
		/// they never reach the COM handling in ActionPerform.
		/// </summary>
		void _ActionConvertToPDF_Perform()
		{
			try
			{
				if (!_OperationAllowed())
					return;
				ISelectionProvider3 sel1 = _AttachFormGetter.AttachmentForm.AttachmentContainerView.ObjectContainerView.Selection;
				List<DS.OID> lstIDs = new List<DS.OID>();
				// The selection is walked by index until GetNextSelectedIndex returns a negative
				// value; an empty selection yields no IDs and nothing runs.
				int idx1 = sel1.GetFirstSelectedIndex();
				while (idx1 >= 0)
				{
					DS.OID oid1 = sel1.GetObjectOID(idx1);
					lstIDs.Add(oid1);
					idx1 = sel1.GetNextSelectedIndex(idx1);
				}
				if (lstIDs.Count > 0)
					_ConvertAttachesToPDF(lstIDs.ToArray());
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(
					ExceptionHelper.GetExceptionMessage(ex, this.Session), ex.ToString(), Resources.ConvertToPDFExtensionName);
			}
		}
		/// <summary>
		/// Compares the one selected attachment with another Word file of the document, chosen in
		/// SelectingFileForComparisonForm: both are downloaded into a temp folder and Word shows
		/// the differences of the selected file against the chosen one in a new document. COM
		/// errors reach ActionPerform, which reports them.
		/// </summary>
		void _ActionCompareWord_Perform()
		{
			ISelectionProvider3 sel1 = _AttachFormGetter.AttachmentForm.AttachmentContainerView.ObjectContainerView.Selection;
			int idx1 = sel1.GetFirstSelectedIndex();
			if (idx1 < 0)
				return;
			// Only the first selected item is used; the selection handler enables this command
			// only when exactly one item is selected.
			DS.OID revisedID = sel1.GetObjectOID(idx1);
			DS.OID originalID;
			using (SelectingFileForComparisonForm form = new SelectingFileForComparisonForm(this.Session.Session, ObjectHolder.Id, revisedID))
			{
				FontApplier.ApplyFont(form);
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
				originalID = form.FileForComparisonOID;
			}
			// An empty ID means the form returned OK without a file; nothing is compared.
			if (originalID.IsEmptyOrUnspecified())
				return;

			// The result rows follow the order of the ID array, so row 0 is the original file and
			// row 1 the revised one.
			var names = this.Session.GetObjectsProperties(new DS.OID[] { originalID, revisedID }, new DS.TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
			string tempDirectory = TempFolder.CreateTempFolder("Dravodor-On-Line", "WORD_COMPARE");
			// Each file gets its own folder, so two attachments of the same name do not collide.
			string originalFile = Attach.DownloadAttach(this.Session.Session, originalID, Directory.CreateDirectory(Path.Combine(tempDirectory, "1")).FullName,
				names[0][0].Property.GetstrVal(), 0);
			string revisedFile = Attach.DownloadAttach(this.Session.Session, revisedID, Directory.CreateDirectory(Path.Combine(tempDirectory, "2")).FullName,
				names[1][0].Property.GetstrVal(), 0);

			// A new Word instance is started and left open and visible so the user can work with
			// the comparison result.
			Word.ApplicationClass app = new Word.ApplicationClass();
			// The interop Open method takes its arguments by reference as object, hence the boxed
			// locals.
			object readOnly = true;
			object originalName = originalFile;
			object revisedName = revisedFile;
			Word.Document original = app.Documents.Open(ref originalName, ReadOnly: ref readOnly);
			Word.Document revised = app.Documents.Open(ref revisedName, ReadOnly: ref readOnly);
			app.CompareDocuments(original, revised);
			app.Visible = true;
			app.Activate();
		}
		private void _ConvertAttachesToPDF(DS.OID[] attachIDs)
		{
			// A true result means the document is locked and the conversion does not start.
			if (DocumentLockedInformer.Show(ObjectHolder, Parent))
				return;
			{
				// The delegate cannot throw across the progress window, so the first failure is
				// captured here and rethrown after the window closes, reaching the caller's catch.
				Exception error = null;

				ProgressExecutor progresWindow = new ProgressExecutor();
				progresWindow.ManualProgress = true;
				progresWindow.Progress = 0;
				progresWindow.Text           = Resources.ConvertToPDFExtensionName;
				progresWindow.ProgressString = Resources.ConvertToPDFExtensionName;
				progresWindow.ShowStopButton = true;
				// Set whenever a file of another type is skipped; shown only if no file was
				// converted.
				string hintMessage = null;
				int successCount = 0;
				FontApplier.ApplyFont(progresWindow.ProgressForm.Form);
				progresWindow.ExecuteWithProgressForm(this.Parent, delegate()
				{
					int maxProgress = attachIDs.Length;
					// Each converted file advances the bar by an equal share: with 4 attachments
					// delta is 25, giving 25, 50, 75, 100. Skipped files do not advance it, so the
					// bar can end below 100.
					double delta = 100.0 / maxProgress;
					double currentProgress = 0;
					List<string> tempFolders = new List<string>();
					try
					{
						ISession souceSession = this.Session.Session;
						// Names are fetched in one call; row i1 belongs to attachIDs[i1].
						var propss = this.Session.GetObjectsProperties(attachIDs, new DS.TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
						for (int i1 = 0; i1 < attachIDs.Length; i1++)
						{
							// The stop button is checked before each file, so a file already being
							// converted is finished.
							if (progresWindow.StopProgress)
								break;
							var attachID = attachIDs[i1];
							// Attachments without a long file name are skipped silently and set no
							// hint.
							if (propss[i1][0].Exists)
							{
								string fileName = propss[i1][0].Property.GetstrVal();
								string strExt = Path.GetExtension(fileName).ToLower();

								if ((strExt == ConvertToPDFPhantomForm.DOCX) || (strExt == ConvertToPDFPhantomForm.DOC) ||
									(strExt == ConvertToPDFPhantomForm.XLSX) || (strExt == ConvertToPDFPhantomForm.XLS))
								{
									progresWindow.ProgressString = fileName;
									// Each file gets its own temp folder, recorded so the finally
									// block can delete it.
									string sourceDirectory = TempFolder.CreateTempFolder("Dravodor-On-Line", "PDF_CONV");
									tempFolders.Add(sourceDirectory);
									string sourceFile = Attach.DownloadAttach(souceSession, attachID, sourceDirectory, fileName, 0);
									// The PDF sits next to the source, for example "report.docx"
									// becomes "report.pdf" in the same folder.
									string destFile = Path.ChangeExtension(sourceFile, "pdf");
									_ConvertToPDF(sourceFile, destFile, strExt);
									// The PDF is added to the attachments list before the finally
									// block deletes the temp folder.
									_AttachFormGetter.AttachmentForm.AttachmentContainerView.Attachments.Add(destFile, true);
									currentProgress += delta;
									progresWindow.Progress = ((int)currentProgress);
									successCount++;
								}
								else
									hintMessage = Resources.OnlyThisFileTypesMayBeConvertedToPDF;
							}
						}
					}
					catch (Exception ex)
					{
						// The first failure ends the loop; PDFs already added stay in the
						// attachments list.
						error = ex;
					}
					finally
					{
						// Each folder is deleted separately and failures are ignored, so one
						// locked folder does not keep the others.
						if (tempFolders.Count > 0)
						{
							foreach (string tempFolder in tempFolders)
							{
								try
								{
									Directory.Delete(tempFolder, true);
								}
								catch (Exception)
								{
								}
							}
						}
					}
				});
				if (error != null)
					throw error;
				// The hint appears only when nothing was converted and at least one file had an
				// unsupported type.
				if ((successCount == 0) && (hintMessage != null))
				{
					MessageBox.Show(this.Parent, hintMessage, Resources.ConvertToPDFExtensionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		private void _ConvertToPDF(string sourceFile, string destFile, string ext)
		{
			// Expects the lowercase extension; any other value throws.
			if ((ext == DOCX) || (ext == DOC))
			{
				// Both .docx and .doc go through the same converter.
				DocxToPDFConverter docxReport = new DocxToPDFConverter();
				docxReport.ConvertDOCXToPDF(sourceFile, destFile);
			}
			else if ((ext == XLSX) || (ext == XLS))
			{
				_ConvertXLSXToPDF(sourceFile, destFile);
			}
			else
				throw new ApplicationException(
					string.Format("Unexpected file type: {0}", ext));
		}

		private void _ConvertXLSXToPDF(string sourceFile, string destFile)
		{
			// A hidden Excel instance is started for each converted file.
			Microsoft.Office.Interop.Excel.ApplicationClass excelApps = new Microsoft.Office.Interop.Excel.ApplicationClass();
			excelApps.Visible = false;
			Microsoft.Office.Interop.Excel.Workbook excelWorkBook = null;
			try
			{
				excelWorkBook = excelApps.Workbooks.Open(sourceFile,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing);
				excelWorkBook.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF,
					destFile, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing);
				// The workbook is closed without saving.
				excelWorkBook.Close(false, Type.Missing, Type.Missing);
			}
			finally
			{
				// Excel is quit in every case before the COM references are released. Releasing
				// alone would leave the hidden Excel instance running.
				excelApps.Quit();
				// The workbook is null when Open threw, so only Excel itself is released then.
				if (excelWorkBook != null)
					Marshal.ReleaseComObject(excelWorkBook);
				Marshal.ReleaseComObject(excelApps);
			}
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			// Base initialisation runs first because ObjectHolder and the session are read below.
			base.Init(objectHolder, objectSite, creation);
			var objCat = objectHolder.Category;
			// Without a category both flags stay false, so no toolbar or menu entry is installed
			// later.
			if (objCat != null)
			{
				_IncomingEmail = objCat.IsOrInheritedFrom(InboundMessage.CategoryOID);
				_ReportingSupported = objCat.IsOrInheritedFrom(ObjectWithReports.Category.OID);
				if (!_ReportingSupported)
				{
					// When the category object does not report inheritance directly, the
					// description from the session's categories manager for the same ID is checked
					// as well.
					var categoryDesc = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetObjectsCategories(
						new DS.OID[] { objCat.Id })[0];
					if (categoryDesc.IsOrInheritedFrom(ObjectWithReports.Category.OID))
						_ReportingSupported = true;
				}
			}
			// Get Attachment form
			_AttachFormGetter = new AttachFormGetter(this);
			IAttachmentInplaceForm attachForm;
			IInplaceFormView attachFormView;
			// The out values are not used here; the getter keeps the form, which later code reads
			// through AttachmentForm.
			_AttachFormGetter.Load(out attachForm, out attachFormView);
			// Must follow Load, since it reads the attachments form the getter just loaded.
			_InstallContextMenuCommands();
		}

		public override void InstallInContainerComplete(ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView inplaceFormView)
		{
			base.InstallInContainerComplete(inplaceFormView);
			// The attachments view is looked up by unique name; only the first match is used.
			IInplaceFormView[] views = InplaceFormCollectionContainer.FindFormView(AttachmentsInplaceForm.UniqName);
			if ((views != null) && (views.Length > 0) && (views[0] != null))
			{
				_AttachFormView = views[0];
				// Cast with as, so the provider is null when the container does not supply tool
				// strips.
				_Provider = InplaceFormCollectionContainer as IToolStripProvider;
				_AttachFormView.OnInplaceFormActivated += new InplaceFormActivationChanged(_AttachFormView_OnInplaceFormActivated);
				_AttachFormView.OnInplaceFormDeactivated += new InplaceFormActivationChanged(_AttachFormView_OnInplaceFormDeactivated);
			}
		}

		/// <summary>
		/// Runs on every activation of the attachments page: installs or shows the template
		/// entries, then subscribes the selection handler.
		/// </summary>
		void _AttachFormView_OnInplaceFormActivated()
		{
			_InstallCommand();
			if (_AttachFormGetter.AttachmentForm != null)
				_AttachFormGetter.AttachmentForm.AttachmentContainerView.ObjectContainerView.SelectionChanged += ObjectContainerView_SelectionChanged;
		}

		/// <summary>
		/// Counts selected items: exactly one enables compare; one or more, with a writable
		/// attachments list, enables PDF conversion. With 2 items selected, compare is off and
		/// convert is on unless the list is read-only.
		/// </summary>
		void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
		{
			ISelectionProvider3 sel1 = _AttachFormGetter.AttachmentForm.AttachmentContainerView.ObjectContainerView.Selection;
			int cnt1 = 0;
			int idx1 = sel1.GetFirstSelectedIndex();
			while (idx1 >= 0)
			{
				DS.OID oid1 = sel1.GetObjectOID(idx1);
				cnt1++;
				idx1 = sel1.GetNextSelectedIndex(idx1);
			}
			var action = this._FindFUISActionByName(ActionCompareWord);
			if (action != null)
			{
				if (cnt1 == 1)
					action.Enabled = true;
				else
					action.Enabled = false;
			}

			var _readOnly = _AttachFormGetter.AttachmentForm.AttachmentContainerView.Attachments.IsReadOnly;
			action = this._FindFUISActionByName(ActionConvertToPDFName);
			if (action != null)
			{
				action.Enabled = !_readOnly && (cnt1 >= 1);
			}
		}

		void _AttachFormView_OnInplaceFormDeactivated()
		{
			// The items are only hidden; the next _InstallCommand finds them by key and shows them
			// again.
			if (_InsertFromTemplateButton != null)
				_InsertFromTemplateButton.Visible = false;
			if (_InsertFromTemplateMenuItem != null)
				_InsertFromTemplateMenuItem.Visible = false;
		}

		void _InstallCommand()
		{
            // The entries appear only for objects that support reports and are not incoming email,
            // and, below, only for a writable attachments form whose action exists.
            if (_IncomingEmail || !_ReportingSupported)
				return;
			IAttachmentInplaceForm attachForm1 = _AttachFormGetter.AttachmentForm;
			if (attachForm1 == null)
				return;
			if (attachForm1.ReadOnly)
				return;
			var action = this._FindFUISActionByName(ActionInsertAttachmentFromTemplate);
			if (action == null)
				return;
			// Toolbar
			if (_Provider.MainToolStrip.Items.ContainsKey(ActionInsertAttachmentFromTemplate))
				_InsertFromTemplateButton = (System.Windows.Forms.ToolStripButton)_Provider.MainToolStrip.Items[ActionInsertAttachmentFromTemplate];
			else if (action.VisibleInToolbar)
			{
				_InsertFromTemplateButton = action.CreateToolStripButton();
				// An unset or too large merge index falls back to inserting before the
				// AppendReferences item, or appending when that item is absent; for example,
				// MergeIndex 10 with 6 items takes the fallback.
				if ((action.MergeIndex == -1) || (action.MergeIndex > _Provider.MainToolStrip.Items.Count))
				{
					int idx = _Provider.MainToolStrip.Items.IndexOfKey(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.AppendReferences);
					if (idx >= 0)
						_Provider.MainToolStrip.Items.Insert(idx, _InsertFromTemplateButton);
					else
						_Provider.MainToolStrip.Items.Add(_InsertFromTemplateButton);
				}
				else
					_Provider.MainToolStrip.Items.Insert(action.MergeIndex, _InsertFromTemplateButton);
			}
			// Menu
			if ((action.MenuPath != null) && (_Provider != null) && (_Provider.MainMenu != null) && (_Provider.MainMenu.Items != null))
			{
				// Searches the whole menu tree by the menu path's name and uses the first match,
				// expected to be a menu item.
				System.Windows.Forms.ToolStripItem[] foundItems = _Provider.MainMenu.Items.Find(action.MenuPath.Name, true);
				System.Windows.Forms.ToolStripMenuItem path = (foundItems.Length > 0) ? (System.Windows.Forms.ToolStripMenuItem)foundItems[0] : null;
				if (path != null)
				{
					if (path.DropDownItems.ContainsKey(ActionInsertAttachmentFromTemplate))
						_InsertFromTemplateMenuItem = (System.Windows.Forms.ToolStripMenuItem)path.DropDownItems[ActionInsertAttachmentFromTemplate];
					else
					{
						_InsertFromTemplateMenuItem = action.CreateToolStripMenuItem();
						// Same fallback as the toolbar: an unset or too large index appends the
						// item at the end of the submenu.
						if ((action.MenuMergeIndex == -1) || (action.MenuMergeIndex > path.DropDownItems.Count))
							path.DropDownItems.Add(_InsertFromTemplateMenuItem);
						else
							path.DropDownItems.Insert(action.MenuMergeIndex, _InsertFromTemplateMenuItem);
					}
				}
			}
			// Shown again here because deactivation hid them.
			if (_InsertFromTemplateButton != null)
				_InsertFromTemplateButton.Visible = true;
			if (_InsertFromTemplateMenuItem != null)
				_InsertFromTemplateMenuItem.Visible = true;
		}

		IAction _FindActionByName(string name)
		{
			// Without an action manager no action can be found and null is returned.
			if (_ActionManager == null)
				return null;
			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Appends the convert, fill, insert and compare actions to the attachments form's
		/// AdditionalActions, each only if no action of that name is already there; incoming email
		/// gets none.
		/// </summary>
		void _InstallContextMenuCommands()
		{
			if (_IncomingEmail)
				return;
			IAttachmentInplaceForm attachForm1 = _AttachFormGetter.AttachmentForm;
			if (attachForm1 == null)
				return;
			Dravodor.FUIS.Action[] adds = attachForm1.AdditionalActions;
			// Used as a set of existing action names; the values are unused.
			Dictionary<string, object> hashAddActions = new Dictionary<string, object>();
			if (adds != null)
			{
				foreach (var action in adds)
					hashAddActions[action.Name] = null;
			}
			List<Dravodor.FUIS.Action> newActions = new List<Dravodor.FUIS.Action>();
			var c = _FindFUISActionByName(ActionConvertToPDFName);
			if (c != null)
			{
				if ((attachForm1.AttachmentContainerView != null) && (attachForm1.AttachmentContainerView.Attachments != null))
				{
					var _readOnly = attachForm1.AttachmentContainerView.Attachments.IsReadOnly;
					// The convert action starts disabled for a read-only attachments list; the
					// selection handler recomputes it later.
					c.Enabled = !_readOnly;
				}
				if (!hashAddActions.ContainsKey(c.Name))
					newActions.Add(c);
			}
			var a = _FindFUISActionByName(ActionFillTemplateName);
			if ((a != null) && (!hashAddActions.ContainsKey(a.Name)))
				newActions.Add(a);
			var ft = _FindFUISActionByName(ActionInsertAttachmentFromTemplate);
			if ((ft != null) && (!hashAddActions.ContainsKey(ft.Name)))
				newActions.Add(ft);
			var cw = _FindFUISActionByName(ActionCompareWord);
			if ((cw != null) && (!hashAddActions.ContainsKey(cw.Name)))
				newActions.Add(cw);
			// Existing actions keep their place first and new ones follow; the property is
			// reassigned only when something was added.
			if (newActions.Count > 0)
			{
				List<Dravodor.FUIS.Action> newValues = new List<Dravodor.FUIS.Action>();
				if ((adds != null) && (adds.Length > 0))
					newValues.AddRange(adds);
				newValues.AddRange(newActions);
				attachForm1.AdditionalActions = newValues.ToArray();
			}
		}

		Dravodor.FUIS.Action _FindFUISActionByName(string name)
		{
			if (_ActionManager == null)
				return null;
			return _ActionManager.FindFUISAction(name);
		}

		void _ActionFillTemplate_Perform()
		{
			// Same flow as PDF conversion, with its own error caption; all exceptions are reported
			// here.
			try
			{
				if (!_OperationAllowed())
					return;
				ISelectionProvider3 sel1 = _AttachFormGetter.AttachmentForm.AttachmentContainerView.ObjectContainerView.Selection;
				List<DS.OID> lstIDs = new List<DS.OID>();
				int idx1 = sel1.GetFirstSelectedIndex();
				while (idx1 >= 0)
				{
					DS.OID oid1 = sel1.GetObjectOID(idx1);
					lstIDs.Add(oid1);
					idx1 = sel1.GetNextSelectedIndex(idx1);
				}
				if (lstIDs.Count > 0)
					_FillTemplates(lstIDs.ToArray());
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(
					ExceptionHelper.GetExceptionMessage(ex, this.Session), ex.ToString(), Resources.FillTemplateExtensionName);
			}
		}

		/// <summary>
		/// For each attachment, finds a template of the document's category whose template file
		/// name equals the attachment's display name and refills the attachment's data from it,
		/// using the client engine or the server-side Word template manager.
		/// </summary>
		private void _FillTemplates(DS.OID[] attachIDs)
		{
			if (DocumentLockedInformer.Show(ObjectHolder, this.Parent))
				return;
			using (new SystemWaitCursor())
			{
				var objMgr = Session.ObjectDataManager;
				// Display names follow the order of attachIDs, so disNames[i1] belongs to
				// attachIDs[i1].
				string[] disNames = this.Session.GetObjectsDisplayNames(attachIDs);
				List<string> skippedAttaches = new List<string>();
				for (int i1 = 0; i1 < attachIDs.Length; i1++)
				{
					// Equality match: an attachment shown as "Contract.docx" matches only a
					// template whose TemplateFileName is exactly "Contract.docx".
					PropertyRestrictionHelper restr2 = new PropertyRestrictionHelper(
						ReportWinWord.Attributes.TemplateFileName.Tag, disNames[i1], DS.relopEQ.ConstVal);
					TableRestrictionHelper tabRestr = new TableRestrictionHelper(
						DS.resAND.ConstVal, new IRestrictionHelper[] { restr2 });
					// The search runs over the Templates children of the document's category, not
					// of the document itself.
					var childIDs = objMgr.GetChildren(new DS.OID[] { ObjectHolder.CategoryId },
						new DS.TPropertyTag[] { ObjectWithReports.Attributes.Templates.Tag },
						tabRestr, true, true);

					if ((childIDs == null) || (childIDs.Length == 0))
					{
						// Attachments with no matching template are collected and listed in the
						// final warning.
						skippedAttaches.Add( disNames[i1]);
						continue;
					}
					// If several templates match, the first returned is used.
					DS.OID templateOID = childIDs[0];
					var templProps = objMgr.GetProperties(templateOID, 
						new DS.TPropertyTag[] { ReportWinWord.Attributes.UseClientEngine.Tag });
					// Templates flagged to use the client engine go straight to the report viewer
					// path.
					if ((templProps != null) && (templProps[0].PropertyTag.IsEquals(ReportWinWord.Attributes.UseClientEngine.Tag)) &&
						(templProps[0].Value.GetbVal()))
					{
						InsertAttachmentFromTemplateOld(templateOID, attachIDs[i1]);
						continue;
					}
					else
					{
						IWordTemplateManager wrdTemplMgr = (IWordTemplateManager)Session.ExternalModuleManager.GetExternalModuleInterface(
							"Business logic", typeof(IWordTemplateManager).FullName);
						// When the server module is unavailable, the client engine is used
						// instead.
						if (wrdTemplMgr == null)
							InsertAttachmentFromTemplateOld(templateOID, attachIDs[i1]);
						else
						{
							try
							{
								using (Stream result = StreamAccessOptimizer.WrapStream(wrdTemplMgr.FillTemplate2(this.ObjectHolder.Id, childIDs[0], attachIDs[i1], PropertyTag.Empty, new DS.TableRestriction())))
								{
									// A null result also falls back to the client engine.
									if (result == null)
									{
										InsertAttachmentFromTemplateOld(templateOID, attachIDs[i1]);
									}
									else
									{
										// The result is first written to a temp file named after
										// the attachment, then copied into the attachment's binary
										// data.
										string tempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "REPORT");
										string fileName = Path.Combine(tempFolder, disNames[i1]);
										using (FileStream stream = File.Create(fileName))
										{
											// Rewinds the result stream so the copy starts at its
											// first byte.
											result.Position = 0;
											Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(result, stream, 65535);
											stream.Flush();
											stream.Close();
										}
										using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
										{
											using (Stream writeStream = StreamAccessOptimizer.WrapStream(objMgr.UpdateBinaryStream
												(attachIDs[i1], Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite)))
											{
												Dravodor.TemplateLibrary.StreamCopy.Copy(stream, writeStream);
												// Truncates the stored data to the new length; if a
												// 100 KB attachment is refilled with 80 KB, the old
												// last 20 KB would otherwise remain.
												writeStream.SetLength(stream.Length);
											}
										}
										// Cleanup failures are ignored; the attachment is already
										// updated.
										try
										{
											File.Delete(fileName);
											Directory.Delete(tempFolder, true);
										}
										catch
										{
										}
									}
								}
							}
							catch (NotSupportedFormatException ex)
							{
								// A format the server engine cannot handle is retried with the
								// client engine.
								InsertAttachmentFromTemplateOld(templateOID, attachIDs[i1]);
							}
							catch (Exception ex)
							{
								// Other errors are shown for this attachment and the loop
								// continues with the next one.
								ExceptionForm.ShowException(ex.Message, ex.ToString(), this.Text);
							}
						}
					}
				}
				// The closing message is the skipped-names warning, joined with "; ", or the done
				// message, which also appears after errors shown per attachment.
				if (skippedAttaches.Count > 0)
				{
					string names = string.Join("; ", skippedAttaches);
					MessageBox.Show(string.Format(Resources.TheseAttachesNoTemplates, names),
						Resources.FillTemplateExtensionName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					MessageBox.Show(Resources.TemplateFillDone,
						Resources.FillTemplateExtensionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		/// <summary>
		/// Runs the client-side report viewer in save-to-file mode for the document and copies the
		/// first produced file into the attachment's data; errors are shown, not thrown.
		/// </summary>
		void InsertAttachmentFromTemplateOld(DS.OID templateOID, DS.OID fileReportOID)
		{
			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(templateOID))
				return;
			try
			{
                IReportViewerHelper reportViewer = ViewSite.BusinessLogic.CreateReportViewer(((ISessionHolder)ObjectHolder).Session);

				reportViewer.ReportMode = ReportModeEnum.SaveToFile;
				reportViewer.ReportTemplateOID = templateOID;
				reportViewer.SourceDataObject = ObjectHolder;
				reportViewer.ParentForm = this;

				reportViewer.FileReportOID = fileReportOID;
				reportViewer.DoReport();
				string[] files = reportViewer.ReportFiles;
				// When the viewer produces no files the attachment is left unchanged.
				if ((files != null) && (files.Length > 0))
				using (FileStream stream = File.Open(files[0], FileMode.Open, FileAccess.Read))
				{
					using (Stream writeStream = StreamAccessOptimizer.WrapStream(
						((ISessionHolder)this.ObjectHolder).Session.ObjectDataManager.UpdateBinaryStream(fileReportOID, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite)))
					{
						Dravodor.TemplateLibrary.StreamCopy.Copy(stream, writeStream);
						// Truncation here keeps shorter reports from leaving old bytes behind, as
						// in _FillTemplates.
						writeStream.SetLength(stream.Length);
					}
				}
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex,Text);
			}
		}

		public override void Shutdown()
		{
			// Shutdown unhooks handlers before dropping the fields they depend on, then releases
			// the Word session and finally calls the base.
			_IncomingEmail = false;
			// The selection handler each activation subscribed goes with the getter (the files page, shut down after this form,
			// changes its selection as it empties).
			if (_AttachFormGetter != null && _AttachFormGetter.AttachmentForm != null)
				_AttachFormGetter.AttachmentForm.AttachmentContainerView.ObjectContainerView.SelectionChanged -= ObjectContainerView_SelectionChanged;
			_AttachFormGetter = null;
			if (_AttachFormView != null)
			{
				_AttachFormView.OnInplaceFormActivated -= new InplaceFormActivationChanged(_AttachFormView_OnInplaceFormActivated);
				_AttachFormView.OnInplaceFormDeactivated -= new InplaceFormActivationChanged(_AttachFormView_OnInplaceFormDeactivated);
				_AttachFormView = null;
				// The provider came from the same container lookup as the view, so it is dropped
				// with it.
				_Provider = default(IToolStripProvider);
			}
			if (_WordSession != null)
				_WordSession.Release();
			_WordSession = default(WinWordSession);
			base.Shutdown();
		}
		void _ActionInsertAttachmentFromTemplate_Perform()
		{
			// Saves and checks the document first; then a single template is chosen and the
			// insertion is handed to InsertAttachFromTemplate.
			if (!this._OperationAllowed())
				return;
			DS.OID[] oids = this.ChooseReportForObject(SelectionModeEnum.SingleSelect);
			if ((oids == null) || (oids.Length == 0))
				return;
			DS.OID templateOID = oids[0];
			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(templateOID))
				return;
			IAttachmentInplaceForm attForm = this._AttachFormGetter.AttachmentForm;
			if (attForm == null)
				return;
			InsertAttachFromTemplate insertAttachAction = new InsertAttachFromTemplate(this.ViewSite, this, this.ObjectHolder, attForm);
			insertAttachAction.InsertAttachmentFromTemplate(templateOID);
		}

		bool _OperationAllowed()
		{
			// Checks in order: form present, attachments writable, the document saved, not locked.
			// Only the read-only case shows a message here, and a successful check always leaves
			// pending edits saved.
			IAttachmentInplaceForm attForm = this._AttachFormGetter.AttachmentForm;
			if (attForm == null)
				return false;
			// Document mode mode check
			if (attForm.ReadOnly)
			{
				MessageBox.Show(
					Resources.AttachesInReadOnlyMode, MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (this.ObjectSite.SaveObject() == Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus.Failed)
				return false;
			if (DocumentLockedInformer.Show(ObjectHolder, null))
				return false;
			return true;
		}

		void wordAppEvent_Quit()
		{
			// Releases the Word session, if any, when Word reports that it quit.
			if (_WordSession == null)
				return;
			_WordSession.Release();
		}

		/// <summary>
		/// Writes an attachment's binary data to a new temp folder and returns the file path. The
		/// file name comes from PR_ATTACH_FILENAME, or the display name when that is absent.
		/// </summary>
		string _CreateFileInTempDirectory(DS.OID fileOID)
		{
			string result = string.Empty;
			using (var objectHolder = ((ISessionHolder)ObjectHolder).Session.OpenObject(fileOID))
			{
				string _fileName = string.Empty;
				if (objectHolder[Attachment.PR_ATTACH_FILENAME].Exists)
					_fileName = objectHolder[Attachment.PR_ATTACH_FILENAME].StringValue;
				else
					_fileName = objectHolder.DisplayName;

				string _tempfolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "Attach");

				if (!string.IsNullOrEmpty(_fileName))
				{
					string ext = Path.GetExtension(_fileName);
					result = Path.Combine(_tempfolder, _fileName);
					// Paths over 260 characters are shortened to the first 20 characters of the
					// name plus "..." and the extension; a long "X...X.docx" becomes its first 20
					// characters followed by "....docx".
					if (result.Length > 260)
					{
						string short_fileName = _fileName.Substring(0, 20) + "..." + ext;
						result = Path.Combine(_tempfolder, short_fileName);
					}
				}
				else
				{
					// Without any name, the system temp file is used instead of the created
					// folder.
					result = Path.GetTempFileName();
				}
				using (FileStream stream = File.Create(result))
				{
					var propertyHolder = objectHolder[Attachment.PR_ATTACH_DATA_BIN];
					if (propertyHolder == null)
						throw new InvalidDataException(string.Format(
							Resources.AttributeNotFound, "PR_ATTACH_DATA_BIN"));
					// When the data property holds no value the file is created but left empty.
					if (propertyHolder.Exists)
						using (Stream readStream = propertyHolder.OpenStream(BinaryStreamAccessMode.Read, true))
						{
							Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(readStream, stream, 131072);
						}
				}
			}
			return result;
		}

		public override void ActionPerform(string actionUniqueName)
		{
			// The base implementation runs first; names that match none of the four actions do
			// nothing more here.
			base.ActionPerform(actionUniqueName);
			try
			{
				if (actionUniqueName == ActionConvertToPDFName)
				{
					_ActionConvertToPDF_Perform();
					return;
				}
				if (actionUniqueName == ActionFillTemplateName)
				{
					_ActionFillTemplate_Perform();
					return;
				}
				if (actionUniqueName == ActionInsertAttachmentFromTemplate)
				{
					_ActionInsertAttachmentFromTemplate_Perform();
					return;
				}
				if (actionUniqueName == ActionCompareWord)
				{
					_ActionCompareWord_Perform();
					return;
				}
			}
			catch (COMException ex)
			{
				// COM errors are rethrown as JalmeZoException, with a separate message resource
				// for this one error code and a general Word error message for the rest; unchecked
				// lets the constant, above the int range, be compared with ErrorCode.
				if (ex.ErrorCode == unchecked ((int)0x80040154L))
					throw new JalmeZoException(ex, Resources.MsOfficeErrorNotFound);
				else
					throw new JalmeZoException(ex, Resources.MsWordError);
			}
			catch (Exception ex)
			{
				// Non-COM exceptions from the handlers are shown to the user here rather than
				// rethrown.
				ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(ex, this.Session), ex.ToString(), Resources.ErrorOccured);
			}
		}
	}
}
