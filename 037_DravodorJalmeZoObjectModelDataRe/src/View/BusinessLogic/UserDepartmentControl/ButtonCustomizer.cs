/*
 * Turns a non-null Button into an image-only button sized to the image while keeping its right
 * edge where it was.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl
{
    public class ButtonCustomizer : ControlCustomizer
    {
        Button _Button;
        public ButtonCustomizer(Button button)
            : base(button)
        {
            if (button == null)
            {
                throw new ArgumentNullException("button");
            }
            _Button = button;
        }

        public void SetImageAndShrink(Image img)
        {
            int padding = _Button.Right;

            _Button.Width = img.Width + 10; ;
            _Button.Text = string.Empty;
            _Button.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            _Button.Image = img;
            // Moves the button left by the width it lost so the right edge stays put. For example,
            // Left 100 and Width 80 give a right edge of 180. A 30-pixel image makes Width 40 and
            // the right edge 140, so Left becomes 140 and the right edge is 180 again.
            _Button.Left += padding - _Button.Right;

        }
    }
}
