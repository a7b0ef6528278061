/*
 * Edits two ticket-authentication settings in a properties control: a server machine name with
 * port, and a ticket lifetime in days. ActivateRoutine copies the stored attribute values into the
 * text box and numeric box, keeps them as baseline fields, and then attaches the change handlers.
 * Each edit reports the baseline and the new value to the base control and revalidates the text
 * box. CanSave adds that validation to the base answer, SaveCompleted moves the baselines to the
 * saved values, and Shutdown detaches the handlers and resets the baselines, so each activation
 * needs a matching shutdown.
 */
using static Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema.Dictionary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.ComponentModel;
using System.Linq;

namespace Dravodor.JalmeZo.TicketAuthentication.Plugin
{
    [ToolboxItem(false), Browsable(false)]
    public class ManagementForm : BasePropertiesControl
    {
        /// <summary>
        /// Baselines passed as the old value to ProcessValueChanged; set on activation and after
        /// each save, and reset by Shutdown.
        /// </summary>
        private string _MachineNameAndPort = null;
        private int _LifeTimeDays = 0;

        public ManagementForm()
        {
            this.InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get { return ManagementFormInfo.UniqueName; }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // A missing or non-existing attribute leaves the control at its designer default
            // (empty text, or 3 days) and the baseline at null or 0.
            var objWithUri = base.ObjectHolder[Attributes.ServerMachineNameAndPort.Tag];

            if (objWithUri != null && objWithUri.Exists)
            {
                _TextBoxMachineName.Text = _MachineNameAndPort = objWithUri.StringValue;
            }

            var objWithLifeTime = base.ObjectHolder[Attributes.TicketLifetimeInDays.Tag];

            if (objWithLifeTime != null && objWithLifeTime.Exists)
            {
                // Assigning NumericUpDown.Value outside its 3 to 365 range throws
                // ArgumentOutOfRangeException, so the stored lifetime must lie in that range.
                _NumericLifeTimeDays.Value = _LifeTimeDays = objWithLifeTime.IntValue;
            }

            // Handlers are attached only after the controls are filled, so loading the stored
            // values reports no change.
            _TextBoxMachineName.TextChanged += _TextBoxMachineName_TextChanged;
            _NumericLifeTimeDays.ValueChanged += _NumericLifeTimeDays_ValueChanged;

            // Clears any error mark left from an earlier activation; validation runs again on the
            // next edit or CanSave check.
            _ErrorProvider.SetError(_TextBoxMachineName, null);
        }

        private void _NumericLifeTimeDays_ValueChanged(object sender, EventArgs e)
        {
            base.ProcessValueChanged(Attributes.TicketLifetimeInDays.Tag, _LifeTimeDays, (int)_NumericLifeTimeDays.Value);

            _ErrorUpdate();
        }

        private void _TextBoxMachineName_TextChanged(object sender, EventArgs e)
        {
            base.ProcessValueChanged(Attributes.ServerMachineNameAndPort.Tag, _MachineNameAndPort, _TextBoxMachineName.Text);

            _ErrorUpdate();
        }

        private bool _ErrorUpdate()
        {
            bool hasError = false;

            // The mark is cleared first so that text which has become valid loses its old error.
            _ErrorProvider.SetError(_TextBoxMachineName, null);

            if (string.IsNullOrWhiteSpace(_TextBoxMachineName.Text))
            {
                hasError = true;
            }
            else
            {
                string text = _TextBoxMachineName.Text;

                // Valid text is non-blank, contains no double quote and contains a colon:
                // "server:8080" passes, while "server" and "\"server:8080\"" fail.
                if (text.Contains('"') || !text.Contains(':'))
                {
                    hasError = true;
                }
            }

            if (hasError)
            {
                _ErrorProvider.SetError(_TextBoxMachineName, Resources.InvalidValue);
            }

            return !hasError;
        }

        public override bool CanSave
        {
            get 
            {
                if (!Activated)
                {
                    return base.CanSave;
                }
                // The non-short-circuit & runs _ErrorUpdate, which refreshes the error mark, even
                // when base.CanSave is false.
                return base.CanSave & _ErrorUpdate();
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // The saved values become the new baseline, so later edits are compared with what was
            // stored.
            _MachineNameAndPort = _TextBoxMachineName.Text;
            _LifeTimeDays = (int)_NumericLifeTimeDays.Value;
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Detaching here stops a later ActivateRoutine from attaching each handler a second
            // time.
            _TextBoxMachineName.TextChanged -= _TextBoxMachineName_TextChanged;
            _NumericLifeTimeDays.ValueChanged -= _NumericLifeTimeDays_ValueChanged;

            _MachineNameAndPort = null;
            _LifeTimeDays = 0;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the ErrorProvider, so disposing it releases that
            // provider.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
            this._NumericLifeTimeDays = new System.Windows.Forms.NumericUpDown();
            this._TextBoxMachineName = new System.Windows.Forms.TextBox();
            this._LabelMachineName = new System.Windows.Forms.Label();
            this._LabelTicketLifeTime = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._NumericLifeTimeDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _NumericLifeTimeDays
            // 
            resources.ApplyResources(this._NumericLifeTimeDays, "_NumericLifeTimeDays");
            this._NumericLifeTimeDays.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this._NumericLifeTimeDays.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this._NumericLifeTimeDays.Name = "_NumericLifeTimeDays";
            this._NumericLifeTimeDays.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // _TextBoxMachineName
            // 
            resources.ApplyResources(this._TextBoxMachineName, "_TextBoxMachineName");
            this._TextBoxMachineName.Name = "_TextBoxMachineName";
            // 
            // _LabelMachineName
            // 
            resources.ApplyResources(this._LabelMachineName, "_LabelMachineName");
            this._LabelMachineName.Name = "_LabelMachineName";
            // 
            // _LabelTicketLifeTime
            // 
            resources.ApplyResources(this._LabelTicketLifeTime, "_LabelTicketLifeTime");
            this._LabelTicketLifeTime.Name = "_LabelTicketLifeTime";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // ManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelTicketLifeTime);
            this.Controls.Add(this._LabelMachineName);
            this.Controls.Add(this._TextBoxMachineName);
            this.Controls.Add(this._NumericLifeTimeDays);
            this.Name = "ManagementForm";
            ((System.ComponentModel.ISupportInitialize)(this._NumericLifeTimeDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.NumericUpDown _NumericLifeTimeDays;
        private System.Windows.Forms.TextBox _TextBoxMachineName;
        private System.Windows.Forms.Label _LabelMachineName;
        private System.Windows.Forms.Label _LabelTicketLifeTime;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        #endregion
    }
}
