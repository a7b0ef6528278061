/*
 * Registers TransferToAnotherExecutorForm with the plugin framework. It supplies the form's unique
 * name, in-place context, normal priority, display texts and the category name it applies to.
 * CreateInstance returns a new form on every call. ActionInfos exposes only the shared
 * property-control actions.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.TransferToAnotherExecutor;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.TransferToAnotherExecutor
{
    public class TransferToAnotherExecutorFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// Uses the form class's full type name. The explicit IExtensionContextInfo.UniqueName
        /// returns this same value.
        /// </summary>
        public static readonly string UniqueName = typeof(TransferToAnotherExecutorForm).FullName;
        /// <summary>
        /// Requests the in-place form context rather than a separate window.
        /// </summary>
        public FormContext Context => FormContext.Inplace;

        public FormPriority Priority => FormPriority.Normal;
        
        public IForm CreateInstance()
        {
            return new TransferToAnotherExecutorForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        public string Name
        {
            get { return Resource.TransferToAnotherExecutorFormName; }
        }

        /// <summary>
        /// Reuses the same resource string as Name, so the name and the description always show the
        /// same text.
        /// </summary>
        public string Description
        {
            get { return Resource.TransferToAnotherExecutorFormName; }
        }

        /// <summary>
        /// A new array holding the single category name the form is declared for is returned on
        /// each read.
        /// </summary>
        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.EDMS.Task Subsystem.Transfer of overdue tasks dictionary" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Builds a fresh array on each read by copying the base property-control actions, adding
        /// none of its own.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                var commonActions = new List<IActionInfo>();
                commonActions.AddRange(BasePropertiesControlActions.ActionInfos);
                return commonActions.ToArray();
            }
        }

    }
}
