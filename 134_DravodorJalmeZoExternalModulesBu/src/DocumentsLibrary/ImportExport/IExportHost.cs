using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// Интерфейс "Хост для экспортируемых объектов".
    /// </summary>
    internal interface IExportHost
    {
        /// <summary>
        /// Категория объекта (также хост).
        /// </summary>
        Dictionary<OID, object> LibraryCategories { get; }
    }
}
