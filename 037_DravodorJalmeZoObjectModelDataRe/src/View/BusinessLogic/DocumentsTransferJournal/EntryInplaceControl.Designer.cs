namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentsTransferJournal
{
    partial class EntryInplaceControl
    {
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryInplaceControl));
            this._SplitContainer_Dates = new System.Windows.Forms.SplitContainer();
            this._DateTimePicker_AcquireDate = new System.Windows.Forms.DateTimePicker();
            this._Label_AcquireDate = new System.Windows.Forms.Label();
            this._DateTimePicker_ReturnDate = new System.Windows.Forms.DateTimePicker();
            this._Label_ReturnDate = new System.Windows.Forms.Label();
            this._SplitContainer_Employees = new System.Windows.Forms.SplitContainer();
            this._Label_RecieverEmployee = new System.Windows.Forms.Label();
            this._ObjectReferenceValueEditor_Employee = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._TextBox_SenderEmployee = new System.Windows.Forms.TextBox();
            this._Label_SenderEmployee = new System.Windows.Forms.Label();
            this._SplitContainer_DepartmentAndTypeOfDocument = new System.Windows.Forms.SplitContainer();
            this._TextBox_Department = new System.Windows.Forms.TextBox();
            this._Label_Department = new System.Windows.Forms.Label();
            this._Label_TypeOfDocument = new System.Windows.Forms.Label();
            this._ObjectReferenceValueEditor_DocumentsType = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._TextBox_Note = new System.Windows.Forms.TextBox();
            this._Label_Note = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._SplitContainer_Dates.Panel1.SuspendLayout();
            this._SplitContainer_Dates.Panel2.SuspendLayout();
            this._SplitContainer_Dates.SuspendLayout();
            this._SplitContainer_Employees.Panel1.SuspendLayout();
            this._SplitContainer_Employees.Panel2.SuspendLayout();
            this._SplitContainer_Employees.SuspendLayout();
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel1.SuspendLayout();
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel2.SuspendLayout();
            this._SplitContainer_DepartmentAndTypeOfDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _SplitContainer_Dates
            // 
            resources.ApplyResources(this._SplitContainer_Dates, "_SplitContainer_Dates");
            this._ErrorProvider.SetError(this._SplitContainer_Dates, resources.GetString("_SplitContainer_Dates.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_Dates, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_Dates.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_Dates, ((int)(resources.GetObject("_SplitContainer_Dates.IconPadding"))));
            this._SplitContainer_Dates.Name = "_SplitContainer_Dates";
            // 
            // _SplitContainer_Dates.Panel1
            // 
            resources.ApplyResources(this._SplitContainer_Dates.Panel1, "_SplitContainer_Dates.Panel1");
            this._SplitContainer_Dates.Panel1.Controls.Add(this._DateTimePicker_AcquireDate);
            this._SplitContainer_Dates.Panel1.Controls.Add(this._Label_AcquireDate);
            this._ErrorProvider.SetError(this._SplitContainer_Dates.Panel1, resources.GetString("_SplitContainer_Dates.Panel1.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_Dates.Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_Dates.Panel1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_Dates.Panel1, ((int)(resources.GetObject("_SplitContainer_Dates.Panel1.IconPadding"))));
            // 
            // _SplitContainer_Dates.Panel2
            // 
            resources.ApplyResources(this._SplitContainer_Dates.Panel2, "_SplitContainer_Dates.Panel2");
            this._SplitContainer_Dates.Panel2.Controls.Add(this._DateTimePicker_ReturnDate);
            this._SplitContainer_Dates.Panel2.Controls.Add(this._Label_ReturnDate);
            this._ErrorProvider.SetError(this._SplitContainer_Dates.Panel2, resources.GetString("_SplitContainer_Dates.Panel2.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_Dates.Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_Dates.Panel2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_Dates.Panel2, ((int)(resources.GetObject("_SplitContainer_Dates.Panel2.IconPadding"))));
            this._SplitContainer_Dates.TabStop = false;
            // 
            // _DateTimePicker_AcquireDate
            // 
            resources.ApplyResources(this._DateTimePicker_AcquireDate, "_DateTimePicker_AcquireDate");
            this._DateTimePicker_AcquireDate.Checked = false;
            this._ErrorProvider.SetError(this._DateTimePicker_AcquireDate, resources.GetString("_DateTimePicker_AcquireDate.Error"));
            this._ErrorProvider.SetIconAlignment(this._DateTimePicker_AcquireDate, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePicker_AcquireDate.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DateTimePicker_AcquireDate, ((int)(resources.GetObject("_DateTimePicker_AcquireDate.IconPadding"))));
            this._DateTimePicker_AcquireDate.Name = "_DateTimePicker_AcquireDate";
            this._DateTimePicker_AcquireDate.ShowCheckBox = true;
            // 
            // _Label_AcquireDate
            // 
            resources.ApplyResources(this._Label_AcquireDate, "_Label_AcquireDate");
            this._ErrorProvider.SetError(this._Label_AcquireDate, resources.GetString("_Label_AcquireDate.Error"));
            this._ErrorProvider.SetIconAlignment(this._Label_AcquireDate, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_AcquireDate.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_AcquireDate, ((int)(resources.GetObject("_Label_AcquireDate.IconPadding"))));
            this._Label_AcquireDate.Name = "_Label_AcquireDate";
            // 
            // _DateTimePicker_ReturnDate
            // 
            resources.ApplyResources(this._DateTimePicker_ReturnDate, "_DateTimePicker_ReturnDate");
            this._DateTimePicker_ReturnDate.Checked = false;
            this._ErrorProvider.SetError(this._DateTimePicker_ReturnDate, resources.GetString("_DateTimePicker_ReturnDate.Error"));
            this._ErrorProvider.SetIconAlignment(this._DateTimePicker_ReturnDate, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePicker_ReturnDate.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._DateTimePicker_ReturnDate, ((int)(resources.GetObject("_DateTimePicker_ReturnDate.IconPadding"))));
            this._DateTimePicker_ReturnDate.Name = "_DateTimePicker_ReturnDate";
            this._DateTimePicker_ReturnDate.ShowCheckBox = true;
            // 
            // _Label_ReturnDate
            // 
            resources.ApplyResources(this._Label_ReturnDate, "_Label_ReturnDate");
            this._ErrorProvider.SetError(this._Label_ReturnDate, resources.GetString("_Label_ReturnDate.Error"));
            this._ErrorProvider.SetIconAlignment(this._Label_ReturnDate, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_ReturnDate.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_ReturnDate, ((int)(resources.GetObject("_Label_ReturnDate.IconPadding"))));
            this._Label_ReturnDate.Name = "_Label_ReturnDate";
            // 
            // _SplitContainer_Employees
            // 
            resources.ApplyResources(this._SplitContainer_Employees, "_SplitContainer_Employees");
            this._ErrorProvider.SetError(this._SplitContainer_Employees, resources.GetString("_SplitContainer_Employees.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_Employees, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_Employees.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_Employees, ((int)(resources.GetObject("_SplitContainer_Employees.IconPadding"))));
            this._SplitContainer_Employees.Name = "_SplitContainer_Employees";
            // 
            // _SplitContainer_Employees.Panel1
            // 
            resources.ApplyResources(this._SplitContainer_Employees.Panel1, "_SplitContainer_Employees.Panel1");
            this._SplitContainer_Employees.Panel1.Controls.Add(this._Label_RecieverEmployee);
            this._SplitContainer_Employees.Panel1.Controls.Add(this._ObjectReferenceValueEditor_Employee);
            this._ErrorProvider.SetError(this._SplitContainer_Employees.Panel1, resources.GetString("_SplitContainer_Employees.Panel1.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_Employees.Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_Employees.Panel1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_Employees.Panel1, ((int)(resources.GetObject("_SplitContainer_Employees.Panel1.IconPadding"))));
            // 
            // _SplitContainer_Employees.Panel2
            // 
            resources.ApplyResources(this._SplitContainer_Employees.Panel2, "_SplitContainer_Employees.Panel2");
            this._SplitContainer_Employees.Panel2.Controls.Add(this._TextBox_SenderEmployee);
            this._SplitContainer_Employees.Panel2.Controls.Add(this._Label_SenderEmployee);
            this._ErrorProvider.SetError(this._SplitContainer_Employees.Panel2, resources.GetString("_SplitContainer_Employees.Panel2.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_Employees.Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_Employees.Panel2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_Employees.Panel2, ((int)(resources.GetObject("_SplitContainer_Employees.Panel2.IconPadding"))));
            this._SplitContainer_Employees.TabStop = false;
            // 
            // _Label_RecieverEmployee
            // 
            resources.ApplyResources(this._Label_RecieverEmployee, "_Label_RecieverEmployee");
            this._ErrorProvider.SetError(this._Label_RecieverEmployee, resources.GetString("_Label_RecieverEmployee.Error"));
            this._ErrorProvider.SetIconAlignment(this._Label_RecieverEmployee, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_RecieverEmployee.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_RecieverEmployee, ((int)(resources.GetObject("_Label_RecieverEmployee.IconPadding"))));
            this._Label_RecieverEmployee.Name = "_Label_RecieverEmployee";
            // 
            // _ObjectReferenceValueEditor_Employee
            // 
            resources.ApplyResources(this._ObjectReferenceValueEditor_Employee, "_ObjectReferenceValueEditor_Employee");
            this._ObjectReferenceValueEditor_Employee.ContentsRestriction = null;
            this._ObjectReferenceValueEditor_Employee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ObjectReferenceValueEditor_Employee.EnteredValueMustContainsInContentsList = true;
            this._ErrorProvider.SetError(this._ObjectReferenceValueEditor_Employee, resources.GetString("_ObjectReferenceValueEditor_Employee.Error"));
            this._ErrorProvider.SetIconAlignment(this._ObjectReferenceValueEditor_Employee, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ObjectReferenceValueEditor_Employee.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ObjectReferenceValueEditor_Employee, ((int)(resources.GetObject("_ObjectReferenceValueEditor_Employee.IconPadding"))));
            this._ObjectReferenceValueEditor_Employee.MinimumSize = new System.Drawing.Size(0, 21);
            this._ObjectReferenceValueEditor_Employee.Name = "_ObjectReferenceValueEditor_Employee";
            this._ObjectReferenceValueEditor_Employee.RecursiveDictionaryQuery = false;
            // 
            // _TextBox_SenderEmployee
            // 
            resources.ApplyResources(this._TextBox_SenderEmployee, "_TextBox_SenderEmployee");
            this._ErrorProvider.SetError(this._TextBox_SenderEmployee, resources.GetString("_TextBox_SenderEmployee.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBox_SenderEmployee, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_SenderEmployee.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_SenderEmployee, ((int)(resources.GetObject("_TextBox_SenderEmployee.IconPadding"))));
            this._TextBox_SenderEmployee.Name = "_TextBox_SenderEmployee";
            this._TextBox_SenderEmployee.ReadOnly = true;
            // 
            // _Label_SenderEmployee
            // 
            resources.ApplyResources(this._Label_SenderEmployee, "_Label_SenderEmployee");
            this._ErrorProvider.SetError(this._Label_SenderEmployee, resources.GetString("_Label_SenderEmployee.Error"));
            this._ErrorProvider.SetIconAlignment(this._Label_SenderEmployee, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_SenderEmployee.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_SenderEmployee, ((int)(resources.GetObject("_Label_SenderEmployee.IconPadding"))));
            this._Label_SenderEmployee.Name = "_Label_SenderEmployee";
            // 
            // _SplitContainer_DepartmentAndTypeOfDocument
            // 
            resources.ApplyResources(this._SplitContainer_DepartmentAndTypeOfDocument, "_SplitContainer_DepartmentAndTypeOfDocument");
            this._ErrorProvider.SetError(this._SplitContainer_DepartmentAndTypeOfDocument, resources.GetString("_SplitContainer_DepartmentAndTypeOfDocument.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_DepartmentAndTypeOfDocument, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_DepartmentAndTypeOfDocument.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_DepartmentAndTypeOfDocument, ((int)(resources.GetObject("_SplitContainer_DepartmentAndTypeOfDocument.IconPadding"))));
            this._SplitContainer_DepartmentAndTypeOfDocument.Name = "_SplitContainer_DepartmentAndTypeOfDocument";
            // 
            // _SplitContainer_DepartmentAndTypeOfDocument.Panel1
            // 
            resources.ApplyResources(this._SplitContainer_DepartmentAndTypeOfDocument.Panel1, "_SplitContainer_DepartmentAndTypeOfDocument.Panel1");
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel1.Controls.Add(this._TextBox_Department);
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel1.Controls.Add(this._Label_Department);
            this._ErrorProvider.SetError(this._SplitContainer_DepartmentAndTypeOfDocument.Panel1, resources.GetString("_SplitContainer_DepartmentAndTypeOfDocument.Panel1.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_DepartmentAndTypeOfDocument.Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_DepartmentAndTypeOfDocument.Panel1.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_DepartmentAndTypeOfDocument.Panel1, ((int)(resources.GetObject("_SplitContainer_DepartmentAndTypeOfDocument.Panel1.IconPadding"))));
            // 
            // _SplitContainer_DepartmentAndTypeOfDocument.Panel2
            // 
            resources.ApplyResources(this._SplitContainer_DepartmentAndTypeOfDocument.Panel2, "_SplitContainer_DepartmentAndTypeOfDocument.Panel2");
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel2.Controls.Add(this._Label_TypeOfDocument);
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel2.Controls.Add(this._ObjectReferenceValueEditor_DocumentsType);
            this._ErrorProvider.SetError(this._SplitContainer_DepartmentAndTypeOfDocument.Panel2, resources.GetString("_SplitContainer_DepartmentAndTypeOfDocument.Panel2.Error"));
            this._ErrorProvider.SetIconAlignment(this._SplitContainer_DepartmentAndTypeOfDocument.Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_SplitContainer_DepartmentAndTypeOfDocument.Panel2.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._SplitContainer_DepartmentAndTypeOfDocument.Panel2, ((int)(resources.GetObject("_SplitContainer_DepartmentAndTypeOfDocument.Panel2.IconPadding"))));
            // 
            // _TextBox_Department
            // 
            resources.ApplyResources(this._TextBox_Department, "_TextBox_Department");
            this._ErrorProvider.SetError(this._TextBox_Department, resources.GetString("_TextBox_Department.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBox_Department, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Department.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_Department, ((int)(resources.GetObject("_TextBox_Department.IconPadding"))));
            this._TextBox_Department.Name = "_TextBox_Department";
            this._TextBox_Department.ReadOnly = true;
            // 
            // _Label_Department
            // 
            resources.ApplyResources(this._Label_Department, "_Label_Department");
            this._ErrorProvider.SetError(this._Label_Department, resources.GetString("_Label_Department.Error"));
            this._ErrorProvider.SetIconAlignment(this._Label_Department, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_Department.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_Department, ((int)(resources.GetObject("_Label_Department.IconPadding"))));
            this._Label_Department.Name = "_Label_Department";
            // 
            // _Label_TypeOfDocument
            // 
            resources.ApplyResources(this._Label_TypeOfDocument, "_Label_TypeOfDocument");
            this._ErrorProvider.SetError(this._Label_TypeOfDocument, resources.GetString("_Label_TypeOfDocument.Error"));
            this._ErrorProvider.SetIconAlignment(this._Label_TypeOfDocument, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_TypeOfDocument.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_TypeOfDocument, ((int)(resources.GetObject("_Label_TypeOfDocument.IconPadding"))));
            this._Label_TypeOfDocument.Name = "_Label_TypeOfDocument";
            // 
            // _ObjectReferenceValueEditor_DocumentsType
            // 
            resources.ApplyResources(this._ObjectReferenceValueEditor_DocumentsType, "_ObjectReferenceValueEditor_DocumentsType");
            this._ObjectReferenceValueEditor_DocumentsType.ContentsRestriction = null;
            this._ObjectReferenceValueEditor_DocumentsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ObjectReferenceValueEditor_DocumentsType.EnableSelectButton = false;
            this._ErrorProvider.SetError(this._ObjectReferenceValueEditor_DocumentsType, resources.GetString("_ObjectReferenceValueEditor_DocumentsType.Error"));
            this._ErrorProvider.SetIconAlignment(this._ObjectReferenceValueEditor_DocumentsType, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ObjectReferenceValueEditor_DocumentsType.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ObjectReferenceValueEditor_DocumentsType, ((int)(resources.GetObject("_ObjectReferenceValueEditor_DocumentsType.IconPadding"))));
            this._ObjectReferenceValueEditor_DocumentsType.MinimumSize = new System.Drawing.Size(0, 21);
            this._ObjectReferenceValueEditor_DocumentsType.Name = "_ObjectReferenceValueEditor_DocumentsType";
            // 
            // _TextBox_Note
            // 
            resources.ApplyResources(this._TextBox_Note, "_TextBox_Note");
            this._ErrorProvider.SetError(this._TextBox_Note, resources.GetString("_TextBox_Note.Error"));
            this._ErrorProvider.SetIconAlignment(this._TextBox_Note, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox_Note.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._TextBox_Note, ((int)(resources.GetObject("_TextBox_Note.IconPadding"))));
            this._TextBox_Note.Name = "_TextBox_Note";
            // 
            // _Label_Note
            // 
            resources.ApplyResources(this._Label_Note, "_Label_Note");
            this._ErrorProvider.SetError(this._Label_Note, resources.GetString("_Label_Note.Error"));
            this._ErrorProvider.SetIconAlignment(this._Label_Note, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label_Note.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._Label_Note, ((int)(resources.GetObject("_Label_Note.IconPadding"))));
            this._Label_Note.Name = "_Label_Note";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // EntryInplaceControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer_DepartmentAndTypeOfDocument);
            this.Controls.Add(this._TextBox_Note);
            this.Controls.Add(this._Label_Note);
            this.Controls.Add(this._SplitContainer_Dates);
            this.Controls.Add(this._SplitContainer_Employees);
            this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "EntryInplaceControl";
            this._SplitContainer_Dates.Panel1.ResumeLayout(false);
            this._SplitContainer_Dates.Panel1.PerformLayout();
            this._SplitContainer_Dates.Panel2.ResumeLayout(false);
            this._SplitContainer_Dates.Panel2.PerformLayout();
            this._SplitContainer_Dates.ResumeLayout(false);
            this._SplitContainer_Employees.Panel1.ResumeLayout(false);
            this._SplitContainer_Employees.Panel1.PerformLayout();
            this._SplitContainer_Employees.Panel2.ResumeLayout(false);
            this._SplitContainer_Employees.Panel2.PerformLayout();
            this._SplitContainer_Employees.ResumeLayout(false);
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel1.ResumeLayout(false);
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel1.PerformLayout();
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel2.ResumeLayout(false);
            this._SplitContainer_DepartmentAndTypeOfDocument.Panel2.PerformLayout();
            this._SplitContainer_DepartmentAndTypeOfDocument.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _Label_RecieverEmployee;
        private System.Windows.Forms.Label _Label_Department;
        private System.Windows.Forms.TextBox _TextBox_Note;
        private System.Windows.Forms.Label _Label_Note;
        private System.Windows.Forms.TextBox _TextBox_Department;
        private ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ObjectReferenceValueEditor_DocumentsType;
        private System.Windows.Forms.Label _Label_TypeOfDocument;
        private System.Windows.Forms.SplitContainer _SplitContainer_Dates;
        private System.Windows.Forms.DateTimePicker _DateTimePicker_AcquireDate;
        private System.Windows.Forms.Label _Label_AcquireDate;
        private System.Windows.Forms.DateTimePicker _DateTimePicker_ReturnDate;
        private System.Windows.Forms.Label _Label_ReturnDate;
        private ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ObjectReferenceValueEditor_Employee;
        private System.Windows.Forms.SplitContainer _SplitContainer_Employees;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.SplitContainer _SplitContainer_DepartmentAndTypeOfDocument;
        private System.Windows.Forms.Label _Label_SenderEmployee;
        private System.Windows.Forms.TextBox _TextBox_SenderEmployee;


    }
}
