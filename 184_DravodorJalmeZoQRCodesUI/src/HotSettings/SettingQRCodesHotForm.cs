/*
 * Dialog that hosts the settings control with OK and Cancel buttons. Init must be called before
 * the form loads, because the Load handler passes the stored settings on to the control's Init.
 * ResultSettings reads the control's current result whether or not OK was pressed.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;

namespace Dravodor.JalmeZo.QRCodes.UI.HotSettings
{
    public partial class SettingQRCodesHotForm : Form
    {
        private IDataImageGenerationSettings _SettingsInitial;

        public SettingQRCodesHotForm()
        {
            InitializeComponent();
        }

        public void Init(IDataImageGenerationSettings settingsInitial)
        {
            _SettingsInitial = settingsInitial ?? throw new System.ArgumentNullException("settingsInitial");
        }

        public IDataImageGenerationSettings ResultSettings
        {
            get
            {
                return _SettingQRCodesHot.SettingsResult;
            }
        }

        void SettingQRCodesHotForm_Load(object sender, EventArgs e)
        {
            _SettingQRCodesHot.Init(_SettingsInitial);
        }
    }
}
