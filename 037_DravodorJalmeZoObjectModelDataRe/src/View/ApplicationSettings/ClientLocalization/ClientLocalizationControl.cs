/*
 * Lets the user choose where the client culture comes from: the server, the client OS, or a
 * language picked by hand from a fixed list of three. Initialize must run first. It keeps the
 * session and reads the server flag DisableUserLocalizationSelection. It then either loads the
 * user's CultureSettings, or uses a new one and leaves only the server option enabled.
 * _ReloadCurrentSettings copies that object into the controls. The event handlers write user
 * changes back into it and mark the page dirty. SaveChanges hands it to the session's user
 * settings and saves them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ClientLocalization
{
    public partial class ClientLocalizationControl : BaseGlobalSettingsControl
    {
        /// <summary>
        /// DisplayMember and ValueMember are set before DataSource, so the list shows the names
        /// while SelectedValue gives codes such as "ru". Index 0 selects "en". The combo handler is
        /// not attached yet, so this selection changes nothing.
        /// </summary>
        public ClientLocalizationControl()
        {
            InitializeComponent();

            List<CultureNameInfo> cultureNames = new List<CultureNameInfo>();
            cultureNames.Add(new CultureNameInfo{Value = "en", DisplayName = "English"});
            cultureNames.Add(new CultureNameInfo{Value = "ru", DisplayName = "Русский"});
            cultureNames.Add(new CultureNameInfo { Value = "uk", DisplayName = "Українська" });

            _ComboBoxCultureNames.DisplayMember = "DisplayName";
            _ComboBoxCultureNames.ValueMember = "Value";
            _ComboBoxCultureNames.DataSource = cultureNames;
            _ComboBoxCultureNames.SelectedIndex = 0;
        }

        #region Settings

        readonly Settings _Settings = new Settings();

        #endregion

        private Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession _Session;
        private Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture.CultureSettings _CultureSettings;

        /// <summary>
        /// The session is stored first because SaveChanges uses it later.
        /// </summary>
        public override void Initialize(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession)
        {
            _Session = jalmeZoSession;

            base.Initialize(jalmeZoSession);

            bool forceServerRegilonalSettings = false;
            var settings = jalmeZoSession.GetObjectProperties(
                Dravodor.JalmeZo.ApplicationServer.Localization.Schema.LocalizationSettings.Category.ObjectOID,
                new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Localization.Schema.LocalizationSettings.Attributes.DisableUserLocalizationSelection.Tag });
            // The server flag is used only when the lookup returns at least one entry and that
            // entry exists. In every other case the user may still choose.
            if (settings != null && settings.Length > 0 && settings[0].Exists)
            {
                forceServerRegilonalSettings = settings[0].Property.GetbVal();
            }

            if (!forceServerRegilonalSettings)
            {
                _CultureSettings = jalmeZoSession.UserSettingsManager.Settings.Culture;
                if (_CultureSettings == null)
                {
                    _CultureSettings = new Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture.CultureSettings();
                    // Make it dirty, to save it on OK
                    _CultureSettings.SetDirty();
                }
            }
            else
            {
                // When the server forces its settings, a new object is used, so the user's stored
                // culture is not shown. Only the server radio button stays enabled.
                _CultureSettings = new Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture.CultureSettings();
                _ComboBoxCultureNames.Enabled = false;
                _RadioButtonByClientOS.Enabled = false;
                _RadioButtonCheckManually.Enabled = false;
            }

            // If applying the values to the controls fails, an error dialog reports it and
            // Initialize does not throw.
            try
            {
                // Get Values
                _ReloadCurrentSettings();
            }
            catch (System.Exception exception)
            {
                ExceptionForm.ShowException(exception, Properties.Resources.ClientLocalizationText);
            }
        }

        /// <summary>
        /// The combo handler is detached for the whole method, so setting the selection here
        /// neither checks the manual button nor marks the page dirty. The radio handlers stay
        /// attached, so checking a button here writes CultureSource back and sets Dirty.
        /// </summary>
        private void _ReloadCurrentSettings()
        {
            _ComboBoxCultureNames.SelectedIndexChanged -= _ComboBoxCultureNames_SelectedIndexChanged;
            switch (_CultureSettings.CultureSource)
            {
                case ApplicationServer.UserSettings.Culture.CultureSourceType.FromServer:
                    _RadioButtonByServer.Checked = true;
                    break;
                case ApplicationServer.UserSettings.Culture.CultureSourceType.CurrentSystemSettings:
                    _RadioButtonByClientOS.Checked = true;
                    break;
                case ApplicationServer.UserSettings.Culture.CultureSourceType.SetByUser:
                    _RadioButtonCheckManually.Checked = true;
                    break;
                // An unknown source leaves the radio buttons as they are.
                default:
                    break;
            }

            string cultureName = _CultureSettings.UserCultureName;
            // A null, empty or blank name selects the first entry ("en") and writes that code back
            // into the settings.
            if (string.IsNullOrWhiteSpace(cultureName))
            {
                _ComboBoxCultureNames.SelectedIndex = 0;
                _CultureSettings.UserCultureName = _ComboBoxCultureNames.SelectedValue as string;
            }
            else
            {
                _ComboBoxCultureNames.SelectedValue = cultureName;
            }
            // The handler is attached again only after the selection is final.
            _ComboBoxCultureNames.SelectedIndexChanged += _ComboBoxCultureNames_SelectedIndexChanged;
        }

        public override Control SettingsControl
        {
            get
            {
                return this;
            }
        }

        public override void Activate()
        {
            base.Activate();
        }

        /// <summary>
        /// Replaces the working settings with a new object that is marked dirty, then shows it.
        /// Stored user settings change only when SaveChanges runs.
        /// </summary>
        public override void ResetToDefault()
        {
            base.ResetToDefault();

            _CultureSettings = new Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture.CultureSettings();
            // Make it dirty, to save it on OK
            _CultureSettings.SetDirty();

            try
            {
                _ReloadCurrentSettings();
            }
            catch (System.Exception exception)
            {
                ExceptionForm.ShowException(exception, Properties.Resources.ClientLocalizationText);
            }
        }

        /// <summary>
        /// Assigns the working object to the session's user settings and persists them. _Session is
        /// set only by Initialize, so that call must come first.
        /// </summary>
        public override void SaveChanges()
        {
            _Session.UserSettingsManager.Settings.Culture = _CultureSettings;
            _Session.UserSettingsManager.SaveSettings();

            base.SaveChanges();
        }

        /// <summary>
        /// Each radio handler runs whether its button was checked or unchecked. It sets its own
        /// source without reading Checked.
        /// </summary>
        private void _RadioButtonByServer_CheckedChanged(object sender, EventArgs e)
        {
            _CultureSettings.CultureSource = Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture.CultureSourceType.FromServer;
            Dirty = true;
            _FireDirtyChanged();
        }

        private void _RadioButtonByClientOS_CheckedChanged(object sender, EventArgs e)
        {
            _CultureSettings.CultureSource = Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture.CultureSourceType.CurrentSystemSettings;
            Dirty = true;
            _FireDirtyChanged();
        }

        private void _RadioButtonCheckManually_CheckedChanged(object sender, EventArgs e)
        {
            _CultureSettings.CultureSource = Dravodor.JalmeZo.ApplicationServer.UserSettings.Culture.CultureSourceType.SetByUser;
            Dirty = true;
            _FireDirtyChanged();
        }

        private void _ComboBoxCultureNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This guards calls made before Initialize or ResetToDefault has supplied a settings
            // object.
            if (_CultureSettings == null)
            {
                return;
            }

            _CultureSettings.UserCultureName = _ComboBoxCultureNames.SelectedValue as string;
            // Picking a language also checks the manual button, and that button's handler sets the
            // source to SetByUser.
            _RadioButtonCheckManually.Checked = true;
            Dirty = true;
            _FireDirtyChanged();
        }
    }
}
