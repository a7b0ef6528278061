using System;

namespace Dravodor.JalmeZo.Cryptography.Inter
{
    /// <summary>
    /// Статусы ошибок
    /// </summary>
    [Flags]
    public enum ExceptionStatus
    {
        /// <summary>
        /// Ошибки отсуствуют
        /// </summary>
        None = 0,

        /// <summary>
        /// Ошибка инициализации
        /// </summary>
        InitializationException = 1,

        /// <summary>
        /// Обычная ошибка в процессе работы
        /// </summary>
        NormalWorkException = 2,

        /// <summary>
        /// Отображать ошибку не требуется
        /// </summary>
        DisplayingNotRequired = 4,

        /// <summary>
        /// Неверный аргумент
        /// </summary>
        InvalidArgument = 8,

        /// <summary>
        /// Закрытый ключ не найден или не прочитан (IIT, 066)
        /// </summary>
        PrivateKeyNotFound = 16
    }
}
