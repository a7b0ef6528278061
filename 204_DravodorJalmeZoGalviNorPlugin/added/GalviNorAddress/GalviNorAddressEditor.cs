// Written for this plug-in from its caller (GalviNorAccountPropertyControl): the text box that shows and edits a GalviNor
// address (for example "C:UA/ADMD:X/PRMD:Y/ORG:Z"); its text is the address.
using System.Windows.Forms;

namespace Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddress
{
    public class GalviNorAddressEditor : TextBox
    {
        public string Address
        {
            get { return Text; }
            set { Text = value ?? string.Empty; }
        }
    }
}
