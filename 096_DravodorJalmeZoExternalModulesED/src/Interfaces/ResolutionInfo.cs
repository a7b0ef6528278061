/*
 * Describes a resolution: the owning document, author, text and an array of TaskInfo entries, with
 * a ResolutionInfoFields mask that each setter updates when its property is assigned. Validate
 * inspects that mask and returns an OperationResultResolution whose error code names what is
 * missing.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    [System.Serializable]
    /// <summary>
    /// Описание резолюции
    /// </summary>
    public class ResolutionInfo
    {
         /// <summary>
        /// Значения полей определены
        /// </summary>
        public ResolutionInfoFields Fields
        {
            get
            {
                return _Fields;
            }
            // Overwrites the whole mask, so setting it after the properties can clear their flags.
            set
            {
                _Fields = value;

            }
        }
        /// <summary>
        /// Объект-владелец
        /// </summary>
        public DS.OID ParentDocument
        {
            get
            {
                return _ParentDocument;
            }
            set
            {
                _ParentDocument = value;
                _Fields |= ResolutionInfoFields.ParentDocument;
            }
        }
        /// <summary>
        /// OID автора
        /// </summary>
        public DS.OID Author
        {
            get
            {
                return _Author;
            }
            set
            {
                _Author = value;
                _Fields |= ResolutionInfoFields.Author;
            }
        }
        /// <summary>
        /// Текст
        /// </summary>
        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                _Fields |= ResolutionInfoFields.Text;
            }
        }

        /// <summary>
        /// Задания в резолюции
        /// </summary>
        public TaskInfo[] Tasks
        {
            get
            {
                return _Tasks;
            }
            // The array reference is stored as given, and assigning null still sets the Tasks
            // flag.
            set
            {
                _Tasks = value;
                _Fields |= ResolutionInfoFields.Tasks;
            }
        }

        /// <summary>
        /// Проверка значений свойств резолюции на условия задачи
        /// </summary>
        /// <param name="info">Информация о резолюции</param>
        /// <returns>результат операции</returns>
        public static OperationResultResolution Validate(ResolutionInfo info)
        {

            // Only the ParentDocument flag is checked; author, text and tasks are not examined, so
            // an instance with just a parent passes. A passing result keeps ErrorCode's default
            // value, no description and an empty TaskCreationResults array.
            OperationResultResolution retVal = new OperationResultResolution();
            try
            {
                // A null info throws NullReferenceException here, and the catch turns it into
                // ErrorCode.Exception with the full exception text as the description.
                if ((info.Fields & ResolutionInfoFields.ParentDocument) == 0 )
                {
                    retVal = new OperationResultResolution();
                    retVal.ResultErrorCode = ErrorCode.NoParentDocument;
                    
                }
            }
            catch (System.Exception ex)
            {
                retVal.ResultErrorCode = ErrorCode.Exception;
                retVal.ErrorDescription = ex.ToString();
            }
            return retVal;
        }

        #region Protected Fields

        protected ResolutionInfoFields _Fields;
        protected DS.OID _ParentDocument;
        protected DS.OID _Author;
        protected string _Text;
        protected TaskInfo[] _Tasks;

        #endregion
    }

}
