/*
 * Action run by the wizard's actions page. Perform transfers scheme (category) data first and then
 * object data, exporting to or importing from the dump files the Wizard holds. Progress goes to
 * the caller's notificatable. ProgressPage_ShowPage must run first, because Description and
 * Perform read the Wizard it caches. The Wizard's flags and chosen action type decide which
 * transfers run and in which direction, and the Deployer's progress hook is set for the whole run
 * and cleared afterwards.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    /// <summary>
    /// Progress page of the child wizard.
    /// </summary>
    partial class ProgressPage : Dravodor.FUIS.Wizard.Blocks.ActionsPage, Dravodor.FUIS.Wizard.Blocks.IAction
    {

        /// <summary>
        /// Wizard instance
        /// </summary>
        private Wizard _Wizard;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProgressPage()
        {
            InitializeComponent();
        }


        #region Methods

        #region IAction Members

        /// <summary>
        /// Action's description
        /// </summary>
        public string Description
        {
            // Any action type other than Export or Import gives the not-defined text.
            get
            {
                switch (_Wizard.ChoosedActionType)
                {
                    case Wizard.ActionType.Export:
                        return Resource.ObjectExport;

                    case Wizard.ActionType.Import:
                        return Resource.ObjectImport;

                    default:
                        return Resource.OperationNotDefined;
                }
            }
        }

        /// <summary>
        /// The three transaction methods do no work, so Perform's file writes and imports are not
        /// wrapped in any transaction here.
        /// </summary>
        public void BeginTransaction()
        {
            ;
        }
        public void CommitTransaction()
        {
            ;
        }
        public void RollbackTransaction()
        {
            ;
        }

        /// <summary>
        /// Performs execution of the action.
        /// </summary>
        /// <param name="ActionProgressNotificatable">The receiver of progress notifications.</param>
        public void Perform(Dravodor.FUIS.ActionProgress.INotificatable ActionProgressNotificatable)
        {
            // The Deployer's progress reports reach the caller through a ProgressCallBack. The
            // outer finally clears this hook even if a transfer throws.
            _Wizard.Deployer.Progress = new ProgressCallBack(ActionProgressNotificatable);
            try
            {
                // When both flags are set, category data is transferred before object data.
                if (_Wizard.TransferCategoryData)
                {
                    Dravodor.JalmeZo.ApplicationServer.Resources.IResourceManager resourceManager = null;
                    DS.OID[] exportedCategories;

                    // When the holder is the categories storage itself, the list passed to Export
                    // is empty; otherwise it holds only the holder's id.
                    if (OID.Equals(_Wizard.ObjectHolder.Id, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID))
                        exportedCategories = new DS.OID[0];
                    else
                        exportedCategories = new DS.OID[] { _Wizard.ObjectHolder.Id };

                    switch (_Wizard.ChoosedActionType)
                    {
                        case Wizard.ActionType.Export:
                            // FileMode.Create overwrites an existing file. WriteDataComplete is
                            // called inside the usings, so it runs before the wrappers and the
                            // file are disposed.
                            using (System.IO.Stream stream = System.IO.File.Open(_Wizard.SchemeDumpFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx outSteramEx = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(new System.IO.BufferedStream(stream)))
                            {
                                _Wizard.CategoryDeployer.Export(outSteramEx, ExportFlags.WithoutDependencies, exportedCategories);
                                outSteramEx.WriteDataComplete();
                            }
                            break;

                        case Wizard.ActionType.Import:
                            using (System.IO.Stream stream = System.IO.File.Open(_Wizard.SchemeDumpFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx inStreamEx = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(new System.IO.BufferedStream(stream)))
                            {
                                // The resource manager passed here is null.
                                _Wizard.CategoryDeployer.Import(inStreamEx, resourceManager, false, true);
                            }
                            break;
                    }
                }

                if (_Wizard.TransferObjectData)
                {
                    switch (_Wizard.ChoosedActionType)
                    {
                        case Wizard.ActionType.Export:
                            // ImplicitChildObjects is added to All only when the Wizard's
                            // ImplicitChildren option is on.
                            XmlObjectDeployerFlags flags = _Wizard.ImplicitChildren
                                ? XmlObjectDeployerFlags.All | XmlObjectDeployerFlags.ImplicitChildObjects
                                : XmlObjectDeployerFlags.All;

                            // 0 is passed when the depth option is off; otherwise the Wizard's
                            // DeepLevel is passed.
                            int deploymentMaxDeepLevel = 0;
                            if (_Wizard.DeepLevelEnabled)
                            {
                                deploymentMaxDeepLevel = _Wizard.DeepLevel;
                            }

                            // Only the Wizard's single ObjectID is exported.
                            _ExportObjectData(new DS.OID[] { _Wizard.ObjectID }, _Wizard.ObjectDumpFileName, _Wizard.Deployer, flags, deploymentMaxDeepLevel);

                            break;

                        case Wizard.ActionType.Import:
                            // The object dump must exist. The scheme dump is also opened whenever
                            // a scheme name is set, even if category transfer is off; otherwise
                            // null is passed.
                            using (Dravodor.JalmeZo.ApplicationServer.IO.StreamEx objectStreamEx = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(new System.IO.BufferedStream(System.IO.File.Open(_Wizard.ObjectDumpFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))))
                            {
                                Dravodor.JalmeZo.ApplicationServer.IO.StreamEx categoryStreamEx = null;
                                if (!string.IsNullOrEmpty(_Wizard.SchemeDumpFileName))
                                {
                                    categoryStreamEx = new Dravodor.JalmeZo.ApplicationServer.IO.StreamExWrapper(new System.IO.BufferedStream(System.IO.File.Open(_Wizard.SchemeDumpFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read)));
                                }

                                try
                                {
                                    _Wizard.Deployer.Import(objectStreamEx, categoryStreamEx);
                                }
                                finally
                                {
                                    // The optional scheme stream is not in a using, so it is
                                    // disposed here, before the object stream's using closes that
                                    // stream.
                                    if (null != categoryStreamEx)
                                    {
                                        categoryStreamEx.Dispose();
                                    }
                                }
                            }
                            break;
                    }
                    return;
                }
            }
            finally
            {
                _Wizard.Deployer.Progress = null;
            }
        }

        #endregion

        /// <summary>
        /// Creates or truncates the destination file and copies into it the stream that Export2
        /// returns, after StreamAccessOptimizer wraps it. The export stream is disposed before the
        /// file.
        /// </summary>
        private void _ExportObjectData(DS.OID[] objectOIDs, string destFileName, IXmlObjectDeployer deployer, XmlObjectDeployerFlags flags, int maxDeepLevel)
        {
            using (System.IO.FileStream stream = System.IO.File.Create(destFileName))
            using (var s = Dravodor.JalmeZo.ApplicationServer.IO.StreamAccessOptimizer.WrapStream(deployer.Export2(objectOIDs, maxDeepLevel, flags)))
            {
                Dravodor.TemplateLibrary.StreamCopy.Copy(s, stream);
            }
        }


        #region Events

        private void ProgressPage_ShowPage(object sender, ShowEventArgs e)
        {
            _Wizard = (Wizard)Master;
            // Cancel is enabled, and closing the wizard now asks the user first.
            _Wizard.CancelEnabled = true;
            Master.AllowClose = Dravodor.FUIS.Wizard.AllowClose.Ask;
        }

        #endregion

        #endregion
    }
}
