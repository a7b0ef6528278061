/*
 * Describes HiddenNumeratorsInplaceForm to the plugin system: a hidden inplace form of normal
 * priority, bound to the EDMS department category and its "Used numerators" attribute. It creates
 * a new form on each request. Its identifier, attribute and category strings have the same values
 * as the fields declared on the form, so the two must be kept in step.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Windows;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Registration;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Спомогательный класс, предоставляющий описание формы HiddenNumeratorsInplaceForm.
    /// </summary>
    public class HiddenNumeratorsInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// The same GUID string as HiddenNumeratorsInplaceForm.UniqueName.
        /// </summary>
        public static string UniqueName = "{8C88A94A-DA9E-4915-A761-B586DB6E5977}";
        public static string UsedNumeratorsAtrUniqueName = "Used numerators";
        public static string CategoryUniqueNameCategory = "JalmeZo.Business logic.Department.EDMS";

        public FormContext Context
        {
            get { return FormContext.Hidden | FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new HiddenNumeratorsInplaceForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            // The name comes from the form's FormName constant, while the unique name is the GUID
            // string.
            get { return HiddenNumeratorsInplaceForm.FormName; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get { return new[] { CategoryUniqueNameCategory }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // The same attribute name is returned whatever category is asked for.
            return new[] { UsedNumeratorsAtrUniqueName };
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actions = new List<IActionInfo>();
                // Offers the standard property-control actions, copied into a new array on each
                // read.
                actions.AddRange(BasePropertiesControlActions.ActionInfos);
                return actions.ToArray();
            }
        }
    }
}
