/*
 * CheckFile tests an attachment and returns a reason text through an out parameter; ShowDialog
 * shows such a text over a parent window and returns a DialogResult.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment
{
    /// <summary>
    /// Checker for bad files in Attachment instance.
    /// </summary>
    public interface ISuspiciousFileChecker
    {
        bool CheckFile(IAttachment attach, out string reasonDescription);
        DialogResult ShowDialog(IWin32Window parentWindow, string reasonDescription);
    }
}
