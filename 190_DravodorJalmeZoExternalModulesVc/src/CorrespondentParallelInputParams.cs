namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    /// <summary>
    /// Параметры для подписания документа в параллельном порядке
    /// </summary>
    class CorrespondentParallelInputParams
    {
        /// <summary>
        /// Same as the sequential parameters, but without an order, since all correspondents sign
        /// in parallel.
        /// </summary>
        private string _edrpou = string.Empty;
        private string[] _emails = null;

        /// <summary>
        /// -1 marks the signature count as not set.
        /// </summary>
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
        /// Количество подписей требующихся от корреспондента
        /// </summary>
        public int sign_num
        {
            get { return _sign_num; }
            set { _sign_num = value; }
        }
    }
}
