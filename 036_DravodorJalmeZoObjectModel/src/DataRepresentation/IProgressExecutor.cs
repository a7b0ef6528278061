/*
 * Holds progress state and runs a MethodInvoker delegate while a progress form is shown over the
 * parent window; that form is exposed as ProgressForm.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IProgressExecutor
  {
    bool DisableUserClose { get; set; }
    int Progress { get; set; }
    string ProgressString { get; set; }
    string Text { get; set; }
    bool ManualProgress { get; set; }
    IProgressForm ProgressForm { get; }
    void ExecuteWithProgressForm(IWin32Window parent, MethodInvoker d);
  }
}
