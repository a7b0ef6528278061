/*
 * Exposes the Windows Forms control that lists attachments with a preview.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
  public interface IAttachmentsListViewWithPreview
  {
    Control Control { get; }
  }
}
