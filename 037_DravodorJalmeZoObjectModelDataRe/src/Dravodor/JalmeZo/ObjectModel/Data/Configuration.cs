using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    /// <summary>
    /// Класс отвечающий за конфигурацию элементов объектной модели
    /// </summary>
    /// <remarks>
    /// В него входят категории, аттрибуты, формы и команды.
    /// Кроме того, нужно держать в уме то, что есть еще исключения, на уровне IDispatcher,
    /// так что объект класса <see cref="Configuration"/> вряд ли будет доступен на клиентской машине
    /// </remarks>
    class Configuration : IConfiguration
    {
        #region Constants

        /// <summary>
        /// Настройка по умолчанию
        /// </summary>
        private const bool DefaultVisibility = true;

        #endregion

        #region Private internal types

        /// <summary>
        /// Делегат для проверки настроек отбражения свойств
        /// </summary>
        private delegate Visibility[] CheckDelegate(IConfigurationProvider provider);

        #endregion

        #region Public properties

        /// <summary>
        /// Возвращает существующие в системе провайдеры конфигурации
        /// </summary>
        public IConfigurationProvider[] Providers
        {
            // Returns a fresh array on every call, so callers may keep or modify it without
            // touching the registered providers.
            get
            {
                IConfigurationProvider[] retvalue = new IConfigurationProvider[_Providers.Count];
                _Providers.Values.CopyTo(retvalue, 0);
                return retvalue;
            }
        }

        #endregion

        #region Private fields
        /// <summary>
        /// Провайдеры конфигурации
        /// </summary>
        Dictionary<string, IConfigurationProvider> _Providers = new Dictionary<string, IConfigurationProvider>();

        #endregion

        #region Internal and private methods
        /// <summary>
        /// Проверка настроек отображения свойств
        /// </summary>
        /// <param name="length">Длина</param>
        /// <param name="checkDelegate">Метод проверки настроек отображения свойств</param>
        private bool[] _CheckVisibility(int length, CheckDelegate checkDelegate)
        {
            // A new bool array starts with every element false.
            bool[] retvalue = new bool[length];
            IConfigurationProvider[] providers = Providers;
            if (providers == null)
            {
                // The lambda assigns only its own parameter, so the array elements are not changed
                // by this call. Providers is never null, because the getter always builds an
                // array.
                Array.ForEach<bool>(retvalue, b => b = DefaultVisibility);
                return retvalue;
            }
            // Sums each provider's Visibility values per item. With no providers every sum is 0,
            // so every item comes out visible.
            Visibility[] visibiliityArray = new Visibility[retvalue.Length];
            for (int i = 0; i < providers.Length; i++)
            {
                Visibility[] visibilityResult = checkDelegate(providers[i]);
                // A provider result longer than length throws IndexOutOfRangeException; a shorter
                // one leaves the missing items out of the sum.
                for (int j = 0; j < visibilityResult.Length; j++)
                {
                    visibiliityArray[j] += (int)visibilityResult[j];
                }
            }
            for (int i = 0; i < visibiliityArray.Length; i++)
            {
                // Visible when the combined score is zero or more. Example: votes of +1, -1 and 0
                // sum to 0, so the item is visible; -1 and 0 sum to -1, so it is hidden.
                retvalue[i] = visibiliityArray[i] >= 0;
            }
            return retvalue;
        }


        #endregion

        #region Public methods 

        /// <summary>
        /// Получение видимости атрибутов в соответсвии с пользовательским режимом
        /// </summary>
        /// <param name="mode">Пользовательский режим</param>
        /// <param name="category">Категории</param>
        /// <param name="attributes">Массив атрибутов, для определения видимсти</param>
        /// <returns>Массив логических переменных соответствующий видимости</returns>
        public bool[] IsAttributesDisplayable(AttributesQueryContext mode, ICategoryDescriptionHolder category, params IAttributeDescriptionHolder[] attributes)
        {
            return _CheckVisibility(attributes.Length, delegate(IConfigurationProvider provider)
            {
                return provider.IsAttributesDisplayable(mode, category, attributes);
            });
        }

        /// <summary>
        /// Получить видимость форм для контекста <see cref="FormContext"/>
        /// </summary>
        /// <param name="formContext"><see cref="FormContext"/></param>
        /// <param name="uniqNames">Массив идентификаторов форм для которых происходит проверка</param>
        /// <returns>
        /// Массив логических переменных
        /// соответствующий видимости форм с перечнем идентфикаторов переданном
        /// в <paramref name="uniqNames"/>
        /// </returns>
        public bool[] IsFormsDisplayable(FormContext formContext, params string[] uniqNames)
        {
            return _CheckVisibility(uniqNames.Length, delegate(IConfigurationProvider provider)
            {
                return provider.IsFormDisplayable(formContext, uniqNames);
            });
        }

        /// <summary>
        /// Получить видимость для массива уникальных идентификаторов в заданном контексте
        /// </summary>
        /// <param name="uniqNames">Массив идентификаторов форм для которых происходит проверка</param>
        /// <returns> Массив логических переменных
        /// соответствующий видимости команд с перечнем идентфикаторов переданном
        /// в <paramref name="uniqNames"/> </returns>
        public bool[] IsCommandsDisplayable(params string[] uniqNames)
        {
            return _CheckVisibility(uniqNames.Length, delegate(IConfigurationProvider provider)
            {
                return provider.IsCommandsDisplayable(uniqNames);
            });
        }

        /// <summary>
        /// Добавление в конфигурацию провайдера
        /// </summary>
        /// <param name="provider">Конфигурационный провайдер</param>
        public void AddProvider(IConfigurationProvider provider)
        {
            if (provider == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(provider.UniqName))
            {
                return;
            }
            // A provider with the same UniqName replaces the earlier one. Null providers and empty
            // names are ignored without an error.
            _Providers[provider.UniqName] = provider;
        }
        /// <summary>
        /// Удаление провайдера
        /// </summary>
        /// <param name="provider">Провайдер</param>
        public void RemoveProvider(IConfigurationProvider provider)
        {
            if (provider == null)
            {
                return;
            }
            if (String.IsNullOrEmpty(provider.UniqName))
            {
                return;
            }
            // Removes by name, so any provider sharing that UniqName is removed, not only this
            // instance.
            _Providers.Remove(provider.UniqName);
        }
        #endregion
    }
}
