/*
 * A Label that paints its own Text on the first line and then each string of Items on its own line
 * below, prefixed by the bullet character and a space. The items collection is created in the
 * constructor and edited in place through the designer's string collection editor. OnPaint reads
 * both Items and BulletCharacter on every paint, and neither property invalidates the control, so
 * a change shows only on the next repaint.
 */
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing.Design;

namespace Dravodor.FUIS
{
    public class BulletList : Label
    {
        #region Public Properties

        /// <summary>
        /// There is only a getter, so callers and the designer edit the same collection in place,
        /// and Content serialization writes its strings rather than a new instance.
        /// </summary>
        [Browsable(true), Category("Appearance"), Description("A collection of items to appear with a bullet")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual StringCollection Items
        {
            get { return items; }
        }

        [Browsable(true), Category("Appearance"),
         Description("Gets/Sets the character that will be displayed before each bulleted item")]
        [DefaultValue('•')]
        public virtual char BulletCharacter
        {
            get { return bulletCharacter; }
            set { bulletCharacter = value; }
        }
        #endregion

        #region Protected Member Functions
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            PointF positionPoint = new PointF(0, 0);
            using (Brush foreBrush = new SolidBrush(ForeColor))
            {
                StringFormat formatter = StringFormat.GenericTypographic;
                // The first step down is the height of Text. Each later step is the height of the
                // bullet line drawn just before it.
                SizeF measurement = g.MeasureString(Text, Font);
                g.DrawString(Text, Font, foreBrush, positionPoint, formatter);
                foreach (string item in items)
                {
                    string strToDraw = BulletCharacter + " " + item;
                    // Y grows by the height of the line just drawn, before the new line is
                    // measured. Example: if Text measures 13 high, the first item is drawn at
                    // Y=13; if that item also measures 13, the second is drawn at Y=26.
                    positionPoint.Y += measurement.Height;
                    measurement = g.MeasureString(strToDraw, Font);
                    // Each item's drawing position is written to the trace listeners on every
                    // paint.
                    Trace.WriteLine(positionPoint.ToString());
                    g.DrawString(strToDraw, Font, foreBrush, positionPoint, formatter);
                }
            }
        }
        #endregion

        #region Member Variables   
        private System.Collections.Specialized.StringCollection items;
        private char bulletCharacter = '•';
        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Windows Forms Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BulletList
            // 
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors   
        public BulletList()
        {
            items = new StringCollection();
        }
        #endregion
    }
}
