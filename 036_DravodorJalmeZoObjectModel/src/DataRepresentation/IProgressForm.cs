/*
 * Wraps a progress form whose progress value and text are write-only, with switches for disabling
 * close and for manual progress.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation
{
  public interface IProgressForm
  {
    Form Form { get; }
    bool DisableClose { get; set; }
    int Progress { set; }
    string ProgressString { set; }
    bool ManualProgress { get; set; }
  }
}
