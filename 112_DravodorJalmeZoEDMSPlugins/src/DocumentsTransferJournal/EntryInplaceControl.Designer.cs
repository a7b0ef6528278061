using System;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal
{
	partial class EntryInplaceControl
	{
	    /// <summary>
		/// Конкретный расположитель для контрола <see cref="EntryInplaceControl"/>.
	    /// </summary>
		/// <remarks>
		/// Предназначен для такого расположения элементов управления, при котором 
		/// каждый контрол покрывает прямоугольную область полностью, причем эта область 
		/// является минимально возможной для контрола.
		/// Области элементов управления могут не пересекаться.
		/// </remarks>
		private class EntryInplaceControlLayoutEngine : System.Windows.Forms.Layout.LayoutEngine
		{
			/// <summary>
			/// Горячий экземпляр расположителя для контрола <see cref="EntryInplaceControl"/>.
			/// </summary>
			private static EntryInplaceControlLayoutEngine _Instance = null;

			/// <summary>
			/// Горячий экземпляр расположителя для контрола <see cref="EntryInplaceControl"/>.
			/// </summary>
			public static EntryInplaceControlLayoutEngine Instance
			{
				get
				{
					if (_Instance == null)
					{
						_Instance = new EntryInplaceControlLayoutEngine();
					}
					return _Instance;
				}
			}

			/// <summary>
			/// Производит расположение дочерних элементов управления 
			/// контрола <see cref="EntryInplaceControl"/>.
			/// </summary>
			/// <param name="container">Контрол, в котором производится расположение.</param>
			/// <param name="layoutEventArgs">Параметры события расположения.</param>
			/// <returns>
			/// <see langword="true"/> - если расположение элементов управления контрола 
			/// <paramref name="container"/> могло повлиять на границы родительских контролов;
			/// <see langword="false"/> - если расположение элементов управления контрола 
			/// <paramref name="container"/> не могло повлиять на границы родительских контролов.
			/// </returns>
			public override bool Layout(object container, System.Windows.Forms.LayoutEventArgs layoutEventArgs)
			{
				EntryInplaceControl containerControl = container as EntryInplaceControl;
				if ((containerControl == null) || !containerControl.Visible)
				{
					return false;
				}

				int captionWidth = Math.Max(
					Math.Max(containerControl._Label_RecieverEmployee.Width,
					containerControl._Label_SenderEmployee.Width),
					Math.Max(Math.Max(containerControl._Label_Department.Width,
					containerControl._Label_TypeOfDocument.Width),
					Math.Max(containerControl._Label_AcquireDate.Width,
					containerControl._Label_ReturnDate.Width)));
				int commonWidth = (containerControl.Width - captionWidth * 2 - 40) / 2; 


				int choiseHeigth = containerControl._ObjectReferenceValueEditor_Employee.Height;

				int leftColumnOffset = 3;
				int rightColumnOffset = leftColumnOffset + captionWidth + commonWidth + 20;

				int rightLabelOffset = leftColumnOffset + captionWidth + 10;
				int rightControlOffset = leftColumnOffset + captionWidth * 2 + commonWidth + 30;
			
				int currentTopOffset = 3;

				containerControl._Label_RecieverEmployee.SetBounds(leftColumnOffset, currentTopOffset,
					captionWidth, containerControl._Label_RecieverEmployee.Height);

				containerControl._ObjectReferenceValueEditor_Employee.SetBounds(rightLabelOffset, 
					currentTopOffset, commonWidth, containerControl._ObjectReferenceValueEditor_Employee.Height);

				containerControl._Label_SenderEmployee.SetBounds(rightColumnOffset, currentTopOffset,
					captionWidth, containerControl._Label_SenderEmployee.Height);

				containerControl._TextBox_SenderEmployee.SetBounds(rightControlOffset, currentTopOffset,
					commonWidth, containerControl._TextBox_SenderEmployee.Height);

				currentTopOffset += choiseHeigth + 5;

				containerControl._Label_Department.SetBounds(leftColumnOffset, currentTopOffset,
					captionWidth, containerControl._Label_Department.Height);

				containerControl._TextBox_Department.SetBounds(rightLabelOffset, currentTopOffset,
					commonWidth, containerControl._TextBox_Department.Height);

				containerControl._Label_TypeOfDocument.SetBounds(rightColumnOffset, currentTopOffset,
					captionWidth, containerControl._Label_TypeOfDocument.Height);

				containerControl._ObjectReferenceValueEditor_DocumentsType.SetBounds(rightControlOffset, currentTopOffset,
					commonWidth, containerControl._ObjectReferenceValueEditor_DocumentsType.Height);

				currentTopOffset += choiseHeigth + 5;

				containerControl._Label_AcquireDate.SetBounds(leftColumnOffset, currentTopOffset,
					captionWidth, containerControl._Label_AcquireDate.Height);

				containerControl._DateTimePicker_AcquireDate.SetBounds(rightLabelOffset, currentTopOffset,
					commonWidth, containerControl._DateTimePicker_AcquireDate.Height);

				if (containerControl.ShowRetunedData)
				{
					containerControl._Label_ReturnDate.SetBounds(rightColumnOffset, currentTopOffset,
						captionWidth, containerControl._Label_ReturnDate.Height);

					containerControl._DateTimePicker_ReturnDate.SetBounds(rightControlOffset, currentTopOffset,
						commonWidth, containerControl._DateTimePicker_ReturnDate.Height);
				}

				currentTopOffset += choiseHeigth + 5;

				containerControl._CheckBoxShallBeReturned.SetBounds(leftColumnOffset, currentTopOffset,
					containerControl._CheckBoxShallBeReturned.Width, containerControl._CheckBoxShallBeReturned.Height);

				currentTopOffset += choiseHeigth + 10;

				containerControl._Label_Note.SetBounds(leftColumnOffset, currentTopOffset,
					containerControl._Label_Note.Width, containerControl._Label_Note.Height);

				currentTopOffset += containerControl._Label_Note.Height + 2;

				int textBoxWidth = containerControl.Width - 2 * 5;
				int textBoxHeight = containerControl.Height - currentTopOffset - 10;

				containerControl._TextBox_Note.SetBounds(leftColumnOffset, currentTopOffset,
					textBoxWidth, textBoxHeight);

				return true;
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryInplaceControl));
			this._Label_RecieverEmployee = new System.Windows.Forms.Label();
			this._Label_Department = new System.Windows.Forms.Label();
			this._TextBox_Note = new System.Windows.Forms.TextBox();
			this._Label_Note = new System.Windows.Forms.Label();
			this._TextBox_Department = new System.Windows.Forms.TextBox();
			this._ObjectReferenceValueEditor_DocumentsType = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._Label_TypeOfDocument = new System.Windows.Forms.Label();
			this._DateTimePicker_AcquireDate = new System.Windows.Forms.DateTimePicker();
			this._Label_AcquireDate = new System.Windows.Forms.Label();
			this._DateTimePicker_ReturnDate = new System.Windows.Forms.DateTimePicker();
			this._Label_ReturnDate = new System.Windows.Forms.Label();
			this._ObjectReferenceValueEditor_Employee = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._Label_SenderEmployee = new System.Windows.Forms.Label();
			this._TextBox_SenderEmployee = new System.Windows.Forms.TextBox();
			this._CheckBoxShallBeReturned = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _Label_RecieverEmployee
			// 
			resources.ApplyResources(this._Label_RecieverEmployee, "_Label_RecieverEmployee");
			this._Label_RecieverEmployee.Name = "_Label_RecieverEmployee";
			// 
			// _Label_Department
			// 
			resources.ApplyResources(this._Label_Department, "_Label_Department");
			this._Label_Department.Name = "_Label_Department";
			// 
			// _TextBox_Note
			// 
			resources.ApplyResources(this._TextBox_Note, "_TextBox_Note");
			this._TextBox_Note.Name = "_TextBox_Note";
			// 
			// _Label_Note
			// 
			resources.ApplyResources(this._Label_Note, "_Label_Note");
			this._Label_Note.Name = "_Label_Note";
			// 
			// _TextBox_Department
			// 
			resources.ApplyResources(this._TextBox_Department, "_TextBox_Department");
			this._TextBox_Department.Name = "_TextBox_Department";
			this._TextBox_Department.ReadOnly = true;
			// 
			// _ObjectReferenceValueEditor_DocumentsType
			// 
			resources.ApplyResources(this._ObjectReferenceValueEditor_DocumentsType, "_ObjectReferenceValueEditor_DocumentsType");
			this._ObjectReferenceValueEditor_DocumentsType.Autocomplete = false;
			this._ObjectReferenceValueEditor_DocumentsType.DisableAutoselect = false;
			this._ObjectReferenceValueEditor_DocumentsType.DisplayAttributeTag = null;
			this._ObjectReferenceValueEditor_DocumentsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ObjectReferenceValueEditor_DocumentsType.EnableSelectButton = false;
			this._ObjectReferenceValueEditor_DocumentsType.FormManager = null;
			this._ObjectReferenceValueEditor_DocumentsType.Name = "_ObjectReferenceValueEditor_DocumentsType";
			this._ObjectReferenceValueEditor_DocumentsType.ReadOnly = false;
			this._ObjectReferenceValueEditor_DocumentsType.RecursiveDictionaryQuery = false;
			this._ObjectReferenceValueEditor_DocumentsType.SelectButtonOnly = false;
			this._ObjectReferenceValueEditor_DocumentsType.SelectIfContentMatched = false;
			// 
			// _Label_TypeOfDocument
			// 
			resources.ApplyResources(this._Label_TypeOfDocument, "_Label_TypeOfDocument");
			this._Label_TypeOfDocument.Name = "_Label_TypeOfDocument";
			// 
			// _DateTimePicker_AcquireDate
			// 
			resources.ApplyResources(this._DateTimePicker_AcquireDate, "_DateTimePicker_AcquireDate");
			this._DateTimePicker_AcquireDate.Checked = false;
			this._DateTimePicker_AcquireDate.Name = "_DateTimePicker_AcquireDate";
			this._DateTimePicker_AcquireDate.ShowCheckBox = true;
			// 
			// _Label_AcquireDate
			// 
			resources.ApplyResources(this._Label_AcquireDate, "_Label_AcquireDate");
			this._Label_AcquireDate.Name = "_Label_AcquireDate";
			// 
			// _DateTimePicker_ReturnDate
			// 
			resources.ApplyResources(this._DateTimePicker_ReturnDate, "_DateTimePicker_ReturnDate");
			this._DateTimePicker_ReturnDate.Checked = false;
			this._DateTimePicker_ReturnDate.Name = "_DateTimePicker_ReturnDate";
			this._DateTimePicker_ReturnDate.ShowCheckBox = true;
			// 
			// _Label_ReturnDate
			// 
			resources.ApplyResources(this._Label_ReturnDate, "_Label_ReturnDate");
			this._Label_ReturnDate.Name = "_Label_ReturnDate";
			// 
			// _ObjectReferenceValueEditor_Employee
			// 
			resources.ApplyResources(this._ObjectReferenceValueEditor_Employee, "_ObjectReferenceValueEditor_Employee");
			this._ObjectReferenceValueEditor_Employee.Autocomplete = false;
			this._ObjectReferenceValueEditor_Employee.DisableAutoselect = false;
			this._ObjectReferenceValueEditor_Employee.DisplayAttributeTag = null;
			this._ObjectReferenceValueEditor_Employee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ObjectReferenceValueEditor_Employee.EnteredValueMustContainsInContentsList = true;
			this._ObjectReferenceValueEditor_Employee.FormManager = null;
			this._ObjectReferenceValueEditor_Employee.Name = "_ObjectReferenceValueEditor_Employee";
			this._ObjectReferenceValueEditor_Employee.ReadOnly = false;
			this._ObjectReferenceValueEditor_Employee.RecursiveDictionaryQuery = false;
			this._ObjectReferenceValueEditor_Employee.SelectButtonOnly = false;
			this._ObjectReferenceValueEditor_Employee.SelectIfContentMatched = false;
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _Label_SenderEmployee
			// 
			resources.ApplyResources(this._Label_SenderEmployee, "_Label_SenderEmployee");
			this._Label_SenderEmployee.Name = "_Label_SenderEmployee";
			// 
			// _TextBox_SenderEmployee
			// 
			resources.ApplyResources(this._TextBox_SenderEmployee, "_TextBox_SenderEmployee");
			this._TextBox_SenderEmployee.Name = "_TextBox_SenderEmployee";
			this._TextBox_SenderEmployee.ReadOnly = true;
			// 
			// _CheckBoxShallBeReturned
			// 
			resources.ApplyResources(this._CheckBoxShallBeReturned, "_CheckBoxShallBeReturned");
			this._CheckBoxShallBeReturned.Name = "_CheckBoxShallBeReturned";
			this._CheckBoxShallBeReturned.UseVisualStyleBackColor = true;
			// 
			// EntryInplaceControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._CheckBoxShallBeReturned);
			this.Controls.Add(this._DateTimePicker_AcquireDate);
			this.Controls.Add(this._Label_AcquireDate);
			this.Controls.Add(this._DateTimePicker_ReturnDate);
			this.Controls.Add(this._Label_ReturnDate);
			this.Controls.Add(this._TextBox_SenderEmployee);
			this.Controls.Add(this._Label_SenderEmployee);
			this.Controls.Add(this._ObjectReferenceValueEditor_Employee);
			this.Controls.Add(this._Label_RecieverEmployee);
			this.Controls.Add(this._TextBox_Department);
			this.Controls.Add(this._Label_Department);
			this.Controls.Add(this._ObjectReferenceValueEditor_DocumentsType);
			this.Controls.Add(this._Label_TypeOfDocument);
			this.Controls.Add(this._TextBox_Note);
			this.Controls.Add(this._Label_Note);
			this.Name = "EntryInplaceControl";
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label _Label_RecieverEmployee;
		private System.Windows.Forms.Label _Label_Department;
		private System.Windows.Forms.TextBox _TextBox_Note;
		private System.Windows.Forms.Label _Label_Note;
		private System.Windows.Forms.TextBox _TextBox_Department;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ObjectReferenceValueEditor_DocumentsType;
		private System.Windows.Forms.Label _Label_TypeOfDocument;
		private System.Windows.Forms.DateTimePicker _DateTimePicker_AcquireDate;
		private System.Windows.Forms.Label _Label_AcquireDate;
		private System.Windows.Forms.DateTimePicker _DateTimePicker_ReturnDate;
		private System.Windows.Forms.Label _Label_ReturnDate;
		private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _ObjectReferenceValueEditor_Employee;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;
		private System.Windows.Forms.Label _Label_SenderEmployee;
		private System.Windows.Forms.TextBox _TextBox_SenderEmployee;
		private System.Windows.Forms.CheckBox _CheckBoxShallBeReturned;
	}
}
