/*
 * Subclasses the signing manager for the web layer: it passes the session to the base constructor
 * and replaces provider initialization with an empty body.
 */
using Dravodor.JalmeZo.DigitalSignature.Sign;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.DigitalSignature.Helpers
{
    /// <summary>
    /// Процесс подписания документов.
    /// </summary>
    public class WebManager : Dravodor.JalmeZo.DigitalSignature.Sign.Manager
    {
        #region Constructor
        /// <summary>
        /// Инициализация класса.
        /// </summary>
        /// <param name="session">Сессия.</param>
        public WebManager(IJalmeZoSession session) : base(session) { }

        #endregion

        #region Overrides


        /// <summary>
        /// Because the body is empty and does not call base, no provider setup runs in this step.
        /// </summary>
        protected override void _InitializeProvider()
        {
        }
        #endregion
    }
}
