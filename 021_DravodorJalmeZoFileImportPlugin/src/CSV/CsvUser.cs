/*
 * Collects one user's values from a CSV row and writes them to the server, either creating a new
 * account or updating an existing user. Each Set method stores a value together with the property
 * tag it goes to and records that tag, so that on update the stored values of those tags can be
 * read back. Create registers the account, sets its password and then calls _SetSimpleProperties,
 * which Update also calls. That method compares each value with what is stored and writes only the
 * differing ones in one call; login, certificate and employee card each need their own server
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV
{

internal class CsvUser
{

/// <summary>
/// Set of tags whose values were supplied; only the keys matter and the values are always null.
/// Update reads the stored values of these tags to decide what has changed.
/// </summary>
private  readonly IDictionary<TPropertyTag, object > _TagsForExistingProps
    = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);

private readonly IJalmeZoSession _Session;  // сессия текущего пользователя

/// <summary>
/// Объект OID категории контейнера сертификатов ЭП
/// </summary>
/// <remarks>Обязательно для заполнения для корректного импорта сертификатов ЭП</remarks>
public OID ObtelixCertificateCategory{ get; set; }  = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

/// <summary>
/// Needed only when a card (Template) is given and differs from the stored one; otherwise
/// _SetSimpleProperties throws ApplicationException when it is null.
/// </summary>
public BusinessLogic.IBusinessLogic2 BusinessLogic2{ get ; set ; }

public    CsvUser ( IJalmeZoSession session)
{
    _Session = session;
}

/// <summary> Номер сотрудника </summary>
string _EmployeeNumber;
TPropertyTag _EmployeeNumberTag;
public string EmployeeNumber
{
    get { return _EmployeeNumber; }
}

/// <summary>
/// Every Set method follows this pattern: keep the value, keep the tag it is written to, and add
/// the tag to _TagsForExistingProps so Update compares against its stored value. Calling it again
/// with another tag leaves the old tag in the set.
/// </summary>
public void SetEmployeeNumber(string number, TPropertyTag tag)
{
    _EmployeeNumber = number;
    _EmployeeNumberTag = tag;
    _TagsForExistingProps[tag] = null;
}


/// <summary> Имя пользователя(логин)</summary>
string _Login;
TPropertyTag _LoginTag;
public string Login
{
    get { return _Login; }
}

/// <summary>
/// A blank login still stores the tag but removes it from the set, so no stored login is read;
/// _SetSimpleProperties also skips blank logins.
/// </summary>
public void SetLogin(string login, TPropertyTag tag)
{
    _Login = login;
    _LoginTag = tag;
    _TagsForExistingProps[tag] = null;
    if (string.IsNullOrWhiteSpace(login))
    {
        _TagsForExistingProps.Remove(_LoginTag);
    }
}

/// <summary> Полное имя пользователя </summary>
string _FullName;
TPropertyTag _FullNameTag;
public string FullName
{
    get { return _FullName; }
}

public void SetFullName(string name, TPropertyTag tag)
{
    _FullName = name;
    _FullNameTag = tag;
    _TagsForExistingProps[tag] = null;
}

/// <summary>Карточка сотрудника</summary>
OID _Template = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
TPropertyTag _TemplateTag;
public OID Template
{
    get { return _Template; }
}

public void SetTemplate(OID template, TPropertyTag tag)
{
    _Template = template;
    _TemplateTag = tag;
    _TagsForExistingProps[tag] = null;
}

/// <summary>Отдел сотрудника</summary>
OID _Department = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
TPropertyTag _DepartmentTag;
public OID Department
{
    get { return _Department; }
}

public void SetDepartment(OID department, TPropertyTag tag)
{
    _Department = department;
    _DepartmentTag = tag;
    _TagsForExistingProps[tag] = null;
}

/// <summary>Должность сотрудника</summary>
OID _Position = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
TPropertyTag _PositionTag;
public OID Position
{
    get { return _Position; }
}

public void SetPosition(OID position, TPropertyTag tag)
{
    _Position = position;
    _PositionTag = tag;
    _TagsForExistingProps[tag] = null;
}

/// <summary>Состояние сотрудника</summary>
public OID State
{
    get { return _State; }
    // State takes no tag: it always goes to the employee State attribute, and that tag is
    // registered on every assignment, even of an unspecified OID.
    set
    {
        _State = value;
        _TagsForExistingProps[Employee.Attributes.State.Tag] = null;
    }
}

OID _State;

/// <summary> Менеджер, которому подчинен этот сотрудник</summary>
public OID Manager
{
    get { return _Manager; }
}

public void SetManager(OID manager, TPropertyTag tag)
{
    _Manager = manager;
    _ManagerTag = tag;
    _TagsForExistingProps[tag] = null;
}
OID _Manager = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
TPropertyTag _ManagerTag;

/// <summary> Название ключа эп, привязанного к этому сотруднику </summary>
string _Certificate;
TPropertyTag _CertificateTag;
public string Certificate
{
    get { return _Certificate; }
}

public void SetCertificate(string cert, TPropertyTag tag)
{
    _Certificate = cert;
    _CertificateTag = tag;
    _TagsForExistingProps[tag] = null;
}


ObjectProperty[] _AdditionalProperties;
/// <summary> Дополнительные свойства пользователя </summary>
public ObjectProperty[] AdditionalProperties
{
    get { return _AdditionalProperties; }

    set { 
      _AdditionalProperties = value;
      _CheckFIOProperties();
    }
}

/// <summary>
/// Sets _FIOPropertiesWasGiven when the additional properties contain a last, first or second name;
/// in that case FullName is not split into those parts. A null array clears the flag.
/// </summary>
private void _CheckFIOProperties()
{
    _FIOPropertiesWasGiven = false;
    if (_AdditionalProperties != null)
    {
        for (var i = 0; i < _AdditionalProperties.Length; i++)
        {
            var prop = _AdditionalProperties[i];

            if (prop.PropertyTag.IsEquals(Human.Attributes.LastName.Tag) ||
                prop.PropertyTag.IsEquals(Human.Attributes.FisrtName.Tag) || 
                prop.PropertyTag.IsEquals(Human.Attributes.SecondName.Tag) )
            {
                _FIOPropertiesWasGiven = true;
                break;
            }
        }
    }
}

/// <summary> Пароль пользователя </summary>
string _Password;
TPropertyTag _PasswordTag;
private bool _FIOPropertiesWasGiven;
public string Password
{
    get { return _Password; }
}
public void SetPassword(string password, TPropertyTag tag)
{
    _Password = password;
    _PasswordTag = tag;
    _TagsForExistingProps[tag] = null;
}

/// <summary>
/// Login and FullName are required and checked first, so nothing is created if either is blank. The
/// account gets a fresh OID, then its password and properties are set; createdUserInfo returns the
/// same UserInfo that was passed to the server.
/// </summary>
public OID Create(AccountOptions accountOptions, out UserInfo createdUserInfo)
{
    if (string.IsNullOrWhiteSpace(Login))
    {
        throw new ApplicationException(Resource.NoUserLoginColumn);
    }
    if (string.IsNullOrWhiteSpace(FullName))
    {
        throw new ApplicationException(Resource.NoUserNameColumn);
    }

    var newUserOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID();
    var userInfo = new UserInfo();
    userInfo.Login = Login;
    userInfo.FullName = FullName;
    userInfo.UserOID = newUserOID;
    userInfo.AccountOptions = accountOptions;
    _Session.AccessControlManager.UserManagment.Create(userInfo);
     
    // The changer is opened for the account just created, so this step must follow Create; it
    // supplies the algorithm name and the key used to encrypt the password.
    using (var passwordChanger = _Session.AccessControlManager.UserManagment.ChangePassword(newUserOID))
    {

        // If the named algorithm yields another RSA type, the cast throws InvalidCastException.
        // The password is sent as its UTF-8 bytes encrypted with PKCS#1 v1.5 padding (the false
        // argument).
        using (var  rsa = (RSACryptoServiceProvider) RSA.Create(passwordChanger.ScramblingAlgorithmName))
        {
            
            rsa.FromXmlString(passwordChanger.ScramblingKeyXmlString);
            
            if (!string.IsNullOrEmpty(Password))
            {
                //кодируем пароль
                passwordChanger.ScrambledPassword = rsa.Encrypt(UTF8Encoding.UTF8.GetBytes(Password), false);
            }
            else
            {
                //кодируем пароль
                passwordChanger.ScrambledPassword = rsa.Encrypt(UTF8Encoding.UTF8.GetBytes("123"), false);
            }
        }
    }

    // With fromCreation true no stored values are read, so every non-empty value is written, and
    // the login and full name already given to Create are not written again.
    _SetSimpleProperties(newUserOID, true);
    createdUserInfo = userInfo;
    return newUserOID;
}

/// <summary>
/// Returns true when the stored value under the property's tag equals the new one; otherwise
/// appends the property to propsForAdding and returns false. A tag absent from foundProps, as on
/// creation, always counts as changed.
/// </summary>
private bool _CheckForEquals(Dictionary<TPropertyTag, PropertyValue> foundProps, ObjectProperty newProperty, List<ObjectProperty> propsForAdding)
{
    var found = false;
    PropertyValue propertyValue;
    if (foundProps.TryGetValue(newProperty.PropertyTag, out propertyValue)
        && Properties.Equals(propertyValue, newProperty.Value))
    {
        found = true;
    }
    else
    {
        propsForAdding.Add(newProperty);
    }

    return found;
}

private void _SetSimpleProperties(OID userID, bool fromCreation)
{
    var foundProps = new Dictionary<TPropertyTag, PropertyValue>(PropertyTag.EqualityComparer.Instance);

    if (!fromCreation)
    {
        // Union of the registered tags and the additional properties' tags, with duplicates merged
        // by the tag comparer, so all stored values come back in one request.
        var tagsForSearch = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
        Sets.FillDictionary(tagsForSearch, _TagsForExistingProps.Keys);
        if (AdditionalProperties != null)
        {
            for (var i = 0; i < AdditionalProperties.Length; i++)
            {
                tagsForSearch[AdditionalProperties[i].PropertyTag] = null;
            }
        }

        var tags = tagsForSearch.GetKeyArray();
        if (tags != null && tags.Length > 0)
        {
            var foundValues = _Session.GetObjectsProperties(new[] { userID }, tags);
            for (var i = 0; i < tags.Length; i++)
            {
                // Only one object was requested, so row 0 holds the values in the order of tags;
                // missing or non-existent values stay out of foundProps and count as changed.
                var v = foundValues[0][i];
                if (v != null && v.Exists)
                {
                    foundProps[tags[i]] = v.Property;
                }
            }
        }
    }

    var propsForAdding = new List<ObjectProperty>();


    if (AdditionalProperties != null)
    {
        for (var i = 0; i < AdditionalProperties.Length; i++)
        {
            var objectProperty = AdditionalProperties[i];
            _CheckForEquals(foundProps, objectProperty, propsForAdding);
        }
    }


    if (!string.IsNullOrWhiteSpace(Login) && !fromCreation)
    {
        var newProps = new List<ObjectProperty>();
        // The login goes into a throwaway list: it is not written as a property but changed
        // through ChangeInfo, and only when it differs from the stored one.
        if (!_CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(Login, _LoginTag), newProps))
        {
            var userInfo = new UserInfo();
            userInfo.UserOID = userID;
            userInfo.Login = Login;
            _Session.AccessControlManager.UserManagment.ChangeInfo(userInfo, ChangeUserInfo.Login);
        }
    }

    //employeenumber
    if (!string.IsNullOrWhiteSpace(EmployeeNumber))
    {
        _CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(EmployeeNumber, _EmployeeNumberTag), propsForAdding);
    }

    //фио
    if (!string.IsNullOrWhiteSpace(FullName))
    {
        var found = false;
        // On creation the full name was already passed to Create, so it is neither compared nor
        // written here.
        if (!fromCreation)
        {
           found = _CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(FullName, _FullNameTag), propsForAdding);
        }
        // The name is split only when it changed, or on creation, and no explicit name parts were
        // supplied.
        if (!found && !_FIOPropertiesWasGiven) // если имя и отчество не заполнены
        {

            // Example: "Aa Bb Cc" gives last name Aa, first name Bb and second name Cc; "Aa  Bb"
            // gives only the first two because empty entries are dropped, and words past the third
            // are ignored. The parts are added without comparing to stored values.
            var nameParts = FullName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (nameParts != null && nameParts.Length > 0)
            {
                var names = new [] {Human.Attributes.LastName.Tag, Human.Attributes.FisrtName.Tag, Human.Attributes.SecondName.Tag};
                for (var i = 0; i < names.Length && i < nameParts.Length; i++)
                {
                    propsForAdding.Add(Properties.ObjectPropertyBuilder.Create(nameParts[i], names[i]));
                }
            }
        }
    }

    //должность
    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Position))
    {
        // Reference values are written only when specified; an empty or unspecified OID leaves the
        // stored value untouched.
        _CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(Position, _PositionTag), propsForAdding);
    }

  //состояние
    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(State))
    {
        _CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(State, Employee.Attributes.State.Tag), propsForAdding);
    }
    //менеджер
    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Manager))
    {
       _CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(Manager, _ManagerTag), propsForAdding);
    }
    //отдел
    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Department))
    {
       _CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(Department, _DepartmentTag), propsForAdding);
    }

    //сертификат
    if (!string.IsNullOrWhiteSpace(Certificate))
    {
        // A certificate name cannot be imported without the certificate container category. This
        // check runs after the login may already have been changed but before any other property
        // is written.
        if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(ObtelixCertificateCategory))
        {
            throw new ApplicationException(Resource.WrongCertificateField);
        }

        PropertyValue val;
        OID[] curCerts = null;
        bool exists_cert = false;
        // Stored certificates are multi-valued OIDs; their display names are compared with
        // Certificate ignoring case, and one match means nothing changes.
        if (foundProps.TryGetValue(_CertificateTag, out val))
        {
            curCerts = val.GetMVoidVal();
            var names = _Session.GetObjectsDisplayNames(curCerts);
            if (names != null)
            {
                for (var i = 0; i < names.Length; i++)
                    if (string.Compare(names[i], Certificate, true) == 0)
                    {
                        exists_cert = true;
                        break;
                    }
            }
        }


        if (!exists_cert)
        {
            // Otherwise all current certificates are removed and one new child object is created
            // under the certificate tag, holding the container category and the name as display
            // name and under one more tag. On creation nothing is stored, so a certificate object
            // is always created.
            if (curCerts != null && curCerts.Length > 0)
            {
                _Session.ObjectDataManager.RemoveChildren(userID, PropertyTags.Certificates, curCerts);
            }
            var AcsUserIDTag = PropertyTag.FromString("0x83D8001E");

            _Session.ObjectDataManager.CreateObject(userID, _CertificateTag,
                Properties.ObjectPropertyBuilder.Create(ObtelixCertificateCategory, PropertyTags.ObjectCategoryOID),
                Properties.ObjectPropertyBuilder.Create(Certificate, PropertyTags.DisplayName),
                Properties.ObjectPropertyBuilder.Create(Certificate, AcsUserIDTag));
        }

    }

    // Without a card on creation, the object category is set to the employee category through the
    // common property list.
    if (fromCreation && Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Template))
    { // если нет указания на карточку - устанавливаем карточку сотрудника
        _CheckForEquals(foundProps, Properties.ObjectPropertyBuilder.Create(Employee.Category.OID, PropertyTags.ObjectCategoryOID), propsForAdding);
    }

    var propertiesForAddingAsArray = propsForAdding.ToArray();
    //добавление свойств
    if (propertiesForAddingAsArray != null && propertiesForAddingAsArray.Length > 0)
    {
        // All differing simple properties are written in one call, before the card change.
        _Session.ObjectDataManager.SetProperties(userID, propertiesForAddingAsArray);
    }
    //карточка
    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(Template))
    {
        // The card is changed only when the stored value under _TemplateTag is absent or differs
        // from Template, and it is always absent on creation.
        bool found = false;
        PropertyValue val;
        if (foundProps.TryGetValue(_TemplateTag, out val))
        {
            found = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(val.GetoidVal(), Template);
        }
        if (!found) // если такого значения нет
        {
            if (BusinessLogic2 == null)
                throw new ApplicationException("BusinessLogic2 interface not specified!");
            BusinessLogic2.EmployeeManagement.ChangeTemplate(userID, Employee.Category.OID, Template, new OID[0]);
        }
    }
}

/// <summary>
/// Updates an existing user: stored values are read first and only differing ones are written, with
/// the login going through ChangeInfo.
/// </summary>
public void Update(OID userID)
{
    _SetSimpleProperties(userID, false);
}

/// <summary>
/// Falls back from FullName to Login to EmployeeNumber; the result is blank or null when all three
/// are.
/// </summary>
public override string ToString()
{
    var result = FullName;
    if (string.IsNullOrWhiteSpace(result))
    {
        result = Login;
    }
    if (string.IsNullOrWhiteSpace(result))
    {
        result = EmployeeNumber;
    }
    return result;
}
}
}
