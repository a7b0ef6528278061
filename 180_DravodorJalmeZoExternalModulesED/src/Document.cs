using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    public class Document
    {
        public Document()
        {
            
        }
        /// <summary>
        /// Результат проверки подписи файла
        /// </summary>
        public string SignCheckCode { get; set; }
        /// <summary>
        /// Сообщение результата проверки подписи файла
        /// </summary>
        public string SignCheckMessage { get; set; }
        /// <summary>
        /// Результат вычитывания данных из XML-документа в список таблиц
        /// </summary>
        public string ParseCode { get; set; }
        /// <summary>
        /// Сообщение результата вычитывания данных из XML-документа в список таблиц
        /// </summary>
        public string ParseMessage { get; set; }
        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Вид документа(1-пакет,2-квитанция)
        /// </summary>
        public string DocType { get; set; }
        /// <summary>
        /// Дата файла
        /// </summary>
        public string MsgDate { get; set; }
        /// <summary>
        /// Имя файла для скачивания
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// Имя файла квитанции для скачивания
        /// </summary>
        public string AnsFileName { get; set; }
        /// <summary>
        /// ЕГРПОУ из тэга SENDER
        /// </summary>
        public string Edrpou { get; set; }
        /// <summary>
        /// Код подразделения из тэга DEPARTMENT
        /// </summary>
        public string Dept { get; set; }
        /// <summary>
        /// ЕГРПОУ из тэга RECEIVER
        /// </summary>
        public string RcvEdrpou { get; set; }
        /// <summary>
        /// Код подразделения из тэга RECEIVER
        /// </summary>
        public string RcvDept { get; set; }
        /// <summary>
        /// Бинарный  документ в формате МЕДОКа (Base64)
        /// </summary>
        public string MedocBody { get; set; }
        /// <summary>
        /// МЕДОК-текст документа с множественными спецсимволами в том числе и \n
        /// </summary>
        public string MedocText { get; set; }
        /// <summary>
        /// МЕДОК-квитанция документа с множественными спецсимволами в том числе и \n
        /// </summary>
        public string MedocKvt { get; set; }
        /// <summary>
        /// Объект разобранного документа
        /// </summary>
        public MedocDocument MedocDoc { get; set; }
        /// <summary>
        /// Объект разобранной квитанции
        /// </summary>
        public MedocDocument MedocKvtDoc { get; set; }
        /// <summary>
        /// Визуальное представление документа
        /// </summary>
        public File ImageBody { get; set; }
        /// <summary>
        /// Приложения к документу
        /// </summary>
        public File[] AttachmentBody { get; set; }
        /// <summary>
        /// Идентификатор документа
        /// </summary>
        public long DocVer { get; set; }
    }
}
