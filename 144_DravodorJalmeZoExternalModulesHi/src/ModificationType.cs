/*
 * Enumerates three modification kinds, None, RefAdd and RefDel, with values 0, 1 and 2.
 */
namespace Dravodor.JalmeZo.ExternalModules.History
{
    public enum ModificationType
    {
        /// <summary>
        /// Неопределенный результат.
        /// </summary>
        None = 0,

        RefAdd = 1,

        RefDel = 2
    }
}
