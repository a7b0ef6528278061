using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace BrimeTro.ExternalModule
{
    /// <summary>
    /// Inherits password changing from IPasswordChanger and must be disposed like the other
    /// managers.
    /// </summary>
    public interface IPortal : IPasswordChanger, IDisposable
    {
        /// <summary>
        /// Встановлює пароль для підрозділу
        /// </summary>
        /// <param name="departmentID">Ідентифікатор підрозділу</param>
        void ApplyPasswordToDepartment(OID departmentID);

        /// <summary>
        /// Автоматично встановлює імена поштових скриньок, імена користувачів, паролі, пов'язує поштові скриньки з підрозділами
        /// </summary>
        /// <param name="departmentID">Ідентифікатор підрозділу, для якого проводиться автоматична прив'язка.</param>
        /// <remarks>
        /// Заповнюються такі поля для поштової скриньки:
        /// - Unique name (пошта)
        /// - Служебное поле Host.(Ідентифікатор підрозділу в НБУ)
        /// Заповнюються такі поля для підрозділу:
        /// - Archive delivery mail box 
        /// - Archive acknowledgement mail box 
        /// - Archive mail box alias name
        /// Заповнюються такі поля для користувача з mail групи кореспондентів "Internal mail for user IMAP”:
        /// - User name and department (пошта)
        /// - Archive password of mail box
        /// - Archive POP3 user name (пошта)
        /// - Department
        /// Заповнюються такі поля для поштового сервісу:
        /// - SMTP displayed account email address (пошта)
        /// </remarks>
        void ApplyBasicSetup(OID departmentID);
    }
}
