using System.Collections.Generic;

namespace Dravodor.JalmeZo.Messaging.Plugin.GlobalSettings
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using System.Drawing;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using BodyType = Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail.BodyType;
    using MailSettings = Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail.MailSettings;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

    [Browsable(false)]
    [ToolboxItem(false)]
    public class MailSettingsControl : BaseGlobalSettingsControl
    {
        #region Fields

        private readonly Dictionary<string, BodyType> _NameToType = new Dictionary<string, BodyType>();

        private MailSettings _MailSettings;
        private MailUserSettingsHelper _MailUserSettingsHelper;

        private bool _Initializing;
        private bool _DirtyNotifyNewMessage;

        #endregion

        #region Constructors

        public MailSettingsControl()
        {
            _Initializing = true;
            try
            {
                InitializeComponent();

                _NameToType[Resource.BodyType_Html] = BodyType.Html;
                _BodyTypeComboBox.Items.Add(Resource.BodyType_Html);

                _NameToType[Resource.BodyType_PlainText] = BodyType.PlainText;
                _BodyTypeComboBox.Items.Add(Resource.BodyType_PlainText);

                _BodyTypeComboBox.SelectedIndex = 0;
                _UseServerSettingsRadioButton.Checked = true;
            }
            finally
            {
                _Initializing = false;
            }
        }

        #endregion

        #region BaseGlobalSettingsControl members

        #region Overrides

        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            base.Initialize(jalmeZoSession);

            _MailUserSettingsHelper = new MailUserSettingsHelper(jalmeZoSession);

            InternalInitialize();
        }

        private void InternalInitialize()
        {
            _Initializing = true;
            try
            {
                _MailUserSettingsHelper.LoadSettings();
                _MailSettings = _MailUserSettingsHelper.MailSettings;

                foreach (KeyValuePair<string, BodyType> pair in _NameToType)
                {
                    if (pair.Value == _MailSettings.BodyType)
                    {
                        _BodyTypeComboBox.SelectedItem = pair.Key;
                    }
                }

                switch (_MailSettings.SendReadNonReadReports)
                {
                    case SendReadNonReadReports.UseServerSettings:
                        _UseServerSettingsRadioButton.Checked = true;
                        break;
                    case SendReadNonReadReports.AlwaysSendResponse:
                        _AlwaysSendResponseRadioButton.Checked = true;
                        break;
                    case SendReadNonReadReports.NeverSendResponse:
                        _NeverSendResponseRadioButton.Checked = true;
                        break;
                }

                OID folderOID = _JalmeZoSession.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
                if (OIDExtensions.IsEmptyOrUnspecified(folderOID) == false)
                {
                    ObjectProperty[] properties = _JalmeZoSession.ObjectDataManager.GetProperties(folderOID,
                        new[]
                            {
                                InboundMessagesFolder.Attributes.DoNotNotifyNewMessages.Tag
                            });
                    if ((properties != null) && (properties.Length > 0) &&
                        (properties[0].PropertyTag.IsEquals(InboundMessagesFolder.Attributes.DoNotNotifyNewMessages.Tag))
                        )
                    {
                        _DoNotNotifyNewMessagesСheckBox.Checked = properties[0].Value.GetbVal();
                    }
                }
            }
            finally
            {
                _Initializing = false;
            }
        }

        public override Control SettingsControl
        {
            get { return this; }
        }

        #endregion

        #endregion

        #region Virtuals

        #region Event control handlers

        private void _SignatureButton_Click(object sender, System.EventArgs e)
        {
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                using (IObjectHolder privateRoot = _JalmeZoSession.OpenObject(_JalmeZoSession.UserPrivateRootOID))
                {
                    using (IWindowForm form =
                           (IWindowForm)privateRoot.Category.FormInfoManager.OpenForm(FormContext.Window, null))
                    {
                        if (form == null)
                            return;
                        IPersistObject content = form as IPersistObject;
                        if (content == null)
                            return;

                        form.SetSite(_JalmeZoSession.ViewSite);

                        IObjectSite site;
                        _JalmeZoSession.ViewSite.GetObjectSite(content, privateRoot, out site);

                        content.LoadObject(privateRoot, null, site);

                        form.ShowModal();
                    }
                }
            }
        }

        private void _ParametersButton_Click(object sender, System.EventArgs e)
        {
            using (MessagePropertiesForm form = new MessagePropertiesForm(
                _MailSettings.Importance, _MailSettings.DeliveryReportRequested, _MailSettings.ReadReportRequested, _MailSettings.Label,
                false, true))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                Dirty = true;

                _MailSettings.Label = form.Label;
                _MailSettings.Importance = form.Priority;
                _MailSettings.DeliveryReportRequested = form.IsDeliveryReportRequested;
                _MailSettings.ReadReportRequested = form.IsReadReportRequested;
            }
        }

        private void _FontButton_Click(object sender, System.EventArgs e)
        {
            _FontDialog.Font = _MailSettings.BodyFont;
            if (_FontDialog.ShowDialog() != DialogResult.OK)
                return;

            Dirty = true;

            _MailSettings.BodyFont = _FontDialog.Font;
        }

        private void _BodyTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _FontButton.Enabled = _BodyTypeComboBox.SelectedIndex == 0;

            if (_Initializing == true)
                return;

            Dirty = true;

            BodyType bodyType;
            if (_NameToType.TryGetValue(_BodyTypeComboBox.SelectedItem.ToString(), out bodyType))
            {
                _MailSettings.BodyType = bodyType;
            }
        }

        #endregion

        #region Abstracts members Impelentation

        public override void ResetToDefault()
        {
            _MailUserSettingsHelper.ResetSettings();
            InternalInitialize();

            _DoNotNotifyNewMessagesСheckBox.Checked = false;
        }

        public override void SaveChanges()
        {
            base.SaveChanges();

            _MailUserSettingsHelper.SaveSettings();

            if (_DirtyNotifyNewMessage == true)
            {
                OID folderOID = _JalmeZoSession.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox);
                if (OIDExtensions.IsEmptyOrUnspecified(folderOID) == false)
                {
                    _JalmeZoSession.ObjectDataManager.SetProperties(
                        folderOID,
                        new ObjectProperty[]
                            {
                                ObjectPropertyBuilder.Create(_DoNotNotifyNewMessagesСheckBox.Checked,
                                    InboundMessagesFolder.Attributes.DoNotNotifyNewMessages.Tag)
                            });
                }
                _DirtyNotifyNewMessage = false;
            }
        }

        #endregion

        #endregion

        #region Component Designer generated code

        #region Visual Designer support

        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private GroupBox groupBox1;
        private Button _FontButton;
        private Button _ParametersButton;
        private Button _SignatureButton;

        private FontDialog _FontDialog;
        private ComboBox _BodyTypeComboBox;
        private Label label1;
        private GroupBox groupBox2;
        private Label label2;
        private GroupBox groupBox3;
        private Label label3;
        private GroupBox groupBox4;
        private RadioButton _NeverSendResponseRadioButton;
        private RadioButton _AlwaysSendResponseRadioButton;
        private RadioButton _UseServerSettingsRadioButton;
        private GroupBox groupBox5;
        private CheckBox _DoNotNotifyNewMessagesСheckBox;

        #endregion

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MailSettingsControl));
            _FontDialog = new System.Windows.Forms.FontDialog();
            groupBox4 = new System.Windows.Forms.GroupBox();
            _NeverSendResponseRadioButton = new System.Windows.Forms.RadioButton();
            _AlwaysSendResponseRadioButton = new System.Windows.Forms.RadioButton();
            _UseServerSettingsRadioButton = new System.Windows.Forms.RadioButton();
            groupBox3 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            _BodyTypeComboBox = new System.Windows.Forms.ComboBox();
            _FontButton = new System.Windows.Forms.Button();
            groupBox2 = new System.Windows.Forms.GroupBox();
            _SignatureButton = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            _ParametersButton = new System.Windows.Forms.Button();
            groupBox5 = new System.Windows.Forms.GroupBox();
            _DoNotNotifyNewMessagesСheckBox = new System.Windows.Forms.CheckBox();
            groupBox4.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox5.SuspendLayout();
            base.SuspendLayout();
            //
            // _FontDialog
            //
            _FontDialog.FontMustExist = true;
            _FontDialog.ShowEffects = false;
            //
            // groupBox4
            //
            resources.ApplyResources(groupBox4, "groupBox4");
            groupBox4.Controls.Add(_NeverSendResponseRadioButton);
            groupBox4.Controls.Add(_AlwaysSendResponseRadioButton);
            groupBox4.Controls.Add(_UseServerSettingsRadioButton);
            groupBox4.Name = "groupBox4";
            groupBox4.TabStop = false;
            //
            // _NeverSendResponseRadioButton
            //
            resources.ApplyResources(_NeverSendResponseRadioButton, "_NeverSendResponseRadioButton");
            _NeverSendResponseRadioButton.Name = "_NeverSendResponseRadioButton";
            _NeverSendResponseRadioButton.TabStop = true;
            _NeverSendResponseRadioButton.UseVisualStyleBackColor = true;
            _NeverSendResponseRadioButton.CheckedChanged += new System.EventHandler(_NeverSendResponseRadioButton_CheckedChanged);
            //
            // _AlwaysSendResponseRadioButton
            //
            resources.ApplyResources(_AlwaysSendResponseRadioButton, "_AlwaysSendResponseRadioButton");
            _AlwaysSendResponseRadioButton.Name = "_AlwaysSendResponseRadioButton";
            _AlwaysSendResponseRadioButton.TabStop = true;
            _AlwaysSendResponseRadioButton.UseVisualStyleBackColor = true;
            _AlwaysSendResponseRadioButton.CheckedChanged += new System.EventHandler(_AlwaysSendResponseRadioButton_CheckedChanged);
            //
            // _UseServerSettingsRadioButton
            //
            resources.ApplyResources(_UseServerSettingsRadioButton, "_UseServerSettingsRadioButton");
            _UseServerSettingsRadioButton.Name = "_UseServerSettingsRadioButton";
            _UseServerSettingsRadioButton.TabStop = true;
            _UseServerSettingsRadioButton.UseVisualStyleBackColor = true;
            _UseServerSettingsRadioButton.CheckedChanged += new System.EventHandler(_UseServerSettingsRadioButton_CheckedChanged);
            //
            // groupBox3
            //
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Controls.Add(label3);
            groupBox3.Controls.Add(_BodyTypeComboBox);
            groupBox3.Controls.Add(_FontButton);
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            //
            // label3
            //
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            //
            // _BodyTypeComboBox
            //
            resources.ApplyResources(_BodyTypeComboBox, "_BodyTypeComboBox");
            _BodyTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _BodyTypeComboBox.FormattingEnabled = true;
            _BodyTypeComboBox.Name = "_BodyTypeComboBox";
            _BodyTypeComboBox.SelectedIndexChanged += new System.EventHandler(_BodyTypeComboBox_SelectedIndexChanged);
            //
            // _FontButton
            //
            resources.ApplyResources(_FontButton, "_FontButton");
            _FontButton.Name = "_FontButton";
            _FontButton.UseVisualStyleBackColor = true;
            _FontButton.Click += new System.EventHandler(_FontButton_Click);
            //
            // groupBox2
            //
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(_SignatureButton);
            groupBox2.Controls.Add(label2);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            //
            // _SignatureButton
            //
            resources.ApplyResources(_SignatureButton, "_SignatureButton");
            _SignatureButton.Name = "_SignatureButton";
            _SignatureButton.UseVisualStyleBackColor = true;
            _SignatureButton.Click += new System.EventHandler(_SignatureButton_Click);
            //
            // label2
            //
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            //
            // groupBox1
            //
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(_ParametersButton);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            //
            // label1
            //
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            //
            // _ParametersButton
            //
            resources.ApplyResources(_ParametersButton, "_ParametersButton");
            _ParametersButton.Name = "_ParametersButton";
            _ParametersButton.UseVisualStyleBackColor = true;
            _ParametersButton.Click += new System.EventHandler(_ParametersButton_Click);
            //
            // groupBox5
            //
            resources.ApplyResources(groupBox5, "groupBox5");
            groupBox5.Controls.Add(_DoNotNotifyNewMessagesСheckBox);
            groupBox5.Name = "groupBox5";
            groupBox5.TabStop = false;
            //
            // _DoNotNotifyNewMessagesСheckBox
            //
            resources.ApplyResources(_DoNotNotifyNewMessagesСheckBox, "_DoNotNotifyNewMessagesСheckBox");
            _DoNotNotifyNewMessagesСheckBox.Name = "_DoNotNotifyNewMessagesСheckBox";
            _DoNotNotifyNewMessagesСheckBox.UseVisualStyleBackColor = true;
            _DoNotNotifyNewMessagesСheckBox.CheckedChanged += new System.EventHandler(_DoNotNotifyNewMessagesСheckBox_CheckedChanged);
            //
            // MailSettingsControl
            //
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(groupBox5);
            base.Controls.Add(groupBox4);
            base.Controls.Add(groupBox3);
            base.Controls.Add(groupBox2);
            base.Controls.Add(groupBox1);
            base.Name = "MailSettingsControl";
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            base.ResumeLayout(false);
        }

        #endregion

        private void _UseServerSettingsRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_Initializing == true)
                return;

            if (_UseServerSettingsRadioButton.Checked == false)
                return;

            Dirty = true;

            _MailSettings.SendReadNonReadReports = SendReadNonReadReports.UseServerSettings;
        }

        private void _AlwaysSendResponseRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_Initializing == true)
                return;

            if (_AlwaysSendResponseRadioButton.Checked == false)
                return;

            Dirty = true;

            _MailSettings.SendReadNonReadReports = SendReadNonReadReports.AlwaysSendResponse;
        }

        private void _NeverSendResponseRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_Initializing == true)
                return;

            if (_NeverSendResponseRadioButton.Checked == false)
                return;

            Dirty = true;

            _MailSettings.SendReadNonReadReports = SendReadNonReadReports.NeverSendResponse;
        }

        private void _DoNotNotifyNewMessagesСheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (_Initializing == true)
                return;

            _DirtyNotifyNewMessage = Dirty = true;
        }
    }
}
