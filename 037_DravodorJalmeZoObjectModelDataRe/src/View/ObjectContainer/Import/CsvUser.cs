/*
 * CsvUser collects one imported user's values, each paired with the property tag it is stored
 * under, and writes them to a user object through the session. Each setter stores a value and its
 * tag and records the tag, so that an update can read the current stored value first. Create
 * checks the login and full name, registers a new account, sets its password through an
 * RSA-encrypted change request, and then writes the remaining values. Update writes the same
 * values to an existing user but skips those whose stored value is already equal. Set
 * BusinessLogic2 and ObtelixCertificateCategory before calling either method when a template or
 * certificate is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DMS = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using EMS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EMA = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human;
using OC = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PC = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using PV = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import

{
    internal class CsvUser
    {
        private Data.IJalmeZoSession _Session;

        private string _EmployeeNumber = null;
        private DS.TPropertyTag _EmployeeNumberTag;
        private string _Login;
        private DS.TPropertyTag _LoginTag;
        private string _FullName;
        private DS.TPropertyTag _FullNameTag;
        private DS.OID _Template = OC.Unspecified;
        private DS.TPropertyTag _TemplateTag;
        private DS.OID _Department = OC.Unspecified;
        private DS.TPropertyTag _DepartmentTag;
        private DS.OID _Position = OC.Unspecified;
        private DS.TPropertyTag _PositionTag;
        private DS.OID _Manager = OC.Unspecified;
        private DS.TPropertyTag _ManagerTag;
        private string _Certificate;
        private DS.TPropertyTag _CertificateTag;
        private DS.ObjectProperty[] _AdditionalProperties;
        private string _Password;
        private DS.TPropertyTag _PasswordTag;

        /// <summary>
        /// Holds the tags whose stored values are fetched before an update. Only the keys matter,
        /// and each value is null. PC.EqualityComparer decides when two tags count as the same key,
        /// so setting the same tag twice keeps a single entry.
        /// </summary>
        private Dictionary<DS.TPropertyTag, Object> _TagsForExistingProps = new Dictionary<DS.TPropertyTag, object>(PC.EqualityComparer.Instance);

        /// <summary>
        /// Read only through BusinessLogic2 and needed only when a template has to be applied; it
        /// may stay null otherwise.
        /// </summary>
        private Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2 rt;


        public CsvUser(Data.IJalmeZoSession session)
        {
            _Session = session;
        }

        public Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2 BusinessLogic2
        {
            get { return rt; }
            set { rt = value; }
        }

        /// <summary>
        /// Category given to the certificate object created for the user. When a certificate value
        /// is present and this is empty or unspecified, _SetSimpleProperties throws.
        /// </summary>
        private DS.OID _ObtelixCertificateCategory = OC.Unspecified;
        public DS.OID ObtelixCertificateCategory
        {
            get { return _ObtelixCertificateCategory; }
            set { _ObtelixCertificateCategory = value; }
        }

        public string EmployeeNumber
        {
            get { return _EmployeeNumber; }
        }
        public void SetEmployeeNumber(String number, DS.TPropertyTag tag)
        {
            _EmployeeNumber = number;
            _EmployeeNumberTag = tag;
            // Registering the tag lets Update fetch the stored value, so an unchanged employee
            // number is not written again.
            _TagsForExistingProps[tag] = null;
        }

        public string Login
        {
            get { return _Login; }
        }

        public void SetLogin(String login, DS.TPropertyTag tag)
        {
            _Login = login;
            _LoginTag = tag;
            _TagsForExistingProps[tag] = null;
            // A blank login drops its tag from the read-back set, so Update does not fetch it.
            // Create rejects a blank login anyway.
            if (String.IsNullOrWhiteSpace(login))
            {
                _TagsForExistingProps.Remove(_LoginTag);
            }
        }

        public string FullName
        {
            get { return _FullName; }
        }

        public void SetFullName(String name, DS.TPropertyTag tag)
        {
            _FullName = name;
            _FullNameTag = tag;
            _TagsForExistingProps[tag] = null;
        }

        public DS.OID Template
        {
            get { return _Template; }
        }

        public void SetTemplate(DS.OID template, DS.TPropertyTag tag)
        {
            _Template = template;
            _TemplateTag = tag;
            _TagsForExistingProps[tag] = null;
        }

        public DS.OID Department
        {
            get { return _Department; }
        }

        public void SetDepartment(DS.OID department, DS.TPropertyTag tag)
        {
            _Department = department;
            _DepartmentTag = tag;
            _TagsForExistingProps[tag] = null;
        }

        public DS.OID Position
        {
            get { return _Position; }
        }

        public void SetPosition(DS.OID position, DS.TPropertyTag tag)
        {
            _Position = position;
            _PositionTag = tag;
            _TagsForExistingProps[tag] = null;
        }

        public DS.OID Manager
        {
            get { return _Manager; }
        }

        public void SetManager(DS.OID manager, DS.TPropertyTag tag)
        {
            _Manager = manager;
            _ManagerTag = tag;
            _TagsForExistingProps[tag] = null;
        }

        public String Certificate
        {
            get { return _Certificate; }
        }

        public void SetCertificate(String cert, DS.TPropertyTag tag)
        {
            _Certificate = cert;
            _CertificateTag = tag;
            _TagsForExistingProps[tag] = null;
        }

        public DS.ObjectProperty[] AdditionalProperties
        {
            get { return _AdditionalProperties; }
            set
            {
                _AdditionalProperties = value;
                // The flag is recomputed on every assignment, and assigning null resets it to
                // false.
                _CheckFIOProperties();
            }
        }

        /// <summary>
        /// True when the additional properties already contain a last, first or second name. In
        /// that case the full name is not split into those three parts.
        /// </summary>
        private bool _FIOPropertiesWasGiven = false;
        private void _CheckFIOProperties()
        {
            _FIOPropertiesWasGiven = false;
            if (_AdditionalProperties != null)
            {
                for (int i = 0; i < _AdditionalProperties.Length; i++)
                {
                    DS.TPropertyTag tag = _AdditionalProperties[i].PropertyTag;
                    if (DS.TPropertyTagExtensions.IsEquals(tag, EMA.Attributes.LastName.Tag) ||
                        DS.TPropertyTagExtensions.IsEquals(tag, EMA.Attributes.FisrtName.Tag) ||
                        DS.TPropertyTagExtensions.IsEquals(tag, EMA.Attributes.SecondName.Tag))
                    {
                        _FIOPropertiesWasGiven = true;
                        break;
                    }
                }
            }
        }

        public string Password
        {
            get { return _Password; }
        }
        public void SetPassword(String password, DS.TPropertyTag tag)
        {
            _Password = password;
            _PasswordTag = tag;
            _TagsForExistingProps[tag] = null;
        }

        /// <summary>
        /// Both checks run before anything is created, so a blank login or full name throws
        /// ApplicationException with no account left behind. The returned OID is generated here and
        /// also set as userInfo.UserOID. createdUserInfo is the same object that was passed to
        /// UserManagment.Create.
        /// </summary>
        public DS.OID Create(ApplicationServer.AccessControl.AccountOptions accountOptions, out ApplicationServer.AccessControl.UserInfo createdUserInfo)
        {
            if (String.IsNullOrWhiteSpace(Login))
            {
                throw new ApplicationException(Resource.NoUserLoginColumn);
            }
            if (String.IsNullOrWhiteSpace(FullName))
            {
                throw new ApplicationException(Resource.NoUserNameColumn);
            }

            DS.OID userID = OC.NewOID();

            var userInfo = new ApplicationServer.AccessControl.UserInfo();
            userInfo.Login = Login;
            userInfo.FullName = FullName;
            userInfo.UserOID = userID;
            userInfo.AccountOptions = accountOptions;

            _Session.AccessControlManager.UserManagment.Create(userInfo);

            using (var changer = _Session.AccessControlManager.UserManagment.ChangePassword(userID))
            {
                // The change request supplies the algorithm name and the key as XML. The password
                // is UTF-8 encoded and encrypted with PKCS#1 v1.5 padding, because the false
                // argument turns OAEP off.
                using (var RSA = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(changer.ScramblingAlgorithmName))
                {
                    RSA.FromXmlString(changer.ScramblingKeyXmlString);
                    if (!String.IsNullOrEmpty(Password))
                        changer.ScrambledPassword = RSA.Encrypt(Encoding.UTF8.GetBytes(Password), false);
                    else
                        changer.ScrambledPassword = RSA.Encrypt(Encoding.UTF8.GetBytes("123"), false);
                }
            }
            // fromCreation is true, so nothing is read back and every present value is written.
            // The login is not written again because the account creation above already set it.
            _SetSimpleProperties(userID, true);
            createdUserInfo = userInfo;
            return userID;
        }


        /// <summary>
        /// Returns true only when the tag was found and PV.Equals reports the stored and new values
        /// as equal; in that case nothing is queued. In every other case the new property is queued
        /// and false is returned. Example: stored "Smith" and new "Smith" returns true. An absent
        /// tag queues the property.
        /// </summary>
        private bool _CheckForEquals(Dictionary<DS.TPropertyTag, DS.PropertyValue> foundProps, DS.ObjectProperty newProperty, System.Collections.Generic.List<DS.ObjectProperty> propsForAdding)
        {
            bool equals = false;
            DS.PropertyValue foundProp;
            if (foundProps.TryGetValue(newProperty.PropertyTag, out foundProp))
            {
                if (PV.Equals(foundProp, newProperty.Value))
                {
                    equals = true;
                    return equals;
                }
            }
            propsForAdding.Add(newProperty);
            return equals;
        }

        /// <summary>
        /// Builds one list of changed properties, writes it in a single SetProperties call, and
        /// then handles the certificate and template separately. On creation foundProps stays
        /// empty, so each check treats its value as new.
        /// </summary>
        private void _SetSimpleProperties(DS.OID userID, bool fromCreation)
        {
            Dictionary<DS.TPropertyTag, DS.PropertyValue> foundProps = new Dictionary<DS.TPropertyTag, DS.PropertyValue>(PC.EqualityComparer.Instance);

            if (!fromCreation)
            {
                // Merges the setter tags with the tags of the additional properties. The
                // dictionary collapses duplicates, so each tag is requested only once.
                Dictionary<DS.TPropertyTag, object> tagsForSearch = new Dictionary<DS.TPropertyTag, object>(PC.EqualityComparer.Instance);
                TemplateLibrary.Sets.FillDictionary<DS.TPropertyTag, object>(tagsForSearch, _TagsForExistingProps);

                if (AdditionalProperties != null)
                {
                    for (int i = 0; i < AdditionalProperties.Length; i++)
                    {
                        tagsForSearch[AdditionalProperties[i].PropertyTag] = null;
                    }
                }
                var tagsArray = TemplateLibrary.Sets.GetKeyArray<DS.TPropertyTag, object>(tagsForSearch);
                if (tagsArray != null && tagsArray.Length > 0)
                {
                    // Only one object is requested, so props[0] is its row, in the same order as
                    // tagsArray. A missing or non-existent property is left out of foundProps and
                    // is therefore treated as changed.
                    var props = _Session.GetObjectsProperties(new DS.OID[] { userID }, tagsArray);
                    for (int i = 0; i < tagsArray.Length; i++)
                    {
                        var prop = props[0][i];
                        if (prop != null && prop.Exists)
                        {
                            foundProps[tagsArray[i]] = prop.Property;
                        }
                    }
                }
            }
            List<DS.ObjectProperty> propertiesForAdding = new List<DS.ObjectProperty>();

            if (AdditionalProperties != null)
            {
                for (int i = 0; i < AdditionalProperties.Length; i++)
                {
                    var prop = AdditionalProperties[i];
                    _CheckForEquals(foundProps, prop, propertiesForAdding);
                }
            }
            // The login is compared and written only on update.
            if (!String.IsNullOrWhiteSpace(Login) && !fromCreation)
            {
                _CheckForEquals(foundProps, PV.ObjectPropertyBuilder.Create(Login, _LoginTag), propertiesForAdding);
            }
            if (!String.IsNullOrWhiteSpace(EmployeeNumber))
            {
                _CheckForEquals(foundProps, PV.ObjectPropertyBuilder.Create(EmployeeNumber, _EmployeeNumberTag), propertiesForAdding);
            }
            if (!String.IsNullOrWhiteSpace(FullName))
            {
                // On creation this stays false and FullName itself is not queued, because account
                // creation already stored it; only the name parts below are added.
                bool fullNameEquals = false;
                if (!fromCreation)
                {
                    fullNameEquals = _CheckForEquals(foundProps, PV.ObjectPropertyBuilder.Create(FullName, _FullNameTag), propertiesForAdding);
                }
                if (!fullNameEquals)
                {
                    // On update the name parts are written only when the stored full name differs,
                    // and only if no name parts came in AdditionalProperties.
                    if (!_FIOPropertiesWasGiven)
                    {
                        // Splits on spaces and drops empty entries. "Smith John Paul" becomes
                        // LastName "Smith", FisrtName "John" and SecondName "Paul". "Smith John"
                        // fills only the first two, and words after the third are ignored.
                        string[] splittedName = FullName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splittedName != null && splittedName.Length > 0)
                        {
                            DS.TPropertyTag[] nameTags = new DS.TPropertyTag[] { EMA.Attributes.LastName.Tag, EMA.Attributes.FisrtName.Tag, EMA.Attributes.SecondName.Tag };
                            for (int i = 0; i < nameTags.Length; i++)
                            {
                                if (i >= splittedName.Length)
                                {
                                    break;
                                }
                                propertiesForAdding.Add(PV.ObjectPropertyBuilder.Create(splittedName[i], nameTags[i]));
                            }
                        }
                    }
                }
            }
            // Reference values are written only when they are set; an empty or unspecified OID
            // leaves the stored value untouched.
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Position))
            {
                _CheckForEquals(foundProps, PV.ObjectPropertyBuilder.Create(Position, _PositionTag), propertiesForAdding);
            }
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Manager))
            {
                _CheckForEquals(foundProps, PV.ObjectPropertyBuilder.Create(Manager, _ManagerTag), propertiesForAdding);
            }
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Department))
            {
                _CheckForEquals(foundProps, PV.ObjectPropertyBuilder.Create(Department, _DepartmentTag), propertiesForAdding);
            }
            // A certificate is a child object matched by display name, not a simple property
            // value. It throws before any certificate change if no certificate category was set.
            if (!String.IsNullOrWhiteSpace(Certificate))
            {
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(ObtelixCertificateCategory))
                {
                    throw new ApplicationException(Resource.WrongCertificateField);
                }
                DS.OID[] oldCertificates = null;
                bool certExists = false;
                DS.PropertyValue certificatesProp;
                // The stored value under _CertificateTag holds the OIDs of the existing
                // certificate objects. A case-insensitive match on any display name means the
                // certificate is already present.
                if (foundProps.TryGetValue(_CertificateTag, out certificatesProp))
                {
                    oldCertificates = certificatesProp.GetMVoidVal();
                    var displayNames = _Session.GetObjectsDisplayNames(oldCertificates);
                    if (displayNames != null)
                    {
                        for (int i = 0; i < displayNames.Length; i++)
                        {
                            if (String.Compare(displayNames[i], Certificate, ignoreCase: true) == 0)
                            {
                                certExists = true;
                                break;
                            }
                        }
                    }
                }
                // With no match, all old certificate children are removed and a new child is
                // created under _CertificateTag, carrying the category, the display name, and the
                // same text under a second tag. On creation oldCertificates is null, so nothing is
                // removed.
                if (!certExists)
                {
                    if (oldCertificates != null && oldCertificates.Length > 0)
                    {
                        _Session.ObjectDataManager.RemoveChildren(userID, DMS.PropertyTags.Certificates, oldCertificates);
                    }
                    DS.TPropertyTag textKeyTag = PC.FromString("0x83D8001E");
                    _Session.ObjectDataManager.CreateObject(userID, _CertificateTag, new DS.ObjectProperty[] {
                        PV.ObjectPropertyBuilder.Create(ObtelixCertificateCategory, DMS.PropertyTags.ObjectCategoryOID),
                        PV.ObjectPropertyBuilder.Create(Certificate, DMS.PropertyTags.DisplayName),
                        PV.ObjectPropertyBuilder.Create(Certificate, textKeyTag) });
                }
            }
            // A new user without a template gets the employee category directly as a queued
            // property.
            if (fromCreation)
            {
                if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Template))
                {
                    _CheckForEquals(foundProps, PV.ObjectPropertyBuilder.Create(EMS.Employee.Category.OID, DMS.PropertyTags.ObjectCategoryOID), propertiesForAdding);
                }
            }
            DS.ObjectProperty[] propertiesForAddingArray = propertiesForAdding.ToArray();
            // Skipped when every value matched its stored value, so an unchanged update does not
            // call SetProperties.
            if (propertiesForAddingArray != null && propertiesForAddingArray.Length > 0)
            {
                _Session.ObjectDataManager.SetProperties(userID, propertiesForAddingArray);
            }
            // Runs after the properties are written. If BusinessLogic2 is null, the exception
            // comes after those writes have already been made. The template changes only when the
            // stored template OID differs or is absent.
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Template))
            {
                bool templateEquals = false;
                DS.PropertyValue templateProp;
                if (foundProps.TryGetValue(_TemplateTag, out templateProp))
                {
                    DS.OID template = templateProp.GetoidVal();
                    templateEquals = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(template, Template);
                }
                if (!templateEquals)
                {
                    if (BusinessLogic2 == null)
                    {
                        throw new ApplicationException("BusinessLogic2 interface not specified!");
                    }
                    BusinessLogic2.EmployeeManagement.ChangeTemplate(userID, EMS.Employee.Category.OID, Template, new DS.OID[0]);
                }
            }
        }

        public void Update(DS.OID userID)
        {
            _SetSimpleProperties(userID, false);
        }

        /// <summary>
        /// Falls back from the full name to the login and then to the employee number. The result
        /// can still be blank or null when all three are unset.
        /// </summary>
        public override string ToString()
        {
            string result = FullName;
            if (String.IsNullOrWhiteSpace(result))
            {
                result = Login;
            }
            if (String.IsNullOrWhiteSpace(result))
            {
                result = EmployeeNumber;
            }
            return result;
        }
    }
}
