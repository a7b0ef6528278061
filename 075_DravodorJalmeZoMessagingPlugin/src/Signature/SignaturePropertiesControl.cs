/*
 * Edits one signature object: its display name, its body through the embedded BodyControl, and
 * whether it is the default signature. ActivateRoutine copies the holder's values into the
 * controls while _Activating is set, so the name and check box handlers treat those writes as
 * loading rather than edits. CanSave requires a non-empty name that no sibling already uses.
 * SaveRoutine settles the default choice, writes the simple properties through SignatureHelper,
 * then runs the base save and the body save. Shutdown detaches the body event before shutting down
 * the base and the body.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Messaging.Plugin.BodyEditor;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.Messaging.Plugin.Signature
{
    /// <summary>
    /// Контрол редактирования подписи.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class SignaturePropertiesControl : BasePropertiesControl
    {
        /// <summary>
        /// Инициализирует новый экземпляр
        /// класса <see cref="SignaturePropertiesControl"/>.
        /// </summary>
        public SignaturePropertiesControl()
        {
            InitializeComponent();

            // The format selector is hidden; InitializeComponent fixes the body type to Html.
            _BodyControl.BodyFormatComboBoxVisible = false;
        }

        /// <summary>
        /// Уникальное имя контрола.
        /// </summary>
        public static readonly string UniqueName = typeof(SignaturePropertiesControl).FullName;

        /// <summary>
        /// True only while ActivateRoutine fills the controls. The name and check box handlers
        /// return early while it is set, so programmatic loading is not reported as a user change.
        /// </summary>
        private bool _Activating;
        /// <summary>
        /// The default flag as last loaded or saved. The check box handler compares against it to
        /// decide _Dirty.
        /// </summary>
        private bool _IsDefault;
        /// <summary>
        /// Tracks only the default check box: true while it differs from _IsDefault, and reset at
        /// the end of SaveRoutine. Name edits go through ProcessStringValueChanged instead.
        /// </summary>
        private bool _Dirty;
        private IContainer components;
        private BodyControl _BodyControl;
        private GroupBox groupBox1;
        private TextBox _NameTextBox;
        private Label _NameLabel;
        private ErrorProvider _EerrorProvider;
        private Panel panel1;
        private CheckBox _DefaultCheckBox;

        /// <summary>
        /// Этот документ является дефолтным.
        /// </summary>
        public bool IsDefault
        {
            get { return _IsDefault; }
        }

        /// <summary>
        /// Calls the base first, then fills the name, the body and the default flag. The body uses
        /// InitNew for a new object and LoadBody for an existing one. The finally block clears
        /// _Activating even when loading throws; otherwise later user edits would be silently
        /// ignored.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _Activating = true;

            try
            {
                string name = string.Empty;

                // A null or non-existent DisplayName leaves the box empty, and CanSave then
                // rejects it.
                if ((null != ObjectHolder[PropertyTags.DisplayName])
                     && ObjectHolder[PropertyTags.DisplayName].Exists)
                {
                    name = ObjectHolder[PropertyTags.DisplayName].StringValue;
                }

                _NameTextBox.Text = name;

                if (IsNew)
                    _BodyControl.InitNew(ObjectHolder);
                else
                    _BodyControl.LoadBody(ObjectHolder, false);

                // Subscribing after the body is initialised or loaded means no DirtyChanged raised
                // during that step is forwarded.
                _AdviseEvents();

                IObjectPropertyHolder isDefaultHolder = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Attributes.Default.Tag];

                // A missing Default value counts as false. The chained assignment sets the check
                // box and its baseline together. The CheckedChanged this raises is ignored because
                // _Activating is still set, so _Dirty stays false.
                _DefaultCheckBox.Checked = _IsDefault = isDefaultHolder.Exists ? isDefaultHolder.BoolValue : false;
            }
            finally
            {
                _Activating = false;
            }
        }

        private void _AdviseEvents()
        {
            _BodyControl.DirtyChanged += _BodyControl_DirtyChanged;
        }

        private void _UnadviseEvents()
        {
            _BodyControl.DirtyChanged -= _BodyControl_DirtyChanged;
        }

        private void _BodyControl_DirtyChanged(object sender, EventArgs e)
        {
            RaiseDirtyChanged(EventArgs.Empty);
        }

        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            // The error icon is cleared on every change, including during loading, so a message
            // left by CanSave disappears as soon as the user types.
            _InternalProcessStringValueChanged(_NameTextBox.Text, "Display name");

            _EerrorProvider.Clear();
        }

        private void _InternalProcessStringValueChanged(string value, string propertyName)
        {
            if (_Activating)
                return;
            ProcessStringValueChanged(value, propertyName);
        }

        /// <summary>
        /// Определяет могут ли все данные азполнения на странице,
        /// которая представлящена текущим контролом,
        /// считаться коректными и, соответственно,
        /// могут ли быть сохранены все изменения.
        /// В случае невалидности всех данных или части их
        /// должна подсвечиваться деталь, в которой
        /// первый раз обнаружена ошибка.
        /// </summary>
        /// <returns>
        /// <lang cat="win">
        /// Если <c><b>true</b></c>
        /// все данные валидны, иначе - <c><b>false</b></c>.
        /// </lang>
        /// <lang cat="web">"1" если <c><b>true</b></c>
        /// все данные валидны, иначе - "0".
        /// </lang>
        /// </returns>
        public override bool CanSave
        {
            get
            {
                // The name is trimmed before both checks, so a name of only spaces becomes empty
                // and fails the first one.
                string name = _NameTextBox.Text.Trim();

                // Errors are cleared first and each check returns on failure, so only the message
                // for the first broken rule is shown. base.CanSave runs only when both name rules
                // pass.
                _EerrorProvider.Clear();

                if (string.IsNullOrEmpty(name))
                {
                    _EerrorProvider.SetIconAlignment(_NameTextBox, ErrorIconAlignment.MiddleRight);
                    // A negative padding of 18 pixels draws the icon over the right end of the
                    // text box instead of beside it.
                    _EerrorProvider.SetIconPadding(_NameTextBox, -18);
                    _EerrorProvider.SetError(_NameTextBox, Resources.NameCannotBeEmpty);
                    return false;
                }

                if (WhereThereSuchName(name) > 0)
                {
                    _EerrorProvider.SetIconAlignment(_NameTextBox, ErrorIconAlignment.MiddleRight);
                    _EerrorProvider.SetIconPadding(_NameTextBox, -18);
                    _EerrorProvider.SetError(_NameTextBox, Resources.NameAlreadyExist);
                    return false;
                }

                return base.CanSave;
            }
        }

        /// <summary>
        /// Counts siblings that already carry displayName. When the name equals the holder's
        /// current DisplayName, it returns 0 without a query, so keeping the stored name never
        /// counts the object against itself. Otherwise it counts children of the parent folder
        /// under the same container attribute, restricted on DisplayName.
        /// </summary>
        private int WhereThereSuchName(string displayName)
        {
            if (displayName != ObjectHolder.DisplayName)
            {
                IObjectHolder folderHolder = ObjectHolder.Parent;

                return ObjectHolder.Session.ObjectDataManager.GetChildrenCount(folderHolder.Id, ObjectHolder.ParentContainerAttribute.Tag,
                                                                         new TableRestrictionHelper(0,
                                                                             new IRestrictionHelper[]
                                                                             {
                                                                                 new PropertyRestrictionHelper(
                                                                                     PropertyTags.DisplayName,
                                                                                     displayName,
                                                                                     4)
                                                                             }).GetTableRestriction());
            }

            return 0;
        }

        /// <summary>
        /// В интерфейсе на панели сделаны изменения.
        /// </summary>
        /// <returns>значение <c>true</c>, если есть какие-либо изменения в контроле; в противном случае, <c>false</c>.
        /// </returns>
        public override bool Dirty
        {
            get
            {
                return base.Dirty || _BodyControl.Dirty || _Dirty;
            }
        }

        /// <summary>
        /// The default choice is settled and the simple properties are written first. Then the base
        /// save runs, then the body is saved into ObjectHolder, and only then is _Dirty reset.
        /// </summary>
        protected override void SaveRoutine()
        {
            SignatureHelper signatureHelper = new SignatureHelper(ObjectHolder);
            bool replaceDefault = true;

            // The prompt appears only when the helper reports an existing default and the box is
            // checked. Any answer but Yes unchecks the box and passes replaceDefault as false.
            // That uncheck fires CheckedChanged with _Activating false, so _Dirty is recomputed
            // first. For example, a signature loaded as non-default and then checked (_Dirty true)
            // ends with Checked false and _Dirty false after No.
            if (signatureHelper.DefaultSignatureExist && _DefaultCheckBox.Checked)
            {
                if (MessageBox.Show(Resources.DefaultSignatureAlredyExist, MessageBoxCaption, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    replaceDefault = false;
                    _DefaultCheckBox.Checked = false;
                }
                else
                {
                    replaceDefault = true;
                }
            }

            signatureHelper.SaveSignatureSimpleProps(_Dirty, _DefaultCheckBox.Checked, _BodyControl.GetBodyText(), replaceDefault);

            // The saved state becomes the new baseline for later check box comparisons.
            _IsDefault = _DefaultCheckBox.Checked;

            base.SaveRoutine();

            _BodyControl.SaveBody(ObjectHolder);

            _Dirty = false;
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            _BodyControl.SaveCompleted();
        }

        public override void Shutdown()
        {
            // The body event is detached first, so no DirtyChanged is forwarded while the base and
            // the body shut down.
            _UnadviseEvents();

            base.Shutdown();

            _BodyControl.Shutdown();
        }

        private void _DefaultCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_Activating)
            {
                return;
            }

            // Example: with _IsDefault true, unchecking sets _Dirty true and checking again sets
            // it back to false, so toggling back does not leave the page dirty.
            _Dirty = !(_DefaultCheckBox.Checked == _IsDefault);

            RaiseDirtyChanged(EventArgs.Empty);
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignaturePropertiesControl));
            this._BodyControl = new Dravodor.JalmeZo.Messaging.Plugin.BodyEditor.BodyControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._NameLabel = new System.Windows.Forms.Label();
            this._EerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this._DefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._EerrorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _BodyControl
            // 
            resources.ApplyResources(this._BodyControl, "_BodyControl");
            this._BodyControl.BodyLocation = Dravodor.JalmeZo.Messaging.Plugin.BodyLocation.Signature;
            this._BodyControl.BodyType = Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail.BodyType.Html;
            this._EerrorProvider.SetError(this._BodyControl, resources.GetString("_BodyControl.Error"));
            this._EerrorProvider.SetIconAlignment(this._BodyControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_BodyControl.IconAlignment"))));
            this._EerrorProvider.SetIconPadding(this._BodyControl, ((int)(resources.GetObject("_BodyControl.IconPadding"))));
            this._BodyControl.IsBodyLoaded = false;
            this._BodyControl.Name = "_BodyControl";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._NameTextBox);
            this.groupBox1.Controls.Add(this._NameLabel);
            this._EerrorProvider.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
            this._EerrorProvider.SetIconAlignment(this.groupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
            this._EerrorProvider.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._EerrorProvider.SetError(this._NameTextBox, resources.GetString("_NameTextBox.Error"));
            this._EerrorProvider.SetIconAlignment(this._NameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NameTextBox.IconAlignment"))));
            this._EerrorProvider.SetIconPadding(this._NameTextBox, ((int)(resources.GetObject("_NameTextBox.IconPadding"))));
            this._NameTextBox.Name = "_NameTextBox";
            this._NameTextBox.TextChanged += new System.EventHandler(this._NameTextBox_TextChanged);
            // 
            // _NameLabel
            // 
            resources.ApplyResources(this._NameLabel, "_NameLabel");
            this._EerrorProvider.SetError(this._NameLabel, resources.GetString("_NameLabel.Error"));
            this._EerrorProvider.SetIconAlignment(this._NameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NameLabel.IconAlignment"))));
            this._EerrorProvider.SetIconPadding(this._NameLabel, ((int)(resources.GetObject("_NameLabel.IconPadding"))));
            this._NameLabel.Name = "_NameLabel";
            // 
            // _EerrorProvider
            // 
            this._EerrorProvider.ContainerControl = this;
            resources.ApplyResources(this._EerrorProvider, "_EerrorProvider");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this._DefaultCheckBox);
            this._EerrorProvider.SetError(this.panel1, resources.GetString("panel1.Error"));
            this._EerrorProvider.SetIconAlignment(this.panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel1.IconAlignment"))));
            this._EerrorProvider.SetIconPadding(this.panel1, ((int)(resources.GetObject("panel1.IconPadding"))));
            this.panel1.Name = "panel1";
            // 
            // _DefaultCheckBox
            // 
            resources.ApplyResources(this._DefaultCheckBox, "_DefaultCheckBox");
            this._EerrorProvider.SetError(this._DefaultCheckBox, resources.GetString("_DefaultCheckBox.Error"));
            this._EerrorProvider.SetIconAlignment(this._DefaultCheckBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DefaultCheckBox.IconAlignment"))));
            this._EerrorProvider.SetIconPadding(this._DefaultCheckBox, ((int)(resources.GetObject("_DefaultCheckBox.IconPadding"))));
            this._DefaultCheckBox.Name = "_DefaultCheckBox";
            this._DefaultCheckBox.UseVisualStyleBackColor = true;
            this._DefaultCheckBox.CheckedChanged += new System.EventHandler(this._DefaultCheckBox_CheckedChanged);
            // 
            // SignaturePropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._BodyControl);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this._EerrorProvider.SetError(this, resources.GetString("$this.Error"));
            this._EerrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this._EerrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "SignaturePropertiesControl";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._EerrorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
