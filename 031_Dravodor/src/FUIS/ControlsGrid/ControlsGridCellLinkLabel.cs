/*
 * Builds a LabelEx link-style cell whose look depends on ReadOnly and ShowUnderLineForLinkLabel.
 * CreateControl builds the control once, then applies the stored read-only flag and calls
 * _RefreshColor; the ReadOnly setter repeats both steps. Editable cells are underlined and use the
 * chosen link color, or a blue default when none is chosen. Read-only cells are underlined in the
 * stored color only when ShowUnderLineForLinkLabel is set; otherwise they use regular ControlText.
 */
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS.Controls;
using Dravodor.FUIS.ControlsGrid.Interface;

namespace Dravodor.FUIS.ControlsGrid
{
    public class ControlsGridCellLinkLabel : ControlsGridCellLabelBase
    {
        private LabelEx _LinkLabel;
        /// <summary>
        /// Used whenever the requested link color is SystemColors.ControlText, which this class
        /// treats as no color chosen.
        /// </summary>
        private Color _DefaultColor = Color.FromArgb(0, 0, 255);
        private bool _ReadOnly;
        private Color _LinkTextColor = SystemColors.ControlText;


        public ControlsGridCellLinkLabel(string value) : base(value)
        {

        }


        public override void CreateControl()
        {
            if (_LinkLabel != null) return;

            _LinkLabel = new LabelEx();

            _LinkLabel.SuspendLayout();

            _LinkLabel.AutoSize = false;
            _LinkLabel.Location = base.DefaultLocation;
            _LinkLabel.Size = new System.Drawing.Size(35, base.GetLabelHeight(_LinkLabel));
            _LinkLabel.TabIndex = 0;
            _LinkLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            _LinkLabel.AutoEllipsis = true;
            _LinkLabel.Text = _Value;
            _LinkLabel.TabStop = false;

            _LinkLabel.ResumeLayout();

            base.Control = _LinkLabel;

            // LabelEx's own ReadOnly is set only when the cell is read-only and underlining is not
            // forced.
            _LinkLabel.ReadOnly = _ReadOnly && this.ShowUnderLineForLinkLabel == false;
            _RefreshColor();
        }


        public override bool ReadOnly
        {
            // Reports false before the control exists, even when true has been stored; the stored
            // flag takes effect in CreateControl.
            get { return ControlCreated == false ? false : _ReadOnly; }
            set
            {
                this._ReadOnly = value;

                if (ControlCreated == true)
                {
                    _LinkLabel.ReadOnly = value && this.ShowUnderLineForLinkLabel == false;
                }

                _RefreshColor();
            }
        }

        public override Color TextColor
        {
            get 
            {
                if (ControlCreated == false) return base.TextColor;

                LabelEx lbl = Control as LabelEx;

                if (lbl == null) return base.TextColor;

                return lbl.LinkColor;
            }
            set
            {
                _LinkTextColor = value;
                // Before creation Control is null, so the branch below sets base.TextColor again;
                // _LinkTextColor keeps the value either way for _RefreshColor.
                if (ControlCreated == false) base.TextColor = value;

                LabelEx lbl = Control as LabelEx;
                if (lbl == null)
                {
                    base.TextColor = value;
                }
                else
                {
                    // ControlText maps to the blue default, so an editable link is never shown in
                    // plain text color.
                    if (value != SystemColors.ControlText)
                        lbl.LinkColor = value;
                    else
                        lbl.LinkColor = _DefaultColor;
                }
            }
        }

        /// <summary>
        /// 始终显示下划线
        /// </summary>
        public bool ShowUnderLineForLinkLabel { get; set; }


        private void _RefreshColor()
        {
            if (ControlCreated == false) return;

            if (this.ReadOnly == true)
            {
                if (this.ShowUnderLineForLinkLabel == true)
                {
                    // Each font is rebuilt from the current one with only the style changed.
                    _LinkLabel.Font = new Font(_LinkLabel.Font, FontStyle.Underline);
                    _LinkLabel.LinkColor = _LinkTextColor;
                }
                else
                {
                    _LinkLabel.LinkColor = SystemColors.ControlText;
                    _LinkLabel.Font = new Font(_LinkLabel.Font, FontStyle.Regular);
                }
            }
            else
            {
                if (_LinkTextColor != SystemColors.ControlText)
                {
                    _LinkLabel.LinkColor = _LinkTextColor;
                }
                else
                {
                    _LinkLabel.LinkColor = _DefaultColor;
                }

                _LinkLabel.Font = new Font(_LinkLabel.Font, FontStyle.Underline);
            }
        }

    }
}
