using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// Информация об объекте.
    /// </summary>
    internal interface IObject
    {
        /// <summary>
        /// Категория объекта.
        /// </summary>
        OID ID { get; }
    }
}
