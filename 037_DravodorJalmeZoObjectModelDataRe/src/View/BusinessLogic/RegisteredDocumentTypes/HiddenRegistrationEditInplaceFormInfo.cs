/*
 * Describes an in-place editing form as a plugin with a fixed context and high priority, and
 * creates a new HiddenRegistrationEditInplaceForm on each CreateInstance call. It ties itself to
 * one category and one attribute name, and its actions are the shared properties page actions.
 * Every property returns a constant or shared value, so an instance holds no state of its own.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.RegisteredDocumentTypes
{
    public class HiddenRegistrationEditInplaceFormInfo : IFormInfo, Plugins.IExtensionContextInfo
    {
        /// <summary>
        /// These fields are public static and not readonly, so assigning one changes what every
        /// instance reports, including the two explicit interface properties below.
        /// </summary>
        public static string
            UniqueName = "{8C88A94A-DA9E-4915-A761-B586DB6E5977}",
            UsedNumeratorsAtrUniqueName = "Used numerators",
            CategoryUniqueNameCategory = "JalmeZo.Business logic.Department.EDMS";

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
                return FormPriority.High;
            }
        }

        public IForm CreateInstance()
        {
            return new HiddenRegistrationEditInplaceForm();
        }

        /// <summary>
        /// Clone returns null instead of a copy, so callers get no new instance from it.
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The explicit UniqueName and Name properties both return the same UniqueName value.
        /// </summary>
        string Plugins.IExtensionContextInfo.UniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        public string Description
        {
            get
            {
                return string.Empty;
            }
        }
        public string[] CategoryNames
        {
            get
            {
                return new string[] { CategoryUniqueNameCategory};
            }
        }
        /// <summary>
        /// categoryName is ignored, and any argument yields the single attribute name.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { UsedNumeratorsAtrUniqueName };
        }

        string Plugins.IExtensionContextInfo.Name
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// The form has the actions of every properties page and no others.
        /// </summary>
        public Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return BasePropertiesControlActions.ActionInfos; }
        }
    }
}
