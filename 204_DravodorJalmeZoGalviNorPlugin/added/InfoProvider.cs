// Written for this plug-in from its callers (GalviNorAccountPropertyControl, ControlMarker): no part holds the client
// object model's InfoErrorProvider. An ErrorProvider that marks a control with the information icon instead of the error one.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.InfoErrorProvider
{
    public class InfoProvider : ErrorProvider
    {
        public InfoProvider()
        {
            Icon = new Icon(SystemIcons.Information, 16, 16);
        }

        public InfoProvider(IContainer container)
            : base(container)
        {
            Icon = new Icon(SystemIcons.Information, 16, 16);
        }
    }
}
