/*
 * A TabControl that hands itself to Control.Unflick right after base creation, whenever its window
 * handle is created.
 */
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.WindowsFormsPatches;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    internal class TabControlEx : TabControl
    {
        protected override void CreateHandle()
        {
            base.CreateHandle();
            Dravodor.FUIS.WindowsFormsPatches.Control.Unflick(this);
        }
    }
}
