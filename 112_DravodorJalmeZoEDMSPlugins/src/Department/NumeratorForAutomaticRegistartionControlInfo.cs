/*
 * Describes the numerator control to the plugin host: an in-place container form with normal
 * priority that overrides no other forms and declares no actions of its own. Its name, description
 * and icon come from resources, and it is tied to the control through a shared unique name and to
 * one category and attribute.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Department;


namespace Dravodor.JalmeZo.EDMS.Plugins.Department
{
    public class NumeratorForAutomaticRegistartionControlInfo : IFormInfoOverride
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => null;

        /// <summary>
        /// Full type name of the control; the control's FormUniqueName and the explicit interface
        /// member below both return it, so host and form agree on one name.
        /// </summary>
        public static string UniqueName = typeof(NumeratorForAutomaticRegistartionControl).FullName;

        public string[] OverridenFromsUniqueNames { get { return null; } }

        public FormContext Context { get { return FormContext.InplaceContainer; } }

        public FormPriority Priority { get { return FormPriority.Normal; } }

        /// <summary>
        /// Builds a new control on every call; nothing is cached.
        /// </summary>
        public IForm CreateInstance()
        {

            return new NumeratorForAutomaticRegistartionControl();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return Properties.Resources.image_Numerator; }
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return NumeratorForAutomaticRegistartionControlInfo.UniqueName; }
        }

        public string Name
        {
            get { return Properties.Resources.NumeratorForAutomaticRegistartionControl_Text; }
        }


        public string Description
        {
            get { return Properties.Resources.NumeratorForAutomaticRegistartionControl_Description; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Business logic.Department.EDMS.Autoregistration" }; }
        }

        /// <summary>
        /// Gives the same single attribute for any category name passed in; it is the property tag
        /// whose Tag the control uses for its container attribute.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS_Autoregistration.NumeratorsForAutomaticRegistration.Name };
        }
    }
}
