using System.Windows.Forms;

namespace Dravodor.FUIS.Wizard
{
}
