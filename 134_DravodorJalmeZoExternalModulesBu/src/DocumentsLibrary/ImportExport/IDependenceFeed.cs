using System.Collections.Generic;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// Интерфейс "Просачивание зависимостей".
    /// </summary>
    internal interface IDependenceFeed : IObject
    {
        /// <summary>
        /// Имя категории объекта.
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// Категория объекта.
        /// </summary>
        OID CategoryID { get; }

        /// <summary>
        /// Объекиты на которые ссылается данный объект.
        /// </summary>
        Dictionary<OID, IDependenceFeed> DependsOn { get; }

        /// <summary>
        /// Дочерние объекты в данном объекте.
        /// </summary>
        Dictionary<OID, IDependenceFeed> ChildObjects { get; }
    }
}
