using System;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Registration data in which each setter also records its field in Fields, so readers can tell
    /// which values were really assigned. Fields, OID, Date, DepartmentOID and RegistratorOID come
    /// from RegistrationRecordInfo.
    /// </summary>
    [Serializable]
    public class RegistrationInfo : RegistrationRecordInfo
    {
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

        /// <summary>
        /// The numerator value; it hides the record's text number, which stays reachable through a
        /// cast to RegistrationRecordInfo. Both set the Number flag.
        /// </summary>
        public new int Number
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

        /// <summary>
        /// The registration records of the document.
        /// </summary>
        public RegistrationRecordInfo[] RegistrationRecordInfo
        {
            get
            {
                return _RegistrationRecordInfo;
            }
            set
            {
                _RegistrationRecordInfo = value;
                Fields |= RegistrationInfoFields.RegistrationRecordInfo;
            }
        }

        protected string _FormattedNumber = string.Empty;
        /// <summary>
        /// -1 stands for a number that has not been assigned.
        /// </summary>
        protected int _Number = -1;
        private RegistrationRecordInfo[] _RegistrationRecordInfo;
    }
}
