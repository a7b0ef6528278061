using System;
using System.Drawing;
using System.Windows.Forms;

using ObjectModel = Dravodor.JalmeZo.ObjectModel;
using Data = Dravodor.JalmeZo.ObjectModel.Data;
using DataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using View = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using PropertyValueEditControl = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	public partial class DocumentRegistrationForm
	{
		#region Component designer generated code

		/// <summary>
		/// Метод освобождения всех используемых ресурсов.
		/// </summary>
		/// <param name="disposing"><b>true</b> если необходимо освободить управляемые ресурсы, иначе <b>false</b>.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// НЕ СЛЕДУЕТ ИЗМЕНЯТЬ СОДЕРЖИМОЕ ДАННОГО МЕТОДА С ПОМОЩЬЮ
		/// РЕДАКТОРА КОДА.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DocumentRegistrationForm ) );
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._TextBox_RegistrationNumber = new System.Windows.Forms.TextBox();
			this._Registrator = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._Department = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this._DateTimePicker_RegistrationDate = new System.Windows.Forms.DateTimePicker();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider( this.components );
			this.groupBox1.SuspendLayout();
			( ( System.ComponentModel.ISupportInitialize )( this._ErrorProvider ) ).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources( this.label1, "label1" );
			this._ErrorProvider.SetError( this.label1, resources.GetString( "label1.Error" ) );
			this.label1.Font = null;
			this._ErrorProvider.SetIconAlignment( this.label1, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "label1.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this.label1, ( ( int )( resources.GetObject( "label1.IconPadding" ) ) ) );
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources( this.label2, "label2" );
			this._ErrorProvider.SetError( this.label2, resources.GetString( "label2.Error" ) );
			this.label2.Font = null;
			this._ErrorProvider.SetIconAlignment( this.label2, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "label2.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this.label2, ( ( int )( resources.GetObject( "label2.IconPadding" ) ) ) );
			this.label2.Name = "label2";
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources( this.label3, "label3" );
			this._ErrorProvider.SetError( this.label3, resources.GetString( "label3.Error" ) );
			this.label3.Font = null;
			this._ErrorProvider.SetIconAlignment( this.label3, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "label3.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this.label3, ( ( int )( resources.GetObject( "label3.IconPadding" ) ) ) );
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.AccessibleDescription = null;
			this.label4.AccessibleName = null;
			resources.ApplyResources( this.label4, "label4" );
			this._ErrorProvider.SetError( this.label4, resources.GetString( "label4.Error" ) );
			this.label4.Font = null;
			this._ErrorProvider.SetIconAlignment( this.label4, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "label4.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this.label4, ( ( int )( resources.GetObject( "label4.IconPadding" ) ) ) );
			this.label4.Name = "label4";
			// 
			// _TextBox_RegistrationNumber
			// 
			this._TextBox_RegistrationNumber.AccessibleDescription = null;
			this._TextBox_RegistrationNumber.AccessibleName = null;
			resources.ApplyResources( this._TextBox_RegistrationNumber, "_TextBox_RegistrationNumber" );
			this._TextBox_RegistrationNumber.BackgroundImage = null;
			this._ErrorProvider.SetError( this._TextBox_RegistrationNumber, resources.GetString( "_TextBox_RegistrationNumber.Error" ) );
			this._TextBox_RegistrationNumber.Font = null;
			this._ErrorProvider.SetIconAlignment( this._TextBox_RegistrationNumber, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "_TextBox_RegistrationNumber.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this._TextBox_RegistrationNumber, ( ( int )( resources.GetObject( "_TextBox_RegistrationNumber.IconPadding" ) ) ) );
			this._TextBox_RegistrationNumber.Name = "_TextBox_RegistrationNumber";
			this._TextBox_RegistrationNumber.TextChanged += new System.EventHandler( this._TextBox_RegistrationNumber_TextChanged );
			// 
			// _Registrator
			// 
			this._Registrator.AccessibleDescription = null;
			this._Registrator.AccessibleName = null;
			this._Registrator.AdditionalContentsItemOIDs = null;
			resources.ApplyResources( this._Registrator, "_Registrator" );
			this._Registrator.BackgroundImage = null;
			this._Registrator.ContentsRestriction = null;
			this._ErrorProvider.SetError( this._Registrator, resources.GetString( "_Registrator.Error" ) );
			this._Registrator.Font = null;
			this._ErrorProvider.SetIconAlignment( this._Registrator, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "_Registrator.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this._Registrator, ( ( int )( resources.GetObject( "_Registrator.IconPadding" ) ) ) );
			this._Registrator.MinimumSize = new System.Drawing.Size( 4, 21 );
			this._Registrator.Name = "_Registrator";
			this._Registrator.UserGroup = ( ( DS.OID )( resources.GetObject( "_Registrator.UserGroup" ) ) );
			// 
			// _Department
			// 
			this._Department.AccessibleDescription = null;
			this._Department.AccessibleName = null;
			this._Department.AdditionalContentsItemOIDs = null;
			resources.ApplyResources( this._Department, "_Department" );
			this._Department.BackgroundImage = null;
			this._Department.ContentsRestriction = null;
			this._ErrorProvider.SetError( this._Department, resources.GetString( "_Department.Error" ) );
			this._Department.Font = null;
			this._ErrorProvider.SetIconAlignment( this._Department, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "_Department.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this._Department, ( ( int )( resources.GetObject( "_Department.IconPadding" ) ) ) );
			this._Department.MinimumSize = new System.Drawing.Size( 4, 21 );
			this._Department.Name = "_Department";
			this._Department.UserGroup = ( ( DS.OID )( resources.GetObject( "_Department.UserGroup" ) ) );
			// 
			// _DateTimePicker_RegistrationDate
			// 
			this._DateTimePicker_RegistrationDate.AccessibleDescription = null;
			this._DateTimePicker_RegistrationDate.AccessibleName = null;
			resources.ApplyResources( this._DateTimePicker_RegistrationDate, "_DateTimePicker_RegistrationDate" );
			this._DateTimePicker_RegistrationDate.BackgroundImage = null;
			this._DateTimePicker_RegistrationDate.CalendarFont = null;
			this._DateTimePicker_RegistrationDate.CustomFormat = null;
			this._ErrorProvider.SetError( this._DateTimePicker_RegistrationDate, resources.GetString( "_DateTimePicker_RegistrationDate.Error" ) );
			this._DateTimePicker_RegistrationDate.Font = null;
			this._ErrorProvider.SetIconAlignment( this._DateTimePicker_RegistrationDate, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "_DateTimePicker_RegistrationDate.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this._DateTimePicker_RegistrationDate, ( ( int )( resources.GetObject( "_DateTimePicker_RegistrationDate.IconPadding" ) ) ) );
			this._DateTimePicker_RegistrationDate.Name = "_DateTimePicker_RegistrationDate";
			this._DateTimePicker_RegistrationDate.ValueChanged += new System.EventHandler( this._DateTimePicker_RegistrationDate_ValueChanged );
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources( this.groupBox1, "groupBox1" );
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add( this._DateTimePicker_RegistrationDate );
			this.groupBox1.Controls.Add( this._Department );
			this.groupBox1.Controls.Add( this._Registrator );
			this.groupBox1.Controls.Add( this._TextBox_RegistrationNumber );
			this.groupBox1.Controls.Add( this.label4 );
			this.groupBox1.Controls.Add( this.label3 );
			this.groupBox1.Controls.Add( this.label2 );
			this.groupBox1.Controls.Add( this.label1 );
			this._ErrorProvider.SetError( this.groupBox1, resources.GetString( "groupBox1.Error" ) );
			this.groupBox1.Font = null;
			this._ErrorProvider.SetIconAlignment( this.groupBox1, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "groupBox1.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this.groupBox1, ( ( int )( resources.GetObject( "groupBox1.IconPadding" ) ) ) );
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources( this._ErrorProvider, "_ErrorProvider" );
			// 
			// $this
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add( this.groupBox1 );
			this._ErrorProvider.SetError( this, resources.GetString( "$this.Error" ) );
			this.Font = null;
			this._ErrorProvider.SetIconAlignment( this, ( ( System.Windows.Forms.ErrorIconAlignment )( resources.GetObject( "$this.IconAlignment" ) ) ) );
			this._ErrorProvider.SetIconPadding( this, ( ( int )( resources.GetObject( "$this.IconPadding" ) ) ) );
			this.MinimumSize = new System.Drawing.Size( 244, 136 );
			this.Name = "DocumentRegistrationForm";
			this.groupBox1.ResumeLayout( false );
			this.groupBox1.PerformLayout();
			( ( System.ComponentModel.ISupportInitialize )( this._ErrorProvider ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();

		}

		#endregion Component designer generated code

		private System.ComponentModel.IContainer components;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private TextBox _TextBox_RegistrationNumber;
		private PropertyValueEditControl.ObjectReferenceValueEditorControl _Registrator;
		private PropertyValueEditControl.ObjectReferenceValueEditorControl _Department;
		private DateTimePicker _DateTimePicker_RegistrationDate;
		private GroupBox groupBox1;
		private ErrorProvider _ErrorProvider;
	}
}
