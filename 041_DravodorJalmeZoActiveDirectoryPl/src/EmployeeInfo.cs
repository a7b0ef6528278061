using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using DS;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	/// <summary>
	/// Информация о сотруднике из Active Directory
	/// </summary>
	public class EmployeeInfo
	{
        #region Constructors (2) 

	    /// <summary>
		/// Конструктор пользователя
		/// </summary>
		/// <param name="name"> ФИО пользователя</param>
		/// <param name="login">Логин пользователя</param>
		/// <param name="departmentOID">OID департамента</param>
		/// <param name="roleOID">OID роли пользователя</param>
		/// <param name="positionOID">OID должности пользователя</param>
		/// <param name="fMail">Код FMail</param>
		public EmployeeInfo(string name, string login, OID departmentOID, OID roleOID, OID positionOID, string fMail)
        {
			// New employees start with only ChangePwdOnNextLogon set, so the user must change the
			// password at first login unless the options are edited afterwards.
			_UserInfo = new UserInfo
            {
                FullName = name,
                Login = login,
                AccountOptions = AccountOptions.ChangePasswordOnNextLogon
            };
			// OIDs and the FMail code are stored exactly as passed; none is checked for null.
			_DepartmentOID = departmentOID; 
			_RoleOID = roleOID;
			_PositionOID = positionOID;
            _FMail = fMail;
		}

        /// <summary>
		/// Конструктор пользователя
		/// </summary>
		/// <param name="userInfo">Информация о пользователе</param>
		/// <param name="departmentOID">OID департамента</param>
		/// <param name="roleOID">OID роли пользователя</param>
		/// <param name="positionOID">OID должности пользователя</param>
        /// <param name="fMail">Код FMail</param>
        public EmployeeInfo(UserInfo userInfo, OID departmentOID, OID roleOID, OID positionOID, string fMail)
        {
            // Keeps the given UserInfo as is, including its own AccountOptions. No default options
            // are applied and null is not checked.
            _UserInfo = userInfo;
            _DepartmentOID = departmentOID;
            _RoleOID = roleOID;
            _PositionOID = positionOID;
            _FMail = fMail;
        }

        #endregion Constructors 

        #region Properties (6) 

        // Public Properties (6) 

        /// <summary>
        /// Информация о пользователе (Name, Login, Password ...)
        /// </summary>
        public UserInfo UserInfo
        {
            get { return _UserInfo; }
            set { _UserInfo = value; }
        }

        public OID RoleOID
        {
            get { return _RoleOID; }
            set { _RoleOID = value; }
        }

        public OID DepartmentOID
        {
            get { return _DepartmentOID; }
            set { _DepartmentOID = value; }
        }

        /// <summary>
        /// Ид должности для текущего пользователя 
        /// </summary>
        public OID PositionOID
        {
            get { return _PositionOID; }
            set { _PositionOID = value; }
        }

        public string FMail
        {
            get { return _FMail; }
            set { _FMail = value; }
        }

        /// <summary>
        /// Neither constructor sets UserFields or PositionDisplayName, so both stay null until
        /// assigned.
        /// </summary>
        public UserFields UserFields
        {
            get { return _UserFields; }
            set { _UserFields = value; }
        }

        public string PositionDisplayName
        {
			get { return _PositionDisplayName; }
			set { _PositionDisplayName = value; }
        }

        #endregion Properties 

        #region Fields (6) 
		private UserInfo _UserInfo;
        private OID _DepartmentOID;
        private OID _RoleOID;
        private OID _PositionOID;
        private string _FMail;
        private UserFields _UserFields;
        private string _PositionDisplayName;
        #endregion Fields 
    }
}
