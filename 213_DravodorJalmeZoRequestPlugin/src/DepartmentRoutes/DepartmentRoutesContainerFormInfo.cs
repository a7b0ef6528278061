/*
 * Registers the department routes container form with the plugin framework. Its unique name is
 * FormConstant.UniqueName plus a fixed suffix and is the value that DepartmentRoutesContainerForm
 * returns as FormUniqueName. The constructor hands FormInformation the server support, plugin
 * version, containing function type, item object type and the fixed feature list.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.CrossTransition;

namespace Dravodor.JalmeZo.Request.Plugin.DepartmentRoutes
{
    public class DepartmentRoutesContainerFormInfo : FormInformation
    {
        /// <summary>
        /// The form reads this static on every FormUniqueName access, so both sides always agree on
        /// the name.
        /// </summary>
        public static string FormUniqueName = FormConstant.UniqueName + ".Request.DepartmentRoutesContainerForm";

        /// <summary>
        /// One shared array is passed to every instance built by the constructor below.
        /// </summary>
        public readonly static IEnumerable<FormFeature> FormFeatures =
            new FormFeature[] {
            FormFeature.DisableCreatingObject,
            FormFeature.ProvideCreatingObject,
            FormFeature.ShowContextMenu,
            FormFeature.ShowObject,
            FormFeature.HideFormInToolBar,
            FormFeature.DisableHideFormInTabs
        };

        public DepartmentRoutesContainerFormInfo()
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
