/*
 * Edits an employee–signer record as a document card. Activation reads the record's current
 * display name and re-subscribes the field-change handler; whenever the employee or signer field
 * changes and both hold values, the handler looks up both objects' display names, joins them as
 * "employee - signer" and submits that through ProcessValueChanged. CanSave adds two checks on top
 * of the base card: employee and signer must differ, and no record in the employee-signer
 * dictionary may already hold the same pair. A failed check shows a warning box and blocks saving.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;


namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    /// <summary>
    /// These attributes hide the form from the designer's property browser and toolbox.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class EmployeeSignerRecordForm : DocumentCardInplaceForm
    {
        /// <summary>
        /// Уникальное имя формы 
        /// </summary>
        public static readonly string UniqName = typeof(EmployeeSignerRecordForm).ToString();

        /// <summary>
        /// Display name read at activation and passed as the old value on every rebuild; it is not
        /// reassigned afterwards, so each rename until the next activation reports the
        /// activation-time name as previous.
        /// </summary>
        private string _CurrentName;

        private IContainer components;

        /// <summary>
        /// Конструктор
        /// </summary>
        public EmployeeSignerRecordForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Переопределение свойства уникального имени формы 
        /// </summary>
        protected override string FormUniqueName
        {
            // The type's full name, the same string EmployeeSignerRecordFormInfo exposes as its
            // UniqueName.
            get { return UniqName; }
        }

        /// <summary>
        /// Иконка формы.
        /// </summary>
        public override Icon FormIcon
        {
            get
            {
                return Resource.icon_EmployeeSignerRecordForm;
            }
            set
            {
 
            }
        }

        /// <summary>
        /// Процедура активации формы.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            // Reset first so a record with no display name starts from an empty string instead of
            // a name kept from an earlier activation.
            _CurrentName = string.Empty;
            IObjectPropertyHolder nameProperty = ObjectHolder[PropertyTags.DisplayName];
            if (nameProperty != null && nameProperty.Exists)
            {
                this._CurrentName = nameProperty.StringValue;
            }
            // Removing the handler before adding it keeps repeated activations from subscribing it
            // twice, which would rebuild the name once per extra subscription.
            _UnadviceEvents();
            _AdviceEvents();
        }

        protected virtual void _AdviceEvents()
        {
            this.AfterFieldChanged += DocumentForm_AfterFieldChanged;
        }

        protected virtual void _UnadviceEvents()
        {
            this.AfterFieldChanged -= DocumentForm_AfterFieldChanged;
        }

        protected virtual void DocumentForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
        {
            // реагируем только на изменения полей
            if (e.DocumentCardField != null && e.DocumentCardField.Attribute != null)
            {
                // Only the employee and signer attributes matter; any other field, or a change
                // with no card field or attribute, is ignored.
                DS.TPropertyTag tag = e.DocumentCardField.Attribute.Tag;

                if (tag.IsEquals(EmployeeSigner.Attributes.EmployeeSigner.Tag) ||
                    tag.IsEquals(EmployeeSigner.Attributes.Employee.Tag))
                {
                    IDocumentCardGridField signerField =
                        Fields[EmployeeSigner.Attributes.EmployeeSigner.Tag];
                    IDocumentCardGridField employeeField =
                        Fields[EmployeeSigner.Attributes.Employee.Tag];

                    // The name is rebuilt only when both fields are filled; clearing either leaves
                    // the display name as it is.
                    if (signerField != null && !signerField.Empty &&
                        employeeField != null && !employeeField.Empty)
                    {
                        // Values are cast straight to DS.OID, so a value of another type throws
                        // InvalidCastException here.
                        DS.OID signerProperty = (DS.OID) signerField.Value;
                        DS.OID employeeProperty = (DS.OID) employeeField.Value;
                        string signerName = Session.GetObjectDisplayName(signerProperty);
                        string employeeName = Session.GetObjectDisplayName(employeeProperty);
                        // Employee comes first: employee named A and signer named B give "A - B".
                        string newName = string.Format("{0} - {1}", employeeName, signerName);
                        ProcessValueChanged(PropertyTags.DisplayName, _CurrentName, newName);
                    }
                }
            }
        }

        public override bool CanSave
        {
            get
            {
                // A base refusal returns at once, so no check below runs and no message is shown.
                bool canSave = base.CanSave;
                if (!canSave)
                {
                    return canSave;
                }

                // The checks run only while the form is activated; otherwise the getter returns
                // true.
                if (Activated)
                {
                    // проверяем значения обязательных полей
                    IDocumentCardGridField signerField =
                        Fields[EmployeeSigner.Attributes.EmployeeSigner.Tag];
                    IDocumentCardGridField employeeField =
                        Fields[EmployeeSigner.Attributes.Employee.Tag];


                    // With either field empty the getter falls through to true.
                    if (signerField != null && !signerField.Empty &&
                        employeeField != null && !employeeField.Empty)
                    {
                        DS.OID signer = (DS.OID) signerField.Value;
                        DS.OID employee = (DS.OID) employeeField.Value;
                        if (signer.IsEquals(employee))
                        {
                            // сотрудники не должны совпадать
                            MessageBox.Show(Parent, Resource.MustSelectDifferentUsers, Resource.ErrorOccured,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }

                        // проверяем, может объект с такими параметрами уже был создан
                        DS.OID[] objects;
                        // Fetches every record OID under the dictionary's Records attribute, then
                        // reads their employee and signer properties in one batch call.
                        objects = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(EmployeeSignerDictionary.ObjectID,
                                                                                                       EmployeeSignerDictionary.Attributes.Records.Tag);
                        
                        if (objects != null && objects.Length > 0)
                        {
                            DS.ObjectProperty[][] props;
                            props = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(objects,
                                                                               EmployeeSigner.Attributes.Employee
                                                                                             .Tag,
                                                                               EmployeeSigner.Attributes.EmployeeSigner
                                                                                             .Tag);
                            // Rows are matched to objects by index, so a count mismatch skips the
                            // duplicate check entirely.
                            if (props != null && props.Length == objects.Length)
                            {
                                for (int i = 0; i < objects.Length; i++)
                                {
                                    DS.OID objEmployee, objSigner;
                                    // A row is compared only if it has exactly two properties in
                                    // the requested order, employee then signer; any other row is
                                    // skipped, not treated as a match.
                                    if (props[i] != null && props[i].Length == 2 &&
                                        props[i][0].PropertyTag.IsEquals(EmployeeSigner.Attributes.Employee.Tag) &&
                                        props[i][1].PropertyTag.IsEquals(
                                            EmployeeSigner.Attributes.EmployeeSigner.
                                                Tag))
                                    {
                                        // Example: an existing row with employee E1 and signer S1
                                        // blocks saving E1 with S1, but not E1 with S2.
                                        objEmployee = props[i][0].Value.GetoidVal();
                                        objSigner = props[i][1].Value.GetoidVal();
                                        // сравниваем
                                        if (objEmployee.IsEquals(employee) && objSigner.IsEquals(signer))
                                        {
                                            // запись уже существует
                                            MessageBox.Show(Parent, Resource.RecordHasAlreadyBeenCreated,
                                                            Resource.ErrorOccured, MessageBoxButtons.OK,
                                                            MessageBoxIcon.Warning);
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when not activated, when a field is empty, when the dictionary has no
                // records, or when no record holds the same pair.
                return true;
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // Adds nothing; every action is handled by the base form.
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Освобождение ресурсов.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, before the base form
            // releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the component container and sets font-based scaling; no controls are added
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

    }
}
