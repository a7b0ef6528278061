/*
 * Describes an inplace approval-author form for the "Dravodor.JalmeZo.Request.Approval" category.
 * It fully replaces the EDMS approval-author form named in OverridenFromsUniqueNames.
 * CreateInstance returns a new ApprovalAuthorForm on each call, and the icon, name and description
 * are read from the plugin's resources.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Approval;

namespace Dravodor.JalmeZo.Request.Plugin.Routes
{
    /// <summary>
    /// Описатель формы.используемой для работы с документом подписания.
    /// Испоьзуется в страягивающих формах документа подписания запроса.
    /// </summary>
    public class ApprovalAuthorFormInfo : IFormInfoOverride
    {
        /// <summary>Actions of the form (the IFormInfo of this object model also describes them).</summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos => Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalBaseFormActions.ActionInfos;

        /// <summary>
        /// The other forms' unique names are looked up through this static field, and the explicit
        /// interface property returns it too.
        /// </summary>
        public static readonly string UniqueName = "Request.ApprovalAuthorForm";

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new ApprovalAuthorForm();
        }

        /// <summary>
        /// Clone yields null rather than a copy of this descriptor.
        /// </summary>
        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return Dravodor.JalmeZo.Request.Plugin.Resources.image_Approval; }
        }

        /// <summary>
        /// It is implemented explicitly because the static field already uses the name UniqueName
        /// in this class.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return ApprovalAuthorFormInfo.UniqueName; }
        }

        public string Name
        {
            get
            {
                return Dravodor.JalmeZo.Request.Plugin.Resources.ApprovalAuthorForm_Text;
            }
        }

        public string Description
        {
            get { return Dravodor.JalmeZo.Request.Plugin.Resources.ApprovalAuthorForm_Description; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "Dravodor.JalmeZo.Request.Approval" }; }
        }

        /// <summary>
        /// Null here means no category attribute names are given for any category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region IFormInfoOverride Members

        /// <summary>
        /// This is the single EDMS form that the request form replaces.
        /// </summary>
        public string[] OverridenFromsUniqueNames { get { return new[] { Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalAutorFormInfo.UniqueName }; } }

        #endregion
    }
}
