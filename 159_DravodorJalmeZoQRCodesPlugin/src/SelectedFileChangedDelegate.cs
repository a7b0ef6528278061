/*
 * Signature of SourceFilesControl.SelectedFileChanged, raised when the selected file changes.
 */
using System;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    public delegate void SelectedFileChangedDelegate(object sender, EventArgs e);
}
