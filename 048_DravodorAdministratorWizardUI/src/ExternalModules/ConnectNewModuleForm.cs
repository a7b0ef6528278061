/*
 * Lets an administrator pick an external module that is not yet registered, register it with the
 * application server, start it, and then optionally restart the administrator through the updater.
 * On load the form asks the session's external-module manager whether it supports IManager2. If it
 * does, the list of modules comes from the server's file-system scan. Otherwise it is built from
 * resource strings, filtered by licence keys and by the unique names already registered. The
 * chosen module travels from the combo box through CreateModule to StartExternalModule, and
 * _Modules and _Url carry state between the event handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel;
using String = System.String;

namespace Dravodor.AdministratorWizard.UI.ExternalModules
{
    public partial class ConnectNewModuleForm : Form
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards; every server call in this form
        /// goes through this session.
        /// </summary>
        private IDravodorAdministrativeSession _DravodorAdministrativeSession;
        /// <summary>
        /// Filled by _AddModulesNew or _AddModulesOld during Load, copied into the combo box, and
        /// shrunk by one entry when a module is registered.
        /// </summary>
        public List<ExternalModule> _Modules = new List<ExternalModule>();
        /// <summary>
        /// When true, _AddModulesOld leaves out the EDMS and physical-person entries.
        /// </summary>
        private bool _IsRalteVan;

        /// <summary>
        /// Licence keys read through IsLicense; the ones passed to it in _AddModulesOld decide
        /// whether a module is offered.
        /// </summary>
        public const string _WorkStatistics = "WorkStatistics";
        public const string _ControllableDocument = "ControllableDocument";
        public const string _DocumentTransferJournal = "DocumentTransferJournal";
        public const string _History = "History";
        public const string _InternetMailTransport = "InternetMailTransport";
        public const string _EventLogger = "EventLogger";
        public const string _DirectoryIntegration = "DirectoryIntegration";
        public const string _VelveLin = "VelveLin";
        public const string _EDMS_CitizenRequests = "EDMS_CitizenRequests";
        public const string _EDMS_Projects = "EDMS_Projects";
        public const string _EDMS_Reminders = "EDMS_Reminders";
        public const string _EDMS_InternalNotes = "EDMS_InternalNotes";
        public const string _EDMS_Resolutions = "EDMS_Resolutions";
        public const string _EDMS_DigitalSignature = "EDMS_DigitalSignature";
        public const string _Requests = "Requests";
        public const string _RequestsOBTELIX = "RequestsOBTELIX";
        public const string _WCO = "WCO";
        public const string _RoutingDocument = "EDMS.RoutingDocuments";
        public const string _TicketAuthentication = "TicketAuthentication";
        public const string _Cleaning = "Cleaning";
        public const string _CalculatedFields = "CalculatedFields";

        /// <summary>
        /// The session must be stored before InitializeComponent, because the Load handler wired
        /// there reads it.
        /// </summary>
        public ConnectNewModuleForm(IDravodorAdministrativeSession dravodorAdministrativeSession, bool isRalteVan)
        {
            // A null session fails here with ApplicationException rather than later inside the
            // Load handler.
            if (dravodorAdministrativeSession == null)
            {
                throw new ApplicationException("dravodorAdministrativeSession is null");
            }
            _DravodorAdministrativeSession = dravodorAdministrativeSession;
            _IsRalteVan = isRalteVan;
            InitializeComponent();
            // Runs after InitializeComponent, so the controls that FontApplier.ApplyFont walks
            // already exist.
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Chooses between the two ways of building the module list, depending on what the server's
        /// manager supports.
        /// </summary>
        private void ConnectNewModuleForm_Load(object sender, EventArgs e)
        {
            // The run button stays disabled until _ExternalModuleComboBox_SelectedIndexChanged
            // sees a real selection, and the link stays hidden until a module with a URL is
            // chosen.
            _RunButton.Enabled = false;
            _MoreInformationLinkLabel.Visible = false;

            // The `as` cast gives null when the manager lacks IManager2, and that null selects the
            // resource-based list.
            JalmeZo.ApplicationServer.ExternalModules.IManager2 externalModuleManagerEx = _DravodorAdministrativeSession.JalmeZoSession.Session.ExternalModulesManager as JalmeZo.ApplicationServer.ExternalModules.IManager2;
            if (externalModuleManagerEx == null)
            {
                _AddModulesOld();
            }
            else
            {
                // The server returns only modules found on disk that are not registered, so no
                // installed-name filtering happens on this path.
                _AddModulesNew(externalModuleManagerEx.GetUnregisteredExternalModulesFromFileSystem());
            }
        }

        /// <summary>
        /// Maps each server record onto an ExternalModule. The server's URL goes into RelativePath
        /// and its SiteURL into URL, which is the link shown as more information. CreateModule
        /// later writes these two back into the same two fields.
        /// </summary>
        private void _AddModulesNew(JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation2[] externalModulesInformation2)
        {
            // A null or empty array leaves the combo box empty, so the run button can never be
            // enabled.
            if (externalModulesInformation2 == null
                || externalModulesInformation2.Length == 0)
            {
                return;
            }

            foreach (JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation2 moduleInfo2 in externalModulesInformation2)
            {
                _Modules.Add(new ExternalModule(moduleInfo2.UniqueName, 
                    moduleInfo2.DisplayName, 
                    moduleInfo2.Description, 
                    moduleInfo2.URL, 
                    moduleInfo2.SiteURL));
            }
            if (_Modules != null && _Modules.Count > 0)
            {
                // The combo box is sorted, so items appear in order of ExternalModule.ToString,
                // which is Name, whatever order _Modules has.
                _ExternalModuleComboBox.Items.AddRange(_Modules.ToArray());
            }
        }
        /// <summary>
        /// Builds the list from resource strings. Each candidate is added only if its unique name
        /// is not already registered and, for most of them, if its licence key parses as true.
        /// Business logic, routing document and contacts need no licence check.
        /// </summary>
        private void _AddModulesOld()
        {
            // Registered modules are known here only by OID, so each one's unique name must be
            // fetched separately below.
            DS.OID[] OIDsExternalModules = _DravodorAdministrativeSession.JalmeZoSession.ExternalModuleManager.ExternalModuleOIDs;

            List<string> installedModules = new List<string>();
            ExternalModule module;

            // A null or empty OID array leaves installedModules empty, so every licensed candidate
            // is offered.
            if (OIDsExternalModules != null && OIDsExternalModules.Length > 0)
            {
                for (int i = 0; i < OIDsExternalModules.Length; i++)
                {
                    // Asks for the single UniqueName property of one OID and takes the first
                    // element of the result.
                    DS.ObjectProperty property = _DravodorAdministrativeSession.JalmeZoSession.ObjectDataManager.GetProperties(OIDsExternalModules[i], new DS.TPropertyTag[] { DravodorAdministratorWizardUI.PropertyTags.UniqueName })[0];

                    // A name is recorded only when the returned property really carries the
                    // UniqueName tag; any other result is skipped.
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(property.PropertyTag, DravodorAdministratorWizardUI.PropertyTags.UniqueName))
                    {
                        installedModules.Add(property.Value.GetwstrVal());
                    }
                }
            }

            // Comparisons use List.Contains, so they are exact and case-sensitive against the
            // registered unique names.
            if (!installedModules.Contains(Resource.BusinesLogicModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.BusinesLogicModuleUniqueName,
                    Resource.BusinesLogicModuleName,
                    Resource.BusinesLogicModuleDescription,
                    Resource.BusinesLogicModuleRelativePath,
                    Resource.BusinesLogicModuleURL);
                _Modules.Add(module);
            }

            if (!installedModules.Contains(Resource.RoutingDocumentUniqueName))
            {
                module = new ExternalModule(
                    Resource.RoutingDocumentUniqueName,
                    Resource.RoutingDocumentModuleName,
                    Resource.RoutingDocumentModuleDescription,
                    Resource.RoutingDocumentModuleRelativePath,
                    string.Empty);
                _Modules.Add(module);
            }

            // Each licensed entry below follows the same pattern: the licence is checked first,
            // then the installed names. For example, a DirectoryIntegration value of "True" with
            // no matching installed name adds the entry.
            if (IsLicense(_DirectoryIntegration) && !installedModules.Contains(Resource.DirectoryIntegrationModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.DirectoryIntegrationModuleUniqueName,
                    Resource.DirectoryIntegrationModuleName,
                    Resource.DirectoryIntegrationModuleDescription,
                    Resource.DirectoryIntegrationModuleRelativePath,
                    Resource.DirectoryIntegrationModuleURL);
                _Modules.Add(module);
            }

            // EDMS is hidden when _IsRalteVan is set; otherwise it needs at least one of the
            // six EDMS licence keys.
            if (!_IsRalteVan && !installedModules.Contains(Resource.EDMSModuleUniqueName))
            {
                if (IsLicense(_EDMS_CitizenRequests) || IsLicense(_EDMS_DigitalSignature) || IsLicense(_EDMS_InternalNotes)
                    || IsLicense(_EDMS_Projects) || IsLicense(_EDMS_Reminders) || IsLicense(_EDMS_Resolutions))
                {
                    module = new ExternalModule(
                        Resource.EDMSModuleUniqueName,
                        Resource.EDMSModuleName,
                        Resource.EDMSModuleDescription,
                        Resource.EDMSModuleRelativePath,
                        Resource.EDMSModuleURL);
                    _Modules.Add(module);
                }
            }

            if (IsLicense(_EventLogger) && !installedModules.Contains(Resource.EventLoggerModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.EventLoggerModuleUniqueName,
                    Resource.EventLoggerModuleName,
                    Resource.EventLoggerModuleDescription,
                    Resource.EventLoggerModuleRelativePath,
                    Resource.EventLoggerModuleURL);
                _Modules.Add(module);
            }

            // The licence key here is _VelveLin, while the module data comes from the GalviNor
            // resources.
            if (IsLicense(_VelveLin) && !installedModules.Contains(Resource.GalviNorModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.GalviNorModuleUniqueName,
                    Resource.GalviNorModuleName,
                    Resource.GalviNorModuleDescription,
                    Resource.GalviNorModuleRelativePath,
                    Resource.GalviNorModuleURL);
                _Modules.Add(module);
            }

            if (IsLicense(_History) && !installedModules.Contains(Resource.HistoryModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.HistoryModuleUniqueName,
                    Resource.HistoryModuleName,
                    Resource.HistoryModuleDescription,
                    Resource.HistoryModuleRelativePath,
                    Resource.HistoryModuleURL);
                _Modules.Add(module);
            }

            if (IsLicense(_InternetMailTransport) && !installedModules.Contains(Resource.InternetMailModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.InternetMailModuleUniqueName,
                    Resource.InternetMailModuleName,
                    Resource.InternetMailModuleDescription,
                    Resource.InternetMailModuleRelativePath,
                    Resource.InternetMailModuleURL);
                _Modules.Add(module);
            }

            // Physical person needs no licence but is hidden when _IsRalteVan is set.
            if (!_IsRalteVan && !installedModules.Contains(Resource.PhysicalPersonModuleUniqueName))
            {
                module = new ExternalModule(
                     Resource.PhysicalPersonModuleUniqueName,
                     Resource.PhysicalPersonModuleName,
                     Resource.PhysicalPersonModuleDescription,
                     Resource.PhysicalPersonModuleRelativePath,
                     string.Empty);
                _Modules.Add(module);
            }

            if (IsLicense(_Requests) && !installedModules.Contains(Resource.RequestModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.RequestModuleUniqueName,
                    Resource.RequestModuleName,
                    Resource.RequestModuleDescription,
                    Resource.RequestModuleRelativePath,
                    string.Empty);
                _Modules.Add(module);
            }

            if (IsLicense(_RequestsOBTELIX) && !installedModules.Contains(Resource.RequestCustomizationOBTELIXModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.RequestCustomizationOBTELIXModuleUniqueName,
                    Resource.RequestCustomizationOBTELIXModuleName,
                    Resource.RequestCustomizationOBTELIXModuleDescription,
                    Resource.RequestCustomizationOBTELIXModuleRelativePath,
                    string.Empty);
                    _Modules.Add(module);
            }

            if (IsLicense(_WCO) && !installedModules.Contains(Resource.WCOModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.WCOModuleUniqueName,
                    Resource.WCOModuleName,
                    Resource.WCOModuleDescription,
                    Resource.WCOModuleRelativePath,
                    string.Empty);
        _Modules.Add(module);
            }

            if (IsLicense(_TicketAuthentication) && !installedModules.Contains(Resource.TicketAuthenticationModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.TicketAuthenticationModuleUniqueName,
                    Resource.TicketAuthenticationModuleName,
                    Resource.TicketAuthenticationModuleDescription,
                    Resource.TicketAuthenticationModuleRelativePath,
                    string.Empty);
        _Modules.Add(module);
            }

            if (IsLicense(_Cleaning) && !installedModules.Contains(Resource.CleaningModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.CleaningModuleUniqueName,
                    Resource.CleaningModuleName,
                    Resource.CleaningModuleDescription,
                    Resource.CleaningModuleRelativePath,
                    string.Empty);
        _Modules.Add(module);
            }

            if (IsLicense(_CalculatedFields) && !installedModules.Contains(Resource.CalculatedFieldsModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.CalculatedFieldsModuleUniqueName,
                    Resource.CalculatedFieldsModuleName,
                    Resource.CalculatedFieldsModuleDescription,
                    Resource.CalculatedFieldsModuleRelativePath,
                    string.Empty);
                _Modules.Add(module);
            }

            // Contacts is offered whenever it is not installed, with no licence check and no
            // _IsRalteVan check.
            if (!installedModules.Contains(Resource.ContactsModuleUniqueName))
            {
                module = new ExternalModule(
                    Resource.ContactsModuleUniqueName,
                    Resource.ContactsModuleName,
                    Resource.ContactsModuleDescription,
                    Resource.ContactsModuleRelativePath,
                    string.Empty);
                _Modules.Add(module);
            }
            // An empty list adds nothing, and the form then shows an empty drop-down.
            if (_Modules != null && _Modules.Count > 0)
            {
                _ExternalModuleComboBox.Items.AddRange(_Modules.ToArray());
            }
        }

        /// <summary>
        /// Asks before restarting. On OK it launches the updater from the administrator directory
        /// stored in the registry and ends this process. On Cancel it returns with nothing done.
        /// </summary>
        private void _RestartApplication()
        {
            string labelText = Resource.ReloadInstruction;
            // Any answer other than OK leaves the application running and skips the registry
            // lookup.
            DialogResult result = MessageBox.Show(labelText, Resource.ExternalModules, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (result == DialogResult.OK)
            {
                try
                {
                    string connectionString = _DravodorAdministrativeSession.JalmeZoSession.ConnectionString;
                    // The string is wrapped in quotes unless it both starts and ends with one. For
                    // example, abc becomes "abc", while "abc" stays as it is, so it reaches the
                    // updater as one command-line argument.
                    if (!connectionString.StartsWith("\"") || !connectionString.EndsWith("\""))
                    {
                        connectionString = string.Format("\"{0}\"", connectionString);
                    }
                    string regKeyPath;
                    string regValueName;
                    // The registry key is chosen from ProductName.IsRalteVan, not from the
                    // isRalteVan flag given to the constructor.
                    if (JalmeZo.ApplicationServer.ProductName.IsRalteVan)
                    {
                        regKeyPath = "SOFTWARE\\DRAVODOR\\RalteVan\\Path";
                        regValueName = "RalteVan Administrator";
                    }
                    else
                    {
                        regKeyPath = "SOFTWARE\\DRAVODOR\\JalmeZo\\Path";
                        regValueName = "JalmeZo Administrator";
                    }

                    Microsoft.Win32.RegistryKey rootKey = Microsoft.Win32.Registry.LocalMachine;
                    // The key is opened read-only under HKEY_LOCAL_MACHINE. If it is missing, the
                    // user is told and no restart happens.
                    Microsoft.Win32.RegistryKey regKey = rootKey.OpenSubKey(regKeyPath, false);
                    if (regKey == null)
                    {
                        MessageBox.Show(Resource.CannotDetermineAdministratorLocation, Resource.ExternalModules, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The key is closed as soon as the value is read. A missing value gets the
                    // same message and return as a missing key.
                    object regValue = regKey.GetValue(regValueName);
                    regKey.Close();
                    if (regValue == null)
                    {
                        MessageBox.Show(Resource.CannotDetermineAdministratorLocation, Resource.ExternalModules, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    string directoryPath = regValue.ToString();
                    // The updater is started as "Dravodor.JalmeZo.Updater.exe admin <quoted
                    // connection string>" from the directory read from HKLM.
                    System.Diagnostics.ProcessStartInfo s = new ProcessStartInfo(Path.Combine(directoryPath, "Dravodor.JalmeZo.Updater.exe"), "admin " + connectionString);
                    // The updater runs with the administrator directory as its working directory.
                    s.WorkingDirectory = directoryPath;
                    Process.Start(s);
                    // Ends this process right after the updater is started, so the code after the
                    // call to _RestartApplication in _RunButton_Click does not run on this path.
                    Environment.Exit(0);
                }
                catch (Exception ex)
                {
                    // Any failure in the lookup or launch is shown with full details, titled with
                    // this form's caption, and the application keeps running.
                    ExceptionForm.ShowException(ex.Message, ex.ToString(), this.Text);
                }
            }
        }

        /// <summary>
        /// Registers the selected module, starts it under a progress form, offers a restart, and
        /// then closes this dialog.
        /// </summary>
        private void _RunButton_Click(object sender, EventArgs e)
        {
            // Stays OID.Unspecified when SelectedModule returns null.
            DS.OID moduleOID = OID.Unspecified;

            // Both buttons are disabled so the work below cannot be started twice or cancelled
            // halfway.
            _RunButton.Enabled = false;
            _CancelButton.Enabled = false;
            // The getter shows an error message itself if nothing is selected.
            ExternalModule selectedModule = SelectedModule;
            if (selectedModule != null)
            {
                // Registration happens outside the try block, so an exception from CreateModule is
                // not caught here.
                moduleOID = CreateModule(selectedModule.Name, selectedModule.UniqueName, selectedModule.Description, selectedModule.RelativePath, selectedModule.URL);
                // Drops the registered module from the shared list. The combo box item is removed
                // separately further down.
                _Modules.Remove(selectedModule);
            }
            try
            {
                ProgressExecutor executorStart = new ProgressExecutor();
                executorStart.Text = Resources.CAPTION;
                executorStart.ProgressString = Resources.PROGRESS_START;
                FontApplier.ApplyFont(executorStart.ProgressForm.Form);
                // The delegate runs under a progress window owned by ParentForm, and its failures
                // surface as the exception caught below.
                executorStart.ExecuteWithProgressForm(this.ParentForm, delegate
                {
                    _DravodorAdministrativeSession.JalmeZoSession.ExternalModuleManager.StartExternalModule(moduleOID);
                    // Waits one second after the start call before the delegate returns.
                    System.Threading.Thread.Sleep(1000);
                });
            }
            catch (Exception ex)
            {
                // Shows the inner exception of the wrapper, and then the flow still goes on to the
                // restart prompt.
                ExceptionForm.ShowException(ex.InnerException, Resources.CAPTION);
            }
            // Returns here only when the user declined, the registry lookup failed, or launching
            // the updater threw; a successful launch ends the process.
            _RestartApplication();
            // Clears the description and removes the registered entry before the dialog closes.
            _DescriptionLabel.Text = string.Empty;
            _ExternalModuleComboBox.Items.Remove(selectedModule);

            Close();
        }

        /// <summary>
        /// When nothing is selected, the message is shown and null is returned. Returns null if the
        /// selected item is not an ExternalModule.
        /// </summary>
        private ExternalModule SelectedModule
        {
            // Used both by the run handler and by the selection handler, so an empty selection
            // shows the not-selected message from either caller.
            get
            {
                if (_ExternalModuleComboBox.SelectedIndex == -1)
                {
                    ExceptionForm.ShowException(Resource.NotSelectedModule, Resource.NotSelectedModule, Resources.CAPTION);
                    return null;
                }
                // Reads the item at the selected index; the `as` cast gives null for any item that
                // is not an ExternalModule.
                return _ExternalModuleComboBox.Items[_ExternalModuleComboBox.SelectedIndex] as ExternalModule;
            }
        }

        /// <summary>
        /// Reads a licence value from the server and treats it as a boolean flag.
        /// </summary>
        private bool IsLicense(string key)
        {
            string value = this._DravodorAdministrativeSession.JalmeZoSession.GetLicenseValue(key);
            bool isLic = false;
            // Parsing ignores case and surrounding spaces, so "true" and " True " give true. Null,
            // "1", "yes" or any other text leave isLic false.
            bool.TryParse(value, out isLic);
            return isLic;
        }

        /// <summary>
        /// Builds the server registration record for one module and returns the OID the server
        /// assigns. The run handler passes that OID to StartExternalModule.
        /// </summary>
        private DS.OID CreateModule(
            string moduleName,
            string uniqueNameModule,
            string description,
            string relativePath,
            string siteURL)
        {
            JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation2 moduleInformation2
                = new Dravodor.JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation2();
            // A fresh object ID is generated for each registration, so registering the same module
            // twice yields two records.
            moduleInformation2.ObjectID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID();
            moduleInformation2.Description = description;
            moduleInformation2.DisplayName = moduleName;
            moduleInformation2.UniqueName = uniqueNameModule;
            // Every module registered from this form gets automatic startup and no specific user
            // account.
            moduleInformation2.StartupType = JalmeZo.ApplicationServer.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Automatic;
            // The relative path is stored as the record's URL; formatting turns a null path into
            // an empty string.
            moduleInformation2.URL = string.Format("{0}", relativePath);
            moduleInformation2.UserAccount = Objects.UnspecifiedObjectOID;
            moduleInformation2.SiteURL=siteURL;

            JalmeZo.ApplicationServer.ExternalModules.IManager extModuleManagerOld =
                _DravodorAdministrativeSession.JalmeZoSession.ExternalModuleManager;
            JalmeZo.ApplicationServer.ExternalModules.IManager2 extModuleManagerEx =
                extModuleManagerOld as JalmeZo.ApplicationServer.ExternalModules.IManager2;

            DS.OID oid;
            // Uses the same feature test as the Load handler: RegisterExternalModule2 when the
            // manager supports IManager2, otherwise the older call.
            if (extModuleManagerEx == null)
            {
                oid = extModuleManagerOld.RegisterExternalModule(moduleInformation2);
            }
            else
            {
                oid = extModuleManagerEx.RegisterExternalModule2(moduleInformation2);
            }

            return oid;
        }

        /// <summary>
        /// Reacts to the user choosing an item: enables Run, shows the description, and shows the
        /// link only when the module has a URL.
        /// </summary>
        private void _ExternalModuleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 returns at once, so the SelectedModule getter's not-selected message
            // is never triggered from here.
            if (_ExternalModuleComboBox.SelectedIndex == -1)
            {
                return;
            }
            _RunButton.Enabled = true;
            // The link is hidden first, so a module without a URL never shows the previous
            // module's link.
            _MoreInformationLinkLabel.Visible = false;
            ExternalModule externalModule = SelectedModule;
            if (externalModule != null)
            {
                _DescriptionLabel.Text = externalModule.Description;
                if (!String.IsNullOrEmpty(externalModule.URL))
                {
                    _MoreInformationLinkLabel.Visible = true;
                    // _Url keeps its old value when the next module has no URL, but the link is
                    // hidden then, so that value cannot be opened.
                    _Url = externalModule.URL;
                }
            }
        }

        /// <summary>
        /// The cancel button also has DialogResult.Cancel and is the form's CancelButton, so Escape
        /// closes the dialog as well.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The address opened by the more-information link, set only in
        /// _ExternalModuleComboBox_SelectedIndexChanged.
        /// </summary>
        private string _Url;
        private void _MoreInformationLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Nothing happens while no URL has been stored.
                if (String.IsNullOrEmpty(_Url))
                {
                    return;
                }
                // Hands the address to the shell to open. Any exception is caught and ignored, so
                // a bad address produces no message.
                System.Diagnostics.Process.Start(_Url);
            }
            catch (Exception)
            {
            }

        }
    }

    class Consts
    {
        public const string StartupTypeAttributeName = "Startup type";
        public const string StatusAttributeName = "Status";
    }

    /// <summary>
    /// One entry in the module list, holding what CreateModule needs to register the module and
    /// what the form shows for it.
    /// </summary>
    public class ExternalModule
    {
        /// <summary>
        /// Argument order matters: relativePath becomes the registration URL, and url is the link
        /// shown to the user and passed on as the site URL.
        /// </summary>
        public ExternalModule(string uniqueName, string name, string description, string relativePath, string url)
        {
            UniqueName = uniqueName;
            Name = name;
            Description = description;
            RelativePath = relativePath;
            URL = url;
        }
        public string UniqueName
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }
        public string RelativePath
        {
            get;
            set;
        }
        public string URL
        {
            get;
            set;
        }

        /// <summary>
        /// The combo box shows and sorts entries by this text, so two modules with the same Name
        /// look identical in the list.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
