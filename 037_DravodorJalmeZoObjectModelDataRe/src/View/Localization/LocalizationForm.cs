/*
 * A properties control that lets the user pick the solution culture from a drop-down. On
 * activation it fills the combo with three language entries and selects the one that matches the
 * stored culture tag, or adds the tag as a fourth entry when it is not one of the three known
 * codes. Each selection change maps the index back to a culture tag and reports it through
 * ProcessValueChanged against the baseline value. SaveCompleted refreshes that baseline.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Localization.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Localization
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public partial class LocalizationForm : BasePropertiesControl
    {
        public static readonly string UniqueName = typeof(LocalizationForm).ToString();

        /// <summary>
        /// Culture tag last read from the object or confirmed by a save; it is passed as the old
        /// value to ProcessValueChanged.
        /// </summary>
        private string _DefaultLocalization = string.Empty;

        public LocalizationForm()
        {
            InitializeComponent();

            FontApplier.ApplyFont(this);
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The items must exist before _LoadControlValues runs, because it selects by index.
            _LoadLocalizationCombobox();

            _LoadControlValues();
        }

        /// <summary>
        /// The item order defines the index mapping used by all three switches: 0 is en-US, 1 is
        /// ru-RU and 2 is uk-UA.
        /// </summary>
        private void _LoadLocalizationCombobox()
        {
            _LocalizationComboBox.Items.Add(Resources.EnglishText);
            _LocalizationComboBox.Items.Add(Resources.RussianText);
            _LocalizationComboBox.Items.Add(Resources.UkrainianText);
        }

        private void _LoadControlValues()
        {
            IObjectPropertyHolder prop = this.ObjectHolder
                [LocalizationSettings.Attributes.SolutionCultureTag];

            // With no culture attribute, nothing is selected and the baseline stays as it was.
            if (prop == null)
                return;

            // The baseline is stored even when the value is empty, but an empty value selects
            // nothing.
            string localization =_DefaultLocalization = prop.StringValue;
            
            if(string.IsNullOrEmpty(localization))
                return;

            switch (localization)
            {
                case "en-US":
                    // Setting SelectedIndex raises SelectedIndexChanged, so loading reports the
                    // loaded value against itself as the baseline.
                    _LocalizationComboBox.SelectedIndex = 0;
                    break;
                
                case "ru-RU":
                    _LocalizationComboBox.SelectedIndex = 1;
                    break;
                
                case "uk-UA":
                    _LocalizationComboBox.SelectedIndex = 2;
                    break;
                // An unknown tag such as "de-DE" is appended and selected at index 3, where the
                // other handlers read it back from the combo's Text.
                default:
                    _LocalizationComboBox.Items.Add(localization);
                    _LocalizationComboBox.SelectedIndex = 3;
                    break;
            }
        }

        private void _LocalizationComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = _LocalizationComboBox.SelectedIndex;

            // With no selection (index -1) the tag stays empty, and the empty value is still
            // reported.
            string currentLocalization = string.Empty;

            switch (selectedIndex)
            {
                case 0:
                    currentLocalization = "en-US";
                    break;
                case 1:
                    currentLocalization = "ru-RU";
                    break;
                case 2:
                    currentLocalization = "uk-UA";
                    break;
                case 3:
                    currentLocalization = _LocalizationComboBox.Text;
                    break;
            }

            ProcessValueChanged<string>(
                LocalizationSettings.Attributes.SolutionCultureTag,
                _DefaultLocalization, currentLocalization);

        }

        /// <summary>
        /// Makes the current selection the new baseline after a save; with no selection the old
        /// baseline is kept.
        /// </summary>
        public override void SaveCompleted()
        {
            switch (_LocalizationComboBox.SelectedIndex)
            {
                case 0:
                    _DefaultLocalization = "en-US";
                    break;
                case 1:
                    _DefaultLocalization = "ru-RU";
                    break;
                case 2:
                    _DefaultLocalization = "uk-UA";
                    break;
                case 3:
                    _DefaultLocalization = _LocalizationComboBox.Text;
                    break;
            }
            

            base.SaveCompleted();
        }
    }
}
