/*
 * Registers the report template container form with the plugin framework. FormUniqueName, built as
 * FormConstant.UniqueName plus a fixed suffix, is what RequestTypeReportContainerForm returns as
 * its own FormUniqueName. The constructor passes FormInformation the server support, plugin
 * version, containing function type, item object type and a feature list identical to the route
 * forms'.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.CrossTransition;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.Request.Plugin.RequestType
{
    public class RequestTypeReportContainerFormInfo : FormInformation
    {
        /// <summary>
        /// The form reads this static on every FormUniqueName access, so both sides always agree.
        /// </summary>
        public static string FormUniqueName = FormConstant.UniqueName + ".Request.RequestTypeReportContainerForm";

        public readonly static IEnumerable<FormFeature> FormFeatures =
            new FormFeature[] {
            FormFeature.DisableCreatingObject,
            FormFeature.ProvideCreatingObject,
            FormFeature.ShowContextMenu,
            FormFeature.ShowObject,
            FormFeature.HideFormInToolBar,
            FormFeature.DisableHideFormInTabs
        };

        /// <summary>
        /// Every instance gets the same shared FormFeatures array and a fresh
        /// FormApplicationServerSupport.
        /// </summary>
        public RequestTypeReportContainerFormInfo()
            : base(new FormApplicationServerSupport(),
                    PluginVersion.Version,
                    FormUniqueName,
                    true,
                    FormFunctionType.Containing,
                    new ObjectType[] { ObjectType.Item },
                    FormFeatures)
        {
        }
    }
}
