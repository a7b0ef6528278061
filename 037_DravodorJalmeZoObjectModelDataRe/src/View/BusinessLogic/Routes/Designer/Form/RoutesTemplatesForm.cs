/*
 * A preview container form for the route templates stored under a holder's Routes attribute, with
 * two named actions dispatched from ActionPerform. Import lets the user pick XML files, streams
 * each one into the server through the business logic module's ITemplateRouteManager, and lists
 * per-file failures in ImportRoutesTemplatesErrorForm. Export gathers the OIDs of the selected
 * rows and runs ExportWizzard on them. The wizard's save path is kept between exports and
 * persisted through a static Settings instance. The export action is enabled only while at least
 * one row is selected.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesTemplates;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard;
using System.IO;
using String = System.String;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    public partial class RoutesTemplatesForm : JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm.PreviewInplaceContainerForm
    {
        public static string UniqueName = typeof(RoutesTemplatesForm).FullName;
        public static string ActionExportRoutesTemplatesName = "_ActionExportRoutesTemplates";
        public static string ActionImportRoutesTemplatesName = "_ActionImportRoutesTemplates";

        /// <summary>
        /// One static instance is shared by every form of this type, so all of them read and save
        /// the same path.
        /// </summary>
        private static Settings _Settings = new Settings();
        /// <summary>
        /// Passed to the export wizard and read back afterwards; it starts empty until
        /// LoadComponentSettings fills it.
        /// </summary>
        private string _SaveRoutesTemplatePath = String.Empty;
       

        
        public RoutesTemplatesForm()
        {
            InitializeComponent();
            
        }
        public override JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if(ObjectHolder == null)
                    return null;
                return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesTemplates.Attributes.Routes.Tag];
            }
        }
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            // A negative index means nothing is selected, which is the same stop condition the
            // export loop uses.
            int selectedIndex = ObjectContainerControl.Selection.GetFirstSelectedIndex();
            IAction action = _FindActionByName(ActionExportRoutesTemplatesName);
            if (action != null)
                action.Enabled = selectedIndex < 0 ? false : true;
            
        }
        
        private IAction _FindActionByName(string name)
        {
            // Without an action manager no action can be found, so UpdateActionsButtons leaves the
            // buttons unchanged.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        private void _ActionImportRoutesTemplates_Perform()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = Resources.XmlFilesMask;
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            string[] fileNames = openFileDialog.FileNames;
            if (fileNames == null || fileNames.Length == 0)
                return;
            // errors[i] holds the result for fileNames[i]; the two arrays stay aligned by index.
            RouteOperationResult[] errors = new RouteOperationResult[fileNames.Length];
            
            // The module interface is looked up by module name and interface type name. The wait
            // cursor stays on for the whole loop, and the manager is disposed after the last file.
            using (ITemplateRouteManager rm = (ITemplateRouteManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(ITemplateRouteManager).FullName))
            using(new FUIS.SystemWaitCursor())
            {
                for (int i = 0; i < fileNames.Length; i++)
                {
                    string fileName = fileNames[i];
                    // Each file is opened read-only and copied into the stream returned by Import
                    // for this holder, 262144 bytes (256 × 1024) per chunk. Both streams are
                    // disposed before the next file, so only one file is open at a time. The
                    // server imports the template when the stream is disposed; a failure is kept as
                    // this file's result and the next file is still imported.
                    errors[i] = new RouteOperationResult { Success = true };
                    try
                    {
                        using (StreamEx streamEx = rm.Import(ObjectHolder.Id, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesStorage.Attributes.Routes.Tag))
                        using (Stream stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                        {
                            StreamCopy.Perform(stream, streamEx, 262144);

                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is kept for display.
                        errors[i] = new RouteOperationResult { Success = false, Message = ex.Message };
                    }
                }
            }
            // Keyed by file name without its folder, so two failed files with the same name in
            // different folders keep only the later message.
            Dictionary<string, string> errorREsult = new Dictionary<string, string>();
            if (errors.Length > 0)
            {
                for (int i = 0; i < errors.Length; i++)
                {
                    if (!errors[i].Success)
                    {
                        errorREsult[Path.GetFileName(fileNames[i])] = errors[i].Message;
                    }
                }
            }
            // When every file succeeds, no dialog is shown.
            if (errorREsult.Count > 0)
            {
                using (ImportRoutesTemplatesErrorForm form = new ImportRoutesTemplatesErrorForm(errorREsult))
                {
                    form.ShowDialog();
                }
            }
        }

        private void _ActionExportRoutesTemplates_Perform()
        {
            List<DS.OID> oids = new List<DS.OID>();

            // Walks the selection from the first selected index through GetNextSelectedIndex until
            // it returns a negative value.
            for (int index = ObjectContainerControl.Selection.GetFirstSelectedIndex();
                     index >= 0;
                     index = ObjectContainerControl.Selection.GetNextSelectedIndex(index))
            {
                oids.Add(ObjectContainerControl.Selection.GetObjectOID(index));
            }
            
            using (ExportWizzard.ExportWizzard exp = new ExportWizzard.ExportWizzard(ObjectHolder.Session,oids.ToArray()))
            {
                exp.SaveRoutesTemplatePath = _SaveRoutesTemplatePath;
                
                exp.ShowDialog();

                // The path left in the wizard is kept for the next export and is written to
                // settings by SaveComponentSettings.
                _SaveRoutesTemplatePath = exp.SaveRoutesTemplatePath;
            }

        }
        #region IViewLayoutTemplate Members
        public override void LoadComponentSettings()
        {
            // The path is read before the base settings load.
            _SaveRoutesTemplatePath = _Settings.SaveRoutesTemplatePath;
            base.LoadComponentSettings();
        }

        public override void SaveComponentSettings()
        {
            // The path is stored and the shared settings are saved before the base settings are
            // saved.
            _Settings.SaveRoutesTemplatePath = _SaveRoutesTemplatePath;
            _Settings.Save();
            base.SaveComponentSettings();
        }
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handler always runs first; other action names get only the base handling,
            // and the names are compared by exact string equality.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionExportRoutesTemplatesName)
            {
                _ActionExportRoutesTemplates_Perform();
                return;
            }
            if (actionUniqueName == ActionImportRoutesTemplatesName)
            {
                _ActionImportRoutesTemplates_Perform();
                return;
            }
        }
        #endregion
    }
}
