/*
 * Dialog that shows a short message in its upper panel and an optional extended text in a lower
 * panel, toggled by the "more info" button. The static ShowException overloads create a form,
 * apply the static font, the caption and the two texts, and show it modally and top-most. The
 * static settings must be set before that call. Toggling resizes the window: collapsed, the height
 * is pinned to MinHeight and the height of the extended part is remembered; expanded, that
 * remembered height is added back, or ExtendedMessageHeight if that is larger. The constructor
 * scales the heights and the splitter by the height factor captured in ScaleControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.FUIS.ErrorUI
{
    /// <summary>
    /// Диалоговое окно, предназначенное для отображения информации об исключении.
    /// </summary>
    public partial class ExceptionForm : Form
    {
        #region Constant

        private const int MinWidth = 320;
        private const int MaxWidth = 50000;

        #endregion Constant

        #region Fields

        /// <summary>
        /// Height scale factor recorded by ScaleControl. It stays 1 until ScaleControl runs.
        /// </summary>
        private float _FactorScaleHeight = 1;

        private SizeF _ScaleFactor = new SizeF(1, 1);

        /// <summary>
        /// Static, so it is shared by every form. Each constructor overwrites it from MixHeight,
        /// and ShowException can raise it to a form's height after a custom font is applied.
        /// </summary>
        private static int MinHeight = 139;
        private int MixHeight = 139;

        private int MaxHeight = 255;
        /// <summary>
        /// Height added on expand. Every collapse overwrites it with the height the window had
        /// above MinHeight.
        /// </summary>
        private int _ExtendedMessageHeight = 250;

        private bool _ShowExtendedMessage;

        #endregion Fields

        #region Свойства

        /// <summary>
        /// Содержит сообщение об исключении.
        /// </summary>
        public string Message
        {
            get { return _LabelMessageText.Text; }
            set { _LabelMessageText.Text = value; }
        }
        /// <summary>
        /// Содержит расширенное сообщение об исключении.
        /// </summary>
        public string ExtendedMessage
        {
            get { return _TextBoxMoreInfo.Text; }
            set { _TextBoxMoreInfo.Text = value; }
        }

        #endregion

        /// <summary>
        /// Example: collapsed at 139 and expanded with the stored 250 and ExtendedMessageHeight 0
        /// gives 389. If the user drags it to 500 and collapses, 500 - 139 = 361 is stored and the
        /// height returns to 139. The next expand gives 500 again.
        /// </summary>
        private void _UpdateStatusExtendedMessage(bool showMessage)
        {
            var size = Size;

            if (showMessage)
            {
                MinimumSize = new Size(MinWidth, MaxHeight);
                // An empty Size removes the upper limit, so the expanded window can be resized
                // freely.
                MaximumSize = new Size();

                var extendedMessageHeight = _ExtendedMessageHeight;

                if (ExtendedMessageHeight > _ExtendedMessageHeight)
                    extendedMessageHeight = ExtendedMessageHeight;

                size.Height += extendedMessageHeight;

                Size = size;
            }
            else
            {
                MinimumSize = new Size(MinWidth, MinHeight);
                // The remembered height is taken from the current Size before the window shrinks.
                // The maximum is set last and pins the height to MinHeight, so only the width can
                // be dragged while collapsed.
                _ExtendedMessageHeight = size.Height - MinHeight;
                size.Height = MinHeight;
                Size = size;
                MaximumSize = new Size(MaxWidth, MinHeight);

            }
            _SplitContainer.Panel2Collapsed = (showMessage == false);
            _Button_Copy.Visible = showMessage;
            _ShowExtendedMessage = showMessage;
        }

        #region Конструктор и методы

        /// <summary>
        /// Конструктор диалогового окна.
        /// </summary>
        public ExceptionForm()
        {
            InitializeComponent();

            // Example with a factor of 1.25: MinHeight becomes 174 and MaxHeight becomes 319
            // (318.75 rounded). The splitter distance is scaled the same way, and then
            // UpOnSplitterDistance is added to it.
            MinHeight = (int)Math.Round(MixHeight * _FactorScaleHeight);
            MaxHeight = (int)Math.Round(MaxHeight * _FactorScaleHeight);
            _SplitContainer.SplitterDistance = (int)Math.Round(_SplitContainer.SplitterDistance * _FactorScaleHeight);
            _SplitContainer.SplitterDistance = _SplitContainer.SplitterDistance + UpOnSplitterDistance;
            // _ShowExtendedMessage is false at this point, so every form starts collapsed.
            _UpdateStatusExtendedMessage(_ShowExtendedMessage);

        }


        private void _ButtonMoreInfo_Click(object sender, EventArgs e)
        {
            _UpdateStatusExtendedMessage(!_ShowExtendedMessage);
        }

        private void _Button_Copy_Click(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                // The user's selection is saved, the whole text is copied, and the selection is
                // restored.
                var чтоСтарт = _TextBoxMoreInfo.SelectionStart;
                var чтоДлина = _TextBoxMoreInfo.SelectionLength;
                _TextBoxMoreInfo.SelectAll();
                _TextBoxMoreInfo.Copy();
                _TextBoxMoreInfo.Select(чтоСтарт, чтоДлина);
            }
        }

        #endregion Конструктор и методы



        #region Статические методы

        /// <summary>
        /// Вывод сообщения об исключении.
        /// </summary>
        /// <param name="parentWindow">Окно родителя </param>
        /// <param name="message">Сообщение</param>
        /// <param name="extendedMessage">Расширенное сообщение</param>
        /// <param name="caption">Заголовок</param>
        public static void ShowException(IWin32Window parentWindow, string message, string extendedMessage, string caption)
        {

            using (var frm = new ExceptionForm())
            {
                // If the custom font makes the form taller than MinHeight, the static MinHeight is
                // raised, so later toggles of this form use the taller collapsed height.
                if (ExceptionFormFont != null)
                {
                    frm.Font = ExceptionFormFont;
                    if (frm.Height > MinHeight)
                    {
                        MinHeight = frm.Height;
                    }
                }

                // The form is shown top-most and modally. The using block disposes it once the
                // dialog closes.
                frm.TopMost = true;
                frm.Text = caption;
                frm.Message = message;
                frm.ExtendedMessage = extendedMessage;
                frm.ShowDialog(parentWindow);
            }
        }
        /// <summary>
        /// Вычисляет высоту ExtendedMessage TextBoxa
        /// устанавливать перед вызовом ShowException
        /// </summary>
        public static int ExtendedMessageHeight { get; set; }

        /// <summary>
        /// Вычисляет позицию разделителя панели
        /// устанавливать перед вызовом ShowException
        /// </summary>
        public static int UpOnSplitterDistance { get; set; }

        /// <summary>
        ///  Устанавливает Шрифт окна
        /// устанавливать перед вызовом ShowException
        /// </summary>
        public static Font ExceptionFormFont { get; set; }

        /// <summary>
        /// Вывод сообщения об исключении.
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <param name="extendedMessage">Расширенное сообщение</param>
        /// <param name="caption">Заголовок</param>
        public static void ShowException(string message, string extendedMessage, string caption)
        {
            ShowException(null, message, extendedMessage, caption);
        }

        /// <summary>
        /// Вывод сообщения об исключении.
        /// </summary>
        /// <param name="e">Исключение</param>
        public static void ShowException(Exception e)
        {
            // The message also serves as the caption.
            ShowException(e.Message, e.ToString(), e.Message);
        }

        /// <summary>
        /// Вывод сообщения об исключении.
        /// </summary>
        /// <param name="e">Исключение</param>
        /// <param name="caption">Заголовок.</param>
        public static void ShowException(Exception e, string caption)
        {
            ShowException(e.Message, e.ToString(), caption);
        }

        #endregion Статические методы

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Only the height factor is recorded, for the constructor's own scaling; the base
            // class does the actual control scaling.
            _FactorScaleHeight = factor.Height;

            base.ScaleControl(factor, specified);
        }
    }
}
