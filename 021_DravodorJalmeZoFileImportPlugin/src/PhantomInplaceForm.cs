/*
 * An invisible in-place form that adds Import and Export menu actions to object container views
 * and opens the matching wizards. Init subscribes to active-form changes, sets child action
 * visibility from the holder's category and id, and passes the resulting actions to each inner
 * form that accepts external actions. Whenever the active form changes, the two parent actions are
 * shown or hidden based on the user's groups, the container attribute name and whether the holder
 * is new. ActionPerform sends action names to _DoImport or _DoExport, which find the single active
 * container form and show a modal wizard. PhantomInplaceFormInfo registers the form and declares
 * its action tree, and Shutdown removes the event handler that Init added.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.FileImport.Plugin.ExportWizard;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

#endregion

namespace Dravodor.JalmeZo.FileImport.Plugin
{
	/// <summary>
	/// Form without a visual part; it exists only to own actions, react to active-form changes and
	/// run import or export wizards.
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public class PhantomInplaceForm : BasePropertiesControl
	{
		/// <summary>
		/// Returning null means the host has no control to place, so the form stays invisible while
		/// its actions are still registered.
		/// </summary>
		public override Control Control
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Uses the same name as PhantomInplaceFormInfo, which is this type's full name, so the
		/// registered info and the running form agree.
		/// </summary>
		protected override string FormUniqueName
		{
			get
			{
				return PhantomInplaceFormInfo.UniqueName;
			}
		}

		public PhantomInplaceForm()
		{
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
		    base.Init(objectHolder, objectSite, creation);
		    // Subscribes before any forms are inspected, so later switches between inner forms
		    // update the toolbar; Shutdown removes this same handler.
		    InplaceFormCollectionContainer.ActiveFormChanged += InplaceFormCollectionContainer_ActiveFormChanged;

		    // Only items that are IInplaceFormView and whose InplaceForm supports external actions
		    // receive the actions; an empty array skips the loop.
		    var insideForms = _GetInplaceFormView(InplaceFormCollectionContainer);
		    if (insideForms != null && insideForms.Length > 0)
		    {
		        for (int i = 0; i < insideForms.Length; i++)
		        {
		            IObjectContainerInplaceFormExternalActions eAct = insideForms[i].InplaceForm as IObjectContainerInplaceFormExternalActions;
		            if (eAct != null)
		            {
		                // _FindActions runs once for each matching inner form, so child visibility
		                // is recomputed each time and the same action objects are handed to every
		                // such form.
		                FUIS.Action[] fuisActions = _FindActions(objectHolder);
		                eAct.AddExternalAction(fuisActions);
		            }
		        }
		    }
		}

        /// <summary>
        /// Returns null when no action manager is assigned; callers treat null as a reason to do
        /// nothing.
        /// </summary>
        IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Same null rule as _FindActionByName, but returns the FUIS action object whose
        /// ChildActions can be changed.
        /// </summary>
        FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindFUISAction(name);
        }

	    /// <summary>
	    /// Example: a user in the export/import group viewing a saved holder's container named
	    /// "Reminders" sees both actions hidden, while a container with a name not on the list
	    /// shows both; a new holder hides both in any case.
	    /// </summary>
	    void InplaceFormCollectionContainer_ActiveFormChanged(object sender, EventArgs e)
	    {
	        IAction actionExport = _FindActionByName(ActionExportName);
            IAction actionImport = _FindActionByName(ActionImportName);
            // When either parent action is missing, visibility is left as it is and no group query
            // is made.
            if (actionExport == null || actionImport == null)
                return;

            IAttributeDescriptionHolder containerAttributeHolder;
            var cList = _GetContainerControl(out containerAttributeHolder);
            bool importVisible = true;
            bool exportVisible = true;
            // The result indexes follow the OID array order: groups[0] is the export/import group
            // and groups[1] is the administrators group.
            bool[] groups = ((ISessionHolder)ObjectHolder).Session.IsUserInGroups(new DS.OID[]
            {
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.ExportImportGroup,
                Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID
            });
            // Users in neither group lose both actions, and the attribute and new-object checks
            // are skipped.
            if (!groups[0] && !groups[1])
            {
                importVisible = false;

                exportVisible = false;
            }
            else
            {
                if (containerAttributeHolder != null)
                {
                    string atName = containerAttributeHolder.Name;
                    if (!string.IsNullOrWhiteSpace(atName))
                    {
                        // Exact, case-sensitive comparison against fixed attribute names; any
                        // other non-blank name keeps both actions visible.
                        if (atName == "Versions journal" || atName == "Document signatures" || atName == "Transfer journal"
                                || atName == "Registration records" || atName == "Acknowledgements" || atName == "Object digital signatures"
                            || atName == "Reminders" || atName == "Executors" || atName == "EDMS_RESOLUTION" || atName == "Mailing" || atName == "EDMS_FIELD_DOCUMENT_EXECUTION")
                        {
                            importVisible = false;
                            exportVisible = false;
                        }
                    }
                }
                else
                {
                    // No attribute means there is not exactly one active container form, so there
                    // is nothing to import into or export from.
                    importVisible = false;
                    exportVisible = false;
                }
                
                // An unsaved holder hides both actions, overriding whatever the attribute check
                // decided.
                if (ObjectHolder != null && ObjectHolder.IsNew)
                {
                    exportVisible = false;
                    importVisible = false;
                }
            }

            actionExport.Visible = exportVisible;
            actionImport.Visible = importVisible;
	    }

	    /// <summary>
	    /// Filters the container's items down to in-place form views; returns an empty array, never
	    /// null, when none match.
	    /// </summary>
	    IInplaceFormView[] _GetInplaceFormView(IInplaceFormCollectionContainer container)
	    {
            List<IInplaceFormView> ret = new List<IInplaceFormView>();
            foreach (var f in container)
            {
                var fv = f as IInplaceFormView;
                if (fv != null)
                    ret.Add(fv);
	        }

            return ret.ToArray();
	    }

	    /// <summary>
	    /// Sets child visibility from where the holder sits. Example: a holder whose category is or
	    /// inherits from MessagesFolder shows EML import and EML export and hides file and CSV
	    /// import; the user dictionary hides file and EML import but shows CSV import.
	    /// </summary>
	    FUIS.Action[] _FindActions(IObjectHolder objectHolder)
	    {
	        var cat = objectHolder.Category;
            var OID = objectHolder.Id;

	        bool inFolder = cat.IsOrInheritedFrom(MessagesFolder.CategoryOID);

            // The holder counts as a dictionary only when its id equals one of two dictionary
            // object ids.
            var inDictionary = DS.OIDExtensions.IsEquals(OID, UserDictionary.OID) || DS.OIDExtensions.IsEquals(OID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);

            
	        var actionImport = _FindFUISActionByName(ActionImportName);
	        var actionExport = _FindFUISActionByName(ActionExportName);

            // The case labels are literals equal to the static name fields, so renaming an action
            // requires changing both places.
            if (actionImport != null && actionImport.ChildActions != null && actionImport.ChildActions.Length > 0)
	        {
	            for (int i = 0; i < actionImport.ChildActions.Length; i++)
                {
                    var n = actionImport.ChildActions[i].Name;
                    switch (n)
                    {
                        case "ImportFilesFromFolder":
                            var actionFileImport = actionImport.ChildActions[i];
                            if (!inDictionary && !inFolder)
                                actionFileImport.Visible = true;
                            else
                                actionFileImport.Visible = false;
                            break;
                        case "ImportFromEML":
                            var actionEmlImport = actionImport.ChildActions[i];
                            actionEmlImport.Visible = false;
                            if (inFolder)
                                actionEmlImport.Visible = true;
                            break;
                        case "ImportFromCSV":
                            var actionCsvImport = actionImport.ChildActions[i];
                            actionCsvImport.Visible = false;
                            if (!inFolder)
                                actionCsvImport.Visible = true;
                            break;
                    }
                }
	        }

            if (actionExport != null && actionExport.ChildActions != null && actionExport.ChildActions.Length > 0)
            {
                for (int i = 0; i < actionExport.ChildActions.Length; i++)
                {
                    // Only the EML export child is toggled; the CSV and file export children keep
                    // whatever visibility they already have.
                    if (string.Compare(actionExport.ChildActions[i].Name, "ExportToEML") == 0)
                    {
                        var actionEmlExport = actionExport.ChildActions[i];
                        actionEmlExport.Visible = false;
                        if (inFolder)
                            actionEmlExport.Visible = true;
                    }
                }
            }

            // Collects only the parents that were found, so the result is empty when no action
            // manager is assigned.
            var list = new List<FUIS.Action>();
	        if (actionImport != null)
	            list.Add(actionImport);
	        if (actionExport != null)
	            list.Add(actionExport);

            return list.ToArray();
	    }

        /// <summary>
        /// Needs both the container control and its attribute. Excel mode opens the CSV import
        /// wizard, Eml opens the EML wizard on the holder's documents attribute, and Attachment
        /// opens the file import wizard. Any exception is shown in an error dialog instead of
        /// reaching the host.
        /// </summary>
        void _DoImport(ExportType importMode)
        {
			try
			{
			    IAttributeDescriptionHolder contAttr;
			    var cList = _GetContainerControl(out contAttr);
			    if (cList == null || contAttr == null)
			        return;

			    if (importMode == ExportType.Excel)
			    {
			        using (var f = new Dravodor.JalmeZo.FileImport.Plugin.CSV.ImportWizard(contAttr, ObjectHolder))
			        {
			            // Settings load before the dialog and save after it, keyed by this type's
			            // full name, so every instance shares one set of wizard settings.
			            IPersistComponentSettings p = f as IPersistComponentSettings;
			            if (p != null)
			            {
			                p.SettingsKey = this.GetType().FullName;
			                p.LoadComponentSettings();
			            }

			            f.ShowDialog();
			            if (p != null)
			            {
			                p.SaveComponentSettings();
			            }
			        }
			    }
                else if (importMode == ExportType.Eml)
                {
                    using (var f = new Dravodor.JalmeZo.FileImport.Plugin.EML.Wizard(Session, ObjectHolder.Id,Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
                    {
                        f.ShowDialog();
                    }
                }
                else if (importMode == ExportType.Attachment)
                {
                    using (var f = new Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.ImportWizard(Session, ObjectHolder))
                        f.ShowDialog();
                }
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.ErrorOccured);
			}
        }

        /// <summary>
        /// Only the container control is required here; the attribute is ignored, and the mode is
        /// passed unchanged to the export wizard.
        /// </summary>
        void _DoExport(ExportType exportMode)
        {
			try
			{
			    IAttributeDescriptionHolder contAttr;
			    var cList = _GetContainerControl(out contAttr);
			    if (cList == null)
			        return;

			    using (var f = new ExportWizzard(cList, exportMode))
			    {
			        IPersistComponentSettings p = f as IPersistComponentSettings;
			        if (p != null)
			        {
			            p.SettingsKey = this.GetType().FullName;
			            p.LoadComponentSettings();
			        }

			        f.ShowDialog();
			        if (p != null)
			        {
			            p.SaveComponentSettings();
			        }
			    }
			}
			catch (Exception ex)
			{
				// Errors from building or running the wizard are shown to the user and are not
				// rethrown.
				ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.ErrorOccured);
			}
        }

        /// <summary>
        /// The CSV export action runs the export wizard in ExportType.Excel mode.
        /// </summary>
        void _ActionExportCSV_Perform()
        {
            _DoExport(ExportType.Excel);
        }

        void _ActionExportEML_Perform()
        {
            _DoExport(ExportType.Eml);
        }

        void _ActionExportFiles_Perform()
        {
            _DoExport(ExportType.Attachment);
        }

        /// <summary>
        /// The CSV import action likewise maps to ExportType.Excel, which _DoImport routes to the
        /// CSV import wizard.
        /// </summary>
        void _ActionImportCSV_Perform()
        {
            _DoImport(ExportType.Excel);
        }


        /// <summary>
        /// Returns a control only when exactly one active form view exists and it is an
        /// ObjectContainerInplaceForm. The attribute can be set while the control is null if that
        /// form's view is not an ObjectContainerControl.
        /// </summary>
        ObjectContainerControl _GetContainerControl(out IAttributeDescriptionHolder containerAttrib)
        {
            ObjectContainerControl cList = null;
            containerAttrib = null;
            var ifs = InplaceFormCollectionContainer.ActiveFormViews;
            if (ifs != null && ifs.Length == 1)
            {

                ObjectContainerInplaceForm oif = ifs[0].InplaceForm as ObjectContainerInplaceForm;
                if (oif != null)
                {
                    containerAttrib = oif.ContainerAttribute;
                    cList = oif.ObjectContainerView as ObjectContainerControl;
                }
            }

            return cList;
        }

        /// <summary>
        /// True only when a session exists and the user is in the schema group or the
        /// administrators group; with no session it returns false.
        /// </summary>
        bool _CanIUseCommandExportImport
        {
            get
            {
                bool rv = false;
                if (Session != null)
                {
                    var groups = Session.IsUserInGroups(new DS.OID[]
                    {
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.SchemaManagement.Schema.Objects.SchemaGroup,
                        Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID
                    });
                    if (groups[0] || groups[1])
                        rv = true;
                }

                return rv;
            }
        }

        void _ActionImportEML_Perform()
        {
            _DoImport(ExportType.Eml);
        }

        void _ActionImportFiles_Perform()
        {
            _DoImport(ExportType.Attachment);
        }

        /// <summary>
        /// These names link ActionInfo registration, the lookups in the visibility code and the
        /// routing in ActionPerform; they are public static fields, so a change here affects all
        /// three.
        /// </summary>
        public static string ActionImportName = "ImportToJalmeZo";
        public static string ActionImportFilesName = "ImportFilesFromFolder";
        public static string ActionImportEMLName = "ImportFromEML";
        public static string ActionImportCSVName = "ImportFromCSV";

        public static string ActionExportName = "ExportFromJalmeZo";
        public static string ActionExportCSVName = "ExportToCSV";
        public static string ActionExportEMLName = "ExportToEML";
        public static string ActionExportFilesName = "ExportFilesToFolder";

        /// <summary>
        /// Detaches the handler added in Init so the container stops calling into the form after
        /// shutdown.
        /// </summary>
        public override void Shutdown()
        {
            InplaceFormCollectionContainer.ActiveFormChanged -= InplaceFormCollectionContainer_ActiveFormChanged;
            base.Shutdown();
        }

        /// <summary>
        /// The base class handles the name first, and then an exact match picks one wizard. The
        /// import parent name returns without doing anything, while the export parent name and
        /// unknown names match nothing and fall through with no effect.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionImportFilesName)
            {
                _ActionImportFiles_Perform();
                return;
            }

            if (actionUniqueName == ActionImportEMLName)
            {
                _ActionImportEML_Perform();
                return;
            }

            if (actionUniqueName == ActionImportCSVName)
            {
                _ActionImportCSV_Perform();
                return;
            }
            
            // The import parent only opens its submenu, so selecting it starts no wizard.
            if (actionUniqueName == ActionImportName)
            {
                return;
            }
        
            if (actionUniqueName == ActionExportCSVName)
            {
                _ActionExportCSV_Perform();
                return;
            }

            if (actionUniqueName == ActionExportEMLName)
            {
                _ActionExportEML_Perform();
                return;
            }

            if (actionUniqueName == ActionExportFilesName)
            {
                _ActionExportFiles_Perform();
                return;
            }
        }


    }

    /// <summary>
    /// Describes the form to the host: in-place context, AboveHigh priority, one category name and
    /// the tree of import and export actions.
    /// </summary>
    public class PhantomInplaceFormInfo : IFormInfo, ICommandsInfo
	{
		
	    /// <summary>
	    /// Taken from the form type's full name, so it stays in step with
	    /// PhantomInplaceForm.FormUniqueName.
	    /// </summary>
	    public static readonly string UniqueName = typeof(PhantomInplaceForm).FullName;
        string IExtensionContextInfo.UniqueName { get { return UniqueName; } }

	    public FormContext Context
		{
			get
			{
				return FormContext.Inplace;
			}
		}

		public FormPriority Priority
		{
			get
			{
				return FormPriority.AboveHigh;
			}
		}

	    /// <summary>
	    /// Creates a new instance of this form.
	    /// </summary>
	    /// <returns>A new instance of this form.</returns>
	    public IForm CreateInstance()
        {
            return new PhantomInplaceForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string Name
        {
            get { return UniqueName; }
        }


        public string Description
        {
            get { return string.Empty; }
        }


        /// <summary>
        /// A new array is returned on each call, so callers cannot change the stored category list.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.System.Object" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }


        /// <summary>
        /// Builds a new list on every read: first the base properties actions, then the three
        /// import children and their parent under the File menu, then the three export children and
        /// their parent. Child names must match the names checked in ActionPerform.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get 
            {
                List<IActionInfo> l = new List<IActionInfo>();

                l.AddRange(BasePropertiesControlActions.ActionInfos);

                ActionInfo eaInplaceFileImport = new ActionInfo(
    PhantomInplaceForm.ActionImportFilesName,
    Resource.ActionImportFilesCaption,
    string.Empty,
    Resource.image_ImportFileIcon,
    -1,
    ToolStripItemDisplayStyle.ImageAndText,
    false,
    null,
    null,
    true,
    Shortcut.None,
    -1);

                l.Add(eaInplaceFileImport);

                ActionInfo eaEmlImport = new ActionInfo(
    PhantomInplaceForm.ActionImportEMLName,
    Resource.ActionImportEMLCaption,
    string.Empty,
    Resource.image_ImportEML,
    -1,
    ToolStripItemDisplayStyle.ImageAndText,
    false,
    null,
    null,
    true,
    Shortcut.None,
    -1);

                l.Add(eaEmlImport);

                // CSV import uses the Excel caption and image, which matches its route through
                // ExportType.Excel.
                ActionInfo eaCSVImport = new ActionInfo(
                    PhantomInplaceForm.ActionImportCSVName,
                    Resource.ImportFromExcel,
                    string.Empty,
                    Resource.image_ExportToExcel,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    true,
                    Shortcut.None,
                    -1);

                l.Add(eaCSVImport);

                // The parent lists its children in the order file, EML, CSV; that array order, not
                // the order of the declarations above, sets the submenu order.
                var ai = new ActionInfo(PhantomInplaceForm.ActionImportName,
                    Resource.ActionImportCaption,
                    string.Empty,
                    Resource.image_Import,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    new[] { eaInplaceFileImport, eaEmlImport, eaCSVImport },
                    true,
                    Shortcut.None,
                    6);

                l.Add(ai);

                ActionInfo eaOutplaceCSVExport = new ActionInfo(
                    PhantomInplaceForm.ActionExportCSVName,
                    Resource.ExportToExcel,
                    string.Empty,
                    Resource.image_ExportToExcel,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    true,
                    Shortcut.None,
                    -1);

                l.Add(eaOutplaceCSVExport);

                ActionInfo eaOutplaceEMLExport = new ActionInfo(
                    PhantomInplaceForm.ActionExportEMLName,
                    Resource.ExportToEML,
                    string.Empty,
                    Resource.image_ExportToExcel,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    null,
                    null,
                    true,
                    Shortcut.None,
                    -1);

                l.Add(eaOutplaceEMLExport);

                ActionInfo eaOutplaceFileExport = new ActionInfo(
    PhantomInplaceForm.ActionExportFilesName,
    Resource.ExportAttachments,
    string.Empty,
    Resource.image_ImportFileIcon,
    -1,
    ToolStripItemDisplayStyle.ImageAndText,
    false,
    null,
    null,
    true,
    Shortcut.None,
    -1);

                l.Add(eaOutplaceFileExport);

                // The export parent lists file, EML and CSV export in that order, also under the
                // File menu, and reuses the import parent's image.
                var aE = new ActionInfo(PhantomInplaceForm.ActionExportName,
                    Resource.ActionExportCaption,
                    string.Empty,
                    Resource.image_Import,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemFile,
                    new[] { eaOutplaceFileExport, eaOutplaceEMLExport, eaOutplaceCSVExport },
                    true,
                    Shortcut.None,
                    5);

                l.Add(aE);

                return l.ToArray(); 
            }
           
        }
	}
}
