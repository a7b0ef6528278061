/*
 * Lets the user pick an employee signature and, if wanted, a stamp signature from a set of stored
 * digital signature objects. The constructor reads each object's signature bytes through the
 * session's object data manager and gets the signer name from the certificate in those bytes. It
 * adds one shared item per readable signature to both combo boxes and preselects the passed-in
 * choices. A change in either box reruns one check, which enables OK only when an employee
 * signature is chosen and any chosen stamp differs from it. After the dialog closes, the four
 * properties read back the current selections.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;



namespace Dravodor.JalmeZo.Vchasno.Plugin {
    public partial class ChooseDigitalSignaturesForm : Form {

        /// <summary>
        /// Both combo boxes show the item's ToString result, so Text is the visible label and the
        /// OID is what callers get back.
        /// </summary>
        class DigitalSignatureComboBoxItem { 
            public string Text { get; set; }
            public DS.OID DigitalSignatureOID { get; set; }

            public override string ToString() {
                return Text;
            }
        }

        private ISession _Session;
        ErrorProvider _ErrorProvider = new ErrorProvider();

        public ChooseDigitalSignaturesForm(ISession session, DS.OID[] signOIDs, DS.OID signOID, DS.OID stampOID) {
            if (session == null)
                throw new ArgumentNullException("session");
            
            _Session = session;

            InitializeComponent();

            // OK starts disabled and only the selection check can enable it; the early return on
            // null or empty signOIDs leaves both lists empty and OK disabled.
            _OKButton.Enabled = false;

            if (signOIDs == null || signOIDs.Length == 0)
                return;

            // A value of -1 means no preselection: the wanted OID was empty, was not in signOIDs,
            // or its signature could not be read.
            int signIndex = -1;
            int stampIndex = -1;

            for (int i = 0; i < signOIDs.Length; i++) {
                DS.ObjectProperty[] tmp = _Session.ObjectDataManager.GetProperties(signOIDs[i], new DS.TPropertyTag[] { DigitalSignature.Attributes.Signature.Tag });

                // Objects without the signature property as their first returned value are
                // skipped, so list positions need not match positions in signOIDs.
                if (tmp != null && tmp.Length > 0 && tmp[0].PropertyTag.IsEquals(DigitalSignature.Attributes.Signature.Tag)) {
                    byte[] _Signature = tmp[0].Value.GetbinVal();

                    // A verifier context is created and disposed for each signature; if it does
                    // not implement ISignerCertificateInfo, that signature is left out of both
                    // lists.
                    using (IDigitalSignatureVerifierContext verifierContext = new DigitalSignatureContext(_Session).Provider.CreateProviderContext().CreateDigitalSignatureVerifierContext(null)) {
                        ISignerCertificateInfo info = verifierContext as ISignerCertificateInfo;
                        if (info != null) {
                            string signerName;
                            string subject;
                            string issuer;
                            info.GetSignerCertificateInfoFromSignature(_Signature, out signerName, out subject, out issuer);

                            DigitalSignatureComboBoxItem child = new DigitalSignatureComboBoxItem();

                            child.Text = signerName;
                            child.DigitalSignatureOID = signOIDs[i];

                            // The same item object goes into both boxes, so the lists stay in step
                            // and comparing OIDs can detect the same signature picked twice.
                            _EmployeeSignComboBox.Items.Add(child);
                            _StampSignComboBox.Items.Add(child);

                            if (!signOID.IsEmptyOrUnspecified() && signOID.IsEquals(signOIDs[i])) {
                                // The index comes from the item count, not from i; for example, if
                                // the second of three OIDs is skipped, a match on the third gives
                                // index 1.
                                signIndex = _EmployeeSignComboBox.Items.Count - 1;
                            }

                            if (!stampOID.IsEmptyOrUnspecified() && stampOID.IsEquals(signOIDs[i])) {
                                stampIndex = _StampSignComboBox.Items.Count - 1;
                            }
                        }
                    }
                }
            }

            // Setting SelectedIndex raises SelectedIndexChanged, which is already wired by
            // InitializeComponent, so a valid preselection enables OK without user action.
            if (signIndex != -1) {
                _EmployeeSignComboBox.SelectedIndex = signIndex;
            }

            if (stampIndex != -1) {
                _StampSignComboBox.SelectedIndex = stampIndex;
            }
        }

        private void _EmployeeSignComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            _UpdateOKButtonState();
        }

        private void _StampSignComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            _UpdateOKButtonState();
        }

        /// <summary>
        /// Old error marks are cleared first. Outcomes: both chosen and different enables OK; both
        /// the same shows an error on the stamp box and keeps OK disabled; only the employee chosen
        /// enables OK; no employee keeps it disabled.
        /// </summary>
        private void _UpdateOKButtonState() {
            _ErrorProvider.SetError(_EmployeeSignComboBox, string.Empty);
            _ErrorProvider.SetError(_StampSignComboBox, string.Empty);

            _OKButton.Enabled = false;

            if (_EmployeeSignComboBox.SelectedItem != null && _StampSignComboBox.SelectedItem != null) {
                DigitalSignatureComboBoxItem employee = (DigitalSignatureComboBoxItem)_EmployeeSignComboBox.SelectedItem;
                DigitalSignatureComboBoxItem stamp = (DigitalSignatureComboBoxItem)_StampSignComboBox.SelectedItem;

                if (employee.DigitalSignatureOID.IsEquals(stamp.DigitalSignatureOID)) {
                    _ErrorProvider.SetIconPadding(_StampSignComboBox, -35);
                    _ErrorProvider.SetError(_StampSignComboBox, Resource.CannotSelectSameSignaturesText);
                } else {
                    _OKButton.Enabled = true;
                }
            } else if (_EmployeeSignComboBox.SelectedItem != null) {
                _OKButton.Enabled = true;
            }
        }



        /// <summary>
        /// Returns Converters.OID.Unspecified when no employee signature is chosen; the other three
        /// properties follow the same pattern, with the names falling back to an empty string.
        /// </summary>
        public DS.OID SelectedSignatureOID {
            get {
                DS.OID result = Converters.OID.Unspecified;

                if (_EmployeeSignComboBox.SelectedItem != null) {
                    return ((DigitalSignatureComboBoxItem)_EmployeeSignComboBox.SelectedItem).DigitalSignatureOID;
                }

                return result;
            }
        }

        public string SelectedSignatureSignerName {
            get {
                string result = string.Empty;

                if (_EmployeeSignComboBox.SelectedItem != null) {
                    return ((DigitalSignatureComboBoxItem)_EmployeeSignComboBox.SelectedItem).Text;
                }

                return result;
            }
        }

        public DS.OID SelectedStampOID {
            get {
                DS.OID result = Converters.OID.Unspecified;

                if (_StampSignComboBox.SelectedItem != null) {
                    return ((DigitalSignatureComboBoxItem)_StampSignComboBox.SelectedItem).DigitalSignatureOID;
                }

                return result;
            }
        }

        public string SelectedStampSignerName {
            get {
                string result = string.Empty;

                if (_StampSignComboBox.SelectedItem != null) {
                    return ((DigitalSignatureComboBoxItem)_StampSignComboBox.SelectedItem).Text;
                }

                return result;
            }
        }
    }
}
