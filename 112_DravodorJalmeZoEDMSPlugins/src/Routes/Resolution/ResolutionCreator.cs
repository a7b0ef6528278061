using System;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.JalmeZo.EDMS.Plugins.RouteSendExtension;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;
using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution
{
    /// <summary>
    /// Создатель резолюции.
    /// </summary>
    internal class ResolutionCreator
    {
        #region Поля

        /// <summary>
        /// Документ.
        /// </summary>
        private IObjectHolder _Document;

        /// <summary>
        /// Помощник для диалогов, касающихся маршрута.
        /// </summary>
        private RouteHelper _Helper;

        /// <summary>
        /// Флаг, указывающий нужно ли уничтожать помощника при окончании работы.
        /// </summary>
        private bool _NeedDisposeHelper;

        #endregion


        #region Конструкторы

        /// <summary>
        /// Создает новый экземпляр класса.
        /// </summary>
        /// <param name="document">Объект, для которого создается резолюция.</param>
        /// <param name="helper">Помощник для работы с формами, связанными с маршрутом.</param>
        public ResolutionCreator(IObjectHolder document, RouteHelper helper)
        {
            // If no document is passed, it is taken from the helper; with neither a document nor a
            // helper, construction fails with ArgumentNullException.
            _Document = document;
            _Helper = helper;
            if (_Document == null)
            {
                if (_Helper != null)
                    _Document = _Helper.Object;
                else
                    throw new ArgumentNullException();
            }
        }

        #endregion


        #region Закрытые свойства

        /// <summary>
        /// Помощник для работы с формами, связанными с маршрутом.
        /// </summary>
        private RouteHelper Helper
        {
            get
            {
                // A helper is built over the document only when none was supplied, and only then
                // is it marked for disposal; a helper passed in stays owned by the caller.
                if (_Helper == null)
                {
                    _Helper = new RouteHelper(_Document);
                    _NeedDisposeHelper = true;
                }
                return _Helper;
            }
        }

        #endregion


        #region Открытые методы

        /// <summary>
        /// Создает резолюцию.
        /// </summary>
        public void Create()
        {
            try
            {
                Dravodor.JalmeZo.EDMS.Plugins.RouteSendExtension.SendForRouteExtension.ShowRouteFormWithVise(Helper, Schema.Resolution.Category.OID, Schema.Routes.Execution.Category.OID);
            }
            finally
            {
                // Runs even if the route form throws. Only a helper created here is disposed, and
                // the field is cleared so a later Create builds a fresh one.
                if (_NeedDisposeHelper)
                    Disposable.TryDisposeAndClear(ref _Helper);
            }
        }

        #endregion
    }
}
