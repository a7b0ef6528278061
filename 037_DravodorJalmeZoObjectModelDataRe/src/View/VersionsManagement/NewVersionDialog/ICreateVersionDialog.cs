using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VersionsManagement.NewVersionDialog
{
    /// <summary>
    /// What PreviewHelper reads from the new-version dialog: the preview box, the two attachment
    /// views, the session and the message shown while no form is open.
    /// </summary>
    public interface ICreateVersionDialog
    {
        string NoFormMessage { get; set; }
        GroupBox PreviewGroupBox { get; }
        IJalmeZoSession Session { get; }
        IAttachmentContainerView ProjectsAttachmentContainerView { get; }
        IAttachmentContainerView UsersAttachmentContainerView { get; }
    }
}
