/*
 * Edits the formula of a calculated field, shown as an inplace properties panel next to the
 * field's document-type form. A 500 ms timer waits until the parent document type and the field
 * object both exist on the server and the field's property id and type are set. It then builds an
 * editor that lists the parent category's attributes a formula may reference. Reading CanSave
 * validates the formula through the calculated-fields external module and works out which
 * dependency OIDs to add and remove; SaveCompleted writes that diff to the DependsOn children. A
 * field change on the sibling form drops the cached attribute and requests a category cache
 * refresh before the next build.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DS;
using OID = DS.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.CalculatedFields.Plugin.Controls;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields;
using Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.CalculatedFields.Plugin
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class SettingsForm : BasePropertiesControl
    {
        /// <summary>
        /// SettingsFormInfo.UniqueName returns this full type name.
        /// </summary>
        public static string UniqueName = typeof(SettingsForm).FullName;

        #region Fields

        /// <summary>
        /// Formula text as last loaded from the "Formula" property or last saved; it is passed as
        /// the old value to ProcessValueChanged and set to null when an empty formula is saved.
        /// </summary>
        private string _Formula;

        /// <summary>
        /// Sibling document-type field form found in the same container; its Dirty flag makes
        /// Activate save first, and its OnFieldChanged event resets this control's cached state.
        /// </summary>
        protected DocumentTypeFieldForm _DocumentTypeInplaceForm;
        /// <summary>
        /// Polling timer, recreated on each ActivateRoutine; it stops once the field is ready and
        /// is restarted by Activate after a dirty document type is saved.
        /// </summary>
        private Timer _Timer;
        /// <summary>
        /// True once the editor or the not-supported notice has been built for the current field; a
        /// field change, a detected default value, a dirty save and Shutdown clear it so the next
        /// activation rebuilds.
        /// </summary>
        private bool _IsActivated;
        /// <summary>
        /// Set only when the field format is Int16, Int32, Double, Currency or DateTime;
        /// _ValidateFormula checks the formula text only while it is true.
        /// </summary>
        private bool _NumericValue;
        private CalculatedFieldControl _CalculatedFieldControl;

        /// <summary>
        /// Cached description of the edited attribute, resolved lazily by
        /// _GetAttributeDescriptionHolder and dropped when the field changes or the control shuts
        /// down.
        /// </summary>
        private IAttributeDescriptionHolder _CurrentAttributeDescriptionHolder;

        #endregion Fields

        #region Properties

        public override Icon FormIcon
        {
            get { return Resources.Image_Calculator; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Takes the first DocumentTypeFieldForm view in the container. If there is none, or it is
        /// not that type, no field-change handler is attached and Activate never saves on its
        /// behalf.
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            IInplaceFormView[] documentTypeFormViews = InplaceFormCollectionContainer.FindFormView(DocumentTypeFieldForm.UniqueName);
            if (documentTypeFormViews == null || documentTypeFormViews.Length == 0)
                return;
            IInplaceFormView documentTypeFormView = documentTypeFormViews[0];
            if (documentTypeFormView == null) return;
            _DocumentTypeInplaceForm = documentTypeFormView.InplaceForm as DocumentTypeFieldForm;
            if (_DocumentTypeInplaceForm != null)
            {
                _DocumentTypeInplaceForm.OnFieldChanged += _DocumentTypeInplaceForm_OnFieldChanged;
            }
        }

        /// <summary>
        /// The sibling form switched fields, so the cached attribute may be stale: forget it, mark
        /// the editor for rebuilding and request a category cache invalidation before the next
        /// build.
        /// </summary>
        private void _DocumentTypeInplaceForm_OnFieldChanged(object sender, DocumentTypeFieldForm.FieldChangedEventArgs e)
        {
            _IsActivated = false;
            _CurrentAttributeDescriptionHolder = null;
            _InvalidateCategoryCacheIfNeed = true;
        }

        public SettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The previous timer is stopped, unhooked and disposed before a new one is created, so
        /// repeated activations never leave two timers firing _Timer_Tick.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            if (_Timer != null)
            {
                _Timer.Stop();
                _Timer.Tick -= _Timer_Tick;
                _Timer.Dispose();
            }
            _Timer = new Timer();
            _Timer.Interval = 500;
            _Timer.Tick += _Timer_Tick;
            _Timer.Start();
        }

        /// <summary>
        /// GetExistance returns flags in the order of the OIDs passed: index 0 for the parent
        /// document type, index 1 for this field object. Each unsaved case shows a save prompt and
        /// leaves the timer running. When both exist but PropertyId or PropertyType is still
        /// missing, the tick does nothing and polling continues.
        /// </summary>
        void _Timer_Tick(object sender, EventArgs e)
        {
            bool[] saved = ObjectHolder.Session.ObjectDataManager.GetExistance(new OID[] { ObjectHolder.Parent.Id, ObjectHolder.Id });

            if (!saved[0])
            {
                // Each tick that finds an unsaved object shows the notice, reusing the one already
                // shown, and the timer keeps running.
                _CreateNotSupportDefaultFieldControl(Resources.SaveDocumentTypeText);

                return;
            }
            if (!saved[1])
            {
                _CreateNotSupportDefaultFieldControl(Resources.SaveFieldText);

                return;
            }
            // _GetAttributeDescriptionHolder can build the property tag only when both id and type
            // are present, so the timer stops here and the editor is built.
            if (ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId].Exists && ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType].Exists)
            {
                _Timer.Stop();
                ActivateControl();

                return;
            }
        }

        /// <summary>
        /// Reuses a NotSupportCalculatedFieldControl already in Controls when there is one, so
        /// repeated calls only change its text; otherwise it adds a new one that fills the panel.
        /// </summary>
        private void _CreateNotSupportDefaultFieldControl(string text)
        {
            NotSupportCalculatedFieldControl notSupport = Controls.OfType<NotSupportCalculatedFieldControl>().FirstOrDefault();
            if (notSupport == null)
            {
                notSupport = new NotSupportCalculatedFieldControl();
                Controls.Add(notSupport);
                notSupport.Dock = DockStyle.Fill;
            }
            notSupport.InfoLabel.Text = text;
        }

        /// <summary>
        /// If the sibling document-type form has unsaved edits, the object is saved first, and a
        /// failed save ends the call. After a successful save the category cache is flagged for
        /// invalidation and the timer restarts, so the build waits until the saved field exists. A
        /// field that already has a default value gets a notice instead of the editor.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            if (_DocumentTypeInplaceForm != null && _DocumentTypeInplaceForm.Dirty)
            {
                // With no ObjectSite, no save is attempted and the flow continues as if it had
                // succeeded.
                if (ObjectSite != null && ObjectSite.SaveObject() == ActionStatus.Failed) return;

                _InvalidateCategoryCacheIfNeed = true;
                _IsActivated = false;
                _Timer.Start();
                return;
            }

            _GetAttributeDescriptionHolder();

            if (_CurrentAttributeDescriptionHolder == null) return;

            string attrName = string.Empty;
            // A non-empty PropertyTag in the returned default-value entry means the parent defines
            // a default for this attribute. Controls are cleared first so a fresh notice replaces
            // any editor.
            if (!PropertyTag.IsEmpty(ObjectHolder.Session.ObjectDataManager.GetDefaultValueForField(ObjectHolder.Parent.Id, _CurrentAttributeDescriptionHolder.AttributeDescription.AttributeOID, out attrName).PropertyTag))
            {
                _IsActivated = false;
                Controls.Clear();
                _CreateNotSupportDefaultFieldControl(Resources.YouHaveSpecifiedDefaultValueText);
                return;
            }

            if (!_IsActivated)
            {
                ActivateControl();
            }
        }

        /// <summary>
        /// Called from the timer path and from Activate. It refreshes the category cache if that
        /// was requested, resolves the attribute, repeats the default-value check and builds the
        /// editor only when it is not already built.
        /// </summary>
        private void ActivateControl()
        {
            //обновляем информацию о видах (поля могли добавиться)
            _ValidateCategoryCache();

            _GetAttributeDescriptionHolder();

            if (_CurrentAttributeDescriptionHolder == null) return;

            string attrName = string.Empty;
            if (!PropertyTag.IsEmpty(ObjectHolder.Session.ObjectDataManager.GetDefaultValueForField(ObjectHolder.Parent.Id, _CurrentAttributeDescriptionHolder.AttributeDescription.AttributeOID, out attrName).PropertyTag))
            {
                _IsActivated = false;
                Controls.Clear();
                _CreateNotSupportDefaultFieldControl(Resources.YouHaveSpecifiedDefaultValueText);
                return;
            }

            if (!_IsActivated)
            {
                _CreateControlForAttribute();
            }
        }

        /// <summary>
        /// Tears down any previous editor, detaching its handlers before disposal, then uses the
        /// field's own format to decide whether a formula is allowed.
        /// </summary>
        private void _CreateControlForAttribute()
        {
            if (_CalculatedFieldControl != null)
            {
                _CalculatedFieldControl._FormulaTextBox.TextChanged -= _FormulaTextBox_TextChanged;
                _CalculatedFieldControl._ClearFormulaButton.Click -= _ClearFormulaButton_Click;
                _CalculatedFieldControl.Dispose();
                _CalculatedFieldControl = null;
            }

            Controls.Clear();
            // Reset so that only the DependsOn OIDs loaded below count as this field's current
            // dependencies.
            _AttributesCurrentDepends = new List<OID>();
            // Marked built in the non-numeric branch too, so the not-supported notice is not
            // rebuilt on every activation.
            _IsActivated = true;

            AttributeFormat attrFormat = _CurrentAttributeDescriptionHolder.Format;

            // Only these five formats get a formula editor; every other format shows the
            // not-supported notice and leaves _NumericValue false.
            if (attrFormat == AttributeFormat.Int16 || attrFormat == AttributeFormat.Int32 || attrFormat == AttributeFormat.Double
                || attrFormat == AttributeFormat.Currency || attrFormat == AttributeFormat.DateTime)
            {
                _Formula = string.Empty;
                _NumericValue = true;
                IObjectPropertyHolder formulaPropertyHolder = ObjectHolder["Formula"];
                if (formulaPropertyHolder != null && formulaPropertyHolder.Exists)
                {
                    // An absent Formula property leaves the formula empty.
                    _Formula = formulaPropertyHolder.StringValue;
                }

                // Maps each attribute that can be referenced from its display name to null for a
                // plain field, or to an array of sub-attribute names for a multi-value container.
                // Entries are sorted by name, and a repeated display name keeps the last entry.
                SortedDictionary<string, string[]> atributes = new SortedDictionary<string, string[]>();

                ICategoryDescriptionHolder category = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { ObjectHolder.Parent.Id })[0];
                if (category != null)
                {
                    IAttributeDescriptionHolder[] attributesHolders = category.Attributes;
                    if (attributesHolders != null && attributesHolders.Length > 0)
                    {
                        int iter = 0;
                        for (; iter < attributesHolders.Length; iter++)
                        {
                            // The field can't reference itself, and hidden attributes are left
                            // out.
                            if (_CurrentAttributeDescriptionHolder.Tag.IsEquals( attributesHolders[iter].Tag))
                                continue;
                            AttributeDescription2[] property = ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { attributesHolders[iter] });
                            if (property != null && property.Length > 0 && property[0].Hidden)
                                continue;

                            if (attributesHolders[iter].Format == AttributeFormat.Int32 ||
                                attributesHolders[iter].Format == AttributeFormat.Int16 ||
                                attributesHolders[iter].Format == AttributeFormat.Double ||
                                attributesHolders[iter].Format == AttributeFormat.Currency ||
                                attributesHolders[iter].Format == AttributeFormat.DateTime)
                            {
                                // Numeric and date attributes are offered for every numeric or
                                // date field format.
                                atributes[attributesHolders[iter].DisplayName] = null;
                            }
                            else if (attributesHolders[iter].Format == AttributeFormat.String || attributesHolders[iter].Format == AttributeFormat.StringMultiLine ||
                                attributesHolders[iter].Format == AttributeFormat.Text || attributesHolders[iter].Format == AttributeFormat.MultiString)
                            {
                                // String-like attributes are offered only when the edited field is
                                // Int16, Int32 or Double; for a Currency or DateTime field they
                                // are skipped.
                                if (_CurrentAttributeDescriptionHolder.Format != AttributeFormat.Currency && _CurrentAttributeDescriptionHolder.Format != AttributeFormat.DateTime)
                                {
                                    atributes[attributesHolders[iter].DisplayName] = null;
                                }
                            }
                            else if (attributesHolders[iter].Tag.IsContainerTag() && attributesHolders[iter].Tag.IsMultiValue() && attributesHolders[iter].ContainedCategory != null
                                && attributesHolders[iter].ContainedCategory.Attributes != null && attributesHolders[iter].ContainedCategory.Attributes.Length > 0)
                            {
                                // A multi-value container is offered with its visible numeric or
                                // date sub-attributes, and a container that has none of those is
                                // left out.
                                List<string> attribs = new List<string>();
                                IAttributeDescriptionHolder[] subAttributesHolders = attributesHolders[iter].ContainedCategory.Attributes;
                                int subIter = 0;
                                for (; subIter < subAttributesHolders.Length; subIter++)
                                {
                                    AttributeDescription2[] subProperty = ObjectHolder.Session.CategoriesManager.GetAttributesDescription2(new IAttributeDescriptionHolder[] { subAttributesHolders[subIter] });
                                    if (subProperty != null && subProperty.Length > 0 && subProperty[0].Hidden)
                                        continue;
                                    if (subAttributesHolders[subIter].Format == AttributeFormat.Int32 ||
                                        subAttributesHolders[subIter].Format == AttributeFormat.Int16 ||
                                        subAttributesHolders[subIter].Format == AttributeFormat.Double ||
                                        subAttributesHolders[subIter].Format == AttributeFormat.Currency ||
                                        subAttributesHolders[subIter].Format == AttributeFormat.DateTime)
                                    {
                                        attribs.Add(subAttributesHolders[subIter].DisplayName);
                                    }
                                }
                                if (attribs.Count > 0)
                                {
                                    atributes[attributesHolders[iter].DisplayName] = attribs.ToArray();
                                }
                            }
                        }
                    }
                }

                // The existing DependsOn OIDs become the baseline that _ValidateFormula compares
                // new dependencies against.
                IObjectPropertyHolder dependsOnPropertyHolder = ObjectHolder[CalculatedField.Attributes.DependsOn.Tag];
                if (dependsOnPropertyHolder != null && dependsOnPropertyHolder.Exists)
                {
                    OID[] oids = dependsOnPropertyHolder.OIDs;
                    _AttributesCurrentDepends.AddRange(oids);
                }

                _CalculatedFieldControl = new CalculatedFieldControl(_Formula, atributes);
                Controls.Add(_CalculatedFieldControl);
                _CalculatedFieldControl.Dock = DockStyle.Fill;
                _CalculatedFieldControl._FormulaTextBox.TextChanged += _FormulaTextBox_TextChanged;
                // These handlers are detached in the teardown at the top of this method and before
                // disposal.
                _CalculatedFieldControl._ClearFormulaButton.Click += _ClearFormulaButton_Click;
            }
            else
            {
                _NumericValue = false;
                _CreateNotSupportDefaultFieldControl(Resources.NotSupportCalculatedValueText);
            }
        }

        /// <summary>
        /// Invalidates the parent's cached category once per request; the flag starts true, so the
        /// first build always refreshes.
        /// </summary>
        private void _ValidateCategoryCache()
        {
            if (_InvalidateCategoryCacheIfNeed)
            {
                ObjectHolder.Session.CategoriesManager.InvalidateCache(new OID[] { ObjectHolder.Parent.Id });
                _InvalidateCategoryCacheIfNeed = false;
            }
        }

        /// <summary>
        /// Resolves only when nothing is cached. It leaves the holder null when the category is
        /// missing or PropertyId or PropertyType is not yet set, and callers treat null as not
        /// ready.
        /// </summary>
        private void _GetAttributeDescriptionHolder()
        {
            if (_CurrentAttributeDescriptionHolder == null)
            {
                ICategoryDescriptionHolder category = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { ObjectHolder.Parent.Id })[0];
                if (category == null) return;
                if (!ObjectHolder[PropertyTags.PropertyId].Exists || !ObjectHolder[PropertyTags.PropertyType].Exists)
                    return;

                short attributeId = ObjectHolder[PropertyTags.PropertyId].ShortValue;
                short propertyType = ObjectHolder[PropertyTags.PropertyType].ShortValue;
                // The attribute is looked up by a tag built from the stored id and type; for
                // example, id 5 with type 3 looks up category[{Id = 5, Type = 3}].
                TPropertyTag propertyTag = new TPropertyTag() { Id = attributeId, Type = propertyType };
                _CurrentAttributeDescriptionHolder = category[propertyTag];
            }
        }

        /// <summary>
        /// Saving is blocked when the formula fails validation; reading this property also
        /// recomputes the dependency diff that SaveCompleted applies.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                return base.CanSave && _ValidateFormula();
            }
        }

        private void _ClearFormulaButton_Click(object sender, EventArgs e)
        {
            // Clearing the text fires TextChanged, which records the formula as deleted.
            _CalculatedFieldControl._FormulaTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Clears any previous error, then reports the edit to the base control; an empty box is
        /// recorded as deleting the Formula property rather than as setting it to an empty string.
        /// </summary>
        private void _FormulaTextBox_TextChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_CalculatedFieldControl._FormulaTextBox, string.Empty);
            if (!string.IsNullOrEmpty(_CalculatedFieldControl._FormulaTextBox.Text))
                ProcessValueChanged(CalculatedField.Attributes.Formula.Tag, _Formula, _CalculatedFieldControl._FormulaTextBox.Text);
            else
                ProcessValueDeleted(CalculatedField.Attributes.Formula.Tag);
        }

        private bool _ValidateFormula()
        {
            // Returns true without checking anything when no editor exists or the box is empty.
            if (_CalculatedFieldControl == null) return true;

            bool result = true;

            string testedText = _CalculatedFieldControl._FormulaTextBox.Text;

            if (string.IsNullOrEmpty(testedText))
            {
                return true;
            }
            if (_NumericValue)
            {
                int startIndex, endIndex;
                string contents = string.Empty;

                string tempFormula = testedText;
                List<string> errors = new List<string>();
                // Checks that double quotes pair up. Each pass cuts the text after an opening
                // quote and looks for its closing quote. For "A" + "B the first pass takes A and
                // leaves  + "B; the second finds an opening quote with no closing one and reports
                // the remainder B.
                while (true)
                {
                    startIndex = tempFormula.IndexOf(@"""");
                    if (startIndex == -1) break;

                    startIndex = startIndex + 1;

                    tempFormula = tempFormula.Substring(startIndex);

                    endIndex = tempFormula.IndexOf(@"""");

                    if (endIndex == -1)
                    {
                        _ErrorProvider.SetError(_CalculatedFieldControl._FormulaTextBox, string.Format(Resources.MissingClosingQuotationMarkErrorText, tempFormula));
                        // A padding of -20 places the error icon over the right edge of the text
                        // box instead of beside it.
                        _ErrorProvider.SetIconPadding(_CalculatedFieldControl._FormulaTextBox, -20);

                        return false;
                    }
                    contents = tempFormula.Substring(0, endIndex);
                    errors.Add(contents);
                    endIndex = endIndex + 1;
                    tempFormula = tempFormula.Substring(endIndex);
                }


                using (ICalculatedFieldsManager calculatedFieldManager = (ICalculatedFieldsManager)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("CalculatedFields", typeof(ICalculatedFieldsManager).FullName))
                {
                    try
                    {
                        // The external module checks the formula for this field and returns the
                        // OIDs it depends on, or throws with a message that is shown as the error.
                        // The manager is disposed after the call.
                        OID[] attributesDepends = calculatedFieldManager.TestFormulaForCalculatedField(ObjectHolder.Parent.Id, _CurrentAttributeDescriptionHolder.Tag, testedText);
                        _AttributesForAddDepends.Clear();
                        _AttributesForDeleteDepends.Clear();
                        _AttributesForAddDepends.AddRange(attributesDepends);
                        // Turns the new dependency set into a diff against the current one; for
                        // example, current {A, B} and formula dependencies {B, C} leave add {C}
                        // and delete {A}.
                        if (_AttributesCurrentDepends != null && _AttributesCurrentDepends.Count > 0)
                        {
                            _AttributesForDeleteDepends = new List<OID>();
                            for (int iter = 0; iter < _AttributesCurrentDepends.Count; iter++)
                            {
                                if (_AttributesForAddDepends.Contains(_AttributesCurrentDepends[iter])) //если свойство уже есть в "дерективе" объекта, тогда удаляем его из "списка для дабавления".
                                    _AttributesForAddDepends.Remove(_AttributesCurrentDepends[iter]);
                                else
                                    _AttributesForDeleteDepends.Add(_AttributesCurrentDepends[iter]); //иначе - добавляем в свойство с удаляемыми
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A rejected formula empties both pending lists, so a later SaveCompleted
                        // adds or removes no dependencies.
                        result = false;

                        _AttributesForAddDepends.Clear();
                        _AttributesForDeleteDepends.Clear();

                        _ErrorProvider.SetError(_CalculatedFieldControl._FormulaTextBox, ex.Message);
                        _ErrorProvider.SetIconPadding(_CalculatedFieldControl._FormulaTextBox, -20);
                    }
                }
            }

            return result;
        }

        private ErrorProvider _ErrorProvider = new ErrorProvider();
        /// <summary>
        /// Pending dependency changes computed by _ValidateFormula, then applied and cleared by
        /// SaveCompleted.
        /// </summary>
        private List<OID> _AttributesForAddDepends = new List<OID>();
        /// <summary>
        /// Dependencies the field has as of the last load or save.
        /// </summary>
        private List<OID> _AttributesCurrentDepends = new List<OID>();
        private List<OID> _AttributesForDeleteDepends = new List<OID>();
        /// <summary>
        /// Starts true so that the first ActivateControl invalidates the parent category cache.
        /// </summary>
        private bool _InvalidateCategoryCacheIfNeed = true;

        /// <summary>
        /// Writes the dependency diff after a save. An empty formula removes every current
        /// DependsOn child and empties all lists. Otherwise pending additions and deletions are
        /// written as DependsOn children and mirrored into _AttributesCurrentDepends, so the next
        /// diff starts from what is stored.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            if (_CalculatedFieldControl == null) return;//не для всех атрибутов формулы доступны

            if (string.IsNullOrEmpty(_CalculatedFieldControl._FormulaTextBox.Text))
            {
                _Formula = null;
                if (_AttributesCurrentDepends != null && _AttributesCurrentDepends.Count > 0)
                {
                    ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, CalculatedField.Attributes.DependsOn.Tag, _AttributesCurrentDepends.ToArray());
                }
                _AttributesCurrentDepends.Clear();
                _AttributesForAddDepends.Clear();
                _AttributesForDeleteDepends.Clear();
                return;
            }


            // The saved text becomes the old value for later change reports.
            _Formula = _CalculatedFieldControl._FormulaTextBox.Text;
            if (_AttributesForAddDepends.Count > 0)
            {
                ObjectHolder.Session.ObjectDataManager.AddChildren(ObjectHolder.Id, CalculatedField.Attributes.DependsOn.Tag, _AttributesForAddDepends.ToArray());
                _AttributesCurrentDepends.AddRange(_AttributesForAddDepends);
            }
            if (_AttributesForDeleteDepends != null && _AttributesForDeleteDepends.Count > 0)
            {
                ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, CalculatedField.Attributes.DependsOn.Tag, _AttributesForDeleteDepends.ToArray());
                for (int iter = 0; iter < _AttributesForDeleteDepends.Count; iter++)
                {
                    _AttributesCurrentDepends.Remove(_AttributesForDeleteDepends[iter]);
                }
            }

            _AttributesForAddDepends.Clear();
            _AttributesForDeleteDepends.Clear();
        }

        #endregion Methods

        /// <summary>
        /// Returns to the unbuilt state: the timer is detached and disposed, every dependency list
        /// is emptied and the editor is disposed before the base shutdown runs.
        /// </summary>
        public override void Shutdown()
        {
            _IsActivated = false;
            _CurrentAttributeDescriptionHolder = null;
            if (_Timer != null)
            {
                _Timer.Tick -= _Timer_Tick;
                _Timer.Stop();
                _Timer.Dispose();
            }

            if (_AttributesForAddDepends != null && _AttributesForAddDepends.Count > 0)
                _AttributesForAddDepends.Clear();

            if (_AttributesCurrentDepends != null && _AttributesCurrentDepends.Count > 0)
                _AttributesCurrentDepends.Clear();

            if (_AttributesForDeleteDepends != null && _AttributesForDeleteDepends.Count > 0)
                _AttributesForDeleteDepends.Clear();
            if (_CalculatedFieldControl != null)
            {
                _CalculatedFieldControl.Dispose();
                _CalculatedFieldControl = null;
            }
            base.Shutdown();
        }

        /// <summary>
        /// Adds no actions of its own and passes every action to the base control.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
