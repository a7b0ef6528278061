using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement.Deployment.Pages
{
    /// <summary>
    /// Orders schema file descriptions by ascending load priority.
    /// </summary>
    class SchemaFileDescriptionComparer: IComparer<SchemaFileDescription>
    {
        /// <summary>
        /// Сравнивает два описания схем файлов загрузки
        /// </summary>
        /// <param name="x">Объект сравнения.</param>
        /// <param name="y">Объект сравнения.</param>
        /// <remarks>Описания схем сравниваются по приоритету загрузки.</remarks>
        /// <returns>Целое число: менше нуля, ноль или больше нуля, если x меньше y, x равно y или x больше y соответственно.</returns>
        public int Compare(SchemaFileDescription x, SchemaFileDescription y)
        {
            // Null descriptions are not handled.
            if (x.Priority > y.Priority)
                return 1;
            if (x.Priority < y.Priority)
                return -1;
            return 0;
        }
    }
}
