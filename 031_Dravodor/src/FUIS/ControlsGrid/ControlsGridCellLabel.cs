/*
 * Builds a plain WinForms Label for a grid cell once, then hands it to the base class through
 * Control so the shared Text and TextColor logic applies.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.ControlsGrid
{
    public class ControlsGridCellLabel : ControlsGridCellLabelBase
    {
        private Label _Label;


        public ControlsGridCellLabel(string value) : base(value)
        {

        }

        public override void CreateControl()
        {
            if (_Label != null) return;

            _Label = new Label();

            _Label.SuspendLayout();

            _Label.AutoSize = false;
            _Label.Location = base.DefaultLocation;
            // Width starts at 35 and the left and right anchors stretch it; height comes from
            // measuring _Value in the label's font.
            _Label.Size = new System.Drawing.Size(35, base.GetLabelHeight(_Label));
            _Label.TabIndex = 0;
            _Label.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _Label.AutoEllipsis = true;
            _Label.Text = _Value;

            _Label.ResumeLayout();

            base.Control = _Label;
        }
    }
}
