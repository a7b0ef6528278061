using System;

using JalmeZo.Web.Modules;
using JalmeZo.Web.DocumentCard;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.DocumentCard
{
    /// <summary>
    /// Модуль интерфейсов карточки документа
    /// </summary>
    public class DocumentCardInterfacesModule : BaseModule
    {
        /// <summary>
        /// Заголовок
        /// </summary>
        public override string Title
        {
            // The title is a fixed literal, not a localized resource, so it stays the same across
            // UI languages.
            get { return "DocumentCardInterfacesModule"; }
        }
        /// <summary>
        /// Версия
        /// </summary>
        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }
    }
}
