/*
 * Shows and edits the EDI settings of one document type object for its caller. The constructor
 * fills the field grid and the controls from the object's properties, and the caller then reads
 * the choices back through the public properties. There are three modes, shown as radio buttons:
 * not used, universal template, or manual settings. Manual mode enables the template code,
 * version, owner and field grid. When the form is confirmed in manual mode, FormClosing checks
 * that code and owner are filled in and searches the server for another document type with the
 * same template code, cancelling the close if it finds one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS.ErrorUI;
using PropertySort = DS.PropertySort;
using SortOrder = DS.SortOrder;

namespace Dravodor.JalmeZo.EDI.Plugin
{
   public partial class DocumentTypeSettingsForm : Form
   {
      /// <summary>
      /// Created by _InitializeColumns and used by _LoadValues and CheckedFields, so columns must
      /// be set up before values are loaded. It holds the OIDs of the attributes ticked in the
      /// first grid column.
      /// </summary>
      private FieldsColumnValueProvider _ColumnValueProvider;
      /// <summary>
      /// Maps an attribute name to the tag it must also carry to be left out of the field grid. A
      /// name match alone does not exclude an attribute.
      /// </summary>
      private Dictionary<string, TPropertyTag> _NotApplicableFields;
      /// <summary>
      /// Template codes for incoming conversion. It is null when the document type has none, is
      /// replaced only when the browse dialog returns OK, and is shown joined in a read-only text
      /// box.
      /// </summary>
      public string[] CodesForIncomingConvertation { get; set; }
      private IObjectHolder _DocumentType;
      private System.Windows.Forms.ErrorProvider _ErrorProvider = new System.Windows.Forms.ErrorProvider();
      /// <summary>
      /// The steps run in order. The not-applicable map is filled before _LoadValues reads
      /// attributes, and the columns and value provider are created before _LoadValues uses them.
      /// Event handlers are attached only after loading, so the values set while loading fire no
      /// handlers. That is why _LoadValues ends with its own call to _UpdateControlsState.
      /// </summary>
      public DocumentTypeSettingsForm(IObjectHolder documentType)
      {
         InitializeComponent();
         this._DocumentType = documentType;
         ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);

         this._FillNotApplicableFields();

         // The title uses the object's DisplayName property when it exists, and otherwise the
         // holder's own display name.
         string objectName = string.Empty;
         if (documentType[PropertyTags.DisplayName].Exists)
         {
            objectName = documentType[PropertyTags.DisplayName].StringValue;
         }
         else
         {
            objectName = documentType.DisplayName;
         }
         this.Text = string.Format(Resource.DocumentTypeSettingsFormName, objectName, Resource.ManagementFormName);

         this._InitializeColumns();

         this._LoadValues();


         this._TextBoxTemplateCodesForIncoming.ReadOnly = true;


         this._TemplateCodeTextBox.TextChanged += _TemplateCodeTextBox_TextChanged;
         this._EDRPOUTemplateOwnerTextBox.TextChanged += this._EDRPOUTemplateOwnerTextBox_TextChanged;
         this.FormClosing += DocumentTypeSettingsForm_FormClosing;
         this._OKButton.Click += _OKButton_Click;
         this._CancelButton.Click += _CancelButton_Click;
         this._NotUsedEDIRadioButton.CheckedChanged += _NotUsedEDIRadioButton_CheckedChanged;
         this._UniversalEDITemplateRadioButton.CheckedChanged += _UniversalEDITemplateRadioButton_CheckedChanged;
         this._ManualEDIRadioButton.CheckedChanged += _ManualEDIRadioButton_CheckedChanged;
      }

      /// <summary>
      /// Any edit clears the error icon that FormClosing may have set on the owner box.
      /// </summary>
      private void _EDRPOUTemplateOwnerTextBox_TextChanged(object sender, EventArgs e)
      {
         this._ErrorProvider.SetError(this._EDRPOUTemplateOwnerTextBox, string.Empty);
      }

      /// <summary>
      /// All three radio handlers pass the manual button's state. Every mode switch therefore
      /// recomputes the same enabled states, whichever button raised the event.
      /// </summary>
      void _NotUsedEDIRadioButton_CheckedChanged(object sender, EventArgs e)
      {
         this._UpdateControlsState(this._ManualEDIRadioButton.Checked);
      }

      private void _UniversalEDITemplateRadioButton_CheckedChanged(object sender, EventArgs e)
      {
         this._UpdateControlsState(this._ManualEDIRadioButton.Checked);
      }

      private void _ManualEDIRadioButton_CheckedChanged(object sender, EventArgs e)
      {
         this._UpdateControlsState(this._ManualEDIRadioButton.Checked);
      }

      /// <summary>
      /// Only manual mode enables the template code, version, owner and field grid. The
      /// incoming-codes browse button is enabled only in universal mode. In not-used mode both
      /// groups are disabled.
      /// </summary>
      private void _UpdateControlsState(bool useManualSettingsEDI)
      {
         var useUniversalEdiTemplate = this._UniversalEDITemplateRadioButton.Checked;

         var fieldsContainer = this._DocumentTypeFields;
         var templateCode = this._TemplateCodeTextBox;
         var templateVersion = this._TemplateVersionTextBox;

         var edrpouOwner = this._EDRPOUTemplateOwnerTextBox;


         edrpouOwner.Enabled = fieldsContainer.Enabled = templateVersion.Enabled = templateCode.Enabled = useManualSettingsEDI;
         this._ButtonBrowseTemplateCodesForIncoming.Enabled = useUniversalEdiTemplate;
      }

      /// <summary>
      /// Setting DialogResult before Close lets FormClosing see Cancel and skip validation.
      /// </summary>
      private void _CancelButton_Click(object sender, EventArgs e)
      {
         this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.Close();
      }

      /// <summary>
      /// Close only proposes closing. FormClosing may still cancel it and keep the dialog open.
      /// </summary>
      private void _OKButton_Click(object sender, EventArgs e)
      {
         this.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.Close();
      }

      void _TemplateCodeTextBox_TextChanged(object sender, EventArgs e)
      {
         this._ErrorProvider.SetError(this._TemplateCodeTextBox, string.Empty);
      }

      /// <summary>
      /// A close with DialogResult Cancel is never validated. Only manual mode is checked, and each
      /// failed check shows one error icon, sets e.Cancel and stops, so at most one error appears
      /// per attempt.
      /// </summary>
      private void DocumentTypeSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
      {
         if (this.DialogResult == DialogResult.Cancel)
         {
            return;
         }

         if (this._ManualEDIRadioButton.Checked)
         {
            if (string.IsNullOrEmpty(this._TemplateCodeTextBox.Text))
            {
               this._ErrorProvider.SetError(this._TemplateCodeTextBox, string.Format(Resource.MustFillTemplateCodeText));
               // A negative padding draws the error icon 20 pixels back over the right edge of the
               // text box.
               this._ErrorProvider.SetIconPadding(this._TemplateCodeTextBox, -20);
               e.Cancel = true;
               return;
            }
            if (string.IsNullOrEmpty(this._EDRPOUTemplateOwnerTextBox.Text))
            {
               this._ErrorProvider.SetError(this._EDRPOUTemplateOwnerTextBox, string.Format(Resource.MustFillEDRPOUTemplateOwner));
               this._ErrorProvider.SetIconPadding(this._EDRPOUTemplateOwnerTextBox, -20);
               e.Cancel = true;
               return;
            }
            // The search matches objects whose TemplateCode equals the entered text and which do
            // not have the UseUniversalTemplate property. Universal-template document types never
            // count as a clash.
            var templateCode = this._TemplateCodeTextBox.Text;
            TableRestrictionHelper templateCodeUsedRestrictionHelper =
                  new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
                  {
                     new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.TemplateCode.Tag, templateCode, DS.relopEQ.ConstVal),
                     new TableRestrictionHelper(DS.resNOT.ConstVal, new IRestrictionHelper[]
                        {
                           new ExistRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.UseUniversalTemplate.Tag)
                        })
                  });
            var templateCodeUsedRestriction = templateCodeUsedRestrictionHelper.GetTableRestriction();
            var allDocumentTypesIds = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000400000000000000000000000000000000");
            // Children of the fixed parent OID are searched through the CategoriesContainer
            // property and filtered by the restriction above.
            var searchedObjectsOids = this._DocumentType.Session.ObjectDataManager.GetChildren(new OID[] { allDocumentTypesIds }, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer }, templateCodeUsedRestriction);
            if (searchedObjectsOids != null && searchedObjectsOids.Length > 0)
            {
               var documentTypeOid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
               // The document type being edited may appear among the results. The first match with
               // a different Id is taken as the clash.
               for (int i = 0; i < searchedObjectsOids.Length; i++)
               {
                  if (!searchedObjectsOids[i].IsEquals(this._DocumentType.Id))
                  {
                     documentTypeOid = searchedObjectsOids[i];
                     break;
                  }
               }

               // If every match is the edited document type itself, there is no clash and the
               // close goes ahead.
               if (documentTypeOid.IsEmptyOrUnspecified())
               {
                  return;
               }

               string objectName = string.Empty;
               DS.ObjectProperty[] properties = this._DocumentType.Session.ObjectDataManager.GetProperties(documentTypeOid, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });
               // The other type's DisplayName property is used only if the server returned it as
               // the first property. Otherwise the session's display name for that OID is used in
               // the error text.
               if (properties != null && properties.Length > 0 && properties[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
               {
                  objectName = properties[0].Value.GetstrVal();
               }
               else
               {
                  objectName = this._DocumentType.Session.GetObjectDisplayName(documentTypeOid);
               }

               this._ErrorProvider.SetError(this._TemplateCodeTextBox, string.Format(Resource.TemplateCodeIsUsedText, templateCode, objectName));
               this._ErrorProvider.SetIconPadding(this._TemplateCodeTextBox, -20);
               e.Cancel = true;
               return;
            }
         }
      }

      /// <summary>
      /// Each entry pairs an attribute name with its tag. _LoadDocTypeAttribs hides an attribute
      /// only when both match. The dictionary indexer overwrites an earlier entry with the same
      /// key.
      /// </summary>
      private void _FillNotApplicableFields()
      {
         this._NotApplicableFields = new Dictionary<string, TPropertyTag>();

         this._NotApplicableFields[ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Name] = ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag;

         this._NotApplicableFields[ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Name] = ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag;

         this._NotApplicableFields["Lock owner"] = PropertyTags.LockOwner;
         this._NotApplicableFields["Unlock time"] = PropertyTags.UnlockTime;

         this._NotApplicableFields[BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Name] = BusinessLogic.WorkStatistics.Schema.Document.Attributes.LastReviewTime.Tag;
         this._NotApplicableFields[BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Name] = BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsEntries.Tag;

         this._NotApplicableFields["Modifications history"] = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x55550F00);
         this._NotApplicableFields["Modification time"] = PropertyTags.ObjectModificationTime;
         this._NotApplicableFields["Read"] = PropertyTags.ObjectReaded;
         this._NotApplicableFields["Size"] = PropertyTags.ObjectSize;

         // Two names map to the same DocumentFilters tag, so an attribute with that tag is hidden
         // under either name.
         this._NotApplicableFields["Document filters"] = ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag;
         this._NotApplicableFields["Filters"] = ExternalModules.BusinessLogic.Schema.Folder.Attributes.DocumentFilters.Tag;

         this._NotApplicableFields["Attached files"] = ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag;

         this._NotApplicableFields["Display name"] = PropertyTags.DisplayName;

         this._NotApplicableFields["PTAH send records"] = ExternalModules.EDI.Schema.DocumentOutgoing.Attributes.Records.Tag;
      }

      /// <summary>
      /// The mode starts as not used. It becomes universal if UseUniversalTemplate exists. It
      /// becomes manual only if universal was not chosen and at least one of template code, version
      /// or owner exists. Example: no UseUniversalTemplate but a TemplateVersion present selects
      /// manual, while both present selects universal.
      /// </summary>
      private void _LoadValues()
      {
         this._NotUsedEDIRadioButton.Checked = true;
         this._CheckBoxAcceptanceRequiresRegistration.Checked = false;

         var acceptanceRequiresRegistrationProperty = this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.AcceptanceRequiresRegistration.Tag];
         if (acceptanceRequiresRegistrationProperty.Exists)
         {
            this._CheckBoxAcceptanceRequiresRegistration.Checked = acceptanceRequiresRegistrationProperty.BoolValue;
         }


         if (this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.UseUniversalTemplate.Tag].Exists)
         {
            this._UniversalEDITemplateRadioButton.Checked = true;
         }
         bool foundManualSettings = false;
         if (this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.TemplateCode.Tag].Exists)
         {
            this._TemplateCodeTextBox.Text = this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.TemplateCode.Tag].StringValue;
            foundManualSettings = true;
         }
         // The stored unique field names are matched by name against the loaded attributes further
         // down to decide which grid rows start ticked.
         var uniqueFieldNames = new List<string>();
         if (this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.UniqueFieldNames.Tag].Exists)
         {
            uniqueFieldNames.AddRange(this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.UniqueFieldNames.Tag].StringValues);
         }

         if (this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.TemplateVersion.Tag].Exists)
         {
            this._TemplateVersionTextBox.Text = this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.TemplateVersion.Tag].StringValue;
            foundManualSettings = true;
         }

         if (this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.EDRPOUTemplateOwner.Tag].Exists)
         {
            this._EDRPOUTemplateOwnerTextBox.Text = this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.EDRPOUTemplateOwner.Tag].StringValue;
            foundManualSettings = true;
         }
         this.CodesForIncomingConvertation = null;
         var p = this._DocumentType[ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes.TemplateCodesForCategoryConvertation.Tag];
         if (p.Exists)
         {
            this.CodesForIncomingConvertation = p.StringValues;
            this._ShowCodesInTextBox(this.CodesForIncomingConvertation);
         }

         // The non-short-circuit & gives the same result here as && because both operands are
         // plain booleans.
         if (!this._UniversalEDITemplateRadioButton.Checked & foundManualSettings)
         {
            this._ManualEDIRadioButton.Checked = true;
         }

         var fields = new Dictionary<string, IAttributeDescriptionHolder>();
         _LoadDocTypeAttribs(fields);


         // The container and the ticks are reset first. If the document type has no visible
         // fields, the grid stays empty and nothing is ticked.
         this._DocumentTypeFields.ObjectContainer = null;
         this._ColumnValueProvider.CheckedFields = null;
         List<OID> checkedFie = new List<OID>();
         if (fields.Count > 0)
         {
            List<OID> essentialAttrOids = new List<OID>();
            foreach (KeyValuePair<string, IAttributeDescriptionHolder> fieldPair in fields)
            {
               essentialAttrOids.Add(fieldPair.Value.AttributeDescription.AttributeOID);
            }
            OID[] attributes = essentialAttrOids.ToArray();
            // A detached container is opened over the attribute OIDs, and its rows are sorted by
            // DisplayName in ascending order.
            this._DocumentTypeFields.ObjectContainer = this._DocumentType.Session.OpenDetachedObjectsContainer(attributes);

            PropertySort sort = new PropertySort();
            sort.SetPropertyTag(PropertyTags.DisplayName);
            this._DocumentTypeFields.ObjectContainer.SortOrders.Add(new SortOrder(sort, DS.TABLE_SORT_ASCEND.ConstVal));

            // An empty restriction is applied to the container, and no rows are filtered out.
            this._DocumentTypeFields.RestrictObjectContainer(new DS.TableRestriction());
         }

         if (uniqueFieldNames.Count > 0 && fields.Count > 0)
         {
            // Names with no matching visible attribute are skipped without error. Example: with
            // names {A, B} and only A among the fields, one OID is ticked.
            for (int i = 0; i < uniqueFieldNames.Count; i++)
            {
               IAttributeDescriptionHolder desc = null;
               if (fields.TryGetValue(uniqueFieldNames[i], out desc))
               {
                  checkedFie.Add(desc.AttributeDescription.AttributeOID);
               }
            }
         }
         if (checkedFie.Count > 0)
         {
            this._ColumnValueProvider.CheckedFields = checkedFie.ToArray();
         }

         // Lets the user change the ticks in the first column.
         this._ColumnValueProvider.AllowModification = true;


         // Needed because the radio buttons were set before their CheckedChanged handlers were
         // attached.
         this._UpdateControlsState(this._ManualEDIRadioButton.Checked);
      }

      /// <summary>
      /// Fills the dictionary, keyed by attribute name, with the document type's own category
      /// attributes. Hidden ones and those matching both name and tag in _NotApplicableFields are
      /// skipped. A later attribute with a duplicate name replaces the earlier one.
      /// </summary>
      private void _LoadDocTypeAttribs(Dictionary<string, IAttributeDescriptionHolder> fields)
      {
         IJalmeZoSession session = this._DocumentType.Session;
         ICategoryDescriptionHolder[] docTypeDescr = session.CategoriesManager.GetCategories(new OID[] { this._DocumentType.Id });
         if (docTypeDescr != null && docTypeDescr[0] != null)
         {
            ICategoryDescriptionHolder descr = docTypeDescr[0];
            // attrs is read by the same index as descr.Attributes, so the two arrays are treated
            // as parallel. A null entry in attrs does not hide the attribute.
            AttributeDescription2[] attrs = session.CategoriesManager.GetAttributesDescription2(descr.Attributes);
            for (int i = 0; i < descr.Attributes.Length; i++)
            {
               if (attrs[i] != null && attrs[i].Hidden)
               {
                  continue;
               }

               IAttributeDescriptionHolder attribute = descr.Attributes[i];
               string name = attribute.Name;

               TPropertyTag notApplicableFieldTag;
               if (this._NotApplicableFields.TryGetValue(name, out notApplicableFieldTag) && notApplicableFieldTag.IsEquals(attribute.Tag))
               {
                  continue;
               }

               fields[name] = attribute;
            }
         }
      }

      /// <summary>
      /// Builds three grid columns in order. The first is a fixed 24-pixel, non-resizable,
      /// three-state checkbox column with no attribute. The second is the category OID column. The
      /// third is a display name column that fills the remaining width. It then attaches the value
      /// provider that tracks ticks. Column definitions come from the document type category
      /// description.
      /// </summary>
      private void _InitializeColumns()
      {
         this._DocumentTypeFields.Columns.Clear();
         var docTypeCategoryDescription = ((ISessionHolder)_DocumentType).Session.CategoriesManager.GetCategories(new OID[] { ExternalModules.BusinessLogic.Schema.DocumentType.Category.OID });
         // Without the document type category description the columns cannot be built, so
         // construction fails with InvalidOperationException.
         if (docTypeCategoryDescription == null || docTypeCategoryDescription.Length == 0 || docTypeCategoryDescription[0] == null)
         {
            throw new InvalidOperationException("categories == null || categories.Length == 0");
         }

         IDataGridViewFieldSettings fieldSettings = this._DocumentTypeFields.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
         fieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
         fieldSettings.Width = 24;
         fieldSettings.Resizable = false;
         (fieldSettings.DataGridViewColumn as DataGridViewCheckBoxColumn).ThreeState = true;

         this._DocumentTypeFields.Columns.Add(docTypeCategoryDescription[0][PropertyTags.ObjectCategoryOID]);
         this._DocumentTypeFields.Columns.Add(docTypeCategoryDescription[0][PropertyTags.DisplayName], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
         this._ColumnValueProvider = new FieldsColumnValueProvider(_DocumentTypeFields);
         this._DocumentTypeFields.ColumnValueProvider = this._ColumnValueProvider;
      }

      #region Properties
      public bool NotUsedEDI
      {
         get
         {
            return this._NotUsedEDIRadioButton.Checked;
         }
      }
      public bool UseUniversalTemplateEDI
      {
         get
         {
            return this._UniversalEDITemplateRadioButton.Checked;
         }
      }
      public bool AcceptanceRequiresRegistration
      {
         get
         {
            return this._CheckBoxAcceptanceRequiresRegistration.Checked;
         }
      }
      public bool UseManualSettingsEDI
      {
         get
         {
            return this._ManualEDIRadioButton.Checked;
         }
      }
      public string TemplateCode
      {
         get
         {
            return this._TemplateCodeTextBox.Text;
         }
      }
      public string TemplateVersion
      {
         get
         {
            return this._TemplateVersionTextBox.Text;
         }
      }
      public string EDRPOUTemplateOwner
      {
         get
         {
            return this._EDRPOUTemplateOwnerTextBox.Text;
         }
      }
      /// <summary>
      /// Turns the ticked attribute OIDs into their UniqueName values with one session call. Rows
      /// that are null or lack the property are skipped, so the result can be shorter than the
      /// ticked list.
      /// </summary>
      public string[] CheckedFields
      {
         get
         {
            List<string> result = new List<string>();
            ObjectModel.Data.IPropertyValueHolder[][] values = this._DocumentType.Session.GetObjectsProperties(this._ColumnValueProvider.CheckedFields,
               new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });

            for (int i = 0; i < values.Length; i++)
            {
               // Only the first requested property, UniqueName, is read from each row.
               if (values[i] != null && values[i][0].Exists)
               {
                  result.Add(values[i][0].Property.GetwstrVal());
               }
            }
            return result.ToArray();
         }
      }

      #endregion

      /// <summary>
      /// Joins the codes with semicolons. For example, ["A", "B"] is shown as "A;B". A null or
      /// empty array clears the box.
      /// </summary>
      private void _ShowCodesInTextBox(string[] codesForIncomingConvertation)
      {
         if (codesForIncomingConvertation == null || codesForIncomingConvertation.Length == 0)
         {
            this._TextBoxTemplateCodesForIncoming.Text = string.Empty;
            return;
         }

         string codes = string.Join(";", codesForIncomingConvertation);
         this._TextBoxTemplateCodesForIncoming.Text = codes;

      }

      /// <summary>
      /// The dialog starts with the current codes. The codes and text box change only when it
      /// returns OK. Any exception is shown to the user in ExceptionForm instead of propagating out
      /// of the click handler.
      /// </summary>
      private void _ButtonBrowseTemplateCodesForIncoming_Click(object sender, EventArgs e)
      {
         try
         {
            using (var codesForm = new CodesForm())
            {
               codesForm.Codes = this.CodesForIncomingConvertation;

               if (codesForm.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
               {
                  return;
               }
               this.CodesForIncomingConvertation = codesForm.Codes;
               this._ShowCodesInTextBox(this.CodesForIncomingConvertation);
            }
         }
         catch (Exception exc)
         {
            ExceptionForm.ShowException(exc, exc.Message);
         }
      }
   }
}
