using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls;
using LibrarySchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
    /// <summary>
    /// Lets the user pick fields to add to a document type: its own hidden fields, and the fields
    /// of its parent categories and of the library's document types that it does not show yet.
    /// </summary>
    public class ChooseFieldForm : Form, IPersistComponentSettings
    {
        [SettingsProvider(typeof(Dravodor.FUIS.Settings.CachedSettingsProvider))]
        private sealed class ChooseFieldFormSettings : ApplicationSettingsBase
        {
            [UserScopedSetting, DefaultSettingValue("0, 0")]
            public Size FormSize
            {
                get { return (Size)this["FormSize"]; }
                set { this["FormSize"] = value; }
            }
        }

        private readonly ChooseFieldFormSettings _Settings = new ChooseFieldFormSettings();
        private readonly ListView _FieldsListView;
        private readonly Button _OkButton;

        public ChooseFieldForm()
        {
            Text = Resources.AddFields;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(520, 400);

            _FieldsListView = new ListView
            {
                View = System.Windows.Forms.View.Details,
                CheckBoxes = true,
                FullRowSelect = true,
                Location = new Point(8, 8),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            _FieldsListView.Columns.Add(Resources.Name, 200);
            _FieldsListView.Columns.Add(Resources.Type, 120);
            _FieldsListView.Columns.Add(Resources.DocumentType, 170);

            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            cancelButton.Location = new Point(ClientSize.Width - cancelButton.Width - 8, ClientSize.Height - cancelButton.Height - 8);
            _OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            _OkButton.Location = new Point(cancelButton.Left - _OkButton.Width - 6, cancelButton.Top);
            _FieldsListView.Size = new Size(ClientSize.Width - 16, _OkButton.Top - 16);

            Controls.Add(_FieldsListView);
            Controls.Add(_OkButton);
            Controls.Add(cancelButton);
            AcceptButton = _OkButton;
            CancelButton = cancelButton;
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Fills the list. A field is offered when its tag is not among visibleTags; a field of
        /// another category is left out when the document type owns a field with its tag, and of
        /// several fields with one tag only the first is offered.
        /// </summary>
        public void Initialize(IObjectHolder documentType, IFormManager formManager, DS.OID libraryOID, DS.OID[] categoriesOIDs,
                               DS.TPropertyTag[] visibleTags, DS.TPropertyTag[] ownTags)
        {
            var session = documentType.Session;
            var sourceOIDs = new List<DS.OID> { documentType.Id };
            if (categoriesOIDs != null)
                sourceOIDs.AddRange(categoriesOIDs);
            if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(libraryOID))
            {
                using (var library = session.OpenObject(libraryOID, new DS.TPropertyTag[0]))
                using (var documentTypes = library[LibrarySchema.Attributes.DocumentTypes.Tag].OpenChildrenObjectsContainer())
                {
                    sourceOIDs.AddRange(documentTypes.GetObjectOIDs(0, false));
                }
            }

            var visible = new HashSet<DS.TPropertyTag>(visibleTags ?? new DS.TPropertyTag[0], ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
            var own = new HashSet<DS.TPropertyTag>(ownTags ?? new DS.TPropertyTag[0], ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
            var offered = new HashSet<DS.TPropertyTag>(ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
            var categoryNames = new Dictionary<DS.OID, string>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            _FieldsListView.Items.Clear();
            foreach (var field in session.DocumentTypeManager.GetDocumentTypeFieldsByDocumentType(sourceOIDs.ToArray()))
            {
                var tag = field.AttributeDescription.Tag;
                bool isOwn = DS.OIDExtensions.IsEquals(field.AttributeDescription.ParentCategoryOID, documentType.Id);
                if (visible.Contains(tag) || (!isOwn && own.Contains(tag)) || !offered.Add(tag))
                    continue;

                var item = new ListViewItem(field.AttributeDescription.DisplayName) { Tag = field };
                item.SubItems.Add(TypeSettingsHelper.FieldTypeToString(TypeSettingsHelper.FormatToFieldType(session, field.AttributeDescription)));
                item.SubItems.Add(_GetCategoryName(session, categoryNames, field.AttributeDescription.ParentCategoryOID));
                _FieldsListView.Items.Add(item);
            }
            _OkButton.Enabled = _FieldsListView.Items.Count != 0;
            if (_FieldsListView.Items.Count == 0)
                _FieldsListView.Items.Add(Resources.NoFields);
        }

        private static string _GetCategoryName(IJalmeZoSession session, Dictionary<DS.OID, string> categoryNames, DS.OID categoryOID)
        {
            string name;
            if (!categoryNames.TryGetValue(categoryOID, out name))
            {
                name = session.CategoriesManager.GetCategories(new[] { categoryOID })[0].DisplayName;
                categoryNames[categoryOID] = name;
            }
            return name;
        }

        /// <summary>
        /// The checked fields.
        /// </summary>
        public DocumentTypeFieldDescription[] ChosenFields
        {
            get
            {
                var result = new List<DocumentTypeFieldDescription>();
                foreach (ListViewItem item in _FieldsListView.CheckedItems)
                {
                    var chosenField = item.Tag as DocumentTypeFieldDescription;
                    if (chosenField != null)
                        result.Add(chosenField);
                }
                return result.ToArray();
            }
        }

        #region IPersistComponentSettings

        public bool SaveSettings { get; set; }

        public string SettingsKey
        {
            get { return _Settings.SettingsKey; }
            set { _Settings.SettingsKey = value; }
        }

        public void LoadComponentSettings()
        {
            if (!_Settings.FormSize.IsEmpty)
                Size = _Settings.FormSize;
        }

        public void ResetComponentSettings()
        {
            _Settings.Reset();
        }

        public void SaveComponentSettings()
        {
            _Settings.FormSize = Size;
            _Settings.Save();
        }

        #endregion
    }
}
