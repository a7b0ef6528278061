using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using LibrarySchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// Settings of dictionary fields: the dictionary of the library whose values the field takes.
    /// The dictionary is chosen from the list or by typing its name.
    /// </summary>
    public class DictionarySettingsControl : SimpleSettingsControl
    {
        private readonly Label _DictionaryLabel;
        private readonly ObjectReferenceValueEditorControl _DictionaryEditorControl;
        private DS.OID? _InitializeDictionaryOID;

        public DictionarySettingsControl()
        {
            _DictionaryLabel = new Label { Text = Resources.Dictionary + ":", AutoSize = true, Location = new Point(12, 31) };
            _DictionaryEditorControl = new ObjectReferenceValueEditorControl
            {
                Location = new Point(78, 28),
                Size = new Size(300, 21),
                Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right,
                DisableAutoselect = true,
                SelectIfContentMatched = true,
                ButtonImageEdit = Resources.dictionary_16
            };
            _DictionaryEditorControl.OnValueChanged += (sender, e) =>
            {
                _ValidateDictionary();
                _FireValueChanged();
            };
            Controls.Add(_DictionaryLabel);
            Controls.Add(_DictionaryEditorControl);
        }

        /// <summary>
        /// The library whose dictionaries are offered.
        /// </summary>
        public DS.OID LibraryOID
        {
            get { return _DictionaryEditorControl.DictionaryOID; }
            set
            {
                _DictionaryEditorControl.DictionaryOID = value;
                _DictionaryEditorControl.DictionaryContainerContents = LibrarySchema.Attributes.Dictionaries.Tag;
            }
        }

        /// <summary>
        /// The name of the chosen dictionary; setting it chooses the dictionary of that name.
        /// </summary>
        public string DictionaryName
        {
            get { return _DictionaryEditorControl.FormattedValue; }
            set
            {
                _DictionaryEditorControl.FormattedValue = value;
                _DictionaryEditorControl.ResolveValue();
            }
        }

        public override void Initialize(IObjectHolder objectHolder)
        {
            _DictionaryEditorControl.Attribute = objectHolder.Category[CategoriesSchema.PropertyTags.Dictionary];
            _InitializeDictionaryOID = objectHolder[CategoriesSchema.PropertyTags.Dictionary].Exists
                                           ? objectHolder[CategoriesSchema.PropertyTags.Dictionary].OID
                                           : (DS.OID?)null;
            _DictionaryEditorControl.Value = _InitializeDictionaryOID;
            base.Initialize(objectHolder);
        }

        private DS.OID? SelectedDictionaryOID
        {
            get { return _DictionaryEditorControl.Value as DS.OID?; }
        }

        public override bool Dirty
        {
            get
            {
                var selected = SelectedDictionaryOID;
                bool dictionaryDirty = selected.HasValue != _InitializeDictionaryOID.HasValue
                                       || (selected.HasValue && !DS.OIDExtensions.IsEquals(selected.Value, _InitializeDictionaryOID.Value));
                return base.Dirty || dictionaryDirty;
            }
        }

        public override void FillObjectHolder(IObjectHolder objectHolder)
        {
            var selected = SelectedDictionaryOID;
            if (selected.HasValue)
            {
                objectHolder[CategoriesSchema.PropertyTags.Dictionary].OID = selected.Value;
                _InitializeDictionaryOID = selected;
            }
            base.FillObjectHolder(objectHolder);
        }

        public override bool CanSave
        {
            get { return base.CanSave & _ValidateDictionary(); }
        }

        private bool _ValidateDictionary()
        {
            _DictionaryEditorControl.ResolveValue();
            if (!SelectedDictionaryOID.HasValue)
            {
                _ErrorProvider.SetError(_DictionaryEditorControl, Resources.NeedSelectExistingDirectory);
                _ErrorProvider.SetIconPadding(_DictionaryEditorControl, -44);
                return false;
            }
            _ErrorProvider.SetError(_DictionaryEditorControl, string.Empty);
            return true;
        }

        public override short TagType
        {
            get
            {
                // A single dictionary value is one OID; multi dictionaries hold an OID array.
                return Type == FieldType.Dictionary ? DS.ptOID.ConstVal : (short)(DS.ptOID.ConstVal | DS.ptfMultiValue.ConstVal);
            }
        }

        public override Size ContolSize
        {
            get { return new Size(Width, _DictionaryEditorControl.Bottom + 6); }
        }
    }
}
