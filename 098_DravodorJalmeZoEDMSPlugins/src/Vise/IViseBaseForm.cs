using System;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
    /// <summary>
    /// Базовая форма для реализации плагинов для замены формы,
    /// визирования документа
    /// </summary>
    public interface IViseBaseForm
    {
        /// <summary>
        /// Получить объект содержащий всх исполнителей
        /// </summary>
        IObjectContainer ExecutorsContainer
        {
            // Only a getter is declared, so callers read the executors through this container and
            // cannot replace it; changes to it are reported by ExecutorsContainerChanged.
            get;
        }

        /// <summary>
        /// Событие происходит при добавлении или изменении исполнителя
        /// </summary>
        event EventHandler ExecutorsContainerChanged;
    }
}
