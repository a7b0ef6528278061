using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Xml.Serialization;
using DS;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Portal.Models;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.WebPortalApproval;
using Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Schema;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using PhysicalPerson = Dravodor.JalmeZo.ExternalModules.PhysicalPerson;
using DocumentFromPortal = Dravodor.JalmeZo.ExternalModules.WebPortalIntegration.Schema.DocumentFromPortal;
using Library = Dravodor.JalmeZo.ExternalModules.WebPortalIntegration.Schema.Library;
using String = System.String;
using SortOrderSet = DS.SortOrderSet;

namespace JalmeZo.Web.Portal.Controllers
{
    /// <summary>
    /// Контроллер для встановлення значень полів об'єкта-документу в системі
    /// </summary>
    public class ReceiveDataController : ApplicationController
    {
        #region Public
        /// <summary>
        /// Ключ параметра, в якому в файлі конфігурації вказується адресс серверу з JalmeZo
        /// </summary>
        public static string JalmeZoServerMachineName = "JalmeZoServerMachineName";

        /// <summary>
        /// Ключ параметра, в якому в файлі конфігурації вказується порт серверу з JalmeZo
        /// </summary>
        public static string JalmeZoServerPort = "JalmeZoServerPort";

        /// <summary>
        /// Метод для встановлення значень полів об'єкта-документу
        /// </summary>
        /// <param name="userInfo">User info</param>
        /// <returns>OID об'єкта-документу, для якого встановлювались значення полів</returns>
        [HttpPost]
        public ActionResult SetData(ConnectUserInfo userInfo)
        {
            // "-1" reaches the JSON reply only when Request.InputStream is null. Every path inside
            // the try either replaces it with the created record's OID or returns an error result
            // before it is used.
            string _documentOIDStr = "-1";

            var _document = Request.InputStream;
            if (_document != null)
            {
                try
                {
                    IJalmeZoSession _userSession = null;

                    // _DoConnect returns null only for a blank login, so the check below turns a
                    // missing login into a JalmeZoException. That exception, like any exception
                    // thrown while connecting, ends in the outer catch and is returned through
                    // JsonError.
                    _userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (_userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    // Stays Unspecified until the document's ID has been parsed. The checks below
                    // reject an empty or unspecified value before anything is created.
                    OID _documentTypeOID = Converters.OID.Unspecified;

                    // Collects every property of the new record so that it can be created in a
                    // single CreateObject call: first the parsed fields, then the fixed category,
                    // portal flag, status, display name and author.
                    List<ObjectProperty> _properties = new List<ObjectProperty>();

                    // The body is read into a string, written to a new temporary file and
                    // deserialized from that file. The file is deleted on both the success path
                    // and the failure path, and a failed delete after success is ignored so it
                    // cannot fail the request.
                    var outFileName = System.IO.Path.GetTempFileName();

                    // Disposing the reader also disposes the request input stream, so the body can
                    // be read only here and not again later in the action.
                    using (StreamReader _reader = new StreamReader(_document))
                    {
                        string _serializedContent = _reader.ReadToEnd();
                        System.IO.File.AppendAllText(outFileName, _serializedContent);
                    }

                    var _document2 = new Document();

                    try
                    {
                        using (System.IO.FileStream sr2 = System.IO.File.Open(outFileName, System.IO.FileMode.Open))
                        {
                            // XmlSerializer maps the file onto Document. Malformed XML or a root
                            // element that does not match throws, and that exception is handled by
                            // the catch just below rather than the outer one.
                            _document2 = (Document)(new XmlSerializer(typeof(Document)).Deserialize(sr2));
                        }
                    }
                    catch (Exception ex)
                    {
                        System.IO.File.Delete(outFileName);
                        // Deserialization errors go back through JsonError with the original
                        // exception, after the temporary file has been removed.
                        return JsonError(ex);
                    }

                    try
                    {
                        System.IO.File.Delete(outFileName);
                    }
                    catch
                    { }

                    // Document.ID names the document type (a category object), not an existing
                    // document. Text that OID.FromString rejects is reported at once with the
                    // IsNotIdentifierJalmeZo message, while an empty or nonexistent type is thrown
                    // below and reaches the outer catch.
                    try
                    {
                        _documentTypeOID = Converters.OID.FromString(_document2.ID);
                    }
                    catch
                    {
                        Exception _ex = new ApplicationException(String.Format(Resource.IsNotIdentifierJalmeZo, _document2.ID));
                        return JsonError(_ex);
                    }

                    if (_documentTypeOID.IsEmptyOrUnspecified())
                    {
                        throw new ApplicationException("documentTypeOID IsEmptyOrUnspecified!");
                    }

                    // Confirms the type object exists before any author, record or attachment is
                    // created, so an unknown type leaves nothing behind on the server.
                    if (!_userSession.ObjectDataManager.GetExistance(_documentTypeOID))
                    {
                        throw new ApplicationException(string.Format(Resource.ObjectNotExists, _documentTypeOID.ToStringRepresentation()));
                    }

                    // Each field's Tag text becomes a TPropertyTag whose Type chooses the parser.
                    // Empty values are skipped, values that fail to parse are dropped without an
                    // error, and types that have no case in the switch are ignored. A Tag text
                    // that PropertyTag.FromString fails on is not caught inside the loop.
                    if (_document2.FieldList != null && _document2.FieldList.Length > 0)
                    {
                        for (int fieldCount = 0; fieldCount < _document2.FieldList.Length; fieldCount++)
                        {
                            TPropertyTag _tag = PropertyTag.FromString(_document2.FieldList[fieldCount].Tag);
                            string _valueStr = _document2.FieldList[fieldCount].Value;
                            if (!string.IsNullOrEmpty(_valueStr))
                            {
                                switch (_tag.Type)
                                {
                                    // Both type values in this case take the same text handling
                                    // and differ only in the tag that goes with the value.
                                    case 0x101E:
                                    case 0x001E:
                                        // The three replacements undo escapes in a fixed order:
                                        // the four-character text backslash r backslash n becomes
                                        // a real line break, backslash quote becomes a quote, and
                                        // a doubled backslash becomes one backslash. Because the
                                        // doubled backslash is handled last, the input a, two
                                        // backslashes, r, two backslashes, n ends as the literal
                                        // text a\r\n and not as a line break.
                                        _valueStr = _valueStr.Replace("\\r\\n", System.Environment.NewLine);
                                        _valueStr = _valueStr.Replace("\\\"", "\"");
                                        _valueStr = _valueStr.Replace("\\\\", "\\");
                                        _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_valueStr, _tag));
                                        break;

                                    // bool.TryParse accepts only true or false, in any letter case
                                    // and with surrounding spaces; values such as 1 or yes are
                                    // dropped.
                                    case 0x000B:
                                        bool _boolValue;
                                        if (bool.TryParse(_valueStr, out _boolValue))
                                        {
                                            _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_boolValue, _tag));
                                        }
                                        break;

                                    // A reference field holds the text form of another object's
                                    // OID. Any failure while parsing it or building the property
                                    // is swallowed, so that field is skipped and the remaining
                                    // fields are still processed.
                                    case 0x0F00:
                                        try
                                        {
                                            OID _referenceToObject = Converters.OID.FromString(_valueStr);
                                            _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_referenceToObject, _tag));
                                        }
                                        catch { }
                                        break;

                                    // Parsing uses a fixed en-US culture with NumberStyles.Any, so
                                    // the dot is the decimal separator and commas are read as
                                    // group separators. For example, 1,234.50 gives 1234.50 and
                                    // 12,5 gives 125; exponents and currency symbols are accepted
                                    // as well.
                                    case 0x0006:
                                        decimal _decimalValue;
                                        if (decimal.TryParse(_valueStr, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("en-US"), out _decimalValue))
                                        {
                                            _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_decimalValue, _tag));
                                        }
                                        break;

                                    // Same culture and number style as the decimal case, so a
                                    // value written with a comma as the decimal mark is read with
                                    // the comma as a group separator.
                                    case 0x0005:
                                        double _doubleValue;
                                        if (double.TryParse(_valueStr, System.Globalization.NumberStyles.Any, new System.Globalization.CultureInfo("en-US"), out _doubleValue))
                                        {
                                            _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_doubleValue, _tag));
                                        }
                                        break;

                                    // int.TryParse uses the current culture's integer style, so
                                    // values such as 12.0, 1,000 or anything beyond the Int32
                                    // range are dropped.
                                    case 0x0003:
                                        int _intValue;
                                        if (int.TryParse(_valueStr, out _intValue))
                                        {
                                            _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_intValue, _tag));
                                        }
                                        break;

                                    // Unlike the decimal and double cases, DateTime.TryParse uses
                                    // the current thread culture, so day and month order follow
                                    // the server's regional settings.
                                    case 0x0040:
                                        DateTime _dateTimeValue;
                                        if (DateTime.TryParse(_valueStr, out _dateTimeValue))
                                        {
                                            _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_dateTimeValue, _tag));
                                        }
                                        break;
                                }
                            }
                        }
                    }

                    // These three properties are added after the parsed fields, whatever the
                    // fields contain: the category set to the document type, the portal flag set
                    // to true, and the status set to StatusDocument.NewOID.
                    _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_documentTypeOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                    _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(true, DocumentFromPortal.Attributes.IsDocumentFromPortal.Tag));
                    _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(DocumentFromPortal.Objects.StatusDocument.NewOID, DocumentFromPortal.Attributes.StatusDocument.Tag));

                    string _id = string.Empty;

                    // Reads the folder type and the display name from the type object. Slots 0 and
                    // 1 follow the order of the requested tag array, and each slot's tag is
                    // compared with the requested one before its value is used.
                    var _typeProperties = _userSession.ObjectDataManager.GetProperties(_documentTypeOID, new TPropertyTag[] { _FolderTypeTag, ObjectDataManagment.Schema.PropertyTags.DisplayName });
                    OID parentFolder = Converters.OID.Unspecified;

                    // Starts as true and is cleared only when the library search below returns a
                    // folder. The check after this block throws while it is still true, so a
                    // record is never created without a parent folder, and that includes the cases
                    // where _typeProperties is null or lacks a folder type.
                    bool _isFolderFound = true;

                    if (_typeProperties != null)
                    {
                        if (_typeProperties[0].PropertyTag.IsEquals(_FolderTypeTag))
                        {
                            OID _folderTypeOID = _typeProperties[0].Value.GetoidVal();

                            // The folder sought is the first child of the library's _FoldersTag
                            // container whose category equals the folder type stored on the
                            // document type.
                            PropertyRestrictionHelper _parentTypeConstraint = new PropertyRestrictionHelper(
                                ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                                _folderTypeOID,
                                DS.relopEQ.ConstVal);

                            TableRestrictionHelper _childrenConstraint = new TableRestrictionHelper(
                                DS.resAND.ConstVal,
                                new IRestrictionHelper[] { _parentTypeConstraint });

                            OID[] childrenFolders = _userSession.ObjectDataManager.GetChildren(new OID[] { Library.Objects.LibraryOID },
                                new TPropertyTag[] { _FoldersTag }, _childrenConstraint, true, true);
                            if (childrenFolders != null && childrenFolders.Length > 0)
                            {
                                // When several folders match, the first one returned by
                                // GetChildren is used.
                                parentFolder = childrenFolders[0];
                                _isFolderFound = false;
                            }
                        }
                        if (_typeProperties[1].PropertyTag.IsEquals(ObjectDataManagment.Schema.PropertyTags.DisplayName))
                        {
                            _id = _typeProperties[1].Value.GetstrVal();
                            // The record's display name is the type's display name, a space and
                            // DateTime.Now in the current culture's default format. Two records of
                            // the same type created within the same second therefore get the same
                            // name.
                            _id = string.Format("{0} {1}", _id, System.DateTime.Now.ToString());
                        }
                    }

                    if (_isFolderFound)
                    {
                        throw new Exception(string.Format("Folder not found for document type by id \"{0}\"", _documentTypeOID.ToStringRepresentation()));
                    }

                    if (!string.IsNullOrEmpty(_id))
                    {
                        _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_id, ObjectDataManagment.Schema.PropertyTags.DisplayName));
                    }

                    // The author is resolved after the folder check, so a request that fails there
                    // creates or changes no person. It is resolved before CreateObject because its
                    // OID is one of the record's properties.
                    OID _authorOID = _GetOrCreatePhysicalPerson(_userSession, _document2.AuthorInfo);
                    _properties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_authorOID, DocumentFromPortal.Attributes.AuthorDocument.Tag));

                    // The record is created in the found folder's AttributesContainer with all
                    // gathered properties at once, and its OID becomes the parent of every
                    // attachment below.
                    OID _recordOID = _userSession.ObjectDataManager.CreateObject(
                        parentFolder,
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer,
                        _properties.ToArray());

                    // Attachments are created only after the record exists. An exception while
                    // decoding or creating one returns an error, while the record and any earlier
                    // attachments stay on the server.
                    if (_document2.FileList != null && _document2.FileList.Length > 0)
                    {
                        for (int fileCount = 0; fileCount < _document2.FileList.Length; fileCount++)
                        {
                            // UsrName supplies the display name, both file names, the path and,
                            // through GetExtension, the extension of the attachment.
                            string fileNameToAdd = _document2.FileList[fileCount].UsrName;

                            // FileID carries the Base64 file content here. When it is empty the
                            // array stays empty and no data property is added, so the attachment
                            // is created without content; text that is not valid Base64 throws a
                            // FormatException.
                            Byte[] base64EncodedBytes = new byte[0];
                            if (_document2.FileList[fileCount].FileID != null && _document2.FileList[fileCount].FileID.Length > 0)
                            {
                                base64EncodedBytes = System.Convert.FromBase64String(_document2.FileList[fileCount].FileID);
                            }
                            // Path.GetExtension keeps the dot: scan.pdf gives .pdf, a name without
                            // an extension gives an empty string, and a null name gives null.
                            string fileExtension = System.IO.Path.GetExtension(fileNameToAdd);

                            List<ObjectProperty> _attachmentProperties = new List<ObjectProperty>();
                            _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                            _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, ObjectDataManagment.Schema.PropertyTags.DisplayName));
                            _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, Attachment.PR_ATTACH_LONG_FILENAME));
                            _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, Attachment.PR_ATTACH_FILENAME));
                            _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, Attachment.PR_ATTACH_LONG_PATHNAME));
                            _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(fileExtension, Attachment.PR_ATTACH_EXTENSION));
                            _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(true, Attachment.PR_ATTACH_READONLY));
                            if (base64EncodedBytes != null && base64EncodedBytes.Length > 0)
                            {
                                _attachmentProperties.Add(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(base64EncodedBytes, Attachment.PR_ATTACH_DATA_BIN));
                            }
                            // Each attachment is created under the record in its
                            // Message.PR_MESSAGE_ATTACHMENTS container, one CreateObject call per
                            // FileList entry.
                            _userSession.ObjectDataManager.CreateObject(_recordOID, Message.PR_MESSAGE_ATTACHMENTS, _attachmentProperties.ToArray());
                        }
                    }

                    // Only the new record's OID, in its string representation, is returned; the
                    // attachment OIDs are not reported.
                    _documentOIDStr = _recordOID.ToStringRepresentation();
                }
                catch (Exception ex)
                {
                    // Catches everything thrown in the try, from connecting and lookups through to
                    // object creation, and returns it through JsonError.
                    return JsonError(ex);
                }
            }
            return Json(new { documentOID = _documentOIDStr }, JsonRequestBehavior.AllowGet);
        }

        #region Construct objects in JalmeZo

        /// <summary>
        /// Looks for an existing person in the physical person dictionary whose _INTag value equals
        /// authorInfo.SSN. A person who is found is updated through the module's Change and
        /// returned; otherwise a new person is created with references into the name and settlement
        /// dictionaries. The module interface is held only for the duration of the using block and
        /// is used only on the update path.
        /// </summary>
        private OID _GetOrCreatePhysicalPerson(IJalmeZoSession userSession, Author authorInfo)
        {
            OID _foundedPhysicalPerson = Converters.OID.Unspecified;

            #region requested external module

            // The module is requested by its subsystem name and the interface's full type name.
            // The direct cast throws InvalidCastException if another type comes back, and that
            // ends the request before any lookup is made.
            using (IPhysicalPersonManager _physicalPersonManager = (IPhysicalPersonManager)userSession.Session.ExternalModulesManager.GetExternalModuleInterface(
                        "Physical person subsystem",
                        typeof(IPhysicalPersonManager).FullName))
            {
                var _personConstraint = new PropertyRestrictionHelper(_INTag, authorInfo.SSN, DS.relopEQ.ConstVal);
                var _parentContainerConstraint = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { _personConstraint });
                var personOIDs = userSession.ObjectDataManager.GetChildren(
                    new OID[] { PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOID },
                    new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer },
                    _parentContainerConstraint, true, true);

                if (personOIDs != null && personOIDs.Length > 0)
                {
                    // When several people share the SSN, only the first one returned is updated
                    // and used as the author.
                    _UpdatePhysicalPerson(userSession, personOIDs[0], authorInfo, _physicalPersonManager);
                    return personOIDs[0];
                }
                else
                {
                    //create new record
                    var _newProperties = new List<ObjectProperty>();
                    _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(PhysicalPerson.Schema.Objects.PhysicalPersonCategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

                    // needCreate is true here, so every name lookup yields an OID, and a name
                    // missing from its dictionary is added as a new entry with the given text.
                    var _firstNameOID = _GetOrCreateFirstName(userSession, authorInfo.FirstName, true);
                    _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_firstNameOID, _FirstNameTag));

                    var _lastNameOID = _GetOrCreateLastName(userSession, authorInfo.LastName, true);
                    _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_lastNameOID, _LastNameTag));

                    var _middleNameOID = _GetOrCreateMiddleName(userSession, authorInfo.Middlename, true);
                    _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_middleNameOID, _MiddleNameTag));

                    // The display name puts the last name first. With LastName A, FirstName B and
                    // a null Middlename it is "A B " with a trailing space, because string.Format
                    // renders null as an empty string.
                    var _displayName = string.Format("{0} {1} {2}",
                                authorInfo.LastName,
                                authorInfo.FirstName,
                                authorInfo.Middlename);

                    _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_displayName, ObjectDataManagment.Schema.PropertyTags.DisplayName));

                    // Optional text properties are added only when non-empty, so the new record
                    // has no property at all for a blank input instead of an empty value.
                    if (!string.IsNullOrEmpty(authorInfo.Email))
                    {
                        _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(authorInfo.Email, PhysicalPerson.Schema.PropertyTags.Email));
                    }

                    if (!string.IsNullOrEmpty(authorInfo.SSN))
                    {
                        _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(authorInfo.SSN, _INTag));
                    }

                    if (!string.IsNullOrEmpty(authorInfo.Phone))
                    {
                        _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(authorInfo.Phone, _PhoneTag));
                    }

                    #region Address

                    // The city is stored as a reference to a settlement dictionary entry, which is
                    // created if it is missing, while street and postal code are stored as plain
                    // text.
                    if (!string.IsNullOrEmpty(authorInfo.City))
                    {
                        var _cityOID = _GetOrCreateCity(userSession, authorInfo.City, true);
                        _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_cityOID, _CityTag));
                    }

                    if (!string.IsNullOrEmpty(authorInfo.Street))
                    {
                        _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(authorInfo.Street, _AddressTag));
                    }

                    if (!string.IsNullOrEmpty(authorInfo.Postalcode))
                    {
                        _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(authorInfo.Postalcode, _PostalIndexTag));
                    }

                    #endregion

                    #region Sex

                    // On creation, 0 gives the female gender object and 1 the male one; any other
                    // non-empty value leaves the gender unset. The update path treats every
                    // non-empty value other than 0 as male.
                    if (!string.IsNullOrEmpty(authorInfo.Sex))
                    {
                        string _valueStr = authorInfo.Sex;
                        if (_valueStr.CompareTo("0") == 0)
                        {
                            _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_FemaleOID, PhysicalPerson.Schema.PropertyTags.Gender));
                        }
                        else if (_valueStr.CompareTo("1") == 0)
                        {
                            _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_MaleOID, PhysicalPerson.Schema.PropertyTags.Gender));
                        }
                    }

                    #endregion

                    #region BirthDay

                    // The birthday is parsed with the current culture; text that does not parse
                    // leaves the birth date unset without an error.
                    if (!string.IsNullOrEmpty(authorInfo.Birthday))
                    {
                        DateTime dt;
                        if (DateTime.TryParse(authorInfo.Birthday, out dt))
                        {
                            _newProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(dt, _BirthDate));
                        }
                    }

                    #endregion

                    // The new person is created in the physical person dictionary's
                    // AttributesContainer, and its OID is what this method returns.
                    _foundedPhysicalPerson = userSession.ObjectDataManager.CreateObject(
                        PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOID,
                        ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer,
                        _newProperties.ToArray());
                }
            }
            #endregion

            return _foundedPhysicalPerson;
        }

        /// <summary>
        /// Compares each incoming author field with the person's stored values and, for each one
        /// that differs, copies the text into a PhysicalPersonInfo and sets the matching
        /// PhysicalPersonField bit. A single Change call then receives the info and the mask, so
        /// that only the flagged members are meant to be applied.
        /// </summary>
        private void _UpdatePhysicalPerson(IJalmeZoSession userSession, OID physicalPersonOID, Author authorInfo, IPhysicalPersonManager physicalPersonManager)
        {
            // A one-element array holds the PhysicalPersonInfo that is filled field by field and
            // passed to Change at the end.
            PhysicalPersonInfo[] physicalPersonInfo = new PhysicalPersonInfo[1];
            // The mask starts with no bits set and each changed field ORs in its flag. Change is
            // still called when no bit is set.
            PhysicalPersonField physicalPersonField = (PhysicalPersonField)0;
            // The slot order is fixed by this array: 0 email, 1 first name, 2 last name, 3 middle
            // name, 4 phone, 5 postal index, 6 city, 7 address, 8 gender and 9 birth date. Any
            // change to the array must keep the indexes below in step, and each slot is checked
            // with IsEquals before its value is read.
            ObjectProperty[] properties =
                userSession.ObjectDataManager.GetProperties(
                    physicalPersonOID,
                    new TPropertyTag[] { PhysicalPerson.Schema.PropertyTags.Email, _FirstNameTag, _LastNameTag, _MiddleNameTag, _PhoneTag, _PostalIndexTag, _CityTag, _AddressTag, PhysicalPerson.Schema.PropertyTags.Gender, _BirthDate });

            bool needUpdate = false;

            // The email, phone and postal index follow one rule. A stored value with an empty
            // input is flagged so it can be cleared; a stored value that differs from the input is
            // flagged; an input with no stored value is flagged; and when both are absent nothing
            // is flagged. CompareTo is culture-sensitive, so a difference in letter case alone
            // counts as a change.
            if (properties[0].PropertyTag.IsEquals(PhysicalPerson.Schema.PropertyTags.Email))
            {
                if (string.IsNullOrEmpty(authorInfo.Email))
                {
                    needUpdate = true;
                }
                else if (properties[0].Value.GetstrVal().CompareTo(authorInfo.Email) != 0)
                {
                    needUpdate = true;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(authorInfo.Email))
                {
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].Email = authorInfo.Email;
                physicalPersonField |= PhysicalPersonField.Email;
            }

            needUpdate = false;
            // needCreate is false, so a first name not yet in the dictionary yields Unspecified.
            // Unless the stored reference is itself Unspecified, the field is then flagged and the
            // plain text is passed to Change.
            OID firstNameOID = _GetOrCreateFirstName(userSession, authorInfo.FirstName, false);
            if (properties[1].PropertyTag.IsEquals(_FirstNameTag))
            {
                if (!properties[1].Value.GetoidVal().Equals(firstNameOID))
                {
                    needUpdate = true;
                }
            }
            else
            {
                // With no stored first name, the field is flagged even when the incoming first
                // name is empty.
                needUpdate = true;
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].FirstName = authorInfo.FirstName;
                physicalPersonField |= PhysicalPersonField.FirstName;
            }

            needUpdate = false;
            // Same comparison as for the first name, against the last-name dictionary and slot 2;
            // a missing stored value is always flagged.
            OID lastNameOID = _GetOrCreateLastName(userSession, authorInfo.LastName, false);
            if (properties[2].PropertyTag.IsEquals(_LastNameTag))
            {
                if (!properties[2].Value.GetoidVal().IsEquals(lastNameOID))
                {
                    needUpdate = true;
                }
            }
            else
            {
                needUpdate = true;
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].LastName = authorInfo.LastName;
                physicalPersonField |= PhysicalPersonField.LastName;
            }

            needUpdate = false;
            // Same comparison against the middle-name dictionary and slot 3.
            OID middleNameOID = _GetOrCreateMiddleName(userSession, authorInfo.Middlename, false);
            if (properties[3].PropertyTag.IsEquals(_MiddleNameTag))
            {
                if (!properties[3].Value.GetoidVal().IsEquals(middleNameOID))
                {
                    needUpdate = true;
                }
            }
            else
            {
                needUpdate = true;
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].MiddleName = authorInfo.Middlename;
                physicalPersonField |= PhysicalPersonField.MiddleName;
            }

            needUpdate = false;
            // Phone uses the same stored-or-absent rule as email, applied to slot 4.
            if (properties[4].PropertyTag.IsEquals(_PhoneTag))
            {
                if (string.IsNullOrEmpty(authorInfo.Phone))
                {
                    needUpdate = true;
                }
                else if (properties[4].Value.GetstrVal().CompareTo(authorInfo.Phone) != 0)
                {
                    needUpdate = true;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(authorInfo.Phone))
                {
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].Phone = authorInfo.Phone;
                physicalPersonField |= PhysicalPersonField.Phone;
            }

            needUpdate = false;
            // The postal index uses the same rule, applied to slot 5 and passed in the PostIndex
            // member.
            if (properties[5].PropertyTag.IsEquals(_PostalIndexTag))
            {
                if (string.IsNullOrEmpty(authorInfo.Postalcode))
                {
                    needUpdate = true;
                }
                else if (properties[5].Value.GetstrVal().CompareTo(authorInfo.Postalcode) != 0)
                {
                    needUpdate = true;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(authorInfo.Postalcode))
                {
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].PostIndex = authorInfo.Postalcode;
                physicalPersonField |= PhysicalPersonField.PostIndex;
            }

            needUpdate = false;
            // A non-empty city is looked up without creating a new entry and compared by OID with
            // slot 6. An empty city with a stored one is flagged so the Settlement member carries
            // the empty text to Change.
            if (!string.IsNullOrEmpty(authorInfo.City))
            {
                var cityOID = _GetOrCreateCity(userSession, authorInfo.City, false);
                if (properties[6].PropertyTag.IsEquals(_CityTag))
                {
                    if (!properties[6].Value.GetoidVal().IsEquals(cityOID))
                    {
                        needUpdate = true;
                    }
                }
                else
                {
                    needUpdate = true;
                }
            }
            else
            {
                if (properties[6].PropertyTag.IsEquals(_CityTag))
                {
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].Settlement = authorInfo.City;
                physicalPersonField |= PhysicalPersonField.Settlement;
            }

            needUpdate = false;
            // The street text is compared with the stored _AddressTag value in slot 7 and is
            // passed to Change in the Flat member.
            if (!string.IsNullOrEmpty(authorInfo.Street))
            {
                if (properties[7].PropertyTag.IsEquals(_AddressTag))
                {
                    if (properties[7].Value.GetstrVal().CompareTo(authorInfo.Street) != 0)
                    {
                        needUpdate = true;
                    }
                }
                else
                {
                    needUpdate = true;
                }
            }
            else
            {
                if (properties[7].PropertyTag.IsEquals(_AddressTag))
                {
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].Flat = authorInfo.Street;
                physicalPersonField |= PhysicalPersonField.Flat;
            }

            needUpdate = false;
            // The default is the male object, so any non-empty value other than 0 counts as male.
            // An empty value with a stored gender sets Unspecified and flags the field, so Change
            // receives a request to clear it.
            OID sexOID = _MaleOID;
            if (!string.IsNullOrEmpty(authorInfo.Sex))
            {
                if (authorInfo.Sex.CompareTo("0") == 0)
                {
                    sexOID = _FemaleOID;
                }

                if (properties[8].PropertyTag.IsEquals(PhysicalPerson.Schema.PropertyTags.Gender))
                {
                    if (!properties[8].Value.GetoidVal().IsEquals(sexOID))
                    {
                        needUpdate = true;
                    }
                }
                else
                {
                    needUpdate = true;
                }
            }
            else
            {
                if (properties[8].PropertyTag.IsEquals(PhysicalPerson.Schema.PropertyTags.Gender))
                {
                    sexOID = Converters.OID.Unspecified;
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].Gender = sexOID;
                physicalPersonField |= PhysicalPersonField.Gender;
            }

            needUpdate = false;
            // Zero ticks is what Change receives when an empty birthday clears a stored date. The
            // stored value is read as a file time, converted to local time and compared with the
            // parsed input, so the field is flagged only when the two differ; an input that does
            // not parse leaves the stored date as it is.
            DateTime birthDay = new DateTime(0);
            if (!string.IsNullOrEmpty(authorInfo.Birthday))
            {
                if (properties[9].PropertyTag.IsEquals(_BirthDate))
                {
                    DateTime dt;
                    if (DateTime.TryParse(authorInfo.Birthday, out dt))
                    {
                        DateTime birthday = System.DateTime.FromFileTime(properties[9].Value.GettVal()).ToLocalTime();
                        if (!birthday.Equals(dt))
                        {
                            birthDay = dt;
                            needUpdate = true;
                        }
                    }
                }
                else
                {
                    DateTime dt;
                    if (DateTime.TryParse(authorInfo.Birthday, out dt))
                    {
                        birthDay = dt;
                        needUpdate = true;
                    }
                }
            }
            else
            {
                if (properties[9].PropertyTag.IsEquals(_BirthDate))
                {
                    needUpdate = true;
                }
            }
            if (needUpdate)
            {
                physicalPersonInfo[0].BirthDate = birthDay;
                physicalPersonField |= PhysicalPersonField.BirthDate;
            }

            // The change reason carries empty texts and the current time as its document date.
            PhysicalPersonChangeReason physicalPersonChangeReason = new PhysicalPersonChangeReason();
            physicalPersonChangeReason.ChangeReason = "";
            physicalPersonChangeReason.DocumentDate = System.DateTime.Now;
            physicalPersonChangeReason.DocumentNumber = "";
            physicalPersonChangeReason.SourceInformation = "";

            physicalPersonManager.Change(
                physicalPersonOID,
                physicalPersonChangeReason,
                physicalPersonInfo[0],
                physicalPersonField);
        }

        /// <summary>
        /// Searches the first-name dictionary for entries whose DisplayName equals the given text
        /// and returns the first match. When nothing matches it creates a new entry with the
        /// first-name category if needCreate is true, and otherwise returns Unspecified. The
        /// last-name, middle-name and city helpers below repeat this pattern against their own
        /// dictionaries and categories.
        /// </summary>
        private OID _GetOrCreateFirstName(IJalmeZoSession userSession, string firstName, bool needCreate)
        {
            OID _foundedRecord = Converters.OID.Unspecified;

            var _firstNameConstraint = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, firstName, DS.relopEQ.ConstVal);
            var _parentContainerConstraint = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { _firstNameConstraint });
            var _firstNameOIDS = userSession.ObjectDataManager.GetChildren(
                new OID[] { PhysicalPerson.Schema.Objects.FirstNameDictionaryOID },
                new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer },
                _parentContainerConstraint, true, true);

            // When the dictionary holds several entries with the same text, the first one returned
            // is used, so duplicates are never merged or reported.
            if (_firstNameOIDS != null && _firstNameOIDS.Length > 0)
            {
                return _firstNameOIDS[0];
            }
            else
            {
                if (needCreate)
                {
                    _foundedRecord = userSession.ObjectDataManager.CreateObject(
                            PhysicalPerson.Schema.Objects.FirstNameDictionaryOID,
                            ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer,
                            new ObjectProperty[] {
                                Converters.Properties.ObjectPropertyBuilder.Create(PhysicalPerson.Schema.Objects.FirstNameCategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                                Converters.Properties.ObjectPropertyBuilder.Create(firstName, ObjectDataManagment.Schema.PropertyTags.DisplayName)
                            });
                }
            }

            return _foundedRecord;
        }

        /// <summary>
        /// Same lookup-or-create as for first names, against the last-name dictionary and
        /// LastNameCategoryOID.
        /// </summary>
        private OID _GetOrCreateLastName(IJalmeZoSession userSession, string lastName, bool needCreate)
        {
            OID _foundedRecord = Converters.OID.Unspecified;

            var _firstNameConstraint = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, lastName, DS.relopEQ.ConstVal);
            var _parentContainerConstraint = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { _firstNameConstraint });
            var _firstNameOIDS = userSession.ObjectDataManager.GetChildren(
                new OID[] { PhysicalPerson.Schema.Objects.LastNameDictionaryOID },
                new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer },
                _parentContainerConstraint, true, true);

            if (_firstNameOIDS != null && _firstNameOIDS.Length > 0)
            {
                return _firstNameOIDS[0];
            }
            else
            {
                if (needCreate)
                {
                    _foundedRecord = userSession.ObjectDataManager.CreateObject(
                            PhysicalPerson.Schema.Objects.LastNameDictionaryOID,
                            ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer,
                            new ObjectProperty[] {
                                    Converters.Properties.ObjectPropertyBuilder.Create(PhysicalPerson.Schema.Objects.LastNameCategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                                    Converters.Properties.ObjectPropertyBuilder.Create(lastName, ObjectDataManagment.Schema.PropertyTags.DisplayName)
                                });
                }
            }

            return _foundedRecord;
        }

        /// <summary>
        /// Same lookup-or-create against the middle-name dictionary and MiddleNameCategoryOID.
        /// </summary>
        private OID _GetOrCreateMiddleName(IJalmeZoSession userSession, string middleName, bool needCreate)
        {
            OID _foundedRecord = Converters.OID.Unspecified;

            var _middleNameConstraint = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, middleName, DS.relopEQ.ConstVal);
            var _parentContainerConstraint = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { _middleNameConstraint });
            var _middleNameOIDS = userSession.ObjectDataManager.GetChildren(
                new OID[] { PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID },
                new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer },
                _parentContainerConstraint, true, true);

            if (_middleNameOIDS != null && _middleNameOIDS.Length > 0)
            {
                return _middleNameOIDS[0];
            }
            else
            {
                if (needCreate)
                {
                    _foundedRecord = userSession.ObjectDataManager.CreateObject(
                            PhysicalPerson.Schema.Objects.MiddleNameDictionaryOID,
                            ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer,
                            new ObjectProperty[] {
                                    Converters.Properties.ObjectPropertyBuilder.Create(PhysicalPerson.Schema.Objects.MiddleNameCategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                                    Converters.Properties.ObjectPropertyBuilder.Create(middleName, ObjectDataManagment.Schema.PropertyTags.DisplayName)
                                });
                }
            }

            return _foundedRecord;
        }

        /// <summary>
        /// Same lookup-or-create against the settlement dictionary, so the city text is matched
        /// only by exact DisplayName equality.
        /// </summary>
        private OID _GetOrCreateCity(IJalmeZoSession userSession, string city, bool needCreate)
        {
            OID _foundedRecord = Converters.OID.Unspecified;
            var _cityConstraint = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, city, DS.relopEQ.ConstVal);
            var _parentContainerConstraint = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { _cityConstraint });
            var _cityOIDS = userSession.ObjectDataManager.GetChildren(
                new OID[] { PhysicalPerson.Schema.Objects.SettlementDictionaryOID },
                new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer },
                _parentContainerConstraint, true, true);

            if (_cityOIDS != null && _cityOIDS.Length > 0)
            {
                return _cityOIDS[0];
            }
            else
            {
                if (needCreate)
                {
                    _foundedRecord = userSession.ObjectDataManager.CreateObject(
                            PhysicalPerson.Schema.Objects.SettlementDictionaryOID,
                            ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer,
                            new ObjectProperty[] {
                                    Converters.Properties.ObjectPropertyBuilder.Create(PhysicalPerson.Schema.Objects.SettlementCategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                                    Converters.Properties.ObjectPropertyBuilder.Create(city, ObjectDataManagment.Schema.PropertyTags.DisplayName)
                                });
                }
            }

            return _foundedRecord;
        }

        #endregion

        #region Support

        /// <summary>
        /// Returns null only for a blank or whitespace login, which callers turn into the
        /// LoginNotSpecified error. Otherwise it builds a connection string and opens a new server
        /// session for every call, since no session is kept between requests.
        /// </summary>
        private static IJalmeZoSession _DoConnect(string login, string password)
        {
            if (string.IsNullOrWhiteSpace(login))
            {
                return null;
            }

            // Login and password arrive URL-encoded and are decoded before EscapeSymbols.Normalize
            // is applied. For example, %40 becomes @, and a plus sign sent without encoding
            // becomes a space.
            var connectionString = ConnectionString.Compile(new System.Collections.Specialized.StringDictionary() {
                { "URL", _GetServerURL() },
                { "Login", ConnectionString.EscapeSymbols.Normalize(HttpUtility.UrlDecode(login)) },
                { "Password", ConnectionString.EscapeSymbols.Normalize(HttpUtility.UrlDecode(password)) },
                { "AuthenticationAlgorithm", "JalmeZo" }
            });

            // The connection string is passed by ref and parsed after the call, so
            // ServerDisplayName is read from whatever string Connect2 leaves there. The as cast
            // gives null when the returned object is not an ISession.
            var jalmeZoSessionObject = Connector.Connect2(ref connectionString) as Dravodor.JalmeZo.ApplicationServer.ISession;
            System.Collections.Specialized.StringDictionary connectionStringDictionary = ConnectionString.Parse(connectionString);

            string debugName = "JalmeZo Server";
            if (connectionStringDictionary.ContainsKey("ServerDisplayName"))
            {
                debugName = connectionStringDictionary["ServerDisplayName"];
            }
            // The session's debug name is "<server name> (<login>)", for example "JalmeZo Server
            // (clerk)" when no server display name is returned.
            string userDebugName = string.Format("{0} ({1})", debugName, login);

            // A static flag, so setting it on every connection affects all sessions in the
            // process, not just this one.
            Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession.DisableCategoriesCacheOnDisk = true;
            return new JalmeZoSession(jalmeZoSessionObject, userDebugName, connectionString, Dravodor.JalmeZo.ObjectModel.Data.Profiles.DefaultProfileResolver.Instance);
        }

        /// <summary>
        /// The host and port come from appSettings under the keys held in the two public static
        /// fields, with the host placed before the colon and the port after it. A missing key
        /// yields null, which string.Format writes as an empty segment.
        /// </summary>
        private static string _GetServerURL()
        {
            var _serverMachineName = ConfigurationManager.AppSettings[ReceiveDataController.JalmeZoServerMachineName];
            var _serverPort = ConfigurationManager.AppSettings[ReceiveDataController.JalmeZoServerPort];

            return string.Format("corbaloc::1.2@{0}:{1}/AccessRoot", _serverMachineName, _serverPort);
        }

        #endregion

        /// <summary>
        /// Метод для встановлення значеннь полів нового документу
        /// </summary>
        /// <param name="userInfo">User info</param>
        /// <returns>OID об'єкта-документу, для якого встановлювались значення полів</returns>
        [HttpPost]
        public ActionResult NewDocument(ConnectUserInfo userInfo)
        {
            // As in SetData, "-1" reaches the reply only when the input stream is null; every
            // other outcome is either the OID or a 400 result.
            string _documentOIDStr = "-1";

            var _document = Request.InputStream;
            if (_document != null)
            {
                try
                {
                    IJalmeZoSession _userSession = null;

                    _userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (_userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    OID _documentTypeOID = Converters.OID.Unspecified;
                    // This variable holds three different things in turn: the existing document in
                    // the purchase order branch, the recipient parsed from RecipientInfo.ID in the
                    // other branch, and then the newly created document. The files loop and the
                    // returned OID use whatever it holds at the end.
                    var _recipientOID = Converters.OID.Unspecified;

                    List<ObjectProperty> _properties = new List<ObjectProperty>();

                    var outFileName = System.IO.Path.GetTempFileName();

                    using (StreamReader _reader = new StreamReader(_document))
                    {
                        string _serializedContent = _reader.ReadToEnd();
                        System.IO.File.AppendAllText(outFileName, _serializedContent);
                    }

                    var _document2 = new NewDocument();

                    try
                    {
                        using (System.IO.FileStream sr2 = System.IO.File.Open(outFileName, System.IO.FileMode.Open))
                        {
                            _document2 = (NewDocument)(new XmlSerializer(typeof(NewDocument)).Deserialize(sr2));
                        }
                    }
                    catch (Exception ex)
                    {
                        System.IO.File.Delete(outFileName);
                        // Unlike SetData, every error in this action is returned as HTTP 400 with
                        // only the exception's message.
                        return new JsonHttpStatusResult(new { message = ex.Message }, HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        System.IO.File.Delete(outFileName);
                    }
                    catch
                    { }

                    // A missing AuthorInfo or DocumentInfo element throws a NullReferenceException
                    // here or in the check below, which ends as a 400 through the outer catch.
                    var _authorIndification = _document2.AuthorInfo.IdentificationCode;
                    var _newRecordIsAnswer = false;

                    // A non-empty PurchaseOrderID marks the request as an answer to an existing
                    // document: that document is updated instead of a new one being created, and
                    // the answer flag is set at the end.
                    if (!string.IsNullOrEmpty(_document2.DocumentInfo.PurchaseOrderID))
                    {
                        _newRecordIsAnswer = true;

                        var _purchaseOrderIDConstraint = new PropertyRestrictionHelper(_PurchaseOrderIDTag, _document2.DocumentInfo.PurchaseOrderID, DS.relopEQ.ConstVal);
                        var _parentContainerConstraint = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { _purchaseOrderIDConstraint });
                        // Searches every AttributesContainer for objects whose _PurchaseOrderIDTag
                        // equals the given ID, with the default sort order.
                        var searchOIDs = _userSession.ObjectDataManager.GetObjectsInContainers(new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer }, _parentContainerConstraint, default(SortOrderSet));

                        // Exactly one match is required; no match and several matches are both
                        // rejected before anything is changed.
                        if(searchOIDs == null || searchOIDs.Length == 0)
                        {
                            return new JsonHttpStatusResult(new { message = string.Format(Resource.NoDocumentsFoundWithPurchaseOrderIDErrorText, _document2.DocumentInfo.PurchaseOrderID) }, HttpStatusCode.BadRequest);
                        }
                        else if(searchOIDs.Length > 1)
                        {
                            // Lists every matching OID separated by a comma and a space; three
                            // matches A, B and C appear as "A, B, C" in the error text.
                            StringBuilder _sb = new StringBuilder();
                            for(var sci = 0; sci < searchOIDs.Length; sci++)
                            {
                                if(_sb.Length > 0)
                                {
                                    _sb.Append(", ");
                                }
                                _sb.Append(searchOIDs[sci].ToStringRepresentation());
                            }

                            return new JsonHttpStatusResult(new { message = string.Format(Resource.MoreThanOneDocumentWithPurchaseOrderIDErrorText, _document2.DocumentInfo.PurchaseOrderID, _sb.ToString()) }, HttpStatusCode.BadRequest);
                        }

                        _recipientOID = searchOIDs[0];

                        // The answer branch overwrites the identification code, registration
                        // number, content and registration date of the existing document and
                        // leaves its category unchanged.
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_authorIndification, ApprovalOnThePortal.Attributes.IdentificationCode.Tag));
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_document2.DocumentInfo.RegNumber, _RegNumberTag));
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_document2.DocumentInfo.Content, _ContentTag));
                        var _regDateTime = DateTime.Now;
                        try
                        {
                            // TryParse writes its default value into _regDateTime on failure, so
                            // the assignment inside restores the current time as the fallback
                            // registration date.
                            if (!DateTime.TryParse(_document2.DocumentInfo.RegDate, out _regDateTime))
                            {
                                _regDateTime = DateTime.Now;
                            }
                        }
                        catch
                        { 
                        }
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_regDateTime, _RegDateTag));

                        _userSession.ObjectDataManager.SetProperties(_recipientOID, _properties.ToArray());
                    }
                    else
                    {
                        // Both the document type and the recipient must parse as OIDs. Each
                        // failure returns a 400 whose message names the text that was rejected.
                        try
                        {
                            _documentTypeOID = Converters.OID.FromString(_document2.ID);
                        }
                        catch
                        {
                            return new JsonHttpStatusResult(new { message = string.Format(Resource.IsNotIdentifierJalmeZo, _document2.ID) }, HttpStatusCode.BadRequest);
                        }

                        try
                        {
                            _recipientOID = Converters.OID.FromString(_document2.RecipientInfo.ID);
                        }
                        catch
                        {
                            return new JsonHttpStatusResult(new { message = string.Format(Resource.IsNotIdentifierJalmeZo, _document2.RecipientInfo.ID) }, HttpStatusCode.BadRequest);
                        }

                        // These checks throw instead of returning, so their messages reach the
                        // client through the outer catch as a 400.
                        if (_documentTypeOID.IsEmptyOrUnspecified())
                        {
                            throw new ApplicationException("documentTypeOID IsEmptyOrUnspecified!");
                        }

                        if (!_userSession.ObjectDataManager.GetExistance(_documentTypeOID))
                        {
                            throw new ApplicationException(string.Format(Resource.ObjectNotExists, _documentTypeOID.ToStringRepresentation()));
                        }

                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_documentTypeOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_authorIndification, ApprovalOnThePortal.Attributes.IdentificationCode.Tag));
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_document2.DocumentInfo.RegNumber, _RegNumberTag));
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_document2.DocumentInfo.Content, _ContentTag));
                        var _regDateTime = DateTime.Now;
                        try
                        {
                            if (!DateTime.TryParse(_document2.DocumentInfo.RegDate, out _regDateTime))
                            {
                                _regDateTime = DateTime.Now;
                            }
                        }
                        catch
                        {
                        }
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_regDateTime, _RegDateTag));

                        // The inbox is resolved through the recipient's LinkedDepartment. If that
                        // department has a CancelariaDepartment, the chancellery department's
                        // InboxFolderForRegistration is used; only otherwise is the linked
                        // department's own inbox used.
                        OID _inboxFolderOID = Converters.OID.Unspecified;

                        var _recipientInfoProperties = _userSession.ObjectDataManager.GetProperties(_recipientOID, new TPropertyTag[] { Correspondent.LinkedDepartment.Tag });
                        if (_recipientInfoProperties != null && _recipientInfoProperties.Length > 0 && _recipientInfoProperties[0].PropertyTag.IsEquals(Correspondent.LinkedDepartment.Tag))
                        {
                            var _linkedDepartmentOID = _recipientInfoProperties[0].Value.GetoidVal();
                            var _linkedDepartmentProperties = _userSession.ObjectDataManager.GetProperties(_linkedDepartmentOID, new TPropertyTag[] { _InboxFolderForRegistrationTag, _CancelariaDepartmentTag });
                            // Both requested slots must come back. If a chancellery department is
                            // set but has no inbox, the folder stays Unspecified even when the
                            // linked department has an inbox of its own.
                            if (_linkedDepartmentProperties != null && _linkedDepartmentProperties.Length == 2)
                            {
                                if (_linkedDepartmentProperties[1].PropertyTag.IsEquals(_CancelariaDepartmentTag))
                                {
                                    var _cancelariaDepartmentOID = _linkedDepartmentProperties[1].Value.GetoidVal();
                                    var _inboxForRegistrationProperties = _userSession.ObjectDataManager.GetProperties(_cancelariaDepartmentOID, new TPropertyTag[] { _InboxFolderForRegistrationTag });
                                    if (_inboxForRegistrationProperties != null && _inboxForRegistrationProperties.Length > 0 && _inboxForRegistrationProperties[0].PropertyTag.IsEquals(_InboxFolderForRegistrationTag))
                                    {
                                        _inboxFolderOID = _inboxForRegistrationProperties[0].Value.GetoidVal();
                                    }
                                }
                                else if(_linkedDepartmentProperties[0].PropertyTag.IsEquals(_InboxFolderForRegistrationTag))
                                {
                                    _inboxFolderOID = _linkedDepartmentProperties[0].Value.GetoidVal();
                                }
                            }
                        }

                        // The request is rejected before the document is created, so a missing
                        // inbox leaves nothing new on the server.
                        if (_inboxFolderOID.IsEmptyOrUnspecified())
                        {
                            return new JsonHttpStatusResult(new { message = string.Format(Resource.FolderNotFoundErrorText, _document2.RecipientInfo.ID) }, HttpStatusCode.BadRequest);
                        }

                        // The author is matched against the correspondent dictionary by
                        // _PersonalIdCodeTag. When no correspondent matches, the correspondent
                        // property and the name suffix are both left out.
                        var _authorConstraint = new PropertyRestrictionHelper(_PersonalIdCodeTag, _authorIndification, DS.relopEQ.ConstVal);
                        var _parentContainerConstraint = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { _authorConstraint });
                        var _authorOIDs = _userSession.ObjectDataManager.GetChildren(new OID[] { KorrespondentDictionaryOID },
                                new TPropertyTag[] { ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer }, _parentContainerConstraint);
                        // Despite its name, _displayRecipientInfo holds the document type's name:
                        // the session's display name for the type, replaced by its DisplayName
                        // property when that property is present.
                        var _displayRecipientInfo = _userSession.GetObjectDisplayName(_documentTypeOID);
                        var _recipientDisplayNameProperties = _userSession.ObjectDataManager.GetProperties(_documentTypeOID, new TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.DisplayName });
                        if (_recipientDisplayNameProperties != null && _recipientDisplayNameProperties.Length > 0 && _recipientDisplayNameProperties[0].PropertyTag.IsEquals(ObjectDataManagment.Schema.PropertyTags.DisplayName))
                        {
                            _displayRecipientInfo = _recipientDisplayNameProperties[0].Value.GetstrVal();
                        }
                        // With a type named T and registration number 15 the name is "T № 15"; a
                        // matched correspondent C extends it to "T № 15 - C".
                        var _displayName = string.Format("{0} № {1}", _displayRecipientInfo, _document2.DocumentInfo.RegNumber);

                        var _correspondentOID = Converters.OID.Unspecified;
                        if (_authorOIDs != null && _authorOIDs.Length > 0)
                        {
                            _correspondentOID = _authorOIDs[0];
                            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_correspondentOID, _CorrespondentTag));
                            _displayName = string.Concat(_displayName, " - ", _userSession.GetObjectDisplayName(_correspondentOID));
                        }
                        _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_displayName, ObjectDataManagment.Schema.PropertyTags.DisplayName));

                        // The new document is created in the inbox folder's AttributesContainer.
                        // From here on _recipientOID refers to it, so files and the reply use the
                        // new document.
                        _recipientOID = _userSession.ObjectDataManager.CreateObject(
                            _inboxFolderOID,
                            ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer,
                            _properties.ToArray());
                    }


                    // Files go under whichever document _recipientOID now holds. FileBody carries
                    // the Base64 content, FileID is kept as the portal file ID property, and an
                    // invalid Base64 body throws after the document already exists.
                    if (_document2.Files != null && _document2.Files.Length > 0)
                    {
                        for (int fileCount = 0; fileCount < _document2.Files.Length; fileCount++)
                        {
                            string fileNameToAdd = _document2.Files[fileCount].FileName;

                            Byte[] base64EncodedBytes = new byte[0];
                            if (_document2.Files[fileCount].FileBody != null && _document2.Files[fileCount].FileBody.Length > 0)
                            {
                                base64EncodedBytes = System.Convert.FromBase64String(_document2.Files[fileCount].FileBody);
                            }
                            string fileExtension = System.IO.Path.GetExtension(fileNameToAdd);

                            List<ObjectProperty> _attachmentProperties = new List<ObjectProperty>();
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, ObjectDataManagment.Schema.PropertyTags.DisplayName));
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, Attachment.PR_ATTACH_LONG_FILENAME));
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, Attachment.PR_ATTACH_FILENAME));
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(fileNameToAdd, Attachment.PR_ATTACH_LONG_PATHNAME));
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(fileExtension, Attachment.PR_ATTACH_EXTENSION));
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_document2.Files[fileCount].FileID, AttachedFile.Attributes.PortalFileID.Tag));
                            _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(true, Attachment.PR_ATTACH_READONLY));
                            if (base64EncodedBytes != null && base64EncodedBytes.Length > 0)
                            {
                                _attachmentProperties.Add(Converters.Properties.ObjectPropertyBuilder.Create(base64EncodedBytes, Attachment.PR_ATTACH_DATA_BIN));
                            }

                            // The attachment's OID is kept because it becomes the parent of the
                            // signatures created for this file.
                            var _fileOID = _userSession.ObjectDataManager.CreateObject(_recipientOID, Message.PR_MESSAGE_ATTACHMENTS, _attachmentProperties.ToArray());

                            // Each signature body is decoded from Base64 and stored under the
                            // file; an empty body is passed on as an empty byte array rather than
                            // being skipped.
                            if (_document2.Files[fileCount].Signatures != null && _document2.Files[fileCount].Signatures.Length > 0)
                            {
                                for (var si = 0; si < _document2.Files[fileCount].Signatures.Length; si++)
                                {
                                    Byte[] _signatureBytes = new byte[0];
                                    if (_document2.Files[fileCount].Signatures[si].SignatureBody != null && _document2.Files[fileCount].Signatures[si].SignatureBody.Length > 0)
                                    {
                                        _signatureBytes = System.Convert.FromBase64String(_document2.Files[fileCount].Signatures[si].SignatureBody);
                                    }

                                    _CreateDigitalSignatureInFile(_userSession,
                                        _fileOID,
                                        fileNameToAdd,
                                        _document2.Files[fileCount].Signatures[si].SignatureAuthor,
                                        _signatureBytes);
                                }
                            }
                        }
                    }

                    // Only in the purchase order branch, and only after the files have been added,
                    // is the property with the literal tag string set to the short value 1 on the
                    // existing document.
                    if(_newRecordIsAnswer)
                    {
                        short _needAnswer = 1;
                        _userSession.ObjectDataManager.SetProperties(_recipientOID, 
                            new ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(_needAnswer, 
                                Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x500B0002")) });
                    }

                    _documentOIDStr = _recipientOID.ToStringRepresentation();
                }
                catch (Exception ex)
                {
                    // Objects created before an exception, such as the new document or earlier
                    // attachments, remain on the server when this 400 is returned.
                    return new JsonHttpStatusResult(new { message = ex.Message }, HttpStatusCode.BadRequest);
                }
            }
            return Json(new { documentOID = _documentOIDStr }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Метод встановлення цифрових підписів до документу
        /// </summary>
        /// <param name="userInfo">Інформація про користувача</param>
        /// <returns>Значення true у разі успішного встановлення цифрових підписів</returns>
        [HttpPost]
        public ActionResult DigitalSignatures(ConnectUserInfo userInfo)
        {
            // Never changes, so a successful reply always reports true, and every failure is
            // returned as a 400.
            var _returnResult = true;

            var _document = Request.InputStream;
            if (_document != null)
            {
                try
                {
                    IJalmeZoSession _userSession = null;

                    _userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (_userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    var outFileName = System.IO.Path.GetTempFileName();

                    using (StreamReader _reader = new StreamReader(_document))
                    {
                        string _serializedContent = _reader.ReadToEnd();
                        System.IO.File.AppendAllText(outFileName, _serializedContent);
                    }

                    var _document2 = new DigitalSignatures();

                    try
                    {
                        using (System.IO.FileStream sr2 = System.IO.File.Open(outFileName, System.IO.FileMode.Open))
                        {
                            _document2 = (DigitalSignatures)(new XmlSerializer(typeof(DigitalSignatures)).Deserialize(sr2));
                        }
                    }
                    catch (Exception ex)
                    {
                        System.IO.File.Delete(outFileName);
                        return new JsonHttpStatusResult(new { message = ex.Message }, HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        System.IO.File.Delete(outFileName);
                    }
                    catch
                    { }

                    OID _recipientOID = Converters.OID.Unspecified;
                    try
                    {
                        // DocumentID names the document whose send records change. Each file
                        // entry's FileID names an existing attachment object, not content.
                        _recipientOID = Converters.OID.FromString(_document2.DocumentID);
                    }
                    catch
                    {
                        return new JsonHttpStatusResult(new { message = string.Format(Resource.IsNotIdentifierJalmeZo, _document2.DocumentID) }, HttpStatusCode.BadRequest);
                    }                    

                    if (_document2.Files != null && _document2.Files.Length > 0)
                    {
                        for (var i = 0; i < _document2.Files.Length; i++)
                        {
                            OID _fileOID = Converters.OID.Unspecified;
                            try
                            {
                                // A bad FileID returns a 400 at that point, while signatures
                                // already stored for earlier files are kept.
                                _fileOID = Converters.OID.FromString(_document2.Files[i].FileID);
                            }
                            catch
                            {
                                return new JsonHttpStatusResult(new { message = string.Format(Resource.IsNotIdentifierJalmeZo, _document2.Files[i].FileID) }, HttpStatusCode.BadRequest);
                            }

                            // The file name comes from the attachment's PR_ATTACH_FILENAME or,
                            // when that is missing or empty, from its display name. It is used for
                            // the signature's display name and for its .p7s file name.
                            var _fileName = string.Empty;
                            var _fileProperties = _userSession.ObjectDataManager.GetProperties(_fileOID, new TPropertyTag[] { Attachment.PR_ATTACH_FILENAME });
                            if (_fileProperties != null && _fileProperties.Length > 0 && _fileProperties[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_FILENAME))
                            {
                                _fileName = _fileProperties[0].Value.GetstrVal();
                            }
                            if (string.IsNullOrEmpty(_fileName))
                            {
                                _fileName = _userSession.ObjectDataManager.GetObjectDisplayName(_fileOID);
                            }

                            if (_document2.Files[i].Signatures != null && _document2.Files[i].Signatures.Length > 0)
                            {
                                for (var si = 0; si < _document2.Files[i].Signatures.Length; si++)
                                {
                                    Byte[] _signatureBytes = new byte[0];
                                    if (_document2.Files[i].Signatures[si].SignatureBody != null && _document2.Files[i].Signatures[si].SignatureBody.Length > 0)
                                    {
                                        _signatureBytes = System.Convert.FromBase64String(_document2.Files[i].Signatures[si].SignatureBody);
                                    }

                                    _CreateDigitalSignatureInFile(_userSession,
                                        _fileOID,
                                        _fileName,
                                        _document2.Files[i].Signatures[si].SignatureAuthor,
                                        _signatureBytes);
                                }
                            }
                        }
                    }

                    // With an RcvEdrpou, the two conditions are joined by resOR, so a record is
                    // selected when its category is SendRecordSent or when its EDRPOU matches,
                    // whatever its current category. Without one, an resAND restriction with no
                    // conditions is passed.
                    TableRestrictionHelper _childrenConstraint = null;
                    var _typeConstraint = new PropertyRestrictionHelper(
                                ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                                SendRecordSent.Category.ID,
                                DS.relopEQ.ConstVal);

                    if (_document2.RcvInformation != null && !string.IsNullOrEmpty(_document2.RcvInformation.RcvEdrpou))
                    {
                        var _rcvEdrpouConstraint = new PropertyRestrictionHelper(
                                BaseRecord.Attributes.RcvEdrpou.Tag,
                                _document2.RcvInformation.RcvEdrpou,
                                DS.relopEQ.ConstVal);

                        _childrenConstraint = new TableRestrictionHelper(
                            DS.resOR.ConstVal,
                            new IRestrictionHelper[] { _typeConstraint, _rcvEdrpouConstraint });
                    }
                    else
                    {
                        _childrenConstraint = new TableRestrictionHelper(
                            DS.resAND.ConstVal);
                    }

                    // The send records sought are the document's children in its SendRecords
                    // container that satisfy the restriction above.
                    var _sendRecords = _userSession.ObjectDataManager.GetChildren(
                        new OID[] { _recipientOID },
                        new TPropertyTag[] { ApprovalOnThePortal.Attributes.SendRecords.Tag },
                        _childrenConstraint);

                    // Every matching record gets the same two properties: the current time as the
                    // accept date and SendRecordAccepted as its new category.
                    List<ObjectProperty> _properties = new List<ObjectProperty>();
                    _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(DateTime.Now, BaseRecord.Attributes.AcceptDate.Tag));
                    _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(SendRecordAccepted.Category.ID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

                    // Each record is saved first and the submission status module is told
                    // afterwards; a failure inside _SetSubmissionStatus is swallowed and does not
                    // stop the loop.
                    for(var i = 0; i < _sendRecords.Length; i++)
                    {
                        _userSession.ObjectDataManager.SetProperties(_sendRecords[i], _properties.ToArray());
                        _SetSubmissionStatus(_userSession, _recipientOID, SendRecordAccepted.Category.ID, _sendRecords[i]);
                    }
                }
                catch (Exception ex)
                {
                    return new JsonHttpStatusResult(new { message = ex.Message }, HttpStatusCode.BadRequest);
                }
            }

            return Json(new { result = _returnResult }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Метод встановлення відмови від роботи з документом
        /// </summary>
        /// <param name="userInfo">Інформація про користувача</param>
        /// <returns>Значення true у разі успішного встановлення умови обробки документу</returns>
        [HttpPost]
        public ActionResult RejectDocument(ConnectUserInfo userInfo)
        {
            // As in DigitalSignatures, this flag never changes, so success replies always report
            // true and failures arrive as 400.
            var _returnResult = true;

            var _document = Request.InputStream;
            if (_document != null)
            {
                try
                {
                    IJalmeZoSession _userSession = null;

                    _userSession = _DoConnect(userInfo.Login, userInfo.Password);
                    if (_userSession == null)
                    {
                        throw new JalmeZoException(Resource.LoginNotSpecifiedErrorText);
                    }

                    var outFileName = System.IO.Path.GetTempFileName();

                    using (StreamReader _reader = new StreamReader(_document))
                    {
                        string _serializedContent = _reader.ReadToEnd();
                        System.IO.File.AppendAllText(outFileName, _serializedContent);
                    }

                    var _document2 = new RejectDocument();

                    try
                    {
                        using (System.IO.FileStream sr2 = System.IO.File.Open(outFileName, System.IO.FileMode.Open))
                        {
                            _document2 = (RejectDocument)(new XmlSerializer(typeof(RejectDocument)).Deserialize(sr2));
                        }
                    }
                    catch (Exception ex)
                    {
                        System.IO.File.Delete(outFileName);
                        return new JsonHttpStatusResult(new { message = ex.Message }, HttpStatusCode.BadRequest);
                    }

                    try
                    {
                        System.IO.File.Delete(outFileName);
                    }
                    catch
                    { }

                    OID _recipientOID = Converters.OID.Unspecified;
                    try
                    {
                        // The ID names the document whose send records are to be rejected.
                        _recipientOID = Converters.OID.FromString(_document2.ID);
                    }
                    catch
                    {
                        return new JsonHttpStatusResult(new { message = string.Format(Resource.IsNotIdentifierJalmeZo, _document2.ID) }, HttpStatusCode.BadRequest);
                    }

                    // With an RcvEdrpou this matches DigitalSignatures, joining the category and
                    // EDRPOU conditions with resOR. Without one, only records in the
                    // SendRecordSent category are selected.
                    TableRestrictionHelper _childrenConstraint = null;
                    var _typeConstraint = new PropertyRestrictionHelper(
                                ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                                SendRecordSent.Category.ID,
                                DS.relopEQ.ConstVal);

                    if (_document2.RcvInformation != null && !string.IsNullOrEmpty(_document2.RcvInformation.RcvEdrpou))
                    {
                        var _rcvEdrpouConstraint = new PropertyRestrictionHelper(
                                BaseRecord.Attributes.RcvEdrpou.Tag,
                                _document2.RcvInformation.RcvEdrpou,
                                DS.relopEQ.ConstVal);

                        _childrenConstraint = new TableRestrictionHelper(
                            DS.resOR.ConstVal,
                            new IRestrictionHelper[] { _typeConstraint, _rcvEdrpouConstraint });
                    }
                    else
                    {
                        _childrenConstraint = new TableRestrictionHelper(
                            DS.resAND.ConstVal,
                            new IRestrictionHelper[] { _typeConstraint });
                    }
                    var _sendRecords = _userSession.ObjectDataManager.GetChildren(
                        new OID[] { _recipientOID },
                        new TPropertyTag[] { ApprovalOnThePortal.Attributes.SendRecords.Tag },
                        _childrenConstraint);

                    // Every matching record gets the current time as the reject date, the comment
                    // as its ErrorText and SendRecordRejected as its new category. A missing
                    // RejectionInfo throws here and ends as a 400.
                    List<ObjectProperty> _properties = new List<ObjectProperty>();
                    _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(DateTime.Now, BaseRecord.Attributes.RejectDate.Tag));
                    _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_document2.RejectionInfo.Comment, BaseRecord.Attributes.ErrorText.Tag));
                    _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(SendRecordRejected.Category.ID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

                    // Each record is saved and then reported to the submission status module, in
                    // the same order as in DigitalSignatures.
                    for (var i = 0; i < _sendRecords.Length; i++)
                    {
                        _userSession.ObjectDataManager.SetProperties(_sendRecords[i], _properties.ToArray());
                        _SetSubmissionStatus(_userSession, _recipientOID, SendRecordRejected.Category.ID, _sendRecords[i]);
                    }
                }
                catch (Exception ex)
                {
                    return new JsonHttpStatusResult(new { message = ex.Message }, HttpStatusCode.BadRequest);
                }
            }

            return Json(new { result = _returnResult }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Метод встановлення цифрового підпису до файлу в документі
        /// </summary>
        /// <param name="session">Сессия до системи</param>
        /// <param name="fileOID">OID об'єкту-файлу</param>
        /// <param name="fileName">Імя файлу</param>
        /// <param name="thirdPartyAuthor">Підписант із зовнішньої системи</param>
        /// <param name="signatureBody">Зміст цифрового підпису</param>
        /// <returns>OID цифрового підпису</returns>
        private OID _CreateDigitalSignatureInFile(IJalmeZoSession session, OID fileOID, string fileName, string thirdPartyAuthor, Byte[] signatureBody)
        {
            // All of the signature's properties are gathered and the signature is created in one
            // CreateObject call under the file.
            List<ObjectProperty> _properties = new List<ObjectProperty>();

            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(DigitalSignature.Category.OID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(fileName, ObjectDataManagment.Schema.PropertyTags.DisplayName));
            // The separate signature file name appends .p7s to the full file name, so act.pdf
            // gives act.pdf.p7s.
            string _signatureFileName = fileName + ".p7s";
            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_signatureFileName, DigitalSignature.Attributes.SeparateSignatureFile.Tag));
            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(fileOID, DigitalSignature.Attributes.SignedObject.Tag));
            // The same one-element array naming Body is stored both as the signed attribute list
            // and as its display names.
            string[] _requiredAttributes = new string[] { "Body" };
            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_requiredAttributes, DigitalSignature.Attributes.SignedObjectAttributes.Tag));
            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_requiredAttributes, DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag));
            // The _DSTypeTag reference is added only when the fixed _AttachedFileID object exists
            // on the server; otherwise the property is left out and the signature is still
            // created.
            var _attachedFileOID = _AttachedFileID;
            if (session.ObjectDataManager.GetExistance(_attachedFileOID))
            {
                _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(_attachedFileOID, _DSTypeTag));
            }
            if (!string.IsNullOrEmpty(thirdPartyAuthor))
            {
                _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(thirdPartyAuthor, DigitalSignature.Attributes.ThirdPartySigner.Tag));
            }
            _properties.Add(Converters.Properties.ObjectPropertyBuilder.Create(signatureBody, DigitalSignature.Attributes.Signature.Tag));
            // The signature goes into the file's DigitalSignatures container. The OID is returned,
            // but the callers shown ignore it.
            return session.ObjectDataManager.CreateObject(fileOID, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, _properties.ToArray());
        }

        /// <summary>
        /// Asks the WebPortalApproval module to record the new status of one send record. Every
        /// exception is swallowed, including the one raised when the as cast yields null, so
        /// property changes already saved stand whether or not this call succeeds.
        /// </summary>
        private void _SetSubmissionStatus(IJalmeZoSession userSession, OID documentOID, OID categoryRecordOID, OID recordOID)
        {
            try
            {
                using (ISubmissionStatusManager _submissionStatusManager = userSession.Session.ExternalModulesManager.GetExternalModuleInterface(
                        "WebPortalApproval",
                        typeof(ISubmissionStatusManager).FullName) as ISubmissionStatusManager)
                {
                    _submissionStatusManager.SetSubmissionStatus(documentOID, categoryRecordOID, recordOID);
                }
            }
            catch
            { 
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Property tags and fixed object identifiers shared by the methods above. As instance
        /// fields, they are parsed from their text form whenever a controller instance is
        /// constructed.
        /// </summary>
        private TPropertyTag _FoldersTag = PropertyTag.FromString("0x360E1F00");
        /// <summary>
        /// Read from the document type in SetData to find the folder category, whose first match
        /// under the library's _FoldersTag container becomes the parent folder.
        /// </summary>
        private TPropertyTag _FolderTypeTag = PropertyTag.FromString("0x84430F00");
        private TPropertyTag _FirstNameTag = PropertyTag.FromString("0x81BD0F00");
        private TPropertyTag _LastNameTag = PropertyTag.FromString("0x81BE0F00");
        private TPropertyTag _MiddleNameTag = PropertyTag.FromString("0x81BF0F00");
        private TPropertyTag _PhoneTag = PropertyTag.FromString("0x89D7001E");
        /// <summary>
        /// The two gender objects are used by both _GetOrCreatePhysicalPerson and
        /// _UpdatePhysicalPerson when mapping the Sex values 0 and 1.
        /// </summary>
        private OID _MaleOID = Converters.OID.FromString("000000009A6B4646D6CE4402A556853F31DE72A7");
        private OID _FemaleOID = Converters.OID.FromString("00000000E5DE8B70FA4F43DB884899F3E5BDD4ED");
        /// <summary>
        /// The key that _GetOrCreatePhysicalPerson matches against authorInfo.SSN, and the property
        /// that stores it on a new person.
        /// </summary>
        private TPropertyTag _INTag = PropertyTag.FromString("0x89EE001E");
        private TPropertyTag _CityTag = PropertyTag.FromString("0x81D50F00");
        private TPropertyTag _PostalIndexTag = PropertyTag.FromString("0x81D3001E");
        private TPropertyTag _AddressTag = PropertyTag.FromString("0x89F1001E");
        private TPropertyTag _BirthDate = PropertyTag.FromString("0x89EC0040");
        private TPropertyTag _ContentTag = PropertyTag.FromString("0x8065001E");
        private TPropertyTag _RegDateTag = PropertyTag.FromString("0x50A30040");
        private TPropertyTag _RegNumberTag = PropertyTag.FromString("0xF00A001E");
        /// <summary>
        /// Read from the linked department and from its chancellery department when NewDocument
        /// resolves the inbox folder.
        /// </summary>
        private TPropertyTag _InboxFolderForRegistrationTag = PropertyTag.FromString("0x81980F00");
        private TPropertyTag _DSTypeTag = PropertyTag.FromString("0x81ED0F00");
        private TPropertyTag _CorrespondentTag = PropertyTag.FromString("0x50D50F00");
        private TPropertyTag _PersonalIdCodeTag = PropertyTag.FromString("0x89FA001E");
        private TPropertyTag _CancelariaDepartmentTag = PropertyTag.FromString("0x82140F00");
        private TPropertyTag _PurchaseOrderIDTag = PropertyTag.FromString("0x80BA001E");
        /// <summary>
        /// Checked for existence in _CreateDigitalSignatureInFile before being stored under
        /// _DSTypeTag.
        /// </summary>
        private OID _AttachedFileID = Converters.OID.FromString("00000000610EDBA731774635B5D6AB12AC7F0650");
        /// <summary>
        /// The dictionary NewDocument searches by _PersonalIdCodeTag to link the author as the
        /// document's correspondent.
        /// </summary>
        private OID KorrespondentDictionaryOID = Converters.OID.FromString("000000001BF41792DCE04348A5A4367D8BABD435");
        #endregion
    }
}
