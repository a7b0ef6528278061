using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Registration data in which each setter also records its field in Fields, so readers can tell
    /// which values were really assigned.
    /// </summary>
    [Serializable]
    public class RegistrationInfo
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
        
        public string FormattedNumber
        {
            get
            {
                return _FormattedNumber;
            }
            set
            {
                _FormattedNumber = value;
                Fields |= RegistrationInfoFields.FormattedNumber;
            }
        }

        public int Number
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
        protected string _FormattedNumber = string.Empty;
        /// <summary>
        /// -1 stands for a number that has not been assigned.
        /// </summary>
        protected int _Number = -1;
        protected DateTime _Date = DateTime.MinValue;
        private OID _DepartmentOID = Objects.UnspecifiedObjectOID;
        private OID _RegistratorOID = Objects.UnspecifiedObjectOID;
    }
}
