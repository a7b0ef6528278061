/*
 * Defines the contract the new-version helper needs from its dialog: the form, captioned controls,
 * text boxes, the two attachment views and the ids the user selected. It is disposable and also
 * offers a separate Shutdown.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.Versioning.Plugin.VersionsManagement.NewVersionDialog
{
    public interface ICreateVersionDialog : IDisposable
    {
        string NoFormMessage { get; set; }
        Label BottomLabel { get; }
        GroupBox PreviewGroupBox { get; }
        GroupBox ProjectGroupBox { get; }
        GroupBox UserGroupBox { get; }

        IJalmeZoSession Session { get; }
        IAttachmentContainerView ProjectsAttachmentContainerView { get; }
        IAttachmentContainerView UsersAttachmentContainerView { get; }
        /// <summary>
        /// The helper calls this from its own Dispose, after detaching its form event handlers.
        /// </summary>
        void Shutdown();

        Form Form { get; }
        TextBox VersionTextBox { get; }
        TextBox DescriptionTextBox { get; }
        ISelectionContext Selection { get; }
        /// <summary>
        /// The 'Projekt mellékletek' ListView's isSelected attribute's object ids
        /// </summary>
        OID[] SelectedProjectFiles { get; }
        /// <summary>
        /// The 'Felhasználó mellékletek' ListView's isSelected attribute's object ids
        /// </summary>
        OID[] SelectedUserFiles { get; }
    }
}
