/*
 * A properties panel that shows whether the database allows FileStream storage and whether it is
 * enabled, read from the session's server settings. Each activation resets the visibility flag for
 * the reconvert action, writes the status text and sets the flag only when FileStream is enabled.
 * It also hooks the help link. UpdateActionsButtons applies the flag to the action button.
 * ActionPerform sends the reconvert request through a confirmation dialog to the server settings.
 * FileStreamSettingsFormActions supplies the action list: the base actions plus the reconvert
 * action.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FileStreamMode
{
    /// <summary>
    /// Форма просмотра и управление настройками, модуль Фаилы-потоки в базе данных.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class FileStreamSettingsForm : BasePropertiesControl
    {
        #region Все действия
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public const string UniqName = "FileStreamSettingsForm";
        /// <summary>
        /// Запрос на пересоздание таблиц БД для файлов/потоков.
        /// </summary>
        public const string ActionReconvertBlobTablesName = UniqName + ".ReconvertBlobTables";
        #endregion
        
        #region Конструкторы
        public FileStreamSettingsForm()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Признак отображения действия запроса на пересоздание таблиц БД для файлов/потоков.
        /// </summary>
        private bool _ActionReconvertVisible;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelStatus;
        private System.Windows.Forms.LinkLabel _LinkLabelHelp;
        private System.Windows.Forms.Label _LabelStatusCapt;

        #region Жизнь формы

        /// <summary>
        /// Вызывается когда панель свойств становится активной.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // The flag is cleared first so that a true value left over from an earlier activation
            // does not carry over when FileStream is now off.
            _ActionReconvertVisible = false;                        
            
            base.ActivateRoutine();
            
            var settings = Session.Session.ServerSettings.FileStreamSettings;
            var allowed = settings.FileStreamAllowed;
            var active = settings.FileStreamEnabled;
            // The label always reflects the settings read during this activation. The values are
            // not cached between activations.
            _ApplyStatusStyle(allowed, active);

            if (active)
            {
                _ActionReconvertVisible = true;
            }

            _SubscribeEvents();
        }

        private void _ApplyStatusStyle(bool allowed, bool active)
        {            
            _LabelStatus.Text = string.Empty;
            _LabelStatus.Visible = true;

            // Checks run in priority order. If allowed is false, the "not allowed" text is shown
            // even when active is true. Example: allowed=true and active=false gives the "not
            // active" text.
            if (!allowed)
            {
                _LabelStatus.Text = Resource.DBNotAllowedFileStream;
                return;
            }

            if (active)
            {
                _LabelStatus.Text = Resource.FileStreamActive;
                return;
            }
            
            _LabelStatus.Text = Resource.FileStreamNotActive;
        }

        private void _SubscribeEvents()
        {
            // The handler is removed before it is added, so repeated activations never attach it
            // twice and one click opens help only once.
            _LinkLabelHelp.LinkClicked -= _LinkLabelHelp_LinkClicked;
            _LinkLabelHelp.LinkClicked += _LinkLabelHelp_LinkClicked;
        }

        private void _UnsubscribeEvents()
        {
            _LinkLabelHelp.LinkClicked -= _LinkLabelHelp_LinkClicked;
        }


        private void _LinkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the help address with the system's default handler. Any exception from the
                // launch is ignored, so the panel stays usable.
                Process.Start("https://help.example/sed-docs/filestream");
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// Запрос действия на выполнение действия.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            // The base handles the action first. Only the reconvert name triggers extra work here,
            // and any other name is left to the base.
            if (actionUniqueName == ActionReconvertBlobTablesName)
            {
                _DoReconvertBlobTables();
                return;
            }
        }

        private void _DoReconvertBlobTables()
        {
            try
            {
                var reply = MessageBox.Show(
                    this
                    , Resource.AskReconvertBlobTables
                    , Resource.ReconvertBlobTables
                    , MessageBoxButtons.OKCancel
                    , MessageBoxIcon.Question
                );
                // Cancel, or closing the dialog, leaves the settings and the action unchanged.
                if (reply != DialogResult.OK)
                {
                    return;
                }

                var settings = Session.Session.ServerSettings.FileStreamSettings;
                // If this request throws, the steps that follow are skipped. The action stays
                // enabled and the error goes to ExceptionForm.
                settings.RequestTablesConvertation();

                var action = _ActionManager.FindAction(ActionReconvertBlobTablesName);
                if (action != null)
                {
                    // The action is disabled only after the request succeeds, so it cannot be sent
                    // again from this panel right away.
                    action.Enabled = false;
                }

                // The conversion is only requested here. The message tells the user that the
                // server must be stopped and started again for it to happen.
                MessageBox.Show(
                    this
                    , Resource.DoStopServerAndStart
                    , Resource.ReconvertBlobTables
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Information
                );
            }
            catch (Exception exc)
            {
                ExceptionForm.ShowException(exc, Resource.ReconvertBlobTables);
            }
        }

        /// <summary>
        /// Обновить состояние кнопок действий.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            //---Служебные действия
            //Скрываем при отсутствии нужды
            var action = _ActionManager.FindAction(ActionReconvertBlobTablesName);
            // The button is shown only if FileStream was enabled at the last activation.
            if (action != null)
            {
                action.Visible = _ActionReconvertVisible;
            }
        }

        /// <summary>
        /// Выполняется при закрытии формы.
        /// </summary>
        public override void Shutdown()
        {
            // Unhooking the link here pairs with _SubscribeEvents, so the closed form no longer
            // responds to clicks.
            _UnsubscribeEvents();
            base.Shutdown();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileStreamSettingsForm));
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelStatus = new System.Windows.Forms.Label();
            this._LinkLabelHelp = new System.Windows.Forms.LinkLabel();
            this._LabelStatusCapt = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            this._PictureBox.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.hdd;
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.AutoEllipsis = true;
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelStatus
            // 
            resources.ApplyResources(this._LabelStatus, "_LabelStatus");
            this._LabelStatus.Name = "_LabelStatus";
            // 
            // _LinkLabelHelp
            // 
            resources.ApplyResources(this._LinkLabelHelp, "_LinkLabelHelp");
            this._LinkLabelHelp.Name = "_LinkLabelHelp";
            this._LinkLabelHelp.TabStop = true;
            // 
            // _LabelStatusCapt
            // 
            resources.ApplyResources(this._LabelStatusCapt, "_LabelStatusCapt");
            this._LabelStatusCapt.Name = "_LabelStatusCapt";
            // 
            // FileStreamSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._LabelStatusCapt);
            this.Controls.Add(this._LinkLabelHelp);
            this.Controls.Add(this._LabelStatus);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this._PictureBox);
            this.Name = UniqName;
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Builds a new array on each access: first the base property-panel actions, then the reconvert
    /// action, placed in the view menu and labelled with the same resource text for both captions.
    /// </summary>
    internal class FileStreamSettingsFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                var result = new System.Collections.Generic.List<IActionInfo>();
                result.AddRange(BasePropertiesControlActions.ActionInfos);
                var ai = new ActionInfo(
                    FileStreamSettingsForm.ActionReconvertBlobTablesName
                    , Resource.ReconvertBlobTables
                    , Resource.ReconvertBlobTables
                    , Properties.Resources.image_Magic
                    , -1
                    , ToolStripItemDisplayStyle.ImageAndText
                    , true
                    , Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemView
                    , null
                    , true
                    , Shortcut.None
                    , -1
                );
                result.Add(ai);
                return result.ToArray();
            }
        }
    }
}
