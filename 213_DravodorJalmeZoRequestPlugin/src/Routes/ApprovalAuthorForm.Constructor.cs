using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Approval;
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Plugins;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.Request.Schema;

namespace Dravodor.JalmeZo.Request.Plugin.Routes
{
    /// <summary>
    /// Differs from the base form only in the unique name it reports, so the descriptor below can
    /// replace the base form's descriptor.
    /// </summary>
    public partial class ApprovalAuthorForm : Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalAutorForm 
    {
        /// <summary> Инициализирует экземпляр класса.</summary>
        public ApprovalAuthorForm()
        {

        }
    }
}
