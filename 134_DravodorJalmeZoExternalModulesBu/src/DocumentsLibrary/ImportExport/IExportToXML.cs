using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// Flags enum. All is Category combined with Object.
    /// </summary>
    [Flags]
    public enum ExportMethod
    {
        None = 0,
        /// <summary>
        /// Категория - только выбранная категория объекта,
        /// Атрибуты - только атрибуты этой категории, свойства которые не пустые.
        /// </summary>
        Category = 1,
        /// <summary>
        /// Категория - категория объекта и все родительские категории,
        /// Атрибуты - атрибуты всех категорий, свойства которые не пустые.
        /// </summary>
        Object = 2,
        /// <summary>
        /// Категория - категория объекта и все родительские категории,
        /// Атрибуты - атрибуты всех категорий, все свойства.
        /// </summary>
        All = Category | Object,
        /// <summary>
        /// Экспорт дерева - нужно только для Экспорта.
        /// Только выбранный объект и дочерние (глубина до -1)
        /// </summary>
        Folder = 4,
        /// <summary>
        /// Filter equals Object combined with Folder (2 | 4), so a flag test for Folder or Object
        /// is also true for this value.
        /// </summary>
        Filter = 6,
        /// <summary>
        /// View equals Category combined with Folder (1 | 4), so it matches both flags as well.
        /// </summary>
        View = 5,
    }

    /// <summary>
    /// Интерфейс "Выгрузка в XML".
    /// </summary>
    internal interface IExportToXML : IObject
    {
        ExportMethod ExportMethod { get; }
        CategoryNameAndAttributeNames[] CategoryAndAttributeName { get; }
        XmlObjectDeployerFlags Flags { get; }
        /// <summary>
        /// Export depth limit.
        /// </summary>
        int MaxDeepLevel { get; }
    }
}
