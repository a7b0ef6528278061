/*
 * Builds a single object-identifier property value for one field tag. The value is either an OID
 * used as is, or one of four keyword strings. "currentUser" and "currentDepartment" resolve
 * through the user session, "LinkToTheParentDocument" points at the parent document, and
 * "FromParentDocument" copies the parent's property named by the parent tag. FieldProperty
 * resolves these immediately into an ObjectProperty, keeps it once tagged, and records the keyword
 * used in the Is* flags. ValueForScript emits C# source between header and data markers that does
 * the same resolution at run time through `_Session` and `_ParentOID`, then adds the result to
 * `props`.
 */
using System;
using System.Text;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;


namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    /// <summary>
    /// Генератор идентификаторов объектов
    /// </summary>
    internal class OIDGenerator : BaseGenerator
    {
        /// <summary>
        /// Тэг свойства, для которого генерируется идентификатор объекта
        /// </summary>
        private TPropertyTag _FieldTag;

        /// <summary>
        /// Тэг свойства для отдела пользователя
        /// </summary>
        private TPropertyTag _DepartmentTag = PropertyTag.FromString("0x34040F00");

        /// <summary>
        /// Сессия
        /// </summary>
        private ISession _UserSession;

        /// <summary>
        /// Тэг родительского свойства
        /// </summary>
        private TPropertyTag _ParentFieldTag;

        /// <summary>
        /// Значение свойства объекта
        /// </summary>
        private object _FieldValue;

        /// <summary>
        /// Свойство с его тагом и значением
        /// </summary>
        private ObjectProperty _FieldProperty;

        /// <summary>
        /// В значении используется текущий пользователь
        /// </summary>
        private bool _IsCurrentUser;

        /// <summary>
        /// В значении используется текущий отдел
        /// </summary>
        private bool _IsCurrentDepartment;

        /// <summary>
        /// В значении используется ссылка на родительский объект
        /// </summary>
        private bool _IsLinkToTheParentDocument;

        /// <summary>
        /// В значении используется свойство из родительского документа
        /// </summary>
        private bool _IsFromParentDocument;
        
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="fieldTag">Тэг свойства, для которого генерируется идентификатор объекта</param>
        /// <param name="value">Значение свойства</param>
        /// <param name="userSession">Сессия пользователя</param>
        /// <param name="parentFieldTag">Тэг свойства, которое берется у родительского документа</param>
        public OIDGenerator(TPropertyTag fieldTag, object value, ISession userSession, TPropertyTag parentFieldTag)
            : base(fieldTag, value, parentFieldTag)
        {
            _FieldTag = fieldTag;
            _FieldValue = value;
            _UserSession = userSession;
            _ParentFieldTag = parentFieldTag;
        }

        /// <summary>
        /// Свойство объекта с тэгом и значением
        /// </summary>
        public override ObjectProperty FieldProperty
        {
            get
            {
                // Exceptions from the session calls or from reading the department lookup are
                // swallowed. The getter then returns _FieldProperty as it stands, which is the
                // fresh instance created below if rebuilding had already begun.
                try
                {
                    // Если FieldProperty.PropertyTag not (0x00000000), значит уже была присвоена генерация
                    // и больше не нужно ничего в него записывать
                    if (JalmeZo.ApplicationServer.Converters.PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                    {
                        _FieldProperty = new ObjectProperty();
                        if (_FieldValue is OID)
                        {
                            _FieldProperty.Value.SetoidVal((OID)_FieldValue);
                            _FieldProperty.PropertyTag = _FieldTag;
                            // Only this plain-OID branch clears _IsCurrentUser; the other flags
                            // keep whatever values they had earlier.
                            _IsCurrentUser = false;
                        }
                        else if (_FieldValue is string)
                        {
                            string val = (string)_FieldValue;
                            if (val.CompareTo("currentUser") == 0)     //текущий пользователь
                            {
                                // The value is resolved at the moment of the call, so it reflects
                                // whichever user the session reports at that time.
                                _FieldProperty.Value.SetoidVal(_UserSession.AccessControlManager.CurrentUserOID);
                                _FieldProperty.PropertyTag = _FieldTag;
                                _IsCurrentUser = true;
                            }
                            else if (val.CompareTo("currentDepartment") == 0)   //отдел пользователя
                            {
                                // Получаем отдел текущего пользователя
                                ObjectProperty[] propertiesDepartment = _UserSession.ObjectDataManager.GetProperties(
                                    _UserSession.AccessControlManager.CurrentUserOID, new TPropertyTag[] { _DepartmentTag });
                                // The flag is set before the lookup result is checked, so it is
                                // true even when no department is found.
                                _IsCurrentDepartment = true;
                                // The value and tag are set only when the lookup returns an array
                                // whose first entry carries _DepartmentTag. Otherwise the property
                                // stays untagged and the next call repeats the lookup.
                                if (propertiesDepartment != null &&
                                    propertiesDepartment[0].PropertyTag.IsEquals(_DepartmentTag))
                                {
                                    _FieldProperty.Value.SetoidVal(propertiesDepartment[0].Value.GetoidVal());
                                    _FieldProperty.PropertyTag = _FieldTag;
                                }
                            }
                            else if (val.CompareTo("LinkToTheParentDocument") == 0)    //ссылка на родительский документ
                            {
                                // The parent's identifier is not known here, so an empty OID
                                // stands in under the field's own tag. The emitted script uses
                                // _ParentOID instead.
                                _FieldProperty.Value.SetoidVal(JalmeZo.ApplicationServer.Converters.OID.Empty);
                                _FieldProperty.PropertyTag = _FieldTag;
                                _IsLinkToTheParentDocument = true;
                            }
                            else if (val.CompareTo("FromParentDocument") == 0)    //по тому что было у родительского документа
                            {
                                // Without a parent tag there is nothing to copy. A new property is
                                // returned and _IsFromParentDocument stays unset.
                                if (PropertyTag.IsEmpty(_ParentFieldTag))
                                {
                                    return new ObjectProperty();
                                }
                                // This is again an empty placeholder, this time stored under the
                                // parent tag rather than the field tag.
                                _FieldProperty.Value.SetoidVal(JalmeZo.ApplicationServer.Converters.OID.Empty);
                                _FieldProperty.PropertyTag = _ParentFieldTag;
                                _IsFromParentDocument = true;
                            }
                            else
                            {
                                // Unrecognized strings, like the values that are neither OID nor
                                // string below, return a new ObjectProperty without assigning a
                                // tag.
                                return new ObjectProperty();
                            }
                        }
                        else
                        {
                            return new ObjectProperty();
                        }
                    }
                }
                catch
                {
                }
                // This line is reached when the stored property already had a tag, when a branch
                // above finished, or after a caught exception.
                return _FieldProperty;
            }
            set
            {
                _FieldProperty = value;
            }
        }

        /// <summary>
        /// В значении используется текущий пользователь
        /// </summary>
        public override bool IsCurrentUser
        {
            get
            {
                return _IsCurrentUser;
            }
            set
            {
                _IsCurrentUser = value;
            }
        }

        /// <summary>
        /// В значении используется текущий отдел
        /// </summary>
        public override bool IsCurrentDepartment
        {
            get
            {
                return _IsCurrentDepartment;
            }
            set
            {
                _IsCurrentDepartment = value;
            }
        }

        /// <summary>
        /// В значении используется ссылка на родительский объект
        /// </summary>
        public override bool IsLinkToTheParentDocument
        {
            get
            {
                return _IsLinkToTheParentDocument;
            }
            set
            {
                _IsLinkToTheParentDocument = value;
            }
        }

        /// <summary>
        /// В значении используется свойство из родительского документа
        /// </summary>
        public override bool IsFromParentDocument
        {
            get
            {
                return _IsFromParentDocument;
            }
            set
            {
                _IsFromParentDocument = value;
            }
        }

        /// <summary>
        /// Возвращает сгенерированный скрипт для идентификатора объекта
        /// </summary>
        public override string ValueForScript
        {
            get
            {
                // A null value produces no script, not even the header markers.
                if (_FieldValue == null)
                {
                    return "";
                }
                // The header opens with SOH and FieldTag before the branch is known. Branches that
                // return "" discard this partial text.
                string tagString = PropertyTag.ToString(_FieldTag);
                StringBuilder fieldValueString = new StringBuilder();
                fieldValueString.AppendLine("//####SOH####");
                fieldValueString.AppendLine(string.Format("//FieldTag={0}", tagString));

                if (_FieldValue is OID)
                {
                    // The OID is written with ToStringRepresentation, and the emitted code
                    // rebuilds it with OID.FromString on that same text.
                    string fieldValueForChain = ((OID)_FieldValue).ToStringRepresentation();
                    fieldValueString.AppendLine(string.Format("//FieldValue=\"{0}\"", fieldValueForChain));
                    fieldValueString.AppendLine("//####EOH####");
                    fieldValueString.AppendLine("//####SOD####");
                    fieldValueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                    fieldValueString.AppendLine(string.Format("_{0}_value.Value.SetoidVal(Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(\"{1}\"));", tagString, fieldValueForChain));
                    fieldValueString.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                    fieldValueString.AppendLine(string.Format("props.Add(_{0}_value);", tagString));
                    fieldValueString.AppendLine("//####EOD####");
                    fieldValueString.AppendLine(Environment.NewLine);
                    return fieldValueString.ToString();
                }
                
                if (_FieldValue is string)
                {
                    string val = (string)_FieldValue;
                    if (val.CompareTo("currentUser") == 0)     //текущий пользователь
                    {
                        fieldValueString.AppendLine("//FieldValue=\"currentUser\"");
                        fieldValueString.AppendLine("//####EOH####");
                        fieldValueString.AppendLine("//####SOD####");
                        fieldValueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                        // In the emitted code the current user is resolved when the script runs,
                        // not when it is generated.
                        fieldValueString.AppendLine(string.Format("_{0}_value.Value.SetoidVal(_Session.AccessControlManager.CurrentUserOID);", tagString));
                        fieldValueString.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        fieldValueString.AppendLine(string.Format("props.Add(_{0}_value);", tagString));
                        fieldValueString.AppendLine("//####EOD####");
                        fieldValueString.AppendLine(Environment.NewLine);
                        return fieldValueString.ToString();
                    }
                    if (val.CompareTo("currentDepartment") == 0)   //отдел пользователя
                    {
                        fieldValueString.AppendLine("//FieldValue=\"currentDepartment\"");
                        fieldValueString.AppendLine("//####EOH####");
                        fieldValueString.AppendLine("//####SOD####");
                        fieldValueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                        // The emitted code repeats the department lookup using the literal tag
                        // text and adds the property only when the result is non-null and its
                        // first entry carries that tag. Otherwise nothing is added to props.
                        fieldValueString.AppendLine(string.Format("var _{0}_propUserDepartment = _Session.ObjectDataManager.GetProperties(_Session.AccessControlManager.CurrentUserOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"0x34040F00\"));", tagString));
                        fieldValueString.AppendLine(string.Format("if (_{0}_propUserDepartment != null && _{0}_propUserDepartment[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"0x34040F00\")))", tagString));
                        fieldValueString.AppendLine("{");
                        fieldValueString.AppendLine(string.Format("_{0}_value.Value.SetoidVal(_{0}_propUserDepartment[0].Value.GetoidVal());", tagString));
                        fieldValueString.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        fieldValueString.AppendLine(string.Format("props.Add(_{0}_value);", tagString));
                        fieldValueString.AppendLine("}");
                        fieldValueString.AppendLine("//####EOD####");
                        fieldValueString.AppendLine(Environment.NewLine);
                        return fieldValueString.ToString();
                    }
                    if (val.CompareTo("LinkToTheParentDocument") == 0)    //ссылка на родительский документ
                    {
                        fieldValueString.AppendLine("//FieldValue=\"LinkToTheParentDocument\"");
                        fieldValueString.AppendLine("//####EOH####");
                        fieldValueString.AppendLine("//####SOD####");
                        fieldValueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                        // This branch uses the running script's _ParentOID directly, unlike the
                        // empty placeholder that FieldProperty stores.
                        fieldValueString.AppendLine(string.Format("_{0}_value.Value.SetoidVal(_ParentOID);", tagString));
                        fieldValueString.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        fieldValueString.AppendLine(string.Format("props.Add(_{0}_value);", tagString));
                        fieldValueString.AppendLine("//####EOD####");
                        fieldValueString.AppendLine(Environment.NewLine);
                        return fieldValueString.ToString();
                    }
                    if (val.CompareTo("FromParentDocument") == 0)    //Если из родителя, а родителя нет, то ничего не возвращаем
                    {
                        // Without a parent tag no script is produced, which matches FieldProperty
                        // returning an untagged property in the same case.
                        if (PropertyTag.IsEmpty(_ParentFieldTag))
                        {
                            return "";
                        }
                        string tagStringP = PropertyTag.ToString(_ParentFieldTag);
                        fieldValueString.AppendLine("//FieldValue=\"FromParentDocument\"");
                        fieldValueString.AppendLine(string.Format("//ParentFieldTag={0}", tagStringP));
                        fieldValueString.AppendLine("//####EOH####");
                        fieldValueString.AppendLine("//####SOD####");
                        fieldValueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                        // At run time the emitted code reads the parent tag from _ParentOID and
                        // copies the OID into this field's tag only when the first returned entry
                        // carries the parent tag.
                        fieldValueString.AppendLine(string.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));", tagString, tagStringP));
                        fieldValueString.AppendLine(string.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))", tagString, tagStringP));
                        fieldValueString.AppendLine("{");
                        fieldValueString.AppendLine(string.Format("\t_{0}_value.Value.SetoidVal(_{0}_{1}_parentProps[0].Value.GetoidVal());", tagString, tagStringP));
                        fieldValueString.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        fieldValueString.AppendLine(string.Format("\tprops.Add(_{0}_value);", tagString));
                        fieldValueString.AppendLine("}");
                        fieldValueString.AppendLine("//####EOD####");
                        fieldValueString.AppendLine(Environment.NewLine);
                        return fieldValueString.ToString();
                    }
                    // Strings other than the four keywords produce no script, and so do values
                    // that are neither an OID nor a string.
                    return "";
                }
                return "";
            }
        }
    }
}
