using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.Controls
{
    /// <summary>
    /// Label that acts as a link: its text is drawn in LinkColor and, unless ReadOnly, it shows
    /// the hand cursor and raises Click.
    /// </summary>
    public class LabelEx : Label
    {
        private bool _ReadOnly;

        public LabelEx()
        {
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Colour of the text.
        /// </summary>
        [Category("Appearance")]
        public Color LinkColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }

        /// <summary>
        /// A read-only label is plain text: default cursor and no Click.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                Cursor = value ? Cursors.Default : Cursors.Hand;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (_ReadOnly)
                return;
            base.OnClick(e);
        }
    }
}
