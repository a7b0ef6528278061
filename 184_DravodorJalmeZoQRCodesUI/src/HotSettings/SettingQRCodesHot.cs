/*
 * Shows image-generation settings in a user control and builds a result from the user's edits.
 * Init must run before SettingsResult is read: it stores the initial settings, sets both check
 * boxes and fills the size combo box, selecting the item whose value equals the initial ImageSize.
 * SettingsResult then compares the controls with the stored settings and returns the same instance
 * when nothing changed, or a new DataImageGenerationSettings otherwise.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.QRCodes;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;

namespace Dravodor.JalmeZo.QRCodes.UI.HotSettings
{
    public partial class SettingQRCodesHot : UserControl
    {
        private IDataImageGenerationSettings _SettingsInitial;

        public SettingQRCodesHot()
        {
            InitializeComponent();
        }

        public void Init(IDataImageGenerationSettings settingsInitial)
        {
            _SettingsInitial = settingsInitial ?? throw new System.ArgumentNullException("settingsInitial");
            _GeneratePDFFromDOCXCheckBox.Checked = _SettingsInitial.GeneratePDFAndAddQRCodes;
            _CheckBoxBarCodeRegFormat.Checked = _SettingsInitial.UseBarCodeFormatForRegistationCode;

            // The size is narrowed to short both for LoadItems and for matching each item's Value;
            // if no item matches, the first item stays selected.
            short qrSize = (short)_SettingsInitial.ImageSize;
            object[] items = new QRSizeItemsLoader().LoadItems(qrSize);
            int selectedIndex = 0;
            for (int i = 0; i < items.Length; i++)
            {
                QRSizeItem qrSizeItem = (QRSizeItem)items[i];
                // Add returns the position the item took, which becomes the selection index on a
                // match.
                int index = _ComboBoxQRSize.Items.Add(qrSizeItem);
                if (qrSizeItem.Value == qrSize)
                {
                    selectedIndex = index;
                }
            }
            _ComboBoxQRSize.SelectedIndex = selectedIndex;
        }

        public IDataImageGenerationSettings SettingsResult
        {
            get
            {
                // The cast result is used without a null check, so this relies on Init having
                // filled and selected the combo box.
                QRSizeItem selectedQRSize = (QRSizeItem)_ComboBoxQRSize.SelectedItem;
                //Return initial instance to get unknwon properties for sure.
                if (_SettingsInitial.GeneratePDFAndAddQRCodes == _GeneratePDFFromDOCXCheckBox.Checked &&
                    (int)_SettingsInitial.ImageSize == selectedQRSize.Value &&
                    _SettingsInitial.UseBarCodeFormatForRegistationCode == _CheckBoxBarCodeRegFormat.Checked)
                {
                    return _SettingsInitial;
                }
                // Only these three properties are set; nothing else is copied from the initial
                // instance.
                return new DataImageGenerationSettings
                {
                    GeneratePDFAndAddQRCodes = _GeneratePDFFromDOCXCheckBox.Checked,
                    ImageSize = (DataImageSize)selectedQRSize.Value,
                    UseBarCodeFormatForRegistationCode=_CheckBoxBarCodeRegFormat.Checked
                };
            }
        }
    }
}
