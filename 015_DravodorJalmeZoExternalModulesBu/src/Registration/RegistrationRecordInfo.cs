using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Data of one registration record (number as text, date, department, registrator). Each setter
    /// also records its field in Fields, so readers can tell which values were really assigned.
    /// RegistrationInfo derives from it; a registration's records are listed in
    /// RegistrationInfo.RegistrationRecordInfo.
    /// </summary>
    [Serializable]
    public class RegistrationRecordInfo
    {
        /// <summary>
        /// Setting a property only adds its flag; nothing here ever clears a flag.
        /// </summary>
        public RegistrationInfoFields Fields;

        public OID OID
        {
            get
            {
                return _OID;
            }
            set
            {
                _OID = value;
                Fields |= RegistrationInfoFields.OID;
            }
        }

        /// <summary>
        /// The registration number as stored in the record (text). RegistrationInfo hides it with
        /// its numerator value; reach this one through a cast to RegistrationRecordInfo.
        /// </summary>
        public string Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
                Fields |= RegistrationInfoFields.Number;
            }
        }

        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                // Assigning DateTime.MinValue is ignored, so the old date and its flag both stay
                // as they were.
                if (value == DateTime.MinValue)
                    return;
                else
                {
                    _Date = value;
                    Fields |= RegistrationInfoFields.Date;
                }
            }
        }

        public OID DepartmentOID
        {
            get
            {
                return _DepartmentOID;
            }
            set
            {
                _DepartmentOID = value;
                Fields |= RegistrationInfoFields.DepartmentOID;
            }
        }


        public OID RegistratorOID
        {
            get
            {
                return _RegistratorOID;
            }
            set
            {
                _RegistratorOID = value;
                Fields |= RegistrationInfoFields.Registrator;
            }
        }

        private OID _OID = Objects.UnspecifiedObjectOID;
        private string _Number = string.Empty;
        protected DateTime _Date = DateTime.MinValue;
        private OID _DepartmentOID = Objects.UnspecifiedObjectOID;
        private OID _RegistratorOID = Objects.UnspecifiedObjectOID;
    }
}
