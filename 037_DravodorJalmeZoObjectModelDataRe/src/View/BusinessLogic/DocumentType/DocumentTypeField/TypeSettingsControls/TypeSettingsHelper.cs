using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// Maps stored attribute formats to the field types the document type field form offers, and
    /// holds the settings part (<see cref="ITypeSettings"/>) of the type currently chosen.
    /// </summary>
    public class TypeSettingsHelper
    {
        private ITypeSettings _Settings = new ReadOnlySettings();
        private FieldType _FieldType = FieldType.System;
        private IObjectHolder _ObjectHolder;
        private DS.OID _LibraryOID;
        private string _FieldDisplayName;

        public event EventHandler ValueChanged;

        #region Format mapping

        public static FieldType FormatToFieldType(IObjectHolder objectHolder)
        {
            if (!objectHolder[CategoriesSchema.PropertyTags.Format].Exists)
                return FieldType.System;
            return _FormatToFieldType(objectHolder[CategoriesSchema.PropertyTags.Format].IntValue,
                                      objectHolder[CategoriesSchema.PropertyTags.Dictionary].Exists);
        }

        public static FieldType FormatToFieldType(IJalmeZoSession session, AttributeDescription attributeDescription)
        {
            return _FormatToFieldType(attributeDescription.Format,
                                      !ApplicationServer.Converters.OID.IsEmptyOrUnspecified(attributeDescription.DictionaryOID));
        }

        /// <summary>
        /// A single reference is a dictionary field when it names a dictionary; otherwise it is a
        /// linked document of a document type.
        /// </summary>
        private static FieldType _FormatToFieldType(int format, bool hasDictionary)
        {
            switch ((AttributeFormat)format)
            {
                case AttributeFormat.String: return FieldType.String;
                case AttributeFormat.StringMultiLine: return FieldType.StringMultiLine;
                case AttributeFormat.Text: return FieldType.Text;
                case AttributeFormat.Boolean: return FieldType.Boolean;
                case AttributeFormat.Int32: return FieldType.Int;
                case AttributeFormat.Int16: return FieldType.Int16;
                case AttributeFormat.Int16Hex: return FieldType.Int16Hex;
                case AttributeFormat.Int32Hex: return FieldType.Int32Hex;
                case AttributeFormat.Int64: return FieldType.Int64;
                case AttributeFormat.Int64Hex: return FieldType.Int64Hex;
                case AttributeFormat.Double: return FieldType.Double;
                case AttributeFormat.Currency: return FieldType.Currency;
                case AttributeFormat.Date: return FieldType.Date;
                case AttributeFormat.DateUTC: return FieldType.DateUTC;
                case AttributeFormat.DateTime: return FieldType.DateTime;
                case AttributeFormat.DateTimeUTC: return FieldType.DateTimeUTC;
                case AttributeFormat.Time: return FieldType.Time;
                case AttributeFormat.TimeUTC: return FieldType.TimeUTC;
                case AttributeFormat.ObjectReference: return hasDictionary ? FieldType.Dictionary : FieldType.LinkedDocument;
                case AttributeFormat.MultiDitionary: return FieldType.MultiDictionary;
                case AttributeFormat.ObjectReferencesSingleLine: return FieldType.MultiDictionarySingleLine;
                case AttributeFormat.ObjectReferences:
                case AttributeFormat.ObjectParent: return FieldType.LinkedDocuments;
                case AttributeFormat.LinkedDocumentsSingleLine: return FieldType.LinkedDocumentsSingleLine;
                case AttributeFormat.ChildDocument: return FieldType.Subdocument;
                case AttributeFormat.ObjectContainer: return FieldType.Subdocuments;
                default: return FieldType.System;
            }
        }

        /// <summary>
        /// The format a field gets when the user chooses the type.
        /// </summary>
        private static int _FieldTypeToFormat(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.String: return (int)AttributeFormat.String;
                case FieldType.StringMultiLine: return (int)AttributeFormat.StringMultiLine;
                case FieldType.Text: return (int)AttributeFormat.Text;
                case FieldType.Boolean: return (int)AttributeFormat.Boolean;
                case FieldType.Int: return (int)AttributeFormat.Int32;
                case FieldType.Int16: return (int)AttributeFormat.Int16;
                case FieldType.Int16Hex: return (int)AttributeFormat.Int16Hex;
                case FieldType.Int32Hex: return (int)AttributeFormat.Int32Hex;
                case FieldType.Int64: return (int)AttributeFormat.Int64;
                case FieldType.Int64Hex: return (int)AttributeFormat.Int64Hex;
                case FieldType.Double: return (int)AttributeFormat.Double;
                case FieldType.Currency: return (int)AttributeFormat.Currency;
                case FieldType.Date: return (int)AttributeFormat.Date;
                case FieldType.DateUTC: return (int)AttributeFormat.DateUTC;
                case FieldType.DateTime: return (int)AttributeFormat.DateTime;
                case FieldType.DateTimeUTC: return (int)AttributeFormat.DateTimeUTC;
                case FieldType.Time: return (int)AttributeFormat.Time;
                case FieldType.TimeUTC: return (int)AttributeFormat.TimeUTC;
                case FieldType.Dictionary: return (int)AttributeFormat.ObjectReference;
                case FieldType.MultiDictionary: return (int)AttributeFormat.MultiDitionary;
                case FieldType.MultiDictionarySingleLine: return (int)AttributeFormat.ObjectReferencesSingleLine;
                case FieldType.LinkedDocument: return DocumentTypeFieldAttributesFormatList.Dictionary;
                case FieldType.LinkedDocuments: return DocumentTypeFieldAttributesFormatList.LinkedDocument;
                case FieldType.LinkedDocumentsSingleLine: return DocumentTypeFieldAttributesFormatList.LinkedDocumentNotInTab;
                case FieldType.Subdocument: return (int)AttributeFormat.ChildDocument;
                case FieldType.Subdocuments: return DocumentTypeFieldAttributesFormatList.Subdocuments;
                default: return -1;
            }
        }

        /// <summary>
        /// The label of a field type; UTC, hex, sized and single-line kinds are named as their
        /// plain kind.
        /// </summary>
        public static string FieldTypeToString(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.String: return Resources.String;
                case FieldType.StringMultiLine: return Resources.StringMultiLine;
                case FieldType.Text: return Resources.Text;
                case FieldType.Boolean: return Resources.Boolean;
                case FieldType.Int:
                case FieldType.Int16:
                case FieldType.Int16Hex:
                case FieldType.Int32Hex:
                case FieldType.Int64:
                case FieldType.Int64Hex: return Resources.Int;
                case FieldType.Double: return Resources.Double;
                case FieldType.Currency: return Resources.Currency;
                case FieldType.Date:
                case FieldType.DateUTC: return Resources.Date;
                case FieldType.DateTime:
                case FieldType.DateTimeUTC: return Resources.DateTime;
                case FieldType.Time:
                case FieldType.TimeUTC: return Resources.Time;
                case FieldType.Dictionary: return Resources.Dictionary;
                case FieldType.MultiDictionary:
                case FieldType.MultiDictionarySingleLine: return Resources.MultiDictionary;
                case FieldType.LinkedDocument: return Resources.LinkedDocument;
                case FieldType.LinkedDocuments:
                case FieldType.LinkedDocumentsSingleLine: return Resources.LinkedDocuments;
                case FieldType.Subdocument: return Resources.Subdocument;
                case FieldType.Subdocuments: return Resources.Subdocuments;
                default: return Resources.System;
            }
        }

        #endregion

        /// <summary>
        /// Choosing a type builds its settings part and loads it from the field. The stored format
        /// is kept when the type is the field's stored one; another type gets its own format.
        /// </summary>
        public FieldType FieldType
        {
            get { return _FieldType; }
            set
            {
                _FieldType = value;
                if (_Settings != null)
                    _Settings.ValueChanged -= _Settings_ValueChanged;
                _Settings = _CreateSettings(value);
                _Settings.Type = value;
                if (_ObjectHolder != null)
                {
                    var format = _ObjectHolder[CategoriesSchema.PropertyTags.Format];
                    _Settings.Format = format.Exists && FormatToFieldType(_ObjectHolder) == value
                                           ? format.IntValue
                                           : _FieldTypeToFormat(value);
                    _Settings.Initialize(_ObjectHolder);
                }
                else
                {
                    _Settings.Format = _FieldTypeToFormat(value);
                }
                _ApplyLibrary();
                _ApplyDictionaryName();
                _Settings.ValueChanged += _Settings_ValueChanged;
            }
        }

        private static ITypeSettings _CreateSettings(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.String:
                case FieldType.StringMultiLine:
                case FieldType.Text:
                case FieldType.Boolean:
                case FieldType.Subdocument:
                    return new SimpleSettingsControl();
                case FieldType.Int:
                case FieldType.Int16:
                case FieldType.Int16Hex:
                case FieldType.Int32Hex:
                case FieldType.Int64:
                case FieldType.Int64Hex:
                case FieldType.Double:
                case FieldType.Currency:
                    return new IntegerSettingsContol();
                case FieldType.Date:
                case FieldType.DateUTC:
                case FieldType.DateTime:
                case FieldType.DateTimeUTC:
                case FieldType.Time:
                case FieldType.TimeUTC:
                    return new DateTimeSettingsControl();
                case FieldType.Dictionary:
                case FieldType.MultiDictionary:
                case FieldType.MultiDictionarySingleLine:
                    return new DictionarySettingsControl();
                case FieldType.LinkedDocument:
                case FieldType.LinkedDocuments:
                case FieldType.LinkedDocumentsSingleLine:
                case FieldType.Subdocuments:
                    return new LinkedDocumentsControl();
                default:
                    return new ReadOnlySettings();
            }
        }

        private void _Settings_ValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        public void Initialize(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
            var format = objectHolder[CategoriesSchema.PropertyTags.Format];
            if (format.Exists)
                _Settings.Format = format.IntValue;
            _Settings.Initialize(objectHolder);
        }

        public DS.OID LibraryOID
        {
            get { return _LibraryOID; }
            set
            {
                _LibraryOID = value;
                _ApplyLibrary();
            }
        }

        private void _ApplyLibrary()
        {
            if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(_LibraryOID))
                return;
            var linkedDocumentsControl = _Settings as LinkedDocumentsControl;
            if (linkedDocumentsControl != null)
                linkedDocumentsControl.LibraryOID = _LibraryOID;
            var dictionarySettingsControl = _Settings as DictionarySettingsControl;
            if (dictionarySettingsControl != null)
                dictionarySettingsControl.LibraryOID = _LibraryOID;
        }

        /// <summary>
        /// The field's name; a new dictionary field takes the dictionary of the same name.
        /// </summary>
        public string FieldDisplayName
        {
            get { return _FieldDisplayName; }
            set
            {
                _FieldDisplayName = value;
                _ApplyDictionaryName();
            }
        }

        private void _ApplyDictionaryName()
        {
            var dictionarySettingsControl = _Settings as DictionarySettingsControl;
            if (dictionarySettingsControl != null && _ObjectHolder != null && _ObjectHolder.IsNew
                && !string.IsNullOrEmpty(_FieldDisplayName))
                dictionarySettingsControl.DictionaryName = _FieldDisplayName;
        }

        public Control Control
        {
            get { return _Settings.Control; }
        }

        public Size ContolSize
        {
            get { return _Settings.ContolSize; }
        }

        public bool Dirty
        {
            get { return _Settings.Dirty; }
        }

        public bool CanSave
        {
            get { return _Settings.CanSave; }
        }

        public int Format
        {
            get { return _Settings.Format; }
        }

        public short TagType
        {
            get { return _Settings.TagType; }
        }

        public void FillObjectHolder(IObjectHolder objectHolder)
        {
            _Settings.FillObjectHolder(objectHolder);
        }
    }
}
