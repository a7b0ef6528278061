/*
 * A wizard page base that holds a logo picture box. Assigning an image through Логотип places that
 * box against the page's top right, using the page width at the moment of assignment. For example,
 * a 400-wide page with a 64-wide image puts the box at x 336, y 0.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{    
    internal partial class Базовая : Page
    {    
        public Базовая()
        {
            InitializeComponent();
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Логотип
        {
            get
            {
                return _Логотип.Image;
            }
            set
            {
                _Логотип.Image = value;                                
                _Логотип.Location = new Point(Width - value.Width, 0);
            }
        }
    }
}
