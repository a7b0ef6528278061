using System;
using System.Collections.Generic;

using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Класс, определяющий свойства расширения 
    /// </summary>
    public class MessagingEncryptionCommandsExtensionInfo : ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Создание объекта класса необходимого расширения.
        /// </summary>
        /// <returns>Созданный объект.</returns>
        public ICommandsExtension Create()
        {
            return new MessagingEncryptionCommandsExtension();
        }

        #endregion

        #region IExtensionContextInfo Members

        /// <summary>
        /// Икона для отображения в пользовательском интерфейсе.
        /// Null указывает на то, что используемая икона будет по умолчанию.
        /// </summary>
        public Image Icon
        {
            get
            {
                return Resource.shield;
            }
        }

        /// <summary>
        /// Уникальное имя расширения.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return MessagingEncryptionCommandsExtension.UniqueName;
            }
        }

        #endregion

        #region IExtensionInfo Members

        /// <summary>
        /// Название расширения для отображения в настойках.
        /// </summary>
        public string Name
        {
            get
            {
                return Resource.EncryptionCommandExtension;
            }
        }

        /// <summary>
        /// Описание расширения для отображения в панели управления.
        /// </summary>
        public string Description
        {
            get 
            { 
                return Resource.MessagingEncryptionCommandsExtensionDesc;
            }
        }

        /// <summary>
        /// Имя категории, которая расширяется.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                // Attached to the root object category so the site wrapper is installed for every
                // view, not only for message views.
                return new string[] { "JalmeZo.System.Object" };
            }
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// Возвращает имена определенных в расширении атрибутов.
        /// </summary>
        /// <param name="categoryName">Имя категории для определения.</param>
        /// <returns>Имена атрибутов. Null или пустой массив не используются в системе.</returns>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        /// <summary>
        /// Возвращает информацию о действиях расширения.
        /// Каждый элемент массива определяет поддерживаемое расширением действие.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get 
            {
                // This extension declares no actions; it only replaces the form manager site.
                List<IActionInfo> actionInfos = new List<IActionInfo>();

                return actionInfos.ToArray();
            }
        }

        #endregion
    }
}
