/*
 * A properties form for a record that ties a document type to a notification message template, a
 * notification type and a "use by default" flag. ActivateRoutine reads the stored attribute values
 * from ObjectHolder into the editors, keeps a copy of each as the initial value, fills the
 * notification type list and only then subscribes the change handlers. Each handler passes the
 * attribute tag, the initial value and the new value to ProcessValueChanged. CanSave checks the
 * required fields and, when the flag is set, looks for other default records with the same
 * document type and notification type. SaveRoutine builds the display name, and SaveCompleted
 * makes the saved values the new baseline.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema;
using Attributes = Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.TemplateMessageOfNotificationsForDocumentType.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EmailNotifications.Plugin
{
    /// <summary>
    /// Форма: Шаблон сообщения уведомлений для вида документа
    /// <para ><inheritdoc/></para>
    /// </summary>
    public partial class TemplateMessageOfNotificationsForDocumentTypeForm : BasePropertiesControl
    {
        /// <summary>
        /// The full type name is the form key, returned both by FormUniqueName and by
        /// IExtensionContextInfo.UniqueName in the info class.
        /// </summary>
        public static string UniqueName = typeof(TemplateMessageOfNotificationsForDocumentTypeForm).FullName;

        /// <summary>
        /// Display name as last loaded or saved; SaveRoutine compares the generated name against it
        /// to decide whether to write.
        /// </summary>
        private string _CurrentName;

        /// <summary>
        /// Last loaded or saved values, passed to ProcessValueChanged as the baseline each handler
        /// compares the edited value against.
        /// </summary>
        private DS.OID _InitialDocumentType;
        private DS.OID _InitialTemplateMessage;
        private int _InitialTypeNotification;
        private bool _InitialUseDefault;
        /// <summary>
        /// Maps each localized notification text to the integer stored in the TypeOfNotification
        /// attribute (1 to 4). The four resource texts must differ, because a duplicate key makes
        /// this initializer throw when the form is constructed.
        /// </summary>
        private Dictionary<string,int> _NotificationTypesDict = new Dictionary<string, int> 
        { 
            { Resource.UponReceiptOfAnTaskText, 1 },
            { Resource.AsTheDueDateApproachesText, 2 },
            { Resource.UponExpiryOfTheTaskText, 3 },
            { Resource.WhenCreatingDocumentInFolderText, 4 }
        };

        /// <summary>
        /// One provider serves all editors: CanSave sets the "required" marks and each change
        /// handler clears the mark on its own control.
        /// </summary>
        private ErrorProvider _ErrorProvider = new ErrorProvider();

        public TemplateMessageOfNotificationsForDocumentTypeForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get { return TemplateMessageOfNotificationsForDocumentTypeForm.UniqueName; }
        }

        /// <summary>
        /// Активация компонентов.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Reset on every activation; if the object has no display name, it stays empty and
            // SaveRoutine always writes the generated name.
            _CurrentName = string.Empty;

            //Название
            var nameHolder = ObjectHolder[PropertyTags.DisplayName];
            if (nameHolder != null && nameHolder.Exists)
            {
                _CurrentName = nameHolder.StringValue;
            }

            // Атрибут Вид документа (ссылка на словарь видов документов)
            var docTypeDescr = ObjectHolder.Category[Attributes.DocumentType.Tag];
            // If the category does not define the attribute, the editor is left unconfigured but
            // the stored value is still loaded below.
            if (docTypeDescr != null)
            {
                _DocumentType.Attribute = docTypeDescr;
                _DocumentType.DictionaryContainerContents = JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
                _DocumentType.DictionaryContainerHierarchy = JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
                _DocumentType.DictionaryOID = JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeDictionary.Object.OID;
                _DocumentType.DisplayAttributeTag = PropertyTags.DisplayName;
            }

            // Шаблон сообщения	(ссылка на словарь шаблонов сообщений)
            var templateMessageDescr = ObjectHolder.Category[Attributes.MessageTemplateForNotification.Tag];
            if (templateMessageDescr != null)
            {
                _MessageTemplate.Attribute = templateMessageDescr;
                _MessageTemplate.DictionaryOID = MessageTemplatesForNotifications.Objects.MessageTemplatesForNotificationsDictionaryOID;
                // Templates are shown in the picker by their message subject rather than by
                // display name.
                _MessageTemplate.DisplayAttributeTag = JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT;
            }

            // Baselines are cleared before loading, so an attribute the object lacks starts from
            // the default rather than from a value left by an earlier activation.
            _InitialDocumentType = default(DS.OID);
            _InitialTemplateMessage = default(DS.OID);
            _InitialTypeNotification = 0;
            _UseDefaultCheckBox.Checked = _InitialUseDefault = false;

            // Заполняем значения c учетом ранее сохраненных
            var docTypeHolder = ObjectHolder[Attributes.DocumentType.Tag];
            if (docTypeHolder != null && docTypeHolder.Exists)
            {
                // The chained assignment shows the stored OID and records it as the baseline in
                // one step.
                _DocumentType.Value =  _InitialDocumentType = docTypeHolder.OID;
            }

            var templateMessageHolder = ObjectHolder[Attributes.MessageTemplateForNotification.Tag];
            if (templateMessageHolder != null && templateMessageHolder.Exists)
            {
                _MessageTemplate.Value = _InitialTemplateMessage = templateMessageHolder.OID;
            }

            var typeNotificationHolder = ObjectHolder[Attributes.TypeOfNotification.Tag];
            if (typeNotificationHolder != null && typeNotificationHolder.Exists)
            {
                 // Only the baseline is set here; the combo box selection is derived from it in
                 // the loop below.
                 _InitialTypeNotification = typeNotificationHolder.IntValue;
            }

            var useDefaultHolder = ObjectHolder[Attributes.UseDefaultForSending.Tag];
            if (useDefaultHolder != null && useDefaultHolder.Exists)
            {
                _UseDefaultCheckBox.Checked =
                _InitialUseDefault = useDefaultHolder.BoolValue;
            }

            // -1 means no list entry matched the stored value (for example 0 when the attribute is
            // absent), so nothing is selected and CanSave will report the field as required.
            int initValue = -1;
            _TypeNotificationComboBox.Items.Clear();
            foreach (KeyValuePair<string,int> pair in _NotificationTypesDict)
            {
                var typeNotificationItem = new TypeNotificationItem(pair.Key, pair.Value);
                
                int i = _TypeNotificationComboBox.Items.Add(typeNotificationItem);
                // For a stored value of 3, the index returned by Add for the item built from value
                // 3 becomes the selection.
                if(pair.Value == _InitialTypeNotification)
                {
                    initValue = i;
                }
            }

            if (initValue != -1)
            {
                _TypeNotificationComboBox.SelectedIndex = initValue;
            }
            // Subscribing only after all values are loaded keeps the programmatic assignments
            // above from reaching the change handlers.
            _AdviseOnEvents();
        }

        private void _AdviseOnEvents()
        {
            _UseDefaultCheckBox.CheckedChanged   += _UseDefaultCheckBox_CheckedChanged;
            _TypeNotificationComboBox.SelectedIndexChanged += _TypeNotificationComboBox_SelectedIndexChanged;
            _MessageTemplate.OnValueChanged += _MessageTemplate_OnValueChanged;
            _DocumentType.OnValueChanged += _DocumentType_OnValueChanged;
            
        }

        private void _DocumentType_OnValueChanged(object sender, EventArgs e)
        {
            // Clears any "required" mark left by CanSave as soon as the user picks a value.
            _ErrorProvider.SetError(_DocumentType, string.Empty);
            // A cleared picker (null value) is not forwarded to ProcessValueChanged.
            if (_DocumentType.Value != null)
            {
                ProcessValueChanged(Attributes.DocumentType.Tag, _InitialDocumentType, (DS.OID)_DocumentType.Value);
            }
        }

        private void _MessageTemplate_OnValueChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_MessageTemplate, string.Empty);
            if (_MessageTemplate.Value != null)
            {
                ProcessValueChanged(Attributes.MessageTemplateForNotification.Tag, _InitialTemplateMessage, (DS.OID)_MessageTemplate.Value);
            }
        }

        private void _TypeNotificationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ErrorProvider.SetError(_TypeNotificationComboBox, string.Empty);
            // SelectedItem is null when the selection is cleared, in which case nothing is
            // forwarded.
            var item = _TypeNotificationComboBox.SelectedItem as TypeNotificationItem;

            if (item != null)
            {
                var value = item.Value;
                ProcessValueChanged(Attributes.TypeOfNotification.Tag, _InitialTypeNotification, value);
            }
        }

        private void _UseDefaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // No error is cleared here because CanSave never marks the check box.
            ProcessValueChanged(Attributes.UseDefaultForSending.Tag, _InitialUseDefault, _UseDefaultCheckBox.Checked);
        }

        /// <summary>
        /// Вызов сохранения.
        /// </summary>
        protected override void SaveRoutine()
        {
            base.SaveRoutine();

            // Relies on CanSave having already rejected an empty document type and an empty
            // notification type selection; otherwise these casts would fail.
            var id = (DS.OID)_DocumentType.Value;

            var typeNotificationItem = (TypeNotificationItem)_TypeNotificationComboBox.SelectedItem;
            var typeNotification = typeNotificationItem.DisplayName;

            // The name joins the document type's display name and the notification text, e.g. a
            // type named "Contract" gives "Contract - " followed by the selected notification
            // text.
            var displayName = string.Format("{0} - {1}", ObjectHolder.Session.GetObjectDisplayName(id), typeNotification);

            // The name is written when none was loaded or when it differs from the loaded one; an
            // identical name is not written again.
            if (string.IsNullOrEmpty(_CurrentName))
            {
                ObjectHolder[PropertyTags.DisplayName].StringValue = displayName;
            }
            else
            {
                // Если название изменилось, записываем новое.
                if (_CurrentName.CompareTo(displayName) != 0)
                {
                    ObjectHolder[PropertyTags.DisplayName].StringValue = displayName;
                }
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // The values just saved become the baseline for later change tracking.
            _InitialDocumentType = (DS.OID)_DocumentType.Value;
            _InitialTemplateMessage = (DS.OID)_MessageTemplate.Value;
            _InitialUseDefault = _UseDefaultCheckBox.Checked;
            
            var item = _TypeNotificationComboBox.SelectedItem as TypeNotificationItem;

            if (item != null)
            {
                _InitialTypeNotification = item.Value;
            }

            // Reloads the name SaveRoutine may have written, so the next save compares against it.
            var holder = ObjectHolder[PropertyTags.DisplayName];
            if (holder != null && holder.Exists)
            {
                _CurrentName = holder.StringValue;
            }
        }

        public override bool CanSave
        {
            get
            {
                // The checks run in order and the first failure returns false, so only one field
                // is marked per call.
                if (_DocumentType.Value == null)
                {
                    _ErrorProvider.SetError(_DocumentType, Resource.RequiredField);
                    // A negative padding moves the error icon over the editor by that many pixels
                    // (60 here, 40 for the combo box).
                    _ErrorProvider.SetIconPadding(_DocumentType, -60);
                    return false;
                }

                if (_MessageTemplate.Value == null)
                {
                    _ErrorProvider.SetError(_MessageTemplate, Resource.RequiredField);
                    _ErrorProvider.SetIconPadding(_MessageTemplate, -60);
                    return false;
                }

                if (_TypeNotificationComboBox.SelectedIndex == -1)
                {
                    _ErrorProvider.SetError(_TypeNotificationComboBox, Resource.RequiredField);
                    _ErrorProvider.SetIconPadding(_TypeNotificationComboBox, -40);
                    return false; 
                }

                // Only one record may be the default for a given document type and notification
                // type pair, so a checked flag triggers a search for conflicting records.
                if (_UseDefaultCheckBox.Checked)
                {
                    var docTypeOID = (DS.OID)_DocumentType.Value;
                    var typeNotificationItem = (TypeNotificationItem)_TypeNotificationComboBox.SelectedItem;
                    var typeNotificationValue = typeNotificationItem.Value;

                    // Each condition is wrapped in its own AND table restriction and the three are
                    // ANDed together: same document type, same notification type, and the default
                    // flag true.
                    var docTypeOidRestriction = new PropertyRestrictionHelper(TemplateMessageOfNotificationsForDocumentType.Attributes.DocumentType.Tag, docTypeOID, DS.relopEQ.ConstVal);
                    var firstStageRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, docTypeOidRestriction);

                    var typeNotificationRestriction = new PropertyRestrictionHelper(TemplateMessageOfNotificationsForDocumentType.Attributes.TypeOfNotification.Tag, typeNotificationValue, DS.relopEQ.ConstVal);
                    var secondStageRestriction =  new TableRestrictionHelper(DS.resAND.ConstVal, typeNotificationRestriction);

                    var useDefaultRestriction = new PropertyRestrictionHelper(TemplateMessageOfNotificationsForDocumentType.Attributes.UseDefaultForSending.Tag, true, DS.relopEQ.ConstVal);
                    var thirdStageRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, useDefaultRestriction);

                    var restrictionAll = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { firstStageRestriction, secondStageRestriction, thirdStageRestriction });

                    // Searches the Records children of the notification dictionary object with the
                    // combined restriction.
                    var oids = ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { NotificationDictionary.Objects.NotificationDictionaryOID }, new DS.TPropertyTag[] { NotificationDictionary.Attributes.Records.Tag }, restrictionAll);

                    if (oids != null && oids.Length > 0)
                    {
                        // A single match that is this very object is the record being re-saved,
                        // not a conflict.
                        if (oids.Length == 1 && oids[0].IsEquals(ObjectHolder.Id))
                        {
                            return base.CanSave;
                        }
                        // Otherwise the first matching record's OID is put into the error text,
                        // shown to the user, and saving is refused.
                        Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(new JalmeZoException(string.Format(Resource.UseDefaultSaveErrorText, oids[0].ToStringRepresentation())), Resource.SaveCaption);
                        return false;
                    }
                }
                return base.CanSave;
            }
        }

        /// <summary>
        /// Undoes exactly the subscriptions made in _AdviseOnEvents.
        /// </summary>
        private void _UnAdviseOnEvents()
        {
            _UseDefaultCheckBox.CheckedChanged -= _UseDefaultCheckBox_CheckedChanged;
            _TypeNotificationComboBox.SelectedIndexChanged -= _TypeNotificationComboBox_SelectedIndexChanged;
            _MessageTemplate.OnValueChanged -= _MessageTemplate_OnValueChanged;
            _DocumentType.OnValueChanged -= _DocumentType_OnValueChanged;
        }

        /// <summary>
        /// Завершение.
        /// </summary>
        public override void Shutdown()
        {
            // Handlers are detached before the base shutdown so no change events reach this form
            // afterwards.
            _UnAdviseOnEvents();
            base.Shutdown();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Adds no actions of its own; all actions are handled by the base control.
            base.ActionPerform(actionUniqueName);
        }
    }

    /// <summary>
    /// Информационная структура формы: Шаблон сообщения уведомлений для вида документа
    /// </summary>
    public class TemplateMessageOfNotificationsForDocumentTypeFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region Члены IFormInfo

        /// <summary>
        /// Registers the form as an in-place form with normal priority.
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        #endregion

        #region Члены IFormInfo

        public IForm CreateInstance()
        {
            // Each call returns a new, not yet activated form.
            return new TemplateMessageOfNotificationsForDocumentTypeForm();
        }

        #endregion

        #region Члены ICloneable

        public IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region Члены IExtensionContextInfo

        string IExtensionContextInfo.UniqueName
        {
            get { return TemplateMessageOfNotificationsForDocumentTypeForm.UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.RecordFormName; }
        }

        public string Description
        {
            get { return Resource.RecordFormName; }
        }

        public string[] CategoryNames
        {
            get
            {
                // This category name links the form to records of the template message category.
                return new string[] { "JalmeZo.Email notifications.Template message of notifications for document type" };
            }
        }
        #endregion

        #region Члены IExtensionContextInfo

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        #endregion

        #region Члены ICommandsInfo

        public IActionInfo[] ActionInfos
        {
            get
            {
                System.Collections.Generic.List<IActionInfo> actionInfos = new System.Collections.Generic.List<IActionInfo>();
                // Exposes only the standard property-control actions, copied into a new array on
                // each call.
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                return actionInfos.ToArray();
            }
        }

        #endregion

        #region Члены IExtensionContextInfo

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Combo box entry pairing the shown text with the integer written to TypeOfNotification.
    /// </summary>
    internal class TypeNotificationItem
    {
        public TypeNotificationItem(string displayName, int value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public string DisplayName { get; private set; }
        public int Value { get; private set; }

        /// <summary>
        /// The combo box calls ToString to render items, so this decides the visible text.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
