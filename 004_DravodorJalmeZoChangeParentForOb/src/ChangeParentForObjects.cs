/*
 * Borderless progress window with a bar and a label from designer code.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ChangeParentForObjects.Plugin
{
    internal partial class ChangeParentForObjects : Form
    {
        public ChangeParentForObjects()
        {
            InitializeComponent();
        }
    }
}
