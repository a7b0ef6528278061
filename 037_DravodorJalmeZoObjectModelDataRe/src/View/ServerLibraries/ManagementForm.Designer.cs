namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ServerLibraries
{
	using System;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ObjectModel;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

	/// <summary>
	/// Управление компонентом серверных библиотек.
	/// </summary>
	[global::System.ComponentModel.ToolboxItem(false)]
	[global::System.ComponentModel.Browsable(false)]
	public class ManagementForm : BasePropertiesControl
	{
		public static readonly string UniqueName = typeof(ManagementForm).FullName;

		System.ComponentModel.IContainer components;
		global::System.Windows.Forms.Label _NumberOfLinesLabel;
		global::System.Windows.Forms.NumericUpDown _NumberOfLines;
		private global::System.Windows.Forms.GroupBox _SettingViewCardGroupBox;
		private global::System.Windows.Forms.GroupBox _SettingScanAndRecogGroupBox;
		private global::System.Windows.Forms.Button _SettingLanguageButton;
		private global::System.Windows.Forms.Label _SettingLanguageLabel;

		bool _Initialize;
		int _InitializeValue = 3;

		/// <summary>
		/// Конструктор по умолчанию.
		/// </summary>
		public ManagementForm()
		{
			InitializeComponent();
		}


		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			try
			{
				_Initialize = true;

				_NumberOfLines.Value = _InitializeValue = 3;
				IObjectPropertyHolder attribute = this.ObjectHolder[global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.TheNumberOfLinesInMultilineField.Tag];
				if ((attribute != null) && (attribute.Exists))
				{
					_NumberOfLines.Value = _InitializeValue = (int)Math.Max(_NumberOfLines.Minimum, Math.Min(_NumberOfLines.Maximum, attribute.IntValue));
				}
			}
			finally
			{
				_Initialize = false;
			}
		}

		void _NumberOfLines_ValueChanged(object sender, EventArgs e)
		{
			if (_Initialize)
			{
				return;
			}

			ProcessValueChanged<int>(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.TheNumberOfLinesInMultilineField.Tag, _InitializeValue, (int)_NumberOfLines.Value);
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();

			_InitializeValue = (int)_NumberOfLines.Value;
		}

		private void _SettingLanguageButton_Click(object sender, EventArgs e)
		{
			IObjectPropertyHolder attribute = this.ObjectHolder[global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.LanguagesForOCR.Tag];
			string[] currentLanguages = null;
			if ((attribute != null) && (attribute.Exists))
			{
				currentLanguages = attribute.StringValues;
			}

			using (SelectLanguageForm form = new SelectLanguageForm(currentLanguages))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					ProcessValueChanged<string>(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes.LanguagesForOCR.Tag, currentLanguages, form.SelectedLanguages);
				}
			}
		}

		/// <summary>
		/// Освободить занятые ресурсы.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
			this._NumberOfLinesLabel = new System.Windows.Forms.Label();
			this._NumberOfLines = new System.Windows.Forms.NumericUpDown();
			this._SettingViewCardGroupBox = new System.Windows.Forms.GroupBox();
			this._SettingScanAndRecogGroupBox = new System.Windows.Forms.GroupBox();
			this._SettingLanguageButton = new System.Windows.Forms.Button();
			this._SettingLanguageLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._NumberOfLines)).BeginInit();
			this._SettingViewCardGroupBox.SuspendLayout();
			this._SettingScanAndRecogGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _NumberOfLinesLabel
			// 
			resources.ApplyResources(this._NumberOfLinesLabel, "_NumberOfLinesLabel");
			this._NumberOfLinesLabel.Name = "_NumberOfLinesLabel";
			// 
			// _NumberOfLines
			// 
			resources.ApplyResources(this._NumberOfLines, "_NumberOfLines");
			this._NumberOfLines.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this._NumberOfLines.Name = "_NumberOfLines";
			this._NumberOfLines.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this._NumberOfLines.ValueChanged += new System.EventHandler(this._NumberOfLines_ValueChanged);
			// 
			// _SettingViewCardGroupBox
			// 
			resources.ApplyResources(this._SettingViewCardGroupBox, "_SettingViewCardGroupBox");
			this._SettingViewCardGroupBox.Controls.Add(this._NumberOfLinesLabel);
			this._SettingViewCardGroupBox.Controls.Add(this._NumberOfLines);
			this._SettingViewCardGroupBox.Name = "_SettingViewCardGroupBox";
			this._SettingViewCardGroupBox.TabStop = false;
			// 
			// _SettingScanAndRecogGroupBox
			// 
			resources.ApplyResources(this._SettingScanAndRecogGroupBox, "_SettingScanAndRecogGroupBox");
			this._SettingScanAndRecogGroupBox.Controls.Add(this._SettingLanguageButton);
			this._SettingScanAndRecogGroupBox.Controls.Add(this._SettingLanguageLabel);
			this._SettingScanAndRecogGroupBox.Name = "_SettingScanAndRecogGroupBox";
			this._SettingScanAndRecogGroupBox.TabStop = false;
			// 
			// _SettingLanguageButton
			// 
			resources.ApplyResources(this._SettingLanguageButton, "_SettingLanguageButton");
			this._SettingLanguageButton.Name = "_SettingLanguageButton";
			this._SettingLanguageButton.UseVisualStyleBackColor = true;
			this._SettingLanguageButton.Click += new System.EventHandler(this._SettingLanguageButton_Click);
			// 
			// _SettingLanguageLabel
			// 
			resources.ApplyResources(this._SettingLanguageLabel, "_SettingLanguageLabel");
			this._SettingLanguageLabel.Name = "_SettingLanguageLabel";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._SettingScanAndRecogGroupBox);
			this.Controls.Add(this._SettingViewCardGroupBox);
			this.Name = "ManagementForm";
			((System.ComponentModel.ISupportInitialize)(this._NumberOfLines)).EndInit();
			this._SettingViewCardGroupBox.ResumeLayout(false);
			this._SettingViewCardGroupBox.PerformLayout();
			this._SettingScanAndRecogGroupBox.ResumeLayout(false);
			this._SettingScanAndRecogGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
