namespace Dravodor.JalmeZo.ExternalModules.EDI
{
    /// <summary>
    /// Перменные окружения влияющие на работу клиентского середовища
    /// </summary>
    static class EnvVariables
    {
        /// <summary>
        /// Если переменная установлена то операции в EDI невозможны  те сообщения которые ранее пришли не обрабатываются
        /// </summary>
        public const string EDI_BLOCK_OPERATIONS = ("EDI" + "_BLOCK" + "_ALL" + "_OPERATIONS");
        /// <summary>
        /// The name of an environment variable. The constant concatenation yields
        /// "EDI_REQUESTS_LOGGING_ENABLED".
        /// </summary>
        public const string EDI_REQUESTS_LOGGING_ENABLED = ("EDI" + "_REQUESTS" + "_LOGGING" + "_ENABLED");
    }
}
