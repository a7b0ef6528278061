namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    /// <summary>
    /// Параметры для подписания документа в последовательном порядке
    /// </summary>
    class CorrespondentsInputParams
    {
        /// <summary>
        /// Property names are lowercase so the JSON keys match the service's field names.
        /// </summary>
        private string _edrpou = string.Empty;
        private string[] _emails = null;

        /// <summary>
        /// -1 marks order and sign_num as not set.
        /// </summary>
        private int _order = -1;
        private int _sign_num = -1;

        /// <summary>
        /// ЕДРПОУ
        /// </summary>
        public string edrpou
        {
            get { return _edrpou; }
            set { _edrpou = value; }
        }

        /// <summary>
        /// E-mail
        /// </summary>
        public string[] emails
        {
            get { return _emails; }
            set { _emails = value; }
        }

        /// <summary>
        /// Порядок подписания
        /// </summary>
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Количество подписей требующихся от корреспондента
        /// </summary>
        public int sign_num
        {
            get { return _sign_num; }
            set { _sign_num = value; }
        }
    }
}
