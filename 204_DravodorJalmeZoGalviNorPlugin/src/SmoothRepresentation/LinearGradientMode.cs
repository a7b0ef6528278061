/*
 * Lists gradient directions, numbered zero to three, with None as four.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.GalviNor.Plugin.SmoothRepresentation
{
    public enum LinearGradientMode
    {
        Horizontal = 0,
        Vertical =  1,
        ForwardDiagonal = 2,
        BackwardDiagonal = 3,
        None = 4
    }
}
