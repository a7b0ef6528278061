/*
 * A user control that shows the picture box and two labels whose text and layout come from
 * resources.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer
{
    internal partial class InfoControl : UserControl
    {
        public InfoControl()
        {
            InitializeComponent();
        }
    }
}
