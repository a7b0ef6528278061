using System.Windows.Forms;

namespace Dravodor.JalmeZo.GalviNor.Plugin.SmoothRepresentation.FriendlyBlob
{
    /// <summary>
    /// Тип огрызка в зависимости, что он отображает
    /// </summary>
    enum BlobbyCategory
    {
        /// <summary>
        /// Нормальный(зеленый)
        /// </summary>
        Information,

        /// <summary>
        /// Предупреждение(желтый)
        /// </summary>
        Warning,

        /// <summary>
        /// Ошибка(красный)
        /// </summary>
        Error

    } 
}
