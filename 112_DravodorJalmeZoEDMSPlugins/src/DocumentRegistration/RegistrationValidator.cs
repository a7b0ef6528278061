/*
 * Checks a registration number before a document is registered, and cancels the registration event
 * when the check fails. ValidateRegNumber stores the event arguments; the private check then reads
 * the document's category and id from them, asks the registration manager which documents already
 * use that number and date, and warns or asks the user through message boxes. Server settings and
 * the registration manager are each created on first use from the session passed to the
 * constructor.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;



namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration {
    public class RegistrationValidator {
        protected const string BusinessLogicExternalModuleName = "Бизнес-логика";

        /// <summary>
        /// Set by ValidateRegNumber before the private check runs, because the check reads the
        /// document holder from here.
        /// </summary>
        private RegistrationEventArgs _EventArgs;
        private IJalmeZoSession _SessionJalmeZo;
        private ServerSettings _ServerSettings;
        private InterfaceHolder<IRegistrationManager> _RegistrationManager;


        public RegistrationValidator(IJalmeZoSession sessionFosDoc) {
            _SessionJalmeZo = sessionFosDoc;
        }


        public void ValidateRegNumber(RegistrationEventArgs eventArgs) {
            // Stored before the null test, so a null call leaves this field null and returns
            // without setting Cancel.
            _EventArgs = eventArgs;

            if (eventArgs == null)
                return;

            // Cancel becomes true whenever the check returns false, including when the user
            // declines the duplicate prompt.
            eventArgs.Cancel = !_ValidateRegNumber(eventArgs.RegistrationNumber, eventArgs.RegistrationDate);
        }



        private ServerSettings ServerSettings {
            get {
                if (_ServerSettings == null) {
                    _ServerSettings = new ServerSettings(_SessionJalmeZo);
                }

                return _ServerSettings;
            }
            set {
                _ServerSettings = value;
            }
        }

        internal InterfaceHolder<IRegistrationManager> RegistrationManager {
            get {
                if (_RegistrationManager == null) {
                    _RegistrationManager = new InterfaceHolder<IRegistrationManager>(
                        BusinessLogicExternalModuleName,
                        typeof(IRegistrationManager).FullName);

                    _RegistrationManager.Session = _SessionJalmeZo;
                }

                return _RegistrationManager;
            }
        }



        private bool _ValidateRegNumber(string regNumber, DateTime regDate) {
            if (string.IsNullOrEmpty(regNumber) || regNumber.Trim().Length == 0) {
                MessageBox.Show(Resources.YouMustEnterRegNumber_Msg, Resources.DialogCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // When this setting is on, only the empty-number check applies, and the category and
            // duplicate checks are skipped.
            if (ServerSettings.DontCheckRegistrationNumber) {
                return true;
            }

            // With no document holder the id is empty, which the next test rejects with a warning.
            var numerationCategoryId = _EventArgs.DocumentHolder != null ? _EventArgs.DocumentHolder.CategoryId : OID.Empty;

            if (OID.IsEmptyOrUnspecified(numerationCategoryId)) {
                MessageBox.Show(Resources.CategoryNotSet_Msg, Resources.DialogCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Trimmed so that " 15 " and "15" query the same registered number.
            regNumber = regNumber.Trim();

            DS.OID[] docIds = RegistrationManager.Interface.GetRegisteredDocuments(numerationCategoryId, regNumber, regDate);
            DS.OID currentDocId = OID.Empty;

            if (_EventArgs.DocumentHolder != null) {
                currentDocId = _EventArgs.DocumentHolder.Id;
            }

            // A single match that is the current document itself, such as registering the same
            // document again, is not a duplicate. Two or more matches count as duplicates even if
            // one of them is the current document.
            if (docIds == null || docIds.Length == 0 || (docIds.Length == 1 && OID.Equals(docIds[0], currentDocId))) {
                return true;
            }

            // Stays empty when the first matching document has no string display name, so the
            // message shows a blank name.
            string existRegistrationText = string.Empty;
            DS.ObjectProperty[] docProps = _SessionJalmeZo.ObjectDataManager.GetProperties(docIds[0], new DS.TPropertyTag[] { PropertyTags.DisplayName });

            if (docProps != null && docProps.Length == 1 && docProps[0].Value.Discriminator == DS.MValueType.str) {
                existRegistrationText = docProps[0].Value.GetstrVal();
            }

            {
                string message = string.Format(Resources.RegNumberAlreadyUsed_Msg, existRegistrationText);

                // With duplicates disallowed the user is only warned. Otherwise the next block
                // asks for confirmation, with Cancel as the default button.
                if (!ServerSettings.AllowRegistrationWithSameNumber) {
                    MessageBox.Show(message, Resources.DialogCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            {
                string message = string.Format(Resources.RegNumberAlreadyUsed_Question, existRegistrationText);
                DialogResult dialogResult = MessageBox.Show(message, Resources.DialogCaption_Text,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);

                if (dialogResult != DialogResult.OK) {
                    return false;
                }
            }

            return true;
        }
    }
}
