/*
 * A settings page for the tray notifier that wraps an inner NotificationTraySettingsControl and
 * maps its fields to and from NotifierSettings.Default. Initialize loads the stored values and
 * hooks the change event that marks the page Dirty. ResetToDefault puts fixed values into the
 * inner control without saving them. SaveChanges writes the fields back, adds or removes the
 * startup shortcut, refreshes the program's settings and persists them. Start-with-Windows is not
 * kept in NotifierSettings: it is read from, and saved as, the presence of the autorun shortcut.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.Client.Tray.TaskBarNotifier;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Notifier;

namespace Dravodor.JalmeZo.Client.NotificatorTray
{
    public class NotificatorTraySettingsControl : BaseGlobalSettingsControl
    {
        public NotificatorTraySettingsControl()
        {
            InitializeComponent();
        }

        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            base.Initialize(jalmeZoSession);
            // Taken from whether the autorun shortcut exists, not from stored settings.
            _NotificationTraySettingsControl.StartWithWindows = NotificatorTrayManager.AutoRunShortcutExists;
            _NotificationTraySettingsControl.NotificationWithSound = NotifierSettings.Default.NotifyWithSound;
            _NotificationTraySettingsControl.FilePath = NotifierSettings.Default.SoundNotificationPath;
            _NotificationTraySettingsControl.CloseNotifierWithClient = NotifierSettings.Default.CloseNotifierWithClient;
            // After this, each change raised by the inner control marks the page Dirty through the
            // handler below.
            _NotificationTraySettingsControl.OnValueChanged += _NotificationTraySettingsControl_OnValueChanged;
            _NotificationTraySettingsControl.TimeToShowNotificationWindow = NotifierSettings.Default.TimeToShowNotificationWindow;
            _NotificationTraySettingsControl.RepeatNotification = NotifierSettings.Default.RepeatNotification;
            _NotificationTraySettingsControl.TimeToRepeatNotification = NotifierSettings.Default.TimeToRepeatNotification;
        }

        /// <summary>
        /// Leaves StartWithWindows as it is; every other field gets a fixed value, and nothing is
        /// saved until SaveChanges.
        /// </summary>
        public override void ResetToDefault()
        {
            base.ResetToDefault();
            _NotificationTraySettingsControl.NotificationWithSound = true;
            // Builds the default sound path under the Windows folder, e.g. a Windows folder of
            // C:\Windows gives C:\Windows\Media\chimes.wav.
            _NotificationTraySettingsControl.FilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Media", "chimes.wav");
            _NotificationTraySettingsControl.CloseNotifierWithClient = false;
            _NotificationTraySettingsControl.TimeToShowNotificationWindow = 5;
            _NotificationTraySettingsControl.RepeatNotification = false;
            _NotificationTraySettingsControl.TimeToRepeatNotification = 10;
        }

        private void _NotificationTraySettingsControl_OnValueChanged(object sender, EventArgs e)
        {
            Dirty = true;
        }

        public override void SaveChanges()
        {
            NotifierSettings.Default.NotifyWithSound = _NotificationTraySettingsControl.NotificationWithSound;
            NotifierSettings.Default.SoundNotificationPath = _NotificationTraySettingsControl.FilePath;
            NotifierSettings.Default.CloseNotifierWithClient = _NotificationTraySettingsControl.CloseNotifierWithClient;
            NotifierSettings.Default.TimeToShowNotificationWindow = _NotificationTraySettingsControl.TimeToShowNotificationWindow;
            NotifierSettings.Default.TimeToRepeatNotification = _NotificationTraySettingsControl.TimeToRepeatNotification;
            NotifierSettings.Default.RepeatNotification = _NotificationTraySettingsControl.RepeatNotification;
            // Set on every save, whether or not any value actually differs from what was stored.
            NotifierSettings.Default.ValuesChanged = true;
            // The shortcut is the only record of this choice, so it is created or deleted to match
            // the checkbox.
            if (_NotificationTraySettingsControl.StartWithWindows)
            {
                NotificatorTrayManager.CreateShortCutToStartUpNotifier();
            }
            else
            {
                NotificatorTrayManager.DeleteShortCutToStartUpNotifier();
            }
            // Runs after the in-memory settings are assigned above and before Save writes them
            // out.
            Program.SetSettingsValues(false);
            NotifierSettings.Default.Save();
            base.SaveChanges();
        }

        public override Control SettingsControl
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Designer defaults that Initialize replaces; decimal(new int[] {1,0,0,0}) is 1 and
        /// {5,0,0,0} is 5, since the first int is the low 32 bits and the last holds sign and
        /// scale.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificatorTraySettingsControl));
            this._NotificationTraySettingsControl = new NotificationTraySettingsControl();
            this.SuspendLayout();
            // 
            // _NotificationTraySettingsControl
            // 
            resources.ApplyResources(this._NotificationTraySettingsControl, "_NotificationTraySettingsControl");
            this._NotificationTraySettingsControl.CloseNotifierWithClient = false;
            this._NotificationTraySettingsControl.FilePath = "";
            this._NotificationTraySettingsControl.Name = "_NotificationTraySettingsControl";
            this._NotificationTraySettingsControl.NotificationWithSound = false;
            this._NotificationTraySettingsControl.RepeatNotification = false;
            this._NotificationTraySettingsControl.StartWithWindows = false;
            this._NotificationTraySettingsControl.TimeToRepeatNotification = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._NotificationTraySettingsControl.TimeToShowNotificationWindow = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // NotificatorTraySettingsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NotificationTraySettingsControl);
            this.Name = "NotificatorTraySettingsControl";
            this.ResumeLayout(false);

        }

        private IContainer components = null;
        private NotificationTraySettingsControl _NotificationTraySettingsControl;       

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
