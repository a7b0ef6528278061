using System;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Интерфейс формы реализующей регистрацию как отдельный процесс
    /// </summary>
    public interface IRegistrationForm
    {
        /// <summary>
        /// Заполняет дату и регистрационный номер из пришедшей заявки
        /// </summary>
        /// <param name="date">Дата</param>
        /// <param name="number">номер</param>
        void UseDateAndNumberDuringRegistration(DateTime date, String number);
    }
}
