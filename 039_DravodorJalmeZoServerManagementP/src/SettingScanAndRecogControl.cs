/*
 * Settings page whose button opens SelectLanguageForm for the OCR languages property of the held
 * object. ActivateRoutine reads the stored languages as the baseline and subscribes the click
 * handler. A confirmed dialog keeps its choice as the pending selection and reports the old and
 * new values to the host form through ProcessValueChanged. Dirty always returns false and
 * SaveRoutine does nothing, so changes leave this page only through that host call; SaveCompleted
 * then promotes the pending selection to the baseline.
 */
using Dravodor.TemplateLibrary;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes;
using Dravodor.JalmeZo.ServerManagement.Plugin;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    /// <summary>
    /// Hosted control for settings
    /// Scan and Recognize
    /// </summary>
    internal partial class SettingScanAndRecogControl: UserControl, IManagementSettingsControl
    {
        #region Variables

        private IObjectHolder _ObjectHolder;

        /// <summary>
        /// Stays null when the holder lacks the property, and then the dialog and
        /// ProcessValueChanged receive that null.
        /// </summary>
        private string[] _InitialLang;
        /// <summary>
        /// Null until the dialog is confirmed, and reset to null by SaveCompleted.
        /// </summary>
        private string[] _SelectedLang;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public SettingScanAndRecogControl() :
            base()
        {
            InitializeComponent();
        }

        #endregion

        #region ISettingsControl Members

        /// <summary>
        /// HostForm
        /// </summary>
        public IManagementHostForm HostForm
        {
            get;
            set;
        }

        /// <summary>
        /// Dirty
        /// </summary>
        public bool Dirty
        {
            get
            {
                // Always false; language changes are reported through ProcessValueChanged in
                // _SettingsButton_Click instead.
                return false;
            }
        }

        /// <summary>
        /// ActivateRoutine
        /// </summary>
        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
            IObjectPropertyHolder languagePropertyHolder = _ObjectHolder[LanguagesForOCR.Tag];
            if (languagePropertyHolder != null
                && languagePropertyHolder.Exists)
            {
                _InitialLang = languagePropertyHolder.StringValues;
            }
            // Paired with the removal in Shutdown.
            _SettingsButton.Click += _SettingsButton_Click;
        }

    


        /// <summary>
        /// SaveCompleted
        /// </summary>
        public void SaveCompleted()
        {
            // The confirmed selection becomes the baseline. If the dialog was never confirmed,
            // the baseline is kept.
            if (_SelectedLang != null)
            {
                _InitialLang = _SelectedLang;
            }
            // Clearing it makes the next dialog open from the baseline.
            _SelectedLang = null;
        }

        /// <summary>
        /// SaveRoutine
        /// </summary>
        public void SaveRoutine()
        {
        }


        /// <summary>
        /// Shutdown
        /// </summary>
        public void Shutdown()
        {
            _SettingsButton.Click -= _SettingsButton_Click;
        }

        #endregion

        #region private

        /// <summary>
        /// SettingsButton_Click
        /// </summary>
        private void _SettingsButton_Click(object sender, System.EventArgs e)
        {
            string[] lang = _InitialLang;
            // Reopens with the pending choice when it differs from the baseline, so a confirmed
            // but unsaved choice is shown again; otherwise the baseline is shown.
            if (_SelectedLang != null && !Sets.IsEquals(_InitialLang, _SelectedLang))
            {
                lang = _SelectedLang;
            }
            using (SelectLanguageForm form = new SelectLanguageForm(lang))
            {
                // A cancelled dialog leaves the pending selection and the host untouched.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _SelectedLang = form.SelectedLanguages;
                    // Each confirmation is reported against the saved baseline, not against the
                    // previous pending choice.
                    this.HostForm.ProcessValueChanged(
                        LanguagesForOCR.Tag,
                        _InitialLang, 
                        _SelectedLang
                    );
                }
            }
        }

        #endregion

    }
}
