using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;

using UserAddress = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserAddress;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Address
{
    /// <summary>
    /// Inplace form of a user's postal addresses. One of the home, work and other addresses is
    /// shown at a time; the work address lives in named properties. The country is kept both as
    /// its display name and as its ISO 3166 two-letter code.
    /// </summary>
    [ToolboxItem(false)]
    public class AddressPropertiesControl : BasePropertiesControl
    {
        public static readonly string UniqueName = typeof(AddressPropertiesControl).FullName;

        private const int _Street = 0, _City = 1, _State = 2, _PostalCode = 3, _Country = 4, _CountryCode = 5;

        private readonly ComboBox _KindComboBox;
        private readonly TextBox[] _TextBoxes;
        private readonly ComboBox _CountryComboBox;
        private readonly CheckBox _MailingAddressCheckBox;
        private readonly CountryMapper _CountryMapper = new CountryMapper();

        /// <summary>
        /// Tags of the street, city, state, postal code, country and country code, one row per
        /// address kind (index = SelectedPostMailAddress - 1).
        /// </summary>
        private DS.TPropertyTag[][] _KindTags;
        private DS.TPropertyTag _PostalAddressIdTag;
        private bool _Loading;

        public AddressPropertiesControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            _KindComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            _KindComboBox.Items.AddRange(new object[] { Resources.Home, Resources.Work, Resources.Other });
            _KindComboBox.SelectedIndexChanged += (sender, e) => _ShowKind();
            layout.Controls.Add(new Label());
            layout.Controls.Add(_KindComboBox);

            string[] captions = { Resources.Street, Resources.City, Resources.State, Resources.PostalCode };
            _TextBoxes = new TextBox[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                _TextBoxes[i] = new TextBox { Tag = i, Dock = DockStyle.Fill, Multiline = i == _Street, Height = i == _Street ? 48 : 20 };
                _TextBoxes[i].TextChanged += _TextBox_TextChanged;
                layout.Controls.Add(new Label { Text = captions[i], AutoSize = true, Anchor = AnchorStyles.Left });
                layout.Controls.Add(_TextBoxes[i]);
            }

            _CountryComboBox = new ComboBox { Dock = DockStyle.Fill, Sorted = true };
            _CountryComboBox.TextChanged += _CountryComboBox_TextChanged;
            layout.Controls.Add(new Label { Text = Resources.Country, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(_CountryComboBox);

            _MailingAddressCheckBox = new CheckBox { Text = Resources.MailingAddress, AutoSize = true };
            _MailingAddressCheckBox.CheckedChanged += _MailingAddressCheckBox_CheckedChanged;
            layout.Controls.Add(new Label());
            layout.Controls.Add(_MailingAddressCheckBox);

            Controls.Add(layout);
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            DS.TPropertyTag[] named = new AddressNamedPropertiesHelper(Session.Session).NamedTags;
            _PostalAddressIdTag = named[0];
            _KindTags = new[]
            {
                new[]
                {
                    UserAddress.Attributes.PR_HOME_ADDRESS_STREET.Tag, UserAddress.Attributes.PR_HOME_ADDRESS_CITY.Tag,
                    UserAddress.Attributes.PR_HOME_ADDRESS_STATE_OR_PROVINCE.Tag, UserAddress.Attributes.PR_HOME_ADDRESS_POSTAL_CODE.Tag,
                    UserAddress.Attributes.PR_HOME_ADDRESS_COUNTRY.Tag, named[5]
                },
                new[] { named[4], named[1], named[3], named[2], named[8], named[6] },
                new[]
                {
                    UserAddress.Attributes.PR_OTHER_ADDRESS_STREET.Tag, UserAddress.Attributes.PR_OTHER_ADDRESS_CITY.Tag,
                    UserAddress.Attributes.PR_OTHER_ADDRESS_STATE_OR_PROVINCE.Tag, UserAddress.Attributes.PR_OTHER_ADDRESS_POSTAL_CODE.Tag,
                    UserAddress.Attributes.PR_OTHER_ADDRESS_COUNTRY.Tag, named[7]
                }
            };

            if (_CountryComboBox.Items.Count == 0)
            {
                int position;
                _CountryComboBox.Items.AddRange(_CountryMapper.GetLocalizableCountriesNames(null, out position));
            }

            // The mailing address is shown first; without one, the home address.
            int mailing = GetCurrentValue<int>(_PostalAddressIdTag);
            int kind = mailing >= (int)UserAddress.SelectedPostMailAddress.Home && mailing <= (int)UserAddress.SelectedPostMailAddress.MaxValue
                ? mailing - 1
                : 0;
            if (_KindComboBox.SelectedIndex == kind)
            {
                _ShowKind();
            }
            else
            {
                _KindComboBox.SelectedIndex = kind;
            }
        }

        /// <summary>
        /// Fills the fields with the values (edited or stored) of the selected address kind.
        /// </summary>
        private void _ShowKind()
        {
            if (_KindTags == null)
            {
                return;
            }

            _Loading = true;
            try
            {
                DS.TPropertyTag[] tags = _KindTags[_KindComboBox.SelectedIndex];
                for (int i = 0; i < _TextBoxes.Length; i++)
                {
                    _TextBoxes[i].Text = GetCurrentValue<string>(tags[i]) ?? string.Empty;
                    _TextBoxes[i].ReadOnly = ReadOnly;
                }

                string code = GetCurrentValue<string>(tags[_CountryCode]);
                string country = string.IsNullOrEmpty(code) ? null : _CountryMapper.GetLocalizableNameForCountry(code);
                _CountryComboBox.Text = string.IsNullOrEmpty(country) ? GetCurrentValue<string>(tags[_Country]) ?? string.Empty : country;
                _CountryComboBox.Enabled = !ReadOnly;

                _MailingAddressCheckBox.Checked = GetCurrentValue<int>(_PostalAddressIdTag) == _KindComboBox.SelectedIndex + 1;
                _MailingAddressCheckBox.Enabled = !ReadOnly;
            }
            finally
            {
                _Loading = false;
            }
        }

        private string _StoredString(DS.TPropertyTag tag)
        {
            IObjectPropertyHolder property = ObjectHolder[tag];
            return property.Exists ? property.StringValue : string.Empty;
        }

        private void _TextBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }
            var textBox = (TextBox)sender;
            DS.TPropertyTag tag = _KindTags[_KindComboBox.SelectedIndex][(int)textBox.Tag];
            ProcessValueChanged(tag, _StoredString(tag), textBox.Text);
        }

        private void _CountryComboBox_TextChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }
            DS.TPropertyTag[] tags = _KindTags[_KindComboBox.SelectedIndex];
            ProcessValueChanged(tags[_Country], _StoredString(tags[_Country]), _CountryComboBox.Text);

            // A country typed by hand that matches no region keeps no code.
            RegionInfo region;
            string code = _CountryMapper.DisplayNameToRegionInfo.TryGetValue(_CountryComboBox.Text, out region)
                ? region.TwoLetterISORegionName
                : string.Empty;
            ProcessValueChanged(tags[_CountryCode], _StoredString(tags[_CountryCode]), code);
        }

        private void _MailingAddressCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_Loading)
            {
                return;
            }
            IObjectPropertyHolder property = ObjectHolder[_PostalAddressIdTag];
            int stored = property.Exists ? property.IntValue : (int)UserAddress.SelectedPostMailAddress.None;
            int kind = _KindComboBox.SelectedIndex + 1;
            ProcessValueChanged(_PostalAddressIdTag, stored,
                _MailingAddressCheckBox.Checked ? kind : (int)UserAddress.SelectedPostMailAddress.None);
        }
    }
}
