/*
 * Registers the request type route container form with the plugin framework. Its unique name is
 * FormConstant.UniqueName plus a fixed suffix and is the value that RequestTypeRouteContainerForm
 * returns as FormUniqueName. The constructor passes FormInformation the server support, plugin
 * version, containing function type, item object type and the fixed feature list.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.CrossTransition;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.Request.Plugin.RequestType
{
    public class RequestTypeRouteContainerFormInfo : FormInformation
    {
        /// <summary>
        /// The form reads this static on every FormUniqueName access, so both sides always agree on
        /// the name.
        /// </summary>
        public static string FormUniqueName = FormConstant.UniqueName + ".Request.RequestTypeRouteContainerForm";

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
        /// Every instance shares the same FormFeatures array and receives a fresh
        /// FormApplicationServerSupport.
        /// </summary>
        public RequestTypeRouteContainerFormInfo()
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
