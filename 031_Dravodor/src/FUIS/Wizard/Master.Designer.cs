namespace Dravodor.FUIS.Wizard
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;

    public partial class Master
    {
        #region Event Handlers
        // to implement the custom event
        private static readonly object backClicked = new object();
        private static readonly object nextClicked = new object();
        private static readonly object finishClicked = new object();
        #endregion

        #region Controls
        #region Fields
        private Label _PageTitleLabel;
        private Button _CancelButton;
        private Button _BackButton;
        private Button _NextButton;

        /// <summary>
        /// Область, в пределах которой UI элементы мастера "замёрзли"
        /// </summary>
        internal class UIControlsFreezer : IDisposable
        {
            /// <summary>
            /// Master object to unfreeze
            /// </summary>
            private Master _Master;

            /// <summary>
            /// Заморозить
            /// </summary>
            /// <param name="master"></param>
            public UIControlsFreezer(Master master)
            {
                _Master = master;
                master._UIControlsFreezeCounter++;
            }

            public void Dispose()
            {
                _Master._UIControlsFreezeCounter--;
                _Master = null;
            }
        }

        #region Windows Form Designer generated code
        private EtchedLine topLine;
        private EtchedLine bottomLine;
        private System.ComponentModel.IContainer components;
        private Label _PageDescriptionLabel;
        private MasterPanel _SidePanel;
        private PictureBox _SideLogoPictureBox;
        private MasterPanel _PagePanel;
        private MasterPanel _TitlePanel;
        private PictureBox _TitleImagePictureBox;
        private Panel _PadPanel;
        private MasterPanel _PageTitleTextPanel;
        #endregion

        #endregion

        #region Window Designer
        /// <summary>
        /// Инициализация компонентов формы
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Master));
            this._PadPanel = new System.Windows.Forms.Panel();
            this._PagePanel = new MasterPanel();
            this._NextButton = new System.Windows.Forms.Button(); // кнопка "Далее"
            this._CancelButton = new System.Windows.Forms.Button(); // кнопка "Отменить"
            this._SidePanel = new MasterPanel();
            this._SideLogoPictureBox = new System.Windows.Forms.PictureBox(); // Картинка в боковой части
            this.BottomPanel = new MasterPanel();
            this.bottomLine = new EtchedLine();
            this._BackButton = new System.Windows.Forms.Button(); // назад
            this.topLine = new EtchedLine();
            this.WizardTop = new MasterPanel();
            this._PageTitleTextPanel = new MasterPanel();
            this._TitlePanel = new MasterPanel();
            this._PageTitleLabel = new System.Windows.Forms.Label();
            this._TitleImagePictureBox = new System.Windows.Forms.PictureBox();
            this._PageDescriptionLabel = new System.Windows.Forms.Label();
            this.LogoPictureBox = new System.Windows.Forms.PictureBox();
            this._PadPanel.SuspendLayout();
            this._SidePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SideLogoPictureBox)).BeginInit();
            this.BottomPanel.SuspendLayout();
            this.WizardTop.SuspendLayout();
            this._PageTitleTextPanel.SuspendLayout();
            this._TitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._TitleImagePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            this.SuspendLayout();
            //
            // _PadPanel
            //
            this._PadPanel.Controls.Add(this._PagePanel);
            resources.ApplyResources(this._PadPanel, "_PadPanel");
            this._PadPanel.Name = "_PadPanel";
            // 
            // _PagePanel
            //
            resources.ApplyResources(this._PagePanel, "_PagePanel");
            this._PagePanel.Name = "_PagePanel";
            // 
            // _NextButton
            //
            resources.ApplyResources(this._NextButton, "_NextButton");
            this._NextButton.Name = "_NextButton";
            this._NextButton.Click += new System.EventHandler(this.next_Click);
            // 
            // _CancelButton
            //
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Click += new System.EventHandler(this.cancel_Click);
            // 
            // _SidePanel - боковая панель формы
            //
            this._SidePanel.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._SidePanel, "_SidePanel");
            this._SidePanel.Controls.Add(this._SideLogoPictureBox);
            this._SidePanel.Name = "_SidePanel";
            // 
            // _SideLogoPictureBox
            //
            this._SideLogoPictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._SideLogoPictureBox, "_SideLogoPictureBox");
            this._SideLogoPictureBox.Name = "_SideLogoPictureBox";
            this._SideLogoPictureBox.TabStop = false;
            // 
            // BottomPanel - нижняя панель формы
            //
            this.BottomPanel.Controls.Add(this.bottomLine);
            this.BottomPanel.Controls.Add(this._CancelButton);
            this.BottomPanel.Controls.Add(this._BackButton);
            this.BottomPanel.Controls.Add(this._NextButton);
            resources.ApplyResources(this.BottomPanel, "BottomPanel");
            this.BottomPanel.Name = "BottomPanel";
            // 
            // bottomLine
            //
            resources.ApplyResources(this.bottomLine, "bottomLine");
            this.bottomLine.Name = "bottomLine";
            this.bottomLine.TabStop = false;
            //
            // _BackButton 
            //
            resources.ApplyResources(this._BackButton, "_BackButton");
            this._BackButton.Name = "_BackButton";
            this._BackButton.Click += new System.EventHandler(this.back_Click);
            //
            // topLine
            //
            resources.ApplyResources(this.topLine, "topLine");
            this.topLine.Name = "topLine";
            this.topLine.TabStop = false;
            // 
            // WizardTop - верхняя панель
            // 
            this.WizardTop.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.WizardTop, "WizardTop");
            this.WizardTop.Controls.Add(this._PageTitleTextPanel);
            this.WizardTop.Controls.Add(this.LogoPictureBox);
            this.WizardTop.Name = "WizardTop";
            // 
            // _PageTitleTextPanel
            //
            this._PageTitleTextPanel.BackColor = System.Drawing.Color.Transparent;
            this._PageTitleTextPanel.Controls.Add(this._TitlePanel);
            this._PageTitleTextPanel.Controls.Add(this._PageDescriptionLabel);
            resources.ApplyResources(this._PageTitleTextPanel, "_PageTitleTextPanel");
            this._PageTitleTextPanel.Name = "_PageTitleTextPanel";
            // 
            // _TitlePanel
            // 
            this._TitlePanel.BackColor = System.Drawing.Color.Transparent;
            this._TitlePanel.Controls.Add(this._PageTitleLabel);
            this._TitlePanel.Controls.Add(this._TitleImagePictureBox);
            resources.ApplyResources(this._TitlePanel, "_TitlePanel");
            this._TitlePanel.Name = "_TitlePanel";
            // 
            // _PageTitleLabel - текст заголовка
            //
            resources.ApplyResources(this._PageTitleLabel, "_PageTitleLabel");
            this._PageTitleLabel.AutoEllipsis = true;
            this._PageTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this._PageTitleLabel.Name = "_PageTitleLabel";
            // 
            // _TitleImagePictureBox - иконка в заголовке
            //
            resources.ApplyResources(this._TitleImagePictureBox, "_TitleImagePictureBox");
            this._TitleImagePictureBox.Name = "_TitleImagePictureBox";
            this._TitleImagePictureBox.TabStop = false;
            // 
            // _PageDescriptionLabel - Второй заголовок под первым
            //
            resources.ApplyResources(this._PageDescriptionLabel, "_PageDescriptionLabel");
            this._PageDescriptionLabel.AutoEllipsis = true;
            this._PageDescriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this._PageDescriptionLabel.Name = "_PageDescriptionLabel";
            // 
            // LogoPictureBox - картинка в заголовке страницы
            //
            this.LogoPictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.LogoPictureBox, "LogoPictureBox");
            this.LogoPictureBox.Name = "LogoPictureBox";
            this.LogoPictureBox.TabStop = false;
            // 
            // Master
            //
            this.AcceptButton = this._NextButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._PadPanel); 
            this.Controls.Add(this._SidePanel);
            this.Controls.Add(this.BottomPanel); 
            this.Controls.Add(this.topLine); 
            this.Controls.Add(this.WizardTop); 
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Master";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Master_FormClosed);
            this._PadPanel.ResumeLayout(false);
            this._SidePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SideLogoPictureBox)).EndInit();
            this.BottomPanel.ResumeLayout(false);
            this.WizardTop.ResumeLayout(false);
            this._PageTitleTextPanel.ResumeLayout(false);
            this._TitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._TitleImagePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
