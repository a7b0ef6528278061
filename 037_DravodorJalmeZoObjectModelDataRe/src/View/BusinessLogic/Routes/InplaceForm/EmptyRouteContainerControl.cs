namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Message panel shown in place of the route designer: an icon and a message that may carry
    /// a link (e.g. "error while loading" opening the error details, or "nothing selected").
    /// Built in code; the owner places it (SetBounds).
    /// </summary>
    [ToolboxItem(false)]
    public class EmptyRouteContainerControl : UserControl
    {
        private readonly PictureBox _PictureBox;
        private readonly LinkLabel _LabelMessage;

        public EmptyRouteContainerControl()
        {
            BackColor = SystemColors.Window;

            _PictureBox = new PictureBox
            {
                Size = new Size(32, 32),
                Location = new Point(12, 12),
                SizeMode = PictureBoxSizeMode.CenterImage,
            };
            _LabelMessage = new LinkLabel
            {
                AutoSize = false,
                Location = new Point(52, 12),
                Size = new Size(300, 48),
                Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right,
                TextAlign = ContentAlignment.MiddleLeft,
            };
            Controls.Add(_PictureBox);
            Controls.Add(_LabelMessage);
        }

        /// <summary>
        /// The icon beside the message.
        /// </summary>
        public PictureBox PictureBox
        {
            get { return _PictureBox; }
        }

        /// <summary>
        /// The message; its link area (if any) is set by the owner.
        /// </summary>
        public LinkLabel LabelMessage
        {
            get { return _LabelMessage; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            _LabelMessage.Width = System.Math.Max(50, ClientSize.Width - _LabelMessage.Left - 12);
        }
    }
}
