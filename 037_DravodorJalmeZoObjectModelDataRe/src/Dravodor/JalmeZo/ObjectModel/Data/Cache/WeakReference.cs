using System;

namespace Dravodor.JalmeZo.ObjectModel.Data.Cache
{
    /// <summary>
    /// Имитация слабого указателя.
    /// </summary>
    class WeakReference<T>
    {
        #region Constructor 
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="target">Захватываемый объект</param>
        public WeakReference(T target)
        {
            _Target = target;
        }
        #endregion

        #region Fields 
        /// <summary>
        /// Целевой объект
        /// </summary>
        T _Target;
        #endregion

        #region Service Methods 
        /// <summary>
        /// Сервисный метод для установки захватываемого объекта
        /// </summary>
        public T Target
        {
            get
            {
                return _Target;
            }
            set
            {
                _Target = value;
            }
        }
        #endregion
    }
}
