namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    /// <summary>
    /// Ошибка при какой либо операции
    /// </summary>
    class ErrorResult
    {
        /// <summary>
        /// Field names follow the service's JSON error body; only reason is used when building
        /// messages.
        /// </summary>
        private string _code;
        private string _reason;

        /// <summary>
        /// Код ошибки
        /// </summary>
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Причина ошибки
        /// </summary>
        public string reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
    }
}
