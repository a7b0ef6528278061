using System;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    [System.Serializable]
    public class OperationResult
    {
        /// <summary>
        /// Получение текстового описания результата операции
        /// </summary>
        /// <param name="opResult">Результат операции</param>
        /// <returns>Текстовое описание</returns>
        public static string GetErrorDescription(OperationResult opResult)
        {
            // Format is "code description"; the description may be null, which gives just the code
            // and a space.
            return string.Format("{0} {1}", opResult.ResultErrorCode, opResult.ErrorDescription);
        }
        /// <summary>
        /// Получение текстового описания результатов массива операций
        /// </summary>
        /// <param name="opResults">Результаты операций</param>
        /// <returns>Текстовое описание</returns>
        public static string GetErrorDescriptions(OperationResult[] opResults)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            string resultStr = string.Empty;
            // A null array throws; each result ends with CRLF, including the last, and an empty
            // array gives an empty string.
            for (int i = 0; i < opResults.Length; i++)
            {
                resultStr = GetErrorDescription(opResults[i]);
                result.Append(resultStr);
                result.Append("\r\n");
            }
            return result.ToString();
        }
        /// <summary>
        /// Объект на котором выполнялась операция
        /// </summary>
        public DS.OID ResultObject
        {
            get
            {
                return this._ResultObject;
            }
            set
            {
                this._ResultObject = value;
            }
        }
        /// <summary>
        /// Результат выполнения операции
        /// </summary>
        public ErrorCode ResultErrorCode
        {
            get
            {
                return this._ResultErrorCode;
            }
            set
            {
                this._ResultErrorCode = value;
            }
        }
        /// <summary>
        /// Описание ошибки должно содержать сообщение об ошибке переданное программной платформой и/или системой сообщений (при его наличии) или сообщение об ошибке самого решения, если платформа или задача не вызывали ошибку. 
        /// </summary>
        public string ErrorDescription
        {
            get
            {
                return this._ErrorDescription;
            }
            set
            {
                this._ErrorDescription = value;
            }
        }

        protected DS.OID _ResultObject;
        protected ErrorCode _ResultErrorCode;
        protected string _ErrorDescription;
    }
}
