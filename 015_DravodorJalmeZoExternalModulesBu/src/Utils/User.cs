/*
 * Creates a user account from the settings held on a User instance and then fills in its employee
 * data. Validate does nothing if an object with UserID already exists. Otherwise it creates the
 * account, sets an encrypted password when one is given, writes the state, department and
 * category, applies the template's folders when Template is set, and adds the user to each group
 * in UserGroupsToAdd. The steps run in that order, all through the session given to the
 * constructor.
 */
using System;
using String = System.String;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System.IO;
using System.Security.Cryptography;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils
{
    public class User
    {
        ISession _Session;
        /// <summary>
        /// New users default to the Active employee state and to changing the password at next
        /// logon; CategoryID and UserGroupsToAdd stay unset until assigned.
        /// </summary>
        public User(ISession session, string name, string login, string password, OID userID, OID departmentID, OID template)
        {
            UserID = userID;
            DepartmentID = departmentID;
            Name = name;
            Login = login;
            Template = template;
            Password = password;
            _Session = session;
            EmployeeState = Schema.EmployeeState.States.Active.OID;
            UserOptions = AccountOptions.ChangePasswordOnNextLogon;
        }

        public String Login
        {
            get;
            set;
        }
        public OID UserID
        {
            get;
            set;
        }

        public OID DepartmentID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public OID Template
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public OID[] UserGroupsToAdd
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null when the template has no department folders or no properties come back;
        /// otherwise it returns the unique names of the folders whose first returned property has
        /// type code 31, so the array can be shorter than the folder list, or empty.
        /// </summary>
        string[] _GetFoldersUniqueNames(OID userTemplateOID)
        {
            string[] result = null;

            OID[] uidfolders = _Session.ObjectDataManager.GetChildren(userTemplateOID, Schema.EmployeeTemplate.Attributes.DepartmentFolders.Tag);

            if (uidfolders == null || uidfolders.Length < 1)
            {
                return null;
            }

            ObjectProperty[][] folderUIDs = _Session.ObjectDataManager.GetProperties(uidfolders, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });

            if (folderUIDs != null)
            {
                var tmp = new List<string>();
                for (int i = 0; i < folderUIDs.Length; i++)
                {
                    if (folderUIDs[i][0].PropertyTag.Type == 31)
                    {
                        tmp.Add(folderUIDs[i][0].Value.GetwstrVal());
                    }
                }

                result = tmp.ToArray();
            }

            return result;
        }

        public AccountOptions UserOptions
        {
            get;
            set;
        }

        public OID EmployeeState
        {
            get;
            set;
        }

        public OID CategoryID
        {
            get;
            set;
        }

        /// <summary>
        /// An existing UserID makes the whole call a no-op, so a second call for the same user
        /// doesn't update its properties, template or groups.
        /// </summary>
        public void Validate()
        {
            if (_Session.ObjectDataManager.GetExistance(UserID))
            {
                return;
            }

            // Tests the Disabled bit of UserOptions: options holding only
            // ChangePasswordOnNextLogon give false, so a blank password is then rejected.
            Boolean isUserDisabled = ((int)UserOptions & (int)AccountOptions.Disabled) != 0;

            // Checked before the account is created, so a failing call leaves no account behind.
            if (String.IsNullOrWhiteSpace(Password) && !isUserDisabled)
            {
                throw new ApplicationException("Empty password can only be used with disabled account");
            }

            IManager mgr = _Session.AccessControlManager;
            IUserManagment usrMgmt = mgr.UserManagment;

            // This UserInfo has Login and FullName, so it is not the UsersAndDepartments.UserInfo
            // class shown elsewhere.
            UserInfo usr = new UserInfo();
            usr.Login = Login;
            usr.FullName = Name;
            usr.UserOID = UserID;
            usr.AccountOptions = UserOptions;
            usrMgmt.Create(usr);

            if (!String.IsNullOrWhiteSpace(Password))
            {
                using (IPasswordChanger pwdChanger = usrMgmt.ChangePassword(usr.UserOID))
                {
                    // The cast requires RSA.Create to return an RSACryptoServiceProvider for the
                    // named algorithm. The UTF-8 password bytes are then encrypted with the key
                    // that the changer supplies, using PKCS#1 v1.5 padding (the false argument).
                    using (var rsa = (RSACryptoServiceProvider)System.Security.Cryptography.RSA.Create(pwdChanger.ScramblingAlgorithmName))
                    {
                        rsa.FromXmlString(pwdChanger.ScramblingKeyXmlString);
                        pwdChanger.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes(Password), false);
                    }
                }
            }

            //обновление свойств пользователя после создания
            List<ObjectProperty> props = new List<ObjectProperty>();

            // Only non-empty values are written; with CategoryID unset, just the state and the
            // department reach SetProperties.
            if (!EmployeeState.IsEmptyOrUnspecified())
            {
                props.Add(ObjectPropertyBuilder.Create(EmployeeState, Schema.Employee.Attributes.State.Tag));
            }

            if (!DepartmentID.IsEmptyOrUnspecified())
            {
                props.Add(ObjectPropertyBuilder.Create(DepartmentID, Schema.Employee.Attributes.Department.Tag));
            }

            if (!CategoryID.IsEmptyOrUnspecified())
            {
                props.Add(ObjectPropertyBuilder.Create(CategoryID, PropertyTags.ObjectCategoryOID));
            }

            _Session.ObjectDataManager.SetProperties(UserID, props.ToArray());

            // Both the public folders and the department folder names are read from the template
            // before ChangeTemplate runs, and department folders are changed only when the
            // template yields at least one name.
            if (!Template.IsEmptyOrUnspecified())
            {
                using (var bl = (IBusinessLogic2)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", "Business logic 2"))
                {
                    OID[] publicFolders = _Session.ObjectDataManager.GetChildren(Template, Schema.EmployeeTemplate.Attributes.PublicFolders.Tag);
                    string[] folderFullUIDs = _GetFoldersUniqueNames(Template);

                    bl.EmployeeManagement.ChangeTemplate(usr.UserOID, Schema.Employee.Category.OID, Template, publicFolders);
                    if (folderFullUIDs != null && folderFullUIDs.Length != 0)
                    {
                        bl.EmployeeManagement.ChangeDepartmentFolders(usr.UserOID, DepartmentID, Template, folderFullUIDs);
                    }
                }
            }

            // Each group gets its own AddActors call with only this user, so a failing call stops
            // the loop after the earlier groups have already been joined.
            if (UserGroupsToAdd != null && UserGroupsToAdd.Length != 0)
            {
                IGroupManagment grMgmt = mgr.GroupManagment;
                foreach (var grInfoOID in UserGroupsToAdd)
                {
                    grMgmt.AddActors(grInfoOID, new OID[] { UserID });
                }
            }
        }
    }
}
