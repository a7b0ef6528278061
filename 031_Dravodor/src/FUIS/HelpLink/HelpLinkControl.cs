using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Dravodor.FUIS.HelpLink
{
    /// <summary>
    /// Представляет элемент интерфейса пользователя, открывающий указанную ссылку в браузере по умолчанию.
    /// </summary>
    public partial class HelpLinkControl : UserControl
    {
        private string _Url;

        /// <summary>
        /// Конструктор элемента интерфейса пользователя.
        /// </summary>
        public HelpLinkControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Инициализирует контрол.
        /// </summary>
        /// <param name="helpLink">Объект, содержащей адрес Web-сервера.</param>
        /// <param name="url">Строка адрес Web-сервера.</param>
        public void Initialize(IHelpLink helpLink, string url)
        {
            // Without helpLink, url is used as given, even blank; a non-blank url overrides
            // helpLink.Url.
            if (helpLink == null)
            {
                _Url = url;
                return;
            }

            if (string.IsNullOrWhiteSpace(url) == false)
            {
                _Url = url;
                return;
            }

            _Url = helpLink.Url;
        }

        private void _HelpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_Url))
                    return;

                // On .NET Framework this uses shell execute, so a web address opens in the default
                // browser; failures are ignored.
                Process.Start(_Url);
            }
            catch (Exception)
            {
            }
        }
    }
}
