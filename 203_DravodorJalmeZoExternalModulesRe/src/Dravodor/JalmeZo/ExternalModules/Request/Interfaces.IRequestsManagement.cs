using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.Request
{
    /// <summary>
    /// Интерфейс с методами управления модулем
    /// </summary>
    public interface IRequestsManagement : IDisposable
    {
        /// <summary>
        /// Запустить заявку - установить состояние "На рассмотрении" 
        /// </summary>
        void StartRequest(OID requestID);

        /// <summary>
        /// Подготовить список точек маршрута с согласованием для заявки
        /// Точки в результирующем массиве отстортированы в порядке прохождения по маршруту
        /// </summary>
        OID[] PrepareRequestRoutes(OID requestID, out OID[] approvalRoutePoints);
    }
}
