using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Calendar;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class MonthCalendarClickTests
    {
        private class ClickableMonthCalendar : ww_monthcal
        {
            public void PaintOnce()
            {
                using (Bitmap bitmap = new Bitmap(Width, Height))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            }

            public void Click(int x, int y)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        [Fact]
        public void ClickAtTheRightEdgeSelectsTheLastDayOfThatRow()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                using (ClickableMonthCalendar calendar = new ClickableMonthCalendar())
                {
                    // 300 is not a multiple of 7, so the last pixels lie past the seventh column.
                    calendar.Size = new Size(300, 400);
                    calendar.Start = new DateTime(2024, 6, 1);
                    calendar.PaintOnce();
                    DateTime picked = DateTime.MinValue;
                    calendar.SELCHANGE += delegate(DateTime seldate) { picked = seldate; };

                    // June 2024 starts on a Saturday, so the second row runs from Sunday 2 June
                    // to Saturday 8 June. Months start 15 pixels down, below the buttons.
                    int fontHeight = calendar.Font.Height;
                    calendar.Click(calendar.Width - 1, 15 + fontHeight * 3 + fontHeight / 2);

                    Assert.Equal(new DateTime(2024, 6, 8), picked);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
