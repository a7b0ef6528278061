/*
 * Lets a user send a registration acknowledgement for an incoming email document and shows whether
 * one has already been sent. RegAckControl is set up through Initialize, which asks the ack sender
 * for the last send date and shows a hint. Clicking the send button opens RegNumberForm as a modal
 * dialog to collect a registration number and date. Those values, the sender address from the
 * extractor and the stored email ID go to the ack sender, and the date it returns refreshes the
 * hint.
 */
namespace BrimeTro.Express.Plugin {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;


    /// <summary>
    /// Hosted user control whose send button depends on Initialize having been called first.
    /// </summary>
    public class RegAckControl : UserControl {
        private IDocument _Document = null;
        private DS.OID _EmailID;
        private BrimeTro.Express.Plugin.Ack.IExpressAckSender _AckSender;
        private BrimeTro.Express.Plugin.Ack.ISenderAddressExtractor _SenderAddressExtractor;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _GroupBoxRegAck;
        private System.Windows.Forms.Button _ButtonSendRegAck;
        private System.Windows.Forms.Label _LabelDontForgetMessage;

        public RegAckControl() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must run before the send button is used. A null document, sender or extractor throws at
        /// once, so the click handler can rely on them.
        /// </summary>
        internal void Initialize(IDocument document, DS.OID emailID, BrimeTro.Express.Plugin.Ack.IExpressAckSender ackSender, BrimeTro.Express.Plugin.Ack.ISenderAddressExtractor senderAddressExtractor) {
            this._Document = document ?? throw new ArgumentNullException("document");
            this._EmailID = emailID;
            this._AckSender = ackSender ?? throw new ArgumentNullException("ackSender");
            this._SenderAddressExtractor = senderAddressExtractor ?? throw new ArgumentNullException("senderAddressExtractor");

            // The hint logic treats DateTime.MinValue from the sender as meaning no
            // acknowledgement has been sent yet.
            DateTime last = this._AckSender.GetRegistrationAckSendDate(emailID);
            this._ShowHintAboutAck(last);
        }

        /// <summary>
        /// MinValue shows a reminder on light yellow. Any other date is formatted into the
        /// sent-date text on the standard Control background.
        /// </summary>
        private void _ShowHintAboutAck(DateTime regAckSendDate) {
            if (regAckSendDate == DateTime.MinValue) {
                this._LabelDontForgetMessage.Text = Resource.DontForgetToSendRegAck;
                this._LabelDontForgetMessage.BackColor = System.Drawing.Color.LightYellow;
            } else {
                this._LabelDontForgetMessage.Text = string.Format(Resource.RegAckSentDate, regAckSendDate);
                this._LabelDontForgetMessage.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            }
        }

        /// <summary>
        /// Every failure, including the guard exceptions below and errors from the sender, is
        /// caught and shown in the shared exception form instead of escaping the event handler.
        /// </summary>
        private void _ButtonSendRegAck_Click(object sender, EventArgs e) {
            try {
                // Acknowledgement-type documents are refused, because they need no registration
                // acknowledgement.
                if (_Document == null) {
                    throw new System.ArgumentNullException(nameof(_Document));
                } else if (_Document.MessageType == Dravodor.JalmeZo.ExternalModules.EDMS.SEV.MsgType.Acknowledgement) {
                    throw new ApplicationException("MsgType.Acknowledgement не потрібно надсилати повідомленя про реєстрацію");
                }


                string regNum;
                DateTime regDate;
                // Cancelling or closing the dialog without OK returns without sending anything.
                // The values are read before the using block disposes the form.
                using (RegNumberForm f = new RegNumberForm()) {
                    if (f.ShowDialog(this) != System.Windows.Forms.DialogResult.OK) {
                        return;
                    }

                    regNum = f.RegNumber;
                    regDate = f.RegDate;
                }

                // The sender address is fetched only after the user confirms, so a cancelled
                // dialog triggers no extraction.
                string tempSenderAddress = _SenderAddressExtractor.GetSenderAddress();
                var date = this._AckSender.SendRegistered(_EmailID, _Document, tempSenderAddress, regNum, regDate);

                System.Windows.Forms.MessageBox.Show(this.Parent, Resource.AckRegisteredWasSent, this._ButtonSendRegAck.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The hint uses the date returned by SendRegistered rather than the entered
                // registration date.
                this._ShowHintAboutAck(date);
            } catch (Exception exc) {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, Resource.ErrorOccured);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegAckControl));
            this._GroupBoxRegAck = new System.Windows.Forms.GroupBox();
            this._ButtonSendRegAck = new System.Windows.Forms.Button();
            this._LabelDontForgetMessage = new System.Windows.Forms.Label();
            this._GroupBoxRegAck.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GroupBoxRegAck
            // 
            this._GroupBoxRegAck.Controls.Add(this._ButtonSendRegAck);
            this._GroupBoxRegAck.Controls.Add(this._LabelDontForgetMessage);
            resources.ApplyResources(this._GroupBoxRegAck, "_GroupBoxRegAck");
            this._GroupBoxRegAck.Name = "_GroupBoxRegAck";
            this._GroupBoxRegAck.TabStop = false;
            // 
            // _ButtonSendRegAck
            // 
            resources.ApplyResources(this._ButtonSendRegAck, "_ButtonSendRegAck");
            this._ButtonSendRegAck.Name = "_ButtonSendRegAck";
            this._ButtonSendRegAck.UseVisualStyleBackColor = true;
            this._ButtonSendRegAck.Click += new System.EventHandler(this._ButtonSendRegAck_Click);
            // 
            // _LabelDontForgetMessage
            // 
            resources.ApplyResources(this._LabelDontForgetMessage, "_LabelDontForgetMessage");
            this._LabelDontForgetMessage.BackColor = System.Drawing.SystemColors.Info;
            this._LabelDontForgetMessage.Name = "_LabelDontForgetMessage";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxRegAck);
            this.Name = "RegAckControl";
            this._GroupBoxRegAck.ResumeLayout(false);
            this._GroupBoxRegAck.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}

namespace BrimeTro.Express.Plugin {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// Modal dialog that asks for a registration number and date. It exposes them only after a
    /// valid OK close.
    /// </summary>
    public class RegNumberForm : Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker _DateTimePickerRegistration;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _TextBoxRegNumber;
        private System.Windows.Forms.Label _LabelRegNumber;
        private System.Windows.Forms.Label _LabelDescription;
        private System.Windows.Forms.Label _LabelMainOutgoing;
        private System.Windows.Forms.PictureBox _PictureBoxInfo;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;

        public RegNumberForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Set only when the dialog closes with OK and passes validation. Otherwise both properties
        /// keep their defaults.
        /// </summary>
        public string RegNumber { get; private set; }
        public DateTime RegDate { get; private set; }

        /// <summary>
        /// Clears any earlier error mark first, so a corrected entry no longer shows the old
        /// warning.
        /// </summary>
        private bool _Validate() {
            this._ErrorProvider.SetError(this._TextBoxRegNumber, null);
            // For example, "   " trims to empty and fails, while " 12/3 " passes.
            if (string.IsNullOrWhiteSpace(this._TextBoxRegNumber.Text.Trim())) {
                this._ErrorProvider.SetError(this._TextBoxRegNumber, Resource.RegNumberRequired);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs for every close path, but only an OK result is validated. Cancel or the window
        /// close button skips validation and leaves the properties unset.
        /// </summary>
        private void RegNumberForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK) {
                // Setting Cancel to true keeps the dialog open so the user can fix an empty
                // number.
                bool r = !this._Validate();
                e.Cancel = r;

                // The stored number is trimmed, so " 12/3 " becomes "12/3".
                if (r == false) {
                    this.RegNumber = this._TextBoxRegNumber.Text.Trim();
                    this.RegDate = this._DateTimePickerRegistration.Value;
                }
            }
        }

        /// <summary>
        /// Disposing components also releases the ErrorProvider, which is created in that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegNumberForm));
            this._DateTimePickerRegistration = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this._TextBoxRegNumber = new System.Windows.Forms.TextBox();
            this._LabelRegNumber = new System.Windows.Forms.Label();
            this._LabelDescription = new System.Windows.Forms.Label();
            this._LabelMainOutgoing = new System.Windows.Forms.Label();
            this._PictureBoxInfo = new System.Windows.Forms.PictureBox();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _DateTimePickerRegistration
            // 
            resources.ApplyResources(this._DateTimePickerRegistration, "_DateTimePickerRegistration");
            this._DateTimePickerRegistration.Name = "_DateTimePickerRegistration";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _TextBoxRegNumber
            // 
            resources.ApplyResources(this._TextBoxRegNumber, "_TextBoxRegNumber");
            this._TextBoxRegNumber.Name = "_TextBoxRegNumber";
            // 
            // _LabelRegNumber
            // 
            resources.ApplyResources(this._LabelRegNumber, "_LabelRegNumber");
            this._LabelRegNumber.Name = "_LabelRegNumber";
            // 
            // _LabelDescription
            // 
            resources.ApplyResources(this._LabelDescription, "_LabelDescription");
            this._LabelDescription.Name = "_LabelDescription";
            // 
            // _LabelMainOutgoing
            // 
            this._LabelMainOutgoing.AutoEllipsis = true;
            resources.ApplyResources(this._LabelMainOutgoing, "_LabelMainOutgoing");
            this._LabelMainOutgoing.Name = "_LabelMainOutgoing";
            // 
            // _PictureBoxInfo
            // 
            this._PictureBoxInfo.Image = global::BrimeTro.Express.Plugin.Resource.document_ok;
            resources.ApplyResources(this._PictureBoxInfo, "_PictureBoxInfo");
            this._PictureBoxInfo.Name = "_PictureBoxInfo";
            this._PictureBoxInfo.TabStop = false;
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // RegNumberForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this._DateTimePickerRegistration);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._TextBoxRegNumber);
            this.Controls.Add(this._LabelRegNumber);
            this.Controls.Add(this._LabelDescription);
            this.Controls.Add(this._LabelMainOutgoing);
            this.Controls.Add(this._PictureBoxInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegNumberForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegNumberForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBoxInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
