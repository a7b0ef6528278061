/*
 * Wizard page shown after automatic configuration fails. The constructor puts the given exception
 * into the error control, and the support-page and mail link handlers read it back from that
 * control as text for the addresses they open. The forum and install-help links open fixed
 * addresses from the same link helper. When the page is validated, it replaces what follows it in
 * the wizard with one page built from РежимРаботы and ФабрикаФинишнойСтраницы, so both properties
 * must be set before validation.
 */
using System;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
    {
    public partial class ActionsErrorPage : Page
        {
        #region Конструирование

        public ActionsErrorPage(Exception exception)
            {
            InitializeComponent();

            // This control is the only place the exception is kept. If null is passed here,
            // ToString in the support and mail handlers throws, the empty catch absorbs it, and
            // those links do nothing.
            exceptionControl1.Exception = exception;

            // The resource text carries a {0} placeholder that receives the product name.
            PageDescription = string.Format(Resource.ServerFailedToConfigureAutomatically, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
            }

        #endregion

        #region Свойства

        /// <summary>
        /// Read only when the page is validated, where it is handed to the final page's
        /// constructor.
        /// </summary>
        internal ФабрикаФинишнойСтраницы ФабрикаФинишнойСтраницы { get; set; }
        internal РежимРаботы РежимРаботы { get; set; }

        #endregion

        #region События

        private void _LinkLabelContactSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
            // Any exception from building the address or starting the process is swallowed, so a
            // failed click leaves the page as it is.
            try
                {
                СсылкиНаСайт ссылки = new СсылкиНаСайт();
                // The full exception text, including its stack trace, is passed in to build the
                // support address.
                System.Diagnostics.Process.Start(ссылки.SupportPage(exceptionControl1.Exception.ToString()));
                }
            catch (Exception)
                {
                }
            }

        private void _LinkLabelMailTo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
            try
                {
                СсылкиНаСайт ссылки = new СсылкиНаСайт();
                // Same as the support link, but the exception text goes into a mail address
                // instead of a web page.
                System.Diagnostics.Process.Start(ссылки.SupportMail(exceptionControl1.Exception.ToString()));
                }
            catch (Exception)
                {
                }
            }

        private void _LinkLabelForum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
            try
                {
                СсылкиНаСайт ссылки = new СсылкиНаСайт();
                System.Diagnostics.Process.Start(ссылки.ForumLink);
                }
            catch (Exception)
                {
                }
            }

        private void ActionsErrorPage_Load(object sender, EventArgs e)
            {

            }

        private void _LinkLabelCustomInstallDemo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
            {
            try
                {
                СсылкиНаСайт ссылки = new СсылкиНаСайт();
                System.Diagnostics.Process.Start(ссылки.HowToInstall);
                }
            catch (Exception)
                {
                }
            }

        private void ActionsErrorPage_ValidatedPage(object sender, EventArgs e)
            {
            // The page is created from the two properties as they stand at validation time.
            var финишнаяСтраница = new Страница(РежимРаботы, ФабрикаФинишнойСтраницы);
            // The next step becomes this single page, whatever sequence the wizard had before.
            SetSequence(new object[] { финишнаяСтраница });
            }

        #endregion
        }
    }
