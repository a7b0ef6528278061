using DS;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    /// <summary>
    /// Serializable user record passed between server and client.
    /// </summary>
    [System.Serializable]
    public class UserInfo
    {
        /// <summary>
        /// OID объекта-пользователя
        /// </summary>
        public OID UserOID;

        /// <summary>
        /// Логин пользователя в JalmeZo
        /// </summary>
        public string Login;

        /// <summary>
        /// Полное имя пользователя
        /// </summary>
        public string FullName;

        /// <summary>
        /// Описание
        /// </summary>
        public string Description;

        /// <summary>
        /// Настройки аккаунта JalmeZo
        /// </summary>
        public AccountOptions AccountOptions;

    }

}
