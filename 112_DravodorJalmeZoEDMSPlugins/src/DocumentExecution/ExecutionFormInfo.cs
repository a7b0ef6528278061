using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentExecution
{
    /// <summary>
    /// Information about ExecutionForm form.
    /// </summary>
    public class ExecutionFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoUserGroup,
        Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOnlineHelp
    {
        /// <summary>
        /// Identifies where this extension should be used.
        /// </summary>
        /// <seealso cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext"/>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace; }
        }

        /// <summary>
        /// Identifies the priority of the form. The form with the highest priority will be used to process
        /// parent form requests.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.High; }
        }

        /// <summary>
        /// Creates instance of the desired form.
        /// </summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new ExecutionForm();
        }

        /// <summary>
        /// Copy object.
        /// </summary>
        /// <returns></returns>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Unique name that identifies the extension.
        /// </summary>
        /// <value>
        /// The unique name.
        /// </value>
        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Unique name that identifies the extension.
        /// </summary>
        public static readonly string UniqueName = typeof(ExecutionForm).FullName;

        /// <summary>
        /// Name of region in which the object will be used.
        /// </summary>
        /// <value>
        /// The name of the control.
        /// </value>
        string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.Name
        {
            get { return Resource.DocumentExecutionFormName; }
        }

        /// <summary>
        /// The form description.
        /// </summary>
        public string Description
        {
            get { return Resource.DocumentExecutionFormName; }
        }

        /// <summary>
        /// Gets the name of the category.
        /// </summary>
        /// <value>
        /// The name of the category.
        /// </value>
        public string[] CategoryNames
        {
            get
            {
                return new string[] {
                    "_JalmeZo.EDMS.Document.Base document"
                };
            }
        }

        /// <summary>
        /// Gets the name of the category attribute.
        /// </summary>
        /// <param name="categoryName">Name of the category.</param>
        /// <returns></returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Gets the user groups that can use the form.
        /// </summary>
        public DS.OID[] UserGroups
        {
            get
            {
                return new DS.OID[] {
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers,
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.ExecutionOperators,
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Monitors,
                    Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID
                };
            }
        }

        /// <summary>
        /// Gets the URL of the online help.
        /// </summary>
        public string URL
        {
            get { return "https://help.example/"; }
        }

        /// <summary>
        /// Gets the extension action infos.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> actionInfos = new System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();

                actionInfos.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                return actionInfos.ToArray();
            }
        }
    }
}
