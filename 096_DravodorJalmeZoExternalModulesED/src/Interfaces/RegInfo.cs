/*
 * Carries a sender's registration data for a document: date, number and correspondent OID, plus a
 * RegInfoFields mask of which ones were assigned. Each setter stores the value and then ORs in its
 * flag, so the mask tracks assignment, not content; a null number still counts as set.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    [System.Serializable]
    /// <summary>
    /// Данные о регистрации документа
    /// </summary>
    public class RegInfo
    {
        public RegInfo()
        {
        }
        
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="sourceRegistrationDate">Дата регистрации отправителя</param>
        /// <param name="sourceRegistrationNumber">Номер отправителя</param>
        /// <param name="korrespondent">Корреспондент</param>
        public RegInfo(System.DateTime sourceRegistrationDate, string sourceRegistrationNumber, DS.OID korrespondent)
        {
            // Going through the setters flags all three fields, whereas the parameterless
            // constructor leaves the mask at its default.
            SourceRegistrationDate = sourceRegistrationDate;
            SourceRegistrationNumber = sourceRegistrationNumber;
            Korrespondent = korrespondent;
        }
        /// <summary>
        /// Значения полей определены
        /// </summary>
        public RegInfoFields Fields
        {
            get
            {
                return _Fields;
            }
            // Replaces the whole mask, so assigning it after the properties can clear the flags
            // they set.
            set
            {
                _Fields = value;

            }
        }
        /// <summary>
        /// Дата регистрации отправителя
        /// </summary>
        public System.DateTime SourceRegistrationDate
        {
            get
            {
                return _SourceRegistrationDate;
            }
            set
            {
                _SourceRegistrationDate = value;
                // DateTime is a value type, so an unassigned date reads as DateTime.MinValue; only
                // the flag tells it apart from a real date.
                _Fields |= RegInfoFields.SourceRegistrationDate;
            }
        }
        /// <summary>
        /// Номер отправителя
        /// </summary>
        public string SourceRegistrationNumber
        {
            get
            {
                return _SourceRegistrationNumber;
            }
            set
            {
                _SourceRegistrationNumber = value;
                _Fields |= RegInfoFields.SourceRegistrationNumber;
            }

        }
        /// <summary>
        /// Корреспондент
        /// </summary>
        public DS.OID Korrespondent
        {
            get
            {
                return _Korrespondent;
            }
            set
            {
                _Korrespondent = value;
                _Fields |= RegInfoFields.Korrespondent;
            }
        }

        /// <summary>
        /// The mask is protected so subclasses can change it directly. The values are private and
        /// reachable only through the setters, each of which also sets its flag.
        /// </summary>
        protected RegInfoFields _Fields;
        private System.DateTime _SourceRegistrationDate;
        private string _SourceRegistrationNumber;
        private DS.OID _Korrespondent;

    }
}
