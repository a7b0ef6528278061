/*
 * Property page that shows and edits six password-policy attributes of the object in ObjectHolder:
 * minimum length, complexity, password term, lockout threshold, lockout duration and counter reset
 * time. The constructor builds the child controls. ActivateRoutine sets the control ranges, loads
 * each attribute or its default into a baseline field and its control, and only then attaches the
 * change handlers. Each handler forwards the attribute tag, its baseline and the control's current
 * value to ProcessValueChanged. SaveCompleted turns the displayed values into the new baselines,
 * and Shutdown detaches the handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.PasswordPolicy;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.PasswordPolicy
{
	using PasswordPolicyAttributes = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.Attributes;

	/// <summary>
	/// Hidden from the designer toolbox and the property browser.
	/// </summary>
	[ToolboxItem(false), Browsable(false)]
	public class PasswordPolicyControl : BasePropertiesControl
	{
		#region Fields
		private IContainer components;
		private PictureBox _MinPasswordLengthPictureBox;
		private GroupBox _MinPasswordLengthGroupBox;
		private Label _MinPasswordLengthDescriptionLabel;
		private NumericUpDown _MinPasswordLengthNumericUpDown;
		private PictureBox _PasswordComplexityPictureBox;
		private CheckBox _PasswordComplexityCheckBox;
		private GroupBox _PasswordComplexityGroupBox;
		private Label _PasswordComplexityDescriptionLabel;
		private GroupBox _TermOfActionOfPasswordsGroupBox;
		private Label _TermPasswordDescriptionLabel;
		private NumericUpDown _TermPasswordNumericUpDown;
		private PictureBox _TermPasswordPictureBox;
		private GroupBox _AccountLockoutGroupBox;
		private PictureBox pictureBox1;
		private Label _LabelLockoutThreshold;
		private NumericUpDown _AccoutLockoutThresholdUpDown;
		private GroupBox _AccountLockoutDurationGroupBox;
		private Label _LabelLockoutDuration;
		private NumericUpDown _LockoutDurationUpDown;
		private PictureBox pictureBox2;
		private GroupBox ResetLockoutCounterGroupBox;
		private Label _LabelResetLockoutCounter;
		private NumericUpDown _ResetLockoutCounterAfterUpDown;
		private PictureBox pictureBox3;
		#endregion

		#region UniqueName
		public static string UniqueName = typeof(PasswordPolicyControl).FullName;

		#endregion

		#region Values

		/// <summary>
		/// Baseline values from the last load or save. They are passed to ProcessValueChanged as
		/// the old value next to each control's current value. ActivateRoutine fills them and
		/// SaveCompleted refreshes them.
		/// </summary>
		private int _MinPasswordLength;
		private bool _PasswordComplexity;
		/// <summary>
		/// A term of 30 is the default when the attribute is absent; ActivateRoutine sets the same
		/// 30 again in that case.
		/// </summary>
		private int _TermPasswordValue = 30;
		private int _AccountLockoutThreshold;
		private int _LockoutTime;
		private int _ResetCounterTime;
		#endregion

		#region Constructors and Finalizers
		public PasswordPolicyControl()
		{	
			// Fonts are applied after InitializeComponent, once the child controls exist.
			InitializeComponent();

			FontApplier.ApplyFont(this);
		}
		#endregion

		#region ActivateRoutine
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			// Ranges are set before any Value, because NumericUpDown rejects a Value outside
			// Minimum..Maximum. For example, a stored lockout duration of 600 would be out of
			// range under the default Maximum of 100 that InitializeComponent leaves in place.
			_AccoutLockoutThresholdUpDown.Minimum = 0;
			_AccoutLockoutThresholdUpDown.Maximum = 1000;
			_LockoutDurationUpDown.Minimum = 1;
			_LockoutDurationUpDown.Maximum = 525600;
			_ResetLockoutCounterAfterUpDown.Minimum = 15;
			_ResetLockoutCounterAfterUpDown.Maximum = 525600;

			// Each attribute follows the same pattern: use the stored value if it exists,
			// otherwise a fixed default, then show it in the matching control.
			if (this.ObjectHolder[PasswordPolicyAttributes.MinimumPasswordLength.Tag].Exists)
			{
				_MinPasswordLength = this.ObjectHolder[PasswordPolicyAttributes.MinimumPasswordLength.Tag].IntValue;
			}
			else
			{
				_MinPasswordLength = 0;
			}
			_MinPasswordLengthNumericUpDown.Value = _MinPasswordLength;

            if (this.ObjectHolder[PasswordPolicyAttributes.PasswordMustMeetComplexityRequirements.Tag].Exists)
            {
                _PasswordComplexity = this.ObjectHolder[PasswordPolicyAttributes.PasswordMustMeetComplexityRequirements.Tag].BoolValue;
            }
            else
            {
                _PasswordComplexity = false;
			}
			
			_PasswordComplexityCheckBox.Checked = _PasswordComplexity;

			if (this.ObjectHolder[PasswordPolicyAttributes.TermOfActionOfPasswords.Tag].Exists)
			{
				_TermPasswordValue = this.ObjectHolder[PasswordPolicyAttributes.TermOfActionOfPasswords.Tag].IntValue;
			}
			else
			{
				_TermPasswordValue = 30;
			}
			_TermPasswordNumericUpDown.Value = _TermPasswordValue;

			if (this.ObjectHolder[PasswordPolicyAttributes.IncorrectLoginAttemptsAfterAccountWillBeDisabled.Tag].Exists)
			{
				_AccountLockoutThreshold = this.ObjectHolder[PasswordPolicyAttributes.IncorrectLoginAttemptsAfterAccountWillBeDisabled.Tag].IntValue;
			}
			else
			{
				_AccountLockoutThreshold = 0;
			}
			_AccoutLockoutThresholdUpDown.Value = _AccountLockoutThreshold;

			if (this.ObjectHolder[PasswordPolicyAttributes.ReenableAccountTimeInMinutes.Tag].Exists)
			{
				_LockoutTime = this.ObjectHolder[PasswordPolicyAttributes.ReenableAccountTimeInMinutes.Tag].IntValue;
			}
			else
			{
				_LockoutTime = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.AccountLockoutThresholdParameters.ReenableAccountTimeInMinutes_DEFAULT;
			}
			// Math.Max raises a stored value that is below the control's minimum. A stored 0
			// displays as 1, while _LockoutTime keeps 0 as the baseline.
			_LockoutDurationUpDown.Value = Math.Max(_LockoutTime, (int)_LockoutDurationUpDown.Minimum);

			if (this.ObjectHolder[PasswordPolicyAttributes.ResetIncorrectAttemptsCounterInMinutes.Tag].Exists)
			{
				_ResetCounterTime = this.ObjectHolder[PasswordPolicyAttributes.ResetIncorrectAttemptsCounterInMinutes.Tag].IntValue;
			}
			else
			{
				_ResetCounterTime = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PasswordPolicy.AccountLockoutThresholdParameters.ResetIncorrectAttemptsCounterInMinutes_DEFAULT;
			}
			// The same clamp with the minimum of 15 set above: a stored 5 displays as 15, while
			// the baseline stays 5.
			_ResetLockoutCounterAfterUpDown.Value = Math.Max(_ResetCounterTime, (int)_ResetLockoutCounterAfterUpDown.Minimum);

			// Handlers are attached only after every control holds its loaded value, so the Value
			// and Checked assignments above raise no change notifications.
			_AdviceEvents();
		}
		#endregion

		#region _SetLayout
		private void _AdviceEvents()
		{
			_MinPasswordLengthNumericUpDown.ValueChanged += new EventHandler(_MinPasswordLengthNumericUpDown_ValueChanged);
			_PasswordComplexityCheckBox.CheckedChanged += new EventHandler(_PasswordComplexityCheckBox_CheckedChanged);
			_TermPasswordNumericUpDown.ValueChanged += new EventHandler(_TermPasswordNumericUpDown_ValueChanged);
			_AccoutLockoutThresholdUpDown.ValueChanged += new EventHandler(_AccoutLockoutThresholdUpDown_ValueChanged);
			_LockoutDurationUpDown.ValueChanged += new EventHandler(_LockoutDurationUpDown_ValueChanged);
			_ResetLockoutCounterAfterUpDown.ValueChanged += new EventHandler(_ResetLockoutCounterAfterUpDown_ValueChanged);
		}

		/// <summary>
		/// Removing new delegate instances still detaches the handlers, because delegates compare
		/// equal when their target and method match.
		/// </summary>
		private void _UnadviceEvents()
		{
			_MinPasswordLengthNumericUpDown.ValueChanged -= new EventHandler(_MinPasswordLengthNumericUpDown_ValueChanged);
			_PasswordComplexityCheckBox.CheckedChanged -= new EventHandler(_PasswordComplexityCheckBox_CheckedChanged);
			_TermPasswordNumericUpDown.ValueChanged -= new EventHandler(_TermPasswordNumericUpDown_ValueChanged);
			_AccoutLockoutThresholdUpDown.ValueChanged -= new EventHandler(_AccoutLockoutThresholdUpDown_ValueChanged);
			_LockoutDurationUpDown.ValueChanged -= new EventHandler(_LockoutDurationUpDown_ValueChanged);
			_ResetLockoutCounterAfterUpDown.ValueChanged -= new EventHandler(_ResetLockoutCounterAfterUpDown_ValueChanged);
		}

		/// <summary>
		/// Every handler passes the attribute tag, the baseline field and the control's current
		/// value, converted from decimal to int. The checkbox handler passes bools instead.
		/// </summary>
		private void _ResetLockoutCounterAfterUpDown_ValueChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PasswordPolicyAttributes.ResetIncorrectAttemptsCounterInMinutes.Tag, _ResetCounterTime, (int)_ResetLockoutCounterAfterUpDown.Value);
		}

		private void _LockoutDurationUpDown_ValueChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PasswordPolicyAttributes.ReenableAccountTimeInMinutes.Tag, _LockoutTime, (int)_LockoutDurationUpDown.Value);
		}

		private void _AccoutLockoutThresholdUpDown_ValueChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PasswordPolicyAttributes.IncorrectLoginAttemptsAfterAccountWillBeDisabled.Tag, _AccountLockoutThreshold, (int)_AccoutLockoutThresholdUpDown.Value);
		}
                
		private void _TermPasswordNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PasswordPolicyAttributes.TermOfActionOfPasswords.Tag, _TermPasswordValue, (int)_TermPasswordNumericUpDown.Value);
		}
                
		private void _MinPasswordLengthNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PasswordPolicyAttributes.MinimumPasswordLength.Tag, _MinPasswordLength, (int)_MinPasswordLengthNumericUpDown.Value);
		}

		private void _PasswordComplexityCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			ProcessValueChanged(PasswordPolicyAttributes.PasswordMustMeetComplexityRequirements.Tag, _PasswordComplexity, _PasswordComplexityCheckBox.Checked);
		}
		#endregion

		#region DataSaveCompleted, Shutdown
		/// <summary>
		/// Copies the displayed values into the baselines before the base call, so later edits are
		/// compared against what was just saved.
		/// </summary>
		public override void SaveCompleted()
		{
			_MinPasswordLength = (int)_MinPasswordLengthNumericUpDown.Value;
			_PasswordComplexity = _PasswordComplexityCheckBox.Checked;
			_TermPasswordValue = (int)_TermPasswordNumericUpDown.Value;
			_AccountLockoutThreshold = (int)_AccoutLockoutThresholdUpDown.Value;
			_LockoutTime = (int)_LockoutDurationUpDown.Value;
			_ResetCounterTime = (int)_ResetLockoutCounterAfterUpDown.Value;

			base.SaveCompleted();
		}

		public override void Shutdown()
		{
			base.Shutdown();

			// Detaches the six handlers attached at the end of ActivateRoutine.
			_UnadviceEvents();
		}
		#endregion
		
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the component container; the base call runs in both
			// cases.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region InitializeComponent
		/// <summary>
		/// Creates the child controls, groups each label, input and picture into a group box, and
		/// applies the localized resources. The ranges set here are: minimum length 0 to 20, term 1
		/// to 100000, and minimum 1 for duration and reset. ActivateRoutine later replaces the
		/// threshold, duration and reset ranges; the reset minimum, for example, goes from 1 to 15.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordPolicyControl));
            _MinPasswordLengthPictureBox = new System.Windows.Forms.PictureBox();
            _MinPasswordLengthGroupBox = new System.Windows.Forms.GroupBox();
            _MinPasswordLengthDescriptionLabel = new System.Windows.Forms.Label();
            _MinPasswordLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            _PasswordComplexityPictureBox = new System.Windows.Forms.PictureBox();
            _PasswordComplexityCheckBox = new System.Windows.Forms.CheckBox();
            _PasswordComplexityGroupBox = new System.Windows.Forms.GroupBox();
            _PasswordComplexityDescriptionLabel = new System.Windows.Forms.Label();
            _TermOfActionOfPasswordsGroupBox = new System.Windows.Forms.GroupBox();
            _TermPasswordDescriptionLabel = new System.Windows.Forms.Label();
            _TermPasswordNumericUpDown = new System.Windows.Forms.NumericUpDown();
            _TermPasswordPictureBox = new System.Windows.Forms.PictureBox();
            _AccountLockoutGroupBox = new System.Windows.Forms.GroupBox();
            _LabelLockoutThreshold = new System.Windows.Forms.Label();
            _AccoutLockoutThresholdUpDown = new System.Windows.Forms.NumericUpDown();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            _AccountLockoutDurationGroupBox = new System.Windows.Forms.GroupBox();
            _LabelLockoutDuration = new System.Windows.Forms.Label();
            _LockoutDurationUpDown = new System.Windows.Forms.NumericUpDown();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            ResetLockoutCounterGroupBox = new System.Windows.Forms.GroupBox();
            _LabelResetLockoutCounter = new System.Windows.Forms.Label();
            _ResetLockoutCounterAfterUpDown = new System.Windows.Forms.NumericUpDown();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(_MinPasswordLengthPictureBox)).BeginInit();
            _MinPasswordLengthGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_MinPasswordLengthNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_PasswordComplexityPictureBox)).BeginInit();
            _PasswordComplexityGroupBox.SuspendLayout();
            _TermOfActionOfPasswordsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_TermPasswordNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_TermPasswordPictureBox)).BeginInit();
            _AccountLockoutGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_AccoutLockoutThresholdUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            _AccountLockoutDurationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_LockoutDurationUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ResetLockoutCounterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_ResetLockoutCounterAfterUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // _MinPasswordLengthPictureBox
            // 
            resources.ApplyResources(this._MinPasswordLengthPictureBox, "_MinPasswordLengthPictureBox");
            this._MinPasswordLengthPictureBox.Name = "_MinPasswordLengthPictureBox";
            this._MinPasswordLengthPictureBox.TabStop = false;
            // 
            // _MinPasswordLengthGroupBox
            // 
            resources.ApplyResources(this._MinPasswordLengthGroupBox, "_MinPasswordLengthGroupBox");
            this._MinPasswordLengthGroupBox.Controls.Add(this._MinPasswordLengthDescriptionLabel);
            this._MinPasswordLengthGroupBox.Controls.Add(this._MinPasswordLengthNumericUpDown);
            this._MinPasswordLengthGroupBox.Controls.Add(this._MinPasswordLengthPictureBox);
            this._MinPasswordLengthGroupBox.Name = "_MinPasswordLengthGroupBox";
            this._MinPasswordLengthGroupBox.TabStop = false;
            // 
            // _MinPasswordLengthDescriptionLabel
            // 
            resources.ApplyResources(this._MinPasswordLengthDescriptionLabel, "_MinPasswordLengthDescriptionLabel");
            this._MinPasswordLengthDescriptionLabel.Name = "_MinPasswordLengthDescriptionLabel";
            // 
            // _MinPasswordLengthNumericUpDown
            // 
            resources.ApplyResources(this._MinPasswordLengthNumericUpDown, "_MinPasswordLengthNumericUpDown");
            this._MinPasswordLengthNumericUpDown.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this._MinPasswordLengthNumericUpDown.Name = "_MinPasswordLengthNumericUpDown";
            // 
            // _PasswordComplexityPictureBox
            // 
            resources.ApplyResources(this._PasswordComplexityPictureBox, "_PasswordComplexityPictureBox");
            this._PasswordComplexityPictureBox.Name = "_PasswordComplexityPictureBox";
            this._PasswordComplexityPictureBox.TabStop = false;
            // 
            // _PasswordComplexityCheckBox
            // 
            resources.ApplyResources(this._PasswordComplexityCheckBox, "_PasswordComplexityCheckBox");
            this._PasswordComplexityCheckBox.Name = "_PasswordComplexityCheckBox";
            this._PasswordComplexityCheckBox.UseVisualStyleBackColor = true;
            // 
            // _PasswordComplexityGroupBox
            // 
            resources.ApplyResources(this._PasswordComplexityGroupBox, "_PasswordComplexityGroupBox");
            this._PasswordComplexityGroupBox.Controls.Add(this._PasswordComplexityDescriptionLabel);
            this._PasswordComplexityGroupBox.Controls.Add(this._PasswordComplexityCheckBox);
            this._PasswordComplexityGroupBox.Controls.Add(this._PasswordComplexityPictureBox);
            this._PasswordComplexityGroupBox.Name = "_PasswordComplexityGroupBox";
            this._PasswordComplexityGroupBox.TabStop = false;
            // 
            // _PasswordComplexityDescriptionLabel
            // 
            resources.ApplyResources(this._PasswordComplexityDescriptionLabel, "_PasswordComplexityDescriptionLabel");
            this._PasswordComplexityDescriptionLabel.Name = "_PasswordComplexityDescriptionLabel";
            // 
            // _TermOfActionOfPasswordsGroupBox
            // 
            resources.ApplyResources(this._TermOfActionOfPasswordsGroupBox, "_TermOfActionOfPasswordsGroupBox");
            this._TermOfActionOfPasswordsGroupBox.Controls.Add(this._TermPasswordDescriptionLabel);
            this._TermOfActionOfPasswordsGroupBox.Controls.Add(this._TermPasswordNumericUpDown);
            this._TermOfActionOfPasswordsGroupBox.Controls.Add(this._TermPasswordPictureBox);
            this._TermOfActionOfPasswordsGroupBox.Name = "_TermOfActionOfPasswordsGroupBox";
            this._TermOfActionOfPasswordsGroupBox.TabStop = false;
            // 
            // _TermPasswordDescriptionLabel
            // 
            resources.ApplyResources(this._TermPasswordDescriptionLabel, "_TermPasswordDescriptionLabel");
            this._TermPasswordDescriptionLabel.Name = "_TermPasswordDescriptionLabel";
            // 
            // _TermPasswordNumericUpDown
            // 
            resources.ApplyResources(this._TermPasswordNumericUpDown, "_TermPasswordNumericUpDown");
            this._TermPasswordNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this._TermPasswordNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._TermPasswordNumericUpDown.Name = "_TermPasswordNumericUpDown";
            this._TermPasswordNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _TermPasswordPictureBox
            // 
            resources.ApplyResources(this._TermPasswordPictureBox, "_TermPasswordPictureBox");
            this._TermPasswordPictureBox.Name = "_TermPasswordPictureBox";
            this._TermPasswordPictureBox.TabStop = false;
            // 
            // _AccountLockoutGroupBox
            // 
            resources.ApplyResources(this._AccountLockoutGroupBox, "_AccountLockoutGroupBox");
            this._AccountLockoutGroupBox.Controls.Add(this._LabelLockoutThreshold);
            this._AccountLockoutGroupBox.Controls.Add(this._AccoutLockoutThresholdUpDown);
            this._AccountLockoutGroupBox.Controls.Add(this.pictureBox1);
            this._AccountLockoutGroupBox.Name = "_AccountLockoutGroupBox";
            this._AccountLockoutGroupBox.TabStop = false;
            // 
            // _LabelLockoutThreshold
            // 
            resources.ApplyResources(this._LabelLockoutThreshold, "_LabelLockoutThreshold");
            this._LabelLockoutThreshold.Name = "_LabelLockoutThreshold";
            // 
            // _AccoutLockoutThresholdUpDown
            // 
            resources.ApplyResources(this._AccoutLockoutThresholdUpDown, "_AccoutLockoutThresholdUpDown");
            this._AccoutLockoutThresholdUpDown.Name = "_AccoutLockoutThresholdUpDown";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _AccountLockoutDurationGroupBox
            // 
            resources.ApplyResources(this._AccountLockoutDurationGroupBox, "_AccountLockoutDurationGroupBox");
            this._AccountLockoutDurationGroupBox.Controls.Add(this._LabelLockoutDuration);
            this._AccountLockoutDurationGroupBox.Controls.Add(this._LockoutDurationUpDown);
            this._AccountLockoutDurationGroupBox.Controls.Add(this.pictureBox2);
            this._AccountLockoutDurationGroupBox.Name = "_AccountLockoutDurationGroupBox";
            this._AccountLockoutDurationGroupBox.TabStop = false;
            // 
            // _LabelLockoutDuration
            // 
            resources.ApplyResources(this._LabelLockoutDuration, "_LabelLockoutDuration");
            this._LabelLockoutDuration.Name = "_LabelLockoutDuration";
            // 
            // _LockoutDurationUpDown
            // 
            resources.ApplyResources(this._LockoutDurationUpDown, "_LockoutDurationUpDown");
            this._LockoutDurationUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._LockoutDurationUpDown.Name = "_LockoutDurationUpDown";
            this._LockoutDurationUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // ResetLockoutCounterGroupBox
            // 
            resources.ApplyResources(this.ResetLockoutCounterGroupBox, "ResetLockoutCounterGroupBox");
            this.ResetLockoutCounterGroupBox.Controls.Add(this._LabelResetLockoutCounter);
            this.ResetLockoutCounterGroupBox.Controls.Add(this._ResetLockoutCounterAfterUpDown);
            this.ResetLockoutCounterGroupBox.Controls.Add(this.pictureBox3);
            this.ResetLockoutCounterGroupBox.Name = "ResetLockoutCounterGroupBox";
            this.ResetLockoutCounterGroupBox.TabStop = false;
            // 
            // _LabelResetLockoutCounter
            // 
            resources.ApplyResources(this._LabelResetLockoutCounter, "_LabelResetLockoutCounter");
            this._LabelResetLockoutCounter.Name = "_LabelResetLockoutCounter";
            // 
            // _ResetLockoutCounterAfterUpDown
            // 
            resources.ApplyResources(this._ResetLockoutCounterAfterUpDown, "_ResetLockoutCounterAfterUpDown");
            this._ResetLockoutCounterAfterUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._ResetLockoutCounterAfterUpDown.Name = "_ResetLockoutCounterAfterUpDown";
            this._ResetLockoutCounterAfterUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // pictureBox3
            // 
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // PasswordPolicyControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ResetLockoutCounterGroupBox);
            this.Controls.Add(this._AccountLockoutDurationGroupBox);
            this.Controls.Add(this._AccountLockoutGroupBox);
            this.Controls.Add(this._TermOfActionOfPasswordsGroupBox);
            this.Controls.Add(this._PasswordComplexityGroupBox);
            this.Controls.Add(this._MinPasswordLengthGroupBox);
            this.Name = "PasswordPolicyControl";
            ((System.ComponentModel.ISupportInitialize)(this._MinPasswordLengthPictureBox)).EndInit();
            this._MinPasswordLengthGroupBox.ResumeLayout(false);
            this._MinPasswordLengthGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MinPasswordLengthNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PasswordComplexityPictureBox)).EndInit();
            this._PasswordComplexityGroupBox.ResumeLayout(false);
            this._PasswordComplexityGroupBox.PerformLayout();
            this._TermOfActionOfPasswordsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._TermPasswordNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._TermPasswordPictureBox)).EndInit();
            this._AccountLockoutGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._AccoutLockoutThresholdUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._AccountLockoutDurationGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._LockoutDurationUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResetLockoutCounterGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._ResetLockoutCounterAfterUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
