/*
 * Imports the schemas chosen on the select-file page into the database as the wizard's action
 * step, walking dependencies so that each schema loads after the schemas it names in
 * DependenceSchemaIds. Perform indexes the selected schemas by Id and counts their XML files for
 * the progress bar, then calls _LoadSchema for each schema, which recurses into dependencies
 * first. Two dictionaries are shared across that recursion: one holds schemas already finished,
 * the other holds schemas on the current recursion path so a cycle is reported. Within a schema,
 * files are sorted by priority and each is opened from the selected file's folder and imported
 * with a resource manager built from sibling .resx files. When the select page asks for it,
 * everything runs inside one transaction that is committed only at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ObjectModel.Interfaces;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement.Deployment.Pages
{

    /// <summary>
    /// Страница мастера отображающая процесс загрузки схемы данных.
    /// </summary>
    internal class ActionsPage : Dravodor.FUIS.Wizard.Blocks.ActionsPage, IAction
    {

        #region Constructors

        #endregion

        #region Internal interface

        /// <summary>
        /// Сессия для работы с базой данных.
        /// </summary>
        internal IJalmeZoSession _Session;

        #endregion

        #region IAction members

        /// <summary>
        /// Возвращает описание выполнения текущего действия.
        /// </summary>
        public string Description
        {
            // Used as the caption of this action while it runs.
            get
            {
                return Resources.LOADING_SCHEMAS;
            }
        }

        /// <summary>
        /// Does no work; when a transaction is used, Perform opens and commits it itself.
        /// </summary>
        public void BeginTransaction()
        {

        }

        /// <summary>
        /// Осуществляет загрузку схемы данных.
        /// </summary>
        /// <exception cref="Exception">Ошибка при импорте схемы данных (смотреть message).</exception>
        public void Perform(INotificatable actionProgressNotificatable)
        {
            // Taken again here, as in ActionsPage_PageShown, so Perform does not depend on the
            // page having been shown first.
            _Wizard = this.Master as SchemaDeployerWizard;
            _Session = _Wizard._Session;

            // With UseTransaction off the using statement holds null, and C# then skips Dispose.
            // When an import throws, the Commit below is never reached.
            using (ITransaction transaction = (_Wizard._SelectFilePage.UseTransaction ? _Session.TransactionManager.BeginTransactionIfNotExist() : null))
            {
                // Clearing all state first lets the same page run Perform again without carrying
                // over schemas marked as loaded or in progress.
                _DictionaryToDetectLoopLinks.Clear();
                _LoadedSchemas.Clear();
                _Schemas.Clear();
                _NumFiles = 0;
                _FilesDone = 0;
                // First pass only builds the Id index, because a schema may depend on one listed
                // after it.
                for (int i = 0; i < _Wizard._SelectFilePage.Schemas.Length; i++)
                {
                    _Schemas[_Wizard._SelectFilePage.Schemas[i].Id] = _Wizard._SelectFilePage.Schemas[i];
                    // _NumFiles is reset above, so running Perform again counts the files afresh.
                    _NumFiles += _Wizard._SelectFilePage.Schemas[i].XmlFiles.Length;
                }
                // Second pass loads in selection order; a schema already pulled in as another's
                // dependency returns at once.
                for (int i = 0; i < _Wizard._SelectFilePage.Schemas.Length; i++)
                    _LoadSchema(_Wizard._SelectFilePage.Schemas[i].Id, actionProgressNotificatable);
                // Reached only when every schema has loaded without an exception.
                if (transaction != null)
                    transaction.Commit();
            }
        }
        public void CommitTransaction()
        {

        }
        public void RollbackTransaction()
        {

        }
        #endregion

        #region Puplic interface

        #endregion

        #region Private memebers

        /// <summary>
        /// Set from Master in Perform and in ActionsPage_PageShown; null if the page is hosted by
        /// another kind of master.
        /// </summary>
        SchemaDeployerWizard _Wizard;
        /// <summary>
        /// Selected schemas by Id, the lookup used to resolve dependency ids.
        /// </summary>
        Dictionary<string, SchemaInfo> _Schemas = new Dictionary<string, SchemaInfo>();
        /// <summary>
        /// Ids of schemas whose files have all been imported; only the keys are used.
        /// </summary>
        Dictionary<string, object> _LoadedSchemas = new Dictionary<string, object>();
        /// <summary>
        /// Ids on the current recursion path; an id found here again means a dependency cycle.
        /// </summary>
        Dictionary<string, object> _DictionaryToDetectLoopLinks = new Dictionary<string, object>();
        /// <summary>
        /// Total XML files across all selected schemas, the divisor of the progress steps.
        /// </summary>
        int _NumFiles = 0;
        int _FilesDone = 0;

        /// <summary>
        /// Кэшированный путь к файлу схемы (без имени файла) выбранный на SelectFilePage.
        /// </summary>
        string _PathPrefix
        {
            get
            {
                // Computed on each access; for example "C:\s\main.xml" gives "C:\s\", to which
                // file names are appended.
                return Path.GetDirectoryName(_Wizard._SelectFilePage.FileName) + @"\";
            }
        }

        /// <summary>
        /// Loads one schema after recursively loading its dependencies. For example, A depends on B
        /// and B on A: A is marked, B is marked, B asks for A, A is still marked, and
        /// LOOP_LINK_DETECTED is thrown.
        /// </summary>
        void _LoadSchema(string schemaId, INotificatable actionProgressNotificatable)
        {
            // Checked before the cycle test, so a schema shared by several others is imported
            // once.
            if (_LoadedSchemas.ContainsKey(schemaId))
                return;
            if (_DictionaryToDetectLoopLinks.ContainsKey(schemaId))
                throw new Exception(string.Format(Resources.LOOP_LINK_DETECTED, schemaId));

            _DictionaryToDetectLoopLinks[schemaId] = null;
            SchemaInfo schema;
            // An id in DependenceSchemaIds that was not among the selected schemas stops the whole
            // load.
            if (!_Schemas.TryGetValue(schemaId, out schema))
                throw new Exception(string.Format(Resources.SCHEMA_NOT_FOUND, schemaId));
            try
            {
                // Dependencies are loaded outside the per-file try below, so their errors are not
                // wrapped again with this schema's file names.
                for (int i = 0; i < schema.DependenceSchemaIds.Length; i++)
                    _LoadSchema(schema.DependenceSchemaIds[i], actionProgressNotificatable);
                // Sorting a copy leaves the order of schema.XmlFiles itself unchanged.
                SchemaFileDescription[] filesToLoad = new SchemaFileDescription[schema.XmlFiles.Length];
                for (int i = 0; i < schema.XmlFiles.Length; i++)
                    filesToLoad[i] = schema.XmlFiles[i];
                // Ascending Priority, so lower values load first; Array.Sort is not stable, so
                // files of equal priority have no fixed order.
                Array.Sort(filesToLoad, new SchemaFileDescriptionComparer());
                for (int i = 0; i < filesToLoad.Length; i++)
                {
                    actionProgressNotificatable.Description = string.Format(Resources.LOADING_FILE, schema.DisplayName, filesToLoad[i].FileName);
                    // Pumps pending window messages so the new description can be painted before
                    // the blocking import.
                    Application.DoEvents();

                    try
                    {
                        using (Stream stream = File.Open(_PathPrefix + filesToLoad[i].FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            using (StreamEx streamEx = new StreamExWrapper(stream))
                            {
                                // загружаем и сравниваем время последней редактирования
                                _Session.ObjectDataManager.XmlObjectDeployer.Flags =
                                    XmlObjectDeployerFlags.SaveLog |
                                    XmlObjectDeployerFlags.Validate |
                                    XmlObjectDeployerFlags.TakeModificationTimeIntoAccount |
                                    XmlObjectDeployerFlags.DecreaseModificationTimeToUseAbsoluteRights |
                                    XmlObjectDeployerFlags.SetIsJalmeZoAdministratorFieldOnAdministratorObject;

                                // Культура, используемая по умолчанию для ресурсов схемы
                                System.Globalization.CultureInfo selectedCulture 
                                    = _Wizard._PreviewPage.OverrideDefaultCulture ? _Wizard._PreviewPage.SelectedCulture : System.Threading.Thread.CurrentThread.CurrentCulture;

                                #region check is schema defines localisation

                                // Resolved relative to the schema folder through _PathPrefix.
                                string resxFile = Path.ChangeExtension(_PathPrefix + filesToLoad[i].FileName, "resx");
                                // The constructor scans the folder for localized siblings such as
                                // "a.ru.resx"; the last argument makes lookups always use
                                // selectedCulture.
                                ResourceManager resMgr = new ResourceManager(resxFile, selectedCulture, _Wizard._PreviewPage.OverrideDefaultCulture);

                                #endregion

                                try
                                {
                                    // Load mode goes through the categories deployer; any other
                                    // mode uses the localizable XML import and then writes its
                                    // log.
                                    if (filesToLoad[i].LoadMode == SchemaFileDescription.LoadModes.Load)
                                        _Session.ObjectDataManager.CategoriesManager.Deployer.Import(streamEx, resMgr, true);
                                    else
                                    {
                                        #region check is schema defines localisation
                                        ResourceManager localizableResMgr = resMgr;
                                        // The localizable import gets no resource manager when the
                                        // default .resx next to the file is absent.
                                        if (!File.Exists(resxFile))
                                            localizableResMgr = null;
                                        #endregion
                                        _Session.ObjectDataManager.XmlObjectDeployer.LocalizableImport(streamEx, localizableResMgr, false);

                                        #region save Log
                                        try
                                        {
                                            if (_Session.ObjectDataManager.XmlObjectDeployer.Log != null)
                                            {
                                                // For "a.xml" the log goes to "a.xml.log", and
                                                // FileMode.Create overwrites an earlier one.
                                                using (Stream destination = System.IO.File.Open(_PathPrefix + filesToLoad[i].FileName + @".log", FileMode.Create))
                                                {
                                                    StreamCopy.Perform(new StreamExWrapper(_Session.ObjectDataManager.XmlObjectDeployer.Log), destination, 131072);
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        #endregion
                                    }
                                }
                                finally
                                {
                                    // Disposed whichever import branch ran, and also when it
                                    // throws.
                                    if (resMgr != null)
                                        resMgr.Dispose();
                                }
                            }
                        }
                        // Each step adds the difference of the cumulative shares, so the total
                        // reaches 100 after the last file.
                        actionProgressNotificatable.Progress += (_FilesDone + 1) * 100 / _NumFiles - _FilesDone * 100 / _NumFiles;
                        // Counted only after the file imported. With 3 files the steps add 33, 33
                        // and 34, reaching exactly 100.
                        _FilesDone++;
                        Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                        // Any file failure, including a log-free import error, becomes a new
                        // exception naming the file, carrying only the original message.
                        throw new Exception(string.Format(Resources.ERROR_LOADING_FILE, filesToLoad[i].FileName, ex.Message));
                    }
                }
                // Marked only after every file succeeded, so a failed schema is never treated as
                // loaded.
                _LoadedSchemas[schema.Id] = null;
            }
            finally
            {
                // Runs on success and on failure, so the recursion path holds only schemas still
                // being loaded.
                _DictionaryToDetectLoopLinks.Remove(schemaId);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Инициализирует компоненты страницы.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ActionsPage
            // 
            this.Name = "ActionsPage";
            this.PageShown += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ActionsPage_PageShown);
            this.ResumeLayout(false);

        }

        #endregion

        #region EventHandlers

        private void ActionsPage_PageShown(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
        {
            // Caches the wizard and its session for use by the loading code.
            _Wizard = this.Master as SchemaDeployerWizard;
            _Session = _Wizard._Session;
        }

        #endregion
    }
}
