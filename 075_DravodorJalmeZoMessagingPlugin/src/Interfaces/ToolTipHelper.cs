using System;

using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin.Interfaces
{
    /// <summary>
    /// Shows a tooltip and hides it again when the timer ticks.
    /// </summary>
    class ToolTipHelper : IDisposable
    {
        System.Windows.Forms.Timer _Timer;
        ToolTip _ToolTip;
        bool _ToolTipVisible = false;
        IWin32Window _Window;
        Point _PreviosePoint;
        string _Text;

        #region Constructors

        public ToolTipHelper()
            :this(null)
        {
        }

        #endregion

        public ToolTipHelper(System.ComponentModel.IContainer container)
        {
            if (container == null)
            {
                _Timer = new System.Windows.Forms.Timer();
            }
            else
            {
                _Timer = new System.Windows.Forms.Timer(container);
            }

            // Ticks every 3000 ms. The tick handler stops the timer, so Hide is called once
            // per Show.
            _Timer.Interval = 3000;
            _Timer.Tick += new EventHandler(_Timer_Tick);
            _ToolTip = new ToolTip();
        }

        void _Timer_Tick(object sender, EventArgs e)
        {
            _Timer.Stop();
            if (_Window != null)
                Hide(_Window);
        }

        public void Show(string text, IWin32Window window, Point point)
        {
            // A repeat call with the same text, window and point does nothing while the tooltip is visible.
            // The tooltip is shown again at that point after it has been hidden.
            if (_ToolTipVisible && _PreviosePoint == point && _Window == window && _Text == text)
                return;
            _PreviosePoint = point;
            _Text = text;

            _Window = window;
            _Timer.Stop();
            _Timer.Start();
            _ToolTip.Show(text, window, point);
            _ToolTipVisible = true;
        }

        public bool ToolTipVisible 
        {
            get { return _ToolTipVisible; }
        }

        public void Hide(IWin32Window window)
        {
            _ToolTip.Hide(window);
            _ToolTipVisible = false;
        }

        public void Dispose()
        {
            if (_Timer == null)
                return ;

            // The timer is stopped and unhooked before disposal, so no tick reaches this object
            // afterwards. The ToolTip itself is disposed here too.
            _Timer.Stop();
            _Timer.Tick -= _Timer_Tick;
            _Timer.Dispose();
            _ToolTip.Dispose();
        }
    }
}
